using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Ixritra.GX.Controls.Helpers;
using Ixritra.GX.Controls.Design;

namespace Ixritra.GX.Controls
{
    [Translation("core", "GX/Controls")]
    [ToolboxBitmap(typeof(CheckBoxControl), "CheckBoxControl.bmp")]
    [ToolboxItem("System.Windows.Forms.Design.AutoSizeToolboxItem,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Designer(typeof(DesignContainerControlDesigner))]
    public class CheckBoxControl : BaseControl, IDesignContainerControl, IIntControl, IIniParameterControl
    {
        /// <summary>
        /// Occurs when the value of the CheckState property changes, either by moving the control focus or by the user pressing a key.
        /// </summary>
        public event System.EventHandler CheckStateChanged;

        /// <summary>
        /// Occurs when the value of the Checked property changes, either by moving the control focus or by the user pressing a key.
        /// </summary>
        public event System.EventHandler CheckedChanged;

        /// <summary>
        /// Occurs when the checkbox is clicked.
        /// </summary>
        public new event System.EventHandler Click;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckBoxControl()
        {
            // Cleared before InitializeComponent so the size applied from resources there is not
            // clamped by earlier limits.
            ClearMinimumSize();
            ClearMaximumSize();
            
            InitializeComponent();

            CTRHelper.DisableCTRIfNecessary(m_checkBox);       
        }

        /// <summary>
        ///     Gets or sets the text displayed next to the checkbox.
        /// </summary>
        [Category("GX_Parameters")]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the text displayed next to the checkbox.")]
        [DefaultValue("Label Text")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [SettingsBindable(true)]
        public override string Text
        {
            get
            {
                // Text lives on the inner checkbox; the container's own Text is not used.
                return m_checkBox.Text;
            }
            set
            {
                m_checkBox.Text = value;
            }
        }

        /// <summary>
        ///     Sets the default check state.
        /// </summary>
        [Description("Sets the default check state.")]
        [Category("GX_Parameters")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool ThreeState
        {
            // When true the inner checkbox can reach CheckState.Indeterminate, which Checked still
            // reports as true.
            get
            {
                return m_checkBox.ThreeState;
            }
            set
            {
                m_checkBox.ThreeState = value;
            }
        }

        /// <summary>
        ///     Gets or sets the value of the checkbox.
        /// </summary>        
        [DefaultValue(false)]        
        [SettingsBindable(true)]
        [Bindable(true)]
        public bool Checked
        {
            get
            {
                return m_checkBox.Checked;
            }
            set
            {
                m_checkBox.Checked = value;
            }
        }

        /// <summary>
        ///     Indicates the state of the checkbox.
        /// </summary>        
        [Browsable(true)]
        [Category("GX_Parameters")]        
        [DefaultValue(CheckState.Unchecked)]
        [Description("Sets the default check state.")]
        [Bindable(true)]
        public CheckState CheckState
        {
            get
            {
                return m_checkBox.CheckState;
            }
            set
            {
                m_checkBox.CheckState = value;
            }
        }

        /// <summary>
        /// Bubble the CheckStateChanged event up to the parent
        /// </summary>        
        private void m_checkBox_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Re-raised with the inner checkbox as sender, not this control, so handlers must not
            // cast sender to CheckBoxControl.
            if( null != CheckStateChanged )
            {
                CheckStateChanged(sender, e);
            }
        }

        /// <summary>
        /// Bubble the CheckedChanged event up to the parent
        /// </summary>        
        private void m_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if( null != CheckedChanged )
            {
                CheckedChanged(sender, e);
            }
        }

        /// <summary>
        /// Get the control's current value.
        /// </summary>
        /// <returns></returns>
        public int CurrentValue()
        {
            // Indeterminate counts as checked, so a three-state box reports 1 for both Checked and
            // Indeterminate.
            return Checked ? 1 : 0;
        }
        /// <summary>
        /// Set the control's current value.
        /// </summary>
        /// <param name="newValue"></param>
        public void SetCurrentValue(int newValue)
        {
            // Any nonzero value checks the box: SetCurrentValue(5) followed by CurrentValue()
            // returns 1. Setting Checked replaces an Indeterminate state.
            this.Checked = (0 == newValue) ? false : true;
        }

        public Control SnapControl
        {
            get
            {
                return this.m_checkBox;
            }
        }

        /// <summary>
        /// Bubble the Click event up to the parent
        /// </summary>        
        private void m_checkBox_Click(object sender, System.EventArgs e)
        {
            // This Click hides Control.Click, so handlers attached through a Control reference see
            // only clicks on the container itself. The sender is the inner checkbox here too.
            if( null != Click )
            {
                Click(sender, e);
            }
        }

        /// <summary>
        /// Dispose all resources
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckBoxControl));
            this.m_checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_checkBox
            // 
            resources.ApplyResources(this.m_checkBox, "m_checkBox");
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.UseVisualStyleBackColor = true;
            this.m_checkBox.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            this.m_checkBox.CheckStateChanged += new System.EventHandler(this.m_checkBox_CheckStateChanged);
            this.m_checkBox.Click += new System.EventHandler(this.m_checkBox_Click);
            // 
            // CheckBoxControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_checkBox);
            this.Name = "CheckBoxControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IIniParameterControl Members
        /// <summary>
        /// Gets or sets the parameter name
        /// </summary>
        string IIniParameterControl.Name
        {
            // The INI parameter name is the control's Name, so renaming the control renames the
            // parameter.
            get { return Name; }
            set { Name = value; }
        }
        #endregion

        private CheckBox m_checkBox;
    }
}
