using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpringEmbedders.Microsoft.Win32
{
    public delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e);

    /// <summary>
    /// A mouse event anywhere in the program. X and Y are screen coordinates.
    /// </summary>
    public class MouseHookEventArgs : MouseEventArgs
    {
        public MouseHookEventArgs(MouseButtons button, int x, int y)
            : base(button, 0, x, y, 0)
        {
        }
    }

    /// <summary>
    /// Reports mouse moves and button releases over every window of the program, before the
    /// window under the mouse handles them.
    /// </summary>
    public class MouseHook : IMessageFilter
    {
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONUP = 0x202;
        private const int WM_RBUTTONUP = 0x205;
        private const int WM_MBUTTONUP = 0x208;

        public event MouseHookEventHandler MouseMove;
        public event MouseHookEventHandler MouseUp;

        public void Install()
        {
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            MouseHookEventHandler handler;
            MouseButtons button = MouseButtons.None;
            switch (m.Msg)
            {
                case WM_MOUSEMOVE: handler = MouseMove; break;
                case WM_LBUTTONUP: handler = MouseUp; button = MouseButtons.Left; break;
                case WM_RBUTTONUP: handler = MouseUp; button = MouseButtons.Right; break;
                case WM_MBUTTONUP: handler = MouseUp; button = MouseButtons.Middle; break;
                default: return false;
            }
            Control window = Control.FromHandle(m.HWnd);
            if (handler != null && window != null)
            {
                // lParam holds the client coordinates as two signed 16-bit values.
                int lParam = (int)m.LParam.ToInt64();
                Point p = window.PointToScreen(new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16)));
                handler(this, new MouseHookEventArgs(button, p.X, p.Y));
            }
            return false;
        }
    }
}
