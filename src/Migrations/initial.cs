/*
 * Performs no schema operations in either direction; applying it only records it in the migration
 * history.
 */
namespace CytaDor.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class initial : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
