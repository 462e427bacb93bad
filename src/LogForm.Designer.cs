namespace CytaDor
{
    partial class LogForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.deviceLabel = new System.Windows.Forms.Label();
            this.deviceComboBox = new System.Windows.Forms.ComboBox();
            this.deviceInfoLabel = new System.Windows.Forms.Label();
            this.databaseFileLabel = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.eventsTab = new System.Windows.Forms.TabPage();
            this.eventKindLabel = new System.Windows.Forms.Label();
            this.eventKindComboBox = new System.Windows.Forms.ComboBox();
            this.eventsListView = new System.Windows.Forms.ListView();
            this.dateColumn = new System.Windows.Forms.ColumnHeader();
            this.eventColumn = new System.Windows.Forms.ColumnHeader();
            this.dataColumn = new System.Windows.Forms.ColumnHeader();
            this.totalLabel = new System.Windows.Forms.Label();
            this.statisticsTab = new System.Windows.Forms.TabPage();
            this.startDateLabel = new System.Windows.Forms.Label();
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDateLabel = new System.Windows.Forms.Label();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.statisticsListView = new System.Windows.Forms.ListView();
            this.statisticColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.failuresListView = new System.Windows.Forms.ListView();
            this.failureDateColumn = new System.Windows.Forms.ColumnHeader();
            this.failureColumn = new System.Windows.Forms.ColumnHeader();
            this.operationLabel = new System.Windows.Forms.Label();
            this.operationComboBox = new System.Windows.Forms.ComboBox();
            this.exportOperationButton = new System.Windows.Forms.Button();
            this.exportDbButton = new System.Windows.Forms.Button();
            this.importDbButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl.SuspendLayout();
            this.eventsTab.SuspendLayout();
            this.statisticsTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // deviceLabel
            // 
            this.deviceLabel.AutoSize = true;
            this.deviceLabel.Location = new System.Drawing.Point(12, 15);
            this.deviceLabel.Name = "deviceLabel";
            this.deviceLabel.Size = new System.Drawing.Size(51, 17);
            this.deviceLabel.TabIndex = 0;
            this.deviceLabel.Text = "Device";
            // 
            // deviceComboBox
            // 
            this.deviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceComboBox.Location = new System.Drawing.Point(130, 12);
            this.deviceComboBox.Name = "deviceComboBox";
            this.deviceComboBox.Size = new System.Drawing.Size(280, 24);
            this.deviceComboBox.TabIndex = 1;
            this.deviceComboBox.SelectedIndexChanged += new System.EventHandler(this.deviceComboBox_SelectedIndexChanged);
            // 
            // deviceInfoLabel
            // 
            this.deviceInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceInfoLabel.AutoEllipsis = true;
            this.deviceInfoLabel.Location = new System.Drawing.Point(420, 15);
            this.deviceInfoLabel.Name = "deviceInfoLabel";
            this.deviceInfoLabel.Size = new System.Drawing.Size(450, 17);
            this.deviceInfoLabel.TabIndex = 2;
            // 
            // databaseFileLabel
            // 
            this.databaseFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.databaseFileLabel.AutoEllipsis = true;
            this.databaseFileLabel.Location = new System.Drawing.Point(12, 44);
            this.databaseFileLabel.Name = "databaseFileLabel";
            this.databaseFileLabel.Size = new System.Drawing.Size(858, 17);
            this.databaseFileLabel.TabIndex = 3;
            this.databaseFileLabel.Text = "Database file";
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.eventsTab);
            this.tabControl.Controls.Add(this.statisticsTab);
            this.tabControl.Location = new System.Drawing.Point(12, 70);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(858, 400);
            this.tabControl.TabIndex = 4;
            // 
            // eventsTab
            // 
            this.eventsTab.Controls.Add(this.eventKindLabel);
            this.eventsTab.Controls.Add(this.eventKindComboBox);
            this.eventsTab.Controls.Add(this.eventsListView);
            this.eventsTab.Controls.Add(this.totalLabel);
            this.eventsTab.Location = new System.Drawing.Point(4, 25);
            this.eventsTab.Name = "eventsTab";
            this.eventsTab.Padding = new System.Windows.Forms.Padding(3);
            this.eventsTab.Size = new System.Drawing.Size(850, 371);
            this.eventsTab.TabIndex = 0;
            this.eventsTab.Text = "Events";
            this.eventsTab.UseVisualStyleBackColor = true;
            // 
            // eventKindLabel
            // 
            this.eventKindLabel.AutoSize = true;
            this.eventKindLabel.Location = new System.Drawing.Point(8, 12);
            this.eventKindLabel.Name = "eventKindLabel";
            this.eventKindLabel.Size = new System.Drawing.Size(68, 17);
            this.eventKindLabel.TabIndex = 0;
            this.eventKindLabel.Text = "Event list";
            // 
            // eventKindComboBox
            // 
            this.eventKindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.eventKindComboBox.Location = new System.Drawing.Point(126, 9);
            this.eventKindComboBox.Name = "eventKindComboBox";
            this.eventKindComboBox.Size = new System.Drawing.Size(320, 24);
            this.eventKindComboBox.TabIndex = 1;
            this.eventKindComboBox.SelectedIndexChanged += new System.EventHandler(this.eventKindComboBox_SelectedIndexChanged);
            // 
            // eventsListView
            // 
            this.eventsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eventsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateColumn,
            this.eventColumn,
            this.dataColumn});
            this.eventsListView.FullRowSelect = true;
            this.eventsListView.HideSelection = false;
            this.eventsListView.Location = new System.Drawing.Point(8, 42);
            this.eventsListView.Name = "eventsListView";
            this.eventsListView.Size = new System.Drawing.Size(834, 295);
            this.eventsListView.TabIndex = 2;
            this.eventsListView.UseCompatibleStateImageBehavior = false;
            this.eventsListView.View = System.Windows.Forms.View.Details;
            // 
            // dateColumn
            // 
            this.dateColumn.Text = "Date";
            this.dateColumn.Width = 170;
            // 
            // eventColumn
            // 
            this.eventColumn.Text = "Event";
            this.eventColumn.Width = 320;
            // 
            // dataColumn
            // 
            this.dataColumn.Text = "Data";
            this.dataColumn.Width = 300;
            // 
            // totalLabel
            // 
            this.totalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.totalLabel.AutoSize = true;
            this.totalLabel.Location = new System.Drawing.Point(8, 344);
            this.totalLabel.Name = "totalLabel";
            this.totalLabel.Size = new System.Drawing.Size(0, 17);
            this.totalLabel.TabIndex = 3;
            // 
            // statisticsTab
            // 
            this.statisticsTab.Controls.Add(this.startDateLabel);
            this.statisticsTab.Controls.Add(this.startDatePicker);
            this.statisticsTab.Controls.Add(this.endDateLabel);
            this.statisticsTab.Controls.Add(this.endDatePicker);
            this.statisticsTab.Controls.Add(this.statisticsListView);
            this.statisticsTab.Controls.Add(this.failuresListView);
            this.statisticsTab.Location = new System.Drawing.Point(4, 25);
            this.statisticsTab.Name = "statisticsTab";
            this.statisticsTab.Padding = new System.Windows.Forms.Padding(3);
            this.statisticsTab.Size = new System.Drawing.Size(850, 371);
            this.statisticsTab.TabIndex = 1;
            this.statisticsTab.Text = "Statistics";
            this.statisticsTab.UseVisualStyleBackColor = true;
            // 
            // startDateLabel
            // 
            this.startDateLabel.AutoSize = true;
            this.startDateLabel.Location = new System.Drawing.Point(8, 12);
            this.startDateLabel.Name = "startDateLabel";
            this.startDateLabel.Size = new System.Drawing.Size(72, 17);
            this.startDateLabel.TabIndex = 0;
            this.startDateLabel.Text = "Start date";
            // 
            // startDatePicker
            // 
            this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDatePicker.Location = new System.Drawing.Point(126, 9);
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.Size = new System.Drawing.Size(140, 22);
            this.startDatePicker.TabIndex = 1;
            this.startDatePicker.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            // 
            // endDateLabel
            // 
            this.endDateLabel.AutoSize = true;
            this.endDateLabel.Location = new System.Drawing.Point(290, 12);
            this.endDateLabel.Name = "endDateLabel";
            this.endDateLabel.Size = new System.Drawing.Size(67, 17);
            this.endDateLabel.TabIndex = 2;
            this.endDateLabel.Text = "End date";
            // 
            // endDatePicker
            // 
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Location = new System.Drawing.Point(408, 9);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(140, 22);
            this.endDatePicker.TabIndex = 3;
            this.endDatePicker.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            // 
            // statisticsListView
            // 
            this.statisticsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.statisticsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.statisticColumn,
            this.valueColumn});
            this.statisticsListView.FullRowSelect = true;
            this.statisticsListView.HideSelection = false;
            this.statisticsListView.Location = new System.Drawing.Point(8, 42);
            this.statisticsListView.Name = "statisticsListView";
            this.statisticsListView.Size = new System.Drawing.Size(420, 320);
            this.statisticsListView.TabIndex = 4;
            this.statisticsListView.UseCompatibleStateImageBehavior = false;
            this.statisticsListView.View = System.Windows.Forms.View.Details;
            // 
            // statisticColumn
            // 
            this.statisticColumn.Text = "Statistics";
            this.statisticColumn.Width = 250;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Total";
            this.valueColumn.Width = 150;
            // 
            // failuresListView
            // 
            this.failuresListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.failuresListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.failureDateColumn,
            this.failureColumn});
            this.failuresListView.FullRowSelect = true;
            this.failuresListView.HideSelection = false;
            this.failuresListView.Location = new System.Drawing.Point(436, 42);
            this.failuresListView.Name = "failuresListView";
            this.failuresListView.Size = new System.Drawing.Size(406, 320);
            this.failuresListView.TabIndex = 5;
            this.failuresListView.UseCompatibleStateImageBehavior = false;
            this.failuresListView.View = System.Windows.Forms.View.Details;
            // 
            // failureDateColumn
            // 
            this.failureDateColumn.Text = "Date";
            this.failureDateColumn.Width = 160;
            // 
            // failureColumn
            // 
            this.failureColumn.Text = "Test failures";
            this.failureColumn.Width = 230;
            // 
            // operationLabel
            // 
            this.operationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.operationLabel.AutoSize = true;
            this.operationLabel.Location = new System.Drawing.Point(12, 485);
            this.operationLabel.Name = "operationLabel";
            this.operationLabel.Size = new System.Drawing.Size(110, 17);
            this.operationLabel.TabIndex = 5;
            this.operationLabel.Text = "Select operation";
            // 
            // operationComboBox
            // 
            this.operationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.operationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.operationComboBox.Location = new System.Drawing.Point(130, 482);
            this.operationComboBox.Name = "operationComboBox";
            this.operationComboBox.Size = new System.Drawing.Size(280, 24);
            this.operationComboBox.TabIndex = 6;
            // 
            // exportOperationButton
            // 
            this.exportOperationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exportOperationButton.Location = new System.Drawing.Point(420, 479);
            this.exportOperationButton.Name = "exportOperationButton";
            this.exportOperationButton.Size = new System.Drawing.Size(150, 30);
            this.exportOperationButton.TabIndex = 7;
            this.exportOperationButton.Text = "Export operation";
            this.exportOperationButton.UseVisualStyleBackColor = true;
            this.exportOperationButton.Click += new System.EventHandler(this.exportOperationButton_Click);
            // 
            // exportDbButton
            // 
            this.exportDbButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exportDbButton.Location = new System.Drawing.Point(620, 479);
            this.exportDbButton.Name = "exportDbButton";
            this.exportDbButton.Size = new System.Drawing.Size(120, 30);
            this.exportDbButton.TabIndex = 8;
            this.exportDbButton.Text = "Export";
            this.exportDbButton.UseVisualStyleBackColor = true;
            this.exportDbButton.Click += new System.EventHandler(this.exportDbButton_Click);
            // 
            // importDbButton
            // 
            this.importDbButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importDbButton.Location = new System.Drawing.Point(750, 479);
            this.importDbButton.Name = "importDbButton";
            this.importDbButton.Size = new System.Drawing.Size(120, 30);
            this.importDbButton.TabIndex = 9;
            this.importDbButton.Text = "Import";
            this.importDbButton.UseVisualStyleBackColor = true;
            this.importDbButton.Click += new System.EventHandler(this.importDbButton_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 520);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(858, 20);
            this.progressBar.TabIndex = 10;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "csv";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "csv";
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 552);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.importDbButton);
            this.Controls.Add(this.exportDbButton);
            this.Controls.Add(this.exportOperationButton);
            this.Controls.Add(this.operationComboBox);
            this.Controls.Add(this.operationLabel);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.databaseFileLabel);
            this.Controls.Add(this.deviceInfoLabel);
            this.Controls.Add(this.deviceComboBox);
            this.Controls.Add(this.deviceLabel);
            this.Name = "LogForm";
            this.Text = "Log book";
            this.tabControl.ResumeLayout(false);
            this.eventsTab.ResumeLayout(false);
            this.eventsTab.PerformLayout();
            this.statisticsTab.ResumeLayout(false);
            this.statisticsTab.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label deviceLabel;
        private System.Windows.Forms.ComboBox deviceComboBox;
        private System.Windows.Forms.Label deviceInfoLabel;
        private System.Windows.Forms.Label databaseFileLabel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage eventsTab;
        private System.Windows.Forms.Label eventKindLabel;
        private System.Windows.Forms.ComboBox eventKindComboBox;
        private System.Windows.Forms.ListView eventsListView;
        private System.Windows.Forms.ColumnHeader dateColumn;
        private System.Windows.Forms.ColumnHeader eventColumn;
        private System.Windows.Forms.ColumnHeader dataColumn;
        private System.Windows.Forms.Label totalLabel;
        private System.Windows.Forms.TabPage statisticsTab;
        private System.Windows.Forms.Label startDateLabel;
        private System.Windows.Forms.DateTimePicker startDatePicker;
        private System.Windows.Forms.Label endDateLabel;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.ListView statisticsListView;
        private System.Windows.Forms.ColumnHeader statisticColumn;
        private System.Windows.Forms.ColumnHeader valueColumn;
        private System.Windows.Forms.ListView failuresListView;
        private System.Windows.Forms.ColumnHeader failureDateColumn;
        private System.Windows.Forms.ColumnHeader failureColumn;
        private System.Windows.Forms.Label operationLabel;
        private System.Windows.Forms.ComboBox operationComboBox;
        private System.Windows.Forms.Button exportOperationButton;
        private System.Windows.Forms.Button exportDbButton;
        private System.Windows.Forms.Button importDbButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
