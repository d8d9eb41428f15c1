/*
 * A radio button that draws its own glyph for each EnumRadioImage state: on or off (Checked), and
 * normal, hover while the mouse is over it, or press while the left button is held on it.
 */
using System;
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    public class MRadioButton : RadioButton
    {
        private bool hover;

        private bool press;

        /// <summary>
        /// The state the button shows now.
        /// </summary>
        protected EnumRadioImage ImageState
        {
            get { return MToggleSkin.RadioImage(Checked, hover, press); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            MToggleSkin.Paint(this, e, MToggleSkin.RadioGlyph(ImageState), Focused && ShowFocusCues);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            press = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                press = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                press = false;
                Invalidate();
            }
            base.OnMouseUp(e);
        }
    }
}
