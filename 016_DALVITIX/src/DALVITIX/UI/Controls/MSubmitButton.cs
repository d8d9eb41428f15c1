/*
 * The button that closes a dialog (OK, Cancel, Apply, Help): an MCommonButton with a dark face, made
 * for the light grey text the dialogs give it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    public class MSubmitButton : MCommonButton
    {
        /// <summary>
        /// Gives a dialog's button its text and place, and the look of the dialogs' buttons: flat, light grey text
        /// on the drawn face.
        /// </summary>
        internal void Place(string text, int x, int y, AnchorStyles anchor)
        {
            Anchor = anchor;
            BackColor = Color.Transparent;
            BackgroundImageLayout = ImageLayout.Stretch;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            ForeColor = Color.FromArgb(193, 197, 199);
            Location = new Point(x, y);
            Size = new Size(75, 23);
            Text = text;
        }

        protected override Image CreateStateImage(EnumButtonImage state, Size size)
        {
            switch (state)
            {
                case EnumButtonImage.Hover:
                    return DrawFace(size, Color.FromArgb(88, 96, 102), Color.FromArgb(40, 44, 47), Color.Empty);
                case EnumButtonImage.Press:
                    return DrawFace(size, Color.FromArgb(44, 48, 52), Color.FromArgb(30, 32, 34), Color.Empty);
                case EnumButtonImage.Select:
                    return DrawFace(size, Color.FromArgb(66, 72, 77), Color.FromArgb(40, 44, 47), Color.FromArgb(0, 122, 204));
                case EnumButtonImage.Dim:
                    return DrawFace(size, Color.FromArgb(128, 132, 135), Color.FromArgb(104, 108, 110), Color.Empty);
                default:
                    return DrawFace(size, Color.FromArgb(66, 72, 77), Color.FromArgb(40, 44, 47), Color.Empty);
            }
        }
    }
}
