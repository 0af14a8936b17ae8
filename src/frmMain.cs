/*
 * Holds the rest of the main form's state: the COM serial monitor, the listener list, the two
 * helper forms, the Direct3D present parameters, the keyboard and the skybox resources. It also
 * declares the form as the sink for the serial monitor's events.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using hhdspmcLib;
using SlimDX;
using SlimDX.Direct3D9;
	
namespace VirtualHaunt
{
	/// <summary>
	/// Interop Forms
	/// </summary>
	public partial class frmMain : Form, _ISerialMonitorEvents
	{
        #region Instance Variables
        public SerialMonitor serialMonitor;
        System.Collections.ArrayList Listeners;
        private frmSettings _frmSettings;
        private frmPositioning _frmPositioning;
        PresentParameters _presentParams;
        private SlimDX.DirectInput.Keyboard dInputDevice;
        Mesh _skyboxmesh = null;
        Material[] _skyboxmaterials = null;
        Texture[] _skyboxtextures = null;
        #endregion
    }
}
