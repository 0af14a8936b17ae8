/*
 * Runs the main window: startup, the Direct3D scene, mapping serial input onto skeleton poses,
 * camera and skull movement, and saving positions. Main shows a registration dialog, builds the
 * form, calls Init and then runs the message loop. The constructor sets up the COM serial monitor
 * and the mapping tables, and Init creates the device, the keyboard, six skeletons and the skybox
 * before it enables drawing. Frames are drawn from OnPaint, which renders and then invalidates the
 * form again, so drawing runs as a repeating loop. That loop runs only while stopRender is false.
 * Resizing, dialogs and closing set stopRender to pause it, and each path that clears it calls
 * Invalidate to restart it. Each frame, updateSkeletons turns raw values in rawData into skeleton
 * angles through the skeletonListener, skeletonAddress and skeletonData tables, which are built
 * from the settings grids.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using SlimDX;
using SlimDX.Direct3D9;
using Color = System.Drawing.Color;

namespace VirtualHaunt
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// "scene" makes timerPressed move the camera through moveScene; any other value makes it
        /// move the skull chosen in the positioning form through moveSkull.
        /// </summary>
        public string state = "scene";
        clsFunctions _functions = new clsFunctions();
        /// <summary>
        /// Starts true so OnPaint draws nothing before Init has created the device and filled every
        /// skeleton slot. Init clears it as its last step.
        /// </summary>
        bool stopRender = true;
        //private device graphics
        private Device d3dDevice = null;
        //private stopwatch timer
        private Stopwatch stopwatch = new Stopwatch();

        //private global scene coords
        public Vector3 vEye = new Vector3(0.0f, 0.0f, -4.0f);
        /// <summary>
        /// Viewing direction. UpdateViewMatrix normalises it every frame, so only its direction
        /// matters: (0, 0, 0.5) becomes (0, 0, 1).
        /// </summary>
        public Vector3 vLook = new Vector3(0.0f, 0.0f, 0.5f);
        public Vector3 vUp = new Vector3(0.0f, 1.0f, 0.0f);
        /// <summary>
        /// Rebuilt every frame in UpdateViewMatrix from vUp and vLook, so moveScene uses the right
        /// axis of the previous frame.
        /// </summary>
        public Vector3 vRight = new Vector3(1.0f, 0.0f, 0.0f);

        //hardware stuff
        private const float rev = 6.2831855f;

        //global values
        public string action;
        /// <summary>
        /// Three rows of 256 values. The row is a listener index taken from skeletonListener, and
        /// the column is an address taken from skeletonAddress. The constructor replaces this
        /// initial array.
        /// </summary>
        public int[][] rawData = new int[3][];
        /// <summary>
        /// Six slots indexed by skeleton ID, 0 to 5. They stay null until Init fills them.
        /// </summary>
        public unitSkeleton[] skeletons;
        /// <summary>
        /// Laid out as [skeleton 0-5][feature 0-11][positive, negative, rest, reverse sign]. Filled
        /// by setTranslationData and read each frame by updateSkeletons.
        /// </summary>
        private float[][][] skeletonData = new float[6][][];
        /// <summary>
        /// For each skeleton and feature, the index of the row in the COM port grid that supplies
        /// the value, or -1 when none is mapped.
        /// </summary>
        private int[][] skeletonListener = new int[6][];
        /// <summary>
        /// For each skeleton and feature, the column of rawData to read, or -1 when none is mapped.
        /// A feature is driven only when both this and the listener are set.
        /// </summary>
        private int[][] skeletonAddress = new int[6][];

        //patch for some watches
        [DllImport("Kernel32.dll", EntryPoint = "Sleep")]
        private static extern bool Sleep(uint duration);

        /// <summary>
        /// Times one OnPaint call so the frame can be padded out to at least 10 ms.
        /// </summary>
        Stopwatch stpWatch = new Stopwatch();
        /// <summary>
        /// These counters are static and so shared by all instances. CalculateFrameRate uses them
        /// to count frames in one-second windows.
        /// </summary>
        static int lastTick;
        static int lastFrameRate;
        static int frameRate;
        /// <summary>
        /// Background mode copied from the settings form. 1 clears to black, 2 clears to blue-grey,
        /// and any other value clears to green. Only mode 0 also draws the skybox.
        /// </summary>
        int intBG = 0;
        /// <summary>
        /// Weight given to the previous value when smoothing in updateSkeletons. 0 means no
        /// smoothing. It comes from the settings trackbar.
        /// </summary>
        int intSmoothing = 0;

        #region Constructor
        /// <summary>
        /// Sets up everything that needs no Direct3D device: the window bounds, the COM serial
        /// monitor and its licence, the mapping tables, the two helper forms and the COM event
        /// subscription. If the monitor cannot be created, the form disposes itself so that Main
        /// skips it.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            Application.EnableVisualStyles();

            // A saved Minimized state is restored as Normal so the window does not start hidden.
            // Any other state is restored as saved.
            Size = VirtualHaunt.Properties.Settings.Default.MySize;
            if (VirtualHaunt.Properties.Settings.Default.MyState == System.Windows.Forms.FormWindowState.Minimized) WindowState = System.Windows.Forms.FormWindowState.Normal;
            else WindowState = VirtualHaunt.Properties.Settings.Default.MyState;

            // Applies the same 500x400 lower limit as the designer's MinimumSize, and saves the
            // corrected size straight away.
            if (this.Size.Height < 400 || this.Size.Width < 500) { Size = new System.Drawing.Size(500, 400); SaveFormSize(); }

            try
            {
                //------- Create new Serial Monitor Instance ---------
                serialMonitor = new hhdspmcLib.SerialMonitorClass();
            }
            catch (Exception ex)
            {
                // Yes starts the bundled redistributable installer from the startup folder and
                // then tells the user to restart. No rethrows, and the exception reaches the error
                // handler in Main.
                DialogResult rslt = MessageBox.Show("Oops. It appears that the 'Serial Monitoring' component of VirtualHaunt did not install properly. Would you like to install it now? \n\nNOTE: Please make sure you have atleast one Serial Port available or a 'USB to Serial Port adapter' connected now. This is required for the installation.\n\nPlease contact support@vendor.example if you are still having trouble and reference the error statement below. \nError: " + ex.Message, "Serial Monitor Error ", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (rslt == DialogResult.Yes)
                {
                    // Process.Start only launches the installer and does not wait for it, so the
                    // message that follows appears at once.
                    System.Diagnostics.Process.Start(Application.StartupPath + @"\spmc_redist.exe");
                    MessageBox.Show("Component Installation is complete, please restart VirtualHaunt.", "Complete");
                }
                else throw ex;

                // Disposing here is what makes Main's IsDisposed check skip Show, Init and
                // Application.Run. The return skips the rest of the setup, which needs
                // serialMonitor.
                base.Dispose();
                return;
            }

            // The embedded licence resource is read with one Read call into a fixed 32768-byte
            // buffer, and the whole buffer is passed to the monitor.
            System.IO.Stream stream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.lic.vhb");
            Byte[] buffer = new Byte[32768];
            stream.Read(buffer, 0, buffer.Length);
            serialMonitor.InstallLicenseInMemory(buffer);

            // Holds one clsListener for each COM grid row whose port connected. It is rebuilt by
            // resetListeners.
            Listeners = new System.Collections.ArrayList();

            // Three rawData rows of 256 entries, so listener indices 0-2 and addresses 0-255 can
            // be read without going out of range.
            rawData = new int[][] { new int[256], new int[256], new int[256] };
            skeletonData = new float[][][]{ 
                new float[][] { new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4] }, 
                new float[][] { new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4] },
                new float[][] { new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4] },
                new float[][] { new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4] },
                new float[][] { new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4] },
                new float[][] { new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4], new float[4] }
            };
            // Both tables start at 0 here. setTranslationData fills them with -1 before any frame
            // reads them.
            skeletonListener = new int[][] { new int[12], new int[12], new int[12], new int[12], new int[12], new int[12] };
            skeletonAddress = new int[][] { new int[12], new int[12], new int[12], new int[12], new int[12], new int[12] };
            // The slots are filled only in Init. updateSkeletons, Render, save and restore read
            // every slot, so none of them may run before Init.
            skeletons = new unitSkeleton[6];

            // Both helper forms get a reference to this form. The grids of the settings form drive
            // applySettings, resetListeners and setTranslationData.
            _frmSettings = new frmSettings(this);
            _frmPositioning = new frmPositioning(this);

            //------- Create new ConnectionPoint for Events ---------

            var cpc = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)this.serialMonitor;
            // Looks up the connection point for the monitor's event interface and registers this
            // form as its sink. Events raised by the COM object then arrive at the
            // _ISerialMonitorEvents members below.
            Guid iid = typeof(hhdspmcLib._ISerialMonitorEvents).GUID;

            System.Runtime.InteropServices.ComTypes.IConnectionPoint cnPoint;
            int cookie;
            cpc.FindConnectionPoint(ref iid, out cnPoint);
            cnPoint.Advise(this, out cookie);
        }
        /// <summary>
        /// The monitor's change event is received and ignored.
        /// </summary>
        void hhdspmcLib._ISerialMonitorEvents.OnChange()
        {
            return;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Startup only continues if the registration dialog returns Yes. Any other result ends
            // the program before the main form is created.
            try
            {
                using (frmReg frg = new frmReg())
                {
                    if (frg.ShowDialog() != DialogResult.Yes) return;
                }

                using (frmMain frmmn = new frmMain())
                {
                    // False when the constructor disposed the form after the serial monitor
                    // failed.
                    if (!frmmn.IsDisposed)
                    {
                        // The form is shown before Init, so the loading dialog and the device are
                        // created while the main window is already on screen.
                        frmmn.Show();
                        frmmn.Init();
                        // Application.Run is skipped if the form was disposed during Init.
                        if (!frmmn.IsDisposed) Application.Run(frmmn);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes startup or the message loop ends up here. The user
                // may send its message, stack trace, source, target site and assembly version
                // through clsFunctions.SendEmail. If sending fails, the user is asked to check the
                // connection.
                clsFunctions _func = new clsFunctions();
                if (MessageBox.Show("Sorry for the inconvenience. VirtualHaunt has encountered a Critical Error and needs to close.\n\nDo you want to send an error report to RennoRen? This information will be sent anonymously, no personal information will be transmitted.", "Critical Error", MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.Yes)
                {
                    try
                    {
                        _func.SendEmail("support@vendor.example", "VirtualHaunt Error Report", "Message: " + ex.Message + "\n\nTrace: " + ex.StackTrace + "\n\nSource: " + ex.Source + "\n\nTargetSite: " + ex.TargetSite + "\n\nVersion: " + Assembly.GetExecutingAssembly().GetName().Version);
                        MessageBox.Show("The error report has been sent, please re-start VirtualHaunt.", "Report Status");
                    }
                    catch
                    {
                        MessageBox.Show("Unable to send the error report, please make sure you are connected to the internet. Please re-start VirtualHaunt.", "Report Status");
                    }
                }
                else MessageBox.Show("NO report has been sent. Please re-start VirtualHaunt.", "Report Status");
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// Creates the Direct3D device and the DirectInput keyboard, then builds the scene in a
        /// fixed order: device state, the six skeletons, the skybox, the settings, and then saved
        /// positions. Rendering is enabled last. A failure to get the device caps or to create the
        /// device exits the application.
        /// </summary>
        public void Init()
        {
            dlgLoading dlg = new dlgLoading();
            dlg.Show();
            // Two DoEvents calls let the loading dialog paint before the slow work that follows.
            Application.DoEvents();
            Application.DoEvents();

            Direct3D d = new Direct3D();
            SlimDX.DirectInput.DirectInput dI = new SlimDX.DirectInput.DirectInput();
            CreateFlags ConFlags = new CreateFlags();
            SlimDX.Direct3D9.Capabilities caps;
            // Reads the capabilities of adapter 0 with the hardware device type. If this fails,
            // the user is told and the application exits.
            try { caps = d.GetDeviceCaps(0, DeviceType.Hardware); }
            catch (Exception ex)
            {
                MessageBox.Show("Capability Error: DirectX not supported. Check that you have the latest video card drivers installed. \n\n" + ex.Message, "Unable to render display", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }

            // Hardware vertex processing is used when the card does transform and lighting, and a
            // pure device is added when the card supports it. Otherwise vertices are processed in
            // software.
            if ((caps.DeviceCaps & DeviceCaps.HWTransformAndLight) != 0)
            {
                ConFlags |= CreateFlags.HardwareVertexProcessing;

                if ((caps.DeviceCaps & DeviceCaps.PureDevice) != 0)
                {
                    ConFlags |= CreateFlags.PureDevice;
                }
            }
            else
                ConFlags |= CreateFlags.SoftwareVertexProcessing;

            // The back buffer matches the picture box. Windowed mode with Format.Unknown uses the
            // current display format. A 16-bit depth buffer is created automatically, and
            // Immediate presentation does not wait for vertical sync.
            _presentParams = new PresentParameters();
            _presentParams.BackBufferHeight = picBox3D.Height;
            _presentParams.BackBufferWidth = picBox3D.Width;
            _presentParams.BackBufferFormat = Format.Unknown;
            _presentParams.SwapEffect = SwapEffect.Discard;
            _presentParams.Windowed = true;
            _presentParams.EnableAutoDepthStencil = true;
            _presentParams.AutoDepthStencilFormat = Format.D16;
            _presentParams.PresentationInterval = PresentInterval.Immediate;
            // The device is bound to the picture box's handle, so the scene fills only the area
            // below the menu.
            try { d3dDevice = new Device(d, 0, DeviceType.Hardware, picBox3D.Handle, ConFlags, _presentParams); }
            catch (Exception ex)
            {
                MessageBox.Show("DirectX Device creation error. Check that you have the latest video card drivers installed. \n\n" + ex.Message + "\n\n" + caps.DeviceCaps.ToString(), "Unable to render display", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }

            try
            {
                // The keyboard is opened in background, non-exclusive mode so that Escape can be
                // polled even when the form has no focus. A failure only warns, and timerRefresh
                // checks for null and a failed Acquire before each poll.
                dInputDevice = new SlimDX.DirectInput.Keyboard(dI);
                dInputDevice.SetCooperativeLevel(this, SlimDX.DirectInput.CooperativeLevel.Background | SlimDX.DirectInput.CooperativeLevel.Nonexclusive);
                dInputDevice.Acquire();
            }
            catch (Exception)
            {
                MessageBox.Show("DirectX Keyboard error. Check that you have a keyboard installed.", "Unable to aquire keyboard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The resize handlers are attached only now, because resizeGo resets d3dDevice and
            // would fail before it exists.
            this.ResizeBegin += new EventHandler(resizeStart);
            this.ResizeEnd += new EventHandler(resizeEnd);
            this.Resize += new EventHandler(resizeGo);
            // Sets the projection and lights on the new device.
            OnResetDevice();
            Application.DoEvents();
            // Default layout puts six skeletons on the line z = 2, at x = 0, -2, 2, -4, 4 and -6.
            // restore may replace these positions with saved ones.
            skeletons[0] = new unitSkeleton(d3dDevice, 0, new Vector3(0.0f, 0.0f, 2.0f), new Vector3(0f, 0f, 0f), 1.0f, Color.Green, false, false);
            skeletons[1] = new unitSkeleton(d3dDevice, 1, new Vector3(-2.0f, 0.0f, 2.0f), new Vector3(0f, 0f, 0f), 1.0f, Color.Green, false, false);
            skeletons[2] = new unitSkeleton(d3dDevice, 2, new Vector3(2.0f, 0.0f, 2.0f), new Vector3(0f, 0f, 0f), 1.0f, Color.Green, false, false);
            skeletons[3] = new unitSkeleton(d3dDevice, 3, new Vector3(-4.0f, 0.0f, 2.0f), new Vector3(0f, 0f, 0f), 1.0f, Color.Green, false, false);
            skeletons[4] = new unitSkeleton(d3dDevice, 4, new Vector3(4.0f, 0.0f, 2.0f), new Vector3(0f, 0f, 0f), 1.0f, Color.Green, false, false);
            skeletons[5] = new unitSkeleton(d3dDevice, 5, new Vector3(-6.0f, 0.0f, 2.0f), new Vector3(0f, 0f, 0f), 1.0f, Color.Green, false, false);
            // The skybox needs the device, so it loads after the device has been created.
            LoadSkyBoxMesh();

            // applySettings sets each skeleton's enabled flag, colour and body and builds the
            // mapping tables. restore then overwrites positions and static angles with the values
            // saved in the registry.
            applySettings();
            restore();

            // The Direct3D object was needed only for the caps query and for creating the device.
            if (d != null) d.Dispose();

            // Clearing stopRender and calling Invalidate starts the paint-driven render loop.
            // timerRefresh starts polling for Escape every 250 ms.
            stopRender = false;
            timerRefresh.Start();
            this.Invalidate();
            dlg.Hide();
        }
        #endregion

        #region Form and DeviceFunctions
        //save form size
        void SaveFormSize()
        {
            // The window state is saved on its own. When the form is maximised, RestoreBounds
            // supplies the normal-size bounds, so the next start gets a usable size rather than
            // the maximised one.
            VirtualHaunt.Properties.Settings.Default.MyState = WindowState;
            if (WindowState == System.Windows.Forms.FormWindowState.Normal) { VirtualHaunt.Properties.Settings.Default.MySize = Size; VirtualHaunt.Properties.Settings.Default.MyLoc = Location; }
            else { VirtualHaunt.Properties.Settings.Default.MySize = RestoreBounds.Size; VirtualHaunt.Properties.Settings.Default.MyLoc = RestoreBounds.Location; }
            VirtualHaunt.Properties.Settings.Default.Save();
        }

        // Under Mono nearly every key arrives through the render loop's DoEvents, which never
        // offers it to the menu, so a key down is handed to the menu shortcuts from here.
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == 0x100 && ProcessCmdKey(ref m, (Keys)m.WParam.ToInt32() | ModifierKeys)) return true;
            return base.ProcessKeyPreview(ref m);
        }

        //patch for some computers that stop rendering when mouse passes over
        protected override void OnPaint(PaintEventArgs e)
        {
            // One frame. The title shows the frames counted in the last full second, Render draws,
            // and the loop sleeps 1 ms at a time until at least 10 ms have passed since OnPaint
            // began. Invalidate then queues the next paint, which caps the loop at about 100
            // frames per second. A Render exception is logged and handled like a resize, which
            // resets the device.
            stpWatch.Start();
            Text = string.Format("VirtualHaunt : {0}", CalculateFrameRate());
            if (!stopRender)
            {
                try { Render(); }
                catch (Exception ex) { System.Console.WriteLine("Oops... " + ex.Message + ex.StackTrace); resizeGo(null, null); }

                while (stpWatch.ElapsedMilliseconds < 10 && !stopRender) Sleep(1);
                // Invalidate runs only while rendering is enabled. Once stopRender is set the loop
                // ends, and it restarts only when something calls Invalidate after clearing the
                // flag.
                this.Invalidate();
            }
            // Reset so the next paint measures from zero.
            stpWatch.Reset();
        }

        //reset listeners
        private void resetListeners()
        {
            // Closes every listener and rebuilds the list from the COM grid. A row is used only
            // when cEnable is 1 and a port is named. Each row gets its own monitor connected to
            // the device looked up by port name. A listener is added only when the connection
            // succeeds, and it is given row.Index, the same index that setTranslationData stores
            // in skeletonListener. An error on one row shows a warning, and the remaining rows are
            // still tried.
            foreach (clsListener _listener in Listeners) _listener.Close();
            Listeners.Clear();

            foreach (DataGridViewRow row in _frmSettings.dgViewCom.Rows)
            {
                if ((int)row.Cells["cEnable"].Value == 1 && !String.IsNullOrEmpty((string)row.Cells["cComPort"].Value))
                {
                    try
                    {
                        hhdspmcLib.Monitoring _monitor = serialMonitor.CreateMonitor();
                        hhdspmcLib.Device _device = serialMonitor.Devices[row.Cells["cComPort"].Value];
                        _monitor.Connect(_device);
                        if (_monitor.Connected) Listeners.Add(new clsListener(this, row.Index, (string)row.Cells["cType"].Value, _monitor));
                    }
                    catch (Exception) { MessageBox.Show("Unable to connect to " + row.Cells["cComPort"].Value.ToString() + ". Please make sure this Com Port exists.", "Com Port error.", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                }
            }
            // Logs how many connections succeeded, which may be fewer than the number of enabled
            // rows.
            Console.WriteLine("-------------------- " + Listeners.Count + " Listeners active --------------------");
        }

        //set mapping array
        void setTranslationData()
        {
            // Clears all 72 skeleton/feature slots: positive 100000, negative 0, rest 0, reverse
            // sign 1, and listener and address -1. Features that no grid row maps are then skipped
            // by updateSkeletons. Each later row starts from these values.
            for (int s = 0; s < 6; s++)
            {
                for (int v = 0; v < 12; v++)
                {
                    skeletonData[s][v][0] = 100000.0f;
                    skeletonData[s][v][1] = 0.0f;
                    skeletonData[s][v][2] = 0.0f;
                    skeletonData[s][v][3] = 1.0f;
                    skeletonListener[s][v] = -1;
                    skeletonAddress[s][v] = -1;
                }
            }

            // Only VSA rows that are ticked in column 0 and name both a skull and a feature are
            // used.
            foreach (DataGridViewRow row in _frmSettings.dgViewVSA.Rows)
            {
                //skip non-selected and empty
                if ((int)row.Cells[0].Value == 1 && !String.IsNullOrEmpty((string)row.Cells["cSkull"].Value) && !String.IsNullOrEmpty((string)row.Cells["cFeature"].Value))
                {
                    // Skull numbers in the grid start at 1, so "2" gives index 1. A skull of "0"
                    // gives -1, and that row is unticked rather than applied.
                    int intSkeleton = int.Parse((string)row.Cells["cSkull"].Value) - 1;

                    //skipe empty skulls
                    if (intSkeleton != -1)
                    {
                        int intFeature;
                        // Maps the feature name to the slot index that updateSkeletons assigns to
                        // each skeleton member. A name not in the list falls back to slot 0,
                        // Skull_Rotate.
                        switch ((string)row.Cells["cFeature"].Value)
                        {
                            case "Skull_Rotate": intFeature = 0; break;
                            case "Skull_Nod": intFeature = 1; break;
                            case "Skull_Tilt": intFeature = 2; break;
                            case "Skull_Jaw": intFeature = 3; break;
                            case "Eye_LeftRight": intFeature = 4; break;
                            case "Eye_UpDown": intFeature = 5; break;
                            case "R_Arm_Twist": intFeature = 6; break;
                            case "R_Arm_Lift": intFeature = 7; break;
                            case "R_Arm_Elbow": intFeature = 8; break;
                            case "L_Arm_Twist": intFeature = 9; break;
                            case "L_Arm_Lift": intFeature = 10; break;
                            case "L_Arm_Elbow": intFeature = 11; break;
                            default: intFeature = 0; break;
                        }

                        // The positive, negative and rest values are integer cells converted to
                        // float. A row for a skull and feature already set by an earlier row
                        // writes into the same slot.
                        skeletonData[intSkeleton][intFeature][0] = (int)row.Cells["cPosValue"].Value * 1.0f;
                        skeletonData[intSkeleton][intFeature][1] = (int)row.Cells["cNegValue"].Value * 1.0f;
                        skeletonData[intSkeleton][intFeature][2] = (int)row.Cells["cDefault"].Value * 1.0f;
                        // Only a reverse value of 1 changes the sign. Otherwise the 1 set at the
                        // top of the method stays.
                        if ((int)row.Cells["cReverse"].Value == 1) skeletonData[intSkeleton][intFeature][3] = -1.0f;
                        // The address is stored as text in the grid and parsed here. It selects
                        // the rawData column.
                        skeletonAddress[intSkeleton][intFeature] = int.Parse((string)row.Cells["cAddress"].Value);

                        // The listener index is the first COM grid row whose port matches this
                        // row's cComPort2. If no row matches, the listener stays -1 and the
                        // feature is not driven, even when an address is set.
                        foreach (DataGridViewRow row1 in _frmSettings.dgViewCom.Rows)
                        {
                            if ((string)row1.Cells["cComPort"].Value == (string)row.Cells["cComPort2"].Value)
                            {
                                skeletonListener[intSkeleton][intFeature] = row1.Index;
                                break;
                            }
                        }
                    }
                    else row.Cells[0].Value = 0;
                }
            }
        }

        //properly close communications, key events
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Under Mono a close that arrives through the render loop's DoEvents leaves the message
            // loop running after the form is gone. Rendering stops first, and a timer tick closes
            // the form again from the message loop itself.
            if (!stopRender)
            {
                e.Cancel = true;
                stopRender = true;
                // A 1 ms timer closes the form again. By then stopRender is true, so the second
                // FormClosing goes on to the cleanup below. The tick disposes its own timer before
                // it calls Close.
                Timer closeTimer = new Timer();
                closeTimer.Interval = 1;
                closeTimer.Tick += delegate { closeTimer.Dispose(); Close(); };
                closeTimer.Start();
                return;
            }

            //save form size and state
            SaveFormSize();

            //close directInput device
            if (dInputDevice != null)
            {
                // The keyboard is released before it is disposed.
                dInputDevice.Unacquire();
                dInputDevice.Dispose();
            }

            //cancel render
            stopRender = true;

            //close listeners
            foreach (clsListener _listener in Listeners) _listener.Close();
            // Each listener's Close is called and the list is emptied before the form goes away.
            Listeners.Clear();
        }
        #endregion

        #region updating functions
        /// <summary>
        /// Moves every enabled skeleton toward the values from the serial input. For each of the 12
        /// features with both a listener and an address, the raw value becomes a signed fraction of
        /// its range measured from the rest value. It is divided by (positive - rest) above rest
        /// and by (rest - negative) at or below it. The result is multiplied by the reverse sign
        /// and blended with the member's previous value. Results are not clamped, so a raw value
        /// past the positive limit gives more than 1.
        /// </summary>
        private void updateSkeletons()
        {
            // Read once per call, so a settings change takes effect from the next frame.
            int smooth = intSmoothing;

            for (int sk = 0; sk < 6; sk++)
            {
                if (skeletons[sk].enabled == true)
                {
                    //array is [skeleton][feature][data]
                    //values are [positive][negative][default][reverse]

                    if (skeletonListener[sk][0] != -1 && skeletonAddress[sk][0] != -1)
                    {
                        //main yaw
                        float curValue = rawData[skeletonListener[sk][0]][skeletonAddress[sk][0]];
                        float posValue = skeletonData[sk][0][0];
                        float negValue = skeletonData[sk][0][1];
                        float staticValue = skeletonData[sk][0][2];
                        float reverseValue = skeletonData[sk][0][3];
                        float translateValue;
                        // Example: positive 200, negative 0, rest 100. A raw value of 150 gives 50
                        // / 100.01, about 0.49995, and a raw value of 50 gives about -0.49995. The
                        // added 0.01 keeps the divisor above zero when a limit equals the rest
                        // value.
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        // Weighted average: with smooth 3, an old value of 0 and a target of 0.5,
                        // the new value is (0.5 + 0) / 4 = 0.125. Repeated frames approach the
                        // target step by step. With smooth 0, the target is taken directly.
                        skeletons[sk].Yaw = (translateValue + skeletons[sk].Yaw * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][1] != -1 && skeletonAddress[sk][1] != -1)
                    {
                        //main pitch
                        float curValue = rawData[skeletonListener[sk][1]][skeletonAddress[sk][1]];
                        float posValue = skeletonData[sk][1][0];
                        float negValue = skeletonData[sk][1][1];
                        float staticValue = skeletonData[sk][1][2];
                        float reverseValue = skeletonData[sk][1][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].Pitch = (translateValue + skeletons[sk].Pitch * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][2] != -1 && skeletonAddress[sk][2] != -1)
                    {
                        //main roll
                        float curValue = rawData[skeletonListener[sk][2]][skeletonAddress[sk][2]];
                        float posValue = skeletonData[sk][2][0];
                        float negValue = skeletonData[sk][2][1];
                        float staticValue = skeletonData[sk][2][2];
                        float reverseValue = skeletonData[sk][2][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].Roll = (translateValue + skeletons[sk].Roll * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][3] != -1 && skeletonAddress[sk][3] != -1)
                    {
                        //jaw pitch
                        float curValue = rawData[skeletonListener[sk][3]][skeletonAddress[sk][3]];
                        float posValue = skeletonData[sk][3][0];
                        float negValue = skeletonData[sk][3][1];
                        float staticValue = skeletonData[sk][3][2];
                        float reverseValue = skeletonData[sk][3][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].JawPitch = (translateValue + skeletons[sk].JawPitch * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][4] != -1 && skeletonAddress[sk][4] != -1)
                    {
                        //eye yaw
                        float curValue = rawData[skeletonListener[sk][4]][skeletonAddress[sk][4]];
                        float posValue = skeletonData[sk][4][0];
                        float negValue = skeletonData[sk][4][1];
                        float staticValue = skeletonData[sk][4][2];
                        float reverseValue = skeletonData[sk][4][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].eyeYaw = (translateValue + skeletons[sk].eyeYaw * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][5] != -1 && skeletonAddress[sk][5] != -1)
                    {
                        //eye pitch
                        float curValue = rawData[skeletonListener[sk][5]][skeletonAddress[sk][5]];
                        float posValue = skeletonData[sk][5][0];
                        float negValue = skeletonData[sk][5][1];
                        float staticValue = skeletonData[sk][5][2];
                        float reverseValue = skeletonData[sk][5][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].eyePitch = (translateValue + skeletons[sk].eyePitch * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][6] != -1 && skeletonAddress[sk][6] != -1)
                    {
                        //right arm twist
                        float curValue = rawData[skeletonListener[sk][6]][skeletonAddress[sk][6]];
                        float posValue = skeletonData[sk][6][0];
                        float negValue = skeletonData[sk][6][1];
                        float staticValue = skeletonData[sk][6][2];
                        float reverseValue = skeletonData[sk][6][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].armRightTwist = (translateValue + skeletons[sk].armRightTwist * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][7] != -1 && skeletonAddress[sk][7] != -1)
                    {
                        //right arm lift
                        float curValue = rawData[skeletonListener[sk][7]][skeletonAddress[sk][7]];
                        float posValue = skeletonData[sk][7][0];
                        float negValue = skeletonData[sk][7][1];
                        float staticValue = skeletonData[sk][7][2];
                        float reverseValue = skeletonData[sk][7][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].armRightLift = (translateValue + skeletons[sk].armRightLift * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][8] != -1 && skeletonAddress[sk][8] != -1)
                    {
                        //right arm elbow
                        float curValue = rawData[skeletonListener[sk][8]][skeletonAddress[sk][8]];
                        float posValue = skeletonData[sk][8][0];
                        float negValue = skeletonData[sk][8][1];
                        float staticValue = skeletonData[sk][8][2];
                        float reverseValue = skeletonData[sk][8][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].armRightElbow = (translateValue + skeletons[sk].armRightElbow * smooth) / (smooth + 1);
                    }
                    if (skeletonListener[sk][9] != -1 && skeletonAddress[sk][9] != -1)
                    {
                        //left arm twist
                        float curValue = rawData[skeletonListener[sk][9]][skeletonAddress[sk][9]];
                        float posValue = skeletonData[sk][9][0];
                        float negValue = skeletonData[sk][9][1];
                        float staticValue = skeletonData[sk][9][2];
                        float reverseValue = skeletonData[sk][9][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].armLeftTwist = (translateValue + skeletons[sk].armLeftTwist * smooth) / (smooth + 1);
                    }
                    // Slot 10, filled from L_Arm_Lift rows, drives armLeftLift.
                    if (skeletonListener[sk][10] != -1 && skeletonAddress[sk][10] != -1)
                    {
                        float curValue = rawData[skeletonListener[sk][10]][skeletonAddress[sk][10]];
                        float posValue = skeletonData[sk][10][0];
                        float negValue = skeletonData[sk][10][1];
                        float staticValue = skeletonData[sk][10][2];
                        float reverseValue = skeletonData[sk][10][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].armLeftLift = (translateValue + skeletons[sk].armLeftLift * smooth) / (smooth + 1);
                    }
                    // Slot 11, filled from L_Arm_Elbow rows, drives armLeftElbow.
                    if (skeletonListener[sk][11] != -1 && skeletonAddress[sk][11] != -1)
                    {
                        float curValue = rawData[skeletonListener[sk][11]][skeletonAddress[sk][11]];
                        float posValue = skeletonData[sk][11][0];
                        float negValue = skeletonData[sk][11][1];
                        float staticValue = skeletonData[sk][11][2];
                        float reverseValue = skeletonData[sk][11][3];
                        float translateValue;
                        if (curValue > staticValue) translateValue = reverseValue * (curValue - staticValue) / (posValue - staticValue + 0.01f);
                        else translateValue = reverseValue * (curValue - staticValue) / (staticValue - negValue + 0.01f);
                        skeletons[sk].armLeftElbow = (translateValue + skeletons[sk].armLeftElbow * smooth) / (smooth + 1);
                    }
                }
            }
        }
        #endregion

        #region resize events
        /// <summary>
        /// Pauses the render loop for the whole drag, so no frame is drawn while the back buffer is
        /// being resized.
        /// </summary>
        void resizeStart(object sender, EventArgs e)
        {
            stopRender = true;
            Console.WriteLine("Resize Start");
        }
        /// <summary>
        /// Resizes the back buffer to the picture box, resets the device and applies the device
        /// state again through OnResetDevice. Errors are only logged, and rendering restarts either
        /// way. OnPaint also calls this to recover when Render throws.
        /// </summary>
        void resizeGo(object sender, EventArgs e)
        {
            try
            {
                _presentParams.BackBufferHeight = picBox3D.Height;
                _presentParams.BackBufferWidth = picBox3D.Width;
                d3dDevice.Reset(new PresentParameters[] { _presentParams });
                OnResetDevice();
            }
            catch (Exception ex) { Console.WriteLine("Resize Error:" + ex.Message); }
            stopRender = false;
            this.Invalidate();
            Console.WriteLine("Resize GO");
        }
        /// <summary>
        /// Resize events already call resizeGo, which clears stopRender. When the flag is still
        /// false here, the reset has already happened and is skipped.
        /// </summary>
        void resizeEnd(object sender, EventArgs e)
        {
            if (stopRender) resizeGo(null, null);
            else Console.WriteLine("Resize End Skipped");
        }
        #endregion

        #region Graphic Functions
        /// <summary>
        /// Sets the projection matrix, render states and the two lights. It runs after the device
        /// is created and after every Reset, because a Direct3D 9 reset loses this state.
        /// </summary>
        private void OnResetDevice()
        {
            Device dev = d3dDevice;

            // A field of view of 0.7853 radians, about 45 degrees, with near and far planes at 0.1
            // and 100. The aspect ratio follows the picture box: the designer's 684x438 gives
            // about 1.56.
            dev.SetTransform(TransformState.Projection, Matrix.PerspectiveFovLH(0.7853f, (float)picBox3D.Width / picBox3D.Height, 0.1f, 100.0f));

            // Turn on ambient lighting 
            dev.SetRenderState(RenderState.Ambient, Color.White.ToArgb());

            // Turn on lighting
            dev.SetRenderState(RenderState.Lighting, true);

            // Render faces
            dev.SetRenderState<FillMode>(RenderState.FillMode, FillMode.Solid);

            // Render 2-sided faces (cull none)
            dev.SetRenderState<Cull>(RenderState.CullMode, Cull.None);

            // Turn on the directional light 0
            // Two directional lights in roughly opposite directions: one shines into the scene
            // along +Z tilted slightly down, the other back along -Z. Together with culling off,
            // faces are lit from either side.
            var light = new Light
            {
                Type = LightType.Directional,
                Direction = new Vector3(0, -0.05f, 1),
                Diffuse = Color.LightBlue
            };

            // The second light points back along -Z, so surfaces facing the camera are lit as
            // well.
            var light1 = new Light
            {
                Type = LightType.Directional,
                Direction = new Vector3(0, 0, -1),
                Diffuse = Color.LightBlue
            };

            // The lights use slots 0 and 1 and are enabled only after both are set.
            dev.SetLight(0, light);
            dev.SetLight(1, light1);
            dev.EnableLight(0, true);
            dev.EnableLight(1, true);

            // Queues a paint so the new state is drawn.
            this.Invalidate();
        }

        /// <summary>
        /// Applies one camera step for each timer tick. Up and down move the eye 0.2 on Y. Left and
        /// right move it 0.2 along vRight. CCW and CW turn look and up 0.025 radians about world Y
        /// and shift the eye 0.4 sideways. Tilt turns them 0.025 radians about vRight and moves the
        /// eye 0.5 on Y. In and out move it 0.2 along vLook. Any other action changes nothing, but
        /// the clamp and logging still run.
        /// </summary>
        public void moveScene(string Action)
        {
            float movemax = 25.0f;
            Matrix m;
            switch (Action)
            {
                case "btnUp": vEye.Y += 0.2f; break;
                case "btnDown": vEye.Y -= 0.2f; break;
                case "btnLeft": vEye -= vRight * 0.2f; break;
                case "btnRight": vEye += vRight * 0.2f; break;
                case "btnCCW":
                    m = Matrix.RotationAxis(new Vector3(0, 1, 0), 0.025f);
                    vLook = Vector3.TransformCoordinate(vLook, m);
                    vUp = Vector3.TransformCoordinate(vUp, m);
                    vEye -= vRight * 0.4f;
                    break;
                case "btnCW":
                    m = Matrix.RotationAxis(new Vector3(0, 1, 0), -0.025f);
                    vLook = Vector3.TransformCoordinate(vLook, m);
                    vUp = Vector3.TransformCoordinate(vUp, m);
                    vEye += vRight * 0.4f;
                    break;
                case "btnTiltUp":
                    m = Matrix.RotationAxis(vRight, 0.025f);
                    vLook = Vector3.TransformCoordinate(vLook, m);
                    vUp = Vector3.TransformCoordinate(vUp, m);
                    vEye.Y += 0.5f;
                    break;
                case "btnTiltDown":
                    m = Matrix.RotationAxis(vRight, -0.025f);
                    vLook = Vector3.TransformCoordinate(vLook, m);
                    vUp = Vector3.TransformCoordinate(vUp, m);
                    vEye.Y -= 0.5f;
                    break;
                case "btnOut": vEye -= vLook * 0.2f; break;
                case "btnIn": vEye += vLook * 0.2f; break;
            }

            // Each eye coordinate is kept within ±25. For example, 24.9 plus a 0.2 step gives
            // 25.1, which is clamped to 25.
            if (vEye.X > movemax) vEye.X = movemax;
            else if (vEye.X < -movemax) vEye.X = -movemax;

            if (vEye.Y > movemax) vEye.Y = movemax;
            else if (vEye.Y < -movemax) vEye.Y = -movemax;

            if (vEye.Z > movemax) vEye.Z = movemax;
            else if (vEye.Z < -movemax) vEye.Z = -movemax;

            Console.WriteLine("EYE: " + vEye.X + " " + vEye.Y + " " + vEye.Z);
            Console.WriteLine("LOOK: " + vLook.X + " " + vLook.Y + " " + vLook.Z);
        }

        /// <summary>
        /// Moves one skull by one step. sk is the zero-based skeleton index. Position changes by
        /// 0.25 units and the static yaw and pitch by 0.05 radians per tick. Out raises Z, which
        /// moves the skull away from the default camera at z = -4 that looks along +Z. An unknown
        /// action changes nothing.
        /// </summary>
        public void moveSkull(string Action, int sk)
        {
            switch (Action)
            {
                case "btnSkUp": skeletons[sk].positionY += 0.25f; break;
                case "btnSkDown": skeletons[sk].positionY -= 0.25f; break;
                case "btnSkLeft": skeletons[sk].positionX -= 0.25f; break;
                case "btnSkRight": skeletons[sk].positionX += 0.25f; break;
                case "btnSkCCW": skeletons[sk].staticYaw += 0.05f; break;
                case "btnSkCW": skeletons[sk].staticYaw -= 0.05f; break;
                case "btnSkTiltUp": skeletons[sk].staticPitch += 0.05f; break;
                case "btnSkTiltDown": skeletons[sk].staticPitch -= 0.05f; break;
                case "btnSkOut": skeletons[sk].positionZ += 0.25f; break;
                case "btnSkIn": skeletons[sk].positionZ -= 0.25f; break;
            }
        }

        /// <summary>
        /// Builds the left-handed view matrix from the camera vectors. vRight is rebuilt as up ×
        /// look and vUp as look × right, so the axes stay perpendicular after moveScene's
        /// rotations. The axes fill the first three columns, and the last row holds -dot(eye,
        /// axis). Example with the defaults: look (0,0,1), up (0,1,0), right (1,0,0) and eye
        /// (0,0,-4) give M41 = 0, M42 = 0 and M43 = 4.
        /// </summary>
        private void UpdateViewMatrix()
        {
            Matrix matView = Matrix.Identity;

            vLook = Vector3.Normalize(vLook);
            vRight = Vector3.Cross(vUp, vLook);
            vRight = Vector3.Normalize(vRight);
            vUp = Vector3.Cross(vLook, vRight);
            Vector3.Normalize(vUp);

            matView.M11 = vRight.X;
            matView.M12 = vUp.X;
            matView.M13 = vLook.X;
            matView.M14 = 0.0f;
            matView.M21 = vRight.Y;
            matView.M22 = vUp.Y;
            matView.M23 = vLook.Y;
            matView.M24 = 0.0f;
            matView.M31 = vRight.Z;
            matView.M32 = vUp.Z;
            matView.M33 = vLook.Z;
            matView.M34 = 0.0f;
            matView.M41 = -Vector3.Dot(vEye, vRight);
            matView.M42 = -Vector3.Dot(vEye, vUp);
            matView.M43 = -Vector3.Dot(vEye, vLook);
            matView.M44 = 1.0f;

            d3dDevice.SetTransform(TransformState.View, matView);
        }

        /// <summary>
        /// Draws one frame. It clears colour and depth in the background colour, sets the view, and
        /// draws the skybox in mode 0. It then updates and draws the enabled skeletons and presents
        /// the frame. The DoEvents calls inside can run handlers that set stopRender, such as
        /// resize, dialogs and close, so the flag is checked again between steps and the frame is
        /// cut short when it is set.
        /// </summary>
        private void Render()
        {
            if (d3dDevice != null)
            {
                //render background
                if (intBG == 1)
                {
                    if (stopRender) return;
                    d3dDevice.Clear(ClearFlags.ZBuffer | ClearFlags.Target, Color.FromArgb(255, 0, 0, 0), 1.0f, 0);
                }
                else if (intBG == 2)
                {
                    if (stopRender) return;
                    d3dDevice.Clear(ClearFlags.ZBuffer | ClearFlags.Target, Color.FromArgb(255, 78, 129, 179), 1.0f, 0);
                }
                else
                {
                    if (stopRender) return;
                    d3dDevice.Clear(ClearFlags.ZBuffer | ClearFlags.Target, Color.FromArgb(255, 0, 255, 0), 1.0f, 0);
                }

                //update camera
                UpdateViewMatrix();

                //begin scene
                if (stopRender) return;
                d3dDevice.BeginScene();

                //draw background scene
                if (intBG == 0)
                {
                    // The world matrix is the identity (scale 1, no rotation), so the skybox is
                    // drawn in its own model coordinates.
                    d3dDevice.SetTransform(TransformState.World, Matrix.Scaling(1f, 1f, 1f) * Matrix.RotationYawPitchRoll(0f, 0f, 0f));
                    for (int i = 0; i < _skyboxmaterials.Length; ++i)
                    {
                        // Each material subset is drawn with its own material and texture. Subsets
                        // without a texture get null, which draws them untextured.
                        d3dDevice.Material = _skyboxmaterials[i];
                        d3dDevice.SetTexture(0, _skyboxtextures[i]);
                        _skyboxmesh.DrawSubset(i);
                    }
                }

                //update skeletons
                Application.DoEvents();
                updateSkeletons();
                if (stopRender) return;

                //render skeletons
                Application.DoEvents();
                foreach (unitSkeleton _skull in skeletons)
                {
                    // Skeletons that are disabled keep their data but are not drawn.
                    if (_skull.enabled == true) _skull.Render();
                }

                if (stopRender) return;
                d3dDevice.EndScene();
                if (stopRender) return;
                // A failed Present is logged and handed to DeviceLost, which decides whether the
                // device can be reset.
                try { d3dDevice.Present(); }
                catch (Exception ex) { Console.WriteLine(ex.Message); DeviceLost(); }
            }
            // Pumps waiting messages so that menus, keys and timers are still handled while the
            // paint loop keeps the form busy.
            Application.DoEvents();
        }

        /// <summary>
        /// Checks the device after a failed Present. If it is still lost, nothing happens, and the
        /// next failed Present checks again. A driver internal error exits the application. A
        /// device that is ready to reset is reset with the saved parameters and given its state
        /// again through OnResetDevice. Any other result is only logged.
        /// </summary>
        public void DeviceLost()
        {
            SlimDX.Result hr = d3dDevice.TestCooperativeLevel();

            Console.WriteLine(hr.ToString());
            if (hr == ResultCode.DeviceLost)
                return;
            else if (hr == ResultCode.DriverInternalError)
            {
                MessageBox.Show("Internal Driver Error... Exiting");
                Application.Exit();
            }
            else if (hr == ResultCode.DeviceNotReset)
            {
                d3dDevice.Reset(new PresentParameters[] { _presentParams });
                OnResetDevice();
                //if we switch away from directx cooperative level may give this error and will still be fine for it to reset/start gameloop
            }
    }

        #endregion

        /// <summary>
        /// Counts calls and publishes the count once at least 1000 ms have passed since the last
        /// rollover. It returns the count of the last completed second, so it shows 0 during the
        /// first second. For example, 60 calls in one second are shown as 60 throughout the next
        /// second. The call that triggers the rollover counts toward the new second.
        /// </summary>
        static public int CalculateFrameRate()
		{
            if (System.Environment.TickCount - lastTick >= 1000) //One second
            {
                lastFrameRate = frameRate;
                frameRate = 0;
                lastTick = System.Environment.TickCount;

            }
            frameRate++;
            return lastFrameRate;
		}

        /// <summary>
        /// Applies one skull's settings. The eye colour and body flag come from that skull's
        /// registry key, and enabled comes from the caller. ID is both the registry suffix and the
        /// index into skeletons, so it must be between 0 and 5.
        /// </summary>
        public void setSkeleton(int ID, bool enabled)
        {
            Color color;
            try
            {
                // An exception here, for example from a missing key, also falls back to green.
                color = Color.FromName((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + ID, "color", ""));
                // A missing or empty name gives an empty, transparent colour rather than an error.
                if (!color.IsKnownColor) color = Color.Green;
            }
            catch (Exception)
            {
                color = Color.Green;
            }

            bool body;
            try
            {
                // The body flag is read as a DWORD, and any non-zero value means true. A missing
                // value returns the default "" (or null for a missing key). Neither can be cast to
                // int, so the cast throws and the catch sets false.
                body = Convert.ToBoolean((int)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + ID, "body", ""));
            }
            catch (Exception)
            {
                body = false;
            }
            skeletons[ID].eyeColor = color;
            skeletons[ID].hasBody = body;
            skeletons[ID].enabled = enabled;
        }

        /// <summary>
        /// Writes the camera vectors and each skeleton's position and static yaw, pitch and roll to
        /// the per-user settings keys. Every value is stored as a string in the current culture's
        /// number format, which restore reads back with float.Parse. Every skeleton slot must be
        /// filled.
        /// </summary>
        public void save()
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "eyeX", vEye.X.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "eyeY", vEye.Y.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "eyeZ", vEye.Z.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "lookX", vLook.X.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "lookY", vLook.Y.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "lookZ", vLook.Z.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "upX", vUp.X.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "upY", vUp.Y.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "upZ", vUp.Z.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "rightX", vRight.X.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "rightY", vRight.Y.ToString(), Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "rightZ", vRight.Z.ToString(), Microsoft.Win32.RegistryValueKind.String);

            foreach (unitSkeleton skeleton in skeletons)
            {
                int id = skeleton.ID;
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "posX", skeleton.positionX.ToString(), Microsoft.Win32.RegistryValueKind.String);
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "posY", skeleton.positionY.ToString(), Microsoft.Win32.RegistryValueKind.String);
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "posZ", skeleton.positionZ.ToString(), Microsoft.Win32.RegistryValueKind.String);
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "yaw", skeleton.staticYaw.ToString(), Microsoft.Win32.RegistryValueKind.String);
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "pitch", skeleton.staticPitch.ToString(), Microsoft.Win32.RegistryValueKind.String);
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "roll", skeleton.staticRoll.ToString(), Microsoft.Win32.RegistryValueKind.String);
            }
        }
        /// <summary>
        /// Reads back the values written by save. All the scene values share one try block, so a
        /// missing or unparsable value stops the scene part at that point. The values before it are
        /// already applied and the rest keep their current values. Each skeleton has its own try
        /// block, so one skull's failure leaves the others to restore.
        /// </summary>
        public void restore()
        {
            try
            {
                // A missing value returns "", or null for a missing key, and float.Parse then
                // throws. The catch below handles this.
                vEye.X = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "eyeX", ""));
                vEye.Y = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "eyeY", ""));
                vEye.Z = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "eyeZ", ""));
                vLook.X = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "lookX", ""));
                vLook.Y = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "lookY", ""));
                vLook.Z = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "lookZ", ""));
                vUp.X = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "upX", ""));
                vUp.Y = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "upY", ""));
                vUp.Z = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "upZ", ""));
                vRight.X = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "rightX", ""));
                vRight.Y = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "rightY", ""));
                vRight.Z = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\scene", "rightZ", ""));
            }
            catch
            {
                Console.WriteLine("Scene Registry Restore Error");
            }

            foreach (unitSkeleton skeleton in skeletons)
            {
                int id = skeleton.ID;
                try
                {
                    skeleton.positionX = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "posX", ""));
                    skeleton.positionY = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "posY", ""));
                    skeleton.positionZ = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "posZ", ""));
                    skeleton.staticYaw = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "yaw", ""));
                    skeleton.staticPitch = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "pitch", ""));
                    skeleton.staticRoll = float.Parse((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id, "roll", ""));
                }
                catch
                {
                    Console.WriteLine("Skull " + id + " Registry Restore Error");
                }
            }
        }

        /// <summary>
        /// Loads the embedded skybox mesh and gets its materials and textures ready for Render. The
        /// materials are read from the mesh as loaded, before Clean replaces it with a cleaned
        /// copy. Normals are added when the mesh has none, because lighting is on and lit faces
        /// need normals. Ambient is set equal to diffuse, so under the white ambient render state
        /// each face shows its own colour whatever the lights do.
        /// </summary>
        private void LoadSkyBoxMesh()
        {
            ExtendedMaterial[] materials = null;
            Mesh _tmpMesh;

            System.IO.Stream stream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.skybox2.x");
            _skyboxmesh = Mesh.FromStream(d3dDevice, stream, MeshFlags.Managed);
            materials = _skyboxmesh.GetMaterials();
            _skyboxmesh = _skyboxmesh.Clean(CleanType.BackFacing);

            if (!((_skyboxmesh.VertexFormat & VertexFormat.Normal) == VertexFormat.Normal))
            {
                //if no normals, clone the mesh
                Console.WriteLine("Normal mesh created");
                // The clone has the same vertex format plus a normal. ComputeNormals fills the
                // normals, and the clone replaces the mesh without normals, which is disposed.
                _tmpMesh = _skyboxmesh.Clone(d3dDevice, MeshFlags.Managed, _skyboxmesh.VertexFormat | VertexFormat.Normal);

                //create normals
                _tmpMesh.ComputeNormals();

                // and replace the mesh
                _skyboxmesh.Dispose();
                _skyboxmesh = _tmpMesh;
            }
            Console.WriteLine("Skybox: " + _skyboxmesh.VertexCount);

            if (materials != null && materials.Length > 0)
            {
                _skyboxtextures = new Texture[materials.Length];
                _skyboxmaterials = new Material[materials.Length];

                for (int i = 0; i < materials.Length; i++)
                {
                    _skyboxmaterials[i] = materials[i].MaterialD3D;
                    _skyboxmaterials[i].Ambient = _skyboxmaterials[i].Diffuse;

                    if (materials[i].TextureFileName != null && materials[i].TextureFileName != string.Empty)
                    {
                        // Each texture is loaded from an embedded resource named "resource."
                        // followed by the texture file name from the mesh. Materials with no
                        // texture name leave their slot null.
                        stream = _functions.GetEmbeddedFile("VirtualHaunt", "resource." + materials[i].TextureFileName);
                        _skyboxtextures[i] = Texture.FromStream(d3dDevice, stream);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the settings form to the running scene. It sets each skeleton's enabled flag,
        /// colour and body, copies the background mode and smoothing, reconnects the serial
        /// listeners and rebuilds the mapping tables. It runs from Init, after the settings dialog
        /// returns OK, and after an import.
        /// </summary>
        private void applySettings()
        {
            //set active skulls
            foreach (DataGridViewRow row in _frmSettings.dgViewSkulls.Rows)
            {
                // The row index is used as the skeleton ID, so the skull grid's rows match
                // skeletons 0 to 5 in order.
                if ((int)row.Cells[0].Value == 1) { setSkeleton(row.Index, true); }
                else { setSkeleton(row.Index, false); }
            }

            //set background
            intBG = _frmSettings.intBG;

            //set smoothing
            intSmoothing = _frmSettings.tbSmoothing.Value;

            //create serial Listeners
            resetListeners();

            //apply vitrual skull facility datatable
            setTranslationData();
        }
        #region form menu items
        /// <summary>
        /// Runs every 50 ms while enabled and applies the current action once per tick, so holding
        /// a control repeats the step. The positioning form's skull number starts at 1, and
        /// subtracting 1 turns it into the skeleton index.
        /// </summary>
        private void timerPressed_Tick(object sender, EventArgs e)
        {
            if (state == "scene") moveScene(action);
            else moveSkull(action, (int)_frmPositioning.numObject.Value - 1);
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exiting closes the form, and frmMain_FormClosing does the cleanup.
            Application.Exit();
        }
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Monitors are closed before the dialog so its port settings can change freely. They
            // are recreated from the new settings when the dialog returns OK, and from the kept
            // ones after a cancel.
            stopRender = true;
            foreach (clsListener _listener in Listeners) _listener.Close();
            Listeners.Clear();

            // The dialog is modal, so nothing is drawn until it closes.
            _frmSettings.ShowDialog(this);
            // OK applies all settings, which also rebuilds the listeners. Any other result only
            // reconnects the listeners from the grid.
            if (_frmSettings.DialogResult == DialogResult.OK)
            {
                applySettings();
            }
            else resetListeners();

            stopRender = false;
            this.Invalidate();
        }
        private void adjustPositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing a form opened with Show disposes it, so a new positioning form is created
            // when the old one has been closed.
            if (_frmPositioning.IsDisposed) _frmPositioning = new frmPositioning(this);
            _frmPositioning.Show();
        }

        /// <summary>
        /// The windowed size and location, saved when entering full screen and restored when
        /// leaving it.
        /// </summary>
        System.Drawing.Size savedSize;
        System.Drawing.Point saveLoc;
        private void fullScreenToggleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Console.WriteLine("FullScreen Start");
            // Rendering pauses while the window changes, as for the dialogs, because the layout
            // change repaints the form and the paint loop would otherwise keep this handler from
            // returning.
            stopRender = true;

            // Entering full screen removes the border, hides the menu and covers the bounds of the
            // current screen. Leaving it brings back the border and menu, then the saved size and
            // location. Each size change raises Resize, and resizeGo then resets the device to the
            // new size of the picture box.
            if (FormBorderStyle != FormBorderStyle.None)
            {
                savedSize = Size;
                saveLoc = Location;
                FormBorderStyle = FormBorderStyle.None;
                menuStrip1.Visible = false;
                Location = GetScreen().Location;
                Size = GetScreen().Size;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                menuStrip1.Visible = true;
                Size = savedSize;
                Location = saveLoc;
            }
            stopRender = false;
            this.Invalidate();
            Console.WriteLine("FullScreen Done");
        }

        /// <summary>
        /// Returns the full bounds of the display that holds the form, as decided by
        /// Screen.FromControl.
        /// </summary>
        public System.Drawing.Rectangle GetScreen()
        {
            return Screen.FromControl(this).Bounds;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dlgAbout dlgAbout = new dlgAbout();
            dlgAbout.ShowDialog();
        }

        /// <summary>
        /// The settings form reads the chosen file. The settings are then applied, and save writes
        /// the current camera and skull positions to the registry. Rendering is paused while the
        /// file dialog is open.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stopRender = true;
            if (importDialog.ShowDialog() == DialogResult.OK)
            {
                _frmSettings.importSettings(importDialog.FileName);
                applySettings();
                save();
                MessageBox.Show("Settings have successfully been imported.", "Import Complete");
            }
            stopRender = false;
            this.Invalidate();
        }

        /// <summary>
        /// Rendering is paused while the dialog is open. The settings form writes the chosen file.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stopRender = true;
            if (exportDialog.ShowDialog() == DialogResult.OK)
            {
                _frmSettings.exportSettings(exportDialog.FileName);
                MessageBox.Show("Your settings have been exported to " + exportDialog.FileName, "Export Complete");
            }
            stopRender = false;
            this.Invalidate();
        }
        #endregion

        /// <summary>
        /// Every 250 ms the keyboard is acquired again and polled. Escape only leaves full screen,
        /// and it is ignored while the window has a border.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            if (dInputDevice != null && dInputDevice.Acquire().IsSuccess)
            {
                if (dInputDevice.GetCurrentState().IsPressed(SlimDX.DirectInput.Key.Escape))
                {
                    if (FormBorderStyle == FormBorderStyle.None)
                    {
                        fullScreenToggleToolStripMenuItem_Click(null, null);
                    }
                }
            }
        }
    }
}
