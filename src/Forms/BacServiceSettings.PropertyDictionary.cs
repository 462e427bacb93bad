/*
 * Fills the settings form's property table with one BacSettingsFormProperty per BacProperties key.
 * Each entry ties the key and its name string to the group box that shows it and to what the user
 * edits there: a single input control, a list of the radio buttons placed directly inside that
 * group, or, for DisplayOrderArray, nothing beyond the group.
 * CreateBacServiceSettingsPropertyDictionary does this in one pass of 33 Add calls, with no checks
 * between them. It reads the designer's control fields, so it has to run after those controls
 * exist and after the table field has been created. Every entry that has an input is given
 * DataSourceUpdateMode.OnPropertyChanged.
 */
using System.Linq;
using System.Windows.Forms;
using CytaDor.Devices.DeviceProperties;

namespace CytaDor.Forms
{
    public partial class BacServiceSettings : IGarratixUserControl
    {
        #region "private methods"

        /// <summary>
        ///  Creates the Bac Setting dictionary
        /// </summary>
        private void CreateBacServiceSettingsPropertyDictionary()
        {
            // The key is passed twice, as the table key and as the constructor's first argument,
            // and every block repeats that pattern; changing one copy without the other files an
            // entry under the wrong property. nameof(BacProperties.RunTime) is fixed at compile
            // time to the simple member name "RunTime", without the BacProperties prefix, so
            // renaming the member renames the string too.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.RunTime,
                                                          new BacSettingsFormProperty(BacProperties.RunTime,
                                                                                      nameof(
                                                                                          BacProperties.RunTime),
                                                                                      grpTotalRunTime,
                                                                                      txtTotalRunTime,
                                                                                      DataSourceUpdateMode.OnPropertyChanged));
            // This is the five-argument shape used for single inputs: key, name, group box, the
            // control the user edits, and update mode. If the mode feeds a WinForms Binding,
            // OnPropertyChanged writes to the data source every time the bound control property
            // changes, for example on each keystroke in a text field, rather than only when the
            // control validates.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.DeviceTime,
                                                          new BacSettingsFormProperty(BacProperties.DeviceTime,
                                                                                      nameof(
                                                                                          BacProperties
                                                                                              .DeviceTime),
                                                                                      grpDeviceTime,
                                                                                      txtDeviceTime,
                                                                                      DataSourceUpdateMode.OnPropertyChanged));
            // The only entry built with three arguments: key, name and grpDisplayOrder, with
            // neither an input control nor an update mode. Any code that walks this table and
            // assumes each entry carries a control or a radio list has to handle this one
            // separately.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.DisplayOrderArray,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.DisplayOrderArray,
                                                              nameof(
                                                                  BacProperties
                                                                      .DisplayOrderArray),
                                                              grpDisplayOrder));
            // The input field here is nrOfTapRefsUpDown, which, unlike every other single input in
            // this method, does not start with a txt or nud prefix; a search for input fields by
            // prefix would skip it.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.MaxNumberOfTapRefs,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.MaxNumberOfTapRefs,
                                                              nameof(
                                                                  BacProperties
                                                                      .MaxNumberOfTapRefs),
                                                              grpNrOfTapRefs, nrOfTapRefsUpDown,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // grpTally.Controls.OfType<RadioButton>() keeps only the RadioButton instances among
            // grpTally's direct children, in that Controls collection's order; a button placed
            // inside a nested panel in the group is not picked up. ToList() copies the result now,
            // so a radio button added to grpTally after this call is not in the entry's list, and
            // a group with no radio buttons yields an empty list rather than null.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.TallyEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.TallyEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .TallyEnabled), grpTally,
                                                              grpTally.Controls.OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // LowAirWarningLevel and LowAirWarning, added a few entries below, are separate keys:
            // this one gets the single control nudLowAirWarningLevel inside grpLowAirWarningLevel,
            // the other gets the radio buttons of grpLowAirWarningEnabled. Changing one setting's
            // controls has no effect on the other's entry.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.LowAirWarningLevel,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.LowAirWarningLevel,
                                                              nameof(
                                                                  BacProperties
                                                                      .LowAirWarningLevel),
                                                              grpLowAirWarningLevel,
                                                              nudLowAirWarningLevel,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // grpEvacAlarm is dereferenced to read its Controls, as grpTally was above. Had this
            // method run before the designer assigned the group fields, the TallyEnabled block
            // would be the first to throw NullReferenceException; the four blocks before it only
            // pass field references along and would store nulls without any error.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.EvacAlarmEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.EvacAlarmEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .EvacAlarmEnabled),
                                                              grpEvacAlarm,
                                                              grpEvacAlarm.Controls.OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The group field is grpTurnBackLevelText while its input is txtTurnBackLevel, so
            // group names don't always mirror key names; look up a key's controls through this
            // table rather than by guessing field names. PlaySoundOnTurnback, further down, is a
            // separate key with its own group.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.TurnBackLevel,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.TurnBackLevel,
                                                              nameof(
                                                                  BacProperties
                                                                      .TurnBackLevel),
                                                              grpTurnBackLevelText, txtTurnBackLevel,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // LowAirWarning, LowAirWarningTextEnabled and LowAirWarningMuteEnabled are three keys
            // added back to back, each with its own group and its own radio list. This key lacks
            // the Enabled suffix that its group, grpLowAirWarningEnabled, carries.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.LowAirWarning,
                 new BacSettingsFormProperty(BacProperties.LowAirWarning,
                     nameof(
                         BacProperties
                             .LowAirWarning),
                     grpLowAirWarningEnabled,
                     grpLowAirWarningEnabled.Controls.OfType<RadioButton>()
                         .ToList(), DataSourceUpdateMode.OnPropertyChanged));
            // A WinForms control has exactly one parent, so a RadioButton that is a direct child
            // of grpLowAirWarningTextEnabled cannot also appear in another entry's list. Moving a
            // button to another group in the designer moves it to that group's entry the next time
            // this method runs.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.LowAirWarningTextEnabled,
         new BacSettingsFormProperty(BacProperties.LowAirWarningTextEnabled,
             nameof(
                 BacProperties
                     .LowAirWarningTextEnabled),
             grpLowAirWarningTextEnabled,
             grpLowAirWarningTextEnabled.Controls.OfType<RadioButton>()
                 .ToList(), DataSourceUpdateMode.OnPropertyChanged));
            // The key is LowAirWarningMuteEnabled but the group is grpMutableLowAirWarning, with
            // the words in another order; renaming either side does not affect the other, since
            // the only link between them is this block.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.LowAirWarningMuteEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.LowAirWarningMuteEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .LowAirWarningMuteEnabled),
                                                              grpMutableLowAirWarning,
                                                              grpMutableLowAirWarning.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // Although the key names a volume, it is given a radio list from
            // grpLowAirWarningVolume rather than a single input control, so the entry holds
            // whatever buttons that group contains when this runs. Adding a volume option to this
            // entry means placing another RadioButton directly inside that group.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.LowAirWarningVolume,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.LowAirWarningVolume,
                                                              nameof(
                                                                  BacProperties
                                                                      .LowAirWarningVolume),
                                                              grpLowAirWarningVolume,
                                                              grpLowAirWarningVolume.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The group here is grpDisplayRemainingTime, whose name shares only RemainingTime with
            // the key RemainingTimeToLowAirWarning; the pairing exists only in this block. Like
            // the other radio entries, it gets a fresh List<RadioButton> built from the group at
            // this point.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.RemainingTimeToLowAirWarning,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .RemainingTimeToLowAirWarning,
                                                              nameof(
                                                                  BacProperties
                                                                      .RemainingTimeToLowAirWarning),
                                                              grpDisplayRemainingTime,
                                                              grpDisplayRemainingTime.Controls
                                                                  .OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The list for TemperatureUnitInFahrenheit follows grpTempUnit's Controls order, which
            // the designer sets. Reordering or re-adding the buttons in the designer changes which
            // button sits at which index, so code that picks a button by list position would then
            // see a different one.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.TemperatureUnitInFahrenheit,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .TemperatureUnitInFahrenheit,
                                                              nameof(
                                                                  BacProperties
                                                                      .TemperatureUnitInFahrenheit),
                                                              grpTempUnit,
                                                              grpTempUnit.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // ShortTestEnabled and FullTestEnabled each have their own group and radio list. Their
            // related level inputs come later: CylinderNotFullPreEntry is wired to the ShortTest
            // controls and CylinderNotFullLevel to the FullTest controls.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.ShortTestEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.ShortTestEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .ShortTestEnabled),
                                                              grpShortTestEnabled,
                                                              grpShortTestEnabled.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // FullTestEnabled reads grpFullTestEnabled, a different group from
            // grpCylinderNotFullLevelFullTest, which is used later for CylinderNotFullLevel. The
            // radio buttons here and that level input therefore stay in separate entries, even
            // though both names carry FullTest.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.FullTestEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.FullTestEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .FullTestEnabled),
                                                              grpFullTestEnabled,
                                                              grpFullTestEnabled.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The key is MagnetConnection but the group is grpHudConnection. Nothing in the names
            // links them, so this block is where a maintainer has to look to see which group edits
            // the MagnetConnection value.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.MagnetConnection,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.MagnetConnection,
                                                              nameof(
                                                                  BacProperties
                                                                      .MagnetConnection),
                                                              grpHudConnection,
                                                              grpHudConnection.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The key is spelled WashmodeEnabled and the group grpWashMode, with a different
            // capital. C# names are case-sensitive, so a case-sensitive search for one spelling
            // misses the other, while nameof still yields "WashmodeEnabled" exactly as the member
            // is written.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.WashmodeEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.WashmodeEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .WashmodeEnabled),
                                                              grpWashMode,
                                                              grpWashMode.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // Logo is handled like the other radio entries, as a list of grpLogo's direct
            // RadioButton children. Nothing in this block limits how many buttons the group has,
            // so the list's length is whatever the designer placed there.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.Logo,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.Logo,
                                                              nameof(
                                                                  BacProperties
                                                                      .Logo),
                                                              grpLogo,
                                                              grpLogo.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // TelemetryNFPA takes its radio list from grpTelemetry. nameof keeps the member's
            // casing, so the name string is "TelemetryNFPA", with the capital letters exactly as
            // written.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.TelemetryNFPA,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.TelemetryNFPA,
                                                              nameof(
                                                                  BacProperties
                                                                      .TelemetryNFPA),
                                                              grpTelemetry,
                                                              grpTelemetry.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // DoubleClickEnabled pairs with grpDoubleClick. As in each radio block, Controls is
            // read at the moment this line runs, so the group must already hold its buttons;
            // buttons created after this call are not part of the entry.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.DoubleClickEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.DoubleClickEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .DoubleClickEnabled),
                                                              grpDoubleClick,
                                                              grpDoubleClick.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The key speaks of Bac while the group is grpSetTimeFromUnit. As elsewhere, the key
            // identifies the entry, and the group is simply whichever field is passed here.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.SetTimeFromBac,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.SetTimeFromBac,
                                                              nameof(
                                                                  BacProperties
                                                                      .SetTimeFromBac),
                                                              grpSetTimeFromUnit,
                                                              grpSetTimeFromUnit.Controls
                                                                  .OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // CylinderNotFullLevel is wired to the FullTest group and to
            // nudCylynderNotFullLevelFullTest, whose field name is spelled Cylynder. That spelling
            // must be kept when referring to the field, whereas the ShortTest field in the next
            // block uses Cylinder.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.CylinderNotFullLevel,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .CylinderNotFullLevel,
                                                              nameof(
                                                                  BacProperties
                                                                      .CylinderNotFullLevel),
                                                              grpCylinderNotFullLevelFullTest,
                                                              nudCylynderNotFullLevelFullTest,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // CylinderNotFullPreEntry uses the ShortTest controls,
            // grpCylinderNotFullLevelShortTest and nudCylinderNotFullLevelShortTest. The key says
            // PreEntry, not ShortTest, so this block alone fixes the pairing.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.CylinderNotFullPreEntry,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .CylinderNotFullPreEntry,
                                                              nameof(
                                                                  BacProperties
                                                                      .CylinderNotFullPreEntry),
                                                              grpCylinderNotFullLevelShortTest,
                                                              nudCylinderNotFullLevelShortTest,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // ShowTestOk gets a radio list from grpShowTestOk. Each Add only needs its key to be
            // new, and the order of these blocks matters to nothing else in this method.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.ShowTestOk,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.ShowTestOk,
                                                              nameof(
                                                                  BacProperties
                                                                      .ShowTestOk),
                                                              grpShowTestOk,
                                                              grpShowTestOk.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // nameof(BacProperties.Name) yields "Name", not "DeviceName", even though the controls
            // are grpDeviceName and txtDeviceName. Code that matches entries by their name string
            // must use the key's member name, not the control's.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.Name,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.Name,
                                                              nameof(
                                                                  BacProperties
                                                                      .Name),
                                                              grpDeviceName, txtDeviceName,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // LowVolumeModeEnabled is edited through grpEnableReducedVolume. Its radio list, like
            // every list here, comes from a separate ToList() call, so no two entries share one
            // list object.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.LowVolumeModeEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .LowVolumeModeEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .LowVolumeModeEnabled),
                                                              grpEnableReducedVolume,
                                                              grpEnableReducedVolume.Controls
                                                                  .OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // The key is USDateFormat and the group is grpDateFormat. As in the other radio
            // blocks, the entry holds whichever RadioButton children grpDateFormat has at this
            // call, in Controls order.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.USDateFormat,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.USDateFormat,
                                                              nameof(
                                                                  BacProperties
                                                                      .USDateFormat),
                                                              grpDateFormat,
                                                              grpDateFormat.Controls.OfType
                                                                      <RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // PlaySoundOnTurnback is linked to grpAcousticNotifyAlarm, whose name mentions neither
            // sound nor turnback. It is a distinct key from TurnBackLevel above and has its own
            // group and list.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.PlaySoundOnTurnback,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.PlaySoundOnTurnback,
                                                              nameof(
                                                                  BacProperties
                                                                      .PlaySoundOnTurnback),
                                                              grpAcousticNotifyAlarm,
                                                              grpAcousticNotifyAlarm.Controls
                                                                  .OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // TemperatureAlarmEnabled and the next entry, TemperatureAlarmLevel, are separate
            // keys. This one takes a radio list from grpTempAlarmEnabled; the next takes a single
            // control, nudTempAlarmLevel, inside grpTempAlarmLevel.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.TemperatureAlarmEnabled,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .TemperatureAlarmEnabled,
                                                              nameof(
                                                                  BacProperties
                                                                      .TemperatureAlarmEnabled),
                                                              grpTempAlarmEnabled,
                                                              grpTempAlarmEnabled.Controls
                                                                  .OfType<RadioButton>()
                                                                  .ToList(),
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // TemperatureAlarmLevel uses the five-argument single-control shape. Its group,
            // grpTempAlarmLevel, is distinct from grpTempAlarmEnabled above, so the level input
            // and the enabling radio buttons belong to two different entries.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.TemperatureAlarmLevel,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .TemperatureAlarmLevel,
                                                              nameof(
                                                                  BacProperties
                                                                      .TemperatureAlarmLevel),
                                                              grpTempAlarmLevel,
                                                              nudTempAlarmLevel,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // RuntimeSinceLastService is written with a lower-case t, while the first entry's key
            // is RunTime and this entry's controls are grpRunTimeSinceLastService and
            // txtRunTimeSinceLastService. nameof keeps the key's own spelling, so the name string
            // is "RuntimeSinceLastService".
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.RuntimeSinceLastService,
                                                          new BacSettingsFormProperty(
                                                              BacProperties
                                                                  .RuntimeSinceLastService,
                                                              nameof(
                                                                  BacProperties
                                                                      .RuntimeSinceLastService),
                                                              grpRunTimeSinceLastService,
                                                              txtRunTimeSinceLastService,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
            // SerialNumber, the 33rd and last entry, is paired with grpBacId and nudBacId. The
            // method adds every key without checking first, so it assumes the table does not hold
            // them yet. If the table is a standard Dictionary, a second call throws
            // ArgumentException at the RunTime block and adds nothing.
            _bacServiceSettingsFormPropertyDictionary.Add(BacProperties.SerialNumber,
                                                          new BacSettingsFormProperty(
                                                              BacProperties.SerialNumber,
                                                              nameof(
                                                                  BacProperties
                                                                      .SerialNumber),
                                                              grpBacId, nudBacId,
                                                              DataSourceUpdateMode
                                                                  .OnPropertyChanged));
        }
        #endregion
    }
}
