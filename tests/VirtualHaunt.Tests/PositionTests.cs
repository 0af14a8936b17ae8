/*
 * Drives frmMain's positioning dialog by calling its key-down handlers with a button as sender,
 * then checks the camera and skeleton values the dialog changes. It also checks that Default
 * resets them, that F5 and Escape switch full screen, and the unitSkeleton setters' bounds,
 * wrapping and scaling. Hold and Release build steps for App.Run. The number placed between them
 * is how long a button stays held, so the amount of movement depends on how many program ticks fit
 * into that time.
 */
using System;
using System.Windows.Forms;
using SlimDX;
using Xunit;

namespace VirtualHaunt.Tests
{
    public class PositionTests
    {
        /// <summary>
        /// Hold passes the button as sender, so one handler serves every button of its group, and
        /// the sender tells it which way to move.
        /// </summary>
        static Action Hold(frmPositioning p, string handler, string button)
        {
            return () => App.Call(p, handler, App.Get(p, button), null);
        }

        /// <summary>
        /// all_KeyUp ends whatever move is held; btnOK only gives it a sender.
        /// </summary>
        static Action Release(frmPositioning p) { return () => App.Call(p, "all_KeyUp", App.Get(p, "btnOK"), null); }

        [Fact]
        public void HeldButtonsMoveCameraAndSkeletonAndOkKeepsThem()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                // _frmPositioning exists as soon as Start returns, so the steps can capture it
                // before the menu click shows it.
                var p = App.Get<frmPositioning>(f, "_frmPositioning");
                float eyeZ = 0, lookX = 0, skeletonX = 0;
                // The eye is placed at Z 24.9 before the second IN hold, so a 0.2 step would pass
                // 25. Skeleton 3 is set to 19.9 so that a 0.25 step would pass 20. numObject
                // counts from 1: value 2 selects skeletons[1].
                App.Run(f,
                    (Action)(() => App.Call(f, "adjustPositionToolStripMenuItem_Click", null, null)),
                    Hold(p, "scene_KeyDown", "btnIn"), 400, Release(p),
                    (Action)(() => eyeZ = f.vEye.Z),
                    Hold(p, "scene_KeyDown", "btnCCW"), 200, Release(p),
                    (Action)(() => { lookX = f.vLook.X; f.vEye = new Vector3(0, 0, 24.9f); }),
                    Hold(p, "scene_KeyDown", "btnIn"), 200, Release(p),
                    (Action)(() => p.numObject.Value = 2),
                    Hold(p, "skeleton_KeyDown", "btnSkRight"), 300, Release(p),
                    (Action)(() => { skeletonX = f.skeletons[1].positionX; f.skeletons[2].positionX = 19.9f; p.numObject.Value = 3; }),
                    Hold(p, "skeleton_KeyDown", "btnSkRight"), 200, Release(p),
                    (Action)(() => Assert.True(p.Visible)),
                    (Action)(() => ((Button)App.Get(p, "btnOK")).PerformClick()));

                // IN moves the eye along the look direction by 0.2 a tick; CCW (a positive turn about Y,
                // left-handed) swings the look toward +X as the eye steps left.
                Assert.True(eyeZ > -4f + 0.3f, "eye Z " + eyeZ);
                // The eye starts at Z -4 and moves 0.2 per tick. For example, three ticks give
                // -3.4, and (-3.4 + 4) / 0.2 = 3 with no fraction left.
                Assert.Equal(0f, (eyeZ + 4f) / 0.2f - (float)Math.Round((eyeZ + 4f) / 0.2f), 2);
                // A positive turn about Y swings the look direction toward +X.
                Assert.True(lookX > 0.01f, "look X " + lookX);
                // The eye stopped at 25 rather than reaching 25.1.
                Assert.Equal(25f, f.vEye.Z);
                // Skeleton 2 starts at X -2 and moves 0.25 per tick. For example, -1.5 gives
                // exactly 2 steps.
                Assert.True(skeletonX > -2f && Math.Abs((skeletonX + 2f) / 0.25f - Math.Round((skeletonX + 2f) / 0.25f)) < 0.01, "skeleton X " + skeletonX);
                // 19.9 + 0.25 = 20.15, which lies outside the exclusive ±20 bound, so the value
                // stays where it was.
                Assert.Equal(19.9f, f.skeletons[2].positionX);
                Assert.False(((Form)App.Get(f, "_frmPositioning")).Visible);

                // OK saved them: a new start restores them.
                frmMain g = App.Start();
                Assert.Equal(25f, g.vEye.Z);
                Assert.Equal(skeletonX, g.skeletons[1].positionX);
                Assert.Equal(19.9f, g.skeletons[2].positionX);
                // Run with no steps closes the form on its first tick, which ends this thread's
                // loop.
                App.Run(g);
            });
        }

        [Fact]
        public void DefaultPutsAllBack()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                var p = App.Get<frmPositioning>(f, "_frmPositioning");
                // These values are moved off their defaults so the reset has something to undo.
                f.skeletons[4].positionX = 7f;
                f.skeletons[4].staticYaw = 1f;
                f.vEye = new Vector3(3f, 2f, 1f);
                // Default asks for confirmation in a message box, so it goes through Modal and Yes
                // is clicked in that box's loop.
                App.Run(f,
                    App.Modal(f, () => App.Call(p, "btnDefault_Click", null, null)),
                    (Action)(() => App.Answer("Yes")));
                Assert.Equal(4f, f.skeletons[4].positionX);
                Assert.Equal(0f, f.skeletons[4].staticYaw);
                Assert.Equal(-4f, f.vEye.Z);
                Assert.Equal(0f, f.vEye.X);
            });
        }

        [Fact]
        public void FullScreenFillsTheScreenAndEscapeRestoresTheWindow()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                // The window's bounds are kept here to compare after Escape.
                System.Drawing.Rectangle window = f.Bounds, full = default(System.Drawing.Rectangle);
                FormBorderStyle style = FormBorderStyle.Sizable;
                bool menu = true;
                App.Run(f,
                    // F5 to the focused control while the scene renders (no window manager focuses it here).
                    (Action)(() => { f.ActiveControl.Focus(); App.Xdotool("key F5"); }),
                    600,
                    (Action)(() => { full = f.Bounds; style = f.FormBorderStyle; menu = ((Control)App.Get(f, "menuStrip1")).Visible; }),
                    (Action)(() => App.Xdotool("key Escape")),
                    600);
                Assert.Equal(FormBorderStyle.None, style);
                Assert.False(menu);
                // In full screen the form covers the whole screen of its monitor, with no border
                // and no menu.
                Assert.Equal(Screen.FromControl(f).Bounds, full);
                Assert.Equal(FormBorderStyle.Sizable, f.FormBorderStyle);
                Assert.Equal(window, f.Bounds);
            });
        }

        [Fact]
        public void SkeletonRules()
        {
            App.OnUiThread(() =>
            {
                frmMain f = App.Start();
                unitSkeleton s = f.skeletons[0];

                // Position bounds are exclusive at ±20; with a body Y stays above -10.
                s.positionX = 19.9f; s.positionX = 20f; s.positionX = -20f;
                // Both 20 and -20 are refused, so the last accepted value, 19.9, stays.
                Assert.Equal(19.9f, s.positionX);
                s.positionY = -19.5f;
                Assert.Equal(-19.5f, s.positionY);
                s.hasBody = true;
                s.positionY = -10f;
                // With a body, -10 is refused and the earlier -19.5 is kept.
                Assert.Equal(-19.5f, s.positionY);
                s.positionY = -9.5f;
                Assert.Equal(-9.5f, s.positionY);

                // Static angles wrap by one turn.
                s.staticYaw = 7f;
                // 7 lies outside one turn, so 2π is taken off, giving about 0.7168.
                Assert.Equal(7f - 6.2831855f, s.staticYaw, 4);
                s.staticPitch = -7f;
                Assert.Equal(-7f + 6.2831855f, s.staticPitch, 4);
                s.staticRoll = 6.2831855f;
                // Exactly one turn wraps to 0.
                Assert.Equal(0f, s.staticRoll, 4);

                // Inputs apply within [-1, 1] with their scales; outside, the raw value is kept
                // and the pose stays.
                s.Yaw = 0.5f;
                // Yaw 0.5 with a scale of 0.55 gives 0.275, added on top of the static yaw.
                Assert.Equal(0.275f + s.staticYaw, App.Get<Vector3>(s, "_skullYPR").X, 4);
                s.Yaw = 2f;
                // Out of range, the property still returns the raw 2 while the skull pose keeps
                // its previous 0.275.
                Assert.Equal(2f, s.Yaw);
                Assert.Equal(0.275f + s.staticYaw, App.Get<Vector3>(s, "_skullYPR").X, 4);
                s.JawPitch = 0.5f;
                // Jaw 0.5 with a scale of 0.35 gives 0.175.
                Assert.Equal(0.175f, App.Get<float>(s, "jawPosition"), 4);
                s.eyePitch = -1f;
                Assert.Equal(-0.3f, App.Get<Vector3>(s, "_eyesYPR").Y, 4);
                s.armRightElbow = 1f;
                // Elbow 1 bends the right arm by 2.6 on Z. The next case, lift -1, gives -1.4 on
                // the left arm's X.
                Assert.Equal(2.6f, App.Get<Vector3>(s, "_rightArmYPR").Z, 4);
                s.armLeftLift = -1f;
                Assert.Equal(-1.4f, App.Get<Vector3>(s, "_leftArmYPR").X, 4);
                App.Run(f);
            });
        }
    }
}
