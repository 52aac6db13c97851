/*
 * Gives a base user control fixed layout defaults: a size between 20x21 and 1000x21, a margin of
 * 2, and no auto-scaling. Margin, Padding, MaximumSize and MinimumSize are hidden by versions
 * whose setters do nothing in design mode. RealMaximumSize and RealMinimumSize write through in
 * any mode, so they are the route for changing the limits. Subclasses can remove either limit with
 * ClearMaximumSize or ClearMinimumSize.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    #region ConstrainControl
    [Translation("core", "GX/Controls")]
    [ToolboxItem(false)]
    public class ConstrainControl : TranslateUserControl
    {
        private System.ComponentModel.IContainer components = null;
        public ConstrainControl()
        {
            // The DefaultValue attributes below repeat these numbers, so the designer does not
            // serialize unchanged values.
            base.MaximumSize = new System.Drawing.Size(1000, 21);
            base.MinimumSize = new System.Drawing.Size(20, 21);
            base.Margin = new System.Windows.Forms.Padding(2);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            InitializeComponent();
        }

        #region Basic Property Overrides
        [DefaultValue(typeof(System.Windows.Forms.Padding), "2, 2, 2, 2")]
        new public System.Windows.Forms.Padding Margin
        {
            get { return base.Margin; }
            // In design mode the assignment is dropped, while at run time it takes effect.
            set { if (!this.DesignMode) base.Margin = value; }
        }

        new public System.Windows.Forms.Padding Padding
        {
            get { return base.Padding; }
            set { if (!this.DesignMode) base.Padding = value; }
        }

        protected void ClearMaximumSize()
        {
            // In Windows Forms, a size of 0,0 means the maximum is unlimited.
            base.MaximumSize = new System.Drawing.Size(0, 0);
        }

        protected void ClearMinimumSize()
        {
            // A size of 0,0 lets the control shrink without limit.
            base.MinimumSize = new System.Drawing.Size(0, 0);
        }

        [Category("Layout")]
        [Description("Changes the MaximumSize property. That property is read-only to " +
            "prevent accidental overrides in designers.")]
        [Browsable(true)]
        [DefaultValue(typeof(System.Drawing.Size), "1000, 21")]
        public System.Drawing.Size RealMaximumSize
        {
            get { return base.MaximumSize; }
            // There is no DesignMode check here, unlike the hidden MaximumSize setter.
            set { base.MaximumSize = value; }
        }

        [Category("Layout")]
        [Browsable(true)]
        [Description("Changes the MinimumSize property. That property is read-only to " +
                     "prevent accidental overrides in designers.")]
        [DefaultValue(typeof(System.Drawing.Size), "20, 21")]
        public System.Drawing.Size RealMinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        [DefaultValue(typeof(System.Drawing.Size), "1000, 21")]
        new public System.Drawing.Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { if (!this.DesignMode) base.MaximumSize = value; }
        }

        [DefaultValue(typeof(System.Drawing.Size), "20, 21")]
        new public System.Drawing.Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { if (!this.DesignMode) base.MinimumSize = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public System.Windows.Forms.AutoScaleMode AutoScaleMode
        {
            get { return base.AutoScaleMode; }
            // The setter ignores values, so the control keeps the None set on base in the
            // constructor.
            set { }
        }
        #endregion Basic Property Overrides

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Here the assignment to AutoScaleMode goes to the ignoring setter; the constructor has
        /// already set the base value.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ConstrainControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ConstrainControl";
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
    #endregion ConstrainControl
}
