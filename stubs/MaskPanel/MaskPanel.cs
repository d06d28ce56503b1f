// Stand-in for MaskPanel.MaskPanel, a see-through "loading" panel: a Panel whose Opacity (0-255) is
// the alpha of its BackColor, with a Load event raised when it is first created.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskPanel
{
    public class MaskPanel : Panel
    {
        private int opacity = 255;

        public MaskPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>Raised once, when the panel is first created (shown).</summary>
        public event EventHandler Load;

        /// <summary>0 (clear) to 255 (solid): the alpha of BackColor.</summary>
        public int Opacity
        {
            get { return opacity; }
            set
            {
                opacity = Math.Max(0, Math.Min(255, value));
                BackColor = BackColor;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = Color.FromArgb(opacity, value); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Load?.Invoke(this, EventArgs.Empty);
        }
    }
}
