/*
 * A contract for an update-file control: it raises ContentChange, can be cleared, and returns
 * software, configuration, voice and language info along with a step count.
 */
using System.Collections.Generic;
using CytaDor.Utilities.Communication.Srec;

namespace CytaDor.Forms.GuiElements
{
    public delegate void OnContentChange(object sender);

    public interface IUpdateFileCreationUserControl
    {
        event OnContentChange ContentChange;

        void CleanControl();

        List<SrecConfigurationData> GetSoftwareUpdateInfo();

        string GetConfigurationUpdateInfo();
        string GetVoiceUpdateInfo();
        string GetLanguageUpdateInfo();

        int GetNumberOfSteps();
    }
}
