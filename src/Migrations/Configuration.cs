/*
 * Code-first migration settings for LogEntities. Schema changes happen only through explicit
 * migration classes kept under DataBase\Migrations, and SetTargetDatabase points the run at a
 * chosen database.
 */
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using CytaDor.DataBase;

namespace CytaDor.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<CytaDor.DataBase.LogEntities>
    {
        #region Constructors (1)

        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            MigrationsDirectory = @"DataBase\Migrations";
        }

        #endregion Constructors

        #region Methods (2)

        /// <summary>
        /// s is taken as a connection string and sp as the provider invariant name, following the
        /// two-argument DbConnectionInfo constructor.
        /// </summary>
        public void SetTargetDatabase(string s, string sp)
        {
            TargetDatabase = new DbConnectionInfo(s, sp);
        }

        protected override void Seed(LogEntities context)
        {
        }

        #endregion Methods
    }
}
