using System;
using System.Linq;
using System.Windows.Forms;
using SlimDX.Direct3D9;
using Xunit;

namespace VirtualHaunt.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsSixSkeletonsAndRendersFrames()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                Assert.Equal(6, f.skeletons.Length);
                for (int i = 0; i < 6; i++) Assert.Equal(i, f.skeletons[i].ID);
                // The skull's three materials, teeth coloured; the eye's third takes the eye colour.
                Material[] skull = App.Get<Material[]>(f.skeletons[0], "_meshSkullMaterials");
                Assert.Equal(3, skull.Length);
                Assert.Equal(System.Drawing.Color.Bisque.G / 255f, skull[1].Diffuse.Green, 3);
                Assert.Equal(3, App.Get<Material[]>(f.skeletons[0], "_meshEyeMaterials").Length);
                Assert.DoesNotContain(Application.OpenForms.OfType<dlgLoading>(), d => d.Visible);

                int frameRate = 0;
                App.Run(f, 2200, (Action)(() => frameRate = int.Parse(f.Text.Split(':')[1])));
                Assert.True(frameRate > 0, f.Text);
            });
        }

        [Fact]
        public void AboutOpensAndCloses()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                bool aboutShown = false;
                App.Run(f,
                    App.Modal(f, () => App.Call(f, "aboutToolStripMenuItem_Click", null, null)),
                    (Action)(() => { aboutShown = Application.OpenForms.OfType<dlgAbout>().Single().Visible; App.Answer("OK"); }),
                    (Action)(() => Assert.DoesNotContain(Application.OpenForms.OfType<dlgAbout>(), d => d.Visible)));
                Assert.True(aboutShown);
            });
        }

        [Fact]
        public void ExitClosesAndKeepsTheWindowSize()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                f.Size = new System.Drawing.Size(810, 620);
                // File > Exit clicked in the menu while the scene renders.
                App.Run(f,
                    (Action)(() => App.Click(((MenuStrip)App.Get(f, "menuStrip1")).Items[0])),
                    (Action)(() => App.Click(App.Get<ToolStripItem>(f, "exitToolStripMenuItem"))),
                    2000, (Action)(() => Assert.Fail("File > Exit left the window open")));
                Assert.True(f.IsDisposed);
                Properties.Settings.Default.Reload();
                Assert.Equal(new System.Drawing.Size(810, 620), Properties.Settings.Default.MySize);
            });
        }
    }
}
