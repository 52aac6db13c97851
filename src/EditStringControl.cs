using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
#pragma warning disable CS1591
namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Provides a containter for editing a string.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(EditStringControl), "EditStringControl.bmp")]
    [Translation("core", "GX/Controls")]
    [Designer(typeof(Design.DesignContainerControlDesigner))]
    public class EditStringControl : BaseEditControl, IStringControl, IIniParameterControl
    {
        int m_iMaxCharacters = 32767;
        string m_Mask = string.Empty;
        string m_MaskValidationError = string.Empty;

        /// <summary>
        /// Constructor for EditStringControl
        /// </summary>
        public EditStringControl()
        {
        }
        /// <summary>
        /// Disposes of the resources used by the <see cref="EditStringControl"/> class.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged 
        /// resources; <c>false</c> to release unmanaged resources only.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets and sets the default control value.
        /// </summary>
        /// <value>Sets initial value for the control</value>
        [Category("GX_Parameters")]
        [Description("Sets the default value. If 'Required' is 'true', then this must be a list value.")]
        [Browsable(false)]
        public string DefaultValue
        {
            get
            {
                return m_tbText.Text;
            }

            set
            {
                m_tbText.Text = value;
            }
        }

        /// <summary>
        /// Gets and sets the lines of text in the text box.
        /// </summary>
        [Browsable(false)]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the lines of text in a text box control")]
        public string[] Lines
        {
            get
            {
                return m_tbText.Lines;
            }
            set
            {
                m_tbText.Lines = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the text box is multiline.
        /// </summary>
        [Browsable(true)]
        [Category("GX_Parameters")]
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating whether this is a multiline System.Windows.Forms.TextBox control.")]
        public bool Multiline
        {
            get
            {
                return m_tbText.Multiline;
            }
            set
            {
                m_tbText.Multiline = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether pressing ENTER in a multiline
        /// System.Windows.Forms.TextBox control creates a new line of text in the control or activates the default button for the form.
        /// </summary>
        [Browsable(true)]
        [Category("GX_Parameters")]
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating whether pressing ENTER in a multiline System.Windows.Forms.TextBox control creates a new line of text in the control or activates the default button for the form.")]
        public bool AcceptsReturn
        {
            get
            {
                return m_tbText.AcceptsReturn;
            }
            set
            {
                m_tbText.AcceptsReturn = value;
            }
        }

        /// <summary>
        /// Gets and sets whether the control uses password chararacters.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Sets whether the control uses password chararacters.")]
        [Browsable(false)]
        public bool UsePasswordChars
        {
            get
            {
                return m_tbText.UseSystemPasswordChar;
            }
            set
            {
                m_tbText.UseSystemPasswordChar = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of characters allowed in the TextBox.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Gets or sets the maximum number of characters allowable in the textbox.")]
        [Browsable(true)]
        [DefaultValue(32767)]
        [TypeConverter(typeof(Helpers.GeoInt32Converter))]
        public override int MaximumLength
        {
            get
            {
                return m_iMaxCharacters;
            }
            set
            {
                m_iMaxCharacters = value;
            }
        }

        /// <summary>
        /// Gets or sets the input mask to use at run time. 
        /// If set, the mask must be a regular expression.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Gets or sets the input mask to use at run time -- a regular expression.")]
        [Browsable(true)]
        [DefaultValue("")]
        public string Mask
        {
            get
            {
                return m_Mask;
            }
            set
            {
                m_Mask = value;
            }
        }

        /// <summary>
        /// Gets or sets the plain language validation error message
        /// to go with the input mask.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Gets or sets the plain-language validation error message to go with the input mask.")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        public string MaskValidationError
        {
            get
            {
                return m_MaskValidationError;
            }
            set
            {
                m_MaskValidationError = value;
            }
        }

        /// <summary>
        /// Gets and sets the value of the Control's text area
        /// </summary>
        public override String Text
        {
            set
            {
                SetValue(value);
            }
            get
            {
                return strGetValue();
            }
        }

        /// <summary>
        /// Gets the TextBox control, so the designer at edit time can set
        /// some properties.
        /// </summary>
        public TextBox TextBox
        {
            get
            {
                return this.m_tbText;
            }
        }

        /// <summary>
        /// Set a text string to the Control's text area
        /// </summary>
        public void SetValue(String strValue)
        {
            m_tbText.Text = strValue;
        }

        /// <summary>
        /// Return the control's value string, "" if the string is empty
        /// </summary>
        public String strGetValue()
        {
            return m_tbText.Text;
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
            if (m_bRequired)
            {
                // trim any white space first.
                this.m_tbText.Text = this.m_tbText.Text.Trim();
                if (m_tbText.Text.Length == 0 )
                {
                    strError = _("A value is required.");
                    return false;
                }
            }

            if (m_tbText.Text.Length > m_iMaxCharacters)
            {
                strError = String.Format(_("The maximum length of this text cannot exceed {0}."), m_iMaxCharacters);
                return false;
            }

            if (!string.IsNullOrEmpty(m_Mask))
            {
                if (string.IsNullOrEmpty(m_tbText.Text) && !m_bRequired)
                    return true;

                if (Regex.IsMatch(m_tbText.Text, m_Mask))
                    return true;

                if (!string.IsNullOrEmpty(m_MaskValidationError))
                    strError = m_MaskValidationError;
                else
                    strError = string.Format(_("Input text is not valid use {0} mask."), m_Mask);

                return false;
            }

            return base.bIsValid(ref strError);
        }

        /// <summary>
        /// Called to get the current value.
        /// </summary>
        /// <returns>Current value. "" if null</returns>
        public string CurrentValue()
        {
            return this.strGetValue();
        }

        /// <summary>
        /// Called to set the current value on the control.
        /// </summary>
        /// <param name="newValue">String. New value. "" if null.</param>
        public void SetCurrentValue(string newValue)
        {
            this.SetValue(newValue);
        }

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
#pragma warning restore CS1591 
