/*
 * Declares callbacks that report each file-creation step with a value, and the final status.
 */
namespace CytaDor.Forms.StandaloneForms.UpdateFileCreation
{
    public delegate void OnFileCreationStep(object sender, string stepString, int stepValue);

    public delegate void OnFileCreationFinished(object sender, string statusString);
}
