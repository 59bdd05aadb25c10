// Stands in for the amplifier at the other end of SerialCom's serial line (this machine has none).
// It reads the program's frames on stdin and writes the amplifier's replies on stdout; socat links
// it to a serial device (../start-amp.sh). It keeps the current preset and every value written,
// per settings set and component, answers read requests from what it holds and writes with error
// code 0, ignores a frame whose check byte is wrong, and logs each frame on stderr. Given a file
// name, it loads its state from that file at start and saves it there after every change.
// Presets are the status byte's two low bits: P0/P1 the normal presets 1/2, P2/P3 summing 1/2.
// As in the program, presets that differ only in higher bits share one settings set, preset & 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Softics.Core.Encoding;

namespace AmpStandIn
{
    internal static class Program
    {
        private const byte End = 0x0D;
        private const byte FirmwareMajor = 1, FirmwareMinor = 20;
        private const int ReadFlag = 0x10, RawFlag = 0x20;

        private static int _preset;
        private static readonly SortedDictionary<string, byte[]> _values = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
        private static string _stateFile;

        private static void Main(string[] args)
        {
            _stateFile = args.Length > 0 ? args[0] : null;
            if (_stateFile != null && File.Exists(_stateFile))
                Load();
            Log("Amplifier stand-in ready: preset P{0}, {1} values held{2}", _preset, _values.Count, _stateFile == null ? "" : ", state file " + _stateFile);

            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            List<byte> pending = new List<byte>();
            DateTime lastByte = DateTime.MinValue;
            byte[] buffer = new byte[1024];
            int count;
            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                // The bytes of a frame follow each other closely: what stayed incomplete for 100 ms
                // is dropped.
                if (pending.Count > 0 && (DateTime.Now - lastByte).TotalMilliseconds > 100)
                {
                    Log("dropped incomplete {0}", Hex(pending));
                    pending.Clear();
                }
                lastByte = DateTime.Now;
                pending.AddRange(buffer.Take(count));

                int length;
                while (pending.Count >= 3 && (length = FrameLength(pending)) <= pending.Count)
                {
                    if (length == 0)
                    {
                        Log("dropped unknown byte {0:X2}", pending[0]);
                        pending.RemoveAt(0);
                        continue;
                    }
                    byte[] frame = pending.GetRange(0, length).ToArray();
                    pending.RemoveRange(0, length);
                    byte[] reply = Answer(frame);
                    if (reply != null)
                    {
                        output.Write(reply, 0, reply.Length);
                        output.Flush();
                    }
                }
            }
            Log("Input closed, stand-in ends.");
        }

        /// <summary>
        /// The length of the frame that starts the buffer, from its command and status byte; 0 for
        /// an unknown command. A filter write carries nine raw bytes (raw flag) or five 4-byte
        /// coefficients.
        /// </summary>
        private static int FrameLength(List<byte> frame)
        {
            bool read = (frame[2] & ReadFlag) != 0, raw = (frame[2] & RawFlag) != 0;
            switch (frame[0])
            {
                case 0x80: return 10;
                case 0x50: return 5;
                case 0x70: return 5;
                case 0x64: return 7;
                case 0x67: return read ? 7 : 6;
                case 0x62: return read ? 5 : raw ? 14 : 25;
                default: return 0;
            }
        }

        private static byte[] Answer(byte[] frame)
        {
            int n = frame.Length;
            byte check = ByteEncoder.SimpleCheck(frame, n - 1);
            if (frame[n - 2] != End || frame[n - 1] != check)
            {
                Log("<- {0}: check byte wrong (expected {1:X2}), ignored", Hex(frame), check);
                return null;
            }
            Log("<- {0}", Hex(frame));

            byte status = frame[2], component = frame[1];
            int preset = status & 3;
            bool read = (status & ReadFlag) != 0;
            switch (frame[0])
            {
                case 0x80:
                    Log("   identification: firmware {0}.{1:000}, preset P{2}", FirmwareMajor, FirmwareMinor, _preset);
                    return Reply(0x81, frame[1], frame[2], frame[3], frame[4], frame[5], frame[6], frame[7], FirmwareMajor, FirmwareMinor, (byte)_preset);
                case 0x50:
                    _preset = preset;
                    Log("   preset changed to P{0}", _preset);
                    Save();
                    return Reply(0xD0, component, status, 0);
                case 0x64:
                    if (read)
                    {
                        byte[] delay = Get(preset, "delay", component, 2);
                        return Reply(0xE4, component, status, delay[0], delay[1]);
                    }
                    Set(preset, "delay", component, frame, 3, 2);
                    return Reply(0xE4, component, status, 0);
                case 0x67:
                    if (read)
                        return Reply(0xE7, component, status, Get(preset, "level", component, 1)[0], 0);
                    Set(preset, "level", component, frame, 3, 1);
                    return Reply(0xE7, component, status, 0);
                case 0x70:
                    // The phase frame has no component: byte 1 is the value.
                    if (read)
                        return Reply(0xF0, component, status, Get(preset, "phase", 0, 1)[0], 0);
                    Set(preset, "phase", 0, frame, 1, 1);
                    return Reply(0xF0, component, status, 0);
                case 0x62:
                    if (read)
                        return Reply(new byte[] { 0xE2, component, status }.Concat(Get(preset, "filter", component, 9)).ToArray());
                    if ((status & RawFlag) != 0)
                        Set(preset, "filter", component, frame, 3, 9);
                    else
                        Set(preset, "biquad", component, frame, 3, n - 5);
                    return Reply(0xE2, component, status, 0);
            }
            return null;
        }

        /// <summary>
        /// A reply: the given bytes, 0x0D and the check byte.
        /// </summary>
        private static byte[] Reply(params byte[] body)
        {
            byte[] reply = new byte[body.Length + 2];
            body.CopyTo(reply, 0);
            reply[reply.Length - 2] = End;
            reply[reply.Length - 1] = ByteEncoder.SimpleCheck(reply, reply.Length - 1);
            Log("-> {0}", Hex(reply));
            return reply;
        }

        private static string Key(int preset, string kind, int component)
        {
            return string.Format("P{0} {1} {2:000}", preset & 1, kind, component);
        }

        /// <summary>
        /// What is held; zeros where nothing was written yet.
        /// </summary>
        private static byte[] Get(int preset, string kind, int component, int length)
        {
            byte[] value;
            if (!_values.TryGetValue(Key(preset, kind, component), out value))
                value = new byte[length];
            Log("   read  {0} = {1}", Key(preset, kind, component), Hex(value));
            return value;
        }

        private static void Set(int preset, string kind, int component, byte[] frame, int offset, int length)
        {
            byte[] value = new byte[length];
            Array.Copy(frame, offset, value, 0, length);
            _values[Key(preset, kind, component)] = value;
            Log("   write {0} = {1}", Key(preset, kind, component), Hex(value));
            Save();
        }

        /// <summary>
        /// The state file: "preset N", then one line per value, "P<preset & 1> <kind> <component> <hex>".
        /// </summary>
        private static void Save()
        {
            if (_stateFile == null)
                return;
            List<string> lines = new List<string> { "preset " + _preset };
            foreach (KeyValuePair<string, byte[]> entry in _values)
                lines.Add(entry.Key + " " + Hex(entry.Value).Replace(" ", ""));
            File.WriteAllLines(_stateFile, lines);
        }

        private static void Load()
        {
            foreach (string line in File.ReadAllLines(_stateFile))
            {
                string[] parts = line.Split(' ');
                if (parts[0] == "preset")
                    _preset = int.Parse(parts[1]);
                else if (parts.Length == 4)
                    _values[string.Join(" ", parts, 0, 3)] = Enumerable.Range(0, parts[3].Length / 2).Select(i => Convert.ToByte(parts[3].Substring(2 * i, 2), 16)).ToArray();
            }
        }

        private static string Hex(IEnumerable<byte> bytes)
        {
            return string.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        private static void Log(string format, params object[] args)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + string.Format(format, args));
        }
    }
}
