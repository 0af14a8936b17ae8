// Stand-in for the serial port monitoring component (its interop library hhdspmcLib), written for
// VirtualHaunt from its calls. There is no serial driver here: a device name is the path of a file,
// FIFO or pseudo-terminal that carries the bytes the show software writes to the port, and a
// connected monitor raises OnWrite with each chunk appended to it until Disconnect.
// The stand-in has no licensing of its own: InstallLicenseInMemory takes the licence data and
// checks nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace hhdspmcLib
{
    public interface _ISerialMonitorEvents
    {
        void OnChange();
    }

    public interface SerialMonitor
    {
        Devices Devices { get; }
        Monitoring CreateMonitor();
        void InstallLicenseInMemory(object license);
    }

    public class SerialMonitorClass : SerialMonitor, IConnectionPointContainer
    {
        readonly Devices _devices = new Devices();
        readonly EventsConnectionPoint _events;

        public SerialMonitorClass() { _events = new EventsConnectionPoint(this); }

        public Devices Devices { get { return _devices; } }

        public Monitoring CreateMonitor() { return new Monitoring(); }

        public void InstallLicenseInMemory(object license) { }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_ISerialMonitorEvents).GUID) throw new ArgumentException("No connection point for " + riid);
            ppCP = _events;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }

        /// <summary>Keeps the advised _ISerialMonitorEvents sinks.</summary>
        class EventsConnectionPoint : IConnectionPoint
        {
            readonly IConnectionPointContainer _container;
            readonly Dictionary<int, _ISerialMonitorEvents> _sinks = new Dictionary<int, _ISerialMonitorEvents>();
            int _lastCookie;

            public EventsConnectionPoint(IConnectionPointContainer container) { _container = container; }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = ++_lastCookie;
                _sinks[pdwCookie] = (_ISerialMonitorEvents)pUnkSink;
            }

            public void Unadvise(int dwCookie) { _sinks.Remove(dwCookie); }

            public void GetConnectionInterface(out Guid pIID) { pIID = typeof(_ISerialMonitorEvents).GUID; }

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = _container; }

            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
        }
    }

    public class Devices
    {
        /// <summary>The device at that path; a name that is no device throws.</summary>
        public Device this[object name]
        {
            get
            {
                string path = Convert.ToString(name);
                if (!File.Exists(path)) throw new ArgumentException("No such serial device: " + path);
                return new Device(path);
            }
        }
    }

    public class Device
    {
        internal Device(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public delegate void _IMonitoringEvents_OnWriteEventHandler(DateTime time, Array data);

    public class Monitoring
    {
        const int O_RDONLY = 0, O_NONBLOCK = 0x800, SEEK_END = 2;
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern long lseek(int fd, long offset, int whence);
        [DllImport("libc")] static extern int close(int fd);

        volatile bool _connected;
        Thread _reader;

        /// <summary>Raised on the monitor's own thread with each chunk written to the port.</summary>
        public event _IMonitoringEvents_OnWriteEventHandler OnWrite;

        public bool Connected { get { return _connected; } }

        /// <summary>Watches what is written to the device from now on. Reads never block, so
        /// Disconnect also ends the watch of a FIFO or terminal that nobody writes to.</summary>
        public void Connect(Device device)
        {
            int fd = open(device.Name, O_RDONLY | O_NONBLOCK);
            if (fd < 0) throw new IOException("Unable to open " + device.Name + " (errno " + Marshal.GetLastWin32Error() + ")");
            lseek(fd, 0, SEEK_END);
            _connected = true;
            _reader = new Thread(() => ReadLoop(fd)) { IsBackground = true, Name = "Monitoring " + device.Name };
            _reader.Start();
        }

        void ReadLoop(int fd)
        {
            var buffer = new byte[4096];
            while (_connected)
            {
                long count = read(fd, buffer, (IntPtr)buffer.Length).ToInt64();
                if (count > 0)
                {
                    var chunk = new byte[count];
                    Array.Copy(buffer, chunk, count);
                    var handler = OnWrite;
                    if (handler != null) handler(DateTime.Now, chunk);
                }
                else Thread.Sleep(10);
            }
            close(fd);
        }

        public void Disconnect()
        {
            _connected = false;
            if (_reader != null && _reader != Thread.CurrentThread) _reader.Join();
            _reader = null;
        }
    }
}
