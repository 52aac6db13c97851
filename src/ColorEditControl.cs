using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixritra.GX.Controls.Helpers;
using Ixritra.GX.Controls.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Summary description for ColorEditControl.
    /// </summary>
    [Translation("core", "GX/Controls")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(ColorEditControl), "ColorEditControl.bmp")]
    [Designer(typeof(DesignContainerControlDesigner))]
    public class ColorEditControl : Ixritra.GX.Controls.BaseControl, Ixritra.GX.Controls.IDesignContainerControl, Ixritra.GX.Controls.IColorControl, Ixritra.GX.Controls.IIniParameterControl
    {
        /// <summary>
        /// Construct the Control.
        /// </summary>
        public ColorEditControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Dispose Control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    // components owns the tooltip created in InitializeComponent.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        
        private System.Windows.Forms.Button m_btColor;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorEditControl));
            this.m_btColor = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_btColor
            // 
            this.m_btColor.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_btColor, "m_btColor");
            this.m_btColor.ForeColor = System.Drawing.Color.Black;
            this.m_btColor.Name = "m_btColor";
            this.toolTip.SetToolTip(this.m_btColor, resources.GetString("m_btColor.ToolTip"));
            this.m_btColor.UseVisualStyleBackColor = false;
            this.m_btColor.Click += new System.EventHandler(this.m_btColor_Click);
            // 
            // ColorEditControl
            // 
            this.Controls.Add(this.m_btColor);
            resources.ApplyResources(this, "$this");
            this.Name = "ColorEditControl";
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// Allow White as 'None' Color.
        /// </summary>
        [Category("GX_Parameters")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Query for 'None' (transparent) as a colour when the user selects white in the colour browse tool?")]
        public bool AllowWhiteAsNone
        {
            // Passed to bColorGui on each button click.
            get { return m_bAllowTransparent; }
            set { m_bAllowTransparent = value; }
        }
        
        /// <summary>
        /// Sets the default color. 
        /// </summary>
        [Category("GX_Parameters")]
        [Browsable(false)]
        [Description("Sets the default color.")]
        public Color DefaultValue 
        { 
            get { return m_btColor.BackColor;}
            set 
            {
                m_btColor.BackColor = value;
                // Packs the colour as B + 256*G + 65536*R plus 512*65536: white gives 50331647 and
                // black 33554432, so a colour set here is never 0 ('None') or -1 (unset).
                m_iGeoColor = m_btColor.BackColor.B + 256 * (m_btColor.BackColor.G + 256 * (m_btColor.BackColor.R + 512));
            }
        }
        #endregion

        #region IColorControl Members

        /// <summary>
        /// Sets the color to specified strValue.
        /// </summary>
        /// <param name="strValue">Ixritra colour string to be set.</param>
        public void SetColor(string strValue)
        {
            SetColor(iGetColor(strValue));
        }

        /// <summary>
        /// Retrieves the color's Ixritra colour string representation
        /// </summary>
        /// <param name="strValue">Ixritra colour string</param>
        public void GetColor(ref string strValue)
        {
            strValue = strGetColor(m_iGeoColor);
        }

        /// <summary>
        /// Sets the m_btColor's color to be IxriTra color.
        /// </summary>
        /// <param name="iGeoCol">Ixritra coulour wto be set.</param>
        public void SetColor(int iGeoCol)
        {
            // Stored as given; 0 shows 'None' and -1 is re-derived from the button's current back
            // colour.
            m_iGeoColor = iGeoCol;
            ResetBackGround();
        }

        /// <summary>
        /// Set the colour using a Color object
        /// </summary>
        /// <param name="color"></param>
        public void SetColor(Color color)
        {
            ColAny ColAnyItem = new ColAny(2, color.R, color.G, color.B);
            m_iGeoColor = ColAnyItem.GetGeoCol();
            ResetBackGround();
        }

        /// <summary>
        /// Retrieves a Ixritra colour representation as an integer.
        /// </summary>
        /// <returns>Ixritra integer colour represeentation.</returns>
        public int iGetColor()
        {
            return m_iGeoColor;
        }

        /// <summary>
        /// Get the control's current colour as a Color object/>.
        /// </summary>
        public Color GetColor()
        {
            ColAny ColAnyItem = new ColAny(m_iGeoColor);
            return ColAnyItem.GetColor();
        }

        public Color CurrentValue()
        {
            return GeoColourConverter.Geo2Colour(m_iGeoColor);
        }

        public void SetCurrentValue(Color newColor)
        {
            this.SetColor(GeoColourConverter.Colour2Geo(newColor));
        }
        #endregion

        /// <summary>
        /// Resets the background colour of button from the m_iGeoColor.
        /// </summary>
        private void ResetBackGround()
        {
            // This test allows us to set the internal colour using either the Ixritra Colour or the
            // representative system colour.
            if (m_iGeoColor == -1)
            {
                // -1 marks an unset value: it is replaced by the button's current back colour,
                // packed the same way as in DefaultValue, or by 0 if that colour is Transparent.
                Color color = this.m_btColor.BackColor;
                // If the system recognises this colour as 'Transparent' then we should represent it in Ixritra-style
                // as colour 0.
                if (color.Equals(System.Drawing.Color.Transparent))
                {
                    m_iGeoColor = 0;
                }
                else
                {
                    m_iGeoColor = this.m_btColor.BackColor.B + 256 * (this.m_btColor.BackColor.G + 256 * (this.m_btColor.BackColor.R + 512));
                }

            }

            if (m_iGeoColor == 0)
            {
                // 0 is shown as a white button labelled 'None' rather than a colour swatch.
                this.m_btColor.BackColor = System.Drawing.Color.White;
                this.m_btColor.Text = _("None");
            }
            else
            {
                
                /* If we haven't selected None to represent 'Transparent', then we need to show the user right.*/
                this.m_btColor.BackColor = Ixritra.GX.Controls.Helpers.GeoColourConverter.Geo2Colour(m_iGeoColor);
                // Clears a 'None' label left from an earlier value.
                this.m_btColor.Text = string.Empty;
            }
        }

        public Control SnapControl
        {
            get
            {
                return this.m_btColor;
            }
        }

        #region Events

        /// <summary>
        /// Fires when the color is changed.
        /// </summary>
        [Category("Property Changed")]
        [Description("Event fires when he color is changed")]
        public event System.EventHandler ColorChanged;

        /// <summary>
        /// Invokes the base colour event if there were subscribers.
        /// </summary>
        protected virtual void OnColorChanged()
        {
            // Within this class only a confirmed button click raises this; SetColor,
            // SetCurrentValue and DefaultValue change the colour without it.
            if( null != ColorChanged )
            {
                ColorChanged(this, new EventArgs());            
            }
        }
    
        #endregion Events

        #region Private Methods

        /// <summary>
        /// Click Color Button.
        /// </summary>
        private void m_btColor_Click(object sender, System.EventArgs e)
        {
            // The dialog edits a copy, so the stored colour and the event are touched only when
            // bColorGui returns true.
            int iNewColor = m_iGeoColor;
            if( bColorGui(ref iNewColor, m_bAllowTransparent))
            {
                SetColor(iNewColor);
                OnColorChanged();
            }
        }

        #endregion Private Methods

        #region IIniParameterControl member

        /// <summary>
        /// Gets or sets the parameter name
        /// </summary>
        string IIniParameterControl.Name
        {
            // The INI parameter name is the control's Name.
            get { return Name; }
            set { Name = value; }
        }
        #endregion

        #region Variables

        /// <summary>
        /// Whether white may be chosen as 'None' (transparent).
        /// </summary>
        private bool m_bAllowTransparent = true;

        /// <summary>
        /// Store color information.
        /// </summary>
        private int m_iGeoColor = -1;
    
        #endregion
    }
}
