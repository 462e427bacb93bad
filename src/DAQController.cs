/*
 * Reads and drives a data acquisition board through the NationalInstruments.DAQmx library: it
 * writes and reads whole digital ports and samples single analog input channels as voltages. Every
 * public method takes the shared DaqProtector mutex first and releases it before each return, so
 * calls from different threads run one at a time against the hardware. Each call looks up the
 * board's external physical channels, builds a short-lived Task for one channel, reads or writes,
 * and disposes the Task. The analog methods average repeated single-sample reads, and on failure
 * they show a LordaDexMessageBox and return a fallback value.
 */
using CytaDor.Utilities;
using NationalInstruments.DAQmx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CytaDor
{
    /// <summary>
    /// Holds no channel or task between calls; the mutex is its only state that lasts from one call
    /// to the next.
    /// </summary>
    public class DAQController
    {
        
        #region Private fields
        /// <summary>
        /// An unnamed System.Threading.Mutex that the constructor creates unowned. A mutex belongs
        /// to the thread that acquired it, so each method releases it on the same thread that
        /// called WaitOne.
        /// </summary>
        private Mutex DaqProtector;
        /// <summary>
        /// Half-width in volts of the window GetSoundVoltage allows around compVoltage. With
        /// compVoltage 3.0 the window runs from 2.0 to 4.0.
        /// </summary>
        private double SOUND_VOLTAGE_DIFF = 1.000;
        #endregion

        #region Public methods

        #region Constructor/destructor
        public DAQController()
        {
            DaqProtector = new Mutex();
        }
        #endregion

        /// <summary>
        /// Writes portSetting to port1 of the first device that has external digital output lines.
        /// It returns false when no such line exists or when the DAQmx calls throw, and true
        /// otherwise.
        /// </summary>
        public bool WriteDigitalIO(UInt32 portSetting)
        {
            DaqProtector.WaitOne();
            string dioDeviceName;
            string[] digitalChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.DOLine, PhysicalChannelAccess.External);
            DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.DOLine, PhysicalChannelAccess.External);
            if (digitalChannel.Length > 0)
            {   
                // Takes the first ten characters of the first digital output line name as the
                // device name, and "port1" is appended as a channel on that device.
                dioDeviceName = digitalChannel[0].Substring(0, 10);
                try
                {
                    // The Task is created inside using, so it is disposed on every path through
                    // the block, including a throw from CreateChannel or the write.
                    using (Task taskForI2c = new Task())
                    {
                        taskForI2c.DOChannels.CreateChannel(dioDeviceName, "port1", ChannelLineGrouping.OneChannelForAllLines);
                        DigitalSingleChannelWriter writerI2c = new DigitalSingleChannelWriter(taskForI2c.Stream);
                        // Passing true as autoStart starts the task for this single write, so no
                        // separate Start call is needed.
                        writerI2c.WriteSingleSamplePort(true, portSetting);
                    }
                }
                catch (Exception e)
                {
                    LordaDexMessageBox.Show(e.Message + ". WriteDigitalIO(UInt32 portSetting)", false);
                    // The mutex is released here because this early return skips the release at
                    // the end of the method.
                    DaqProtector.ReleaseMutex();
                    return false;
                }
            }
            else
            {
                DaqProtector.ReleaseMutex();
                return false;
            }
            DaqProtector.ReleaseMutex();
            return true;
        }

        /// <summary>
        /// Takes the same path as the UInt32 overload but writes a byte value to the same port1
        /// channel.
        /// </summary>
        public bool WriteDigitalIO(byte portSetting)
        {
            DaqProtector.WaitOne();
            string dioDeviceName;
            string[] digitalChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.DOLine, PhysicalChannelAccess.External);
            DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.DOLine, PhysicalChannelAccess.External);
            if (digitalChannel.Length > 0)
            {
                dioDeviceName = digitalChannel[0].Substring(0, 10);
                try
                {
                    using (Task taskForI2c = new Task())
                    {
                        taskForI2c.DOChannels.CreateChannel(dioDeviceName, "port1", ChannelLineGrouping.OneChannelForAllLines);
                        DigitalSingleChannelWriter writerI2c = new DigitalSingleChannelWriter(taskForI2c.Stream);
                        writerI2c.WriteSingleSamplePort(true, portSetting);
                    }
                }
                catch (Exception e)
                {
                    LordaDexMessageBox.Show(e.Message + ". WriteDigitalIO(byte portSetting)", false);
                }
            }
            else
            {
                // With no digital output lines found, nothing is written and the mutex is released
                // before returning false.
                DaqProtector.ReleaseMutex();
                return false;
            }
            DaqProtector.ReleaseMutex();
            return true;
        }
        
        /// <summary>
        /// Reads all lines of port0 on the first device that has external digital input lines and
        /// returns the value as a UInt32. It returns 0 when no input lines exist or when the read
        /// throws, so a caller cannot tell either case apart from a port that really reads 0.
        /// </summary>
        public UInt32 ReadDigitalIO()
        {
            DaqProtector.WaitOne();
            string dioDeviceName;
            UInt32 dataFromPort = 0;
            string[] digitalChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.DILine, PhysicalChannelAccess.External);
            if (digitalChannel.Length > 0)
            {
                dioDeviceName = digitalChannel[0].Substring(0, 10);
                try
                {
                    using (Task taskForI2c = new Task())
                    {
                        taskForI2c.DIChannels.CreateChannel(dioDeviceName, "port0", ChannelLineGrouping.OneChannelForAllLines);
                        DigitalSingleChannelReader readerI2c = new DigitalSingleChannelReader(taskForI2c.Stream);
                        dataFromPort = readerI2c.ReadSingleSamplePortUInt32();
                    }
                }
                catch (Exception e)
                {
                    LordaDexMessageBox.Show(e.Message + ". ReadDigitalIO", false);
                }
            }
            DaqProtector.ReleaseMutex();
            return dataFromPort;
        }
        
        /// <summary>
        /// Samples the first analog input channel ten times as a differential voltage in the range
        /// −0.2 V to 0 V. It averages the samples, negates the average, subtracts a 0.0043 offset
        /// and divides by resistorValue. It returns 9999 when no analog channel exists or a
        /// DaqException is caught.
        /// </summary>
        public double GetCurrentConsumption(double MaxCurrentConsumption, int resistorValue)
        {
            DaqProtector.WaitOne();
            try
            {
                string[] analogChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.AI, PhysicalChannelAccess.External);
                if (analogChannel.Length > 0)
                {
                    string channelLineX = analogChannel[0];
                    using (Task daqTask = new Task())
                    {
                        // The expected range −0.2 V to 0 V means the measured voltage is negative,
                        // which is why the average is negated further down.
                        daqTask.AIChannels.CreateVoltageChannel(channelLineX, "CurrentConsumption", AITerminalConfiguration.Differential, -0.2, 0.0000, AIVoltageUnits.Volts);
                        AnalogMultiChannelReader analogInReader = new AnalogMultiChannelReader(daqTask.Stream);
                        AnalogSingleChannelReader analogInReaderX = new AnalogSingleChannelReader(daqTask.Stream);
                        // Verify checks the channel configuration before any sample is read, so
                        // range or terminal errors surface here as a DaqException.
                        daqTask.Control(TaskAction.Verify);
                        double[] channelValue;
                        double chCurrentValue = 0.0;
                        const int sample = 10;
                        for (int i = 0; i < sample; i++)
                        {
                            channelValue = analogInReader.ReadSingleSample();
                            analogInReaderX.ReadSingleSample();
                            chCurrentValue += channelValue[0];
                        }
                        // Worked example: ten samples averaging −0.1043 V become 0.1043, then
                        // 0.1000 after the offset. With resistorValue 10 the method returns 0.01.
                        chCurrentValue = chCurrentValue / sample;
                        chCurrentValue = -chCurrentValue;
                        chCurrentValue -= 0.0043;
                        // This division is in double arithmetic, so a resistorValue of 0 yields
                        // infinity or NaN instead of throwing.
                        double currentConsumption = chCurrentValue / resistorValue;
                        // The mutex is released before the return inside using, and the Task is
                        // disposed as control leaves the block.
                        DaqProtector.ReleaseMutex();
                        return currentConsumption;
                    }
                }
            }
            catch (DaqException e)
            {
                LordaDexMessageBox.Show(e.Message + ". GetCurrentConsumption", false);
            }
            DaqProtector.ReleaseMutex();
            return 9999;
        }

        /// <summary>
        /// Takes ten single-ended samples (±10 V range) from the analog channel at index LineAI. It
        /// passes when their average lies within SOUND_VOLTAGE_DIFF of compVoltage, as judged by
        /// Math.Between. It returns the pass flag, the average and the raw samples in read order.
        /// </summary>
        public Tuple<bool, double, List<double>> GetSoundVoltage(double compVoltage, uint LineAI)
        {
            bool retVal = false;
            const int sample = 10;
            double[] channelValue = new double[100];
            double diffValue = 0;

            var listWave = new List<double>();
            DaqProtector.WaitOne();
            try
            {
                string[] analogChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.AI, PhysicalChannelAccess.External);
                if (analogChannel.Length > 0)
                {
                    // A LineAI at or past the channel count throws IndexOutOfRangeException. The
                    // catch below shows the message, and the method then returns false.
                    string channelLineX = analogChannel[LineAI];
                    using (Task daqTask = new Task())
                    {
                        daqTask.AIChannels.CreateVoltageChannel(channelLineX, "Voltage", AITerminalConfiguration.Rse, -10, 10, AIVoltageUnits.Volts);
                        AnalogMultiChannelReader analogInReader = new AnalogMultiChannelReader(daqTask.Stream);
                        daqTask.Control(TaskAction.Verify);

                        for (int i = 0; i < sample; i++)
                        {
                            channelValue = analogInReader.ReadSingleSample();
                            diffValue = diffValue + channelValue[0];
                            listWave.Add(channelValue[0]);
                        }

                        // Only after this division does diffValue hold the average. If a read
                        // throws part-way through the loop, the tuple carries the sum accumulated
                        // so far.
                        diffValue = diffValue / sample;

                        if (CytaDor.Utilities.Math.Between(diffValue, compVoltage - SOUND_VOLTAGE_DIFF, compVoltage + SOUND_VOLTAGE_DIFF))
                        {
                            retVal = true;
                        }
                        else
                        {
                            retVal = false;
                        }
                    }
                }
                else
                {
                    LordaDexMessageBox.Show("SoundTest failed: LordaDex failed to get sound voltage from testfixture", false);
                }
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + ". GetSoundVoltage", false);
            }
            DaqProtector.ReleaseMutex();
            return new Tuple<bool, double, List<double>>(retVal, diffValue, listWave);
        }

        /// <summary>
        /// Checks that a signal on channel LineAI swings, taking 50 single-ended samples. The test
        /// passes only if at least one sample is above compVoltage and at least one is below 0.5 V.
        /// It returns the pass flag, then the count below 0.5 V, then the count above compVoltage,
        /// in that order.
        /// </summary>
        public Tuple<bool, int, int> GetSoundVoltageS7(double compVoltage, uint LineAI)
        {
            bool retVal = false;
            const int sample = 50;
            // Only the first 50 of the 200 slots are filled and examined.
            double[] channelValue = new double[200];
            int diffValue = 0;
            int diffValueZero = 0;
            DaqProtector.WaitOne();
            try
            {
                string[] analogChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.AI, PhysicalChannelAccess.External);
                if (analogChannel.Length > 0)
                {
                    string channelLineX = analogChannel[LineAI];
                    using (Task daqTask = new Task())
                    {
                        daqTask.AIChannels.CreateVoltageChannel(channelLineX, "Voltage", AITerminalConfiguration.Rse, -10, 10, AIVoltageUnits.Volts);
                        AnalogSingleChannelReader analogInReader = new AnalogSingleChannelReader(daqTask.Stream);
                        daqTask.Control(TaskAction.Verify);

                        for (int i = 0; i < sample; i++)
                        {
                            channelValue[i] = analogInReader.ReadSingleSample();
                        }

                        // Worked example: samples alternating 0.1 V and 4.0 V with compVoltage 3.0
                        // give 25 in each count and pass. A steady 2.0 V gives 0 in both counts
                        // and fails.
                        for (int i = 0; i < sample; i++)
                        {
                            if (channelValue[i] > compVoltage)
                            {
                                diffValue++;
                            }

                            if (channelValue[i] < 0.5)
                            {
                                diffValueZero++;
                            }
                        }

                        // Both counts must be non-zero, so a signal stuck high or stuck low fails
                        // even if some of its samples cross one threshold.
                        if ((diffValue > 0) && (diffValueZero > 0))
                        {
                            retVal = true;
                        }
                        else
                        {
                            retVal = false;
                        }
                    }
                }
                else
                {
                    LordaDexMessageBox.Show("SoundTest failed: LordaDex failed to get sound voltage from testfixture", false);
                }
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + ". GetSoundVoltageS7", false);
            }
            DaqProtector.ReleaseMutex();
            return new Tuple<bool, int, int>(retVal, diffValueZero, diffValue);
        }

        /// <summary>
        /// Averages ten samples from the analog channel at fixed index 2, single-ended with a ±4 V
        /// range. It returns 9999 on failure, including when fewer than three analog channels exist
        /// and the index throws.
        /// </summary>
        public double GetVoltageRegulatorValue()
        {
            DaqProtector.WaitOne();
            try
            {
                string[] analogChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.AI, PhysicalChannelAccess.External);
                if (analogChannel.Length > 0)
                {
                    string channelLineX = analogChannel[2];
                    using (Task daqTask = new Task())
                    {
                        daqTask.AIChannels.CreateVoltageChannel(channelLineX, "Voltage", AITerminalConfiguration.Rse, -4, 4, AIVoltageUnits.Volts);
                        AnalogMultiChannelReader analogInReader = new AnalogMultiChannelReader(daqTask.Stream);
                        daqTask.Control(TaskAction.Verify);

                        var totalCount = 0.0;
                        const int sample = 10;

                        for (int i = 0; i < sample; i++)
                        {
                            var ChannelValue = analogInReader.ReadSingleSample();
                            totalCount = totalCount + ChannelValue[0];
                        }

                        totalCount = totalCount / sample;

                        DaqProtector.ReleaseMutex();
                        return totalCount;
                    }
                }
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + ". GetVoltageRegulatorValue", false);
            }
            DaqProtector.ReleaseMutex();
            return 9999;
        }

        /// <summary>
        /// Averages ten single-ended samples (±10 V range) from the analog channel at index AILine.
        /// It returns 9999 when no channel exists or any exception is caught.
        /// </summary>
        public double GetLedVoltage(uint AILine)
        {
            DaqProtector.WaitOne();
            try
            {
                string[] analogChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.AI, PhysicalChannelAccess.External);
                if (analogChannel.Length > 0)
                {
                    string channelLineX = analogChannel[AILine];
                    using (Task daqTask = new Task())
                    {
                        daqTask.AIChannels.CreateVoltageChannel(channelLineX, "Voltage", AITerminalConfiguration.Rse, -10.0, 10.0, AIVoltageUnits.Volts);
                        AnalogMultiChannelReader analogInReader = new AnalogMultiChannelReader(daqTask.Stream);
                        daqTask.Control(TaskAction.Verify);

                        var totalCount = 0.0;
                        const int sample = 10;

                        for (int i = 0; i < sample; i++)
                        {
                            var ChannelValue = analogInReader.ReadSingleSample();
                            totalCount = totalCount + ChannelValue[0];
                        }

                        totalCount = totalCount / sample;

                        DaqProtector.ReleaseMutex();
                        return totalCount;
                    }
                }
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + ". GetLedVoltage", false);
            }
            DaqProtector.ReleaseMutex();
            return 9999;
        }

        /// <summary>
        /// Averages ten single-ended samples (±6 V range) from the analog channel at index AILine.
        /// Because the index is an int, a negative value throws and is caught like an out-of-range
        /// one, returning 9999.
        /// </summary>
        public double GetUltraVoltage(int AILine)
        {
            DaqProtector.WaitOne();
            try
            {
                string[] analogChannel = DaqSystem.Local.GetPhysicalChannels(PhysicalChannelTypes.AI, PhysicalChannelAccess.External);
                if (analogChannel.Length > 0)
                {
                    string channelLineX = analogChannel[AILine];
                    using (Task daqTask = new Task())
                    {
                        daqTask.AIChannels.CreateVoltageChannel(channelLineX, "Voltage", AITerminalConfiguration.Rse, -6, 6, AIVoltageUnits.Volts);
                        AnalogMultiChannelReader analogInReader = new AnalogMultiChannelReader(daqTask.Stream);
                        daqTask.Control(TaskAction.Verify);

                        var totalCount = 0.0;
                        const int sample = 10;

                        for (int i = 0; i < sample; i++)
                        {
                            var ChannelValue = analogInReader.ReadSingleSample();
                            totalCount = totalCount + ChannelValue[0];
                        }

                        totalCount = totalCount / sample;

                        DaqProtector.ReleaseMutex();
                        return totalCount;
                    }
                }
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + ". GetUltraVoltage", false);
            }
            DaqProtector.ReleaseMutex();
            return 9999;
        }
        #endregion
    }
}
