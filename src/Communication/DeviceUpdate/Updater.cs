/*
 * Base for device updaters that run a list of update steps in order, each step sending its
 * messages through its own MessagesListSender. A subclass fills _updateSteps from a zip package or
 * from a single software file through the abstract Add methods. StartUpdate then hooks the current
 * step's sender events and starts it. Sender callbacks advance _stepCounter and raise the public
 * events that report replies, step results and overall success or failure. Every step operation
 * indexes _updateSteps by _stepCounter, so the counter and the list must stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using Ionic.Zip;
using System.Xml.Linq;
using NLog;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor.Communication.DeviceUpdate
{
    public delegate void OnCurrentSenderFailure(object sender, string failString);
    /// <summary>
    /// In this class remainingDevices receives the step counter after it has been advanced, which
    /// is the number of steps completed so far.
    /// </summary>
    public delegate void OnCurrentSenderSuccess(object sender, int remainingDevices, int messagesToSendNextStep, string sucessString, string nextStepString);
    public delegate void OnUpdateReply(object sender, int remainingMessagesToSend, string currentPhase);
    public delegate void OnUpdateSucces(object sender, string successString);
    public delegate void OnUpdateFailure(object sender, string failString);

    public enum UpdateStepType
    {
        SoftwareUpdate,
        VoiceUpdate,
        LanguageUpdate,
        ConfigurationUpdate
    }

  
    public abstract class Updater
    {
        protected static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Steps in run order. _stepCounter is the index of the step whose sender is active, and it
        /// equals Count once every step has succeeded.
        /// </summary>
        protected List<UpdateStep> _updateSteps;
        protected int _stepCounter;
        /// <summary>
        /// Read when a step succeeds, to add a waiting-for-reconnection text; this class only ever
        /// clears it, in StopUpdate.
        /// </summary>
        protected bool _waitingForReconnection;
        protected int _protocolMessageSize;
        protected int _protocolMessageUsedBytes;        

        public CytaDor.Devices.Device DeviceToUpdate { get; protected set; }
        public event OnCurrentSenderSuccess CurrentSenderSuccess;
        public event OnCurrentSenderFailure CurrentSenderFailure;
        public event OnUpdateReply UpdateReply;
        public event OnUpdateSucces UpdateSuccess;
        public event OnUpdateFailure UpdateFailure;        

        public bool CorrectFile { get; set; }
        /// <summary>
        /// Returns the message count of the first listed step, or 0 when the list is empty.
        /// </summary>
        public int NextStepNumberOfPackets
        {
            get 
            {
                if (_updateSteps.Count > 0)
                    return _updateSteps[0].NumberOfMessages;
                else
                    return 0;
            }
        }
        public bool Updating { get; set; }
        public string ErrorMessage { get; protected set; } = "";

        public Updater(CytaDor.Devices.Device device)
        {
            DeviceToUpdate = device;
            _stepCounter = 0;
            _updateSteps = new List<UpdateStep>();
        }

        /// <summary>
        /// Clears all steps but leaves _stepCounter as it is. StopUpdate's bounds check keeps later
        /// calls from indexing the emptied list.
        /// </summary>
        public virtual void Detach()
        {
            _updateSteps.Clear();
        }

        /// <summary>
        /// Requires at least one step and starts at whatever _stepCounter holds, which is 0 for a
        /// new updater. With an empty list it only logs, and Updating keeps its previous value.
        /// </summary>
        public virtual void StartUpdate() 
        {
            if (_updateSteps.Count > 0)
            {
                Updating = true;
                ConfigureNextStep();
            }
            else
            {
                logger.Error("Tried to start updater with an empty list of update steps");
            }
        }

        public virtual void StopUpdate()
        {
            Updating = false;
            _waitingForReconnection = false;

            // These checks protect StopSender, which indexes the current step and dereferences its
            // sender. After Detach, or after the last step succeeds, the counter is past the list
            // and nothing is stopped.
            if (_stepCounter < _updateSteps.Count() && _updateSteps[_stepCounter].Sender != null)
            {
                StopSender();
            }
        }

        public bool LoadZipFile(string zipFileName)
        {            
            // Assumed true until a check below fails. Each failing check also sets ErrorMessage,
            // and the final value is the method's result.
            this.CorrectFile = true;

            try
            {
                using (ZipFile zip = ZipFile.Read(zipFileName))
                {
                    if (zip.ContainsEntry("info.xml"))
                    {
                        XDocument xml;
                        using (var xmlZipEntry = zip["info.xml"].OpenReader())
                            xml = XDocument.Load(xmlZipEntry);

                        // Exactly two Software elements are required, found at any depth. One,
                        // three or none all give the missing-software error.
                        if (xml.Descendants("Software").Count() == 2)
                        {
                            foreach (XElement SoftwareXml in xml.Descendants("Software")) // foreach software: software and hardware
                            {
                                // A false return stops further software steps from being added;
                                // this loop does not change CorrectFile itself.
                                if (!AddSoftwareStep(zip, SoftwareXml))
                                {
                                    break;
                                }
                            }                            
                        }
                        else
                        {
                            ErrorMessage = OptionManager.GetOptionFormString("ParsingInfoFileSoftwareMissingError");
                            logger.Error(ErrorMessage);
                            this.CorrectFile = false;
                        }

                        // The configuration step is added only when the software checks passed, so
                        // it comes after the software steps in the list.
                        if (this.CorrectFile)
                        {
                            // Configuration must be a direct child of the root element, unlike
                            // Software, which is searched at any depth.
                            XElement ConfigXML = xml.Root.Element("Configuration");
                            if (ConfigXML != null)
                            {
                                AddConfigurationStep(zip, ConfigXML);
                            }
                            else
                            {
                                ErrorMessage = OptionManager.GetOptionFormString("ParsingInfoFileConfigationMissingError");
                                logger.Error(ErrorMessage);
                                this.CorrectFile = false;
                            }
                        }
                    }
                    else
                    {
                        ErrorMessage = OptionManager.GetOptionFormString("MissingInfoFile") + ": info.xml";
                        logger.Error(ErrorMessage);
                        this.CorrectFile = false;
                    }
                }

                return this.CorrectFile;
            }
            catch (Exception e)
            {
                // Any exception, such as an unreadable zip or malformed XML, is reported through
                // ErrorMessage and a false result instead of being rethrown.
                ErrorMessage = e.Message;
                logger.Error(ErrorMessage);
                this.CorrectFile = false;
                return this.CorrectFile;
            }                 
        }

        /// <summary>
        /// Adds no configuration step and sets neither CorrectFile nor ErrorMessage here; the
        /// subclass's AddSoftwareStep alone decides the result.
        /// </summary>
        public bool LoadSoftwareFile(string fileName)
        {
            return AddSoftwareStep(fileName);
        }

        public virtual void PopulateListView(ListView fileContentListView)
        {
            // The list is rebuilt through Invoker.Gui, one row per step, with the columns from
            // GetListViewInfo.
            Invoker.Gui(fileContentListView, delegate
            {
                fileContentListView.Items.Clear();
                fileContentListView.View = System.Windows.Forms.View.Details;

                foreach (UpdateStep step in _updateSteps)
                {
                    var item = new ListViewItem(step.GetListViewInfo());
                    fileContentListView.Items.Add(item);
                }
            });
        }

        protected abstract bool AddSoftwareStep(ZipFile zip, XElement softwareXML);
        protected abstract bool AddSoftwareStep(string fileName);
        protected abstract bool AddConfigurationStep(ZipFile zip, XElement configurationXML);

        /// <summary>
        /// When the counter has reached the end, it reports overall success instead of starting a
        /// sender. Otherwise it subscribes to the current step's sender before starting
        /// transmission, so callbacks from the start of the send reach this updater.
        /// </summary>
        protected virtual void ConfigureNextStep()
        {
            if (_stepCounter == _updateSteps.Count)
            {
                // End of Update. Success.
                InvokeUpdateSuccess(this, "Update Completed Successfully");
            }
            else
            {
                _updateSteps[_stepCounter].Sender.MsgListSendFail += new MessageListSender.OnMessageListSendFail(update_MsgListSendFail_CurrentSender);
                _updateSteps[_stepCounter].Sender.MsgListSendSuccess += new MessageListSender.OnMessageListSendSuccess(update_MsgListSendSuccess_CurrentSender);
                _updateSteps[_stepCounter].Sender.MsgListSendReply += new MessageListSender.OnMessageListSendReply(update_MsgListSendReply_CurrentSender);
                _updateSteps[_stepCounter].Sender.ThreadAborted += new MessageListSender.OnThreadAborted(update_ThreadAborted);
                _updateSteps[_stepCounter].Sender.StartTransmission();
            }
        }        

        protected virtual void InvokeUpdateStepFailure(object sender, string failString)
        {
            if (CurrentSenderFailure != null)
                CurrentSenderFailure(sender, failString);
        }

        protected virtual void InvokeUpdateStepSuccess(object sender, int deviceNumber, int messagesToSendNextStep, string sucessString, string nextStepString)
        {
            if (CurrentSenderSuccess != null)
                CurrentSenderSuccess(sender, deviceNumber, messagesToSendNextStep, sucessString, nextStepString);
        }

        protected virtual void InvokeUpdateReply(object sender, int remainingMessagesToSend, string currentPhase)
        {
            if (UpdateReply != null)
                UpdateReply(sender, remainingMessagesToSend, currentPhase);
        }

        /// <summary>
        /// Clears Updating before notifying, so handlers see the update as finished. On the failure
        /// path, update_MsgListSendFail_CurrentSender clears it instead.
        /// </summary>
        protected virtual void InvokeUpdateSuccess(object sender, string successString)
        {
            this.Updating = false;
            if (UpdateSuccess != null)
                UpdateSuccess(sender, successString);
        }

        protected virtual void InvokeUpdateFailure(object sender, string failString)
        {           
            if (UpdateFailure != null)
                UpdateFailure(sender, failString);
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal when their
        /// target and method match. This must run before _stepCounter changes, because it indexes
        /// the current step.
        /// </summary>
        protected virtual void UnregisterFromSenderEvents()
        {
            _updateSteps[_stepCounter].Sender.MsgListSendSuccess -= new MessageListSender.OnMessageListSendSuccess(update_MsgListSendSuccess_CurrentSender);
            _updateSteps[_stepCounter].Sender.MsgListSendFail -= new MessageListSender.OnMessageListSendFail(update_MsgListSendFail_CurrentSender);
            _updateSteps[_stepCounter].Sender.MsgListSendReply -= new MessageListSender.OnMessageListSendReply(update_MsgListSendReply_CurrentSender);
            _updateSteps[_stepCounter].Sender.ThreadAborted -= new MessageListSender.OnThreadAborted(update_ThreadAborted);
        }

        /// <summary>
        /// Detaches the success, failure and reply handlers, then stops the sender. The
        /// ThreadAborted handler stays attached, so update_ThreadAborted can still run after a
        /// stop.
        /// </summary>
        protected virtual void StopSender()
        {
            _updateSteps[_stepCounter].Sender.MsgListSendSuccess -= new MessageListSender.OnMessageListSendSuccess(update_MsgListSendSuccess_CurrentSender);
            _updateSteps[_stepCounter].Sender.MsgListSendFail -= new MessageListSender.OnMessageListSendFail(update_MsgListSendFail_CurrentSender);
            _updateSteps[_stepCounter].Sender.MsgListSendReply -= new MessageListSender.OnMessageListSendReply(update_MsgListSendReply_CurrentSender);
            _updateSteps[_stepCounter].Sender.Stop();
        }

        protected virtual void update_MsgListSendReply_CurrentSender(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            if (_updateSteps[_stepCounter].Sender != null && Updating) //when not Updating anymore the sender can still be running a little
            {
                // The phase text is the step type's enum name, for example "SoftwareUpdate".
                InvokeUpdateReply(sender, remainingMessagesToSend, _updateSteps[_stepCounter].StepType.ToString());
            }
        }

        /// <summary>
        /// With two steps, the first success moves the counter to 1 and reports 1 with step 1's
        /// message count. The second moves it to 2, equal to Count, and reports a next count of 0.
        /// This handler does not start the next step's sender; it only reports.
        /// </summary>
        protected virtual void update_MsgListSendSuccess_CurrentSender(object sender, int remainingMessagesToSend, string sucessString)
        {
            // current device sucessfully updated
            UnregisterFromSenderEvents();
            // Incremented only after unregistering, because UnregisterFromSenderEvents indexes the
            // step that just finished.
            _stepCounter++;

            int numberOfNextStepMessages = 0;
            if (_stepCounter < _updateSteps.Count)
                numberOfNextStepMessages = _updateSteps[_stepCounter].NumberOfMessages;

            InvokeUpdateStepSuccess(sender, _stepCounter, numberOfNextStepMessages, sucessString, _waitingForReconnection ? OptionManager.GetOptionFormString("WaitingReconnection") : "");
        }

        /// <summary>
        /// Clears Updating, raises UpdateFailure, then unregisters. _stepCounter is not advanced,
        /// so the failed step stays current.
        /// </summary>
        protected virtual void update_MsgListSendFail_CurrentSender(object sender, int nrOfSentMessages, string failString)
        {            
            this.Updating = false;
            InvokeUpdateFailure(sender, failString);
            UnregisterFromSenderEvents();
        }

        /// <summary>
        /// Nulls the current sender, then Detach clears the whole step list, so nothing can run
        /// again until new steps are added.
        /// </summary>
        protected virtual void update_ThreadAborted(object sender)
        {
            _updateSteps[_stepCounter].Sender.ThreadAborted -= new MessageListSender.OnThreadAborted(update_ThreadAborted);
            _updateSteps[_stepCounter].Sender = null;
            this.Updating = false;
            Detach();
        }
    }

    public class UpdateStep
    {
        public MessagesListSender Sender { get; set; }
        public UpdateStepType StepType { get; private set; }
        public int NumberOfMessages { get; private set; }
        public string SourceFileName { get; private set; }
        public string VersionInXML { get; private set; }
        public string HardwareType { get; private set; }

        /// <summary>
        /// Version and hardware type default to empty strings, which the list view shows as blank
        /// columns.
        /// </summary>
        public UpdateStep(MessagesListSender sender, UpdateStepType stepType, int numberOfMessages, string sourceFileName, string versionInXml = "", string hardwareType = "")
        {
            Sender = sender;
            StepType = stepType;
            NumberOfMessages = numberOfMessages;
            SourceFileName = sourceFileName;
            VersionInXML =  versionInXml;
            HardwareType = hardwareType;
        }

        /// <summary>
        /// Produces the four list-view columns in order: type label, source file, version and
        /// hardware type. Voice and language steps get an empty type label.
        /// </summary>
        public string[] GetListViewInfo()
        {
            string type = "";

            switch (StepType)
            {
                case UpdateStepType.SoftwareUpdate:
                    type = "Software Update";
                    break;
                case UpdateStepType.ConfigurationUpdate:
                    type = "Configuration Update";
                    break;
            }

            return new string[] { type, SourceFileName, VersionInXML, HardwareType };
        }
    }
}
