namespace CytaDor
{
    partial class BacMiMDIParent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BacMiMDIParent));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.productionTestToolstrip = new System.Windows.Forms.ToolStripMenuItem();
            this.generateMacFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateValidHexFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateUpdateFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiSwUploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshDongleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.handleUsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miWiDeviceListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.createMockECBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createMockSpirocomDongleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createMockNLightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolsMenu,
            this.windowsMenu,
            this.debugMenu,
            this.helpMenu});
            this.menuStrip.MdiWindowListItem = this.windowsMenu;
            this.menuStrip.Name = "menuStrip";
            // 
            // toolsMenu
            // 
            resources.ApplyResources(this.toolsMenu, "toolsMenu");
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.productionTestToolstrip,
            this.generateMacFileToolStripMenuItem,
            this.generateValidHexFileToolStripMenuItem,
            this.generateUpdateFileToolStripMenuItem,
            this.opToolStripMenuItem,
            this.productionToolStripMenuItem,
            this.multiSwUploadToolStripMenuItem,
            this.refreshDongleToolStripMenuItem,
            this.handleUsersToolStripMenuItem,
            this.logOutToolStripMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            // 
            // productionTestToolstrip
            // 
            resources.ApplyResources(this.productionTestToolstrip, "productionTestToolstrip");
            this.productionTestToolstrip.Name = "productionTestToolstrip";
            this.productionTestToolstrip.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // generateMacFileToolStripMenuItem
            // 
            resources.ApplyResources(this.generateMacFileToolStripMenuItem, "generateMacFileToolStripMenuItem");
            this.generateMacFileToolStripMenuItem.Name = "generateMacFileToolStripMenuItem";
            this.generateMacFileToolStripMenuItem.Click += new System.EventHandler(this.generateMacFileToolStripMenuItem_Click);
            // 
            // generateValidHexFileToolStripMenuItem
            // 
            resources.ApplyResources(this.generateValidHexFileToolStripMenuItem, "generateValidHexFileToolStripMenuItem");
            this.generateValidHexFileToolStripMenuItem.Name = "generateValidHexFileToolStripMenuItem";
            this.generateValidHexFileToolStripMenuItem.Click += new System.EventHandler(this.generateValidHexFileToolStripMenuItem_Click);
            // 
            // generateUpdateFileToolStripMenuItem
            // 
            resources.ApplyResources(this.generateUpdateFileToolStripMenuItem, "generateUpdateFileToolStripMenuItem");
            this.generateUpdateFileToolStripMenuItem.Name = "generateUpdateFileToolStripMenuItem";
            this.generateUpdateFileToolStripMenuItem.Click += new System.EventHandler(this.generateUpdateFileToolStripMenuItem_Click);
            // 
            // opToolStripMenuItem
            // 
            resources.ApplyResources(this.opToolStripMenuItem, "opToolStripMenuItem");
            this.opToolStripMenuItem.Name = "opToolStripMenuItem";
            this.opToolStripMenuItem.Click += new System.EventHandler(this.opToolStripMenuItem_Click);
            // 
            // productionToolStripMenuItem
            // 
            resources.ApplyResources(this.productionToolStripMenuItem, "productionToolStripMenuItem");
            this.productionToolStripMenuItem.Name = "productionToolStripMenuItem";
            this.productionToolStripMenuItem.Click += new System.EventHandler(this.productionToolStripMenuItem_Click);
            // 
            // multiSwUploadToolStripMenuItem
            // 
            resources.ApplyResources(this.multiSwUploadToolStripMenuItem, "multiSwUploadToolStripMenuItem");
            this.multiSwUploadToolStripMenuItem.Name = "multiSwUploadToolStripMenuItem";
            this.multiSwUploadToolStripMenuItem.Click += new System.EventHandler(this.multiSwUploadToolStripMenuItem_Click);
            // 
            // refreshDongleToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshDongleToolStripMenuItem, "refreshDongleToolStripMenuItem");
            this.refreshDongleToolStripMenuItem.Name = "refreshDongleToolStripMenuItem";
            this.refreshDongleToolStripMenuItem.Click += new System.EventHandler(this.refreshDongleToolStripMenuItem_Click);
            // 
            // handleUsersToolStripMenuItem
            // 
            resources.ApplyResources(this.handleUsersToolStripMenuItem, "handleUsersToolStripMenuItem");
            this.handleUsersToolStripMenuItem.Name = "handleUsersToolStripMenuItem";
            this.handleUsersToolStripMenuItem.Click += new System.EventHandler(this.handleUsersToolStripMenuItem_Click);
            // 
            // logOutToolStripMenuItem
            // 
            resources.ApplyResources(this.logOutToolStripMenuItem, "logOutToolStripMenuItem");
            this.logOutToolStripMenuItem.Name = "logOutToolStripMenuItem";
            this.logOutToolStripMenuItem.Click += new System.EventHandler(this.logOutToolStripMenuItem_Click);
            // 
            // windowsMenu
            // 
            resources.ApplyResources(this.windowsMenu, "windowsMenu");
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.miWiDeviceListToolStripMenuItem});
            this.windowsMenu.Name = "windowsMenu";
            // 
            // logToolStripMenuItem
            // 
            resources.ApplyResources(this.logToolStripMenuItem, "logToolStripMenuItem");
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // miWiDeviceListToolStripMenuItem
            // 
            resources.ApplyResources(this.miWiDeviceListToolStripMenuItem, "miWiDeviceListToolStripMenuItem");
            this.miWiDeviceListToolStripMenuItem.Name = "miWiDeviceListToolStripMenuItem";
            this.miWiDeviceListToolStripMenuItem.Click += new System.EventHandler(this.miWiDeviceListToolStripMenuItem1_Click);
            // 
            // debugMenu
            // 
            resources.ApplyResources(this.debugMenu, "debugMenu");
            this.debugMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createMockECBToolStripMenuItem,
            this.createMockSpirocomDongleToolStripMenuItem,
            this.createMockNLightToolStripMenuItem});
            this.debugMenu.Name = "debugMenu";
            // 
            // createMockECBToolStripMenuItem
            // 
            resources.ApplyResources(this.createMockECBToolStripMenuItem, "createMockECBToolStripMenuItem");
            this.createMockECBToolStripMenuItem.Name = "createMockECBToolStripMenuItem";
            this.createMockECBToolStripMenuItem.Click += new System.EventHandler(this.createMockECBToolStripMenuItem_Click);
            // 
            // createMockSpirocomDongleToolStripMenuItem
            // 
            resources.ApplyResources(this.createMockSpirocomDongleToolStripMenuItem, "createMockSpirocomDongleToolStripMenuItem");
            this.createMockSpirocomDongleToolStripMenuItem.Name = "createMockSpirocomDongleToolStripMenuItem";
            this.createMockSpirocomDongleToolStripMenuItem.Click += new System.EventHandler(this.createMockSpirocomDongleToolStripMenuItem_Click);
            // 
            // createMockNLightToolStripMenuItem
            // 
            resources.ApplyResources(this.createMockNLightToolStripMenuItem, "createMockNLightToolStripMenuItem");
            this.createMockNLightToolStripMenuItem.Name = "createMockNLightToolStripMenuItem";
            this.createMockNLightToolStripMenuItem.Click += new System.EventHandler(this.createMockNLightToolStripMenuItem_Click);
            // 
            // helpMenu
            // 
            resources.ApplyResources(this.helpMenu, "helpMenu");
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator8,
            this.aboutToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            // 
            // toolStripSeparator8
            // 
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // BacMiMDIParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "BacMiMDIParent";
            this.Shown += new System.EventHandler(this.BacMiMDIParent_Shown);
            this.Resize += new System.EventHandler(this.BacMiMDIParent_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem opToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productionTestToolstrip;
        private System.Windows.Forms.ToolStripMenuItem generateMacFileToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem toolsMenu;
        public System.Windows.Forms.ToolStripMenuItem generateValidHexFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miWiDeviceListToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multiSwUploadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshDongleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem handleUsersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugMenu;
        private System.Windows.Forms.ToolStripMenuItem createMockECBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMockSpirocomDongleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateUpdateFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMockNLightToolStripMenuItem;
    }
}
