using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
#pragma warning disable CS1591
namespace Ixritra.GX.Controls
{
    internal class DesignerUtils
    {
        public const ContentAlignment anyTopAlignment = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
        public const ContentAlignment anyMiddleAlignment = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;
        /// <summary>
        /// Get the baseline for the given control when text is drawn with ControlPaint or Graphics.
        /// This is helpful for controls that draw text but don't want to use a non-owner draw style
        /// (Windows does not look up the baseline automatically to implement the BASELINE align option in the TEXTMETRIC structure).
        /// </summary>
        public static int GetTextBaseline(Control ctrl, ContentAlignment alignment)
        {
            Rectangle clientRect = ctrl.ClientRectangle;
            int ascent = 0;
            int height = 0;
            using (Graphics g = ctrl.CreateGraphics())
            {
                IntPtr hdc = g.GetHdc();
                IntPtr hFont = ctrl.Font.ToHfont();
                try
                {
                    IntPtr old = NativeMethods.SelectObject(new HandleRef(ctrl, hdc), new HandleRef(ctrl, hFont));
                    NativeMethods.TEXTMETRIC lptm = new NativeMethods.TEXTMETRIC();
                    NativeMethods.GetTextMetrics(new HandleRef(ctrl, hdc), lptm);
                    ascent = lptm.tmAscent + 1;
                    height = lptm.tmHeight;
                    NativeMethods.SelectObject(new HandleRef(ctrl, hdc), new HandleRef(ctrl, old));
                }
                finally
                {
                    NativeMethods.DeleteObject(new HandleRef(ctrl.Font, hFont));
                    g.ReleaseHdc(hdc);
                }
            }
            if ((alignment & DesignerUtils.anyTopAlignment) != (ContentAlignment)0)
            {
                return clientRect.Top + ascent;
            }
            else if ((alignment & DesignerUtils.anyMiddleAlignment) != (ContentAlignment)0)
            {
                return clientRect.Top + (clientRect.Height / 2) - (height / 2 - ascent);
            }
            else
            {
                return clientRect.Bottom - height + ascent;
            }
        }
    }
    /// <summary>
    /// Provides a containter for editing an integer value.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(EditIntControl), "EditIntControl.bmp")]
    [Translation("core", "GX/Controls")]
    [Designer(typeof(Design.DesignContainerControlDesigner))]
    public class EditIntControl : BaseEditControl, IIntControl, IIniParameterControl
    {
        int m_iValue = -2147483647;
        int m_iDefaultValue = -2147483647;
        int m_iMin = -2147483647;
        int m_iMax = -2147483647;
        bool m_bInternal;

        /// <summary>
        /// Constructor for EditIntControl
        /// </summary>
        public EditIntControl()
        {
            m_tbText.TextChanged += new EventHandler(this.m_tbText_TextChanged);
        }
        /// <summary>
        /// Disposes of the resources used by the <see cref="EditIntControl"/> class.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged 
        /// resources; <c>false</c> to release unmanaged resources only.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets and sets the default for this control.
        /// </summary>
        /// <value>Sets initial value for the control</value>
        [Category("GX_Parameters")]
        [Description("Sets the default value. If 'required' is 'true', then this must be a list value.")]
        [Browsable(false)]
        [TypeConverter(typeof(Helpers.GeoInt32Converter))]
        public int DefaultValue
        {
            get
            {
                return m_iDefaultValue;
            }

            set
            {
                m_iDefaultValue = value;
                if (m_iDefaultValue == -2147483647)
                {
                    m_tbText.Text = "";
                }
                else
                {
                    m_tbText.Text = m_iDefaultValue.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public int Value
        {
            get
            {
                return m_iValue;
            }
            set
            {
                if (m_iValue != value)
                {
                    m_iValue = value;
                    OnValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum value for the edit control from the design view. 
        /// If set, input is checked at run time against that value.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Gets or sets the minimum value for the edit control from the design view. Leave blank for no set minimum.")]
        [Browsable(true)]
        [TypeConverter(typeof(Helpers.GeoInt32Converter))]
        public int MinimumValue
        {
            get
            {
                return m_iMin;
            }
            set
            {
                m_iMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for the edit control from the design view. 
        /// If set, input is checked at run time against that value.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Gets or sets the maximum value for the edit control from the design view. Leave blank for no set maximum.")]
        [Browsable(true)]
        [TypeConverter(typeof(Helpers.GeoInt32Converter))]
        public int MaximumValue
        {
            get
            {
                return m_iMax;
            }
            set
            {
                m_iMax = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the minimum value is inclusive and should be allowed.
        /// </summary>
        [Category("GX_Parameters")]
        [DefaultValue(true)]
        [Description("Gets or sets whether the minimum value is inclusive and should be allowed.")]
        [Browsable(true)]
        public bool MinimumValueInclusive
        {
            get
            {
                return m_bMinIncl;
            }
            set
            {
                m_bMinIncl = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the maximum value is inclusive and should be allowed.
        /// </summary>
        [Category("GX_Parameters")]
        [DefaultValue(true)]
        [Description("Gets or sets whether the maximum value is inclusive and should be allowed.")]
        [Browsable(true)]
        public bool MaximumValueInclusive
        {
            get
            {
                return m_bMaxIncl;
            }
            set
            {
                m_bMaxIncl = value;
            }
        }

        /// <summary>
        /// Gets/sets the value of the Control's text area
        /// </summary>
        public override String Text
        {
            set
            {
                int iValue;

                if (Int32.TryParse(value, out iValue))
                {
                    this.SetValue(iValue);
                }
            }
            get
            {
                return this.iGetValue().ToString();
            }
        }

        /// <summary>
        /// Set a value to the Control's text area
        /// </summary>
        public void SetValue(int iValue)
        {
            if (iValue == -2147483647)
            {
                m_tbText.Text = "";
            }
            else
            {
                m_tbText.Text = iValue.ToString();
            }
        }

        /// <summary>
        /// Return the control's value, -2147483647 if not a valid number
        /// </summary>
        public int iGetValue()
        {
            int iValue;
            if (Int32.TryParse(m_tbText.Text, out iValue))
            {
                return iValue;
            }
            else
            {
                return -2147483647;
            }
        }

        /// <summary>
        /// Verify that the control is in a valid state. Should not
        /// generate any error messages, just return false if
        /// something that the control requires is not done (such as
        /// items in a list box).
        /// </summary>
        /// <param name="strError">String indicating error if there is one as an output.</param>
        /// <returns>True if the control is in a valid state, otherwise False.</returns>
        internal override bool bIsValid(ref String strError)
        {
            strError = "";
            if (m_bRequired && m_tbText.Text.Length == 0)
            {
                strError = _("A value is required.");
                return false;
            }

            if (m_tbText.Text.Length > 0)
            {
                Int32 iValue;
                if (!Int32.TryParse(m_tbText.Text, out iValue))
                {
                    Double dValue;
                    if (Double.TryParse(m_tbText.Text, out dValue))
                    {
                        if (dValue > Int32.MaxValue || dValue < Int32.MinValue)
                        {
                            strError = String.Format(_("The input value is outside the range ({0} to {1}) allowed for an integer"), Int32.MinValue, Int32.MaxValue);
                            return false;
                        }
                    }
                    strError = _("A valid integer is required.");
                    return false;
                }
                if (m_iMin != -2147483647 || m_iMax != -2147483647)
                {
                    if (m_iMin == -2147483647)
                    {
                        if (m_bMaxIncl == true && iValue > m_iMax)
                        {
                            strError = String.Format(_("An integer less than or equal to {0} is required."), m_iMax);
                            return false;
                        }
                        if (m_bMaxIncl == false && iValue >= m_iMax)
                        {
                            strError = String.Format(_("An integer less than {0} is required."), m_iMax);
                            return false;
                        }
                    }
                    else if (m_iMax == -2147483647)
                    {
                        if (m_bMinIncl == true && iValue < m_iMin)
                        {
                            strError = String.Format(_("An integer greater than or equal to {0} is required."), m_iMin);
                            return false;
                        }
                        if (m_bMinIncl == false && iValue <= m_iMin)
                        {
                            strError = String.Format(_("An integer greater than {0} is required."), m_iMin);
                            return false;
                        }
                    }
                    else if (((m_bMinIncl == true) && (iValue < m_iMin)) ||
                        ((m_bMinIncl == false) && (iValue <= m_iMin)) ||
                        ((m_bMaxIncl == false) && (iValue >= m_iMax)) ||
                        ((m_bMaxIncl == true) && (iValue > m_iMax)))
                    {
                        string strMin = m_bMinIncl ? Helpers.TranslateUserControl._n("= i <") : Helpers.TranslateUserControl._n(" i <");
                        string strMax = m_bMaxIncl ? Helpers.TranslateUserControl._n("= ") : Helpers.TranslateUserControl._n(" ");
                        strError = String.Format(_("An integer in the range {0} <{1}{2}{3} is required."), m_iMin, strMin, strMax, m_iMax);
                        return false;
                    }
                }
            }
            return base.bIsValid(ref strError);
        }

        /// <summary>
        /// Called to get the current value.
        /// </summary>
        /// <returns>Current value.</returns>
        public int CurrentValue()
        {
            return this.iGetValue();
        }

        /// <summary>
        /// Called to set the current value on the control.
        /// </summary>
        /// <param name="newValue">Int. New value.</param>
        public void SetCurrentValue(int newValue)
        {
            this.SetValue(newValue);
        }
        void m_tbText_TextChanged(object sender, EventArgs e)
        {
            if (!m_bInternal)
            {
                int iVal;
                int oldVal = this.Value;
                if (Int32.TryParse(m_tbText.Text, out iVal))
                {
                    m_iValue = iVal;
                }
                else
                {
                    m_iValue = -2147483647;
                }
                if (this.Value != oldVal)
                {
                    this.OnValueChanged(this, new EventArgs());
                }
            }
        }
        #region EventStuff
        /// <summary>
        /// Occurs when the value changes.
        /// </summary>
        [Browsable(true)]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raises the value changed event.
        /// </summary>
        protected void OnValueChanged(object o, EventArgs e)
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }
        #endregion
        string IIniParameterControl.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }
    }
}
