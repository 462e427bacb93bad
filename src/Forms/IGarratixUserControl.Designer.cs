using CytaDor.Devices;

namespace CytaDor.Forms
{
    /// <summary>
    /// This class inherits from UserControl
    /// and is the base for all userControls inside GarratixMi.
    /// Available functions are:
    /// LoadStrings
    /// EnableCommunicationButtons
    /// SetControlAuthorities
    /// </summary>
    public class IGarratixUserControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        protected Device selectedDevice;
        public virtual BacMiMDIParent MiMDIParent { get; set; }
        public virtual OptionsFormInteraction Interaction { get; set; }

        public virtual Device SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                if (selectedDevice != null && selectedDevice is IMiwiUnit)
                {
                    (selectedDevice as IMiwiUnit).Removed -= selectedDevice_Removed;
                }
                selectedDevice = value;
                if (selectedDevice != null && selectedDevice is IMiwiUnit)
                {
                    (selectedDevice as IMiwiUnit).Removed += selectedDevice_Removed;
                }
            }
        }

        public IGarratixUserControl()
        {
            InitializeComponent();
            CreateControl();
        }

        public virtual void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            MiMDIParent = MimdiParent;
            Interaction = ofi;
        }

        public virtual void SetTooltip(System.Windows.Forms.ToolTip toolTip)
        {
        }

        public virtual void LoadStrings()
        {
        }

        public virtual void EnableCommunicationButtons(bool enable)
        {
        }

        public virtual void SetControlAuthorities()
        {
        }

        protected virtual void selectedDevice_Removed(IMiwiUnit miwiUnit)
        {
            SelectedDevice = null;
        }
        
        protected OptionsForm GetOptionsForm()
        {
            return this.ParentForm as OptionsForm;
        }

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }

    public static class UserControlHelper
    {
        public static int Width = 910;
        public static int Height = 508;
    }
}
