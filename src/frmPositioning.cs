/*
 * A tool window that lets the user nudge the scene view or a skeleton while a button is held down,
 * by writing commands into the main form. Pressing any of the twenty direction buttons stores a
 * group tag in frmMain.state and the button's Name in frmMain.action, then starts
 * frmMain.timerPressed. Releasing the button stops that timer and clears both strings. OK saves
 * through the main form and hides the window. Default asks for confirmation, then restores the six
 * skeletons and the camera vectors to fixed starting values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SlimDX;

namespace VirtualHaunt
{
    public class frmPositioning : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnTiltDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnIn;
        private System.Windows.Forms.Button btnOut;
        private System.Windows.Forms.Button btnTiltUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnCW;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnCCW;
        private System.Windows.Forms.Button btnSkTiltDown;
        private System.Windows.Forms.Button btnSkUp;
        private System.Windows.Forms.Button btnSkIn;
        private System.Windows.Forms.Button btnSkOut;
        private System.Windows.Forms.Button btnSkTiltUp;
        private System.Windows.Forms.Button btnSkDown;
        private System.Windows.Forms.Button btnSkCW;
        private System.Windows.Forms.Button btnSkLeft;
        private System.Windows.Forms.Button btnSkCCW;
        private System.Windows.Forms.Button btnSkRight;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Public so other code can read it. It is limited to 1 to 6 and starts at 1, and nothing
        /// in this form reads it.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numObject;

        /// <summary>
        /// Set by the constructor and used by every handler, so it must not be null.
        /// </summary>
        private frmMain _frmMain = null;

        public frmPositioning(frmMain _frm)
        {
            InitializeComponent();
            _frmMain = _frm;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPositioning));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnTiltDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnIn = new System.Windows.Forms.Button();
            this.btnOut = new System.Windows.Forms.Button();
            this.btnTiltUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnCW = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnCCW = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSkTiltDown = new System.Windows.Forms.Button();
            this.btnSkUp = new System.Windows.Forms.Button();
            this.btnSkIn = new System.Windows.Forms.Button();
            this.btnSkOut = new System.Windows.Forms.Button();
            this.numObject = new System.Windows.Forms.NumericUpDown();
            this.btnSkTiltUp = new System.Windows.Forms.Button();
            this.btnSkDown = new System.Windows.Forms.Button();
            this.btnSkCW = new System.Windows.Forms.Button();
            this.btnSkLeft = new System.Windows.Forms.Button();
            this.btnSkCCW = new System.Windows.Forms.Button();
            this.btnSkRight = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numObject)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTiltDown);
            this.groupBox1.Controls.Add(this.btnUp);
            this.groupBox1.Controls.Add(this.btnIn);
            this.groupBox1.Controls.Add(this.btnOut);
            this.groupBox1.Controls.Add(this.btnTiltUp);
            this.groupBox1.Controls.Add(this.btnDown);
            this.groupBox1.Controls.Add(this.btnCW);
            this.groupBox1.Controls.Add(this.btnLeft);
            this.groupBox1.Controls.Add(this.btnRight);
            this.groupBox1.Controls.Add(this.btnCCW);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(196, 183);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scene";
            // 
            // btnTiltDown
            // 
            this.btnTiltDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTiltDown.BackgroundImage")));
            this.btnTiltDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnTiltDown.Location = new System.Drawing.Point(81, 107);
            this.btnTiltDown.Margin = new System.Windows.Forms.Padding(2);
            this.btnTiltDown.Name = "btnTiltDown";
            this.btnTiltDown.Size = new System.Drawing.Size(33, 33);
            this.btnTiltDown.TabIndex = 20;
            this.btnTiltDown.UseVisualStyleBackColor = true;
            this.btnTiltDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnTiltDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUp.BackgroundImage")));
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnUp.Location = new System.Drawing.Point(81, 11);
            this.btnUp.Margin = new System.Windows.Forms.Padding(2);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(33, 33);
            this.btnUp.TabIndex = 13;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnIn
            // 
            this.btnIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIn.ForeColor = System.Drawing.Color.Sienna;
            this.btnIn.Location = new System.Drawing.Point(16, 31);
            this.btnIn.Margin = new System.Windows.Forms.Padding(13);
            this.btnIn.Name = "btnIn";
            this.btnIn.Size = new System.Drawing.Size(50, 33);
            this.btnIn.TabIndex = 21;
            this.btnIn.Text = "IN";
            this.btnIn.UseVisualStyleBackColor = true;
            this.btnIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnOut
            // 
            this.btnOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOut.ForeColor = System.Drawing.Color.Sienna;
            this.btnOut.Location = new System.Drawing.Point(129, 29);
            this.btnOut.Margin = new System.Windows.Forms.Padding(13);
            this.btnOut.Name = "btnOut";
            this.btnOut.Size = new System.Drawing.Size(50, 33);
            this.btnOut.TabIndex = 22;
            this.btnOut.Text = "OUT";
            this.btnOut.UseVisualStyleBackColor = true;
            this.btnOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnTiltUp
            // 
            this.btnTiltUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTiltUp.BackgroundImage")));
            this.btnTiltUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnTiltUp.Location = new System.Drawing.Point(81, 49);
            this.btnTiltUp.Margin = new System.Windows.Forms.Padding(2);
            this.btnTiltUp.Name = "btnTiltUp";
            this.btnTiltUp.Size = new System.Drawing.Size(33, 33);
            this.btnTiltUp.TabIndex = 19;
            this.btnTiltUp.UseVisualStyleBackColor = true;
            this.btnTiltUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnTiltUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDown.BackgroundImage")));
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDown.Location = new System.Drawing.Point(81, 144);
            this.btnDown.Margin = new System.Windows.Forms.Padding(2);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(33, 33);
            this.btnDown.TabIndex = 14;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnCW
            // 
            this.btnCW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCW.BackgroundImage")));
            this.btnCW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCW.Location = new System.Drawing.Point(119, 79);
            this.btnCW.Margin = new System.Windows.Forms.Padding(2);
            this.btnCW.Name = "btnCW";
            this.btnCW.Size = new System.Drawing.Size(33, 33);
            this.btnCW.TabIndex = 18;
            this.btnCW.UseVisualStyleBackColor = true;
            this.btnCW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnCW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnLeft
            // 
            this.btnLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLeft.BackgroundImage")));
            this.btnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft.Location = new System.Drawing.Point(5, 79);
            this.btnLeft.Margin = new System.Windows.Forms.Padding(2);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(33, 33);
            this.btnLeft.TabIndex = 15;
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnRight
            // 
            this.btnRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRight.BackgroundImage")));
            this.btnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight.Location = new System.Drawing.Point(157, 79);
            this.btnRight.Margin = new System.Windows.Forms.Padding(2);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(33, 33);
            this.btnRight.TabIndex = 16;
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnCCW
            // 
            this.btnCCW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCCW.BackgroundImage")));
            this.btnCCW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCCW.Location = new System.Drawing.Point(43, 79);
            this.btnCCW.Margin = new System.Windows.Forms.Padding(2);
            this.btnCCW.Name = "btnCCW";
            this.btnCCW.Size = new System.Drawing.Size(33, 33);
            this.btnCCW.TabIndex = 17;
            this.btnCCW.UseVisualStyleBackColor = true;
            this.btnCCW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scene_KeyDown);
            this.btnCCW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSkTiltDown);
            this.groupBox2.Controls.Add(this.btnSkUp);
            this.groupBox2.Controls.Add(this.btnSkIn);
            this.groupBox2.Controls.Add(this.btnSkOut);
            this.groupBox2.Controls.Add(this.numObject);
            this.groupBox2.Controls.Add(this.btnSkTiltUp);
            this.groupBox2.Controls.Add(this.btnSkDown);
            this.groupBox2.Controls.Add(this.btnSkCW);
            this.groupBox2.Controls.Add(this.btnSkLeft);
            this.groupBox2.Controls.Add(this.btnSkCCW);
            this.groupBox2.Controls.Add(this.btnSkRight);
            this.groupBox2.Location = new System.Drawing.Point(214, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(193, 183);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Skeletons";
            // 
            // btnSkTiltDown
            // 
            this.btnSkTiltDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkTiltDown.BackgroundImage")));
            this.btnSkTiltDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkTiltDown.Location = new System.Drawing.Point(79, 107);
            this.btnSkTiltDown.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkTiltDown.Name = "btnSkTiltDown";
            this.btnSkTiltDown.Size = new System.Drawing.Size(33, 33);
            this.btnSkTiltDown.TabIndex = 21;
            this.btnSkTiltDown.UseVisualStyleBackColor = true;
            this.btnSkTiltDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkTiltDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkUp
            // 
            this.btnSkUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkUp.BackgroundImage")));
            this.btnSkUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkUp.Location = new System.Drawing.Point(79, 11);
            this.btnSkUp.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkUp.Name = "btnSkUp";
            this.btnSkUp.Size = new System.Drawing.Size(33, 33);
            this.btnSkUp.TabIndex = 14;
            this.btnSkUp.UseVisualStyleBackColor = true;
            this.btnSkUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkIn
            // 
            this.btnSkIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSkIn.ForeColor = System.Drawing.Color.Sienna;
            this.btnSkIn.Location = new System.Drawing.Point(14, 31);
            this.btnSkIn.Margin = new System.Windows.Forms.Padding(13);
            this.btnSkIn.Name = "btnSkIn";
            this.btnSkIn.Size = new System.Drawing.Size(50, 33);
            this.btnSkIn.TabIndex = 22;
            this.btnSkIn.Text = "IN";
            this.btnSkIn.UseVisualStyleBackColor = true;
            this.btnSkIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkOut
            // 
            this.btnSkOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSkOut.ForeColor = System.Drawing.Color.Sienna;
            this.btnSkOut.Location = new System.Drawing.Point(127, 29);
            this.btnSkOut.Margin = new System.Windows.Forms.Padding(13);
            this.btnSkOut.Name = "btnSkOut";
            this.btnSkOut.Size = new System.Drawing.Size(50, 33);
            this.btnSkOut.TabIndex = 23;
            this.btnSkOut.Text = "OUT";
            this.btnSkOut.UseVisualStyleBackColor = true;
            this.btnSkOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // numObject
            // 
            this.numObject.Location = new System.Drawing.Point(127, 0);
            this.numObject.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.numObject.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numObject.Name = "numObject";
            this.numObject.Size = new System.Drawing.Size(63, 20);
            this.numObject.TabIndex = 24;
            this.numObject.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnSkTiltUp
            // 
            this.btnSkTiltUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkTiltUp.BackgroundImage")));
            this.btnSkTiltUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkTiltUp.Location = new System.Drawing.Point(79, 49);
            this.btnSkTiltUp.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkTiltUp.Name = "btnSkTiltUp";
            this.btnSkTiltUp.Size = new System.Drawing.Size(33, 33);
            this.btnSkTiltUp.TabIndex = 20;
            this.btnSkTiltUp.UseVisualStyleBackColor = true;
            this.btnSkTiltUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkTiltUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkDown
            // 
            this.btnSkDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkDown.BackgroundImage")));
            this.btnSkDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkDown.Location = new System.Drawing.Point(79, 144);
            this.btnSkDown.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkDown.Name = "btnSkDown";
            this.btnSkDown.Size = new System.Drawing.Size(33, 33);
            this.btnSkDown.TabIndex = 15;
            this.btnSkDown.UseVisualStyleBackColor = true;
            this.btnSkDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkCW
            // 
            this.btnSkCW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkCW.BackgroundImage")));
            this.btnSkCW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkCW.Location = new System.Drawing.Point(116, 79);
            this.btnSkCW.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkCW.Name = "btnSkCW";
            this.btnSkCW.Size = new System.Drawing.Size(33, 33);
            this.btnSkCW.TabIndex = 19;
            this.btnSkCW.UseVisualStyleBackColor = true;
            this.btnSkCW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkCW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkLeft
            // 
            this.btnSkLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkLeft.BackgroundImage")));
            this.btnSkLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkLeft.Location = new System.Drawing.Point(5, 79);
            this.btnSkLeft.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkLeft.Name = "btnSkLeft";
            this.btnSkLeft.Size = new System.Drawing.Size(33, 33);
            this.btnSkLeft.TabIndex = 16;
            this.btnSkLeft.UseVisualStyleBackColor = true;
            this.btnSkLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkCCW
            // 
            this.btnSkCCW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkCCW.BackgroundImage")));
            this.btnSkCCW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkCCW.Location = new System.Drawing.Point(42, 79);
            this.btnSkCCW.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkCCW.Name = "btnSkCCW";
            this.btnSkCCW.Size = new System.Drawing.Size(33, 33);
            this.btnSkCCW.TabIndex = 18;
            this.btnSkCCW.UseVisualStyleBackColor = true;
            this.btnSkCCW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkCCW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnSkRight
            // 
            this.btnSkRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSkRight.BackgroundImage")));
            this.btnSkRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSkRight.Location = new System.Drawing.Point(153, 79);
            this.btnSkRight.Margin = new System.Windows.Forms.Padding(2);
            this.btnSkRight.Name = "btnSkRight";
            this.btnSkRight.Size = new System.Drawing.Size(33, 33);
            this.btnSkRight.TabIndex = 17;
            this.btnSkRight.UseVisualStyleBackColor = true;
            this.btnSkRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skeleton_KeyDown);
            this.btnSkRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.all_KeyUp);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(12, 201);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(87, 24);
            this.btnDefault.TabIndex = 2;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(320, 201);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmPositioning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 237);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmPositioning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Position Controls";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numObject)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The button's Name is passed through unchanged as the action string, so renaming a scene
        /// button changes the command the main form receives.
        /// </summary>
        private void scene_KeyDown(object sender, MouseEventArgs e)
        {
            _frmMain.state = "scene";
            _frmMain.action = ((Button)sender).Name;
            _frmMain.timerPressed.Start();
            Console.WriteLine("KeyDown");
        }

        /// <summary>
        /// Shares the action strings with the scene group but sets state to "skull", so the main
        /// form can tell the two button groups apart.
        /// </summary>
        private void skeleton_KeyDown(object sender, MouseEventArgs e)
        {
            _frmMain.state = "skull";
            _frmMain.action = ((Button)sender).Name;
            _frmMain.timerPressed.Start();
            Console.WriteLine("KeyDown");
        }

        /// <summary>
        /// Every direction button uses this handler for MouseUp, so releasing any of them ends the
        /// command that is running.
        /// </summary>
        private void all_KeyUp(object sender, MouseEventArgs e)
        {
            _frmMain.timerPressed.Stop();

            _frmMain.state = "";
            _frmMain.action = "";
            Console.WriteLine("KeyUp");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            //SAVE
            _frmMain.save();
            // Hide rather than Close leaves the form undisposed, so the same instance can be shown
            // again.
            this.Hide();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // Nothing is reset unless the user answers Yes.
            if (MessageBox.Show("This will reset the positioning of everything (ViewPoint and Skeletons), do you want to continue?", "Reset Positioning", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // The skeletons are placed 2 units apart along X at Z 2, in the order 0, -2, 2,
                // -4, 4, -6. The code indexes 0 through 5, so skeletons must hold at least six
                // entries.
                _frmMain.skeletons[0].positionXYZ = new Vector3(0.0f, 0.0f, 2.0f);
                _frmMain.skeletons[1].positionXYZ = new Vector3(-2.0f, 0.0f, 2.0f);
                _frmMain.skeletons[2].positionXYZ = new Vector3(2.0f, 0.0f, 2.0f);
                _frmMain.skeletons[3].positionXYZ = new Vector3(-4.0f, 0.0f, 2.0f);
                _frmMain.skeletons[4].positionXYZ = new Vector3(4.0f, 0.0f, 2.0f);
                _frmMain.skeletons[5].positionXYZ = new Vector3(-6.0f, 0.0f, 2.0f);
                _frmMain.skeletons[0].staticYPR = new Vector3(0.0f, 0.0f, 0.0f);
                _frmMain.skeletons[1].staticYPR = new Vector3(0.0f, 0.0f, 0.0f);
                _frmMain.skeletons[2].staticYPR = new Vector3(0.0f, 0.0f, 0.0f);
                _frmMain.skeletons[3].staticYPR = new Vector3(0.0f, 0.0f, 0.0f);
                _frmMain.skeletons[4].staticYPR = new Vector3(0.0f, 0.0f, 0.0f);
                _frmMain.skeletons[5].staticYPR = new Vector3(0.0f, 0.0f, 0.0f);
                // The eye sits 4 units behind the origin, with Y as up and X as right.
                _frmMain.vEye = new Vector3(0.0f, 0.0f, -4.0f);
                _frmMain.vLook = new Vector3(0.0f, 0.0f, 0.5f);
                _frmMain.vUp = new Vector3(0.0f, 1.0f, 0.0f);
                _frmMain.vRight = new Vector3(1.0f, 0.0f, 0.0f);
            }
        }
    }
}
