using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Ixritra.GX.Controls.Helpers;
using Ixritra.Desktop.GXNet;
using GeoEngine.Core.GXNet;
using Ixritra;
using Ixritra.GX.DotNetServer;

namespace Ixritra.GX.Controls
{
    /// <summary>Base class for all Ixritra GX.NET forms, capable of invoking external GX.NET methods</summary>
    [Translation("core", "GX/Controls")]
    public class BaseForm : HelpForm, IAdapterProperties
    {
        /// <summary>Ixritra GX.NET reference, can be used to invoke native OM API methods after the form has been loaded</summary>
        public CGXNETCore GxNet = null;
        /// <summary>
        /// Supplies the owner window for ShowDialog(). It returns whichever window of this thread
        /// is active, which may be a native host window rather than a .NET form.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Native window wrapper made from this form's handle. It is 0 when nothing has to be
        /// restored, so OnHandleDestroyed undoes the parenting only when this form actually changed
        /// it.
        /// </summary>
        private int iMFCWnd = 0;
        /// <summary>
        /// Parent window that was current before this form took over. OnHandleDestroyed puts it
        /// back.
        /// </summary>
        private int iPrevMFCParentWnd = 0;
        private Padding m_Padding = new Padding(14, 12, 18, 7);

        private IParamStorage m_IParamStorage;
        private IAPIAdapter m_IAPIAdapter;

        private HashSet<INI> inis = new HashSet<INI>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pGeo">Pointer to the native OM API method to invoke. Can be a null pointer if this
        /// form is GUI only</param>
        public BaseForm(IntPtr pGeo)
        {
            Padding = m_Padding;
            // The designer code later assigns AutoScaleMode.Font through the hidden AutoScaleMode
            // property, whose setter ignores every value. Setting the base property here is the
            // only way the form gets a scaling mode, so it always stays None.
            base.AutoScaleMode = AutoScaleMode.None;

            // A zero pointer gives a GUI-only form with GxNet left null. Standard-GX parenting in
            // OnHandleCreated is then skipped.
            if (pGeo != IntPtr.Zero)
            {
                this.GxNet = new CGXNETCore(pGeo);
            }
            InitializeComponent();
        }

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public BaseForm()
        {
            Padding = m_Padding;
            base.AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with param storage
        /// </summary>
        /// <param name="pGeo">Pointer to the native OM API method to invoke. Can be a null pointer if this
        /// form is GUI only</param>
        /// <param name="IParamStorage">A param storage object containing all initial parameters</param>
        public BaseForm(IntPtr pGeo, IParamStorage IParamStorage)
        {
            // Stored before InitializeComponent, so ParamStorage is already available while
            // controls are being built.
            m_IParamStorage = IParamStorage;
            Padding = m_Padding;
            base.AutoScaleMode = AutoScaleMode.None;

            if (pGeo != IntPtr.Zero)
            {
                this.GxNet = new CGXNETCore(pGeo);
            }
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with param storage
        /// </summary>
        /// <param name="IParamStorage">A param storage object containing all initial parameters</param>
        public BaseForm(IParamStorage IParamStorage)
        {
            m_IParamStorage = IParamStorage;
            Padding = m_Padding;
            base.AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
        }
       
        /// <summary>
        /// When true, the expanded state of the dialog box is shown. When false, the collapsed state of the form is shown.
        /// </summary>
        [Browsable(false), DefaultValue(false), Description("Show a dialog in an expanded or collapsed state"), Category("GX_Parameters")]
        public bool ExpandedState
        {
            get
            {
                // In the designer the form always reports expanded and ignores assignments, so
                // every control stays visible for layout.
                if (this.DesignMode)
                    return true;

                // The first AdvancedButtonControl found, searching depth first, decides the state.
                // With no such button the form counts as always expanded, and the setter does
                // nothing.
                AdvancedButtonControl advBtn = GetAdvancedButtonControl(this);

                if (advBtn == null)
                    return true;

                return advBtn.ExpandedState;
            }
            set
            {
                if (this.DesignMode)
                    return;

                AdvancedButtonControl advBtn = GetAdvancedButtonControl(this);

                if (advBtn != null)
                    advBtn.ExpandedState = value;
            }
        }

        private AdvancedButtonControl GetAdvancedButtonControl(Control container)
        {
            // Depth-first search. Each container's children are fully searched before its later
            // siblings. It returns null when no AdvancedButtonControl exists anywhere below the
            // container.
            foreach (Control control in container.Controls)
            {
                if (control is AdvancedButtonControl)
                    return (AdvancedButtonControl) control;

                AdvancedButtonControl retVal = GetAdvancedButtonControl(control);

                if (retVal != null)
                    return retVal;
            }
            return null;
        }

        /// <summary>
        /// Constructor with param storage and API adapter
        /// </summary>
        /// <param name="IParamStorage">A param storage object containing all initial parameters</param>
        /// <param name="IAPIAdapter">An API adapter object that provides access to the SWIG methods used by this tool</param>
        public BaseForm(IParamStorage IParamStorage, IAPIAdapter IAPIAdapter)
        {
            m_IParamStorage = IParamStorage;
            m_IAPIAdapter = IAPIAdapter;
            Padding = m_Padding;
            base.AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Destroys the handle first, so OnHandleDestroyed still has GxNet to restore the parent.
            base.Dispose(disposing);

            // Locks so that GxNet is disposed and nulled in one step. Nulling it makes a repeated
            // Dispose call a no-op for GxNet.
            lock (this)
            {
                if (this.GxNet != null)
                {
                    this.GxNet.Dispose();
                }
                this.GxNet = null;
            }
        }

        /// <summary>Called when the form handle is created</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            try
            {
                if (!this.DesignMode)
                {
                    // An external app's main form creates its own GxNet here and so ignores any
                    // pointer passed to the constructor. Bit 1 is always set, bit 2 only with
                    // UseOwnDir, and bit 128 only with SuppressGuiProgress. With both options on,
                    // the value is 1 | 2 | 128 = 131.
                    if (m_bExternalAppMainForm)
                    {
                        // The form is being used as an external app's main form, so it
                        // is responsible for initializing the GX API
                        GxNet = new CGX_NET(Application.ProductName, Application.ProductVersion, 0, this.Handle.ToInt32(), 1 | (m_bUseOwnDir ? 2 : 0) | (m_bSuppressGuiProgress ? 128 : 0));
                    }
                    else if (GxNet != null)
                    {
                        // The form is being used as part of a standard GX, set the parent
                        // MFC window to our form handle
                        iPrevMFCParentWnd = CGUI.GetParentWND();
                        iMFCWnd = CGUI.CreateWNDFromHWND(this.Handle.ToInt32());
                        // If the wrapper comes back as the current parent, nothing is changed.
                        // Zeroing it stops OnHandleDestroyed from destroying the host's own parent
                        // window.
                        if (iMFCWnd != iPrevMFCParentWnd)
                        {
                            CGUI.SetParentWND(iMFCWnd);
                        }
                        else
                        {
                            iMFCWnd = 0;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // no need to do anything here, GX was probably not initialized
            }
            base.OnHandleCreated(e);
        }

        /// <summary>Called when the form handle is destroyed</summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.GxNet != null)
            { // Standard GX, restore MFC state and destroy our MFC wrapper
                // Restores the parent before destroying the wrapper, so the native side is never
                // left pointing at a destroyed window.
                if (iMFCWnd != 0)
                {
                    CGUI.SetParentWND(iPrevMFCParentWnd);
                    CSYS.Destr(iMFCWnd);
                    iMFCWnd = 0;
                }
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Shows the form as a modal dialog box with the specified owner and returns a DialogResult
        /// </summary>
        protected DialogResult ShowDialog()
        {
            // The active window is wrapped as the owner so the dialog stays in front of the host
            // application, which may not be a .NET form.
            return ShowDialog(new WindowWrapper(GetActiveWindow()));
        }

        /// <summary>
        /// Shows the form as a modal dialog box with no owner window and returns a DialogResult
        /// </summary>
        protected DialogResult ShowModalDialog()
        {
            // No owner is passed here, so Windows Forms picks the owner itself.
            return base.ShowDialog();
        }

        /// <summary>
        ///  Gets or sets the padding for this form.
        /// </summary>
        /// <value>The default is 14px of top padding, 12px of left padding, 18px of right padding,
        /// and 7px of bottom padding.</value>
        [DefaultValue(typeof(Padding), "14, 12, 18, 7")]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// Gets or sets the automatic scaling method to use for a form.
        /// </summary>
        /// <value>
        /// Default = AutoScaleMode.None
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new AutoScaleMode AutoScaleMode { get { return base.AutoScaleMode; } set { } }


        bool m_bExternalAppMainForm = false;

        /// <summary>
        /// Gets or sets whether this form will be used as the main form for an external
        /// application (not used as a plugin to Oasis Montaj).
        /// </summary>
        /// <value>
        /// Default = false
        /// </value>
        [Browsable(true), DefaultValue(false), Description("Sets this to true if this form is to be used as the main form of an application."), Category("GX_Parameters")]
        public bool ExternalAppMainForm
        {
            get { return m_bExternalAppMainForm; }
            set { m_bExternalAppMainForm = value; }
        }

        bool m_bUseOwnDir = false;

        /// <summary>
        /// Gets or sets whether we should use Oasis Montaj's directories or our own directories.
        /// In general it is better to use Oasis Montaj's for consistancy across all applications,
        /// but setting this to true can be useful if you want your application to only see its own
        /// set of data.
        /// </summary>
        /// <value>
        /// Default = false (use Oasis Montaj's directories)
        /// </value>
        [Browsable(true), DefaultValue(false), Description("Use our own directories instead of Oasis Montaj's (only used for GX API initialization with ExternalAppMainForm property)."), Category("GX_Parameters")]
        public bool UseOwnDir
        {
            get { return m_bUseOwnDir; }
            set { m_bUseOwnDir = value; }
        }

        bool m_bSuppressGuiProgress = false;

        /// <summary>
        /// Gets or sets whether we should suppress messages in the Oasis Montaj GUI Progress Bar.
        /// This prevents long messages like 'Processing Line XXXX (YY%) Grid1=ZZZ' from being
        /// displayed in the task bar. This only applies if ExternalAppMainForm is set to true.
        /// </summary>
        /// <value>
        /// Default = false (allow such messages to be displayed at the task bar)
        /// </value>
        [Browsable(true), DefaultValue(false), Description("Suppress GUI Progress Bar (only used for GX API initialization with ExternalAppMainForm property)."), Category("GX_Parameters")]
        public bool SuppressGuiProgress
        {
            get { return m_bSuppressGuiProgress; }
            set { m_bSuppressGuiProgress = value; }
        }


        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Error provider, used to mark invalid parameters on the form.
        /// </summary>
        private GeoErrorProvider m_errorProvider;

        /// <summary>
        /// Error provider, used to mark invalid parameters on the form.
        /// </summary>
        [Browsable(false)]
        public GeoErrorProvider ControlErrorProvider
        {
            get { return m_errorProvider; }
        }

        #region " Utility Methods "

        /// <summary>
        /// This is the ErrorMessage which will be standard for all Ixritra Arc Tools, that require a
        /// licensed install of arc desktop.
        /// </summary>
        protected string ErrorMessageForNoArcLicense
        {
            get
            {
                string mainMessage = _("This utility requires a licensed installation of the ArcGIS Desktop products or the ArcGIS Desktop Engine.");
                string additionalMessage = _("Please make sure that one of these products and its license is available first and try again.");
                return string.Format(TranslateForm._n("{0}\n\n{1}"), mainMessage, additionalMessage);
            }
        }

        /// <summary>
        /// Adds a output voxel to the current project if the method is running interactivelly
        /// </summary>
        /// <param name="voxelFilePath"></param>
        public virtual void AddVoxelToProjectExplorer(string voxelFilePath)
        {
            // Only in interactive mode is the document added. In a scripted run the file is
            // written but not added to the project.
            if (CSYS.iInteractive() == 1)
            {
                CPROJ.iAddDocument(voxelFilePath, "Voxel", 1);
            }
        }

        /// <summary>
        /// Adds a output grid to the current project if the method is running interactivelly
        /// </summary>
        /// <param name="gridFilePath"></param>
        public virtual void AddGridToProjectExplorer(string gridFilePath)
        {
            if (CSYS.iInteractive() == 1)
            {
                CPROJ.iAddDocument(gridFilePath, "Grid", 1);
            }
        }

        /// <summary>
        /// Initializes this form and all of its contained controls.
        /// Form will use this function instead of the constructor.
        /// Because the VA framework completely constructs the Form and contained controls,
        /// before control values can be set (from parameters).
        /// </summary>
        protected virtual void InitializeForm()
        {
            // A HashSet has no set order, so the INIs must not depend on being refreshed in
            // registration order.
            foreach (INI ini in inis)
            {
                ini.RefreshControls();
            }
        }

        /// <summary>
        /// Validate the contents of all controls on the dialog and if necessary
        /// inform the user either with an error message or/and with the error provider.
        /// </summary>
        /// <param name="strINIError">Error string.</param>
        /// <param name="bUseErrorProvider">Indicates whether inform the user with the Error Provider GUI elements.</param>
        /// <returns>True if all controls have valid contents.</returns>
        public virtual bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            return bValidateContainer(this, bUseErrorProvider, ref strINIError);
        }

        /// <summary>
        /// Validate the contents of controls in the container and if necessary
        /// inform the user either with an error message or/and with the error provider.
        /// </summary>
        /// <param name="cont">Container with the controls to be validated.</param>
        /// <param name="strINIError">Error string.</param>
        /// <param name="bUseErrorProvider">Indicates whether inform the user with the Error Provider GUI elements.</param>
        /// <returns>True if all controls have valid contents.</returns>
        public virtual bool bValidateContainer(Control cont, ref string strINIError, bool bUseErrorProvider)
        {
            // Overload with the argument order swapped. It forwards to the protected
            // implementation so derived forms can call either form.
            return bValidateContainer(cont, bUseErrorProvider, ref strINIError);
        }

        /// <summary>
        /// Registers an INI with this form.
        /// </summary>
        /// <param name="ini">The ini.</param>
        public void RegisterINIComponent(INI ini)
        {
            // Registering the same INI twice has no effect, so each INI is refreshed only once per
            // InitializeForm.
            if (!inis.Contains(ini))
            {
                inis.Add(ini);
            }
        }
        #endregion


        #region form validation functions

        /// <summary>
        /// Validate the contents of all controls on the dialog and if necessary
        /// inform the user either with an error message or/and with the error provider.
        /// </summary>
        /// <returns>True if all controls have valid contents.</returns>
        public bool bValidateDialog()
        {
            string strINIError = string.Empty;
            // Clears marks from the previous run before new ones are set, so a control fixed since
            // then loses its icon.
            ControlErrorProvider.Clear();
            return bValidateDialog(ref strINIError, true);
        }

        /// <summary>
        /// Validate the contents of all controls on the dialog.
        /// </summary>
        /// <returns>True if all controls have a valid contents.</returns>
        public bool bValidateDialogWithoutShowingErrors()
        {
            // Passing false leaves the existing error marks untouched. Only the combined string
            // and the result are produced.
            string strINIError = string.Empty;
            return bValidateDialog(ref strINIError, false);
        }

        /// <summary>
        /// Validate the contents of all controls in the container and if necessary
        /// inform the user either with an error message or/and with the error provider.
        /// </summary>
        /// <param name="cont">Container with the controls to be validated.</param>
        /// <param name="bUseErrorProvider">Indicates whether inform the user with the Error Provider GUI elements.</param>
        /// <param name="strINIError">Error string.</param>
        /// <returns>True if all controls have valid contents.</returns>
        protected bool bValidateContainer(Control cont, bool bUseErrorProvider, ref string strINIError)
        {
            // The message is shared across all controls in this container and is passed by ref to
            // each bIsValid call.
            string strValidationErrorMessage = string.Empty;
            bool bDialogValid = true;

            foreach (Control control in cont.Controls)
            {
                if (control.Enabled && control is BaseControl)
                {
                    // Every enabled BaseControl is checked, even after an earlier one fails, so
                    // all invalid controls get marked in one pass.
                    if (!(control as BaseControl).bIsValid(ref strValidationErrorMessage))
                    {
                        bDialogValid = false;

                        // Each failure goes on its own line. With two failures the text is
                        // "Invalid value for A : x" followed by a newline and "Invalid value for B
                        // : y".
                        if (strINIError.Length > 0)
                        {
                            strINIError = String.Format("{0}\n", strINIError);
                        }

                        strINIError = String.Format(TranslateForm._n("{0}Invalid value for {1} : {2}"), strINIError, (control as BaseControl).Name, strValidationErrorMessage);
                    }

                    // The error is set for valid controls as well. When the message is empty, this
                    // clears a mark left from an earlier validation.
                    if (bUseErrorProvider)
                    {
                        m_errorProvider.SetError(control, strValidationErrorMessage);
                    }
                }
                // Recurses into every child, whether or not it is a BaseControl, so BaseControls
                // nested in panels or group boxes are validated too. Each level returns false if
                // any descendant failed.
                if (!bValidateContainer(control, bUseErrorProvider, ref strINIError))
                {
                    bDialogValid = false;
                }
            }
            return bDialogValid;
        }

        /// <summary>
        /// Creates a message for failures in control interactions
        /// </summary>
        /// <param name="failureReason">The reason for the failure</param>
        /// <returns>GX failure message</returns>
        protected string CreateGXFailureMessage(string failureReason)
        {
            return String.Format(_("Failure in the \"{0}\" GX.NET Form ({1})"), this.Name, failureReason);
        }

        private void BaseForm_MouseHover(object sender, EventArgs e)
        {
        	// Only the form's direct children are visited. Controls inside containers keep their
        	// marks as they are.
        	foreach (Control control in this.Controls)
        	{
        		var txt = ControlErrorProvider.GetError(control);
        		
        		if (!string.IsNullOrEmpty(txt))
        		{
        			// Clearing first and then setting the same text again makes the provider
        			// update the mark. Setting identical text alone would not count as a change.
        			ControlErrorProvider.SetError(control, "");
        			ControlErrorProvider.SetError(control, txt);
        			
        		}
        	}
        }
        #endregion

        /// <summary>
        /// Base Form internal implementation of IAdapterProperties
		/// Do NOT call directly
        /// </summary>
		public IParamStorage ParamStorage
		{
			get
			{
				return m_IParamStorage;
			}
		}

        /// <summary>
        /// Base Form internal implementation of IAdapterProperties
		/// Do NOT call directly
        /// </summary>
		public IAPIAdapter APIAdapter
		{
			get
			{
				return m_IAPIAdapter;
			}
		}

		#region " Windows Form Designer generated code "
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            this.m_errorProvider = new GeoErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_errorProvider.ContainerControl = this;
            // 
            // BaseForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseForm";
            this.MouseHover += new System.EventHandler(this.BaseForm_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Lets a raw window handle act as a dialog owner. The handle is stored as is and not
        /// checked.
        /// </summary>
        private class WindowWrapper : IWin32Window
        {
            private IntPtr m_handle;
            public WindowWrapper(IntPtr handle) { m_handle = handle; }
            public IntPtr Handle { get { return m_handle; } }
        }
		#endregion
	}  
}
