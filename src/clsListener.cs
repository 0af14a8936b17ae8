using System;

namespace VirtualHaunt
{
    /// <summary>
    /// Listens to the bytes written to one monitored com port and decodes them by the row's type
    /// into frmMain.rawData[comRow][address].
    /// </summary>
    public class clsListener
    {
        private frmMain _frm;
        private int _comRow;
        private string _type;
        private hhdspmcLib.Monitoring _monitor;
        /// <summary>
        /// MiniSSC frames are 255, address, value. This is the place in the frame of the next
        /// byte (0 waits for 255), so a frame may be split across chunks.
        /// </summary>
        private int _framePos = 0;
        private int _address;

        public clsListener(frmMain frm, int comRow, string type, hhdspmcLib.Monitoring monitor)
        {
            _frm = frm;
            _comRow = comRow;
            _type = type;
            _monitor = monitor;
            _monitor.OnWrite += monitor_OnWrite;
        }

        private void monitor_OnWrite(DateTime time, Array data)
        {
            // Another type decodes nothing.
            if (_type != "MiniSSC") return;

            foreach (byte b in data)
            {
                // A 255 always starts a new frame, also in the middle of one.
                if (b == 255) _framePos = 1;
                else if (_framePos == 1) { _address = b; _framePos = 2; }
                else if (_framePos == 2) { _frm.rawData[_comRow][_address] = b; _framePos = 0; }
            }
        }

        public void Close()
        {
            _monitor.OnWrite -= monitor_OnWrite;
            if (_monitor.Connected) _monitor.Disconnect();
        }
    }
}
