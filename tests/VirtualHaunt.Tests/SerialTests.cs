/*
 * Feeds serial frames to frmMain by appending bytes to a temporary file named as the COM port,
 * then checks how they reach rawData and the skeletons. Map fills frmSettings' tables as the
 * dialog would, and applySettings then opens a listener on that port. Further checks cover frames
 * split across writes, a 255 inside a frame, a port that does not exist, reversal and smoothing.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VirtualHaunt.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// Sets the settings' grids as the dialog would: com row 0 on the port, and one mapping row.
        /// </summary>
        static void Map(frmMain f, string port, string feature, int reverse)
        {
            // The grids are bound to these DataTables, so editing the tables has the same effect
            // as editing the grids.
            var settings = App.Get<frmSettings>(f, "_frmSettings");
            DataTable com = ((DataTable)settings.dgViewCom.DataSource), vsa = ((DataTable)settings.dgViewVSA.DataSource);
            com.Rows[0]["Enable"] = 1;
            com.Rows[0]["ComPort"] = port;
            vsa.Clear();
            // The fields are: enabled, skull, feature, three values, reverse, address and port.
            // Address 5 matches the second byte of the frames the tests append.
            vsa.Rows.Add(1, "1", feature, 200, 50, 128, reverse, "5", port);
            ((DataTable)settings.dgViewSkulls.DataSource).Rows[0]["Enable"] = 1;
            // AcceptChanges commits the edits, so the tables hold them as unchanged rows.
            com.DataSet.AcceptChanges();
        }

        static void Append(string path, params byte[] data)
        {
            // FileShare.ReadWrite lets the append go through while the program's listener has the
            // same file open.
            using (var s = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) s.Write(data, 0, data.Length);
        }

        [Fact]
        public void MiniSscFramesTurnTheMappedSkull()
        {
            App.OnUiThread(() =>
            {
                string port = Path.GetTempFileName();
                frmMain f = App.Start();
                Map(f, port, "Skull_Rotate", 0);
                float high = 0, low = 0;
                App.Run(f,
                    (Action)(() => App.Call(f, "applySettings")),
                    (Action)(() => Append(port, 255, 5, 200)), 300,
                    (Action)(() => high = f.skeletons[0].Yaw),
                    // The settings dialog cancelled: the monitor listens again.
                    App.Modal(f, () => App.Call(f, "settingsToolStripMenuItem_Click", null, null)),
                    (Action)(() => App.Answer("Cancel")),
                    (Action)(() => Append(port, 255, 5, 50)), 300,
                    (Action)(() => low = f.skeletons[0].Yaw));
                // Frames 255 5 200 and 255 5 50 move the mapped yaw to +1 and -1. The second one
                // arrives after the settings dialog was cancelled.
                Assert.Equal(1f, high, 2);
                Assert.Equal(-1f, low, 2);
                // Closing the form at the end of Run leaves no listeners.
                Assert.Empty(App.Get<System.Collections.ArrayList>(f, "Listeners"));
            });
        }

        [Fact]
        public void ListenerAndMappingRules()
        {
            App.OnUiThread(() =>
            {
                string port = Path.GetTempFileName();
                frmMain f = App.Start();
                Map(f, port, "Skull_Nod", 1);
                App.Get<frmSettings>(f, "_frmSettings").tbSmoothing.Value = 3;
                int split = 0, listenersOnBadPort = -1;
                App.Run(f,
                    (Action)(() => { App.Set(f, "stopRender", true); App.Call(f, "applySettings"); }),
                    // A frame split over two chunks; a 255 inside a frame starts a new one.
                    (Action)(() => Append(port, 7, 255, 5)), 200,
                    (Action)(() => Append(port, 200, 255, 9, 255, 6, 77)), 300,
                    (Action)(() => split = f.rawData[0][5] * 1000 + f.rawData[0][6] + f.rawData[0][9]),
                    // A port that does not exist: the warning, and no listener.
                    App.Modal(f, () =>
                    {
                        var com = (DataTable)App.Get<frmSettings>(f, "_frmSettings").dgViewCom.DataSource;
                        com.Rows[0]["ComPort"] = port + ".missing";
                        // A missing port makes resetListeners show a warning, which is why this
                        // step goes through Modal.
                        App.Call(f, "resetListeners");
                        listenersOnBadPort = App.Get<System.Collections.ArrayList>(f, "Listeners").Count;
                    }),
                    (Action)(() => App.Answer("OK")));
                Assert.Equal(200 * 1000 + 77, split);
                Assert.Equal(0, listenersOnBadPort);

                // Reversed, with smoothing 3: each frame moves a quarter of the way to -1; the
                // unmapped yaw stays.
                f.rawData[0][5] = 200;
                float pitch = f.skeletons[0].Pitch, yaw = f.skeletons[0].Yaw;
                App.Call(f, "updateSkeletons");
                // Reversed, 200 maps to -1, and smoothing 3 gives (target + 3 × old) / 4. From 0
                // that is -0.25, then -0.4375.
                Assert.Equal((-1f + 3 * pitch) / 4, f.skeletons[0].Pitch, 3);
                pitch = f.skeletons[0].Pitch;
                App.Call(f, "updateSkeletons");
                Assert.Equal((-1f + 3 * pitch) / 4, f.skeletons[0].Pitch, 3);
                Assert.Equal(yaw, f.skeletons[0].Yaw);
            });
        }
    }
}
