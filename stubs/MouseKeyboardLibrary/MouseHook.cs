// Stand-in for MouseKeyboardLibrary.MouseHook (a global mouse hook). Here it sees this process's
// mouse messages through an IMessageFilter and raises MouseUp for every button release.
using System.Windows.Forms;

namespace MouseKeyboardLibrary
{
    public class MouseHook
    {
        private const int WM_LBUTTONUP = 0x0202, WM_RBUTTONUP = 0x0205, WM_MBUTTONUP = 0x0208;

        private class Filter : IMessageFilter
        {
            public MouseHook Hook;

            public bool PreFilterMessage(ref Message m)
            {
                MouseButtons button;
                switch (m.Msg)
                {
                    case WM_LBUTTONUP: button = MouseButtons.Left; break;
                    case WM_RBUTTONUP: button = MouseButtons.Right; break;
                    case WM_MBUTTONUP: button = MouseButtons.Middle; break;
                    default: return false;
                }
                System.Drawing.Point at = Control.MousePosition;
                Hook.MouseUp?.Invoke(Hook, new MouseEventArgs(button, 1, at.X, at.Y, 0));
                return false; // the message still goes to its window
            }
        }

        private Filter filter;

        /// <summary>Raised after any mouse button is released over a window of this process (screen coordinates).</summary>
        public event MouseEventHandler MouseUp;

        public void Start()
        {
            if (filter != null) return;
            filter = new Filter { Hook = this };
            Application.AddMessageFilter(filter);
        }

        public void Stop()
        {
            if (filter == null) return;
            Application.RemoveMessageFilter(filter);
            filter = null;
        }
    }
}
