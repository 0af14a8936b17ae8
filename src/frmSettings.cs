using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace VirtualHaunt
{
    /// <summary>
    /// Com ports, skeleton mappings, skulls, background and smoothing. The grids are bound to the
    /// tables of one DataSet, which is kept in the user's application-data folder and is also the
    /// .vh file format of Import and Export.
    /// </summary>
    public partial class frmSettings : Form
    {
        /// <summary>
        /// 0 sky box, 1 black, 2 blue, as frmMain.Render draws them. Changes only on OK or import.
        /// </summary>
        public int intBG = 0;
        private frmMain _frmMain;
        private DataSet dsSettings;
        private string settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VirtualHaunt"), "settings.vh");

        public frmSettings(frmMain frm)
        {
            InitializeComponent();
            _frmMain = frm;

            dsSettings = new DataSet("VirtualHaunt");
            addTable("Com", "Enable", 0, "ComPort", "", "Type", "MiniSSC");
            addTable("VSA", "Enable", 1, "Skull", "1", "Feature", "Skull_Rotate", "PosValue", 254, "NegValue", 0, "Default", 127, "Reverse", 0, "Address", "0", "ComPort", "");
            addTable("Skulls", "Enable", 0, "Skull", "", "Color", "Green", "Body", 0);
            addTable("Options", "Background", 0, "Smoothing", 0);
            if (File.Exists(settingsPath)) dsSettings.ReadXml(settingsPath, XmlReadMode.IgnoreSchema);
            completeSettings();

            dgViewCom.DataSource = dsSettings.Tables["Com"];
            dgViewVSA.DataSource = dsSettings.Tables["VSA"];
            dgViewSkulls.DataSource = dsSettings.Tables["Skulls"];
        }

        /// <summary>
        /// Adds a table of the given column names and default values, so no cell is ever null.
        /// </summary>
        private void addTable(string name, params object[] columns)
        {
            DataTable table = dsSettings.Tables.Add(name);
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], columns[i + 1].GetType()).DefaultValue = columns[i + 1];
        }

        /// <summary>
        /// Tops the kept settings up to three com rows, six skulls and one options row, keeps them
        /// and shows the background and smoothing.
        /// </summary>
        private void completeSettings()
        {
            DataTable com = dsSettings.Tables["Com"], skulls = dsSettings.Tables["Skulls"], options = dsSettings.Tables["Options"];
            while (com.Rows.Count < _frmMain.rawData.Length) com.Rows.Add(com.NewRow());
            while (skulls.Rows.Count < 6) skulls.Rows.Add(skulls.NewRow());
            for (int i = 0; i < skulls.Rows.Count; i++) skulls.Rows[i]["Skull"] = (i + 1).ToString();
            if (options.Rows.Count == 0) options.Rows.Add(options.NewRow());
            dsSettings.AcceptChanges();

            intBG = (int)options.Rows[0]["Background"];
            rbSkybox.Checked = intBG == 0;
            rbBlack.Checked = intBG == 1;
            rbBlue.Checked = intBG == 2;
            tbSmoothing.Value = Math.Min((int)options.Rows[0]["Smoothing"], tbSmoothing.Maximum);
        }

        /// <summary>
        /// Writes the kept settings to the current file, and each skull's eye colour and body to
        /// the registry, where frmMain.setSkeleton reads them.
        /// </summary>
        private void saveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));
            exportSettings(settingsPath);
            DataRowCollection skulls = dsSettings.Tables["Skulls"].Rows;
            for (int id = 0; id < skulls.Count; id++)
            {
                DataRow row = skulls[id];
                string key = @"HKEY_CURRENT_USER\Software\RennoRen\VirtualHaunt\Settings\skull" + id;
                Microsoft.Win32.Registry.SetValue(key, "color", (string)row["Color"], Microsoft.Win32.RegistryValueKind.String);
                Microsoft.Win32.Registry.SetValue(key, "body", (int)row["Body"], Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public void exportSettings(string path)
        {
            dsSettings.WriteXml(path);
        }

        public void importSettings(string path)
        {
            dsSettings.Clear();
            dsSettings.ReadXml(path, XmlReadMode.IgnoreSchema);
            completeSettings();
            saveSettings();
        }

        /// <summary>
        /// The mapping rows choose among the com rows' port names.
        /// </summary>
        private void refreshPorts()
        {
            cComPort2.Items.Clear();
            foreach (DataRow row in dsSettings.Tables["Com"].Rows)
            {
                string port = (string)row["ComPort"];
                if (port != "" && !cComPort2.Items.Contains(port)) cComPort2.Items.Add(port);
            }
        }

        private void frmSettings_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible) refreshPorts();
        }

        private void dgViewCom_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            refreshPorts();
        }

        private void dgView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The check boxes hold int 1/0, which Mono's grid paints as unchecked, so they are
            // drawn here.
            if (e.RowIndex >= 0 && e.Value is int && ((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                e.PaintBackground(e.ClipBounds, true);
                ControlPaint.DrawCheckBox(e.Graphics, e.CellBounds.X + e.CellBounds.Width / 2 - 6, e.CellBounds.Y + e.CellBounds.Height / 2 - 6, 13, 13, (int)e.Value == 1 ? ButtonState.Checked : ButtonState.Normal);
                e.Handled = true;
            }
        }

        private void dgView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A port name that no com row has any more stays in its cell until it is chosen again.
            e.ThrowException = false;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DataTable vsa = dsSettings.Tables["VSA"];
            DataRow row = vsa.NewRow();
            if (cComPort2.Items.Count > 0) row["ComPort"] = cComPort2.Items[0];
            vsa.Rows.Add(row);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (dgViewVSA.CurrentRow != null) dgViewVSA.Rows.RemoveAt(dgViewVSA.CurrentRow.Index);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (DataGridView grid in new[] { dgViewCom, dgViewVSA, dgViewSkulls })
            {
                grid.EndEdit();
                BindingContext[grid.DataSource].EndCurrentEdit();
            }

            DataRow options = dsSettings.Tables["Options"].Rows[0];
            options["Background"] = rbBlack.Checked ? 1 : rbBlue.Checked ? 2 : 0;
            options["Smoothing"] = tbSmoothing.Value;
            completeSettings();
            saveSettings();
        }

        private void frmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Anything but OK drops the changes, so the kept settings show again next time.
            if (DialogResult != DialogResult.OK)
            {
                foreach (DataGridView grid in new[] { dgViewCom, dgViewVSA, dgViewSkulls }) grid.CancelEdit();
                dsSettings.RejectChanges();
                completeSettings();
            }
        }
    }
}
