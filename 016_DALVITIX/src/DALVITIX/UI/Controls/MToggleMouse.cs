/*
 * Follows the mouse over a check box or radio button: hover while the mouse is over it, press while the
 * left button is held on it; the control is redrawn at each change.
 */
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    internal class MToggleMouse
    {
        internal bool Hover { get; private set; }

        internal bool Press { get; private set; }

        internal MToggleMouse(Control control)
        {
            control.MouseEnter += (s, e) => { Hover = true; control.Invalidate(); };
            control.MouseLeave += (s, e) => { Hover = false; Press = false; control.Invalidate(); };
            control.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) { Press = true; control.Invalidate(); } };
            control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Left) { Press = false; control.Invalidate(); } };
        }
    }
}
