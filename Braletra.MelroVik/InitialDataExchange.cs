/*
 * Pushes every setting of both presets to the connected endpoint, or requests them back from it,
 * on a background thread while reporting progress through delegates supplied by the caller.
 * SendDataAsynchron and GetDataAsynchron store the four delegates in shared fields and start a new
 * thread that runs SendAllData or GetAllData. Each worker handles the two presets in an order
 * chosen from the active one and switches the endpoint to each preset as needed. It then runs a
 * fixed series of DataExchanger calls, and the first failure makes all later calls skip. On
 * success it switches back to the original preset and sends the identification, and it always ends
 * by calling the end delegate with 0 for success or 1 for failure.
 */
using System.Threading;
using Braletra.Core.Helper.Delegates;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.UserControls;
using CustomControls = Braletra.Core.CustomControls;

namespace Braletra.MelroVik
{
    /// <summary>
    ///     Executes the initial exchange of endpoint data and the controls
    /// </summary>
    internal class InitialDataExchange
    {
        /// <summary>
        ///     The worker thread of the data exchange
        /// </summary>
        private Thread _sendingThread;

        /// <summary>
        ///     The periodic status updater
        /// </summary>
        private SendStatusMessage _statusMessageUpdater;

        /// <summary>
        ///     The periodic send progress updater
        /// </summary>
        private SendProgress _sendProgressStatusUpdater;

        /// <summary>
        ///     The maximum value definition
        /// </summary>
        private SendMaxProgressValue _sendMaxProgressValueUpdater;

        /// <summary>
        ///     Method call at the end of the synchronizing task
        /// </summary>
        private SignalEnd _signalEnd;

        /// <summary>
        ///     Internal send process view control
        /// </summary>
        private int _progressValue;

        /// <summary>
        ///     Executes the data synchronization asynchronzous by using the user delegates.
        /// </summary>
        /// <param name="statusMessage">The status message.</param>
        /// <param name="sendProgress">The send progress.</param>
        /// <param name="maxValueDefinition">The max value definition.</param>
        /// <param name="signalEnd">The signal end.</param>
        public void SendDataAsynchron(SendStatusMessage statusMessage, SendProgress sendProgress, SendMaxProgressValue maxValueDefinition, SignalEnd signalEnd)
        {
            // Both entry points write these same four fields, and the worker thread reads them
            // while it runs, so the delegates given by the most recent call are the ones in use.
            _statusMessageUpdater = statusMessage;
            _sendProgressStatusUpdater = sendProgress;
            _sendMaxProgressValueUpdater = maxValueDefinition;
            _signalEnd = signalEnd;

            // The delegates are invoked on this new thread rather than on the caller's thread; the
            // method returns as soon as the thread is started and nothing in this class waits for
            // it.
            _sendingThread = new Thread(SendAllData);
            _sendingThread.Start();
        }

        /// <summary>
        ///     Execute the data synchronization thread execution.
        /// </summary>
        private void SendAllData()
        {
            // Waits half a second before the progress range is set and the first exchange begins.
            Thread.Sleep(500);

            bool result = true;

            // The range delegate is optional here, but the end delegate invoked at the end of the
            // method has no null check, and invoking it when null throws a NullReferenceException
            // on the worker thread.
            if (_sendMaxProgressValueUpdater != null)
                _sendMaxProgressValueUpdater(290);

            // The preset that was active before the run; it chooses the processing order and is
            // restored at the end when everything succeeded.
            PresetDefinition backup = DataExchanger.GetPreset();
            int numericPresetIndex = 0;

            Program.Log.Info("********** sending all data START **********");

            // Runs one pass for preset index 0 and one for index 1. The loop itself has no result
            // check, so after a failure the second pass still switches the preset and sets the
            // status text, while every send below it is skipped.
            for (int loop = 0; loop < 2; loop++)
            {
                PresetDefinition presetToParse = PresetDefinition.Undefined;

                // When the NormalPreset2 bit is clear in the backup, the index accumulates 0 and
                // then 0+1=1; when the bit is set, the second rule gives 1-0=1 and then 1-1=0.
                // Either way each index is visited once, starting with the one whose bit matches
                // the active preset.
                if ((backup & PresetDefinition.NormalPreset2) == 0)
                    numericPresetIndex += loop;

                if ((backup & PresetDefinition.NormalPreset2) == PresetDefinition.NormalPreset2)
                    numericPresetIndex = 1 - loop;

                // With summing active the value 2 is ORed in, so index 1 becomes the preset value
                // 3; otherwise the bare index is cast to PresetDefinition.
                if (DataExchanger.IsSummingActive())
                    presetToParse = (PresetDefinition) (numericPresetIndex | 2);
                else
                    presetToParse = (PresetDefinition) numericPresetIndex;

                // Only switches when the target differs from the starting preset, so a pass whose
                // target equals the starting preset sends no switch.
                if (backup != presetToParse) DataExchanger.SendPresetChange(presetToParse, Program._mainForm, true);

                UpdateStatusText(GetStatusMessage(presetToParse));

                //mute the gain levels
                DataLevel savedGainLevel = Program._dataSettingsOverview[(int) presetToParse & 0x01].gainLevel.Clone();
                // Bit 0x01 of the preset selects one of two local settings entries, so the summing
                // and normal variants of the same index share an entry. The clone taken just above
                // keeps the unmuted level, and the four Level sends that follow run while the
                // local level is muted.
                Program._dataSettingsOverview[(int) presetToParse & 0x01].gainLevel.Mute();

                for (int counter = 0; counter < 4 && result != false; counter++)
                {
                    // counter 0 to 3 gives the position values 3, 5, 7 and 9; the same cast is
                    // repeated in each per-channel loop below.
                    var position = (CustomControls.ControlPosition)(3 + counter * 2);

                    if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, position, SingleTimeDelay.DisplayMode.Level))
                    {
                        Program.Log.WarnFormat("Sending the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), position.ToString());
                        // Setting result to false ends this loop and makes every later step of the
                        // run skip its send.
                        result = false;
                    }
                    // Called after each attempt, but the counter only advances on success.
                    UpdateStatusProgress(result);
                }

                // Phase shift is sent once per preset, not per channel.
                if (result && !DataExchanger.SendPhaseShift(presetToParse))
                {
                    Program.Log.WarnFormat("Sending the phase shift settings of {0} failed!", presetToParse.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                for (int counter = 0; counter < 4 && result != false; counter++)
                {
                    var position = (CustomControls.ControlPosition)(3 + counter * 2);

                    if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, position, SingleTimeDelay.DisplayMode.Delay))
                    {
                        Program.Log.WarnFormat("Sending the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), position.ToString());
                        result = false;
                    }
                    UpdateStatusProgress(result);
                }

                //Start with updating Crossover & EQ and Expert Filters
                result = result && DataExchanger.SendCrossovers(presetToParse, UpdateStatusProgress);

                // The crossover send just above receives UpdateStatusProgress as a callback and
                // reports its own progress; because of the &&, it is not called at all once result
                // is false. EQ is then sent for 2 sides by 2 channels by 30 filter indices, 120
                // calls per preset, each followed by a progress report.
                for (int frontRear = 0; frontRear < 2 && result; frontRear++)
                {
                    for (int eqChannel = 0; eqChannel < 2 && result; eqChannel++)
                    {
                        for (int filterIndex = 0; filterIndex < 30 && result; filterIndex++)
                        {
                            if (result && !DataExchanger.SendEQ(presetToParse, frontRear, eqChannel, filterIndex))
                            {
                                result = false;
                            }
                            UpdateStatusProgress(result);
                        }
                    }
                }

                // Here result is assigned directly from each call, so a failure ends the loop
                // without a log entry; the input adjustment loop below works the same way over 10
                // indices.
                for (int filter = 0; result && filter < 8; filter++)
                {
                    result = DataExchanger.SendExpertFilters(presetToParse, filter);
                    UpdateStatusProgress(result);
                }

                for (int adjustion = 0; result && adjustion < 10; adjustion++)
                {
                    result = DataExchanger.SendInputAdjustion(presetToParse, adjustion);
                    UpdateStatusProgress(result);
                }

                // The saved gain is written back into the local settings even when an earlier step
                // failed, so the local muting does not outlast the run; the Level sends below only
                // run on success.
                Program._dataSettingsOverview[(int)presetToParse & 0x01].gainLevel = savedGainLevel.Clone();

                // Repeats the four Level sends after the saved level has been restored locally.
                for (int counter = 0; counter < 4 && result != false; counter++)
                {
                    var position = (CustomControls.ControlPosition)(3 + counter * 2);

                    if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, position, SingleTimeDelay.DisplayMode.Level))
                    {
                        Program.Log.WarnFormat("Sending the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), position.ToString());
                        result = false;
                    }
                    UpdateStatusProgress(result);
                }
            }

            // Set the internal selection back to the original selection!
            if (result)
                DataExchanger.SendPresetChange(backup, Program._mainForm, true);

            // Reached with success only when every step for both presets succeeded; the return
            // value of the preset restore call is not checked, and the identification result alone
            // then decides the end code.
            if (result)
            {
                Program.Log.Info("Initial data sync has been finished sucuessfully!");
                // Send the identification at least to display the actual Amp type
                result = DataExchanger.SendIdentification();
            }

            Program.Log.Info("********** sending all data END **********");

            // The end delegate receives 1 after any failure and 0 after success; it is the last
            // call made on the worker thread.
            if (!result)
            {
                Program.Log.Error("Failed to execute initial datasync!");
                _signalEnd(1);
            }
            else
                _signalEnd(0);
        }

        /// <summary>
        ///     The data synchronization
        /// </summary>
        /// <param name="statusMessage">The status message delegate</param>
        /// <param name="sendProgress">The send progress delegate</param>
        /// <param name="maxValueDefinition">The define max value delegate</param>
        /// <param name="signalEnd">The end signaling delegate</param>
        public void GetDataAsynchron(SendStatusMessage statusMessage, SendProgress sendProgress, SendMaxProgressValue maxValueDefinition, SignalEnd signalEnd)
        {
            // Uses the same shared fields as SendDataAsynchron, so the progress counter and the
            // delegates behave the same way for a request run.
            _statusMessageUpdater = statusMessage;
            _sendProgressStatusUpdater = sendProgress;
            _sendMaxProgressValueUpdater = maxValueDefinition;
            _signalEnd = signalEnd;

            _sendingThread = new Thread(GetAllData);
            _sendingThread.Start();
        }

        /// <summary>
        ///     Executes the asynchronous tasks for requesting the endpoint data.
        /// </summary>
        private void GetAllData()
        {
            // Same half-second wait and result flag as SendAllData, with a different progress
            // range passed to the range delegate.
            Thread.Sleep(500);
            bool result = true;

            if (_sendMaxProgressValueUpdater != null)
                _sendMaxProgressValueUpdater(298);

            PresetDefinition backup = DataExchanger.GetPreset();
            int numericPresetIndex = 0;

            // The preset order follows the same trace as in SendAllData: 0 then 1 when the
            // NormalPreset2 bit is clear, 1 then 0 when it is set, with 2 ORed in under summing.
            for (int loop = 0; loop < 2; loop++)
            {
                PresetDefinition presetToParse = PresetDefinition.Undefined;

                if ((backup & PresetDefinition.NormalPreset2) == 0)
                    numericPresetIndex += loop;

                if ((backup & PresetDefinition.NormalPreset2) == PresetDefinition.NormalPreset2)
                    numericPresetIndex = 1 - loop;

                if (DataExchanger.IsSummingActive())
                    presetToParse = (PresetDefinition) (numericPresetIndex | 2);
                else
                    presetToParse = (PresetDefinition) numericPresetIndex;

                // The endpoint is switched to each preset before its values are requested.
                if (backup != presetToParse) DataExchanger.SendPresetChange(presetToParse, Program._mainForm, true);

                // update with the selected preset
                UpdateStatusText(GetStatusMessage(presetToParse));

                // Every DataExchanger call in this method passes an extra true argument that the
                // send path leaves out. Unlike SendAllData, no gain muting is done here, and
                // delays and then gain levels are requested for the four named positions one at a
                // time, each followed by a progress report.
                if (result && !DataExchanger.SendPhaseShift(presetToParse, true))
                {
                    Program.Log.WarnFormat("Requesting the phase shift settings of {0} failed!", presetToParse.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                //########################
                //accessing the delay

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.RearLeft, SingleTimeDelay.DisplayMode.Delay, true))
                {
                    Program.Log.WarnFormat("Requesting the time delay settings of {0} and channel {1} failed!", presetToParse.ToString(),
                        CustomControls.ControlPosition.RearLeft.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.RearRight, SingleTimeDelay.DisplayMode.Delay, true))
                {
                    Program.Log.WarnFormat("Requesting the time delay settings of {0} and channel {1} failed!", presetToParse.ToString(),
                        CustomControls.ControlPosition.RearRight.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.FrontLeft, SingleTimeDelay.DisplayMode.Delay, true))
                {
                    Program.Log.WarnFormat("Requesting the time delay settings of {0} and channel {1} failed!", presetToParse.ToString(), CustomControls.ControlPosition.FrontLeft.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.FrontRight, SingleTimeDelay.DisplayMode.Delay, true))
                {
                    Program.Log.WarnFormat("Requesting the time delay settings of {0} and channel {1} failed!", presetToParse.ToString(), CustomControls.ControlPosition.FrontRight.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);
                //###############
                //gain level

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.RearLeft, SingleTimeDelay.DisplayMode.Level, true))
                {
                    Program.Log.WarnFormat("Requesting the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), CustomControls.ControlPosition.RearLeft.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.RearRight, SingleTimeDelay.DisplayMode.Level, true))
                {
                    Program.Log.WarnFormat("Requesting the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), CustomControls.ControlPosition.RearRight.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.FrontLeft, SingleTimeDelay.DisplayMode.Level, true))
                {
                    Program.Log.WarnFormat("Requesting the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), CustomControls.ControlPosition.FrontLeft.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                if (result && !DataExchanger.SendChanges4DelayOrGain(presetToParse, CustomControls.ControlPosition.FrontRight, SingleTimeDelay.DisplayMode.Level, true))
                {
                    Program.Log.WarnFormat("Requesting the gain level settings of {0} and channel {1} failed!", presetToParse.ToString(), CustomControls.ControlPosition.FrontRight.ToString());
                    result = false;
                }
                UpdateStatusProgress(result);

                //Start with updating Crossover & EQ and Expert Filters
                result = result && DataExchanger.SendCrossovers(presetToParse, UpdateStatusProgress, true);

                // Crossovers, EQ, expert filters and input adjustments follow the same
                // short-circuit pattern as the send run, with the crossover call again advancing
                // progress through the callback.
                for (int frontRear = 0; frontRear < 2 && result; frontRear++)
                {
                    for (int eqChannel = 0; eqChannel < 2 && result; eqChannel++)
                    {
                        for (int filterIndex = 0; filterIndex < 30 && result; filterIndex++)
                        {
                            if (result && !DataExchanger.SendEQ(presetToParse, frontRear, eqChannel, filterIndex, true))
                            {
                                result = false;
                            }
                            UpdateStatusProgress(result);
                        }
                    }
                }

                for (int filter = 0; result && filter < 8; filter++)
                {
                    result = DataExchanger.SendExpertFilters(presetToParse, filter, true);
                    UpdateStatusProgress(result);
                }

                for (int filter = 0; result && filter < 8; filter++)
                {
                    result = DataExchanger.SendExpertFilters(presetToParse, filter, true);
                    UpdateStatusProgress(result);
                }

                // As in the send run, any failure leaves result false, which skips the remaining
                // steps, the preset restore and the identification.
                for (int adjustion = 0; result && adjustion < 10; adjustion++)
                {
                    result = DataExchanger.SendInputAdjustion(presetToParse, adjustion, true);
                    UpdateStatusProgress(result);
                }
            }

            // Set the internal selection back to the original selection!
            if (result)
                DataExchanger.SendPresetChange(backup, Program._mainForm, true);

            if (result)
            {
                Program.Log.Info("Initial data sync has been finished sucuessfully!");
                // Send the identification at least to display the actual Amp type
                result = DataExchanger.SendIdentification();
            }

            // Reports 1 after any failure and 0 after success; this is the last call made on the
            // worker thread.
            if (!result)
            {
                Program.Log.Error("Failed to execute initial datasync!");
                _signalEnd(1);
            }
            else
                _signalEnd(0);
        }

        /// <summary>
        ///     Updates the send progress message
        /// </summary>
        /// <param name="text">The text to be displayed</param>
        private void UpdateStatusText(string text)
        {
            // The status delegate is optional; without it the preset text is not shown.
            if (_statusMessageUpdater != null)
                _statusMessageUpdater(text);
        }

        /// <summary>
        ///     Updates the progress bar value
        /// </summary>
        /// <param name="valid">True in case of a success, otherwise false</param>
        public void UpdateStatusProgress(bool valid)
        {
            // Public so it can be handed to DataExchanger.SendCrossovers as a progress callback. A
            // failed step or a missing progress delegate leaves the counter unchanged.
            if (valid && _sendProgressStatusUpdater != null)
            {
                // The counter is only ever increased and is not reset by either entry point, so a
                // second run on the same instance continues from the previous count.
                _progressValue++;
                _sendProgressStatusUpdater(_progressValue);
            }
        }

        /// <summary>
        ///     Gets the status message for the selected preset
        /// </summary>
        /// <param name="selectedPreset">The selected preset</param>
        /// <returns>The preset message</returns>
        private string GetStatusMessage(PresetDefinition selectedPreset)
        {
            // Any preset not matched below, such as Undefined, yields the empty string.
            string message = "";

            switch (selectedPreset)
            {
                case PresetDefinition.NormalPreset1:
                    // ResourceManager.GetString returns null when the key is missing from the
                    // resources, and that null would be passed on to the status delegate.
                    message = Properties.Resources.ResourceManager.GetString("StatusUpdateSendingPreset1");
                    break;
                case PresetDefinition.NormalPreset2:
                    message = Properties.Resources.ResourceManager.GetString("StatusUpdateSendingPreset2");
                    break;
                case PresetDefinition.SummingPreset1:
                    message = Properties.Resources.ResourceManager.GetString("StatusUpdateSendingSPreset1");
                    break;
                case PresetDefinition.SummingPreset2:
                    message = Properties.Resources.ResourceManager.GetString("StatusUpdateSendingSPreset2");
                    break;
            }

            return message;
        }
    }
}
