// Stand-in for SlimDX.DirectInput's keyboard, written for VirtualHaunt from its calls. There is no
// DirectInput here: the keyboard watches the program's own key messages through an
// IMessageFilter on the application. While it is acquired, a key counts as pressed while it is
// held, and once more at the next GetCurrentState after a press that was already released.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SlimDX.DirectInput
{
    [Flags] public enum CooperativeLevel { Exclusive = 1, Nonexclusive = 2, Foreground = 4, Background = 8 }

    public enum Key { Escape = Keys.Escape }

    public class DirectInput : IDisposable
    {
        public void Dispose() { }
    }

    public class KeyboardState
    {
        readonly HashSet<Keys> _pressed;

        internal KeyboardState(HashSet<Keys> pressed) { _pressed = pressed; }

        public bool IsPressed(Key key) { return _pressed.Contains((Keys)key); }
    }

    public class Keyboard : IMessageFilter, IDisposable
    {
        const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
        readonly HashSet<Keys> _down = new HashSet<Keys>();
        readonly HashSet<Keys> _pressedSinceRead = new HashSet<Keys>();
        bool _acquired;

        public Keyboard(DirectInput directInput) { }

        public Result SetCooperativeLevel(Control control, CooperativeLevel flags) { return Result.Success; }

        public Result Acquire()
        {
            if (!_acquired) Application.AddMessageFilter(this);
            _acquired = true;
            return Result.Success;
        }

        public Result Unacquire()
        {
            if (_acquired) Application.RemoveMessageFilter(this);
            _acquired = false;
            _down.Clear();
            _pressedSinceRead.Clear();
            return Result.Success;
        }

        public KeyboardState GetCurrentState()
        {
            var pressed = new HashSet<Keys>(_down);
            pressed.UnionWith(_pressedSinceRead);
            _pressedSinceRead.Clear();
            return new KeyboardState(pressed);
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            Keys key = (Keys)(m.WParam.ToInt64() & 0xFFFF);
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) { _down.Add(key); _pressedSinceRead.Add(key); }
            else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP) _down.Remove(key);
            return false;
        }

        public void Dispose() { Unacquire(); }
    }
}
