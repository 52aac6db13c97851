using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Base class of the controls that edit their value in a text box.
    /// </summary>
    [Translation("core", "GX/Controls")]
    [ToolboxItem(false)]
    public class BaseEditControl : BaseControl, IDesignContainerControl
    {
        /// <summary>
        /// The text box holding the value.
        /// </summary>
        protected TextBox m_tbText;
        /// <summary>
        /// If true, the control may not be left blank.
        /// </summary>
        protected bool m_bRequired;
        /// <summary>
        /// Whether the minimum value is allowed.
        /// </summary>
        protected bool m_bMinIncl = true;
        /// <summary>
        /// Whether the maximum value is allowed.
        /// </summary>
        protected bool m_bMaxIncl = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseEditControl()
        {
            m_tbText = new TextBox();
            m_tbText.Dock = DockStyle.Fill;
            m_tbText.Name = "m_tbText";
            // The control's own TextChanged follows its text box.
            m_tbText.TextChanged += new EventHandler(this.m_tbText_TextChanged);
            Controls.Add(m_tbText);
        }

        /// <summary>
        /// If true, the control may not be left blank.
        /// </summary>
        [Category("GX_Parameters")]
        [DefaultValue(false)]
        [Description("If true, then the control may not be left blank.")]
        public bool Required
        {
            get { return m_bRequired; }
            set { m_bRequired = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of characters allowed in the text box.
        /// </summary>
        public virtual int MaximumLength
        {
            get { return m_tbText.MaxLength; }
            set { m_tbText.MaxLength = value; }
        }

        /// <summary>
        /// The text box is the control the designer snaps to.
        /// </summary>
        public Control SnapControl
        {
            get { return m_tbText; }
        }

        private void m_tbText_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
        }
    }
}
