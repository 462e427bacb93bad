namespace CytaDor.Forms.OptionsFormTabs
{
    partial class HudSettingsForBac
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.defaultHudSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.getHudSettingsButton = new System.Windows.Forms.Button();
            this.hudSettingsGroup = new System.Windows.Forms.GroupBox();
            this.lblHudSettingsPressure16 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure10 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure15 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure12 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure14 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure11 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure13 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure9 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure8 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure2 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure7 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure4 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure6 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure3 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure5 = new System.Windows.Forms.Label();
            this.lblHudSettingsPressure1 = new System.Windows.Forms.Label();
            this.labelRed = new System.Windows.Forms.Label();
            this.labelYellow2 = new System.Windows.Forms.Label();
            this.labelYellow1 = new System.Windows.Forms.Label();
            this.labelGreen = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.upperHudUpDown8 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown8 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck8 = new System.Windows.Forms.CheckBox();
            this.redCombo8 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo8 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo8 = new System.Windows.Forms.ComboBox();
            this.greenCombo8 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.upperHudUpDown7 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown7 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck7 = new System.Windows.Forms.CheckBox();
            this.redCombo7 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo7 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo7 = new System.Windows.Forms.ComboBox();
            this.greenCombo7 = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.upperHudUpDown6 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown6 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck6 = new System.Windows.Forms.CheckBox();
            this.redCombo6 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo6 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo6 = new System.Windows.Forms.ComboBox();
            this.greenCombo6 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.upperHudUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck5 = new System.Windows.Forms.CheckBox();
            this.redCombo5 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo5 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo5 = new System.Windows.Forms.ComboBox();
            this.greenCombo5 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.upperHudUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck4 = new System.Windows.Forms.CheckBox();
            this.redCombo4 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo4 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo4 = new System.Windows.Forms.ComboBox();
            this.greenCombo4 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.upperHudUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck3 = new System.Windows.Forms.CheckBox();
            this.redCombo3 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo3 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo3 = new System.Windows.Forms.ComboBox();
            this.greenCombo3 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.upperHudUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck2 = new System.Windows.Forms.CheckBox();
            this.redCombo2 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo2 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo2 = new System.Windows.Forms.ComboBox();
            this.greenCombo2 = new System.Windows.Forms.ComboBox();
            this.lineNumberLable = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.upperHudUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.lowerHudUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.enableHudLineCheck1 = new System.Windows.Forms.CheckBox();
            this.lowerLimitLabel = new System.Windows.Forms.Label();
            this.upperLimitLabel = new System.Windows.Forms.Label();
            this.redCombo1 = new System.Windows.Forms.ComboBox();
            this.yellow2Combo1 = new System.Windows.Forms.ComboBox();
            this.yellow1Combo1 = new System.Windows.Forms.ComboBox();
            this.greenCombo1 = new System.Windows.Forms.ComboBox();
            this.chkNoHudAlarm = new System.Windows.Forms.CheckBox();
            this.showWarningsInHudCheck = new System.Windows.Forms.CheckBox();
            this.showTbInHudCheck = new System.Windows.Forms.CheckBox();
            this.saveHudSettingsButton = new System.Windows.Forms.Button();
            this.grpAlarm = new System.Windows.Forms.GroupBox();
            this.grpWarnings = new System.Windows.Forms.GroupBox();
            this.grpTurnBack = new System.Windows.Forms.GroupBox();
            this.hudSettingsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown1)).BeginInit();
            this.grpAlarm.SuspendLayout();
            this.grpWarnings.SuspendLayout();
            this.grpTurnBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // defaultHudSettingsCheckBox
            // 
            this.defaultHudSettingsCheckBox.AutoSize = true;
            this.defaultHudSettingsCheckBox.Location = new System.Drawing.Point(3, 3);
            this.defaultHudSettingsCheckBox.Name = "defaultHudSettingsCheckBox";
            this.defaultHudSettingsCheckBox.Size = new System.Drawing.Size(101, 17);
            this.defaultHudSettingsCheckBox.TabIndex = 78;
            this.defaultHudSettingsCheckBox.Text = "Default Settings";
            this.defaultHudSettingsCheckBox.UseVisualStyleBackColor = true;
            this.defaultHudSettingsCheckBox.CheckedChanged += new System.EventHandler(this.defaultHudSettingsCheckBox_CheckedChanged);
            // 
            // getHudSettingsButton
            // 
            this.getHudSettingsButton.Location = new System.Drawing.Point(756, 374);
            this.getHudSettingsButton.Name = "getHudSettingsButton";
            this.getHudSettingsButton.Size = new System.Drawing.Size(82, 34);
            this.getHudSettingsButton.TabIndex = 77;
            this.getHudSettingsButton.Text = "Get Settings";
            this.getHudSettingsButton.UseVisualStyleBackColor = true;
            this.getHudSettingsButton.Click += new System.EventHandler(this.getHudSettingsButton_Click);
            // 
            // hudSettingsGroup
            // 
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure16);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure10);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure15);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure12);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure14);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure11);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure13);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure9);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure8);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure2);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure7);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure4);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure6);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure3);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure5);
            this.hudSettingsGroup.Controls.Add(this.lblHudSettingsPressure1);
            this.hudSettingsGroup.Controls.Add(this.labelRed);
            this.hudSettingsGroup.Controls.Add(this.labelYellow2);
            this.hudSettingsGroup.Controls.Add(this.labelYellow1);
            this.hudSettingsGroup.Controls.Add(this.labelGreen);
            this.hudSettingsGroup.Controls.Add(this.label13);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown8);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown8);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck8);
            this.hudSettingsGroup.Controls.Add(this.redCombo8);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo8);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo8);
            this.hudSettingsGroup.Controls.Add(this.greenCombo8);
            this.hudSettingsGroup.Controls.Add(this.label14);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown7);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown7);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck7);
            this.hudSettingsGroup.Controls.Add(this.redCombo7);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo7);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo7);
            this.hudSettingsGroup.Controls.Add(this.greenCombo7);
            this.hudSettingsGroup.Controls.Add(this.label15);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown6);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown6);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck6);
            this.hudSettingsGroup.Controls.Add(this.redCombo6);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo6);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo6);
            this.hudSettingsGroup.Controls.Add(this.greenCombo6);
            this.hudSettingsGroup.Controls.Add(this.label16);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown5);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown5);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck5);
            this.hudSettingsGroup.Controls.Add(this.redCombo5);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo5);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo5);
            this.hudSettingsGroup.Controls.Add(this.greenCombo5);
            this.hudSettingsGroup.Controls.Add(this.label10);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown4);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown4);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck4);
            this.hudSettingsGroup.Controls.Add(this.redCombo4);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo4);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo4);
            this.hudSettingsGroup.Controls.Add(this.greenCombo4);
            this.hudSettingsGroup.Controls.Add(this.label12);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown3);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown3);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck3);
            this.hudSettingsGroup.Controls.Add(this.redCombo3);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo3);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo3);
            this.hudSettingsGroup.Controls.Add(this.greenCombo3);
            this.hudSettingsGroup.Controls.Add(this.label11);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown2);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown2);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck2);
            this.hudSettingsGroup.Controls.Add(this.redCombo2);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo2);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo2);
            this.hudSettingsGroup.Controls.Add(this.greenCombo2);
            this.hudSettingsGroup.Controls.Add(this.lineNumberLable);
            this.hudSettingsGroup.Controls.Add(this.label8);
            this.hudSettingsGroup.Controls.Add(this.upperHudUpDown1);
            this.hudSettingsGroup.Controls.Add(this.lowerHudUpDown1);
            this.hudSettingsGroup.Controls.Add(this.enableHudLineCheck1);
            this.hudSettingsGroup.Controls.Add(this.lowerLimitLabel);
            this.hudSettingsGroup.Controls.Add(this.upperLimitLabel);
            this.hudSettingsGroup.Controls.Add(this.redCombo1);
            this.hudSettingsGroup.Controls.Add(this.yellow2Combo1);
            this.hudSettingsGroup.Controls.Add(this.yellow1Combo1);
            this.hudSettingsGroup.Controls.Add(this.greenCombo1);
            this.hudSettingsGroup.Location = new System.Drawing.Point(3, 26);
            this.hudSettingsGroup.Name = "hudSettingsGroup";
            this.hudSettingsGroup.Size = new System.Drawing.Size(706, 274);
            this.hudSettingsGroup.TabIndex = 76;
            this.hudSettingsGroup.TabStop = false;
            this.hudSettingsGroup.Text = "HUD settings";
            // 
            // lblHudSettingsPressure16
            // 
            this.lblHudSettingsPressure16.AutoSize = true;
            this.lblHudSettingsPressure16.Location = new System.Drawing.Point(402, 233);
            this.lblHudSettingsPressure16.Name = "lblHudSettingsPressure16";
            this.lblHudSettingsPressure16.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure16.TabIndex = 92;
            this.lblHudSettingsPressure16.Text = "bar";
            // 
            // lblHudSettingsPressure10
            // 
            this.lblHudSettingsPressure10.AutoSize = true;
            this.lblHudSettingsPressure10.Location = new System.Drawing.Point(402, 73);
            this.lblHudSettingsPressure10.Name = "lblHudSettingsPressure10";
            this.lblHudSettingsPressure10.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure10.TabIndex = 91;
            this.lblHudSettingsPressure10.Text = "bar";
            // 
            // lblHudSettingsPressure15
            // 
            this.lblHudSettingsPressure15.AutoSize = true;
            this.lblHudSettingsPressure15.Location = new System.Drawing.Point(402, 206);
            this.lblHudSettingsPressure15.Name = "lblHudSettingsPressure15";
            this.lblHudSettingsPressure15.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure15.TabIndex = 90;
            this.lblHudSettingsPressure15.Text = "bar";
            // 
            // lblHudSettingsPressure12
            // 
            this.lblHudSettingsPressure12.AutoSize = true;
            this.lblHudSettingsPressure12.Location = new System.Drawing.Point(402, 126);
            this.lblHudSettingsPressure12.Name = "lblHudSettingsPressure12";
            this.lblHudSettingsPressure12.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure12.TabIndex = 89;
            this.lblHudSettingsPressure12.Text = "bar";
            // 
            // lblHudSettingsPressure14
            // 
            this.lblHudSettingsPressure14.AutoSize = true;
            this.lblHudSettingsPressure14.Location = new System.Drawing.Point(402, 180);
            this.lblHudSettingsPressure14.Name = "lblHudSettingsPressure14";
            this.lblHudSettingsPressure14.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure14.TabIndex = 88;
            this.lblHudSettingsPressure14.Text = "bar";
            // 
            // lblHudSettingsPressure11
            // 
            this.lblHudSettingsPressure11.AutoSize = true;
            this.lblHudSettingsPressure11.Location = new System.Drawing.Point(402, 99);
            this.lblHudSettingsPressure11.Name = "lblHudSettingsPressure11";
            this.lblHudSettingsPressure11.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure11.TabIndex = 87;
            this.lblHudSettingsPressure11.Text = "bar";
            // 
            // lblHudSettingsPressure13
            // 
            this.lblHudSettingsPressure13.AutoSize = true;
            this.lblHudSettingsPressure13.Location = new System.Drawing.Point(402, 153);
            this.lblHudSettingsPressure13.Name = "lblHudSettingsPressure13";
            this.lblHudSettingsPressure13.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure13.TabIndex = 86;
            this.lblHudSettingsPressure13.Text = "bar";
            // 
            // lblHudSettingsPressure9
            // 
            this.lblHudSettingsPressure9.AutoSize = true;
            this.lblHudSettingsPressure9.Location = new System.Drawing.Point(402, 46);
            this.lblHudSettingsPressure9.Name = "lblHudSettingsPressure9";
            this.lblHudSettingsPressure9.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure9.TabIndex = 85;
            this.lblHudSettingsPressure9.Text = "bar";
            // 
            // lblHudSettingsPressure8
            // 
            this.lblHudSettingsPressure8.AutoSize = true;
            this.lblHudSettingsPressure8.Location = new System.Drawing.Point(293, 233);
            this.lblHudSettingsPressure8.Name = "lblHudSettingsPressure8";
            this.lblHudSettingsPressure8.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure8.TabIndex = 84;
            this.lblHudSettingsPressure8.Text = "bar";
            // 
            // lblHudSettingsPressure2
            // 
            this.lblHudSettingsPressure2.AutoSize = true;
            this.lblHudSettingsPressure2.Location = new System.Drawing.Point(293, 73);
            this.lblHudSettingsPressure2.Name = "lblHudSettingsPressure2";
            this.lblHudSettingsPressure2.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure2.TabIndex = 83;
            this.lblHudSettingsPressure2.Text = "bar";
            // 
            // lblHudSettingsPressure7
            // 
            this.lblHudSettingsPressure7.AutoSize = true;
            this.lblHudSettingsPressure7.Location = new System.Drawing.Point(293, 206);
            this.lblHudSettingsPressure7.Name = "lblHudSettingsPressure7";
            this.lblHudSettingsPressure7.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure7.TabIndex = 82;
            this.lblHudSettingsPressure7.Text = "bar";
            // 
            // lblHudSettingsPressure4
            // 
            this.lblHudSettingsPressure4.AutoSize = true;
            this.lblHudSettingsPressure4.Location = new System.Drawing.Point(293, 126);
            this.lblHudSettingsPressure4.Name = "lblHudSettingsPressure4";
            this.lblHudSettingsPressure4.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure4.TabIndex = 81;
            this.lblHudSettingsPressure4.Text = "bar";
            // 
            // lblHudSettingsPressure6
            // 
            this.lblHudSettingsPressure6.AutoSize = true;
            this.lblHudSettingsPressure6.Location = new System.Drawing.Point(293, 180);
            this.lblHudSettingsPressure6.Name = "lblHudSettingsPressure6";
            this.lblHudSettingsPressure6.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure6.TabIndex = 80;
            this.lblHudSettingsPressure6.Text = "bar";
            // 
            // lblHudSettingsPressure3
            // 
            this.lblHudSettingsPressure3.AutoSize = true;
            this.lblHudSettingsPressure3.Location = new System.Drawing.Point(293, 99);
            this.lblHudSettingsPressure3.Name = "lblHudSettingsPressure3";
            this.lblHudSettingsPressure3.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure3.TabIndex = 79;
            this.lblHudSettingsPressure3.Text = "bar";
            // 
            // lblHudSettingsPressure5
            // 
            this.lblHudSettingsPressure5.AutoSize = true;
            this.lblHudSettingsPressure5.Location = new System.Drawing.Point(293, 153);
            this.lblHudSettingsPressure5.Name = "lblHudSettingsPressure5";
            this.lblHudSettingsPressure5.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure5.TabIndex = 78;
            this.lblHudSettingsPressure5.Text = "bar";
            // 
            // lblHudSettingsPressure1
            // 
            this.lblHudSettingsPressure1.AutoSize = true;
            this.lblHudSettingsPressure1.Location = new System.Drawing.Point(293, 46);
            this.lblHudSettingsPressure1.Name = "lblHudSettingsPressure1";
            this.lblHudSettingsPressure1.Size = new System.Drawing.Size(22, 13);
            this.lblHudSettingsPressure1.TabIndex = 77;
            this.lblHudSettingsPressure1.Text = "bar";
            // 
            // labelRed
            // 
            this.labelRed.AutoSize = true;
            this.labelRed.Location = new System.Drawing.Point(599, 26);
            this.labelRed.Name = "labelRed";
            this.labelRed.Size = new System.Drawing.Size(27, 13);
            this.labelRed.TabIndex = 74;
            this.labelRed.Text = "Red";
            // 
            // labelYellow2
            // 
            this.labelYellow2.AutoSize = true;
            this.labelYellow2.Location = new System.Drawing.Point(542, 26);
            this.labelYellow2.Name = "labelYellow2";
            this.labelYellow2.Size = new System.Drawing.Size(47, 13);
            this.labelYellow2.TabIndex = 73;
            this.labelYellow2.Text = "Yellow 2";
            // 
            // labelYellow1
            // 
            this.labelYellow1.AutoSize = true;
            this.labelYellow1.Location = new System.Drawing.Point(485, 26);
            this.labelYellow1.Name = "labelYellow1";
            this.labelYellow1.Size = new System.Drawing.Size(47, 13);
            this.labelYellow1.TabIndex = 72;
            this.labelYellow1.Text = "Yellow 1";
            // 
            // labelGreen
            // 
            this.labelGreen.AutoSize = true;
            this.labelGreen.Location = new System.Drawing.Point(428, 26);
            this.labelGreen.Name = "labelGreen";
            this.labelGreen.Size = new System.Drawing.Size(36, 13);
            this.labelGreen.TabIndex = 71;
            this.labelGreen.Text = "Green";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(33, 233);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 13);
            this.label13.TabIndex = 70;
            this.label13.Text = "8";
            // 
            // upperHudUpDown8
            // 
            this.upperHudUpDown8.Location = new System.Drawing.Point(213, 231);
            this.upperHudUpDown8.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown8.Name = "upperHudUpDown8";
            this.upperHudUpDown8.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown8.TabIndex = 15;
            // 
            // lowerHudUpDown8
            // 
            this.lowerHudUpDown8.Location = new System.Drawing.Point(322, 231);
            this.lowerHudUpDown8.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown8.Name = "lowerHudUpDown8";
            this.lowerHudUpDown8.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown8.TabIndex = 16;
            // 
            // enableHudLineCheck8
            // 
            this.enableHudLineCheck8.AutoSize = true;
            this.enableHudLineCheck8.Location = new System.Drawing.Point(89, 232);
            this.enableHudLineCheck8.Name = "enableHudLineCheck8";
            this.enableHudLineCheck8.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck8.TabIndex = 57;
            this.enableHudLineCheck8.Text = "Enable";
            this.enableHudLineCheck8.UseVisualStyleBackColor = true;
            // 
            // redCombo8
            // 
            this.redCombo8.FormattingEnabled = true;
            this.redCombo8.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo8.Location = new System.Drawing.Point(602, 230);
            this.redCombo8.Name = "redCombo8";
            this.redCombo8.Size = new System.Drawing.Size(51, 21);
            this.redCombo8.TabIndex = 48;
            // 
            // yellow2Combo8
            // 
            this.yellow2Combo8.FormattingEnabled = true;
            this.yellow2Combo8.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo8.Location = new System.Drawing.Point(545, 230);
            this.yellow2Combo8.Name = "yellow2Combo8";
            this.yellow2Combo8.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo8.TabIndex = 47;
            // 
            // yellow1Combo8
            // 
            this.yellow1Combo8.FormattingEnabled = true;
            this.yellow1Combo8.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo8.Location = new System.Drawing.Point(488, 230);
            this.yellow1Combo8.Name = "yellow1Combo8";
            this.yellow1Combo8.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo8.TabIndex = 46;
            // 
            // greenCombo8
            // 
            this.greenCombo8.FormattingEnabled = true;
            this.greenCombo8.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo8.Location = new System.Drawing.Point(431, 230);
            this.greenCombo8.Name = "greenCombo8";
            this.greenCombo8.Size = new System.Drawing.Size(51, 21);
            this.greenCombo8.TabIndex = 45;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(33, 206);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(13, 13);
            this.label14.TabIndex = 62;
            this.label14.Text = "7";
            // 
            // upperHudUpDown7
            // 
            this.upperHudUpDown7.Location = new System.Drawing.Point(213, 204);
            this.upperHudUpDown7.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown7.Name = "upperHudUpDown7";
            this.upperHudUpDown7.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown7.TabIndex = 13;
            // 
            // lowerHudUpDown7
            // 
            this.lowerHudUpDown7.Location = new System.Drawing.Point(322, 204);
            this.lowerHudUpDown7.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown7.Name = "lowerHudUpDown7";
            this.lowerHudUpDown7.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown7.TabIndex = 14;
            // 
            // enableHudLineCheck7
            // 
            this.enableHudLineCheck7.AutoSize = true;
            this.enableHudLineCheck7.Location = new System.Drawing.Point(89, 205);
            this.enableHudLineCheck7.Name = "enableHudLineCheck7";
            this.enableHudLineCheck7.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck7.TabIndex = 56;
            this.enableHudLineCheck7.Text = "Enable";
            this.enableHudLineCheck7.UseVisualStyleBackColor = true;
            // 
            // redCombo7
            // 
            this.redCombo7.FormattingEnabled = true;
            this.redCombo7.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo7.Location = new System.Drawing.Point(602, 203);
            this.redCombo7.Name = "redCombo7";
            this.redCombo7.Size = new System.Drawing.Size(51, 21);
            this.redCombo7.TabIndex = 44;
            // 
            // yellow2Combo7
            // 
            this.yellow2Combo7.FormattingEnabled = true;
            this.yellow2Combo7.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo7.Location = new System.Drawing.Point(545, 203);
            this.yellow2Combo7.Name = "yellow2Combo7";
            this.yellow2Combo7.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo7.TabIndex = 43;
            // 
            // yellow1Combo7
            // 
            this.yellow1Combo7.FormattingEnabled = true;
            this.yellow1Combo7.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo7.Location = new System.Drawing.Point(488, 203);
            this.yellow1Combo7.Name = "yellow1Combo7";
            this.yellow1Combo7.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo7.TabIndex = 42;
            // 
            // greenCombo7
            // 
            this.greenCombo7.FormattingEnabled = true;
            this.greenCombo7.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo7.Location = new System.Drawing.Point(431, 203);
            this.greenCombo7.Name = "greenCombo7";
            this.greenCombo7.Size = new System.Drawing.Size(51, 21);
            this.greenCombo7.TabIndex = 41;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(33, 180);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(13, 13);
            this.label15.TabIndex = 54;
            this.label15.Text = "6";
            // 
            // upperHudUpDown6
            // 
            this.upperHudUpDown6.Location = new System.Drawing.Point(213, 178);
            this.upperHudUpDown6.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown6.Name = "upperHudUpDown6";
            this.upperHudUpDown6.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown6.TabIndex = 11;
            // 
            // lowerHudUpDown6
            // 
            this.lowerHudUpDown6.Location = new System.Drawing.Point(322, 178);
            this.lowerHudUpDown6.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown6.Name = "lowerHudUpDown6";
            this.lowerHudUpDown6.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown6.TabIndex = 12;
            // 
            // enableHudLineCheck6
            // 
            this.enableHudLineCheck6.AutoSize = true;
            this.enableHudLineCheck6.Location = new System.Drawing.Point(89, 179);
            this.enableHudLineCheck6.Name = "enableHudLineCheck6";
            this.enableHudLineCheck6.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck6.TabIndex = 55;
            this.enableHudLineCheck6.Text = "Enable";
            this.enableHudLineCheck6.UseVisualStyleBackColor = true;
            // 
            // redCombo6
            // 
            this.redCombo6.FormattingEnabled = true;
            this.redCombo6.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo6.Location = new System.Drawing.Point(602, 177);
            this.redCombo6.Name = "redCombo6";
            this.redCombo6.Size = new System.Drawing.Size(51, 21);
            this.redCombo6.TabIndex = 40;
            // 
            // yellow2Combo6
            // 
            this.yellow2Combo6.FormattingEnabled = true;
            this.yellow2Combo6.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo6.Location = new System.Drawing.Point(545, 177);
            this.yellow2Combo6.Name = "yellow2Combo6";
            this.yellow2Combo6.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo6.TabIndex = 39;
            // 
            // yellow1Combo6
            // 
            this.yellow1Combo6.FormattingEnabled = true;
            this.yellow1Combo6.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo6.Location = new System.Drawing.Point(488, 177);
            this.yellow1Combo6.Name = "yellow1Combo6";
            this.yellow1Combo6.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo6.TabIndex = 38;
            // 
            // greenCombo6
            // 
            this.greenCombo6.FormattingEnabled = true;
            this.greenCombo6.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo6.Location = new System.Drawing.Point(431, 177);
            this.greenCombo6.Name = "greenCombo6";
            this.greenCombo6.Size = new System.Drawing.Size(51, 21);
            this.greenCombo6.TabIndex = 37;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(33, 153);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(13, 13);
            this.label16.TabIndex = 46;
            this.label16.Text = "5";
            // 
            // upperHudUpDown5
            // 
            this.upperHudUpDown5.Location = new System.Drawing.Point(213, 151);
            this.upperHudUpDown5.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown5.Name = "upperHudUpDown5";
            this.upperHudUpDown5.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown5.TabIndex = 9;
            // 
            // lowerHudUpDown5
            // 
            this.lowerHudUpDown5.Location = new System.Drawing.Point(322, 151);
            this.lowerHudUpDown5.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown5.Name = "lowerHudUpDown5";
            this.lowerHudUpDown5.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown5.TabIndex = 10;
            // 
            // enableHudLineCheck5
            // 
            this.enableHudLineCheck5.AutoSize = true;
            this.enableHudLineCheck5.Location = new System.Drawing.Point(89, 152);
            this.enableHudLineCheck5.Name = "enableHudLineCheck5";
            this.enableHudLineCheck5.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck5.TabIndex = 54;
            this.enableHudLineCheck5.Text = "Enable";
            this.enableHudLineCheck5.UseVisualStyleBackColor = true;
            // 
            // redCombo5
            // 
            this.redCombo5.FormattingEnabled = true;
            this.redCombo5.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo5.Location = new System.Drawing.Point(602, 150);
            this.redCombo5.Name = "redCombo5";
            this.redCombo5.Size = new System.Drawing.Size(51, 21);
            this.redCombo5.TabIndex = 36;
            // 
            // yellow2Combo5
            // 
            this.yellow2Combo5.FormattingEnabled = true;
            this.yellow2Combo5.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo5.Location = new System.Drawing.Point(545, 150);
            this.yellow2Combo5.Name = "yellow2Combo5";
            this.yellow2Combo5.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo5.TabIndex = 35;
            // 
            // yellow1Combo5
            // 
            this.yellow1Combo5.FormattingEnabled = true;
            this.yellow1Combo5.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo5.Location = new System.Drawing.Point(488, 150);
            this.yellow1Combo5.Name = "yellow1Combo5";
            this.yellow1Combo5.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo5.TabIndex = 34;
            // 
            // greenCombo5
            // 
            this.greenCombo5.FormattingEnabled = true;
            this.greenCombo5.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo5.Location = new System.Drawing.Point(431, 150);
            this.greenCombo5.Name = "greenCombo5";
            this.greenCombo5.Size = new System.Drawing.Size(51, 21);
            this.greenCombo5.TabIndex = 33;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(33, 126);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 13);
            this.label10.TabIndex = 38;
            this.label10.Text = "4";
            // 
            // upperHudUpDown4
            // 
            this.upperHudUpDown4.Location = new System.Drawing.Point(213, 124);
            this.upperHudUpDown4.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown4.Name = "upperHudUpDown4";
            this.upperHudUpDown4.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown4.TabIndex = 7;
            // 
            // lowerHudUpDown4
            // 
            this.lowerHudUpDown4.Location = new System.Drawing.Point(322, 124);
            this.lowerHudUpDown4.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown4.Name = "lowerHudUpDown4";
            this.lowerHudUpDown4.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown4.TabIndex = 8;
            // 
            // enableHudLineCheck4
            // 
            this.enableHudLineCheck4.AutoSize = true;
            this.enableHudLineCheck4.Location = new System.Drawing.Point(89, 125);
            this.enableHudLineCheck4.Name = "enableHudLineCheck4";
            this.enableHudLineCheck4.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck4.TabIndex = 53;
            this.enableHudLineCheck4.Text = "Enable";
            this.enableHudLineCheck4.UseVisualStyleBackColor = true;
            // 
            // redCombo4
            // 
            this.redCombo4.FormattingEnabled = true;
            this.redCombo4.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo4.Location = new System.Drawing.Point(602, 123);
            this.redCombo4.Name = "redCombo4";
            this.redCombo4.Size = new System.Drawing.Size(51, 21);
            this.redCombo4.TabIndex = 32;
            // 
            // yellow2Combo4
            // 
            this.yellow2Combo4.FormattingEnabled = true;
            this.yellow2Combo4.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo4.Location = new System.Drawing.Point(545, 123);
            this.yellow2Combo4.Name = "yellow2Combo4";
            this.yellow2Combo4.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo4.TabIndex = 31;
            // 
            // yellow1Combo4
            // 
            this.yellow1Combo4.FormattingEnabled = true;
            this.yellow1Combo4.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo4.Location = new System.Drawing.Point(488, 123);
            this.yellow1Combo4.Name = "yellow1Combo4";
            this.yellow1Combo4.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo4.TabIndex = 30;
            // 
            // greenCombo4
            // 
            this.greenCombo4.FormattingEnabled = true;
            this.greenCombo4.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo4.Location = new System.Drawing.Point(431, 123);
            this.greenCombo4.Name = "greenCombo4";
            this.greenCombo4.Size = new System.Drawing.Size(51, 21);
            this.greenCombo4.TabIndex = 29;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(33, 99);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(13, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "3";
            // 
            // upperHudUpDown3
            // 
            this.upperHudUpDown3.Location = new System.Drawing.Point(213, 97);
            this.upperHudUpDown3.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown3.Name = "upperHudUpDown3";
            this.upperHudUpDown3.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown3.TabIndex = 5;
            // 
            // lowerHudUpDown3
            // 
            this.lowerHudUpDown3.Location = new System.Drawing.Point(322, 97);
            this.lowerHudUpDown3.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown3.Name = "lowerHudUpDown3";
            this.lowerHudUpDown3.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown3.TabIndex = 6;
            // 
            // enableHudLineCheck3
            // 
            this.enableHudLineCheck3.AutoSize = true;
            this.enableHudLineCheck3.Location = new System.Drawing.Point(89, 98);
            this.enableHudLineCheck3.Name = "enableHudLineCheck3";
            this.enableHudLineCheck3.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck3.TabIndex = 52;
            this.enableHudLineCheck3.Text = "Enable";
            this.enableHudLineCheck3.UseVisualStyleBackColor = true;
            // 
            // redCombo3
            // 
            this.redCombo3.FormattingEnabled = true;
            this.redCombo3.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo3.Location = new System.Drawing.Point(602, 96);
            this.redCombo3.Name = "redCombo3";
            this.redCombo3.Size = new System.Drawing.Size(51, 21);
            this.redCombo3.TabIndex = 28;
            // 
            // yellow2Combo3
            // 
            this.yellow2Combo3.FormattingEnabled = true;
            this.yellow2Combo3.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo3.Location = new System.Drawing.Point(545, 96);
            this.yellow2Combo3.Name = "yellow2Combo3";
            this.yellow2Combo3.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo3.TabIndex = 27;
            // 
            // yellow1Combo3
            // 
            this.yellow1Combo3.FormattingEnabled = true;
            this.yellow1Combo3.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo3.Location = new System.Drawing.Point(488, 96);
            this.yellow1Combo3.Name = "yellow1Combo3";
            this.yellow1Combo3.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo3.TabIndex = 26;
            // 
            // greenCombo3
            // 
            this.greenCombo3.FormattingEnabled = true;
            this.greenCombo3.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo3.Location = new System.Drawing.Point(431, 96);
            this.greenCombo3.Name = "greenCombo3";
            this.greenCombo3.Size = new System.Drawing.Size(51, 21);
            this.greenCombo3.TabIndex = 25;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(33, 73);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 13);
            this.label11.TabIndex = 22;
            this.label11.Text = "2";
            // 
            // upperHudUpDown2
            // 
            this.upperHudUpDown2.Location = new System.Drawing.Point(213, 71);
            this.upperHudUpDown2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown2.Name = "upperHudUpDown2";
            this.upperHudUpDown2.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown2.TabIndex = 3;
            // 
            // lowerHudUpDown2
            // 
            this.lowerHudUpDown2.Location = new System.Drawing.Point(322, 71);
            this.lowerHudUpDown2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown2.Name = "lowerHudUpDown2";
            this.lowerHudUpDown2.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown2.TabIndex = 4;
            // 
            // enableHudLineCheck2
            // 
            this.enableHudLineCheck2.AutoSize = true;
            this.enableHudLineCheck2.Location = new System.Drawing.Point(89, 72);
            this.enableHudLineCheck2.Name = "enableHudLineCheck2";
            this.enableHudLineCheck2.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck2.TabIndex = 51;
            this.enableHudLineCheck2.Text = "Enable";
            this.enableHudLineCheck2.UseVisualStyleBackColor = true;
            // 
            // redCombo2
            // 
            this.redCombo2.FormattingEnabled = true;
            this.redCombo2.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo2.Location = new System.Drawing.Point(602, 70);
            this.redCombo2.Name = "redCombo2";
            this.redCombo2.Size = new System.Drawing.Size(51, 21);
            this.redCombo2.TabIndex = 24;
            // 
            // yellow2Combo2
            // 
            this.yellow2Combo2.FormattingEnabled = true;
            this.yellow2Combo2.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo2.Location = new System.Drawing.Point(545, 70);
            this.yellow2Combo2.Name = "yellow2Combo2";
            this.yellow2Combo2.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo2.TabIndex = 23;
            // 
            // yellow1Combo2
            // 
            this.yellow1Combo2.FormattingEnabled = true;
            this.yellow1Combo2.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo2.Location = new System.Drawing.Point(488, 70);
            this.yellow1Combo2.Name = "yellow1Combo2";
            this.yellow1Combo2.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo2.TabIndex = 22;
            // 
            // greenCombo2
            // 
            this.greenCombo2.FormattingEnabled = true;
            this.greenCombo2.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo2.Location = new System.Drawing.Point(431, 70);
            this.greenCombo2.Name = "greenCombo2";
            this.greenCombo2.Size = new System.Drawing.Size(51, 21);
            this.greenCombo2.TabIndex = 21;
            // 
            // lineNumberLable
            // 
            this.lineNumberLable.AutoSize = true;
            this.lineNumberLable.Location = new System.Drawing.Point(15, 26);
            this.lineNumberLable.Name = "lineNumberLable";
            this.lineNumberLable.Size = new System.Drawing.Size(67, 13);
            this.lineNumberLable.TabIndex = 12;
            this.lineNumberLable.Text = "Line Number";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(33, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "1";
            // 
            // upperHudUpDown1
            // 
            this.upperHudUpDown1.Location = new System.Drawing.Point(213, 44);
            this.upperHudUpDown1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.upperHudUpDown1.Name = "upperHudUpDown1";
            this.upperHudUpDown1.Size = new System.Drawing.Size(74, 20);
            this.upperHudUpDown1.TabIndex = 1;
            // 
            // lowerHudUpDown1
            // 
            this.lowerHudUpDown1.Location = new System.Drawing.Point(322, 44);
            this.lowerHudUpDown1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowerHudUpDown1.Name = "lowerHudUpDown1";
            this.lowerHudUpDown1.Size = new System.Drawing.Size(74, 20);
            this.lowerHudUpDown1.TabIndex = 2;
            // 
            // enableHudLineCheck1
            // 
            this.enableHudLineCheck1.AutoSize = true;
            this.enableHudLineCheck1.Location = new System.Drawing.Point(89, 45);
            this.enableHudLineCheck1.Name = "enableHudLineCheck1";
            this.enableHudLineCheck1.Size = new System.Drawing.Size(59, 17);
            this.enableHudLineCheck1.TabIndex = 50;
            this.enableHudLineCheck1.Text = "Enable";
            this.enableHudLineCheck1.UseVisualStyleBackColor = true;
            // 
            // lowerLimitLabel
            // 
            this.lowerLimitLabel.AutoSize = true;
            this.lowerLimitLabel.Location = new System.Drawing.Point(319, 26);
            this.lowerLimitLabel.Name = "lowerLimitLabel";
            this.lowerLimitLabel.Size = new System.Drawing.Size(60, 13);
            this.lowerLimitLabel.TabIndex = 7;
            this.lowerLimitLabel.Text = "Lower Limit";
            // 
            // upperLimitLabel
            // 
            this.upperLimitLabel.AutoSize = true;
            this.upperLimitLabel.Location = new System.Drawing.Point(210, 26);
            this.upperLimitLabel.Name = "upperLimitLabel";
            this.upperLimitLabel.Size = new System.Drawing.Size(60, 13);
            this.upperLimitLabel.TabIndex = 6;
            this.upperLimitLabel.Text = "Upper Limit";
            // 
            // redCombo1
            // 
            this.redCombo1.FormattingEnabled = true;
            this.redCombo1.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.redCombo1.Location = new System.Drawing.Point(602, 43);
            this.redCombo1.Name = "redCombo1";
            this.redCombo1.Size = new System.Drawing.Size(51, 21);
            this.redCombo1.TabIndex = 20;
            // 
            // yellow2Combo1
            // 
            this.yellow2Combo1.FormattingEnabled = true;
            this.yellow2Combo1.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow2Combo1.Location = new System.Drawing.Point(545, 43);
            this.yellow2Combo1.Name = "yellow2Combo1";
            this.yellow2Combo1.Size = new System.Drawing.Size(51, 21);
            this.yellow2Combo1.TabIndex = 19;
            // 
            // yellow1Combo1
            // 
            this.yellow1Combo1.FormattingEnabled = true;
            this.yellow1Combo1.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.yellow1Combo1.Location = new System.Drawing.Point(488, 43);
            this.yellow1Combo1.Name = "yellow1Combo1";
            this.yellow1Combo1.Size = new System.Drawing.Size(51, 21);
            this.yellow1Combo1.TabIndex = 18;
            // 
            // greenCombo1
            // 
            this.greenCombo1.FormattingEnabled = true;
            this.greenCombo1.Items.AddRange(new object[] {
            "Off",
            "On",
            "Flash"});
            this.greenCombo1.Location = new System.Drawing.Point(431, 43);
            this.greenCombo1.Name = "greenCombo1";
            this.greenCombo1.Size = new System.Drawing.Size(51, 21);
            this.greenCombo1.TabIndex = 17;
            // 
            // chkNoHudAlarm
            // 
            this.chkNoHudAlarm.AutoSize = true;
            this.chkNoHudAlarm.Location = new System.Drawing.Point(6, 10);
            this.chkNoHudAlarm.Name = "chkNoHudAlarm";
            this.chkNoHudAlarm.Size = new System.Drawing.Size(92, 17);
            this.chkNoHudAlarm.TabIndex = 93;
            this.chkNoHudAlarm.Text = "No Hud Alarm";
            this.chkNoHudAlarm.UseVisualStyleBackColor = true;
            // 
            // showWarningsInHudCheck
            // 
            this.showWarningsInHudCheck.AutoSize = true;
            this.showWarningsInHudCheck.Location = new System.Drawing.Point(6, 10);
            this.showWarningsInHudCheck.Name = "showWarningsInHudCheck";
            this.showWarningsInHudCheck.Size = new System.Drawing.Size(140, 17);
            this.showWarningsInHudCheck.TabIndex = 76;
            this.showWarningsInHudCheck.Text = "Show Warnings In HUD";
            this.showWarningsInHudCheck.UseVisualStyleBackColor = true;
            // 
            // showTbInHudCheck
            // 
            this.showTbInHudCheck.AutoSize = true;
            this.showTbInHudCheck.Location = new System.Drawing.Point(6, 10);
            this.showTbInHudCheck.Name = "showTbInHudCheck";
            this.showTbInHudCheck.Size = new System.Drawing.Size(145, 17);
            this.showTbInHudCheck.TabIndex = 75;
            this.showTbInHudCheck.Text = "Show Turn Back In HUD";
            this.showTbInHudCheck.UseVisualStyleBackColor = true;
            // 
            // saveHudSettingsButton
            // 
            this.saveHudSettingsButton.Location = new System.Drawing.Point(756, 334);
            this.saveHudSettingsButton.Name = "saveHudSettingsButton";
            this.saveHudSettingsButton.Size = new System.Drawing.Size(82, 34);
            this.saveHudSettingsButton.TabIndex = 75;
            this.saveHudSettingsButton.Text = "Save";
            this.saveHudSettingsButton.UseVisualStyleBackColor = true;
            this.saveHudSettingsButton.Click += new System.EventHandler(this.saveHudSettingsButton_Click);
            // 
            // grpAlarm
            // 
            this.grpAlarm.Controls.Add(this.chkNoHudAlarm);
            this.grpAlarm.Location = new System.Drawing.Point(404, 318);
            this.grpAlarm.Name = "grpAlarm";
            this.grpAlarm.Size = new System.Drawing.Size(186, 31);
            this.grpAlarm.TabIndex = 97;
            this.grpAlarm.TabStop = false;
            // 
            // grpWarnings
            // 
            this.grpWarnings.Controls.Add(this.showWarningsInHudCheck);
            this.grpWarnings.Location = new System.Drawing.Point(213, 318);
            this.grpWarnings.Name = "grpWarnings";
            this.grpWarnings.Size = new System.Drawing.Size(186, 31);
            this.grpWarnings.TabIndex = 96;
            this.grpWarnings.TabStop = false;
            // 
            // grpTurnBack
            // 
            this.grpTurnBack.Controls.Add(this.showTbInHudCheck);
            this.grpTurnBack.Location = new System.Drawing.Point(21, 318);
            this.grpTurnBack.Name = "grpTurnBack";
            this.grpTurnBack.Size = new System.Drawing.Size(186, 31);
            this.grpTurnBack.TabIndex = 95;
            this.grpTurnBack.TabStop = false;
            // 
            // HudSettingsForBac
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpAlarm);
            this.Controls.Add(this.grpWarnings);
            this.Controls.Add(this.grpTurnBack);
            this.Controls.Add(this.defaultHudSettingsCheckBox);
            this.Controls.Add(this.getHudSettingsButton);
            this.Controls.Add(this.hudSettingsGroup);
            this.Controls.Add(this.saveHudSettingsButton);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "HudSettingsForBac";
            this.Size = new System.Drawing.Size(868, 437);
            this.hudSettingsGroup.ResumeLayout(false);
            this.hudSettingsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upperHudUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerHudUpDown1)).EndInit();
            this.grpAlarm.ResumeLayout(false);
            this.grpAlarm.PerformLayout();
            this.grpWarnings.ResumeLayout(false);
            this.grpWarnings.PerformLayout();
            this.grpTurnBack.ResumeLayout(false);
            this.grpTurnBack.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox defaultHudSettingsCheckBox;
        private System.Windows.Forms.Button getHudSettingsButton;
        private System.Windows.Forms.GroupBox hudSettingsGroup;
        private System.Windows.Forms.Label lblHudSettingsPressure16;
        private System.Windows.Forms.Label lblHudSettingsPressure10;
        private System.Windows.Forms.Label lblHudSettingsPressure15;
        private System.Windows.Forms.Label lblHudSettingsPressure12;
        private System.Windows.Forms.Label lblHudSettingsPressure14;
        private System.Windows.Forms.Label lblHudSettingsPressure11;
        private System.Windows.Forms.Label lblHudSettingsPressure13;
        private System.Windows.Forms.Label lblHudSettingsPressure9;
        private System.Windows.Forms.Label lblHudSettingsPressure8;
        private System.Windows.Forms.Label lblHudSettingsPressure2;
        private System.Windows.Forms.Label lblHudSettingsPressure7;
        private System.Windows.Forms.Label lblHudSettingsPressure4;
        private System.Windows.Forms.Label lblHudSettingsPressure6;
        private System.Windows.Forms.Label lblHudSettingsPressure3;
        private System.Windows.Forms.Label lblHudSettingsPressure5;
        private System.Windows.Forms.Label lblHudSettingsPressure1;
        private System.Windows.Forms.CheckBox showWarningsInHudCheck;
        private System.Windows.Forms.CheckBox showTbInHudCheck;
        private System.Windows.Forms.Label labelRed;
        private System.Windows.Forms.Label labelYellow2;
        private System.Windows.Forms.Label labelYellow1;
        private System.Windows.Forms.Label labelGreen;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown upperHudUpDown8;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown8;
        private System.Windows.Forms.CheckBox enableHudLineCheck8;
        private System.Windows.Forms.ComboBox redCombo8;
        private System.Windows.Forms.ComboBox yellow2Combo8;
        private System.Windows.Forms.ComboBox yellow1Combo8;
        private System.Windows.Forms.ComboBox greenCombo8;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown upperHudUpDown7;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown7;
        private System.Windows.Forms.CheckBox enableHudLineCheck7;
        private System.Windows.Forms.ComboBox redCombo7;
        private System.Windows.Forms.ComboBox yellow2Combo7;
        private System.Windows.Forms.ComboBox yellow1Combo7;
        private System.Windows.Forms.ComboBox greenCombo7;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown upperHudUpDown6;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown6;
        private System.Windows.Forms.CheckBox enableHudLineCheck6;
        private System.Windows.Forms.ComboBox redCombo6;
        private System.Windows.Forms.ComboBox yellow2Combo6;
        private System.Windows.Forms.ComboBox yellow1Combo6;
        private System.Windows.Forms.ComboBox greenCombo6;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown upperHudUpDown5;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown5;
        private System.Windows.Forms.CheckBox enableHudLineCheck5;
        private System.Windows.Forms.ComboBox redCombo5;
        private System.Windows.Forms.ComboBox yellow2Combo5;
        private System.Windows.Forms.ComboBox yellow1Combo5;
        private System.Windows.Forms.ComboBox greenCombo5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown upperHudUpDown4;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown4;
        private System.Windows.Forms.CheckBox enableHudLineCheck4;
        private System.Windows.Forms.ComboBox redCombo4;
        private System.Windows.Forms.ComboBox yellow2Combo4;
        private System.Windows.Forms.ComboBox yellow1Combo4;
        private System.Windows.Forms.ComboBox greenCombo4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown upperHudUpDown3;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown3;
        private System.Windows.Forms.CheckBox enableHudLineCheck3;
        private System.Windows.Forms.ComboBox redCombo3;
        private System.Windows.Forms.ComboBox yellow2Combo3;
        private System.Windows.Forms.ComboBox yellow1Combo3;
        private System.Windows.Forms.ComboBox greenCombo3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown upperHudUpDown2;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown2;
        private System.Windows.Forms.CheckBox enableHudLineCheck2;
        private System.Windows.Forms.ComboBox redCombo2;
        private System.Windows.Forms.ComboBox yellow2Combo2;
        private System.Windows.Forms.ComboBox yellow1Combo2;
        private System.Windows.Forms.ComboBox greenCombo2;
        private System.Windows.Forms.Label lineNumberLable;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown upperHudUpDown1;
        private System.Windows.Forms.NumericUpDown lowerHudUpDown1;
        private System.Windows.Forms.CheckBox enableHudLineCheck1;
        private System.Windows.Forms.Label lowerLimitLabel;
        private System.Windows.Forms.Label upperLimitLabel;
        private System.Windows.Forms.ComboBox redCombo1;
        private System.Windows.Forms.ComboBox yellow2Combo1;
        private System.Windows.Forms.ComboBox yellow1Combo1;
        private System.Windows.Forms.ComboBox greenCombo1;
        private System.Windows.Forms.Button saveHudSettingsButton;
        private System.Windows.Forms.CheckBox chkNoHudAlarm;
        private System.Windows.Forms.GroupBox grpAlarm;
        private System.Windows.Forms.GroupBox grpWarnings;
        private System.Windows.Forms.GroupBox grpTurnBack;
    }
}
