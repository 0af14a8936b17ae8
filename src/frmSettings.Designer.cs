namespace VirtualHaunt
{
    partial class frmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dgViewCom = new System.Windows.Forms.DataGridView();
            this.cEnable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cComPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgViewVSA = new System.Windows.Forms.DataGridView();
            this.cSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cSkull = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cFeature = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cPosValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cNegValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDefault = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cReverse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cComPort2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgViewSkulls = new System.Windows.Forms.DataGridView();
            this.cShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cSkullID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cEyeColor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cBody = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.grpBackground = new System.Windows.Forms.GroupBox();
            this.rbSkybox = new System.Windows.Forms.RadioButton();
            this.rbBlack = new System.Windows.Forms.RadioButton();
            this.rbBlue = new System.Windows.Forms.RadioButton();
            this.lblSmoothing = new System.Windows.Forms.Label();
            this.tbSmoothing = new System.Windows.Forms.TrackBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewCom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewVSA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewSkulls)).BeginInit();
            this.grpBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSmoothing)).BeginInit();
            this.SuspendLayout();
            // 
            // dgViewCom
            // 
            this.dgViewCom.AllowUserToAddRows = false;
            this.dgViewCom.AllowUserToDeleteRows = false;
            this.dgViewCom.AutoGenerateColumns = false;
            this.dgViewCom.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cEnable,
            this.cComPort,
            this.cType});
            this.dgViewCom.Location = new System.Drawing.Point(12, 12);
            this.dgViewCom.Name = "dgViewCom";
            this.dgViewCom.RowHeadersVisible = false;
            this.dgViewCom.Size = new System.Drawing.Size(600, 95);
            this.dgViewCom.TabIndex = 0;
            this.dgViewCom.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgView_CellPainting);
            this.dgViewCom.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgView_DataError);
            this.dgViewCom.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewCom_CellEndEdit);
            // 
            // cEnable
            // 
            this.cEnable.DataPropertyName = "Enable";
            this.cEnable.FalseValue = 0;
            this.cEnable.TrueValue = 1;
            this.cEnable.HeaderText = "On";
            this.cEnable.Name = "cEnable";
            this.cEnable.Width = 40;
            // 
            // cComPort
            // 
            this.cComPort.DataPropertyName = "ComPort";
            this.cComPort.HeaderText = "Com Port (device)";
            this.cComPort.Name = "cComPort";
            this.cComPort.Width = 220;
            // 
            // cType
            // 
            this.cType.DataPropertyName = "Type";
            this.cType.Items.AddRange(new object[] {
            "MiniSSC"});
            this.cType.HeaderText = "Type";
            this.cType.Name = "cType";
            this.cType.Width = 100;
            // 
            // dgViewVSA
            // 
            this.dgViewVSA.AllowUserToAddRows = false;
            this.dgViewVSA.AllowUserToDeleteRows = false;
            this.dgViewVSA.AutoGenerateColumns = false;
            this.dgViewVSA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cSelect,
            this.cSkull,
            this.cFeature,
            this.cPosValue,
            this.cNegValue,
            this.cDefault,
            this.cReverse,
            this.cAddress,
            this.cComPort2});
            this.dgViewVSA.Location = new System.Drawing.Point(12, 113);
            this.dgViewVSA.Name = "dgViewVSA";
            this.dgViewVSA.RowHeadersVisible = false;
            this.dgViewVSA.Size = new System.Drawing.Size(600, 190);
            this.dgViewVSA.TabIndex = 1;
            this.dgViewVSA.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgView_CellPainting);
            this.dgViewVSA.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgView_DataError);
            // 
            // cSelect
            // 
            this.cSelect.DataPropertyName = "Enable";
            this.cSelect.FalseValue = 0;
            this.cSelect.TrueValue = 1;
            this.cSelect.HeaderText = "On";
            this.cSelect.Name = "cSelect";
            this.cSelect.Width = 35;
            // 
            // cSkull
            // 
            this.cSkull.DataPropertyName = "Skull";
            this.cSkull.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.cSkull.HeaderText = "Skull";
            this.cSkull.Name = "cSkull";
            this.cSkull.Width = 45;
            // 
            // cFeature
            // 
            this.cFeature.DataPropertyName = "Feature";
            this.cFeature.Items.AddRange(new object[] {
            "Skull_Rotate",
            "Skull_Nod",
            "Skull_Tilt",
            "Skull_Jaw",
            "Eye_LeftRight",
            "Eye_UpDown",
            "R_Arm_Twist",
            "R_Arm_Lift",
            "R_Arm_Elbow",
            "L_Arm_Twist",
            "L_Arm_Lift",
            "L_Arm_Elbow"});
            this.cFeature.HeaderText = "Feature";
            this.cFeature.Name = "cFeature";
            this.cFeature.Width = 110;
            // 
            // cPosValue
            // 
            this.cPosValue.DataPropertyName = "PosValue";
            this.cPosValue.HeaderText = "Positive";
            this.cPosValue.Name = "cPosValue";
            this.cPosValue.Width = 60;
            // 
            // cNegValue
            // 
            this.cNegValue.DataPropertyName = "NegValue";
            this.cNegValue.HeaderText = "Negative";
            this.cNegValue.Name = "cNegValue";
            this.cNegValue.Width = 60;
            // 
            // cDefault
            // 
            this.cDefault.DataPropertyName = "Default";
            this.cDefault.HeaderText = "Default";
            this.cDefault.Name = "cDefault";
            this.cDefault.Width = 55;
            // 
            // cReverse
            // 
            this.cReverse.DataPropertyName = "Reverse";
            this.cReverse.FalseValue = 0;
            this.cReverse.TrueValue = 1;
            this.cReverse.HeaderText = "Reverse";
            this.cReverse.Name = "cReverse";
            this.cReverse.Width = 50;
            // 
            // cAddress
            // 
            this.cAddress.DataPropertyName = "Address";
            this.cAddress.HeaderText = "Address";
            this.cAddress.Name = "cAddress";
            this.cAddress.Width = 55;
            // 
            // cComPort2
            // 
            this.cComPort2.DataPropertyName = "ComPort";
            this.cComPort2.HeaderText = "Com Port";
            this.cComPort2.Name = "cComPort2";
            this.cComPort2.Width = 140;
            // 
            // dgViewSkulls
            // 
            this.dgViewSkulls.AllowUserToAddRows = false;
            this.dgViewSkulls.AllowUserToDeleteRows = false;
            this.dgViewSkulls.AutoGenerateColumns = false;
            this.dgViewSkulls.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cShow,
            this.cSkullID,
            this.cEyeColor,
            this.cBody});
            this.dgViewSkulls.Location = new System.Drawing.Point(12, 340);
            this.dgViewSkulls.Name = "dgViewSkulls";
            this.dgViewSkulls.RowHeadersVisible = false;
            this.dgViewSkulls.Size = new System.Drawing.Size(270, 170);
            this.dgViewSkulls.TabIndex = 2;
            this.dgViewSkulls.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgView_CellPainting);
            this.dgViewSkulls.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgView_DataError);
            // 
            // cShow
            // 
            this.cShow.DataPropertyName = "Enable";
            this.cShow.FalseValue = 0;
            this.cShow.TrueValue = 1;
            this.cShow.HeaderText = "On";
            this.cShow.Name = "cShow";
            this.cShow.Width = 35;
            // 
            // cSkullID
            // 
            this.cSkullID.DataPropertyName = "Skull";
            this.cSkullID.HeaderText = "Skull";
            this.cSkullID.Name = "cSkullID";
            this.cSkullID.ReadOnly = true;
            this.cSkullID.Width = 45;
            // 
            // cEyeColor
            // 
            this.cEyeColor.DataPropertyName = "Color";
            this.cEyeColor.Items.AddRange(new object[] {
            "Green",
            "Red",
            "Blue",
            "Yellow",
            "Orange",
            "Purple",
            "White"});
            this.cEyeColor.HeaderText = "Eye Colour";
            this.cEyeColor.Name = "cEyeColor";
            this.cEyeColor.Width = 100;
            // 
            // cBody
            // 
            this.cBody.DataPropertyName = "Body";
            this.cBody.FalseValue = 0;
            this.cBody.TrueValue = 1;
            this.cBody.HeaderText = "Body";
            this.cBody.Name = "cBody";
            this.cBody.Width = 45;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(12, 309);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(93, 309);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.rbSkybox);
            this.grpBackground.Controls.Add(this.rbBlack);
            this.grpBackground.Controls.Add(this.rbBlue);
            this.grpBackground.Location = new System.Drawing.Point(300, 340);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(312, 48);
            this.grpBackground.TabIndex = 5;
            this.grpBackground.TabStop = false;
            this.grpBackground.Text = "Background";
            // 
            // rbSkybox
            // 
            this.rbSkybox.Location = new System.Drawing.Point(10, 20);
            this.rbSkybox.Name = "rbSkybox";
            this.rbSkybox.Size = new System.Drawing.Size(85, 20);
            this.rbSkybox.TabIndex = 0;
            this.rbSkybox.Text = "Sky box";
            this.rbSkybox.UseVisualStyleBackColor = true;
            // 
            // rbBlack
            // 
            this.rbBlack.Location = new System.Drawing.Point(105, 20);
            this.rbBlack.Name = "rbBlack";
            this.rbBlack.Size = new System.Drawing.Size(85, 20);
            this.rbBlack.TabIndex = 1;
            this.rbBlack.Text = "Black";
            this.rbBlack.UseVisualStyleBackColor = true;
            // 
            // rbBlue
            // 
            this.rbBlue.Location = new System.Drawing.Point(200, 20);
            this.rbBlue.Name = "rbBlue";
            this.rbBlue.Size = new System.Drawing.Size(85, 20);
            this.rbBlue.TabIndex = 2;
            this.rbBlue.Text = "Blue";
            this.rbBlue.UseVisualStyleBackColor = true;
            // 
            // lblSmoothing
            // 
            this.lblSmoothing.AutoSize = true;
            this.lblSmoothing.Location = new System.Drawing.Point(300, 400);
            this.lblSmoothing.Name = "lblSmoothing";
            this.lblSmoothing.Text = "Smoothing";
            // 
            // tbSmoothing
            // 
            this.tbSmoothing.Location = new System.Drawing.Point(300, 418);
            this.tbSmoothing.Name = "tbSmoothing";
            this.tbSmoothing.Size = new System.Drawing.Size(312, 45);
            this.tbSmoothing.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(456, 487);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(537, 487);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 522);
            this.Controls.Add(this.dgViewCom);
            this.Controls.Add(this.dgViewVSA);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.dgViewSkulls);
            this.Controls.Add(this.grpBackground);
            this.Controls.Add(this.lblSmoothing);
            this.Controls.Add(this.tbSmoothing);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSettings_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.frmSettings_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewCom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewVSA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewSkulls)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.grpBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSmoothing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.DataGridView dgViewCom;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cEnable;
        private System.Windows.Forms.DataGridViewTextBoxColumn cComPort;
        private System.Windows.Forms.DataGridViewComboBoxColumn cType;
        public System.Windows.Forms.DataGridView dgViewVSA;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cSelect;
        private System.Windows.Forms.DataGridViewComboBoxColumn cSkull;
        private System.Windows.Forms.DataGridViewComboBoxColumn cFeature;
        private System.Windows.Forms.DataGridViewTextBoxColumn cPosValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn cNegValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn cDefault;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cReverse;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAddress;
        private System.Windows.Forms.DataGridViewComboBoxColumn cComPort2;
        public System.Windows.Forms.DataGridView dgViewSkulls;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn cSkullID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cEyeColor;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cBody;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.GroupBox grpBackground;
        private System.Windows.Forms.RadioButton rbSkybox;
        private System.Windows.Forms.RadioButton rbBlack;
        private System.Windows.Forms.RadioButton rbBlue;
        private System.Windows.Forms.Label lblSmoothing;
        public System.Windows.Forms.TrackBar tbSmoothing;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
