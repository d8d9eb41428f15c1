/*
 * Appends text in a colour to a RichTextBox, leaving the colour for later text as it was.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DALVITIX
{
    public static class RichTextBoxExtensions
    {
        public static void AppendText(this RichTextBox box, string text, Color color)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            Color previous = box.SelectionColor;
            box.SelectionColor = color;
            box.AppendText(text);
            box.SelectionColor = previous;
        }
    }
}
