/*
 * Talks to an amplifier over a serial port. It finds the port that answers an identification
 * frame, then sends gain, delay, filter, phase and preset frames and parses the replies into
 * Program._dataSettingsOverview. Each Send method builds a frame ending in 0x0D and a check byte,
 * and records in _lastCall which kind of reply it expects before writing. Replies arrive on the
 * port's DataReceived event and are gathered in _revBytes until CheckifValid accepts them. The
 * matching handler then parses the reply and signals the wait handle the sender is blocked on for
 * up to 500 ms.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Softics.Core;
using Softics.Core.Encoding;
using Braletra.Core.Helper;
using System.Threading;
using System.IO.Ports;
using Delegates = Braletra.Core.Helper.Delegates;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik.UserControls;

namespace Braletra.MelroVik.Communication
{
    /// <summary>
    /// An instance owns one port object and its reply state, while _isInitialized, the two
    /// callbacks and the search flag are static, so they describe the connection for the whole
    /// program rather than for one instance.
    /// </summary>
    internal class SerialCom
    {
        #region Services

        /// <summary>
        /// One auto-reset handle per request kind: a handler sets it when it accepts a reply, and
        /// the single waiting WaitOne consumes the signal, so a signal with no waiter stays pending
        /// until the next Reset before a write.
        /// </summary>
        EventWaitHandle _identificationWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        EventWaitHandle _requestGuidDataWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        EventWaitHandle _gainlevelWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        EventWaitHandle _phaseShiftWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        EventWaitHandle _presetChangeWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Set by IdentifyOurPort after an answered identification. Cleared by a failed keepalive
        /// there, or when SendData catches a non-timeout exception for a call with
        /// causesStatusChange set. Every public command method other than SendIdentification throws
        /// ExceptionDeviceNotFound while it is false.
        /// </summary>
        private static volatile bool _isInitialized;

        #endregion Services

        #region Properties

        /// <summary>
        /// Callbacks are static and shared by all instances. Handlers added here stay attached
        /// until removed with RemoveStatusAndPresetChangeHandler.
        /// </summary>
        private volatile static Delegates.SetConnectionState _OnStatusChanged;
        /// <summary>
        /// Raised with the preset decoded from a reply's status byte by the identification, gain,
        /// phase and filter handlers; the delay and preset-change handlers only update the status
        /// bar.
        /// </summary>
        private volatile static Braletra.MelroVik.UserControls.ChangePreset _OnPresetChanged;

        /// <summary>
        /// Serial port object for our communication
        /// </summary>
        private SerialPortEx _comPort;

        /// <summary>
        /// Name of the com port.
        /// </summary>
        private string _comPortName = "";

        /// <summary>
        /// Baudrate of our com port.
        /// </summary>
        private int _baudRate = 38400;

        /// <summary>
        /// Reply bytes gathered so far. It is set to null before each write and after a valid reply
        /// is dispatched, and comPort_DataReceived grows it by the bytes of each event, so a reply
        /// split over several events is reassembled.
        /// </summary>
        byte[] _revBytes;
        /// <summary>
        /// Written by the sending thread and read by the DataReceived thread, which derives both
        /// the expected first reply byte and the handler from it; while it is None every incoming
        /// frame is rejected.
        /// </summary>
        private volatile CallID _lastCall = CallID.None;
        /// <summary>
        /// Time of the last send or receive; WaitForNextCall keeps a 20 ms gap after it, and
        /// IdentifyOurPort pings the amplifier only once more than 20 s have passed.
        /// </summary>
        private DateTime _lastCallTime=DateTime.Now;
        /// <summary>
        /// Held by each public command method for its whole build, send and wait sequence, so a
        /// second caller waits until the first reply has been handled or has timed out. The lock on
        /// _comPort is separate and covers only the shorter steps of setting up a write and
        /// handling received bytes.
        /// </summary>
        private object _senderCriticalSection = new object();

        Guid _AmpGuid = new Guid();
        /// <summary>
        /// Preset from the most recent status byte received; GetPreset returns it and the GUID
        /// frames build their status byte from it.
        /// </summary>
        PresetDefinition _AmpPreset = PresetDefinition.Undefined;
        /// <summary>
        /// Filled from identification reply bytes 8 and 9 as major plus minor divided by 1000.
        /// </summary>
        double _AmpFirmwareVersion;

        EventWaitHandle _TimeDelayWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        EventWaitHandle _filterWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Static, and set to true only by RequestDisableComPortSearch; nothing in this class
        /// clears it.
        /// </summary>
        static bool disableDSPsearch;

        #endregion Properties

        /// <summary>
        /// Kind of request awaiting a reply; CheckifValid maps each value to the first byte a reply
        /// must start with, and rejects None, EQ and any other value outright.
        /// </summary>
        internal enum CallID
        {
            None = -1,
            IdentifyDSP = 0,
            Delay = 1,
            Filter = 2,
            EQ = 3,
            Level = 4,
            PhaseShift = 5,
            DataRequestGUID = 6,
            PresetChange = 7
        }

        #region Construction / Destruction

        public SerialCom()
        {
        }
        /// <summary>
        /// Only stores the name; nothing is opened until InitializePort, which replaces the name
        /// with the port it configures.
        /// </summary>
        public SerialCom(string comPort)
        {
            this._comPortName = comPort;
        }

        #endregion Construction / Destruction

        #region EventHandler

        /// <summary>
        /// Adds both delegates to the static chains, so they receive events raised by every
        /// instance; adding the same delegate twice makes it run twice per event.
        /// </summary>
        public static void SetStatusAndPresetChangeHandler(Delegates.SetConnectionState myDelegate,Braletra.MelroVik.UserControls.ChangePreset presetChangeHandler)
        {
            if (_OnStatusChanged == null)
                _OnStatusChanged = myDelegate;
            else
                _OnStatusChanged += myDelegate;

            if (_OnPresetChanged == null)
                _OnPresetChanged = presetChangeHandler;
            else
                _OnPresetChanged += presetChangeHandler;
        }
        /// <summary>
        /// Removes one occurrence of each delegate; a null argument or an empty chain is skipped
        /// for that chain only.
        /// </summary>
        public static void RemoveStatusAndPresetChangeHandler(Delegates.SetConnectionState myDelegate,Braletra.MelroVik.UserControls.ChangePreset presetChangeHandler)
        {
            if (_OnStatusChanged != null && myDelegate!=null)
                _OnStatusChanged -= myDelegate;
            if (_OnPresetChanged != null && presetChangeHandler != null)
                _OnPresetChanged -= presetChangeHandler;
        }

        #endregion EventHandler

        #region Public methods

        /// <summary>
        /// Checks the connection to the amplifier or searches all com ports for it.
        /// </summary>
        /// <returns>True if the amplifier is connected.</returns>
        public bool IdentifyOurPort()
        {
            // Filled by GetComPorts; stays null when listing the ports throws.
            string[] comPorts = null;

            // Already connected: the amplifier is pinged only when the link has been quiet for
            // more than 20 seconds, because && skips SendIdentification otherwise. This branch
            // returns true even when the ping failed; _isInitialized is then false, so the next
            // call goes on to the port search.
            if (_isInitialized)
            {
                if ((DateTime.Now - _lastCallTime).TotalSeconds > 20 && !SendIdentification())
                {
                    Program.Log.Info("Seems that we've lost the connection to our amplifier...");
                    _isInitialized = false;
                    // The preset text is cleared before the disconnect message replaces the
                    // connection text.
                    SendStatusUpdate("", Delegates.statusBarIndex.Preset);
                    SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpDisconnected"), _comPortName), Delegates.statusBarIndex.IconLeft);
                    PlayBeep(true);
                }
                return true;
            }

            Program.LogComm.Info("Port is not yet or not anymore initialized, try to find the amp...");
            // Tries each listed port in order and stops at the first one that answers the
            // identification; InitializePort reconfigures the same port object for each attempt.
            if (GetComPorts(ref comPorts) && comPorts != null)
            {
                foreach (string portName in comPorts)
                {
                    Program.LogComm.DebugFormat("Found port {0}, configuring it...", portName);
                    if (InitializePort(portName))
                    {
                        // True only when HandleReceivedData4Identification accepted a 13-byte
                        // reply within 500 ms, which is how ports with other devices are passed
                        // over.
                        if (SendIdentification())
                        {
                            _isInitialized = true;
                            SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpConnected"), _comPortName), Delegates.statusBarIndex.IconLeft);
                            PlayBeep(false);
                            // Called after _isInitialized is set, because every command method
                            // throws ExceptionDeviceNotFound while it is false.
                            Program.RequestDataExchange();
                        }
                        if (_isInitialized)
                            break;
                    }
                }
            }
            return _isInitialized;
        }

        /// <summary>
        /// Sends a 7-byte read request: 0x65, 0x10, the status byte with the read flag set, 0xC0,
        /// 0x02, 0x0D and the check byte. It waits on _requestGuidDataWaitHandle for a reply that
        /// HandleReceivedGUID accepts. Because causesStatusChange is false, a failed write does not
        /// mark the amplifier as disconnected.
        /// </summary>
        private bool RequestGUID()
        {
            bool bRes = false;
            StatusByteCalculation statusByte = new StatusByteCalculation(_AmpPreset);
            statusByte.SetFlagReadData();

            byte[] sendBuffer = new byte[7];
            sendBuffer[0] = 0x65;
            sendBuffer[1] = 0x10;
            sendBuffer[2] = statusByte.GetStatusByte();
            sendBuffer[3] = 0xC0;
            sendBuffer[4] = 0x02;
            sendBuffer[sendBuffer.Length - 2] = 0x0D;
            // SimpleCheck is given the buffer and the count of bytes before the check slot, here
            // six including the 0x0D; CheckifValid recomputes replies the same way with the count
            // up to their 0x0D.
            sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
            DumpBytes2Log(sendBuffer);

            Program.LogComm.Debug("Trying to send the request for the GUID...");
            bRes = SendData(CallID.DataRequestGUID, sendBuffer, _requestGuidDataWaitHandle, false);
            Program.LogComm.DebugFormat("Requesting the GUID returned {0}.", bRes.ToString());
            return bRes;
        }

        /// <summary>
        /// Runs on the receiving thread under the port lock. It accepts only a 21-byte reply whose
        /// second byte is 0x10: first byte, 0x10, status, sixteen GUID bytes at offsets 3 to 18,
        /// 0x0D and the check byte. Any mismatch throws into the catch, which only logs, so the
        /// waiting RequestGUID times out and returns false.
        /// </summary>
        private void HandleReceivedGUID()
        {
            try
            {
                if (_revBytes.Length != 21)
                    throw new Exception(string.Format("Expected 21 bytes from the com port, but did receive {0} bytes", _revBytes.Length));

                if (_revBytes[1] != 0x10)
                    throw new Exception("Received correct number of bytes, but the content does not fit!");

                byte[] guidBytes = new byte[16];
                Array.Copy(_revBytes, 3, guidBytes, 0, 16);

                if (new Guid(guidBytes).Equals(_AmpGuid))
                {
                    Program.Log.InfoFormat("Connected amplifier has GUID {0} and is already known", new Guid(guidBytes).ToString());
                }
                else
                {
                    Program.Log.DebugFormat("Connected amplifier reported GUID {0} which is unknown...", new Guid(guidBytes).ToString());

                    // The loop stops at the first byte that differs from byte 0, leaving
                    // allBytesEqual false.
                    bool allBytesEqual = true;
                    for (int index = 1; index < guidBytes.Length; index++)
                    {
                        if (guidBytes[index] != guidBytes[0])
                        {
                            allBytesEqual = false;
                            break;
                        }
                    }

                    // A uniform run of 0x00 or of 0xFF bytes is not logged as a GUID; any other
                    // pattern is, including sixteen equal bytes of another value such as 0x42.
                    if (!allBytesEqual || (guidBytes[0] != 0x00 && guidBytes[0] != 0xFF))
                    {
                        Guid ampGuid = new Guid(guidBytes);
                        Program.Log.InfoFormat("Amplifier has GUID {0}", ampGuid.ToString());
                    }
                }
                // Signalled whether or not the GUID matched, so RequestGUID succeeds for any
                // well-formed reply.
                _requestGuidDataWaitHandle.Set();
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        /// <summary>
        /// Sends a newly generated GUID in a 23-byte frame: the same five header bytes as
        /// RequestGUID but with the read flag cleared, then the GUID, 0x0D and the check byte. With
        /// no handle, SendData sleeps 100 ms and reports true if the write did not throw. A reply
        /// is still routed to HandleReceivedGUID because _lastCall is DataRequestGUID.
        /// </summary>
        private bool SetGUID()
        {
            bool bRes = false;
            Guid newGuid = Guid.NewGuid();
            StatusByteCalculation statusByte = new StatusByteCalculation(_AmpPreset);
            statusByte.RemoveFlagReadData();

            byte[] sendBuffer = new byte[23];
            sendBuffer[0] = 0x65;
            sendBuffer[1] = 0x10;
            sendBuffer[2] = statusByte.GetStatusByte();
            sendBuffer[3] = 0xC0;
            sendBuffer[4] = 0x02;
            // Guid.ToByteArray yields exactly 16 bytes, filling offsets 5 to 20 so the 0x0D lands
            // at 21.
            Array.Copy(newGuid.ToByteArray(), 0, sendBuffer, 5, 16);
            sendBuffer[sendBuffer.Length - 2] = 0x0D;
            sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
            DumpBytes2Log(sendBuffer);

            Program.LogComm.DebugFormat("Trying to send the request for GUID {0}...", newGuid.ToString());
            bRes = SendData(CallID.DataRequestGUID, sendBuffer, null, false);
            Program.LogComm.DebugFormat("Requesting the GUID returned {0}.", bRes.ToString());
            return bRes;
        }

        /// <summary>
        /// Sends our identification to the amplifier and waits for its answer.
        /// </summary>
        /// <returns>True if the amplifier answered in time.</returns>
        public bool SendIdentification()
        {
            bool bPortAccessed = false;
            bool bRes = false;

            // Ten-byte frame of eight fixed bytes, 0x0D and the check byte; the 13-byte reply must
            // start with 0x81 and repeat bytes 1 to 7 of this frame.
            byte[] sendBuffer = new byte[10];
            sendBuffer[0] = 0x80;
            sendBuffer[1] = 0x6D;
            sendBuffer[2] = 0x6F;
            sendBuffer[3] = 0x73;
            sendBuffer[4] = 0x63;
            sendBuffer[5] = 0x6F;
            sendBuffer[6] = 0x6E;
            sendBuffer[7] = 0x69;
            sendBuffer[8] = 0x0D;
            sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
            DumpBytes2Log(sendBuffer);

            Program.LogComm.Debug("Trying to send our identification...");
            try
            {
                // Setup and write happen while holding the port lock, so comPort_DataReceived
                // cannot run between clearing _revBytes and writing. WaitForNextCall also runs
                // inside the lock, so the 20 ms gap is measured right before the write.
                Monitor.Enter(this._comPort);
                WaitForNextCall();
                this._comPort.DiscardOutBuffer();
                this._comPort.DiscardInBuffer();
                this._lastCall = CallID.IdentifyDSP;
                this._revBytes = null;
                // Reset for the same reason as in SendData.
                _identificationWaitHandle.Reset();
                this._comPort.Write(sendBuffer, 0, sendBuffer.Length);
                // bPortAccessed records that the lock was released here, so finally releases it
                // only when an exception came before this point.
                Monitor.Exit(this._comPort);
                bPortAccessed = true;

                Program.LogComm.Debug("Request sent, now wait for the response...");

                // A malformed reply never sets the handle, so this waits the full 500 ms and
                // reports no answer.
                if (_identificationWaitHandle.WaitOne(500))
                    bRes = true;
            }
            catch (TimeoutException)
            {
                Program.LogComm.DebugFormat("Timeout occured while sending on port {0}", this._comPort.PortName);
            }
            catch (Exception ex)
            {
                Program.LogComm.Info(ex);
            }
            finally
            {
                if (!bPortAccessed)
                    Monitor.Exit(this._comPort);
            }
            // Updated on every outcome, so a failed ping also restarts the 20-second keepalive
            // interval.
            this._lastCallTime = DateTime.Now;
            return bRes;
        }

        /// <summary>
        /// Expected reply layout: 0x81, seven echoed bytes, firmware major at 8, minor at 9, status
        /// at 10, then 0x0D and the check byte. Any mismatch throws into the catch, so the handle
        /// stays unset and SendIdentification reports no answer.
        /// </summary>
        private void HandleReceivedData4Identification()
        {
            try
            {
                if (_revBytes.Length != 13)
                    throw new Exception(string.Format("Expected 13 bytes from the com port, but did receive {0} bytes", _revBytes.Length));

                if (_revBytes[0] != 0x81 || _revBytes[1] != 0x6D || _revBytes[2] != 0x6F || _revBytes[3] != 0x73 || _revBytes[4] != 0x63 || _revBytes[5] != 0x6F || _revBytes[6] != 0x6E || _revBytes[7] != 0x69)
                    throw new Exception("Received correct number of bytes, but the content does not fit!");

                StatusByteCalculation statusByte = new StatusByteCalculation(_revBytes[10]);
                _AmpPreset = statusByte.GetFlagPreset();
                _AmpFirmwareVersion = _revBytes[8];
                // Example: bytes 8 and 9 of 2 and 15 give 2 + 15/1000 = 2.015, logged with three
                // decimals as 2.015.
                _AmpFirmwareVersion += _revBytes[9] / 1000d;

                // Only the lowest bit of the preset value is used, so the displayed preset number
                // is always 1 or 2.
                string presetNumber = (((int)_AmpPreset & 1) + 1).ToString();
                Program.Log.InfoFormat("Amplifier on port {0} reported firmware version {1} and preset number {2}", _comPort.PortName, _AmpFirmwareVersion.ToString("0.000"), presetNumber);
                SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpPresetSelection"), presetNumber), Delegates.statusBarIndex.Preset);
                SendPresetChangeUpdate(_AmpPreset);
                _identificationWaitHandle.Set();
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        /// <summary>
        /// Frame: 0x67, PortNumber as component, Status, then either two zero bytes (read flag set,
        /// 7 bytes) or the value (6 bytes), followed by 0x0D and the check byte. The read flag in
        /// Status thus decides both the frame length and which reply HandleReceivedData4GainLevel
        /// accepts. The connection check throws before the lock is taken.
        /// </summary>
        public bool SendGainLevel(byte value, byte PortNumber, byte Status)
        {
            Program.LogComm.Info("Trying to send gain level change...");
            bool bRes = false;

            if (!_isInitialized)
                throw new ExceptionDeviceNotFound();

            lock (_senderCriticalSection)
            {
                // Keeps at least 20 ms between the previous frame or reply and this one.
                WaitForNextCall();

                byte[] sendBuffer = null;
                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    sendBuffer = new byte[7];
                }
                else
                {
                    sendBuffer = new byte[6];
                    sendBuffer[3] = value;
                }
                sendBuffer[0] = 0x67;
                sendBuffer[1] = PortNumber;
                sendBuffer[2] = Status;
                sendBuffer[sendBuffer.Length - 2] = 0x0D;
                sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
                DumpBytes2Log(sendBuffer);

                Program.LogComm.Debug("Trying to send the gain level...");
                bRes = SendData(CallID.Level, sendBuffer, _gainlevelWaitHandle, true);
                Program.LogComm.DebugFormat("Sending gain level returned {0}.", bRes.ToString());
            }
            return bRes;
        }

        /// <summary>
        /// A reply with the read flag must be 7 bytes, and its value at offset 3 is stored for the
        /// preset encoded in the status byte. Without the flag the reply is 6 bytes with an error
        /// code at offset 3. The handle is set only for a read value or a zero error code, so a
        /// non-zero code makes SendGainLevel time out and return false.
        /// </summary>
        private void HandleReceivedData4GainLevel()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                // CheckifValid already requires at least three bytes (first byte, 0x0D, check
                // byte), so this guard holds for every reply dispatched here.
                if (_revBytes.Length > 2)
                    statusByte.SetStatusByte(_revBytes[2]);
                _AmpPreset = statusByte.GetFlagPreset();

                int expectedLength = 0;
                int componentNumber = _revBytes[1];
                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", (int)_revBytes[1]);
                    expectedLength = 7;
                }
                else
                    expectedLength = 6;

                if (_revBytes.Length != expectedLength)
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedLength, _revBytes.Length));

                if (_revBytes[0] != 0xE7)
                    throw new Exception(string.Format("Received wrong command. Expected 0xE7 and got {0}", _revBytes[0].ToString("X2")));

                if (statusByte.IsFlagReadData())
                {
                    int gainLevel = _revBytes[3];
                    Program.LogComm.InfoFormat("Received gain level value {0} for component {1}", gainLevel.ToString(), componentNumber.ToString());
                    Program._dataSettingsOverview[statusByte.GetPresetNumber()].gainLevel.SetValue(gainLevel, componentNumber);
                    _gainlevelWaitHandle.Set();
                }
                else
                {
                    // Bit value 2 of the status byte picks the mode shown in the log: status 0x06
                    // gives 0x06 & 2 = 2, "summing", and 0x05 gives 0, "normal".
                    int mode = _revBytes[2] & 2;
                    int errorCode = _revBytes[3];
                    if (errorCode != 0)
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the gain level. Error={0}, component ID={1}, preset={2}, mode={3}", errorCode.ToString(), _revBytes[1].ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component  number ={0}, preset number={1} and mode={2}", _revBytes[1].ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                        _gainlevelWaitHandle.Set();
                    }
                }

                // Done after both paths, including a reported error, so the status bar follows the
                // preset in every accepted reply.
                SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpPresetSelection"), (statusByte.GetPresetNumber() + 1).ToString()), Delegates.statusBarIndex.Preset);
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        /// <summary>
        /// Five-byte frame: 0x70, the value, Status at offset 2 (Length − 3), 0x0D and the check
        /// byte. It has no component byte and its length is the same with or without the read flag,
        /// while the reply is 7 bytes with the flag and 6 without.
        /// </summary>
        public bool SendPhaseShift(byte value, byte Status)
        {
            Program.LogComm.Info("Trying to send phase shift...");
            bool bRes = false;

            if (!_isInitialized)
                throw new ExceptionDeviceNotFound();

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] sendBuffer = new byte[5];
                sendBuffer[0] = 0x70;
                sendBuffer[1] = value;
                sendBuffer[sendBuffer.Length - 3] = Status;
                sendBuffer[sendBuffer.Length - 2] = 0x0D;
                sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
                DumpBytes2Log(sendBuffer);

                Program.LogComm.Debug("Trying to send the phase shift...");
                bRes = SendData(CallID.PhaseShift, sendBuffer, _phaseShiftWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the phase shift returned {0}.", bRes.ToString());
            }
            return bRes;
        }

        /// <summary>
        /// Applies the same length and error-code rules as the gain handler, but with first byte
        /// 0xF0. A read reply stores offset 3 as the preset's single phase shift, with no component
        /// number.
        /// </summary>
        private void HandleReceivedData4PhaseShift()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 2)
                    statusByte.SetStatusByte(_revBytes[2]);
                _AmpPreset = statusByte.GetFlagPreset();

                int expectedLength = 0;
                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", (int)_revBytes[1]);
                    expectedLength = 7;
                }
                else
                    expectedLength = 6;

                if (_revBytes.Length != expectedLength)
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedLength, _revBytes.Length));

                if (_revBytes[0] != 0xF0)
                    throw new Exception(string.Format("Received wrong command. Expected 0xF0 and got {0}", _revBytes[0].ToString("X2")));

                if (statusByte.IsFlagReadData())
                {
                    int phaseShift = _revBytes[3];
                    Program.LogComm.InfoFormat("Received phase shift value {0}", phaseShift.ToString());
                    Program._dataSettingsOverview[statusByte.GetPresetNumber()].phaseShift.PhaseShift = phaseShift;
                    _phaseShiftWaitHandle.Set();
                }
                else
                {
                    int mode = _revBytes[2] & 2;
                    int errorCode = _revBytes[3];
                    if (errorCode != 0)
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the phase shift. Error={0}, preset={1}, mode={2}", errorCode.ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component preset number={0} and mode={1}", (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                        _phaseShiftWaitHandle.Set();
                    }
                }

                SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpPresetSelection"), (statusByte.GetPresetNumber() + 1).ToString()), Delegates.statusBarIndex.Preset);
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        /// <summary>
        /// Five bytes: 0x50, a zero byte, Status, 0x0D and the check byte. The preset to switch to
        /// is carried only in Status, and the reply must be a 6-byte 0xD0 frame with an error code
        /// at offset 3.
        /// </summary>
        public bool SendPresetChange(byte Status)
        {
            Program.LogComm.Info("Trying to send preset change...");
            bool bRes = false;

            if (!_isInitialized)
                throw new ExceptionDeviceNotFound();

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] sendBuffer = new byte[5];
                sendBuffer[0] = 0x50;
                sendBuffer[1] = 0x00;
                sendBuffer[sendBuffer.Length - 3] = Status;
                sendBuffer[sendBuffer.Length - 2] = 0x0D;
                sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
                DumpBytes2Log(sendBuffer);

                Program.LogComm.Debug("Trying to send the preset change...");
                bRes = SendData(CallID.PresetChange, sendBuffer, _presetChangeWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the preset change request returned {0}.", bRes.ToString());
            }
            return bRes;
        }

        /// <summary>
        /// Length is checked before the status byte is read, so _AmpPreset changes only for
        /// six-byte replies. A non-zero error code leaves the handle unset, and SendPresetChange
        /// then times out and returns false.
        /// </summary>
        private void HandleReceivedData4PresetChange()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length != 6)
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", 6, _revBytes.Length));

                statusByte.SetStatusByte(_revBytes[2]);
                _AmpPreset = statusByte.GetFlagPreset();

                if (_revBytes[0] != 0xD0)
                    throw new Exception(string.Format("Received wrong command. Expected 0xD0 and got {0}", _revBytes[0].ToString("X2")));

                int mode = _revBytes[2] & 2;
                int errorCode = _revBytes[3];
                if (errorCode != 0)
                    Program.LogComm.ErrorFormat("Amplifier reported an error while sending the phase shift. Error={0}, preset={1}, mode={2}", errorCode.ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                else
                {
                    Program.LogComm.DebugFormat("Amplifier commited last call and sent component preset number={0} and mode={1}", (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                    _presetChangeWaitHandle.Set();
                }

                SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpPresetSelection"), (statusByte.GetPresetNumber() + 1).ToString()), Delegates.statusBarIndex.Preset);
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        public PresetDefinition GetPreset()
        {
            // PresetDefinition.Undefined until a reply with a status byte has been handled.
            return _AmpPreset;
        }

        /// <summary>
        /// Simple method to just check if we were started using the /DISABLEDSPSEARCH command line argument
        /// or the user chose to work offline.
        /// </summary>
        /// <returns></returns>
        public bool IsComPortSearchDisabled()
        {
            // Reads the static flag, so every instance gives the same answer.
            return disableDSPsearch;
        }
        public static void RequestDisableComPortSearch()
        {
            disableDSPsearch = true;
        }

        /// <summary>
        /// Returns in the current port in an array of strings.
        /// </summary>
        /// <param name="comports">Out paramter to store our result in.</param>
        /// <returns>
        /// True if we were able to find some comports.
        /// </returns>
        public static bool GetComPorts(ref string[] comports)
        {
            Program.LogComm.Info("Trying to get all com-ports...");
            try
            {
                // Returns true whenever listing does not throw, even for an empty array, in which
                // case IdentifyOurPort tries no port.
                comports = SerialPortEx.GetPortNames();
                return true;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Program.LogComm.Fatal(ex);
            }
            catch (Exception ex)
            {
                Program.LogComm.Fatal(ex);
            }
            return false;
        }

        /// <summary>
        /// Initializes my port object with the given port.
        /// </summary>
        /// <param name="portName">Name of the port we should open, e.g. COM2</param>
        private bool InitializePort(string portName)
        {
            Program.LogComm.InfoFormat("Initializing com port {0}", portName);
            bool isOpen = false;

            // The port object is created once and reused for every port tried; only its name and
            // settings change.
            if (this._comPort == null)
                this._comPort = new SerialPortEx();

            lock (_comPort)
            {
                //First try to close a eventually open port.
                try
                {
                    Program.LogComm.Debug("Check if port is still open...");
                    if (this._comPort.IsOpen)
                    {
                        Program.LogComm.Debug("Trying to close it...");
                        try
                        {
                            //By calling this here we get rid of the warning message from the .NET framework. This is a workaround somehow!!!
                            GC.ReRegisterForFinalize(_comPort.BaseStream);
                            _comPort.Close();
                        }
                        catch (Exception unknownEx)
                        {
                            Program.LogComm.Error("Unknown exception occurred while closing the port!");
                            Program.LogComm.Error(unknownEx);
                        }
                        Program.LogComm.Debug("Closed!");
                    }
                }
                catch (Exception ex)
                {
                    Program.LogComm.ErrorFormat("Failed to close port {0}", portName);
                    Program.LogComm.Fatal(ex);
                }

                //Now open the port gain
                _comPortName = portName;
                // Eight data bits, no parity and one stop bit at _baudRate. The 200 ms write
                // timeout lets Write throw TimeoutException, which SendData and SendIdentification
                // catch without clearing _isInitialized.
                this._comPort.PortName = portName;
                this._comPort.BaudRate = this._baudRate;
                this._comPort.Parity = Parity.None;
                this._comPort.StopBits = StopBits.One;
                this._comPort.WriteTimeout = 200;
                this._comPort.ReadTimeout = 200;
                this._comPort.DataBits = 8;

                // Removing before adding keeps exactly one subscription, although InitializePort
                // runs again for every port tried during each search; removing a handler that is
                // not attached does nothing.
                this._comPort.DataReceived -= new SerialDataReceivedEventHandler(comPort_DataReceived);
                this._comPort.DataReceived += new SerialDataReceivedEventHandler(comPort_DataReceived);

                Program.LogComm.InfoFormat("Port config: Name={0}, Baudrate={1}, Parity={2}, StopBits={3}", this._comPort.PortName, this._comPort.BaudRate.ToString(), this._comPort.Parity.ToString(), this._comPort.StopBits.ToString());

                try
                {
                    Program.LogComm.Debug("Trying to open it...");
                    this._comPort.Open();
                    // Paired with the ReRegisterForFinalize call before Close, so keep both when
                    // changing how the port is opened or closed.
                    GC.SuppressFinalize(_comPort.BaseStream);

                    Program.LogComm.Debug("Opened!");
                    isOpen = true;
                }
                catch (Exception ex)
                {
                    Program.LogComm.ErrorFormat("Failed to open port {0}", portName);
                    Program.LogComm.Fatal(ex);
                }
            }
            // False when Open threw; IdentifyOurPort then moves on to the next port.
            return isOpen;
        }

        /// <summary>
        /// Callback function, to receive the serial port content.
        /// </summary>
        public void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Offset where this event's bytes are stored: 0 for a new reply, otherwise the count
            // already gathered.
            int i = 0;

            try
            {
                // Runs on the serial port's event thread. Holding the port lock makes appending
                // and dispatch exclusive with the setup and write in SendData and
                // SendIdentification, and the handlers below also run inside this lock.
                lock (_comPort)
                {
                    int BytesToRead = _comPort.BytesToRead;

                    // An event with nothing buffered returns early, without updating
                    // _lastCallTime.
                    if (BytesToRead == 0)
                        return;

                    Program.LogComm.InfoFormat("Data received event got fired on port {0}, we received {1} bytes", _comPort.PortName, BytesToRead);

                    if (_revBytes == null)
                    {
                        _revBytes = new byte[BytesToRead];
                    }
                    else
                    {
                        // Example: 4 bytes gathered and 3 new gives a 7-byte array, with the old
                        // bytes copied to 0..3 and the new read stored at 4..6.
                        i = _revBytes.Length;
                        //Copy for possible last call ?!
                        byte[] tmpArray = (byte[])_revBytes.Clone();
                        _revBytes = new byte[i + BytesToRead];
                        for (int iter = 0; iter < i; iter++)
                        {
                            _revBytes[iter] = tmpArray[iter];
                        }
                    }

                    if (_comPort.IsOpen)
                    {
                        int bytesRead = _comPort.Read(_revBytes, i, BytesToRead);
                        Program.LogComm.DebugFormat("Received {0} from the port", bytesRead.ToString());
                        DumpBytes2Log(_revBytes);
                    }
                    else
                    {
                        Program.LogComm.ErrorFormat("Our com port {0} looks closed somehow. This should not happen!!", _comPort.PortName);
                        return;
                    }

                    // An incomplete or mismatched reply stays in _revBytes, and the next event
                    // appends to it and checks again.
                    if (CheckifValid())
                    {
                        Program.LogComm.InfoFormat("Received answer on port {0} seems to be a valid one: {1}", _comPort.PortName, DumpBytes2String(_revBytes));

                        // The handler is chosen by the request last sent, not by the reply's
                        // content.
                        switch (_lastCall)
                        {
                            case CallID.IdentifyDSP:
                                HandleReceivedData4Identification();
                                break;
                            case CallID.Delay:
                                HandleReceivedData4TimeDelay();
                                break;
                            case CallID.Level:
                                HandleReceivedData4GainLevel();
                                break;
                            case CallID.Filter:
                                HandleReceivedData4Filter();
                                break;
                            case CallID.PhaseShift:
                                HandleReceivedData4PhaseShift();
                                break;
                            case CallID.DataRequestGUID:
                                HandleReceivedGUID();
                                break;
                            case CallID.PresetChange:
                                HandleReceivedData4PresetChange();
                                break;
                            default:
                                break;
                        }


                        // Cleared after any valid frame, even one its handler rejected; with
                        // _lastCall at None, later stray bytes fail CheckifValid until the next
                        // request clears them.
                        this._revBytes = null;
                        this._lastCall = CallID.None;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogComm.ErrorFormat("Error while receiving data from port {0}", this._comPortName);
                Program.LogComm.Error(ex);
            }
            // Also reached after a caught exception, so a failed receive still counts as activity
            // for WaitForNextCall and the keepalive.
            this._lastCallTime = DateTime.Now;
        }

        public double GetFirmwareVersion()
        {
            return _AmpFirmwareVersion;
        }

        /// <summary>
        /// Common send path for every command except identification. With a handle it waits up to
        /// 500 ms for the reply handler to signal it, and with null it sleeps 100 ms and reports
        /// success. A timeout only logs. Any other exception clears _isInitialized, beeps and
        /// reports the disconnect, but only when causesStatusChange is true.
        /// </summary>
        private bool SendData(CallID lastCall, byte[] sendBuffer, EventWaitHandle handleToWaitFor, bool causesStatusChange)
        {
            bool bRes = false;
            bool bPortAccessed = false;
            try
            {
                Monitor.Enter(this._comPort);
                // Stored before the write so that a reply arriving at once is matched to this
                // request; buffers and _revBytes are cleared under the same lock so leftover bytes
                // cannot join the new reply.
                this._lastCall = lastCall;
                this._comPort.DiscardOutBuffer();
                this._comPort.DiscardInBuffer();
                this._revBytes = null;
                // A reply that came after an earlier request timed out must not count for this one.
                if (handleToWaitFor != null)
                    handleToWaitFor.Reset();
                this._comPort.Write(sendBuffer, 0, sendBuffer.Length);
                // Must be released before waiting, because the handler that signals the handle
                // runs in comPort_DataReceived under this same lock.
                Monitor.Exit(this._comPort);
                bPortAccessed = true;

                Program.LogComm.Debug("Request sent, now wait for the response...");

                if (handleToWaitFor == null)
                {
                    //wait a bit so the system then reply
                    Thread.Sleep(100);
                    bRes = true;
                }
                else
                {
                    if (handleToWaitFor.WaitOne(500))
                        bRes = true;
                }
            }
            catch (TimeoutException)
            {
                Program.LogComm.DebugFormat("Timeout occured while sending on port {0}", this._comPort.PortName);
            }
            catch (Exception ex)
            {
                if (causesStatusChange)
                {
                    _isInitialized = false;
                    PlayBeep(true);
                    SendStatusUpdate(Properties.Resources.statusAmpDisconnected, Delegates.statusBarIndex.IconLeft);
                    Program.LogComm.Error("Exception occured while sending data. Port gets back to uninitialzed!");
                }
                Program.LogComm.Info(ex);
            }
            finally
            {
                if (!bPortAccessed)
                    Monitor.Exit(this._comPort);
            }
            this._lastCallTime = DateTime.Now;
            return bRes;
        }

        private void WaitForNextCall()
        {
            // Remaining part of a 20 ms gap after _lastCallTime. Example: last activity 5 ms ago
            // gives 15 and a 15 ms sleep; 25 ms ago gives −5 and no sleep.
            double dMM2Sleep = _lastCallTime.AddMilliseconds(20).Subtract(DateTime.Now).TotalMilliseconds;
            if (dMM2Sleep > 0)
                Thread.Sleep((int)dMM2Sleep);
        }

        /// <summary>
        /// Accepts _revBytes when its first byte is the reply byte for _lastCall and some 0x0D at
        /// index 1 or later is followed by the check byte SimpleCheck computes over the bytes up to
        /// and including that 0x0D. A payload 0x0D whose next byte does not match is skipped, and a
        /// 0x0D in the last position means more data is awaited.
        /// </summary>
        private bool CheckifValid()
        {
            bool bRes = false;
            byte expectedFirstByte = 0;

            switch (this._lastCall)
            {
                case CallID.None:
                    return false;
                case CallID.IdentifyDSP:
                    expectedFirstByte = 0x81;
                    break;
                case CallID.Delay:
                    expectedFirstByte = 0xE4;
                    break;
                case CallID.Filter:
                    expectedFirstByte = 0xE2;
                    break;
                case CallID.EQ:
                    return false;
                case CallID.Level:
                    expectedFirstByte = 0xE7;
                    break;
                case CallID.PhaseShift:
                    expectedFirstByte = 0xF0;
                    break;
                case CallID.DataRequestGUID:
                    expectedFirstByte = 0xE5;
                    break;
                case CallID.PresetChange:
                    expectedFirstByte = 0xD0;
                    break;
                default:
                    return false;
            }
            if (this._revBytes[0] != expectedFirstByte)
                return false;

            // Starts at 1 because index 0 is the first byte already checked.
            for (int i = 1; i < this._revBytes.Length; i++)
            {
                if (this._revBytes[i] == 0x0D)
                {
                    if (this._revBytes.Length > i + 1)
                    {
                        Program.LogComm.Debug("Received data looks ok, finally check the crc...");

                        //check the crc
                        byte bCheck = ByteEncoder.SimpleCheck(this._revBytes, i + 1);
                        if (this._revBytes[i + 1] == bCheck)
                        {
                            Program.LogComm.Debug("Check is ok, we received a valid answer ;-)");
                            bRes = true;
                            break;
                        }
                        else
                            Program.LogComm.InfoFormat("Check sum is invalid! We expected {0}, but received {1}", bCheck, _revBytes[i + 1]);
                    }
                }
            }

            return bRes;
        }

        public static bool IsInitialized()
        {
            return _isInitialized;
        }

        /// <summary>
        /// Simple method to dump bytes to the debug log. 
        /// </summary>
        /// <param name="content2log">The data we should dump to the log.</param>
        private void DumpBytes2Log(byte[] content2log)
        {
            StringBuilder sb = new StringBuilder();

            // Two hex digits per byte with no separators: 0x0D followed by 0xE7 gives "0DE7".
            foreach (byte b in content2log)
                sb.Append(b.ToString("X2"));

            Program.LogComm.DebugFormat("Dumped bytes: {0}", sb.ToString());
        }

        /// <summary>
        /// Same format as DumpBytes2Log, but the text is returned for callers to put into their own
        /// log lines.
        /// </summary>
        public static string DumpBytes2String(byte[] content2log)
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte b in content2log)
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        /// <summary>
        /// One-line description of a status byte's preset, raw-data flag and read-data flag, used
        /// in the filter logs.
        /// </summary>
        public static string DumpStatusByte2String(byte statusByte)
        {
            StringBuilder sb = new StringBuilder();

            StatusByteCalculation statusByteCalculation = new StatusByteCalculation(statusByte);
            sb.Append("Preset=");
            sb.Append(statusByteCalculation.GetFlagPreset().ToString());
            sb.Append("; RawDataFlag=");
            sb.Append(statusByteCalculation.IsFlagRawData().ToString());
            sb.Append("; ReadDataFlag=");
            sb.Append(statusByteCalculation.IsFlagReadData().ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Helper method to report the state change and let the main gui handle this (e.g. menu items, status bar,...)
        /// </summary>
        private void SendStatusUpdate(string message, Delegates.statusBarIndex index)
        {
            // Runs on the calling thread, which for reply handlers is the serial port's event
            // thread; nothing is sent when no handler is attached.
            if (_OnStatusChanged != null)
                _OnStatusChanged(message, index);
        }

        private void PlayBeep(bool disconnected)
        {
            // true selects the AmpDisconnect sound resource and false AmpConnect; true is passed
            // on connection loss, false on a new connection.
            UnmanagedMemoryStream ums= Properties.Resources.ResourceManager.GetStream(disconnected ? "AmpDisconnect" : "AmpConnect") as UnmanagedMemoryStream;
            System.Media.SoundPlayer simpleSound = new System.Media.SoundPlayer(ums);
            simpleSound.Load();

            simpleSound.Play();
            ums.Close();
        }

        private void SendPresetChangeUpdate(PresetDefinition currentPreset)
        {
            // Nothing is raised when no handler is attached.
            if (_OnPresetChanged != null)
                _OnPresetChanged(currentPreset);
        }

        /// <summary>
        /// Always a 7-byte frame: 0x64, PortNumber, Status, two delay bytes, 0x0D and the check
        /// byte; with the read flag the delay bytes are zero. value is read only without the read
        /// flag and must then hold at least two bytes; value[0] goes to offset 3, which read
        /// replies treat as the high byte.
        /// </summary>
        public bool SendTimeDelay(byte[] value, byte PortNumber, byte Status)
        {
            Program.LogComm.Info("Trying to send time delay...");
            bool bRes = false;

            if (!_isInitialized)
                throw new ExceptionDeviceNotFound();

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] sendBuffer = null;
                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    sendBuffer = new byte[7];
                    sendBuffer[3] = 0x00;
                    sendBuffer[4] = 0x00;
                }
                else
                {
                    sendBuffer = new byte[7];
                    sendBuffer[3] = value[0];
                    sendBuffer[4] = value[1];
                }
                sendBuffer[0] = 0x64;
                sendBuffer[1] = PortNumber;
                sendBuffer[2] = Status;
                sendBuffer[sendBuffer.Length - 2] = 0x0D;
                sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
                DumpBytes2Log(sendBuffer);

                Program.LogComm.Debug("Trying to send the time delay...");
                bRes = SendData(CallID.Delay, sendBuffer, _TimeDelayWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the time delay returned {0}.", bRes.ToString());
            }
            return bRes;
        }

        /// <summary>
        /// Same length and error-code rules as the gain handler, with first byte 0xE4; read replies
        /// carry a 16-bit delay at offsets 3 and 4.
        /// </summary>
        private void HandleReceivedData4TimeDelay()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 2)
                    statusByte.SetStatusByte(_revBytes[2]);
                _AmpPreset = statusByte.GetFlagPreset();

                int expectedLength = 0;
                int componentNumber = _revBytes[1];
                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", (int)_revBytes[1]);
                    expectedLength = 7;
                }
                else
                    expectedLength = 6;

                if (_revBytes.Length != expectedLength)
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedLength, _revBytes.Length));

                if (_revBytes[0] != 0xE4)
                    throw new Exception(string.Format("Received wrong command. Expected 0xE4 and got {0}", _revBytes[0].ToString("X2")));

                if (statusByte.IsFlagReadData())
                {
                    // Big-endian: offsets 3 and 4 of 0x01 and 0x2C give 256 + 44 = 300.
                    int timeDelay = _revBytes[3] << 8;
                    timeDelay += _revBytes[4];
                    Program.LogComm.InfoFormat("Received value {0} for component {1}", timeDelay.ToString(), componentNumber.ToString());
                    Program._dataSettingsOverview[statusByte.GetPresetNumber()].timeDelay.SetValue(timeDelay, componentNumber);
                    _TimeDelayWaitHandle.Set();
                }
                else
                {
                    int errorCode = _revBytes[3];
                    int mode = _revBytes[2] & 2;
                    if (errorCode != 0)
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the time delay. Error={0}, component ID={1}, preset={2}, mode={3}", errorCode.ToString(), componentNumber.ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component  number ={0}, preset number={1} and mode={2}", componentNumber.ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                        _TimeDelayWaitHandle.Set();
                    }
                }

                SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpPresetSelection"), (statusByte.GetPresetNumber() + 1).ToString()), Delegates.statusBarIndex.Preset);
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        /// <summary>
        /// Read requests are 5 bytes: 0x62, PortNumber, Status, 0x0D and the check byte. Writes put
        /// all of value at offset 3, giving value.Length + 5 bytes. value is formatted into the log
        /// before anything else, so it is used on both paths. A read reply must be 14 bytes: three
        /// header bytes, nine raw filter bytes, 0x0D and the check byte.
        /// </summary>
        public bool SendFilter(byte[] value, byte PortNumber, byte Status)
        {
            Program.LogComm.Info("Trying to send filter...");
            int componentNumber = PortNumber;
            Program.LogComm.DebugFormat("Filter details:\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", componentNumber.ToString(), DumpStatusByte2String(Status), DumpBytes2String(value));
            bool bRes = false;

            if (!_isInitialized)
                throw new ExceptionDeviceNotFound();

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] sendBuffer = null;
                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    sendBuffer = new byte[5];
                }
                else
                {
                    sendBuffer = new byte[value.Length + 5];
                    for (int index = 0; index < value.Length; index++)
                        sendBuffer[3 + index] = value[index];
                }
                sendBuffer[0] = 0x62;
                sendBuffer[1] = PortNumber;
                sendBuffer[2] = Status;
                sendBuffer[sendBuffer.Length - 2] = 0x0D;
                sendBuffer[sendBuffer.Length - 1] = ByteEncoder.SimpleCheck(sendBuffer, sendBuffer.Length - 1);
                DumpBytes2Log(sendBuffer);

                Program.LogComm.Debug("Trying to send the filter...");
                bRes = SendData(CallID.Filter, sendBuffer, _filterWaitHandle, true);
                Program.LogComm.DebugFormat("Sending filter returned {0}.", bRes.ToString());
            }
            return bRes;
        }

        /// <summary>
        /// Write acknowledgements are 6 bytes and read replies 14; for a read, the component number
        /// in byte 1 decides where in the preset's settings the converted filter is stored.
        /// </summary>
        private void HandleReceivedData4Filter()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 2)
                    statusByte.SetStatusByte(_revBytes[2]);
                _AmpPreset = statusByte.GetFlagPreset();

                int expectedLength = 0;
                int componentNumber = _revBytes[1];
                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", (int)_revBytes[1]);
                    expectedLength = 14;
                }
                else
                    expectedLength = 6;

                if (_revBytes.Length != expectedLength)
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedLength.ToString(), _revBytes.Length));

                if (_revBytes[0] != 0xE2)
                    throw new Exception(string.Format("Received wrong command. Expected 0xE2 and got {0}", _revBytes[0].ToString("X2")));

                if (statusByte.IsFlagReadData())
                {
                    // The raw filter bytes are offsets 3 to 11, between the status byte and the
                    // 0x0D at 12.
                    byte[] rawData = new byte[9];
                    Array.Copy(_revBytes, 3, rawData, 0, 9);
                    DataSingleBiQuad filterData = new DataSingleBiQuad();
                    Program.LogComm.DebugFormat("Received data after read request! Details below\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", componentNumber.ToString(), DumpStatusByte2String(_revBytes[2]), DumpBytes2String(rawData));

                    // Components 9..164 are converted from raw bytes. For any other
                    // number a warning is logged and a default DataSingleBiQuad is used for the
                    // assignments below.
                    if (componentNumber < 9 || componentNumber > 164)
                    {
                        Program.Log.WarnFormat("Unsupported component number {0} received!", componentNumber.ToString());
                    }
                    else
                    {
                        Program.LogComm.InfoFormat("Converting received raw data for component {0} to our data struct", componentNumber.ToString());
                        BiQuadCalculator calculator = new BiQuadCalculator(Program.LogBiQ);
                        filterData = calculator.CalculateBiquadsFromRealValues(rawData);
                        filterData._componentIndex = componentNumber;
                    }

                    // For peaking expert filters the stored Q is 1000 times the calculated value
                    // (SendExpertFilters sends it divided by 1000); input filters 141..150 keep it.
                    if (filterData.filterType == DataSingleBiQuad.FilterType.PeakingEQ && (componentNumber < 141 || componentNumber > 150))
                        filterData.dQ *= 1000d;

                    // Two components share each crossover slot: (componentNumber − 9) / 2 maps 9
                    // and 10 to 0, up to 15 and 16 to 3, so the later reply of a pair replaces the
                    // earlier one.
                    if (componentNumber >= 9 && componentNumber <= 16)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Crossover setting", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].crossOvers.crossoverList[(componentNumber - 9) / 2] = filterData;
                    }
                    // Graphic EQ bands come in blocks of 30, each offset to band index 0..29:
                    // 17..46 front left, 48..77 front right, 79..108 rear left, 110..139 rear
                    // right. The single numbers 47, 78, 109 and 140 between them go to expert
                    // filter slots 0, 2, 4 and 6.
                    if (componentNumber >= 17 && componentNumber < 47)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => EQ front left", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].GraphicEQs.FrontRearSelection[0].LeftRightChannels[0].EQList[componentNumber - 17].ConvertData(filterData);
                    }
                    if (componentNumber == 47)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Expert filter front left #1", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].ExpertFilters.FilterList[0] = filterData;
                    }
                    if (componentNumber >= 48 && componentNumber < 78)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => EQ front right", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].GraphicEQs.FrontRearSelection[0].LeftRightChannels[1].EQList[componentNumber - 48].ConvertData(filterData);
                    }
                    if (componentNumber == 78)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Expert filter front right #1", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].ExpertFilters.FilterList[2] = filterData;
                    }
                    if (componentNumber >= 79 && componentNumber < 109)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => EQ rear left", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].GraphicEQs.FrontRearSelection[1].LeftRightChannels[0].EQList[componentNumber - 79].ConvertData(filterData);
                    }
                    if (componentNumber == 109)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Expert filter rear left #1", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].ExpertFilters.FilterList[4] = filterData;
                    }
                    if (componentNumber >= 110 && componentNumber < 140)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => EQ rear right", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].GraphicEQs.FrontRearSelection[1].LeftRightChannels[1].EQList[componentNumber - 110].ConvertData(filterData);
                    }
                    if (componentNumber == 140)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Expert filter rear right #1", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].ExpertFilters.FilterList[6] = filterData;
                    }
                    if (componentNumber >= 151 && componentNumber <= 154)
                    {
                        // Second expert filters fill the odd slots: 151 gives 1 + 0×2 = 1, 152
                        // gives 3, 153 gives 5 and 154 gives 7.
                        int filterIndex = 1 + (componentNumber - 151) * 2;
                        Program.LogComm.DebugFormat("Received data for component {0} => Expert filter #2", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].ExpertFilters.FilterList[filterIndex] = filterData;
                    }
                    // 141..150 map to input EQ settings 0..9. A number in 155..164 is converted
                    // but matches none of the ranges, so it is stored nowhere while the handle is
                    // still set.
                    if (componentNumber >= 141 && componentNumber < 151)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Input filter", componentNumber.ToString());
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].inputAdjusting._eqSettings[componentNumber - 141].ConvertData(filterData);
                    }
                    // Set for every read reply that reaches here, including unsupported component
                    // numbers that kept the default filter data.
                    _filterWaitHandle.Set();
                }
                else
                {
                    // Write acknowledgement: offset 3 is the error code, and only a zero code
                    // releases SendFilter before its 500 ms timeout.
                    int mode = _revBytes[2] & 2;
                    int errorCode = _revBytes[3];
                    if (errorCode != 0)
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the filter. Error={0}, component ID={1}, preset={2}, mode={3}", errorCode.ToString(), _revBytes[1].ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component  number={0}, preset number={1} and mode={2}", _revBytes[1].ToString(), (statusByte.GetPresetNumber() + 1).ToString(), mode == 2 ? "summing" : "normal");
                        _filterWaitHandle.Set();
                    }
                }

                SendStatusUpdate(string.Format(Properties.Resources.ResourceManager.GetString("statusAmpPresetSelection"), (statusByte.GetPresetNumber() + 1).ToString()), Delegates.statusBarIndex.Preset);
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception ex)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, ex.Message);
            }
        }

        #endregion Public methods
    }
}
