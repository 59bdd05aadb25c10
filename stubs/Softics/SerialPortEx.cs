// Stand-in for Softics.Core.SerialPortEx, the outside serial port class that SerialCom opens to
// talk to the amplifier. Mono's own SerialPort cannot open a pseudo-terminal (it fails setting
// DTR), so this class does the port's I/O itself on the device file through libc (Linux), puts
// the line in raw mode and raises DataReceived from a reader thread of its own when bytes arrive.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Softics.Core
{
    public class SerialPortEx
    {
        /// <summary>
        /// One opened device: its file descriptor and the bytes read and not yet taken. The reader
        /// thread owns the descriptor and closes it once Closing is set.
        /// </summary>
        private class Line
        {
            public int Fd;
            public volatile bool Closing;
            public readonly Queue<byte> Received = new Queue<byte>();
        }

        private Line _line;

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName { get; set; }
        public int BaudRate { get; set; } = 9600;
        public Parity Parity { get; set; } = Parity.None;
        public StopBits StopBits { get; set; } = StopBits.One;
        public int DataBits { get; set; } = 8;
        public int ReadTimeout { get; set; } = SerialPort.InfiniteTimeout;
        public int WriteTimeout { get; set; } = SerialPort.InfiniteTimeout;

        public bool IsOpen { get { return _line != null; } }

        /// <summary>
        /// SerialCom only hands it to GC.ReRegisterForFinalize and GC.SuppressFinalize.
        /// </summary>
        public Stream BaseStream
        {
            get
            {
                if (!IsOpen)
                    throw new InvalidOperationException("The port is closed.");
                return Stream.Null;
            }
        }

        public int BytesToRead
        {
            get
            {
                Line line = Opened();
                lock (line.Received)
                    return line.Received.Count;
            }
        }

        /// <summary>
        /// The serial devices that Mono's SerialPort lists (/dev/ttyS*, /dev/ttyUSB*, /dev/ttyACM*).
        /// </summary>
        public static string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The port is already open.");
            int fd = open(PortName, O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (fd < 0)
                throw new IOException(string.Format("Cannot open {0} (errno {1})", PortName, Marshal.GetLastWin32Error()));

            // Raw 8N1 (or as set) at BaudRate, receiver on, modem lines ignored. c_cflag is the
            // third 32-bit field of Linux's struct termios.
            byte[] tio = new byte[256];
            if (tcgetattr(fd, tio) != 0)
            {
                int errno = Marshal.GetLastWin32Error();
                close(fd);
                throw new IOException(string.Format("{0} is not a serial device (errno {1})", PortName, errno));
            }
            cfmakeraw(tio);
            uint cflag = BitConverter.ToUInt32(tio, 8) & ~(CSIZE | CSTOPB | PARENB | PARODD);
            cflag |= CREAD | CLOCAL | (uint)((DataBits - 5) << 4);
            if (StopBits == StopBits.Two)
                cflag |= CSTOPB;
            if (Parity == Parity.Even || Parity == Parity.Odd)
                cflag |= PARENB | (Parity == Parity.Odd ? PARODD : 0);
            Array.Copy(BitConverter.GetBytes(cflag), 0, tio, 8, 4);
            cfsetspeed(tio, (uint)BaudRate);
            tcsetattr(fd, 0, tio);

            Line line = new Line { Fd = fd };
            _line = line;
            Thread reader = new Thread(() => ReadLoop(line));
            reader.IsBackground = true;
            reader.Name = "SerialPortEx " + PortName;
            reader.Start();
        }

        public void Close()
        {
            if (_line != null)
                _line.Closing = true;
            _line = null;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            Line line = Opened();
            lock (line.Received)
            {
                while (line.Received.Count == 0)
                    if (!Monitor.Wait(line.Received, ReadTimeout))
                        throw new TimeoutException("The read timed out.");
                int read = 0;
                while (read < count && line.Received.Count > 0)
                    buffer[offset + read++] = line.Received.Dequeue();
                return read;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            Line line = Opened();
            byte[] rest = new byte[count];
            Array.Copy(buffer, offset, rest, 0, count);
            while (rest.Length > 0)
            {
                int written = (int)write(line.Fd, rest, (IntPtr)rest.Length);
                if (written < 0)
                {
                    int errno = Marshal.GetLastWin32Error();
                    if (errno != EAGAIN && errno != EINTR)
                        throw new IOException(string.Format("Writing to {0} failed (errno {1})", PortName, errno));
                    PollFd pfd = new PollFd { fd = line.Fd, events = POLLOUT };
                    if (poll(ref pfd, (UIntPtr)1, WriteTimeout) == 0)
                        throw new TimeoutException("The write timed out.");
                    continue;
                }
                byte[] left = new byte[rest.Length - written];
                Array.Copy(rest, written, left, 0, left.Length);
                rest = left;
            }
        }

        public void DiscardInBuffer()
        {
            Line line = Opened();
            tcflush(line.Fd, TCIFLUSH);
            lock (line.Received)
                line.Received.Clear();
        }

        public void DiscardOutBuffer()
        {
            tcflush(Opened().Fd, TCOFLUSH);
        }

        private Line Opened()
        {
            Line line = _line;
            if (line == null)
                throw new InvalidOperationException("The port is closed.");
            return line;
        }

        /// <summary>
        /// Waits for bytes, queues them and raises DataReceived, until the port is closed or the
        /// device goes away (a pty whose other end has closed reports a hang-up).
        /// </summary>
        private void ReadLoop(Line line)
        {
            SerialDataReceivedEventArgs args = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            byte[] buffer = new byte[4096];
            while (!line.Closing)
            {
                PollFd pfd = new PollFd { fd = line.Fd, events = POLLIN };
                if (poll(ref pfd, (UIntPtr)1, 50) <= 0)
                    continue;
                int count = (int)read(line.Fd, buffer, (IntPtr)buffer.Length);
                if (count <= 0)
                {
                    if (count < 0 && Marshal.GetLastWin32Error() == EAGAIN)
                        continue;
                    break;
                }
                lock (line.Received)
                {
                    for (int i = 0; i < count; i++)
                        line.Received.Enqueue(buffer[i]);
                    Monitor.PulseAll(line.Received);
                }
                SerialDataReceivedEventHandler handler = DataReceived;
                if (handler != null && !line.Closing)
                    handler(this, args);
            }
            // A device that went away stays "open" for the caller, whose writes now fail.
            while (!line.Closing)
                Thread.Sleep(50);
            close(line.Fd);
        }

        #region libc

        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        private const uint CSIZE = 0x30, CSTOPB = 0x40, CREAD = 0x80, PARENB = 0x100, PARODD = 0x200, CLOCAL = 0x800;
        private const int TCIFLUSH = 0, TCOFLUSH = 1, EINTR = 4, EAGAIN = 11;
        private const short POLLIN = 1, POLLOUT = 4;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(ref PollFd fds, UIntPtr nfds, int timeout);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] private static extern int cfsetspeed(byte[] termios, uint speed);
        [DllImport("libc")] private static extern int tcflush(int fd, int queue);

        #endregion libc
    }
}
