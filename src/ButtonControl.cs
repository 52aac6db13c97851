using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Ixritra.GX.Controls.Helpers;
using Ixritra.GX.Controls.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Summary description for ButtonControl.
    /// </summary>    
    [Designer(typeof(ButtonBaseDesigner))]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(ButtonControl), "ButtonControl.bmp")]
    public class ButtonControl : Button, IGrowParentAnchorFamilyControlClass, ILeftBuddyDesignator
    {
        Control m_buddy;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ButtonControl class.
        /// </summary>
        public ButtonControl()
        {            
            // Height is fixed at 23 px by equal minimum and maximum; width may range from 20 to
            // 10000 px. Set through base because the public setters below ignore values.
            base.MaximumSize = new Size(10000, 23);
            base.MinimumSize = new Size(20, 23);
            base.Margin = new Padding(2, 10, 2, 5);
            base.BackColor = SystemColors.Control;
            base.UseVisualStyleBackColor = true;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            CTRHelper.DisableCTRIfNecessary(this);
            this.SizeChanged += new EventHandler(OnSizeChanged);
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Margin, Padding, the size limits, BackColor and UseVisualStyleBackColor are hidden by
        /// setters that discard the value, so designer or caller assignments never override the
        /// constructor's values.
        /// </summary>
        new public Padding Margin
        {
            get { return base.Margin; }
            set { }
        }

        new public Padding Padding
        {
            get { return base.Padding; }
            set { }
        }

        protected void ClearMaximumSize()
        {
            // A size of 0,0 removes the limit.
            base.MaximumSize = new Size(0,0);
        }

        protected void ClearMinimumSize()
        {
            base.MinimumSize = new Size(0,0);
        }

        /// <summary>
        /// The only public way to change the size limits, since MaximumSize and MinimumSize ignore
        /// assignments.
        /// </summary>
        public System.Drawing.Size RealMaximumSize
        {
            get { return base.MaximumSize; }
            set { base.MaximumSize = value; }
        }

        public System.Drawing.Size RealMinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        new public Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { }
        }

        new public Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { }
        }

        new public Color BackColor
        {
            get { return base.BackColor; }
            set { }
        }

        new public bool UseVisualStyleBackColor
        {
            get { return base.UseVisualStyleBackColor; }
            set { }
        }

        /// <summary>
        /// Gets or sets the behaviour(s) of the control when any of its anchor family siblings
        /// is shifted or moved due to translation string growth.
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Defines the behaviour(s) of a control when any of its siblings with this property defined is shifter or moved due to translation string growth.")]
        [DefaultValue(GrowParentAnchorFamilyBehaviour.Undefined)]
        [Browsable(true)]
        public GrowParentAnchorFamilyBehaviour GrowthAnchorFamilyBehaviour {get;set;}

        /// <summary>
        /// Gets or sets a boolean indicating whether the control can resize its parent to fit itself.
        /// </summary>
        /// <value>True if the control can resize its parent; false otherwise.  The default value is false.</value>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool GrowParentToFitEnabled { get; set; }

        /// <summary>
        /// Gets or sets the Buddy Control for this button.
        /// This control will be considered as reserving space on the left side of this button, and the button will grow accordingly.
        /// Can be null
        /// </summary>
        [Category("GX_Parameters")]
        [Description("Set the control that this button is for (sizing purposes, assumes left to right sizing)")]
        [Browsable(true)]
        [DefaultValue((string)null)]
        public Control BuddyControl
        {
            get
            {
                return m_buddy;
            }
            set
            {
                m_buddy = value;
            }
        }
        #endregion Properties

        #region Private Methods

        private void OnSizeChanged(object sender, EventArgs e)
        {                
                // When the button widens into its buddy, the buddy is pushed right to keep 5 px:
                // button Right 120 and buddy Left 122 move the buddy to 125. A wider gap is left
                // as is.
                if ( ShouldGrowParentAndPositionBuddy() && 
                    GetHorizontalDistanceBetween(this, m_buddy) < BUDDY_MINIMUM_DISTANCE_IN_PIXELS )
                {
                    SetHorizontalDistanceBetween(this, m_buddy, BUDDY_MINIMUM_DISTANCE_IN_PIXELS);
                }
            }

        private bool ShouldGrowParentAndPositionBuddy()
        {
            return GrowParentToFitEnabled && ShouldPositionBuddy();
        }

        private bool ShouldPositionBuddy()
        {
            // Bounds are only comparable with a shared parent, and the buddy is only moved when
            // the two overlap vertically.
            return BuddyControl != null && this.Parent == BuddyControl.Parent &&
                this.Bottom > BuddyControl.Top && this.Top < BuddyControl.Bottom;
        }

        private static int GetHorizontalDistanceBetween(
            Control leftControl, Control rightControl)
        {
            // Overlapping or touching controls give 0, which is below the minimum and so always
            // triggers a push.
            return leftControl.Right < rightControl.Left ? rightControl.Left - leftControl.Right : 0;
        }

        private static void SetHorizontalDistanceBetween(
            Control leftControl, Control rightControl, int distance)
        {
            // Only the right-hand control moves; the left one keeps its place.
            rightControl.Left = leftControl.Right + distance;
        }

        #endregion Private Methods

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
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
    
        #endregion Dispose

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        #region Constants

        const int BUDDY_MINIMUM_DISTANCE_IN_PIXELS = 5;

        #endregion
    }
}
