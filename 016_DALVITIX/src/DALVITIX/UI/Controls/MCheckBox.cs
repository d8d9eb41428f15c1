/*
 * A check box that draws its own glyph for each EnumCheckBoxImage state: on or off (Checked, so an
 * indeterminate box shows on), and normal, hover while the mouse is over it, or press while the left
 * button is held on it.
 */
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    public class MCheckBox : CheckBox
    {
        private readonly MToggleMouse mouse;

        public MCheckBox()
        {
            mouse = new MToggleMouse(this);
        }

        /// <summary>
        /// The state the box shows now.
        /// </summary>
        protected EnumCheckBoxImage ImageState
        {
            get { return MToggleSkin.CheckBoxImage(Checked, mouse.Hover, mouse.Press); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            MToggleSkin.Paint(this, e, MToggleSkin.CheckGlyph(ImageState), Focused && ShowFocusCues);
        }
    }
}
