namespace CytaDor.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.0.2-21211")]
    public sealed partial class addSwVersionToAction : IMigrationMetadata
    {
        #region Fields (1)

        private readonly ResourceManager Resources = new ResourceManager(typeof(addSwVersionToAction));

        #endregion Fields

        #region Properties (3)

        string IMigrationMetadata.Id
        {
            get { return "201707102237455_addSwVersionToAction"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                return Resources.GetString("Target");
            }
        }

        #endregion Properties
    }
}
