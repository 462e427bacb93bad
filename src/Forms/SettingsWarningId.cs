/*
 * Numbers two settings warnings: set time, and DDU software too old.
 */
namespace CytaDor.Forms
{
    public enum SettingsWarningId
    {
        SetTimeWarning = 0,
        DDUSoftwareTooOld = 1
    }
}
