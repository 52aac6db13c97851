/*
 * Draws a compact caption strip with a vertical gradient, an optional title and one toggle button
 * at its right edge. The button flips the caption's IsAutoHide flag and raises AutoHideChanged.
 * The button never stores its own state: its Image getter reads the owning caption's IsAutoHide
 * each time, so one flag drives both the event and the picture shown. The button is created lazily
 * on first use, typically during the first layout, and is placed again on every layout pass.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Autohide pane/control header control.
    /// Modified from DockBase DockPaneCaption.cs to get a small theme sensitive header for the auto-hiding
    /// controls in ExplorerControl.
    /// </summary>
    class AutoHideCaption : Control
    {
        #region Constants
        private const int _ButtonGapTop = 2;
        const int _ButtonGapBottom = 1;
        const int _ButtonGapBetween = 1;
        const int _ButtonGapLeft = 1;
        private const int _ButtonGapRight = 2;
        #endregion

        #region Embedded bitmaps
        /// <summary>
        /// Static cache, so every caption instance shares one bitmap, loaded from resources on
        /// first access.
        /// </summary>
        private static Bitmap _imageButtonAutoHide = null;
        private static Bitmap ImageButtonAutoHide
        {
            get
            {
                if (_imageButtonAutoHide == null)
                {
                    _imageButtonAutoHide = Properties.Resources.autohide;
                }
                return _imageButtonAutoHide;
            }
        }

        /// <summary>
        /// Shown while IsAutoHide is false; the auto-hide bitmap is shown while it is true.
        /// </summary>
        private static Bitmap _imageButtonDock = null;
        private static Bitmap ImageButtonDock
        {
            get
            {
                if (_imageButtonDock == null)
                {
                    _imageButtonDock = Properties.Resources.dock;
                }
                return _imageButtonDock;
            }
        }
        #endregion

        #region Private members
        private AutoHideButton m_buttonAutoHide;
        private IContainer m_components;
        private ToolTip m_toolTip;
        /// <summary>
        /// First access builds the button, wires its Click to AutoHide_Click and adds it as a child
        /// control, so any caller, including layout and painting, brings it into existence.
        /// </summary>
        private AutoHideButton ButtonAutoHide
        {
            get
            {
                if (m_buttonAutoHide == null)
                {
                    m_buttonAutoHide = new AutoHideButton(this, ImageButtonDock, ImageButtonAutoHide);
                    m_buttonAutoHide.Click += new EventHandler(AutoHide_Click);
                    Controls.Add(m_buttonAutoHide);
                }

                return m_buttonAutoHide;
            }
        }
        private IContainer Components
        {
            get { return m_components; }
        }

        #endregion

        string _Title = string.Empty;

        public AutoHideCaption()
        {
            SuspendLayout();
            // The container owns the tooltip, so disposing Components in Dispose also disposes the
            // tooltip.
            m_components = new System.ComponentModel.Container();
            m_toolTip = new ToolTip(Components);
            ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Components.Dispose();

            base.Dispose(disposing);
        }

        #region constants
        private static int ButtonGapTop
        {
            get { return _ButtonGapTop; }
        }

        private static int ButtonGapBottom
        {
            get { return _ButtonGapBottom; }
        }


        private static int ButtonGapLeft
        {
            get { return _ButtonGapLeft; }
        }

        private static int ButtonGapRight
        {
            get { return _ButtonGapRight; }
        }

        private static int ButtonGapBetween
        {
            get { return _ButtonGapBetween; }
        }

        /// <summary>
        /// Factor 0.5 at position 0 means the top of the gradient already sits halfway from the
        /// begin colour to the end colour, and it reaches the full end colour at the bottom.
        /// </summary>
        private static Blend _activeBackColorGradientBlend = null;
        private static Blend ActiveBackColorGradientBlend
        {
            get
            {
                if (_activeBackColorGradientBlend == null)
                {
                    Blend blend = new Blend(2);
                    blend.Factors = new float[] { 0.5F, 1.0F };
                    blend.Positions = new float[] { 0.0F, 1.0F };
                    _activeBackColorGradientBlend = blend;
                }

                return _activeBackColorGradientBlend;
            }
        }

        private bool _IsAutoHide = false;
        public bool IsAutoHide
        {
            get { return _IsAutoHide; }
            set { _IsAutoHide = value; }
        }

        private static Color ActiveBackColorGradientBegin
        {
            get { return SystemColors.GradientActiveCaption; }
        }

        private static Color ActiveBackColorGradientEnd
        {
            get { return SystemColors.ActiveCaption; }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawCaption(e.Graphics);
        }

        private void DrawCaption(Graphics g)
        {
            // A zero-width or zero-height rectangle cannot be used to build the gradient brush, so
            // painting stops before any brush is created.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ActiveBackColorGradientBegin, ActiveBackColorGradientEnd, LinearGradientMode.Vertical))
            {
                brush.Blend = ActiveBackColorGradientBlend;
                g.FillRectangle(brush, ClientRectangle);
            }

            SetCaptionTitle(g);
            
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }


        private void SetCaptionTitle(Graphics g)
        {
            // Nothing is drawn for a null or empty title. Otherwise the text starts 2 pixels right
            // and 3 pixels down from the client origin, using the control's Font.
            if (!string.IsNullOrEmpty(_Title))
            {
                Rectangle r = ClientRectangle;
                r.X += 2;
                r.Y += 3;
                Point p = new Point(r.X, r.Y);
                g.DrawString(_Title, this.Font, SystemBrushes.WindowText, p);
            }
        }


        protected override void OnLayout(LayoutEventArgs levent)
        {
            // The button is positioned before the base layout runs, so it already has its final
            // bounds when child layout happens.
            SetButtonsPosition();
            base.OnLayout (levent);
        }


        /// <summary>
        /// Updates the button's hover state and position, then schedules a repaint of the caption.
        /// </summary>
        protected void OnRefreshChanges()
        {
            SetButtons();
            Invalidate();
        }

        private void SetButtons()
        {
            ButtonAutoHide.RefreshChanges();
            SetButtonsPosition();
        }

        private void SetButtonsPosition()
        {
            Rectangle rectCaption = ClientRectangle;

            // assume all of the images are the same size, so we preoccupy ourselves only
            // with the height of the image
            int height = ButtonAutoHide.Image.Height;
            // Example: a caption 25 pixels tall gives 25 - 2 - 1 = 22 pixels for the button.
            int heightButton = rectCaption.Height - ButtonGapTop - ButtonGapBottom;
            int widthButton = ButtonAutoHide.Image.Width;
            if (height < heightButton)
            {
                // Integer division: with a 16x16 image and 22 available pixels, 22 / 16 = 1, so
                // the width stays 16 while the height becomes 22. When the image is at least as
                // tall as the space, the image size is kept unchanged.
                widthButton *= heightButton / height;
                height = heightButton;
            }

            System.Drawing.Size sizeButton = new System.Drawing.Size(widthButton, height);

            // The left edge is taken from the button's current Width, not from widthButton,
            // measured back from the right edge less the right gap.
            int x = rectCaption.X + rectCaption.Width - 1 - ButtonGapRight - ButtonAutoHide.Width;
            int y = rectCaption.Y + ButtonGapTop;
            System.Drawing.Point point = new System.Drawing.Point(x, y);
            ButtonAutoHide.Bounds = new Rectangle(point, sizeButton);
        }

        public event EventHandler AutoHideChanged;

        private void AutoHide_Click(object sender, EventArgs e)
        {
            // Toggling the flag here also changes which bitmap the button returns. Refresh
            // repaints immediately, so the new image is visible before subscribers run.
            IsAutoHide = !(IsAutoHide);
            Refresh();

            // Subscribers receive the button's click EventArgs, with the caption as sender.
            if (AutoHideChanged != null)
                AutoHideChanged(this, e);
        }

        /// <summary>
        /// Nested button that reads the caption's IsAutoHide to choose between the dock bitmap and
        /// the auto-hide bitmap.
        /// </summary>
        [TranslationAttribute("core", "GX/Controls")]
        private sealed class AutoHideButton : AutoHideButtonBase
        {
            private Bitmap m_image, m_imageAutoHide;
            private AutoHideCaption m_dockPaneCaption;
            public AutoHideButton(AutoHideCaption dockPaneCaption, Bitmap image, Bitmap imageAutoHide)
            {
                m_dockPaneCaption = dockPaneCaption;
                m_image = image;
                m_imageAutoHide = imageAutoHide;
                // Runs while the button has no parent yet. It only syncs the hover flag with the
                // current mouse position.
                RefreshChanges();
            }

            private AutoHideCaption DockPaneCaption
            {
                get { return m_dockPaneCaption; }
            }

            public bool IsAutoHide
            {
                get { return DockPaneCaption.IsAutoHide; }
            }

            public override Bitmap Image
            {
                get { return IsAutoHide ? m_imageAutoHide : m_image; }
            }
        }

        /// <summary>
        /// Base button with a transparent background. It tracks mouse hover and repaints only when
        /// the hover state actually changes.
        /// </summary>
        internal abstract class AutoHideButtonBase : Control
        {
            private bool m_isMouseOver;
            protected AutoHideButtonBase()
            {
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
            }

            public abstract Bitmap Image { get; }

            protected bool IsMouseOver
            {
                get { return m_isMouseOver; }
                private set
                {
                    // Returning early on an unchanged value avoids redundant Invalidate calls from
                    // frequent mouse-move events.
                    if (m_isMouseOver == value)
                        return;

                    m_isMouseOver = value;
                    Invalidate();
                }
            }

            protected override System.Drawing.Size DefaultSize
            {
                // The default size comes from the auto-hide bitmap, whatever image the subclass
                // returns.
                get { return ImageButtonAutoHide.Size; }
            }


            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // Hover is recomputed on every move, because a move can happen with the pointer
                // outside the client area, for example while a mouse button is held.
                bool isMouseOver = ClientRectangle.Contains(e.X, e.Y);

                if (IsMouseOver != isMouseOver)
                    IsMouseOver = isMouseOver;
                    
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);

                if (!IsMouseOver)
                    IsMouseOver = true;
                    
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);

                if (IsMouseOver)
                    IsMouseOver = false;
                    
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // A one-pixel frame, inset by 1, is drawn in ForeColor only while hovered and
                // enabled.
                if (IsMouseOver && Enabled)
                {
                    using (Pen pen = new Pen(ForeColor))
                    {
                        e.Graphics.DrawRectangle(pen, System.Drawing.Rectangle.Inflate(ClientRectangle, -1, -1));
                    }
                }

                using (ImageAttributes imageAttr = new ImageAttributes())
                {
                    ColorMap[] colorMap = new ColorMap[2];
                    colorMap[0] = new ColorMap();
                    // Pure black pixels in the bitmap are recoloured to ForeColor. Whatever colour
                    // the top-left pixel has is treated as the background and made transparent.
                    colorMap[0].OldColor = Color.FromArgb(0, 0, 0);
                    colorMap[0].NewColor = ForeColor;
                    colorMap[1] = new ColorMap();
                    colorMap[1].OldColor = Image.GetPixel(0, 0);
                    colorMap[1].NewColor = Color.Transparent;

                    imageAttr.SetRemapTable(colorMap);

                    // The image is drawn at its natural size at the top-left, even when layout
                    // made the button larger.
                    e.Graphics.DrawImage(Image, new System.Drawing.Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, imageAttr);
                }

                base.OnPaint(e);
            }


            public void RefreshChanges()
            {
                // Returns early once disposed, before PointToClient or ClientRectangle are used.
                if (IsDisposed)
                    return;

                // MousePosition is in screen coordinates, so it is converted to client coordinates
                // before the containment test.
                bool isMouseOver = ClientRectangle.Contains(PointToClient(MousePosition));
                if (isMouseOver != IsMouseOver)
                    IsMouseOver = isMouseOver;
            }
        }

        /// <summary>
        /// Needed for the translation manager
        /// </summary>
        /// <param name="stringToBeTranslated"></param>
        /// <returns></returns>
        public static string _n(string stringToBeTranslated)
        {
            // Returns the argument unchanged, so wrapping a string in this call has no effect at
            // run time.
            return stringToBeTranslated;
        }
    }

}
