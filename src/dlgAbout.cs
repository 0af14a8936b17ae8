/*
 * A fixed modal box whose OK button is also the accept button, so OK or Enter closes it with
 * DialogResult.OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace VirtualHaunt
{
    /// <summary>
    /// Shows the program's name and assembly version.
    /// </summary>
    public class dlgAbout : Form
    {
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Button btnOK;

        public dlgAbout()
        {
            InitializeComponent();
            // The newline puts the version on a second centred line of the label.
            lblName.Text = "VirtualHaunt\nVersion " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(236, 48);
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(93, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // dlgAbout
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(260, 103);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About VirtualHaunt";
            this.ResumeLayout(false);
        }
    }
}
