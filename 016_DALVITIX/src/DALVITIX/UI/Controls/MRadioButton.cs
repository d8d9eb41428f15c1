/*
 * A radio button that draws its own glyph for each EnumRadioImage state: on or off (Checked), and
 * normal, hover while the mouse is over it, or press while the left button is held on it.
 */
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    public class MRadioButton : RadioButton
    {
        private readonly MToggleMouse mouse;

        public MRadioButton()
        {
            mouse = new MToggleMouse(this);
        }

        /// <summary>
        /// The state the button shows now.
        /// </summary>
        protected EnumRadioImage ImageState
        {
            get { return MToggleSkin.RadioImage(Checked, mouse.Hover, mouse.Press); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            MToggleSkin.Paint(this, e, MToggleSkin.RadioGlyph(ImageState), Focused && ShowFocusCues);
        }
    }
}
