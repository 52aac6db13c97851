/*
 * Provides a fixed-height strip panel that, when placed directly on a form with a sizable border,
 * draws a sizing grip in its bottom-right corner and reports that corner as a bottom-right sizing
 * area. The constructor pins the height to 47 by setting both base size limits. The public
 * MaximumSize, MinimumSize and BorderStyle hide the base properties with setters that ignore
 * values, so only RealMaximumSize, RealMinimumSize and the protected Clear methods change the
 * limits. OnPaint and WndProc use the same parent-form test, so the grip is hit-tested only where
 * it is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Ixritra.GX.Controls
{
    [ToolboxBitmap(typeof(PanelControl), "PanelControl.bmp")]
    [ToolboxItem(true)]
    public class PanelControl : Panel
    {
        private IContainer components = null;
        /// <summary>
        /// Hit-test result returned for WM_NCHITTEST when the pointer is in the grip corner.
        /// </summary>
        private const int HTBOTTOMRIGHT = 17;
        private const int WM_NCHITTEST = 0x84;
        private const int WM_SIZE = 0x5;

        // These rectangles simulate the "squares" seen when a form with no FormBorderStyle exhibits
        // a sizing grip at its bottom-right corner. These squares are relative to the bottom-right
        // corner of the form.
        private Rectangle[] sizeGripRectangles = new Rectangle[]  { 
            new Rectangle(8, 0, 2, 2), 
            new Rectangle(8, 4, 2, 2), 
            new Rectangle(8, 8, 2, 2), 
            new Rectangle(4, 4, 2, 2), 
            new Rectangle(4, 8, 2, 2), 
            new Rectangle(0, 8, 2, 2) 
        };

        /// <summary>
        /// Starts as the system control colour darkened by 15 per channel and clamped at 0, so a
        /// control colour of (240,240,240) gives (225,225,225).
        /// </summary>
        Color _BackColor = Color.FromArgb(Math.Max(0, SystemColors.Control.R - 15), Math.Max(0, SystemColors.Control.G - 15), Math.Max(0, SystemColors.Control.B - 15));

        public PanelControl()
        {
            // Equal minimum and maximum heights fix the height at 47 while the width may range up
            // to 10000. Base is written directly because the hidden size setters discard values.
            base.MaximumSize = new Size(10000, 47);
            base.MinimumSize = new Size(0, 47);
            base.BorderStyle = BorderStyle.None;
            Margin = new Padding(0, 10, 0, 10);
            Padding = new Padding(12, 2, 18, 7);

            InitializeComponent();
        }

        [DefaultValue(typeof(Padding), "0, 10, 0, 10")]
        public new Padding Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        [DefaultValue(typeof(Padding), "12, 2, 18, 7")]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        [DefaultValue(BorderStyle.None)]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            // Assignments are discarded, so the border stays None as set in the constructor.
            set { }
        }

        /// <summary>
        /// Lets derived controls drop a size limit, since the public setters cannot.
        /// </summary>
        protected void ClearMaximumSize()
        {
            base.MaximumSize = new Size(0, 0);
        }

        protected void ClearMinimumSize()
        {
            base.MinimumSize = new Size(0, 0);
        }

        /// <summary>
        /// Designer-visible way to change the limit; the setter writes the base property that the
        /// hidden MaximumSize refuses.
        /// </summary>
        [DefaultValue(typeof(Size), "10000, 47")]
        [Browsable(true)]
        [Category("Layout")]
        [Description("Changes the MaximumSize property. That property is read-only to prevent accidental overrides in designers.")]
        public Size RealMaximumSize
        {
            get { return MaximumSize; }
            set { base.MaximumSize = value; }
        }

        [DefaultValue(typeof(Size), "0, 47")]
        [Browsable(true)]
        [Category("Layout")]
        [Description("Changes the MinimumSize property. That property is read-only to prevent accidental overrides in designers.")]
        public Size RealMinimumSize
        {
            get { return MinimumSize; }
            set { base.MinimumSize = value; }
        }

        [DefaultValue(typeof(Size), "10000, 47")]
        public new Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { }
        }

        [DefaultValue(typeof(Size), "0, 47")]
        public new Size MinimumSize
        { 
            get { return base.MinimumSize; }
            set { }
        }

        /// <summary>
        /// Both accessors use _BackColor without calling base, so any code that reads BackColor
        /// gets the darkened default or the last assigned value.
        /// </summary>
        public override Color BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Parent is Form)
            {
                if (((Form)Parent).FormBorderStyle == FormBorderStyle.Sizable || ((Form)Parent).FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    // X is 12 pixels left of the right edge and Bottom equals Height, so the loop
                    // offset places the squares relative to the bottom-right corner.
                    Rectangle sizeGripBounds = new Rectangle(Width - 12, Height - 16, 16, 16);
                    

                    // Derive the sizing grip rectangles from the array of constants above
                    Rectangle[] highlights = new Rectangle[sizeGripRectangles.Length];
                    Rectangle[] shadows = new Rectangle[sizeGripRectangles.Length];
                    for (int i = 0; i < sizeGripRectangles.Length; i++)
                    {
                        Rectangle r = sizeGripRectangles[i];
                        // A square at (x,y) moves to (Width-12+x, Height-12+y), so the (8,8)
                        // square lands at (Width-4, Height-4).
                        r.Offset(sizeGripBounds.X, sizeGripBounds.Bottom - 12);
                        highlights[i] = r;
                        // Shadows are shifted one pixel up and left and are filled after the
                        // highlights. Each highlight stays visible only below and right of its
                        // shadow, giving a raised look.
                        r.Offset(-1, -1);
                        shadows[i] = r;
                    }
                    e.Graphics.FillRectangles(SystemBrushes.ButtonHighlight, highlights);
                    e.Graphics.FillRectangles(SystemBrushes.ButtonShadow, shadows);
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (Parent is Form)
            {
                if (((Form)Parent).FormBorderStyle == FormBorderStyle.Sizable || ((Form)Parent).FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {

                    switch (m.Msg)
                    {
                        // The grip moves with the corner, so the whole panel is repainted, and the
                        // message still reaches base.WndProc.
                        case WM_SIZE:
                            // Invalidate on resize so render is drawn
                            Invalidate();
                            break;
                        case WM_NCHITTEST:
                            // LParam packs screen x in the low word and y in the high word, which
                            // Point(int) splits. The point is converted to the form's client
                            // space, where Bounds also lies because the parent is the form.
                            Point posInForm = FindForm().PointToClient(new Point((int)m.LParam.ToInt64()));

                            int mousex = posInForm.X;
                            int mousey = posInForm.Y;
                            Rectangle fullArea = Bounds;

                            // check if it is in the corner, if it is, then resize
                            if (mousex >= fullArea.X + fullArea.Width - 12 &&
                                mousex <= fullArea.X + fullArea.Width &&
                                mousey >= fullArea.Y + fullArea.Height - 12 &&
                                mousey <= fullArea.Y + fullArea.Height)
                            {

                                // Returning here skips base.WndProc, so a point in the 12 by 12
                                // corner (edges inclusive) is reported as a bottom-right sizing
                                // border instead of the panel's client area.
                                m.Result = new IntPtr(HTBOTTOMRIGHT);
                                return;
                            }
                            break;
                    }
                }
            }
            base.WndProc(ref m);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelControl
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
