using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixritra.GX.Controls.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
	/// Pattern editing control.
	/// </summary>
    /// <remarks>
    /// <para>
    /// This Gx.Controls.PatternEditControl class is a companion to the Gx.MFC.PatternEditControl class.
    /// The functional differences are explained in those class descriptions. It is recommended
    /// that you read the comments for both classes carefully to ensure optimum usage.
    /// </para>
    /// <para>
	/// On control activation, the event handler calls bPatternGui to allow users to adjust
	/// pattern and the variables iPatNum, dPatSize, iPatThickness, dPatDensity, iPatColor
	/// and iPatBackColor are updated.  This control is based on 3D Legacy ActivePattern
    /// functionality and shares the same user interface.
    /// </para>
    /// </remarks>
    [System.Drawing.ToolboxBitmap(typeof(PatternEditControl), "PatternEditControl.bmp"), System.ComponentModel.ToolboxItem(true), Designer(typeof(DesignContainerControlDesigner))]
	[TranslationAttribute("core", "GX/Controls")]	
    public class PatternEditControl : BaseControl, IDesignContainerControl
    {
        /// <summary>
        /// Stores Pattern number
        /// </summary>
        private int m_iPatNum;

        /// <summary>
        /// Stores Pattern size
        /// </summary>
        double m_dPatSize = -1.0e32;

        /// <summary>
        /// Stores Pattern thickness
        /// </summary>
        int m_iPatThickness = -2147483647;

        /// <summary>
        /// Stores Pattern density
        /// </summary>
        double m_dPatDensity = -1.0e32;

        /// <summary>
        /// Stores Pattern color
        /// </summary>
        int m_iPatColor;

        /// <summary>
        /// Stores Pattern background color
        /// </summary>
        int m_iPatBackColor;

        /// <summary>
        /// Pattern button
        /// </summary>
        private System.Windows.Forms.Button m_btPattern;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        Color m_BackColor = Color.Transparent;
        /// <summary>
        /// m_iPatColor stays 0 until PatternColor or SetPattern assigns it, even though this starts
        /// black, so the button shows "None".
        /// </summary>
        Color m_PatColor = Color.Black;

        /// <summary>
		/// Constructor
		/// </summary>
        public PatternEditControl()
        {
            ClearMaximumSize();
            
            // This call is required by the Windows Form Designer.
			InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatternEditControl));
            this.m_btPattern = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_btPattern
            // 
            resources.ApplyResources(this.m_btPattern, "m_btPattern");
            this.m_btPattern.Name = "m_btPattern";
            this.m_btPattern.UseVisualStyleBackColor = true;
            this.m_btPattern.Paint += new System.Windows.Forms.PaintEventHandler(this.m_btPattern_Paint);
            this.m_btPattern.Click += new System.EventHandler(this.m_btPattern_Click);
            // 
            // PatternEditControl
            // 
            this.Controls.Add(this.m_btPattern);
            resources.ApplyResources(this, "$this");
            this.Name = "PatternEditControl";
            this.ResumeLayout(false);

        }

        #endregion

        private string SYSGroupName { get { return "MUST_FIX.THIS"; } }

        #region Public Methods and Properties

        /// <summary>
        /// The colour is packed as B + 256·G + 65536·R + 33554432. Black gives 33554432 and pure
        /// red gives 50266112. Any colour set here is therefore non-zero and never reads as "None"
        /// when painting. The getter returns only the last Color assigned here, not values from
        /// SetPattern or the dialog.
        /// </summary>
        [Category("GX_Parameters"), Browsable(true), Description("Sets the default pattern colour.")]
        public Color PatternColor { get { return m_PatColor; } set { m_PatColor = value; m_iPatColor = m_PatColor.B + 256 * (m_PatColor.G + 256 * (m_PatColor.R + 512)); } }

        /// <summary>
        /// Uses the same packing as PatternColor.
        /// </summary>
        [Browsable(true), Category("GX_Parameters"), Description("Sets the default pattern background colour.")]
        public Color PatternBackgroundColor { get { return m_BackColor; } set { m_BackColor = value; m_iPatBackColor = m_BackColor.B + 256 * (m_BackColor.G + 256 * (m_BackColor.R + 512)); } }

        /// <summary>
        /// Sets the current pattern and pattern parameters.
        /// </summary>
        /// <param name="iPat">Pattern number.</param>
        /// <param name="dSize">Pattern size.</param>
        /// <param name="iThick">Pattern thickness.</param>
        /// <param name="dDensity">Pattern density.</param>
        /// <param name="iColor">Pattern color.</param>
        /// <param name="iBackColor">Background pattern color.</param>
        public void SetPattern(int iPat, double dSize, int iThick, double dDensity, int iColor, int iBackColor)
        {
            // Values are stored as given, with no range checks, and the button is then repainted.
            m_iPatNum = iPat;
            m_dPatSize = dSize;
            m_iPatThickness = iThick;
            m_dPatDensity = dDensity;
            m_iPatColor = iColor;
            m_iPatBackColor = iBackColor;

            RenderPattern();
        }

        /// <summary>
        /// Retrieves the current pattern and pattern parameters.
        /// </summary>
        /// <param name="iPat">Pattern number.</param>
        /// <param name="dSize">Pattern size.</param>
        /// <param name="iThick">Pattern thickness.</param>
        /// <param name="dDensity">Pattern density.</param>
        /// <param name="iColor">Pattern color.</param>
        /// <param name="iBackColor">Background pattern color.</param>
        public void GetPattern(ref int iPat, ref double dSize, ref int iThick, ref double dDensity, ref int iColor, ref int iBackColor)
        {
            // Every ref argument is overwritten and incoming values are ignored.
            iPat = m_iPatNum;
            dSize = m_dPatSize;
            iThick = m_iPatThickness;
            dDensity = m_dPatDensity;
            iColor = m_iPatColor;
            iBackColor = m_iPatBackColor;
        }

        #endregion

        #region Private & Protected Methods

        /// <summary>
        /// Render the pattern in the button.
        /// </summary>
        private void RenderPattern()
        {
            // This only queues a repaint; the drawing happens in m_btPattern_Paint.
            m_btPattern.Invalidate();
        }
        #endregion

        #region IDesignContainerControl Members

        /// <summary>
        /// The snap control to hook up when using ISO
        /// </summary>
        public System.Windows.Forms.Control SnapControl
        {
            get 
            {
                return m_btPattern;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// This is the event handler for the m_btPattern control.
        /// </summary>
        private void m_btPattern_Click(object sender, System.EventArgs e)
        {
            // The fields are passed by ref, so the dialog writes the user's choices straight into
            // them. The button is repainted whatever bPatternGui returns.
            bPatternGui(ref m_iPatNum, ref m_dPatSize, ref m_iPatThickness, ref m_dPatDensity, ref m_iPatColor, ref m_iPatBackColor);
            RenderPattern();
        }

        /// <summary>
        /// Draws and activates the inner control.
        /// </summary>
        private void m_btPattern_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // At design time only a placeholder caption is shown instead of the rendered pattern.
            if ( DesignMode == false )
            {
                // Taking the HDC locks the Graphics object. The finally block must release it on
                // every path, including the early returns below.
                IntPtr hDC = e.Graphics.GetHdc();

                try
                {
                    // A packed colour of 0 means no pattern, so the caption is set instead of
                    // drawing.
                    if ( m_iPatColor == 0 )
                    {
                        m_btPattern.Text = _( "None" );
                        return;
                    }

                    Rectangle inRect = e.ClipRectangle;

                    // The drawing area is the clip rectangle inset by this control's margin. With
                    // clip 0,0,100,23, margins of 3 and the button at 0,0, it becomes left 3,
                    // right 97, top 3, bottom 20.
                    int iLeft = Math.Max(inRect.Left, this.Margin.Left);
                    int iRight = Math.Min(inRect.Right, m_btPattern.Right - this.Margin.Right);
                    int iTop = Math.Max(inRect.Top, this.Margin.Top);
                    int iBottom = Math.Min(inRect.Bottom, m_btPattern.Bottom - this.Margin.Bottom);

                    // Nothing is drawn when the inset leaves an empty area.
                    if ((iLeft > iRight) || (iBottom < iTop))
                        return;


                    // Edges are passed as left, bottom, right, top to match the RenderPattern
                    // signature, not the usual left, top, right, bottom.
                    RenderPattern(hDC.ToInt32(),
                                  iLeft,
                                  iBottom,
                                  iRight,
                                  iTop,
                                  m_iPatNum,
                                  m_dPatSize,
                                  m_iPatThickness,
                                  m_dPatDensity,
                                  m_iPatColor,
                                  m_iPatBackColor,
                                  m_btPattern.Enabled,
                                  true,
                                  true);
                }
                finally
                {
                    e.Graphics.ReleaseHdc(hDC);
                }
            }
            else
            {
                m_btPattern.Text = _("Pattern rendered at run-time");
            }
        }

        #endregion
    }
}
