/*
 * A modal key form in which Register posts the trimmed key as one url-encoded form field and reads
 * the whole reply as ASCII text. A failed request or any other reply leaves the form open for
 * another try.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace VirtualHaunt
{
    /// <summary>
    /// The registration check that Main shows first. Only the vendor's registration script's
    /// answer that the key is registered gives DialogResult.Yes; Exit gives No.
    /// </summary>
    public class frmReg : Form
    {
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Button btnExit;

        public frmReg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(12, 15);
            this.lblKey.Name = "lblKey";
            this.lblKey.Text = "Registration key:";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(110, 12);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(220, 20);
            this.txtKey.TabIndex = 0;
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(174, 45);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.TabIndex = 1;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnExit.Location = new System.Drawing.Point(255, 45);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // frmReg
            // 
            this.AcceptButton = this.btnRegister;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(342, 80);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VirtualHaunt Registration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            string answer;
            try
            {
                // Posted like clsFunctions.SendEmail's report.
                WebClient client = new WebClient();
                // UploadData sends raw bytes, so this header tells the server to parse the body as
                // form fields.
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                // EscapeDataString percent-encodes the key, so a key of A&B is sent as
                // RegKey=A%26B and the & cannot start a new field.
                byte[] data = Encoding.ASCII.GetBytes("RegKey=" + Uri.EscapeDataString(txtKey.Text.Trim()));
                answer = Encoding.ASCII.GetString(client.UploadData(VirtualHaunt.Properties.Settings.Default.RegistrationUrl, "POST", data)).Trim();
            }
            catch (Exception ex)
            {
                // Any failure to build, send or read the request ends up here.
                MessageBox.Show("Unable to reach the registration server. Please make sure you are connected to the internet.\n\n" + ex.Message, "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DialogResult stays unset, so the form stays open.
                return;
            }

            // Setting DialogResult closes the modal form. The match is exact and case-sensitive
            // after trimming, so any other reply counts as not registered.
            if (answer == "REGISTERED") DialogResult = DialogResult.Yes;
            else MessageBox.Show("This registration key is not registered.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
