using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
#pragma warning disable CS1591
namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Provides a containter for editing a real (floating point) value.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(EditRealControl), "EditRealControl.bmp")]
    [Translation("core", "GX/Controls")]
    [Designer(typeof(Design.DesignContainerControlDesigner))]
    public class EditRealControl : BaseEditControl, IRealControl, IIniParameterControl
    {
        double m_dValue = -1e+32;
        double m_dDefaultValue = -1e+32;
        double m_dMin = -1e+32;
        double m_dMax = -1e+32;
        int m_iDecimalPlaces = -1;
        bool m_bInternal;

        /// <summary>
        /// Constructor for EditRealControl
        /// </summary>
        public EditRealControl()
        {
            m_tbText.TextChanged += new EventHandler(this.m_tbText_TextChanged);
        }
        /// <summary>
        /// Disposes of the resources used by the <see cref="EditRealControl"/> class.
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
        [Description("Sets the default value.")]
        [Browsable(false)]
        [DefaultValue(-1e+32)]
        [TypeConverter(typeof(Helpers.GeoDoubleConverter))]
        public double DefaultValue
        {
            get
            {
                return m_dDefaultValue;
            }

            set
            {
                m_dDefaultValue = value;

                this.SetValue(m_dDefaultValue);
            }
        }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        public double Value
        {
            get
            {
                return m_dValue;
            }
            set
            {
                if (m_dValue != value)
                {
                    m_dValue = value;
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
        [DefaultValue(-1e+32)]
        [TypeConverter(typeof(Helpers.GeoDoubleConverter))]
        public double MinimumValue
        {
            get
            {
                return m_dMin;
            }
            set
            {
                m_dMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for the edit control from the design view. 
        /// If set, input is checked at run time against that value.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Gets or sets the maximum value for the edit control from the design view. Leave blank for no set maximum.")]
        [Browsable(true)]
        [DefaultValue(-1e+32)]
        [TypeConverter(typeof(Helpers.GeoDoubleConverter))]
        public double MaximumValue
        {
            get
            {
                return m_dMax;
            }
            set
            {
                m_dMax = value;
            }
        }

        /// <summary>
        /// Gets or sets the decimal places to display. -1 is 'as needed', which should create a value 
        /// result most of the time. CurrentValue() will still return the value with maximum
        /// accuracey, use precision with care for careful input control.
        /// </summary>
        [Category("GX_Parameters")]
        [Browsable(true)]
        [DefaultValue(-1)]
        public int DecimalPlaces
        {
            get
            {
                return m_iDecimalPlaces;
            }
            set
            {
                m_iDecimalPlaces = Math.Min(15, value);
                this.FormatValue();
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
                double dValue;

                if (Double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out dValue))
                {
                    this.SetValue(dValue);
                }
            }
            get
            {
                return EditRealControl.DoubleToString(this.dGetValue());
            }
        }

        /// <summary>
        /// Set a value to the Control's text area
        /// </summary>
        public void SetValue(double dValue)
        {
            this.m_dValue = dValue;
            this.FormatValue();
        }

        void FormatValue()
        {
            m_bInternal = true;
            if (this.Value == -1e+32)
            {
                m_tbText.Text = "";
            }
            else if (this.DecimalPlaces >= 0)
            {
                m_tbText.Text = EditRealControl.FormatDouble(Math.Round(this.Value, this.DecimalPlaces));
            }
            else
            {
                m_tbText.Text = EditRealControl.FormatDouble(Value);
            }
            m_bInternal = false;
        }

        /// <summary>
        /// Formats a double to a string on a user (culture) independant way. 
        /// </summary>
        /// <param name="dValue">The double to represent as an invariant culture string</param>
        /// <returns></returns>
        public static string FormatDouble(double dValue)
        {
            string s = EditRealControl.DoubleToString(dValue);
            if (s.Length > 10)
            {
                string ss = s.Substring(0, s.Length - 1);
                if (ss.IndexOf('.') != -1 && ss.EndsWith("000000000"))
                {
                    s = s.Substring(0, s.Length - 9);
                    do
                    {
                        s = s.Substring(0, s.Length - 1);
                    }
                    while (s.EndsWith("0"));
                    if (s.EndsWith("."))
                    {
                        s = s.Substring(0, s.Length - 1);
                    }
                }
                else if (ss.IndexOf('.') != -1 && ss.EndsWith("999999999"))
                {
                    s = s.Substring(0, s.Length - 9);
                    do
                    {
                        s = s.Substring(0, s.Length - 1);
                    }
                    while (s.EndsWith("9"));
                    if (s.EndsWith("."))
                    {
                        int i = int.Parse(s.Substring(0, s.Length - 1));
                        i = s.StartsWith("-") ? i - 1 : i + 1;
                        s = EditRealControl.DoubleToString(i);
                    }
                    else
                    {
                        char c = s[s.Length - 1];
                        s = s.Substring(0, s.Length - 1);
                        c++;
                        s += c;
                    }
                }
            }
            return s;
        }

        static string DoubleToString(double dValue)
        {
            return dValue.ToString("G", CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Return the control's value, -1e+32 if not a valid number
        /// </summary>
        public double dGetValue()
        {
            return this.Value;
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
                Double dValue;
                if (!Double.TryParse(m_tbText.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out dValue))
                {
                    strError = _("A valid real value is required.");
                    return false;
                }
                if (m_dMin != -1e+32 || m_dMax != -1e+32)
                {
                    if (m_dMin == -1e+32)
                    {
                        if (m_bMaxIncl == true && this.Value > m_dMax)
                        {
                            strError = String.Format(CultureInfo.InvariantCulture, _("A value less than or equal to {0} is required."), m_dMax);
                            return false;
                        }
                        if (m_bMaxIncl == false && this.Value >= m_dMax)
                        {
                            strError = String.Format(CultureInfo.InvariantCulture, _("A value less than {0} is required."), m_dMax);
                            return false;
                        }
                    }
                    else if (m_dMax == -1e+32)
                    {
                        if (m_bMinIncl == true && this.Value < m_dMin)
                        {
                            strError = String.Format(CultureInfo.InvariantCulture, _("A value greater than or equal to {0} is required."), m_dMin);
                            return false;
                        }
                        if (m_bMinIncl == false && this.Value <= m_dMin)
                        {
                            strError = String.Format(CultureInfo.InvariantCulture, _("A value greater than {0} is required."), m_dMin);
                            return false;
                        }
                    }
                    else if (((m_bMinIncl == true) && (this.Value < m_dMin)) ||
                        ((m_bMinIncl == false) && (this.Value <= m_dMin)) ||
                        ((m_bMaxIncl == false) && (this.Value >= m_dMax)) ||
                        ((m_bMaxIncl == true) && (this.Value > m_dMax)))
                    {
                        string strMin = m_bMinIncl ? Helpers.TranslateUserControl._n("= x <") : Helpers.TranslateUserControl._n(" x <");
                        string strMax = m_bMaxIncl ? Helpers.TranslateUserControl._n("= ") : Helpers.TranslateUserControl._n(" ");
                        strError = String.Format(CultureInfo.InvariantCulture, _("A value in the range {0} <{1}{2}{3} is required."), m_dMin, strMin, strMax, m_dMax);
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
        public double CurrentValue()
        {
            return dGetValue();
        }

        /// <summary>
        /// Called to set the current value on the control.
        /// </summary>
        /// <param name="newValue">Real (double). New value.</param>
        public void SetCurrentValue(double newValue)
        {
            this.SetValue(newValue);
        }
        void m_tbText_TextChanged(object sender, EventArgs e)
        {
            if (!m_bInternal)
            {
                double dVal;
                double oldVal = this.Value;
                if (Double.TryParse(m_tbText.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out dVal))
                {
                    m_dValue = dVal;
                }
                else
                {
                    m_dValue = -1e+32;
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
