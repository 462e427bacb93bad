/*
 * Represents a HUD unit that keeps dirty flags for its service settings and, through the base
 * class, its MAC address. It uses them to decide whether settings may be read, what warning text
 * to show, and whether shutdown needs the user's consent. AnySettingsChanged joins both flags;
 * ShutDownAndRemove checks it and puts GetMessageForDeviceSettingsChanged into its prompt, and
 * ResetSettingChanged clears both flags.
 */
using System.Windows.Forms;
using NLog;
using CytaDor.Communication;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Messages.SpirocomMessages;
using CytaDor.Forms;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;

namespace CytaDor.Devices
{
    public class Hud : MiWiFriend
    {
        /// <summary>
        /// Starts false; once set to true it blocks CanGetSettings until ResetSettingChanged or the
        /// setter clears it again.
        /// </summary>
        bool _serviceSettingsChanged = false;
        public bool ServiceSettingsChanged
        {
            get { return _serviceSettingsChanged; }
            set { _serviceSettingsChanged = value; }
        }

        public override bool AnySettingsChanged
        {
           get { return _macAddressChanged || _serviceSettingsChanged; }
        }        
       
        /// <summary>
        /// Only the service flag counts here, so a pending MAC address change on its own still
        /// allows settings to be read.
        /// </summary>
        public override bool CanGetSettings
        {
            //HUD can get settings unless service settings has been updated
            get { return !_serviceSettingsChanged; }
        }

        public Hud(EUIObject eui, Dongle dong)
            : base(eui , dong)
        {
            // A newly created unit starts with its configuration marked as not read.
            ConfigurationRead = false;
            DeviceType = 4;
        }

        public override bool ShutDownAndRemove()
        {
            bool returnValue = false;
            // With nothing pending, shutdown goes straight to the base class without asking.
            if (this.AnySettingsChanged)
            {
                // The prompt names the unit by EUI and lists the changed settings; answering No
                // skips the base call and returns false, leaving the unit in place.
                if (LordaDexMessageBox.Show(string.Format("HUD {0}\n {1}", EUI,
                                        OptionManager.GetOptionFormString("WarningUnsavedChanges") + GetMessageForDeviceSettingsChanged()),
                                        OptionManager.GetOptionFormString("ShutDown"),
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning, false) == DialogResult.Yes)
                {
                    returnValue = base.ShutDownAndRemove();
                }
            }
            else
            {
                returnValue = base.ShutDownAndRemove();
            }

            return returnValue;
        }

        /// <summary>
        /// Resets all the setting changed flags in the device
        /// </summary>
        public override void ResetSettingChanged()
        {
            this.MacAddressChanged = false;
            this.ServiceSettingsChanged = false;
        }

        /// <summary>
        /// Message is used to show the user which settings have been changed
        /// </summary>
        /// <returns></returns>
        public override string GetMessageForDeviceSettingsChanged()
        {
            // With both flags set the result is a blank line, the unsaved-settings header, then
            // the MAC address line and the HUD service settings line; with neither set it stays
            // empty, so callers can append it unconditionally.
            string returnMessage = string.Empty;
            if (this.MacAddressChanged)
            {
                returnMessage = returnMessage + "\n" + OptionManager.GetOptionFormString("MacAddress");
            }

            if (this.ServiceSettingsChanged)
            {
                returnMessage = returnMessage + "\nHUD " + OptionManager.GetOptionFormString("ServiceSettings");
            }

            if (!string.IsNullOrEmpty(returnMessage))
                returnMessage = returnMessage.Insert(0, "\n\n" + OptionManager.GetOptionFormString("WarningUnsavedSettings"));

            return returnMessage;
        }

        /// <summary>
        /// Message is used to show the user which settings have been changed that affects
        /// which tabs are shown.
        /// </summary>
        /// <returns></returns>
        public override string GetMessageForAffectedTabsChanged()
        {
            // Only the service flag is checked, so a MAC address change alone yields an empty
            // string here.
            string returnMessage = string.Empty;

            if (this.ServiceSettingsChanged)
            {
                returnMessage = returnMessage + "\nHUD " + OptionManager.GetOptionFormString("ServiceSettings");
            }

            if (!string.IsNullOrEmpty(returnMessage))
                returnMessage = returnMessage.Insert(0, "\n\n" + OptionManager.GetOptionFormString("WarningUnsavedSettings"));

            return returnMessage;
        }
    }
}
