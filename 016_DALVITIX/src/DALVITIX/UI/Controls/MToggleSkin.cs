/*
 * Draws MCheckBox and MRadioButton: the glyph of the state (on or off; normal, hover or press) at the
 * left, the text after it. Glyphs are 13 pixels square, the size the standard check box lays out its
 * text for, so AutoSize keeps working; each is drawn once and kept.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    internal static class MToggleSkin
    {
        private const int GlyphSize = 13;

        private const int TextGap = 4;

        private static readonly Dictionary<EnumCheckBoxImage, Image> checkGlyphs = new Dictionary<EnumCheckBoxImage, Image>();

        private static readonly Dictionary<EnumRadioImage, Image> radioGlyphs = new Dictionary<EnumRadioImage, Image>();

        internal static EnumCheckBoxImage CheckBoxImage(bool on, bool hover, bool press)
        {
            if (on)
                return press ? EnumCheckBoxImage.Press_On : hover ? EnumCheckBoxImage.Hover_On : EnumCheckBoxImage.Normal_On;
            return press ? EnumCheckBoxImage.Press_Off : hover ? EnumCheckBoxImage.Hover_Off : EnumCheckBoxImage.Normal_Off;
        }

        internal static EnumRadioImage RadioImage(bool on, bool hover, bool press)
        {
            if (on)
                return press ? EnumRadioImage.Press_On : hover ? EnumRadioImage.Hover_On : EnumRadioImage.Normal_On;
            return press ? EnumRadioImage.Press_Off : hover ? EnumRadioImage.Hover_Off : EnumRadioImage.Normal_Off;
        }

        internal static Image CheckGlyph(EnumCheckBoxImage state)
        {
            lock (checkGlyphs)
            {
                Image glyph;
                if (!checkGlyphs.TryGetValue(state, out glyph))
                {
                    bool on = state == EnumCheckBoxImage.Normal_On || state == EnumCheckBoxImage.Hover_On || state == EnumCheckBoxImage.Press_On;
                    int level = (state == EnumCheckBoxImage.Hover_On || state == EnumCheckBoxImage.Hover_Off) ? 1
                        : (state == EnumCheckBoxImage.Press_On || state == EnumCheckBoxImage.Press_Off) ? 2 : 0;
                    glyph = DrawGlyph(false, on, level);
                    checkGlyphs[state] = glyph;
                }
                return glyph;
            }
        }

        internal static Image RadioGlyph(EnumRadioImage state)
        {
            lock (radioGlyphs)
            {
                Image glyph;
                if (!radioGlyphs.TryGetValue(state, out glyph))
                {
                    bool on = state == EnumRadioImage.Normal_On || state == EnumRadioImage.Hover_On || state == EnumRadioImage.Press_On;
                    int level = (state == EnumRadioImage.Hover_On || state == EnumRadioImage.Hover_Off) ? 1
                        : (state == EnumRadioImage.Press_On || state == EnumRadioImage.Press_Off) ? 2 : 0;
                    glyph = DrawGlyph(true, on, level);
                    radioGlyphs[state] = glyph;
                }
                return glyph;
            }
        }

        /// <summary>
        /// level: 0 normal, 1 hover, 2 press.
        /// </summary>
        private static Image DrawGlyph(bool round, bool on, int level)
        {
            Color border = level == 0 ? Color.FromArgb(112, 112, 112) : level == 1 ? Color.FromArgb(0, 120, 215) : Color.FromArgb(0, 84, 153);
            Color fill = level == 0 ? Color.White : level == 1 ? Color.FromArgb(229, 241, 251) : Color.FromArgb(204, 228, 247);
            Color mark = level == 0 ? Color.FromArgb(32, 32, 32) : border;
            Bitmap bitmap = new Bitmap(GlyphSize, GlyphSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (SolidBrush fillBrush = new SolidBrush(fill))
            using (Pen borderPen = new Pen(border))
            {
                if (round)
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillEllipse(fillBrush, 0, 0, GlyphSize - 1, GlyphSize - 1);
                    g.DrawEllipse(borderPen, 0, 0, GlyphSize - 1, GlyphSize - 1);
                    if (on)
                    {
                        using (SolidBrush markBrush = new SolidBrush(mark))
                        {
                            g.FillEllipse(markBrush, 3.5f, 3.5f, GlyphSize - 8f, GlyphSize - 8f);
                        }
                    }
                }
                else
                {
                    g.FillRectangle(fillBrush, 0, 0, GlyphSize, GlyphSize);
                    g.DrawRectangle(borderPen, 0, 0, GlyphSize - 1, GlyphSize - 1);
                    if (on)
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        using (Pen markPen = new Pen(mark, 2f))
                        {
                            g.DrawLines(markPen, new[] { new PointF(3f, 6.5f), new PointF(5.5f, 9f), new PointF(10f, 3.5f) });
                        }
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Paints the glyph and the text of a check box or radio button whose background is
        /// already painted; a disabled control gets a greyed glyph and grey text, and showFocus
        /// draws the focus rectangle around the text.
        /// </summary>
        internal static void Paint(ButtonBase control, PaintEventArgs e, Image glyph, bool showFocus)
        {
            Graphics g = e.Graphics;
            Rectangle client = control.ClientRectangle;
            int glyphTop = (client.Height - GlyphSize) / 2;
            if (control.Enabled)
                g.DrawImage(glyph, 0, glyphTop, GlyphSize, GlyphSize);
            else
                ControlPaint.DrawImageDisabled(g, glyph, 0, glyphTop, SystemColors.Control);

            Rectangle textRect = new Rectangle(GlyphSize + TextGap, 0, client.Width - GlyphSize - TextGap, client.Height);
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            Color textColor = control.Enabled ? control.ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(g, control.Text, control.Font, textRect, textColor, flags);

            if (showFocus && textRect.Width > 0)
            {
                Size textSize = TextRenderer.MeasureText(g, control.Text, control.Font, textRect.Size, flags);
                int width = System.Math.Min(textSize.Width, textRect.Width);
                Rectangle focus = new Rectangle(textRect.X - 1, (client.Height - textSize.Height) / 2, width + 2, textSize.Height);
                ControlPaint.DrawFocusRectangle(g, focus);
            }
        }
    }
}
