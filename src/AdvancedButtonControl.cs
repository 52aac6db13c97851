/*
 * Makes a More/Less button that collapses or expands its parent form, given that the button sits
 * inside a PanelControl. OnLoad records that panel once and works out two form heights: the
 * collapsed height, which ends at the panel's bottom, and the expanded height. The ExpandedState
 * setter and the button click both lead to ShowControls or HideControls. These methods resize the
 * form and hide or restore the form-level controls below the panel. They also call each
 * CollapsePanelButtonControl on the form. VisibleState keeps each tracked control's visibility
 * from its first capture, so that expanding the form can restore it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    [Translation("core", "GX/Controls"), System.ComponentModel.ToolboxItem(true)]
    [System.Drawing.ToolboxBitmap(typeof(AdvancedButtonControl), "AdvancedButtonControl.bmp")]
    public class AdvancedButtonControl : TranslateUserControl
    {
        private bool               m_bOpen;
        /// <summary>
        /// A value of -1 means the height was never measured; while it stays -1, HideControls
        /// leaves the form size alone.
        /// </summary>
        private int                m_iCollapsedHeight  = -1;
        private int                m_iAdvancedHeight   = -1;
        /// <summary>
        /// Set only in OnLoad. While it is null, ShowControls and HideControls return before they
        /// touch anything.
        /// </summary>
        private PanelControl       m_panelAdvanced     = null;
        

        private System.ComponentModel.IContainer components = null;
        private ButtonControl m_buttonControl;

        
        /// <summary>
        /// Keyed by control handle. It holds the visibility of each form-level control whose Top
        /// lies below the panel's Bottom, and it is filled only once.
        /// </summary>
        Dictionary<object, bool> VisibleState = new Dictionary<object, bool>();


        public AdvancedButtonControl()
        {
            // The Margin, MaximumSize and MinimumSize overrides below ignore sets, so only these
            // base assignments fix the 76x23 size.
            base.MaximumSize = new System.Drawing.Size(76, 23);
            base.MinimumSize = new System.Drawing.Size(76, 23);
            base.Margin = new Padding(2, 10, 2, 5);
            InitializeComponent();
        }


        protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			if (this.DesignMode)
				return;
			
			// Once the panel has been captured, later loads keep the heights that were first
			// measured.
			if ( m_panelAdvanced != null )
				return;

			if ( Parent is PanelControl && ParentForm != null )
			{
				m_panelAdvanced	= Parent as PanelControl;
				// This is the height taken by the title bar and borders. Example: a form Height of
				// 400 with a ClientSize.Height of 361 gives 39, and a panel at Y 100 with height
				// 50 then gives a collapsed height of 100 + 50 + 39 = 189.
				int iMarginHeight = ParentForm.Height - ParentForm.ClientSize.Height;

				m_iAdvancedHeight	= ParentForm.Height;
				// A minimized form does not report its normal height, so RestoreBounds supplies
				// it.
				if ( ParentForm.WindowState == FormWindowState.Minimized )
					m_iAdvancedHeight	= ParentForm.RestoreBounds.Height;
				else
					m_iAdvancedHeight	= ParentForm.Height;

				m_iCollapsedHeight	= m_panelAdvanced.Location.Y + m_panelAdvanced.Size.Height + iMarginHeight;
			}
			
			// Applies any ExpandedState set before load. Before load, the setter only stores the
			// flag, because m_panelAdvanced is still null.
			if ( m_bOpen )
                ShowControls();
			else
                HideControls();
		}

		[System.ComponentModel.DefaultValue( false )]
		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "GX_Parameters" )]
		[System.ComponentModel.Description( "Show a dialog in an expanded or collapsed state." )]
		public bool ExpandedState
		{
			get{ return m_bOpen; }

			set
			{ 
				m_bOpen = value;
				
				if (m_bOpen)
                    ShowControls();
				else
                    HideControls();
			}
		}

        private void m_buttonControl_Click(object sender, EventArgs e)
		{
			ExpandedState = !ExpandedState;
		}

		void InitializeVisibleState()
		{
			// Only the first call captures visibility, so any later change to a tracked control's
			// visibility is not recorded.
			if (VisibleState.Count != 0)
				return;

            if (m_panelAdvanced == null)
				return;

			Form frm = ParentForm;
			foreach (Control ctrl in frm.Controls)
			{
				// Reading Handle creates the control's window handle if it does not exist yet.
				if (ctrl.Top > m_panelAdvanced.Bottom)
					VisibleState.Add(ctrl.Handle, ctrl.Visible);
			}
		}

        private void HideControls()
		{
			if (DesignMode)
				return;

			InitializeVisibleState();

            if (m_panelAdvanced == null)
				return;

			m_buttonControl.Image	= Properties.Resources.down;
			m_buttonControl.Text	= _("More");

			// The form is pinned by making its minimum and maximum heights equal, while the width
			// stays free between 0 and 10000.
			if ( m_iCollapsedHeight != -1 )
			{
				// lock down the form size to be the size of the small sized form.
				ParentForm.MinimumSize	= new Size( 0, m_iCollapsedHeight );
				ParentForm.MaximumSize	= new Size( 10000, m_iCollapsedHeight );
				ParentForm.Height		= m_iCollapsedHeight;
			}

			Form frm = ParentForm;
			foreach (Control ctrl in frm.Controls)
			{
				bool bVisible = true;
				// Only tracked controls are hidden. Controls above the panel, or added after the
				// capture, are left as they are.
				if ( VisibleState.TryGetValue( ctrl.Handle, out bVisible ) )
				{
					// The exact type comparison means subclasses of CollapsePanelButtonControl are
					// not matched.
					if ( ctrl.GetType() == typeof(CollapsePanelButtonControl))
						((CollapsePanelButtonControl)ctrl).HideControls();

					ctrl.Visible = false;
				}
			}
		}

		void ShowControls()
		{
			if (DesignMode)
				return;

			InitializeVisibleState();

            if (m_panelAdvanced == null)
				return;

			// The total height of the collapsed panels is subtracted from the expanded height.
			int iCollapsedPanelHeight	= 0;
			foreach ( Control ctrl in ParentForm.Controls )
			{
				// A panel with Height 0 counts as collapsed, and its full height is removed from
				// the target. Example: an expanded height of 500 with collapsed panels of 60 and
				// 40 gives 400.
				if ( ctrl.GetType() == typeof(CollapsePanelButtonControl) && ((CollapsePanelButtonControl)ctrl).CollapsePanel.Height == 0 )
				{
					iCollapsedPanelHeight += ((CollapsePanelButtonControl)ctrl).iUncollapsedPanelHeight();
				}
			}

			m_buttonControl.Image	= Properties.Resources.up;
			m_buttonControl.Text	= _("Less");

			if ( m_iAdvancedHeight != -1 )
			{
				ParentForm.MinimumSize	= new Size( 0, m_iAdvancedHeight - iCollapsedPanelHeight );
				ParentForm.MaximumSize	= new Size( 10000, m_iAdvancedHeight - iCollapsedPanelHeight );
				ParentForm.Height		= m_iAdvancedHeight - iCollapsedPanelHeight;
			}

			Form frm = ParentForm;
			foreach (Control ctrl in frm.Controls)
			{
				bool bVisible = true;
				// Each control gets the visibility recorded at capture time, not its visibility
				// just before the collapse.
				if (VisibleState.TryGetValue(ctrl.Handle, out bVisible))
					ctrl.Visible = bVisible;

				// Every CollapsePanelButtonControl on the form is told to show, whether it is
				// tracked or not.
				if ( ctrl.GetType() == typeof(CollapsePanelButtonControl))
					((CollapsePanelButtonControl)ctrl).ShowControls();
			}
		}


        #region Hide / Show Controls
        /// <summary>
        /// Always reports Transparent and ignores any value assigned.
        /// </summary>
        public override System.Drawing.Color BackColor
		{
			get { return Color.Transparent; }
			set { }
		}

		/// <summary>
		/// Empty setters stop callers and the designer from changing the layout values fixed in the
		/// constructor.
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
        #endregion Hide / Show Controls

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Designer Stuff
		/// <summary>
		/// The button starts with the down image and sends its clicks to m_buttonControl_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =new System.ComponentModel.ComponentResourceManager(typeof(AdvancedButtonControl));
            this.m_buttonControl = new ButtonControl();
			this.SuspendLayout();
			// 
			// m_buttonControl
			// 
			resources.ApplyResources(this.m_buttonControl, "m_buttonControl");
			this.m_buttonControl.BackColor = System.Drawing.SystemColors.Control;
			this.m_buttonControl.Image = Properties.Resources.down;
			this.m_buttonControl.Name = "m_buttonControl";
			this.m_buttonControl.RealMaximumSize = new System.Drawing.Size(10000, 23);
			this.m_buttonControl.RealMinimumSize = new System.Drawing.Size(20, 23);
			this.m_buttonControl.UseVisualStyleBackColor = true;
			this.m_buttonControl.Click += new System.EventHandler(this.m_buttonControl_Click);
			// 
			// AdvancedButtonControl
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.m_buttonControl);
			this.Name = "AdvancedButtonControl";
			this.ResumeLayout(false);

		}
		#endregion Designer Stuff
        #endregion Component Designer generated code
    }
}
