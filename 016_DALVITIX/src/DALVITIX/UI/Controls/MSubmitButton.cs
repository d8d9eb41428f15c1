/*
 * The button that closes a dialog (OK, Cancel, Apply, Help): an MCommonButton with a dark face, made
 * for the light grey text the dialogs give it.
 */
using System.Drawing;

namespace DALVITIX.UI.Controls
{
    public class MSubmitButton : MCommonButton
    {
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
