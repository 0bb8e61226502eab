/*
 * Scales each recorded control of a form by the ratio of the form's current client size to the
 * size stored by controllInitializeSize, which must run before controlAutoSize.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 窗体控件按窗体大小等比缩放：先记录初始位置大小，再按当前大小与初始大小之比缩放
    /// </summary>
    class AutoResizeForm
    {
        private Size initSize;
        private Dictionary<Control, Rectangle> initBounds = new Dictionary<Control, Rectangle>();

        public void controllInitializeSize(Control form)
        {
            initSize = form.ClientSize;
            initBounds.Clear();
            record(form);
        }

        private void record(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                initBounds[control] = control.Bounds;
                record(control);
            }
        }

        public void controlAutoSize(Control form)
        {
            // Before initialization the stored size is zero, and returning here avoids dividing by
            // it.
            if (initSize.Width == 0 || initSize.Height == 0)
            {
                return;
            }
            float wScale = (float)form.ClientSize.Width / initSize.Width;
            float hScale = (float)form.ClientSize.Height / initSize.Height;
            foreach (KeyValuePair<Control, Rectangle> pair in initBounds)
            {
                // 停靠的控件、分隔面板与选项卡页由容器排布，不缩放
                if (pair.Key.Dock == DockStyle.None && !(pair.Key is SplitterPanel) && !(pair.Key is TabPage))
                {
                    Rectangle r = pair.Value;
                    // Bounds scale from the recorded values, not the current ones. With a width
                    // going from 800 to 1000, a control at X 40 with width 200 becomes X 50 with
                    // width 250, and the cast drops any fraction.
                    pair.Key.Bounds = new Rectangle((int)(r.X * wScale), (int)(r.Y * hScale), (int)(r.Width * wScale), (int)(r.Height * hScale));
                }
            }
        }
    }
}
