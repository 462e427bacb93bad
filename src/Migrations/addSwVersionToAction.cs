/*
 * Adds a nullable SoftwareVersion column of at most 16 characters to Actions, matching
 * Action.SoftwareVersion; Down drops the column and its data.
 */
namespace CytaDor.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addSwVersionToAction : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Actions", "SoftwareVersion", c => c.String(maxLength: 16));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Actions", "SoftwareVersion");
        }
    }
}
