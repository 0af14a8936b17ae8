/*
 * Starts frmMain and checks its six skeletons, their materials and the world transforms the device
 * records while rendering. It also checks that the title shows a frame rate, that About opens and
 * closes, and that File > Exit, clicked with the pointer, closes the form and saves the window
 * size.
 */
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
                // Material 1 is the teeth, coloured Bisque, compared here on its green channel.
                Assert.Equal(System.Drawing.Color.Bisque.G / 255f, skull[1].Diffuse.Green, 3);
                Assert.Equal(3, App.Get<Material[]>(f.skeletons[0], "_meshEyeMaterials").Length);
                Assert.DoesNotContain(Application.OpenForms.OfType<dlgLoading>(), d => d.Visible);

                // At scale 2 the eye (drawn last without a body) is sized and placed with the skull.
                var device = App.Get<Device>(f, "d3dDevice");
                var big = new unitSkeleton(device, 0, new SlimDX.Vector3(1f, 0f, 2f), new SlimDX.Vector3(), 2f, System.Drawing.Color.Red, false, true);
                big.Render();
                SlimDX.Matrix eye = App.Get<System.Collections.Generic.Dictionary<TransformState, SlimDX.Matrix>>(device, "_transforms")[TransformState.World];
                // M11 equal to 2 shows the scale of 2 with no rotation.
                Assert.Equal(2f, eye.M11, 3);
                // The eye's translation is the position (1, 0, 2) plus its offset from the skull,
                // scaled by 2.
                Assert.Equal(new[] { 1.5f, 0.68f, 0.92f }, new[] { eye.M41, eye.M42, eye.M43 }.Select(v => (float)Math.Round(v, 3)));
                // With a body the left lower arm is drawn last, carried by the arm and the body.
                big.hasBody = true;
                big.Render();
                SlimDX.Matrix arm = App.Get<System.Collections.Generic.Dictionary<TransformState, SlimDX.Matrix>>(device, "_transforms")[TransformState.World];
                // The length of the first row is the scale, 2, even though the arm is rotated.
                Assert.Equal(2, Math.Sqrt(arm.M11 * arm.M11 + arm.M12 * arm.M12 + arm.M13 * arm.M13), 3);
                big.Dispose();

                int frameRate = 0;
                // After 2.2 s the text after the colon in the title is the frame rate.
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
                // This size differs from the start size, so the later check shows it was saved.
                f.Size = new System.Drawing.Size(810, 620);
                // File > Exit clicked in the menu while the scene renders.
                App.Run(f,
                    (Action)(() => App.Click(((MenuStrip)App.Get(f, "menuStrip1")).Items[0])),
                    (Action)(() => App.Click(App.Get<ToolStripItem>(f, "exitToolStripMenuItem"))),
                    2000, (Action)(() => Assert.Fail("File > Exit left the window open")));
                Assert.True(f.IsDisposed);
                // Reload reads the settings from disk, so the size comes from what was saved on
                // closing.
                Properties.Settings.Default.Reload();
                Assert.Equal(new System.Drawing.Size(810, 620), Properties.Settings.Default.MySize);
            });
        }
    }
}
