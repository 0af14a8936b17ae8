/*
 * Checks frmSettings against frmMain. OK applies and saves the grid edits, Cancel drops them,
 * export followed by import restores the tables, and setTranslationData turns mapping rows into
 * frmMain's skeletonAddress and skeletonListener tables. Every test edits the dialog's grids or
 * their DataTables directly, then reads the result back from frmMain through App.Get, or from a
 * fresh frmSettings built on the saved settings.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VirtualHaunt.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void OkAppliesAndKeepsTheSettingsAndCancelDropsChanges()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                var s = App.Get<frmSettings>(f, "_frmSettings");
                // The dialog is opened twice through Modal. The first round of edits ends with OK
                // and the second with Cancel.
                App.Run(f,
                    App.Modal(f, () => App.Call(f, "settingsToolStripMenuItem_Click", null, null)),
                    (Action)(() =>
                    {
                        Assert.True(s.Visible);
                        DataGridViewRow skull = s.dgViewSkulls.Rows[2];
                        // Cells[0] is the enable column of skull row 2, which is skeletons[2].
                        skull.Cells[0].Value = 1;
                        skull.Cells["cEyeColor"].Value = "Red";
                        skull.Cells["cBody"].Value = 1;
                        ((Button)App.Get(s, "btnAdd")).PerformClick();
                        ((RadioButton)App.Get(s, "rbBlack")).Checked = true;
                        s.tbSmoothing.Value = 2;
                        ((Button)App.Get(s, "btnOK")).PerformClick();
                    }),
                    App.Modal(f, () => App.Call(f, "settingsToolStripMenuItem_Click", null, null)),
                    (Action)(() =>
                    {
                        s.dgViewSkulls.Rows[2].Cells[0].Value = 0;
                        ((Button)App.Get(s, "btnRemove")).PerformClick();
                        ((RadioButton)App.Get(s, "rbBlue")).Checked = true;
                        ((Button)App.Get(s, "btnCancel")).PerformClick();
                    }));

                // OK passed skull 2's enable, eye colour and body, the background and the
                // smoothing on to frmMain.
                Assert.True(f.skeletons[2].enabled);
                Assert.Equal(System.Drawing.Color.Red, App.Get<System.Drawing.Color>(f.skeletons[2], "_eyeColor"));
                Assert.True(App.Get<bool>(f.skeletons[2], "_hasBody"));
                Assert.Equal(1, App.Get<int>(f, "intBG"));
                Assert.Equal(2, App.Get<int>(f, "intSmoothing"));
                // Cancel restored the grid to what OK had kept, undoing both the unchecking and
                // the removed mapping row.
                Assert.Equal(1, (int)s.dgViewSkulls.Rows[2].Cells[0].Value);
                Assert.Equal(1, s.dgViewVSA.Rows.Count);
                Assert.Equal(1, s.intBG);

                // The kept settings are read by the next start.
                var again = new frmSettings(f);
                Assert.Equal(1, (int)again.dgViewSkulls.Rows[2].Cells[0].Value);
                Assert.Equal("Red", (string)again.dgViewSkulls.Rows[2].Cells["cEyeColor"].Value);
                Assert.Equal(1, again.dgViewVSA.Rows.Count);
                Assert.Equal(2, again.tbSmoothing.Value);
                Assert.Equal(1, again.intBG);
            });
        }

        [Fact]
        public void ExportThenImportBringsTheSettingsBack()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                var s = App.Get<frmSettings>(f, "_frmSettings");
                var vsa = (DataTable)s.dgViewVSA.DataSource;
                vsa.Clear();
                // Skull "4" is skeletons[3], Skull_Jaw goes to feature slot 3, and address "17" is
                // the value checked at the end.
                vsa.Rows.Add(1, "4", "Skull_Jaw", 250, 10, 100, 1, "17", "/dev/null");
                ((DataTable)s.dgViewSkulls.DataSource).Rows[3]["Enable"] = 1;
                string path = Path.Combine(App.Home, "export.vh");
                s.exportSettings(path);

                vsa.Clear();
                ((DataTable)s.dgViewSkulls.DataSource).Rows[3]["Enable"] = 0;
                // Between export and import both edits are undone, so only the import can bring
                // them back.
                s.importSettings(path);
                App.Call(f, "applySettings");

                Assert.Equal(1, s.dgViewVSA.Rows.Count);
                Assert.Equal("Skull_Jaw", (string)s.dgViewVSA.Rows[0].Cells["cFeature"].Value);
                Assert.Equal(250, (int)s.dgViewVSA.Rows[0].Cells["cPosValue"].Value);
                // The import brings back full tables: three COM rows and six skull rows.
                Assert.Equal(3, s.dgViewCom.Rows.Count);
                Assert.Equal(6, s.dgViewSkulls.Rows.Count);
                Assert.True(f.skeletons[3].enabled);
                // After applySettings, skull 4's Skull_Jaw mapping has address 17.
                Assert.Equal(17, App.Get<int[][]>(f, "skeletonAddress")[3][3]);
                App.Run(f);
            });
        }

        [Fact]
        public void TranslationSkipsRowsItCannotUseAndFallsBackOnUnknownFeatures()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                var s = App.Get<frmSettings>(f, "_frmSettings");
                var com = (DataTable)s.dgViewCom.DataSource;
                com.Rows[1]["ComPort"] = "/dev/portB";
                var vsa = (DataTable)s.dgViewVSA.DataSource;
                vsa.Clear();
                vsa.Rows.Add(0, "1", "Skull_Nod", 200, 50, 128, 0, "1", "/dev/portB");      // unchecked
                vsa.Rows.Add(1, "", "Skull_Tilt", 200, 50, 128, 0, "2", "/dev/portB");      // no skull
                vsa.Rows.Add(1, "1", "", 200, 50, 128, 0, "3", "/dev/portB");               // no feature
                vsa.Rows.Add(1, "0", "Skull_Jaw", 200, 50, 128, 0, "4", "/dev/portB");      // skull 0
                vsa.Rows.Add(1, "2", "Eye_UpDown", 200, 50, 128, 0, "6", "/dev/nowhere");   // no such com row
                vsa.Rows.Add(1, "3", "Tail_Wag", 200, 50, 128, 0, "7", "/dev/portB");       // unknown feature
                // setTranslationData reads the VSA rows and fills both tables. Entries not filled
                // stay -1.
                App.Call(f, "setTranslationData");

                var address = App.Get<int[][]>(f, "skeletonAddress");
                var listener = App.Get<int[][]>(f, "skeletonListener");
                // Skull 1's unchecked row and its row with no feature are skipped, and a row with
                // no skull fills nothing.
                Assert.Equal(-1, address[0][0]);
                Assert.Equal(-1, address[0][1]);
                Assert.Equal(-1, address[0][2]);
                // The skull 0 row cannot be used, so its check is cleared in the grid.
                Assert.Equal(0, (int)s.dgViewVSA.Rows[3].Cells[0].Value);
                // With no COM row for /dev/nowhere the address is still stored, but the listener
                // stays -1.
                Assert.Equal(6, address[1][5]);
                Assert.Equal(-1, listener[1][5]);
                // The unknown feature falls back to slot 0. Listener 1 is the COM row holding
                // /dev/portB.
                Assert.Equal(7, address[2][0]);
                Assert.Equal(1, listener[2][0]);
                App.Run(f);
            });
        }
    }
}
