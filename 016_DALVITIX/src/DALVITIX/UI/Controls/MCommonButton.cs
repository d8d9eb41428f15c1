/*
 * A flat button that shows one picture for each EnumButtonImage state: Normal, Hover while the mouse
 * is over it, Press while the left button is held on it, Select while it is its form's default
 * button, and Dim while it is disabled. The pictures are drawn to the button's size and put in
 * BackgroundImage once the control is created (the designer's BackgroundImage shows until then).
 * MCommonButton has a light face for dark text; MSubmitButton overrides CreateStateImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DALVITIX.UI.Controls
{
    public class MCommonButton : Button
    {
        private readonly Dictionary<EnumButtonImage, Image> stateImages = new Dictionary<EnumButtonImage, Image>();

        private bool hover;

        private bool press;

        /// <summary>
        /// The state the button shows now; disabled wins over pressed, pressed over hover, hover
        /// over default.
        /// </summary>
        protected EnumButtonImage ImageState
        {
            get
            {
                if (!Enabled)
                    return EnumButtonImage.Dim;
                if (press)
                    return EnumButtonImage.Press;
                if (hover)
                    return EnumButtonImage.Hover;
                if (IsDefault)
                    return EnumButtonImage.Select;
                return EnumButtonImage.Normal;
            }
        }

        /// <summary>
        /// Draws the picture of one state at the given size.
        /// </summary>
        protected virtual Image CreateStateImage(EnumButtonImage state, Size size)
        {
            switch (state)
            {
                case EnumButtonImage.Hover:
                    return DrawFace(size, Color.FromArgb(222, 234, 246), Color.FromArgb(90, 150, 210), Color.Empty);
                case EnumButtonImage.Press:
                    return DrawFace(size, Color.FromArgb(200, 216, 232), Color.FromArgb(60, 120, 190), Color.Empty);
                case EnumButtonImage.Select:
                    return DrawFace(size, Color.FromArgb(236, 238, 240), Color.FromArgb(60, 120, 190), Color.FromArgb(150, 190, 230));
                case EnumButtonImage.Dim:
                    return DrawFace(size, Color.FromArgb(244, 244, 244), Color.FromArgb(200, 200, 200), Color.Empty);
                default:
                    return DrawFace(size, Color.FromArgb(236, 238, 240), Color.FromArgb(160, 166, 170), Color.Empty);
            }
        }

        /// <summary>
        /// A face lit from the top, with a one-pixel border and, unless accent is Color.Empty, a
        /// second line just inside it.
        /// </summary>
        protected static Bitmap DrawFace(Size size, Color face, Color border, Color accent)
        {
            int width = Math.Max(size.Width, 2);
            int height = Math.Max(size.Height, 2);
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle rect = new Rectangle(0, 0, width, height);
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, ControlPaint.Light(face, 0.5f), face, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect);
                }
                using (Pen pen = new Pen(border))
                {
                    g.DrawRectangle(pen, 0, 0, width - 1, height - 1);
                }
                if (accent != Color.Empty && width > 3 && height > 3)
                {
                    using (Pen pen = new Pen(accent))
                    {
                        g.DrawRectangle(pen, 1, 1, width - 3, height - 3);
                    }
                }
            }
            return bitmap;
        }

        private void UpdateImage()
        {
            if (!IsHandleCreated || IsDisposed)
                return;
            EnumButtonImage state = ImageState;
            Image image;
            if (!stateImages.TryGetValue(state, out image))
            {
                image = CreateStateImage(state, Size);
                stateImages[state] = image;
            }
            if (BackgroundImage != image)
                BackgroundImage = image;
        }

        private void ClearImages()
        {
            foreach (Image image in stateImages.Values)
            {
                if (BackgroundImage == image)
                    BackgroundImage = null;
                image.Dispose();
            }
            stateImages.Clear();
        }

        public override void NotifyDefault(bool value)
        {
            base.NotifyDefault(value);
            UpdateImage();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            UpdateImage();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (IsHandleCreated)
            {
                ClearImages();
                UpdateImage();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled)
                press = false;
            base.OnEnabledChanged(e);
            UpdateImage();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            UpdateImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            press = false;
            UpdateImage();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                press = true;
                UpdateImage();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                press = false;
                UpdateImage();
            }
            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ClearImages();
            base.Dispose(disposing);
        }
    }
}
