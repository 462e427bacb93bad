/*
 * Adds the optional DeviceName column, up to 4000 characters, to the Devices table; Down drops it
 * along with any stored names.
 */
namespace CytaDor.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addDeviceName : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Devices", "DeviceName", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Devices", "DeviceName");
        }
    }
}
