/*
 * Makes Line1, Line2 and Line3 in the Users table nullable while keeping their 4000-character
 * limit; Down restores NOT NULL in reverse order.
 */
namespace CytaDor.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UserLineNotRequired2 : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Users", "Line1", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Users", "Line2", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Users", "Line3", c => c.String(maxLength: 4000));
        }
        
        /// <summary>
        /// Reverting fails on the database side if any of these columns already holds a NULL.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.Users", "Line3", c => c.String(nullable: false, maxLength: 4000));
            AlterColumn("dbo.Users", "Line2", c => c.String(nullable: false, maxLength: 4000));
            AlterColumn("dbo.Users", "Line1", c => c.String(nullable: false, maxLength: 4000));
        }
    }
}
