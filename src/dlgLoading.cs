/*
 * A borderless, topmost, centred splash whose one label fills it; it has no buttons, so its caller
 * must close it.
 */
using System;
using System.Windows.Forms;

namespace VirtualHaunt
{
    /// <summary>
    /// Shown by Init while the device, meshes and settings load.
    /// </summary>
    public class dlgLoading : Form
    {
        private System.Windows.Forms.Label lblLoading;

        public dlgLoading()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblLoading = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblLoading
            // 
            this.lblLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Text = "Loading...";
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dlgLoading
            // 
            this.ClientSize = new System.Drawing.Size(240, 80);
            this.Controls.Add(this.lblLoading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dlgLoading";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
