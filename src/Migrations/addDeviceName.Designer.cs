namespace CytaDor.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.0.2-21211")]
    public sealed partial class addDeviceName : IMigrationMetadata
    {
        #region Fields (1)

        private readonly ResourceManager Resources = new ResourceManager(typeof(addDeviceName));

        #endregion Fields

        #region Properties (3)

        string IMigrationMetadata.Id
        {
            get { return "201702212111243_addDeviceName"; }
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
