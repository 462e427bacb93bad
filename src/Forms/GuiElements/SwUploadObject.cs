/*
 * Builds a group box that shows one device's upload: a progress bar, a read-only info text box and
 * a cancel button, all laid out by InitControls. The device constructor titles the box with that
 * device's EUI, and Cancel clears TxStarted and asks the Updater, if one is set, to stop.
 */
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Communication.MessageListSender;
using System;
using System.Windows.Forms;

namespace CytaDor.Forms.GuiElements
{
    public class SwUploadObject : GroupBox
    {
        public ISoftwareUpdater Updater { get; set; }
        public ProgressBar progressBar;
        public MiWiFriend MiWiDevice;
        public BacMessageListDataSender MessageDataSender;
        public Button cancelButton;
        public RichTextBox infoTextBox;

        public bool TxStarted;
        public bool TxSuccess;

        public SwUploadObject()
        {
            InitControls();
        }

        public SwUploadObject(MiWiFriend device)
        {
            InitControls();
            MiWiDevice = device;
            // The title reads the EUI from the stored device, so passing a null device throws
            // here.
            this.Text = MiWiDevice.EUI.ToString();
        }
        private void InitControls()
        {
            this.Width = 300;
            this.Height = 70;
            
            progressBar = new ProgressBar();
            this.Controls.Add(progressBar);
            progressBar.Top = 15;
            progressBar.Left = 10;
            progressBar.Height = 20;
            progressBar.Width = 200;

            infoTextBox = new RichTextBox();
            this.Controls.Add(infoTextBox);
            // The text box sits just below the bar: 15 + 20 + 5 = 40 pixels from the top.
            infoTextBox.Top = progressBar.Bottom + 5;
            infoTextBox.Left = progressBar.Left;
            infoTextBox.Width = 200;
            infoTextBox.ReadOnly = true;
            
            cancelButton = new Button();
            this.Controls.Add(cancelButton);
            cancelButton.Text = OptionManager.GetOptionFormString("Cancel");
            cancelButton.Height = 20;
            cancelButton.Width = 50;
            cancelButton.Top = progressBar.Top;
            // The button sits right of the bar: 10 + 200 + 10 = 220 pixels from the left.
            cancelButton.Left = progressBar.Right + 10;
            cancelButton.Click += cancelButton_Click;
        }

        void cancelButton_Click(object sender, EventArgs e)
        {
            // TxStarted is cleared even when no Updater is set, because the null-conditional call
            // below then does nothing.
            TxStarted = false;
            Updater?.CancelUpdate();
        }

    }
}
