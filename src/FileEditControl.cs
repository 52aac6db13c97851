/*
 * Provides a WinForms control for entering one or more file names, typed into a text box or picked
 * from a combo box of known documents, with a browse button that opens an open or save dialog. The
 * path is kept split: the drive and directory are held in m_strVolume and m_strDirectory, and the
 * visible text holds only the file part. That part may list several files separated by '|' and may
 * carry qualifiers. SplitPath and SetFilePath make the split, and most other methods rebuild full
 * paths from it. bValidate is the central routine: path getters, INI values and bIsValid all go
 * through it, and it can add default extensions and qualifiers, search for table files and ask
 * before overwriting. m_List decides which input is active, and m_bHandleComboSelectionChange must
 * be cleared around every combo text change made in code.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Ixritra.GX.Controls.Design;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GX.DotNetServer;

namespace Ixritra.GX.Controls
{
	/// <summary>
	/// The file edit control provides a text box and a browse button for the input
	/// and selection of file names for various file types. The file control can be used
	/// to open (read) or save (write) a file. It allows for file selection by direct text input or
	/// via a file open dialog.
	/// </summary>
	[ToolboxItem(true)]
	[Translation("core", "GX/Controls")]
	[ToolboxBitmap(typeof(FileEditControl), "FileEditControl.bmp")]
	[Designer(typeof(DesignContainerControlDesigner))]
	public class FileEditControl : BaseControl, IRequiredControl, IDesignContainerControl, IStringControl, IIniParameterControl
	{
		#region Private Members
		/// <summary>
		/// Init and SetFileFiltersAndBrowseList never leave this empty. Only element 0 drives the
		/// default extension and qualifiers, the document list and the choice of dialog.
		/// </summary>
		private FileFilters[] m_eFilters;
		private FileMustBeWriteableEnum m_FileMustBeWriteable;
		private bool m_bMulti;
		/// <summary>
		/// True when the first filter is GridFilters, ImageFilters or GridAndImageFilters. Such
		/// controls take their defaults from GetDATDefaults, fill the browse list from Grid
		/// documents and use the grid, image or dat dialogs.
		/// </summary>
		private bool m_bDATs;
		/// <summary>
		/// Browse list keyed by display text, with full document paths as values. When it is
		/// non-null the combo box is the active input. Combo items are added in the list's sorted
		/// key order, so a combo index also indexes Values.
		/// </summary>
		private SortedList<string, string> m_List;
		private FileFilters m_eFileFilter;
		private System.Windows.Forms.TextBox m_tbFileName;
		private ButtonControl m_btnBrowse;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox m_cmbFileName;
		/// <summary>
		/// Shared by all instances; built once in the static constructor.
		/// </summary>
		private static Regex m_geoFilePattern;

		/// <summary>
		/// Drive and directory of the current path. The visible text holds only the file name part,
		/// and full paths are rebuilt by joining these two with it.
		/// </summary>
		private string m_strVolume = string.Empty;
		private string m_strDirectory = string.Empty;
		private string m_strTitle = string.Empty;
		private bool m_bOpenFile = true;
		private FileMustExistEnum m_FileMustExist = FileMustExistEnum.Default;
		private DisplayOverwritePromptDuringValidationEnum displayOverwritePromptDuringValidation = DisplayOverwritePromptDuringValidationEnum.Yes;
		/// <summary>
		/// Text already approved for overwriting, either in a prompt, by a save-mode Browse, or
		/// automatically. bValidate skips the overwrite check while the text still equals this
		/// value.
		/// </summary>
		private string m_strOverwriteFile = "";
		private bool m_bRequired = true;
		/// <summary>
		/// Cleared while code sets the combo text, so m_cmbFileName_SelectedIndexChanged neither
		/// raises SelectedIndexChanged nor overwrites the stored volume and directory from the
		/// list.
		/// </summary>
		private bool m_bHandleComboSelectionChange = true;
		/// <summary>
		/// Set only by SetDefaultFilePath. When non-empty, OpenFileDialog offers it instead of the
		/// path built from the current text.
		/// </summary>
		private string m_strDefault = string.Empty;
		/// <summary>
		/// Kept trimmed, lower case and without a leading dot by the RequiredFileExtension setter.
		/// </summary>
		private string m_strRequiredExtension = string.Empty;
		#endregion

		#region Constructor and Event handlers(Public)
		/// <summary>
		/// Default constructor.
		/// </summary>
		public FileEditControl() : base ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Initialization of local variables
            Init(new FileFilters[] { FileFilters.AllFiles });
			// Add or Remove Event Handlers.
			m_tbFileName.TextChanged += new System.EventHandler (this.OnTextChanged);
			// The Leave and Enter-key handlers are attached to both inputs, so TextBoxLeave and
			// EnterKeyPressed fire whichever input is visible. Each input also has two TextChanged
			// handlers. This constructor forwards every change to the public TextChanged event,
			// and InitializeComponent attached the FileTextChanged checks.
			m_tbFileName.Leave += new System.EventHandler (this.OnTextBoxLeave);
			m_cmbFileName.TextChanged += new System.EventHandler (this.OnTextChanged);
			m_cmbFileName.Leave += new System.EventHandler (this.OnTextBoxLeave);
			m_tbFileName.KeyDown += new KeyEventHandler (this.OnTextBoxKeyDown);
			m_cmbFileName.KeyDown += new KeyEventHandler (this.OnTextBoxKeyDown);
		}

		static FileEditControl()
		{
			// Matches text that starts with geo_, then at least one character, then a colon,
			// ignoring case. bValidate uses it to skip the directory check and to treat such
			// entries as existing files.
			m_geoFilePattern = new Regex("^geo_.+:", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Both inputs and the browse button sit on panel1, with layout taken from the resources.
		/// The methods below show only one input at a time.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileEditControl));
			this.m_tbFileName = new System.Windows.Forms.TextBox();
			this.m_cmbFileName = new System.Windows.Forms.ComboBox();
			this.m_btnBrowse = new ButtonControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tbFileName
			// 
			resources.ApplyResources(this.m_tbFileName, "m_tbFileName");
			this.m_tbFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.m_tbFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.m_tbFileName.MinimumSize = new System.Drawing.Size(50, 21);
			this.m_tbFileName.Name = "m_tbFileName";
			this.m_tbFileName.TextChanged += new System.EventHandler(this.m_tbFileName_TextChanged);
			// 
			// m_cmbFileName
			// 
			resources.ApplyResources(this.m_cmbFileName, "m_cmbFileName");
			this.m_cmbFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.m_cmbFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.m_cmbFileName.FormattingEnabled = true;
			this.m_cmbFileName.MinimumSize = new System.Drawing.Size(50, 0);
			this.m_cmbFileName.Name = "m_cmbFileName";
			this.m_cmbFileName.SelectedIndexChanged += new System.EventHandler(this.m_cmbFileName_SelectedIndexChanged);
			this.m_cmbFileName.TextChanged += new System.EventHandler(this.m_cmbFileName_TextChanged);
			// 
			// m_btnBrowse
			// 
			this.m_btnBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnBrowse.BuddyControl = null;
			resources.ApplyResources(this.m_btnBrowse, "m_btnBrowse");
			this.m_btnBrowse.MaximumSize = new System.Drawing.Size(30, 21);
			this.m_btnBrowse.MinimumSize = new System.Drawing.Size(21, 21);
			this.m_btnBrowse.Name = "m_btnBrowse";
			this.m_btnBrowse.RealMaximumSize = new System.Drawing.Size(30, 21);
			this.m_btnBrowse.RealMinimumSize = new System.Drawing.Size(21, 21);
			this.m_btnBrowse.UseCompatibleTextRendering = true;
			this.m_btnBrowse.UseVisualStyleBackColor = true;
			this.m_btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_cmbFileName);
			this.panel1.Controls.Add(this.m_btnBrowse);
			this.panel1.Controls.Add(this.m_tbFileName);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// FileEditControl
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Name = "FileEditControl";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Events and Properties
		/// <summary>
		/// Occurs when the user clicks on the browse button.
		/// </summary>
		public event EventHandler OnFileBrowse;
		/// <summary>
		/// Determines whether to open or save (the build in file dialog).
		/// </summary>
		[System.ComponentModel.Category("GX_Parameters"),
		System.ComponentModel.Browsable(true),
		System.ComponentModel.DefaultValue(FileOpenSaveEnum.Open),
		System.ComponentModel.Description("Gets or sets if the control should be used to open or to save file(s).")
		]
		public FileOpenSaveEnum FileOpenSave
		{
			// Stored as a bool, so any value other than Open acts as Save.
			get { return this.m_bOpenFile ? FileOpenSaveEnum.Open : FileOpenSaveEnum.Save; }
			set { this.m_bOpenFile = value == FileOpenSaveEnum.Open; }
		}

		/// <summary>
		/// Determines whether the file must exist for this control.
		/// </summary>
		[System.ComponentModel.Category("GX_Parameters"),
		System.ComponentModel.Browsable(true),
		System.ComponentModel.DefaultValue(FileMustExistEnum.Default),
		System.ComponentModel.Description("Determines whether the file existance checks should be run during validation for this control.")
		]
		public FileMustExistEnum FileMustExist
		{
			// With Default, a missing file fails validation only in open mode (see bValidate and
			// m_cmbFileName_TextChanged).
			get { return this.m_FileMustExist; }
			set { this.m_FileMustExist = value; }
		}

		/// <summary>
		/// Determines whether the file must be writeable (if it exists).
		/// </summary>
		/// <seealso cref="FileMustBeWriteableEnum"/>
		[System.ComponentModel.Category("GX_Parameters"),
			System.ComponentModel.Browsable(true),
			System.ComponentModel.DefaultValue(FileMustBeWriteableEnum.No),
			System.ComponentModel.Description("Determines whether the file must be writeable (applies only if the file exists).")]
		public FileMustBeWriteableEnum FileMustBeWriteable
		{
			get { return m_FileMustBeWriteable; }
			set { m_FileMustBeWriteable = value; }
		}

        /// <summary>
        /// Whether to display the overwrite prompt, when saving, during validation rather than at select time.
        /// </summary>
        /// <seealso cref="DisplayOverwritePromptDuringValidationEnum"/>
        [System.ComponentModel.Category("GX_Parameters"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.DefaultValue(DisplayOverwritePromptDuringValidationEnum.Yes),
            System.ComponentModel.Description("Whether to display the overwrite prompt during validation, when FileOpenSave=Save.")]
        public DisplayOverwritePromptDuringValidationEnum DisplayOverwritePromptgDuringValidation
        {
            // Read by bValidate to decide whether to show the overwrite prompt, and by
            // SaveFileDialog, which passes it to the save dialogs.
            get { return displayOverwritePromptDuringValidation; }
            set { displayOverwritePromptDuringValidation = value; }
        }

		/// <summary>
		/// Default value.
		/// </summary>
		[System.ComponentModel.Category("GX_Parameters"),
			System.ComponentModel.Browsable(false),
			System.ComponentModel.DefaultValue(""),
			System.ComponentModel.Description("Sets the default value. If 'Required' is 'true', then this must be a list value.")]
		public string DefaultValue
		{
			get
			{
				// Reads the text box only, even while the combo box is the active input.
				return this.m_tbFileName.Text;
			}
			set
			{
				this.m_tbFileName.Text = value;
                this.m_cmbFileName.Text = value;
			}
		}
		/// <summary>
		/// If true, the control can be left blank.
		/// </summary>
		[System.ComponentModel.Browsable(true),System.ComponentModel.DefaultValue(true),
		System.ComponentModel.Category("GX_Parameters"),
		System.ComponentModel.Description("If true, then the control may not be left blank.")]
		public bool Required
		{
			get { return m_bRequired; }
			set 
			{
				// RequiredChanged is raised on every assignment, including one that does not
				// change the value.
				m_bRequired = value;
				if (this.RequiredChanged != null) 
					this.RequiredChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// gets/sets whether to support the browsing of multiple files
		/// </summary>
		/// <remarks>
		/// If you support multiple file browsing, then the file path returned is in
		/// Ixritra multiple file format ('|' delimited
		/// with optional qualifier) </remarks>
		[System.ComponentModel.Category("GX_Parameters"),
			System.ComponentModel.DefaultValue(false),
			System.ComponentModel.Browsable(true),
			System.ComponentModel.Description("If true, then allows multiple file selection. The file path returned is in Ixritra multiple file format (\"|\" delimited with optional qualifiers). Ignored for Save.")
		]
		public bool MultipleFiles
		{
			// Decides whether '|'-separated lists pass bValidate and which dialog variant is used.
			// FillBrowseLST adds no items while this is true.
			get { return this.m_bMulti; }
			set { this.m_bMulti = value; }
		}

	    /// <summary>
		/// Gets/sets the title of the browse dialog.
		/// </summary>
	    [DefaultValue("Select file(s)"), 
				Localizable(true), 
				System.ComponentModel.Browsable(true),
				System.ComponentModel.Category("GX_Parameters"),
				System.ComponentModel.Description("Gets or sets the title of the browse dialog launched using the browse button.")]
		public string BrowseQuery
		{
			get
			{
				// A null or empty title falls back to the translated default.
				return string.IsNullOrEmpty(this.m_strTitle) ? _("Select File(s)") : this.m_strTitle;
			}
			set
			{
				this.m_strTitle = value;
			}
		}

		/// <summary>
		/// Gets the file filters to use, this determines the choices that appear in the "Save as file type" or
		/// "Files of type" dropdown in the dialog.
		/// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("GX_Parameters"),
        System.ComponentModel.Description("Gets or sets the file filters to use, which determines the choices that appear in the \"Save as file type\" or \"Files of type\" dropdown in the file dialog.")
        ]
        public FileFilters[] Filters
        {
            get { return m_eFilters; }
            set
            {
                // Assigning filters resets the inputs to the text box and rebuilds the browse list
                // through Init. An empty array becomes AllFiles.
                Init(value);
            }
        }

        /// <summary>
        /// Whether to use a combobox rather than a text box.
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("GX_Parameters"),
        System.ComponentModel.Description("Whether to use the combobox"), 
        DefaultValue(UseComboboxEnum.Yes), ]
        public UseComboboxEnum UseCombobox
        {
            // Read only by Init, so a change takes effect at the next Filters assignment.
            get;
            set;
        }

		/// <summary>
		/// Gets the full List of Browse items.
		/// </summary>
		public SortedList<string, string> BrowseListItems
		{
			get
			{
				// Returns a copy, so callers cannot change the internal list or desynchronise it
				// from the combo items.
				return null != this.m_List ? new SortedList<string, string>(this.m_List) : null;
			}
			set
			{
				// Replaces the combo items and m_List but does not change which input is visible.
				// Passing null leaves the combo empty and makes GetText and bValidate read the
				// text box.
				this.m_cmbFileName.Items.Clear();
				if (null == value)
				{
					this.m_List = null;
				}
				else
				{
					this.m_List = new SortedList<string, string>(value);
					foreach (string strKey in this.m_List.Keys)
					{
						this.m_cmbFileName.Items.Add(strKey);
					}
				}
			}
		}

		/// <summary>
		/// Gets the maximium width of the control.
		/// </summary>
		public int BrowseListWidth
		{
			// FillBrowseLST sets this width from the measured items; SetFileFiltersAndBrowseList
			// can override it.
			get { return this.m_cmbFileName.DropDownWidth; }
		}

		/// <summary>
		/// Set the required extension.
		/// </summary>
		/// <remarks>
		/// When the control's value object is converted to geographical coordinates, the underlying file
		/// will be checked for the required extension. If it does not have the extension, it will be copied
		/// to a file having the extension. This is typically used to set "axf" as an extension for image
		/// files, which are not aware of georeferencing and therefore require an associated "xml" file.
		/// Only need to set this without the dot.
		/// </remarks>
		[System.ComponentModel.Category("GX_Parameters"),
		System.ComponentModel.Description("Ensures the returned file name has the desired extension."),
		System.ComponentModel.Browsable(true)]
		public string RequiredFileExtension
		{
			get { return this.m_strRequiredExtension; }
			set
			{
				// Normalised for comparison in bValidate. For example, " .AXF " is stored as
				// "axf". A null or empty value is stored as given and disables the check.
				this.m_strRequiredExtension = value;
				if (!string.IsNullOrEmpty(value))
				{
					this.m_strRequiredExtension = this.m_strRequiredExtension.Trim().ToLower();
					if (this.m_strRequiredExtension.StartsWith("."))
						this.m_strRequiredExtension = this.m_strRequiredExtension.Substring(1);
				}
			}
		}

		public event EventHandler RequiredChanged;
		public event EventHandler TextBoxLeave;

		/// <summary>
		/// Occurs when the text of the control changes.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public new event EventHandler TextChanged;

		/// <summary>
		/// Occurs after the browse button has been handled.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public event EventHandler Browsed;

		/// <summary>
		/// Occurs when the enter key is pressed.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public event EventHandler EnterKeyPressed;

		/// <summary>
		/// Occurs when a new, existing item is selected in the browse list.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Occurs when the text changes to an existing file.
		/// </summary>
		public event EventHandler FileTextChanged;

		/// <summary>
		/// Gets the control used for snapping.
		/// </summary>
		public Control SnapControl
		{
			// Always the text box, even while the combo box is shown.
			get { return this.m_tbFileName; }
		}

		string IIniParameterControl.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Set the path of a file. 
		/// </summary>
		/// <param name="strPath">File path, fully-qualified or relative to the current directory.</param>
		public void SetFilePath (string strPath)
		{
			// strPath must not be null. An empty path clears both inputs, the combo selection and
			// the stored volume and directory.
			if (strPath.Length == 0) {
				this.m_cmbFileName.Text = "";
				this.m_tbFileName.Text = "";
				this.m_cmbFileName.SelectedIndex = -1;
				this.m_strVolume = "";
				this.m_strDirectory = "";
				return;
			}

			string strFiles = "";
			// The stored volume is matched against this pattern, case-sensitively and anywhere in
			// the string, to pick the read-only branch below.
			Regex geoFilter = new Regex("geo_XXX[0-9]+");

			// A whole-text %SECTION.KEY% value is replaced by its global setting before splitting.
			this.DefaultTextReplace (ref strPath);

			// After the split the volume and directory fields hold the prefix and strFiles holds
			// everything after the last separator. When the volume matches geoFilter, the text box
			// is shown read-only and browsing is disabled.
			this.SplitPath (strPath, ref this.m_strVolume, ref this.m_strDirectory, ref strFiles);

			// hide the combobox and display the rw textbox if we are dealing w/ a database
			if (geoFilter.IsMatch (this.m_strVolume)) {

				this.m_tbFileName.Show ();
				this.m_tbFileName.Enabled = true;
				this.m_tbFileName.ReadOnly = true;
				this.m_cmbFileName.Hide ();
				this.m_cmbFileName.Enabled = false;
				this.m_btnBrowse.Enabled = false;
				this.m_tbFileName.Text = strFiles;

			} else if (null != this.m_List) {

				// When a browse list exists, the combo box becomes the input and the text box is
				// hidden.
				this.m_tbFileName.Hide ();
				this.m_tbFileName.Enabled = false;
				this.m_tbFileName.ReadOnly = false;
				this.m_cmbFileName.Show ();
				this.m_cmbFileName.Enabled = true;
				this.m_btnBrowse.Enabled = true;

				// The flag stays clear while the text is set, so a match with a list item does not
				// replace the just-split volume and directory.
				this.m_bHandleComboSelectionChange = false;
				this.m_cmbFileName.Text = strFiles;
				this.m_bHandleComboSelectionChange = true;

			} else {

				this.m_tbFileName.Show ();
				this.m_tbFileName.Enabled = true;
				this.m_tbFileName.ReadOnly = false;
				this.m_cmbFileName.Hide ();
				this.m_cmbFileName.Enabled = false;
				this.m_btnBrowse.Enabled = true;
				this.m_tbFileName.Text = strFiles;
			}
		}

		/// <summary>
		/// Sets the default file path.
		/// </summary>
		/// <param name="strPath"></param>
		public void SetDefaultFilePath (string strPath)
		{
			// Stores the path only; nothing is shown until the open dialog is launched.
			this.m_strDefault = strPath;
		}

		/// <summary>
		/// Set only a default directory
		/// </summary>
		/// <param name="strDir">Full specification of the directory</param>
		public void SetFileDirectory (string strDir)
		{
			// Changes only the directory. The volume and the visible text keep their values.
			this.m_strDirectory = strDir;
		}

		/// <summary>
		/// Returns the fully qualified, absolute path to the file, if possible,
		/// with any leading qualifiers intact
		/// </summary>
		/// <returns>Path to the file</returns>
		public string strFilePath ()
		{
			string strText = "";
			string strError = "";

			// Runs with no overwrite prompt and no control update, and ignores the validation
			// result. The text can still be rewritten when a full path to an existing directory
			// was typed or a table file is found, because bValidate calls SetFilePath then.
			this.bValidate (ref strText, ref strError, false, false);

			return FileUtil.GetRelativePath (strText);
		}

		/// <summary>
		/// Returns the fully qualified, absolute path to the file including all qualifiers
		/// </summary>
		/// <returns>Path to the file</returns>
		public string strFullFilePath ()
		{
			string strText = "";
			string strError = "";

			// Same as strFilePath, but the result is returned without passing through
			// FileUtil.GetRelativePath.
			this.bValidate (ref strText, ref strError, false, false);

			return strText;
		}

		/// <summary>
		/// Returns the fully qualified, absolute path to the file, if possible,
		/// with any leading qualifiers intact and optionally
		/// sets the control to the value
		/// </summary>
		/// <param name="updateControl">Whether or not to update the control to the validated value</param>
		/// <returns>Path to the file</returns>
		public string strFilePath (bool updateControl)
		{
			string strText = "";
			string strError = "";

			// With updateControl true, default extensions and qualifiers that bValidate adds are
			// also written back into the visible input.
			this.bValidate (ref strText, ref strError, false, updateControl);

			return FileUtil.GetRelativePath (strText);
		}

		/// <summary>
		/// Returns the fully qualified, absolute path to the file, if possible,
		/// with any leading qualifiers intact.  Works as a <c cref="GetFilePath"/>.
		/// </summary>
		/// <param name="strPath"></param>
		public void GetFilePath (ref string strPath)
		{
			strPath = this.strFilePath ();
		}

		/// <summary>
		/// Gets the text of the control
		/// </summary>
		/// <param name="strText"></param>
		public void GetText (ref string strText)
		{
			// m_List decides which input is active, the same rule that bValidate and the dialogs
			// use.
			strText = null != this.m_List ? this.m_cmbFileName.Text : this.m_tbFileName.Text;
		}

		/// <summary>
		/// Setting a file filter or lists of files to populate the browse listbox. The
		/// list returned from GetBrowseListItems () is setup from this call.
		/// </summary>
		/// <param name="eFilt">An array of file filter enumeration</param>
		/// <param name="fileList">a list of files to replace the list from the call to FillBrowseLST (whether called or not)</param>
		/// <param name="dropDownWidth">the ideal width of the dropdown list to display all the available options</param>
		public void SetFileFiltersAndBrowseList (FileFilters[] eFilt, SortedList<string, string> fileList, int dropDownWidth)
		{
			// Same filter handling as Init, but the browse list is always rebuilt, whatever
			// UseCombobox says, and fileList is passed through.
			if (eFilt.Length > 0)
				this.m_eFilters = eFilt;
			else
				this.m_eFilters = new FileFilters[] { FileFilters.AllFiles };

            m_bDATs = m_eFilters[0] == FileFilters.GridFilters || m_eFilters[0] == FileFilters.ImageFilters || m_eFilters[0] == FileFilters.GridAndImageFilters;

			this.m_tbFileName.Show ();
			this.m_tbFileName.Enabled = true;
			this.m_cmbFileName.Hide ();
			this.m_cmbFileName.Enabled = false;
			// The list is dropped first, so the text box stays active if FillBrowseLST finds
			// nothing.
			this.m_List = null;

			// setup the browse list
            if (m_bDATs)
				this.FillBrowseLST (FileFilters.Grid, fileList);
			else
				this.FillBrowseLST (this.m_eFilters[0], fileList);

			// Applied after FillBrowseLST so that a positive width overrides the measured one;
			// zero or negative keeps it.
			if (dropDownWidth > 0)
				this.m_cmbFileName.DropDownWidth = dropDownWidth;
		}

		/// <summary>
		/// Fills the browse list with the documents of the given file type.
		/// </summary>
		/// <param name="eFileFilter">File filter determining the document type</param>
		/// <param name="_list">Optional list of files to use instead of the documents list</param>
		public void FillBrowseLST (FileFilters eFileFilter, SortedList<string, string> _list = null)
		{
			// Items are cleared even when the method returns early below, leaving m_List as the
			// caller set it.
			this.m_eFileFilter = eFileFilter;
			this.m_cmbFileName.Items.Clear ();

			// No list is built for multiple-file controls, so they keep the text box.
			if (this.m_bMulti)
				return;

			string strDocType;
			// Only these filters have a document type. Any other filter returns here, leaving the
			// text box active.
			if (eFileFilter == FileFilters.GDB)
				strDocType = TranslateUserControl._n ("Database");
			else if (eFileFilter == FileFilters.Grid)
				strDocType = TranslateUserControl._n ("Grid");
			else if (eFileFilter == FileFilters.Map)
				strDocType = TranslateUserControl._n ("Map");
			else if (eFileFilter == FileFilters.ARGIS_MXD)
				strDocType = TranslateUserControl._n ("MXD");
			else if (eFileFilter == FileFilters.MAPTEMPLATE)
				strDocType = TranslateUserControl._n ("MapTemplate");
			else if (eFileFilter == FileFilters.VOXEL || eFileFilter == FileFilters.VECTORVOXEL)
				strDocType = TranslateUserControl._n ("Voxel");
			else if (eFileFilter == FileFilters.VOXEL_INVERSION)
				strDocType = TranslateUserControl._n ("VoxelInversion");
			else if (eFileFilter == FileFilters.GMS2D)
				strDocType = TranslateUserControl._n ("");
			else if (eFileFilter == FileFilters.GMS3D)
				strDocType = TranslateUserControl._n ("");
			else
				return;

			// When bInteractive is false no items are added, but the combo box is still shown
			// below.
			if (this.bInteractive ()) {
				if (_list == null) {
					// Without a supplied list, the items come from the documents of strDocType
					// returned by GetDocumentsList.
					List<string> documents = this.GetDocumentsList (strDocType);

					// keep only the vector voxels or only the scalar voxels
					if (eFileFilter == FileFilters.VOXEL || eFileFilter == FileFilters.VECTORVOXEL) {
						List<string> filtered = new List<string> ();
						foreach (string strDoc in documents) {
							if (eFileFilter == FileFilters.VECTORVOXEL) {
								if (strDoc.ToLower ().EndsWith ("ixritra_vectorvoxel"))
									filtered.Add (strDoc);
							} else if (!strDoc.ToLower ().EndsWith ("ixritra_vectorvoxel")) {
								filtered.Add (strDoc);
							}
						}
						documents = filtered;
					}

					// With no documents the method returns before switching inputs, so the text
					// box stays active.
					if (documents.Count == 0)
						return;

					this.m_List = new SortedList<string, string> ();

					string strKey = string.Empty;
					foreach (string strDoc in documents) {
						FileUtil.FileParts currentParts = FileUtil.GetFileParts (Path.Combine (Directory.GetCurrentDirectory (), "xxx.xxx"));
						FileUtil.FileParts docParts = FileUtil.GetFileParts (strDoc);

						// show documents in the current directory without their path
						if (string.Compare (docParts.Drive, currentParts.Drive, true) == 0 && string.Compare (docParts.Directory, currentParts.Directory, true) == 0) {
							// Documents in the current directory, compared case-insensitively by
							// drive and directory, are keyed without their path. Other documents
							// keep their full path as the key.
							docParts.Drive = string.Empty;
							docParts.Directory = string.Empty;
						}
						strKey = FileUtil.FromFileParts (docParts);
						// Two documents with the same key keep the first one, so each combo item
						// maps to one path.
						if (!this.m_List.ContainsKey (strKey))
							this.m_List.Add (strKey, strDoc);
					}

					// The list has at least one key here, so the int.MinValue start is always
					// replaced. Each width is the measured string width rounded up plus 2 pixels.
					int iMaxWidth = int.MinValue;
					using (Graphics graphics = this.m_cmbFileName.CreateGraphics ()) {
						foreach (string strItem in this.m_List.Keys) {
							this.m_cmbFileName.Items.Add (strItem);
							iMaxWidth = Math.Max (iMaxWidth, (int)Math.Ceiling (graphics.MeasureString (strItem, this.m_cmbFileName.Font).Width) + 2);
						}
					}
					this.m_cmbFileName.DropDownWidth = iMaxWidth;
				} else {
					// A supplied list is copied as is. Its keys are not shortened and the dropdown
					// width is not recomputed.
					this.m_List = new SortedList<string, string> (_list);
					foreach (string strItem in this.m_List.Keys)
						this.m_cmbFileName.Items.Add (strItem);
				}
			}

			// Reached only when a list was built, or when not interactive. The combo box becomes
			// the visible input.
			this.m_tbFileName.Hide ();
			this.m_tbFileName.Enabled = false;
			this.m_cmbFileName.Show ();
			this.m_cmbFileName.Enabled = true;
		}
		#endregion

		#region Protected/Internal Methods
		/// <summary>
		/// Checks if the input is valid, either virtually or physically
		/// </summary>
		/// <param name="strError">Error string set, as required, for error provider.</param>
		/// <returns></returns>
		internal override bool bIsValid (ref string strError)
		{
			string strPath = "";
			// Passes true so that, in save mode, the user can be asked about overwriting an
			// existing file.
			bool rslt = this.bValidate (ref strPath, ref strError, true);
			if (strError.Equals (_("A list box item is required")))
				strError = _("A file name is required");

			// The base check runs only on the result; a failed bValidate still fails overall.
			return rslt && base.bIsValid (ref strError);
		}

		//Open the default browsing dialog and return the full path to the file.
		/// <summary>
		/// Browse, using the built-in file dialog.
		/// </summary>
		/// <returns></returns>
		public virtual bool Browse ()
		{
			string strPathDialog = "";

			// A cancelled dialog returns false and leaves the text, volume and directory
			// unchanged.
			if (!this.OnBrowseForFile (ref strPathDialog))
			{
				return false;
			}

			string strFile = "";
			// The previous volume and directory are kept so a folder-only change can still raise
			// TextChanged below.
			string strVolumeStart = this.m_strVolume;
			string strDirectoryStart = this.m_strDirectory;

			// The dialog result is split into the volume and directory fields and the file part.
			this.SplitPath (strPathDialog, ref this.m_strVolume, ref this.m_strDirectory, ref strFile);

			bool bChanged;

			if (this.m_bOpenFile)
			{
				  // Multiple selections come back ';'-separated and are turned into the '|'
				  // format. A trailing parenthesised suffix keeps its own ';' characters. For
				  // example "a.grd;b.grd(IMG;t=tif)" becomes "a.grd|b.grd(IMG;t=tif)". Without a
				  // '(', every ';' is replaced.
				  strFile = strFile.Trim ();

				  // if file name portion ends with ")", assume we have the following
				  // suffix injected into the chosen file name, and putit on the end

                  // (3 files selected)

				if (strFile.EndsWith(")"))
				{
					int iLP = strFile.LastIndexOf ('(');

					if (iLP != -1)
					{
						string strSuffix = strFile.Substring (iLP);
						string fn = strFile.Substring(0, iLP);
						strFile = fn.Replace(";", "|") + strSuffix;
					}
					else
					{
						strFile = strFile.Replace(";", "|");
					}
				}
				else
				{
					strFile = strFile.Replace(";", "|");
				}

				if (null != this.m_List) {
					// Selection handling is suppressed so the combo's SelectedIndexChanged cannot
					// replace the dialog's directory with a list entry's.
					this.m_bHandleComboSelectionChange = false;
					bChanged = !string.Equals (this.m_cmbFileName.Text, strFile);
					this.m_cmbFileName.Text = strFile;
					this.m_bHandleComboSelectionChange = true;
				} else {
					bChanged = !string.Equals (this.m_tbFileName.Text, strFile);
					this.m_tbFileName.Text = strFile;
				}
			}
			else // SAVE	
			{
				// In save mode the text is used as the dialog returned it, without ';' conversion.
				this.SplitPath (strPathDialog, ref this.m_strVolume, ref this.m_strDirectory, ref strFile);

				if (null != this.m_List) {
					this.m_bHandleComboSelectionChange = false;
					bChanged = !string.Equals (this.m_cmbFileName.Text, strFile);
					this.m_cmbFileName.Text = strFile;
					this.m_bHandleComboSelectionChange = true;
				} else {
					bChanged = !string.Equals (this.m_tbFileName.Text, strFile);
					this.m_tbFileName.Text = strFile;
				}

				// The dialog choice counts as approval, so a later bValidate does not ask again
				// about overwriting this name.
				this.m_strOverwriteFile = strFile;
			}
	    
			// If the file text is unchanged, the input raises no TextChanged of its own. A
			// different folder (compared ignoring case) still changes the full path, so
			// TextChanged is raised manually.
			if (!bChanged) {
				if (!string.Equals (strVolumeStart, this.m_strVolume, System.StringComparison.OrdinalIgnoreCase) || 
					!string.Equals (strDirectoryStart, this.m_strDirectory, System.StringComparison.OrdinalIgnoreCase))
					this.OnTextChanged (this, EventArgs.Empty);
			}
	    
			return true;
		}

		/// <summary>
		/// Launches the open or save dialog.
		/// </summary>
		/// <param name="strReturnPath">The selected path</param>
		/// <returns>true if a file was selected</returns>
		protected virtual bool OnBrowseForFile (ref string strReturnPath)
		{
			// m_bOpenFile, set through FileOpenSave, chooses between the two dialog paths.
			if (this.m_bOpenFile)
				return this.OpenFileDialog (ref strReturnPath);

			return this.SaveFileDialog (ref strReturnPath);
		}
		#endregion

		#region IStringControl Members

		/// <summary>
		/// Gets the current value for a .INI file
		/// </summary>
		/// <returns>the current value</returns>
		public string CurrentValue()
		{
			// The INI value is the path from strFilePath, so it passes through
			// FileUtil.GetRelativePath.
			return this.strFilePath();
		}

		/// <summary>
		/// Sets the value for a .INI file
		/// </summary>
		/// <param name="newValue">Value to validate</param>
		public void SetCurrentValue(string newValue)
		{
			// An INI value goes through the same split as any other path, including %SECTION.KEY%
			// replacement.
			this.SetFilePath(newValue);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Returns bValid unchanged unless an existing file cannot be opened. Any exception from
		/// File.Open counts as the file being used elsewhere. errorProvider is used only when
		/// bUseErrorProvider is true.
		/// </summary>
		public bool bValidateThatFileIsNotLocked(bool bValid, ref string strINIError, bool bUseErrorProvider, GeoErrorProvider errorProvider )
		{
			FileStream fs = null;
			string strPath = this.strFilePath();

			try
			{
				if ( File.Exists( strPath ) )
				{
					// The stream is opened only to test access; the finally block closes it.
					fs = File.Open(strPath, FileMode.Open);
				}

			}
			catch
			{
				bValid = false;
				string strError = _("This file is already being used by another process.");
				if ( bUseErrorProvider )
					errorProvider.SetError( this, strError);
				// The message is appended, so errors from earlier checks in strINIError are kept.
				strINIError += FormatINIErrorString( strError );            //make sure we report it as an INI file error
			}
			finally
			{
				if (fs != null){ fs.Close(); }
			}

			return bValid;
		}

		private void Init (FileFilters[] eFilt)
		{
			// An empty array becomes AllFiles, so m_eFilters[0] is always valid afterwards.
			if (eFilt.Length > 0)
				this.m_eFilters = eFilt;
			else
				this.m_eFilters = new FileFilters[] { FileFilters.AllFiles };

			// In design mode only the filters are stored; the inputs and the list are left alone.
			if (this.DesignMode)
				return;

			m_bDATs = m_eFilters[0] == FileFilters.GridFilters || m_eFilters[0] == FileFilters.ImageFilters || m_eFilters[0] == FileFilters.GridAndImageFilters;

			this.m_tbFileName.Show ();
			this.m_tbFileName.Enabled = true;
			this.m_cmbFileName.Hide ();
			this.m_cmbFileName.Enabled = false;
			this.m_List = null;

			// The browse list is built only when UseCombobox is Yes. Otherwise the text box stays
			// active with no list.
			if (this.UseCombobox == UseComboboxEnum.Yes) {
				if (m_bDATs)
					this.FillBrowseLST (FileFilters.Grid, null);
				else
					this.FillBrowseLST (this.m_eFilters[0], null);
			}
		}

		/// <summary>
		/// Maps a DAT filter to the type index given to GetDATDefaults: GridFilters gives 0,
		/// ImageFilters gives 1, and anything else, such as GridAndImageFilters, gives 2.
		/// </summary>
		private static int iDATType (FileFilters eFilter)
		{
			if (eFilter == FileFilters.GridFilters)
				return 0;
			if (eFilter == FileFilters.ImageFilters)
				return 1;
			return 2;
		}

		/// <summary>
		/// Returns false with strError set on the first failed rule. strPath receives the full
		/// path: the volume and directory followed by the text, or the found table file. The checks
		/// run only when DoValidation is set, but the default extension and qualifier handling and
		/// the existence scan always run. bUpdateControl only controls whether those defaults are
		/// written back into the input.
		/// </summary>
		private bool bValidate (ref string strPath, ref string strError, bool bGetOverwritePermission, bool bUpdateControl = true)
		{
			string strText = null != this.m_List ? this.m_cmbFileName.Text : this.m_tbFileName.Text;
			string strDir = string.Empty;
			FileUtil.FileParts fileParts = new FileUtil.FileParts ();

			// a full path was typed in, split it up if the directory exists
			int iSep = strText.LastIndexOf (Path.DirectorySeparatorChar);
			// A typed full path whose directory exists is moved into the volume and directory
			// fields, and the text is reread as the file part only.
			if (iSep >= 0) {
				fileParts = FileUtil.GetFileParts (strText);
				fileParts.Name = string.Empty;
				fileParts.Ext = string.Empty;
				fileParts.Qualifiers = string.Empty;
				strDir = FileUtil.FromFileParts (fileParts);
				if (Directory.Exists (strDir)) {
					this.SetFilePath (strText);
					strText = null != this.m_List ? this.m_cmbFileName.Text : this.m_tbFileName.Text;
				}
			}

			strError = string.Empty;
			strText = strText.Trim ();
			// Blank text is valid unless Required is set and validation is on.
			if (strText.Length == 0) {
				strPath = string.Empty;
				if (this.m_bRequired && this.DoValidation) {
					strError = _("A file name is required.");
					return false;
				}
				return true;
			}

			fileParts = new FileUtil.FileParts { Drive = this.m_strVolume, Directory = this.m_strDirectory, Name = string.Empty, Ext = string.Empty, Qualifiers = string.Empty };
			strPath = FileUtil.FromFileParts (fileParts);
			// Assumes the joined prefix ends with a directory separator, so the text can be
			// appended directly.
			strPath = strPath + strText;

			// Each '|'-separated entry is checked and looked up on its own.
			string[] strFiles = strText.Split ('|');
			string strName = "";
			string strExt = "";
			string strQualifiers = "";
			string strBadFiles = "";
			string strShortName = "";
			string strFile = "";
			int i;
			int nBad = 0;

			if (this.DoValidation) {
				if (!string.IsNullOrEmpty (this.m_strVolume) || !string.IsNullOrEmpty (this.m_strDirectory)) {
					fileParts = new FileUtil.FileParts { Drive = this.m_strVolume, Directory = this.m_strDirectory, Name = string.Empty, Ext = string.Empty, Qualifiers = string.Empty };
					strDir = FileUtil.FromFileParts (fileParts).TrimEnd (Path.DirectorySeparatorChar);
					// Paths matching the geo_ pattern are exempt from the directory existence
					// check.
					if (!Directory.Exists (strDir) && !m_geoFilePattern.IsMatch (strDir)) {
						strError = string.Format (_("Directory \"{0}\" does not exist."), strDir);
						return false;
					}
				}

				// A list of files is rejected unless MultipleFiles is set.
				if (strFiles.Length > 1 && !this.m_bMulti) {
					strError = _("Only a single file name is allowed here.");
					return false;
				}

				// check for invalid characters
				for (i = 0; i < strFiles.Length; i++) {
					strFile = strFiles[i];
					// Only the last entry is reduced by GetFileParts to name and extension before
					// the character check. Earlier entries are checked as they are.
					if (i == strFiles.Length - 1) {
						fileParts = FileUtil.GetFileParts (strFiles[i]);
						fileParts.Drive = string.Empty;
						fileParts.Directory = string.Empty;
						fileParts.Qualifiers = string.Empty;
						strFile = FileUtil.FromFileParts (fileParts);
					}
					if (strFile.IndexOfAny (Path.GetInvalidFileNameChars ()) != -1) {
						if (nBad > 0)
							strBadFiles = string.Format ("{0}, ", strBadFiles);
						strBadFiles += strFile;
						nBad++;
					}
				}
				// A multi-file control with more than one bad entry lists them; otherwise a single
				// generic message is used.
				if (nBad > 0) {
					if (this.m_bMulti && nBad > 1)
						strError = string.Format (_("The following items are invalid file names: {0}\nA filename cannot contain any of the following characters: \\ / : ? * \" < > |"), strBadFiles);
					else
						strError = _("The input text is not a valid file name.\nA filename cannot contain any of the following characters: \\ / : ? * \" < > |");
					return false;
				}

				// check for missing names
				for (i = 0; i < strFiles.Length; i++) {
					// nBad is always zero here, because any invalid characters already returned.
					// An entry whose name without extension is empty, such as ".grd", counts as
					// missing.
					strFile = strFiles[i];
					if (i == strFiles.Length - 1) {
						fileParts = FileUtil.GetFileParts (strFiles[i]);
						fileParts.Drive = string.Empty;
						fileParts.Directory = string.Empty;
						fileParts.Qualifiers = string.Empty;
						strFile = FileUtil.FromFileParts (fileParts);
					}
					if (string.IsNullOrEmpty (Path.GetFileNameWithoutExtension (strFile))) {
						if (nBad > 0)
							strBadFiles = string.Format (TranslateUserControl._n ("{0}, "), strBadFiles);
						strBadFiles += strFile;
						nBad++;
					}
				}
				if (nBad > 0) {
					if (this.m_bMulti && nBad > 1)
						strError = string.Format (_("The following items are missing file names: {0}\n"), strBadFiles);
					else
						strError = _("The input text is missing a file name.\n");
					return false;
				}
			}

			// a single file gets the default extension and qualifiers
			if (strFiles.Length == 1) {
				// Defaults are read from the parts of the full single path: its name, extension
				// and qualifiers.
				bool bModified = false;
				string strFull = FileUtil.FromFileParts (new FileUtil.FileParts { Drive = this.m_strVolume, Directory = this.m_strDirectory, Name = string.Empty, Ext = string.Empty, Qualifiers = string.Empty });
				strFull += strText;

				fileParts = FileUtil.GetFileParts (strFull);
				strName = fileParts.Name;
				strExt = fileParts.Ext;
				strQualifiers = fileParts.Qualifiers;

				// Qualifiers are added only when none were typed. DAT filters ask GetDATDefaults,
				// and the listed formats use fixed qualifier strings.
				if (strQualifiers.Length == 0) {
					string strDefExt = "";
					string strDefQualifiers = "";
					if (m_bDATs) {
						this.GetDATDefaults (iDATType (this.m_eFilters[0]), this.m_bOpenFile, ref strDefExt, ref strDefQualifiers);
					} else if (this.m_eFilters[0] == FileFilters.Grid) {
						strDefQualifiers = "GRD";
					} else if (this.m_eFilters[0] == FileFilters.ERS) {
						strDefQualifiers = "ERM";
					} else if (this.m_eFilters[0] == FileFilters.ECW) {
						strDefQualifiers = "ERM;TYPE=COMP";
					} else if (this.m_eFilters[0] == FileFilters.BMP) {
						strDefQualifiers = "IMG;t=bmp";
					} else if (this.m_eFilters[0] == FileFilters.JPG) {
						strDefQualifiers = "IMG;t=jpg";
					} else if (this.m_eFilters[0] == FileFilters.PCX) {
						strDefQualifiers = "IMG;t=pcx";
					} else if (this.m_eFilters[0] == FileFilters.GIF) {
						strDefQualifiers = "IMG;t=gif";
					} else if (this.m_eFilters[0] == FileFilters.EPS) {
						strDefQualifiers = "IMG;t=eps";
					} else if (this.m_eFilters[0] == FileFilters.J2K) {
						strDefQualifiers = "IMG;t=j2k";
					} else if (this.m_eFilters[0] == FileFilters.JP2) {
						strDefQualifiers = "IMG;t=jp2";
					} else if (this.m_eFilters[0] == FileFilters.PNG) {
						strDefQualifiers = "IMG;t=png";
					} else if (this.m_eFilters[0] == FileFilters.TIF) {
						strDefQualifiers = "IMG;t=tif";
					}

					if (strDefQualifiers.Length > 0) {
						strQualifiers = strDefQualifiers;
						bModified = true;
					}
				}

				if (strExt.Length == 0) {
					string strDefExt = "";
					// The text before the first '(' is examined, so a parenthesised suffix does
					// not hide a trailing dot.
					int iParen = strFull.IndexOf ("(");
					if (iParen > 0)
						strFull = strFull.Substring (0, iParen);

					// strFull is never empty here, because blank text returned earlier.
					if (strFull.Substring (strFull.Length - 1, 1) == ".") {
						// a trailing dot means no extension is wanted
						strDefExt = "";
					} else if (m_bDATs) {
						string strDefQualifiers = "";
						this.GetDATDefaults (iDATType (this.m_eFilters[0]), this.m_bOpenFile, ref strDefExt, ref strDefQualifiers);
					} else {
						string strDescription = "";
						string strMask = "";
						int iIndex = 0;
						// AllFiles takes the filter entry at index 1; any other filter uses its
						// enum value as the index.
						if (this.m_eFilters[0] == FileFilters.AllFiles)
							this.GetFileFilter (1, ref strDescription, ref strMask, ref strDefExt, ref iIndex);
						else
							this.GetFileFilter ((int)this.m_eFilters[0], ref strDescription, ref strMask, ref strDefExt, ref iIndex);
					}

					string strCheck = FileUtil.FromFileParts (new FileUtil.FileParts { Drive = this.m_strVolume, Directory = this.m_strDirectory, Name = strName, Ext = strDefExt, Qualifiers = string.Empty });
					// In save mode the default extension is always added. In open mode it is added
					// only if that file exists in the current directory, so a typed name without
					// extension still finds an existing file.
					if ((!this.m_bOpenFile || File.Exists (strCheck)) && !strDefExt.Equals (strExt)) {
						strExt = strDefExt;
						bModified = true;
					}
				} else if (!string.IsNullOrEmpty (this.m_strRequiredExtension) && !string.Equals (strExt, this.m_strRequiredExtension, StringComparison.OrdinalIgnoreCase)) {
					// The old extension becomes part of the name. For example, with axf required,
					// "photo.tif" becomes "photo.tif.axf".
					strName = strName + "." + strExt;
					strExt = this.m_strRequiredExtension;
					bModified = true;
				}

				// The rebuilt text holds only the name, extension and qualifiers; the volume and
				// directory stay in their fields.
				if (bModified) {
					strText = FileUtil.FromFileParts (new FileUtil.FileParts { Drive = string.Empty, Directory = string.Empty, Name = strName, Ext = strExt, Qualifiers = strQualifiers });
					if (bUpdateControl) {
						if (null != this.m_List) {
							this.m_bHandleComboSelectionChange = false;
							this.m_cmbFileName.Text = strText;
							this.m_bHandleComboSelectionChange = true;
						} else {
							this.m_tbFileName.Text = strText;
						}
					}

					// strFiles is refreshed so the existence scan below checks the name with the
					// defaults added.
					strFiles = strText.Split ('|');
					if (strFiles.Length == 1) {
						fileParts = FileUtil.GetFileParts (strPath);
						fileParts.Name = strName;
						fileParts.Ext = strExt;
						fileParts.Qualifiers = strQualifiers;
						strPath = FileUtil.FromFileParts (fileParts);
					}
				}
			}

			// check which files exist and which are read-only
			int nFound = 0;
			int nMissing = 0;
			int nReadOnly = 0;
			string strFoundFiles = "";
			string strMissingFiles = "";
			string strReadOnlyFiles = "";

			// Each entry is looked up in the stored volume and directory with its qualifiers
			// removed. Short names are collected for the messages.
			for (i = 0; i < strFiles.Length; i++) {
				fileParts = FileUtil.GetFileParts (strFiles[i]);
				fileParts.Drive = this.m_strVolume;
				fileParts.Directory = this.m_strDirectory;
				fileParts.Qualifiers = string.Empty;
				strFile = FileUtil.FromFileParts (fileParts);
				strShortName = FileUtil.FileNamePart (strFiles[i], FileUtil.FILE_PART.NAME_EXTENSION);

				bool bExists = false;
				bool bReadOnly = false;

				// strDir here is the last directory built above. A geo_ match counts every entry
				// as existing without touching the disk.
				if (m_geoFilePattern.IsMatch (strDir)) {
					bExists = true;
				} else if (!File.Exists (strFile)) {
					bExists = false;
				} else {
					bExists = true;
					if ((File.GetAttributes (strFile) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						bReadOnly = true;
				}

				// look for table files in the search path
				if (!bExists) {
					// Only table-like filters (TBL, ZON, ITR, LUT) look further for missing files.
					if (this.m_eFilters[0] == FileFilters.TBL || this.m_eFilters[0] == FileFilters.ZON || this.m_eFilters[0] == FileFilters.ITR || this.m_eFilters[0] == FileFilters.LUT) {
						bool bSearch = false;
						// The search runs when no volume or directory is stored, or when the
						// file's directory equals the one returned by GeoGetDirectory. In that
						// case the entry is searched by name alone.
						if (this.m_strDirectory.Length != 0 && this.m_strVolume.Length != 0) {
							string strUserDir = string.Empty;
							FileInfo fileInfo = new FileInfo (strFile);
							string strFileDir = fileInfo.DirectoryName;
							this.GeoGetDirectory (121, ref strUserDir);
							if (!string.IsNullOrEmpty (strUserDir)) {
								strUserDir = strUserDir.TrimEnd (Path.DirectorySeparatorChar);
								strFileDir = strFileDir.TrimEnd (Path.DirectorySeparatorChar);
								if (strFileDir.Equals (strUserDir, StringComparison.InvariantCultureIgnoreCase)) {
									fileParts.Drive = string.Empty;
									fileParts.Directory = string.Empty;
									fileParts.Qualifiers = string.Empty;
									strFile = FileUtil.FromFileParts (fileParts);
									bSearch = true;
								}
							}
						} else {
							bSearch = true;
						}

						string strFoundPath = string.Empty;
						// The found path must exist on disk before it is accepted.
						if (bSearch && this.bGeoFindPath (strFile, 0, 5, ref strFoundPath) && File.Exists (strFoundPath)) {
							if ((File.GetAttributes (strFoundPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
								bReadOnly = true;
							bExists = true;
							// The control is switched to the found location, and the full path
							// returned becomes that path.
							this.SetFilePath (strFoundPath);
							strPath = strFoundPath;
						}
					}
				}

				if (bExists) {
					if (nFound > 0)
						strFoundFiles = string.Format ("{0}, ", strFoundFiles);
					strFoundFiles += strShortName;
					nFound++;
				} else {
					if (nMissing > 0)
						strMissingFiles = string.Format ("{0}, ", strMissingFiles);
					strMissingFiles += strShortName;
					nMissing++;
				}

				if (bReadOnly) {
					if (nReadOnly > 0)
						strReadOnlyFiles = string.Format ("{0}, ", strReadOnlyFiles);
					strReadOnlyFiles += strShortName;
					nReadOnly++;
				}
			}

			if (this.DoValidation) {
				// The must-exist rule matches the FileMustExist description: Yes always applies,
				// and Default applies only in open mode.
				if (this.m_FileMustExist == FileMustExistEnum.Yes || (this.m_FileMustExist == FileMustExistEnum.Default && this.m_bOpenFile)) {
					if (nMissing > 0) {
						if (this.m_bMulti && nMissing > 1)
							strError = string.Format (_("The following files were not found: {0}"), strMissingFiles);
						else
							strError = _("The specified file does not exist.");
						return false;
					}
				}

				// Read-only files fail only when FileMustBeWriteable is Yes; otherwise they are
				// collected and ignored.
				if (this.m_FileMustBeWriteable == FileMustBeWriteableEnum.Yes && nReadOnly > 0) {
					if (this.m_bMulti && nReadOnly > 1)
						strError = string.Format (_("The following files are read-only: {0}"), strReadOnlyFiles);
					else
						strError = _("The specified file is read-only.");
					return false;
				}

				// Applies only in save mode when at least one entry exists and this text has not
				// been approved yet.
				if (!this.m_bOpenFile && nFound > 0 && !strText.Equals (this.m_strOverwriteFile)) {
					string strPrompt = "";
					// A prompt needs an interactive session, a caller asking for permission, and
					// prompting during validation turned on. Answering No leaves the text
					// unapproved.
					if (this.bInteractive () && bGetOverwritePermission && this.displayOverwritePromptDuringValidation == DisplayOverwritePromptDuringValidationEnum.Yes) {
						if (nFound == 1)
							strPrompt = string.Format (_("Overwrite the \"{0}\" file?"), strFoundFiles);
						else
							strPrompt = string.Format (_("Overwrite the following files \"{0}\"?"), strFoundFiles);

						if (DialogResult.Yes == MessageBox.Show (strPrompt, _("File Exists"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
							this.m_strOverwriteFile = strText;
					} else if (bGetOverwritePermission) {
						this.m_strOverwriteFile = strText;
					}

					// Calls that did not ask for permission, such as the path getters, end here
					// with an overwrite message instead of prompting.
					if (!strText.Equals (this.m_strOverwriteFile)) {
						if (nFound == 1)
							strError = string.Format (_("The specified file will be overwritten: {0}"), strFoundFiles);
						else
							strError = string.Format (_("The specified files will be overwritten: {0}"), strFoundFiles);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// For example, "%SEC.KEY%" is 9 characters, starts and ends with '%', and has its first
		/// dot at index 4, so strGetGlobal receives "SEC.KEY". A null result leaves the text
		/// unchanged.
		/// </summary>
		private void DefaultTextReplace (ref string strText)
		{
			// replace a %GLOBAL.SETTING% value by the global setting
			if (strText.Length > 5 && strText.IndexOf ('.') >= 2 && strText.Substring (0, 1) == "%" && strText.Substring (strText.Length - 1, 1) == "%") {
				string strGlobal = strText.Substring (1, strText.Length - 2);
				string strValue = this.strGetGlobal (strGlobal);
				if (strValue != null)
					strText = strValue;
			}
		}

		/// <summary>
		/// Text without a directory separator clears the volume and directory and becomes the whole
		/// file part.
		/// </summary>
		private void SplitPath (string strPath, ref string strVolume, ref string strDirectory, ref string strFiles)
		{
			int iSep = strPath.LastIndexOf (Path.DirectorySeparatorChar);
			if (iSep < 0) {
				strVolume = "";
				strDirectory = "";
				strFiles = strPath;
				return;
			}

			string strFirst = "";
			// The volume and directory come from the first '|' entry only, so later entries are
			// assumed to share that folder.
			int iBar = strPath.IndexOf ("|");
			if (iBar < 0)
				strFirst = strPath;
			else
				strFirst = strPath.Substring (0, iBar);

			FileUtil.FileParts fileParts = FileUtil.GetFileParts (strFirst);
			strVolume = fileParts.Drive;
			strDirectory = fileParts.Directory;
			// Everything after the last separator is kept, including '|' lists and qualifiers.
			strFiles = strPath.Substring (iSep + 1);
		}

		/// <summary>
		/// Dispatches to the DAT-style or generic open dialog, single or multiple, and returns its
		/// result and path.
		/// </summary>
		private bool OpenFileDialog (ref string strReturn)
		{
			string strDefault = this.m_strDefault;
			string strText = null != this.m_List ? this.m_cmbFileName.Text : this.m_tbFileName.Text;
			string strFileName = string.Empty;
			string strDir = string.Empty;

			int iSep = strText.LastIndexOf (Path.DirectorySeparatorChar);
			// As in bValidate, a typed full path to an existing directory is first moved into the
			// fields. Otherwise only its name and extension are passed as the file name.
			if (iSep >= 0) {
				FileUtil.FileParts fileParts = FileUtil.GetFileParts (strText);
				fileParts.Name = string.Empty;
				fileParts.Ext = string.Empty;
				fileParts.Qualifiers = string.Empty;
				strDir = FileUtil.FromFileParts (fileParts);
				if (Directory.Exists (strDir)) {
					this.SetFilePath (strText);
					strFileName = null != this.m_List ? this.m_cmbFileName.Text : this.m_tbFileName.Text;
				} else {
					strFileName = FileUtil.FileNamePart (strText, FileUtil.FILE_PART.NAME_EXTENSION);
				}
			} else {
				strFileName = strText;
			}

			// With no stored default, the dialog starts from the stored volume and directory plus
			// the file name. If both are empty, no default path is given.
			if (string.IsNullOrEmpty (strDefault)) {
				if (strFileName.Length > 0 || this.m_strDirectory.Length > 0) {
					strDefault = FileUtil.FromFileParts (new FileUtil.FileParts { Drive = this.m_strVolume, Directory = this.m_strDirectory, Name = string.Empty, Ext = string.Empty, Qualifiers = string.Empty });
					strDefault += strFileName;
				}
			}

			// GridFilters and ImageFilters get their own dialogs. Any other DAT filter, such as
			// GridAndImageFilters, uses the dat dialogs.
			if (m_bDATs) {
				if (this.m_eFilters[0] == FileFilters.GridFilters) {
					if (this.m_bMulti)
						return this.bMultiGridOpen (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn);
					return this.bGridOpen (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn);
				}
				if (this.m_eFilters[0] == FileFilters.ImageFilters) {
					if (this.m_bMulti)
						return this.bMultiImageOpen (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn);
					return this.bImageOpen (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn);
				}
				if (this.m_bMulti)
					return this.bMultiDatOpen (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn);
				return this.bDatOpen (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn);
			}

			if (this.m_bMulti)
				return this.bMultiFileOpen (this.ParentForm, this.BrowseQuery, this.m_eFilters, strDefault, ref strReturn);
			return this.bFileOpen (this.ParentForm, this.BrowseQuery, this.m_eFilters, strDefault, ref strReturn);
		}

		private bool SaveFileDialog (ref string strReturn)
		{
			// The save default is always the stored volume and directory plus the visible text.
			string strDefault = FileUtil.FromFileParts (new FileUtil.FileParts { Drive = this.m_strVolume, Directory = this.m_strDirectory, Name = string.Empty, Ext = string.Empty, Qualifiers = string.Empty });
			if (null != this.m_List)
				strDefault += this.m_cmbFileName.Text;
			else
				strDefault += this.m_tbFileName.Text;

			// Passed to every save dialog variant below.
			bool bPrompt = this.displayOverwritePromptDuringValidation == DisplayOverwritePromptDuringValidationEnum.Yes;

			if (m_bDATs) {
				if (this.m_eFilters[0] == FileFilters.GridFilters) {
					if (this.m_bMulti)
						return this.bMultiGridSave (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn, bPrompt);
					return this.bGridSave (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn, bPrompt);
				}
				if (this.m_eFilters[0] == FileFilters.ImageFilters) {
					if (this.m_bMulti)
						return this.bMultiImageSave (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn, bPrompt);
					return this.bImageSave (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn, bPrompt);
				}
				if (this.m_bMulti)
					return this.bMultiDatSave (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn, bPrompt);
				return this.bDatSave (this.ParentForm, this.BrowseQuery, strDefault, ref strReturn, bPrompt);
			}

			if (this.m_bMulti)
				return this.bMultiFileSave (this.ParentForm, this.BrowseQuery, this.m_eFilters, strDefault, ref strReturn, bPrompt);
			return this.bFileSave (this.ParentForm, this.BrowseQuery, this.m_eFilters, strDefault, ref strReturn, bPrompt);
		}
		#endregion

		#region Private Event Handlers
		/// <summary>
		/// Raised with the control itself as sender, whichever input changed.
		/// </summary>
		private void OnTextChanged (object o, EventArgs e)
		{
			if (this.TextChanged != null)
				this.TextChanged (this, e);
		}

		private void OnBrowsed (object o, EventArgs e)
		{
			if (this.Browsed != null)
				this.Browsed (this, e);
		}

		private void OnTextBoxLeave (object sender, EventArgs e)
		{
			if (this.TextBoxLeave != null)
				this.TextBoxLeave (this, e);
		}

		/// <summary>
		/// Only the Enter key is forwarded, and only when there are subscribers.
		/// </summary>
		private void OnTextBoxKeyDown (object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && this.EnterKeyPressed != null)
				this.EnterKeyPressed (this, e);
		}

		/// <summary>
		/// An OnFileBrowse subscriber replaces the built-in dialog entirely.
		/// </summary>
		private void btnBrowse_Click (object sender, EventArgs e)
		{
			if (this.OnFileBrowse != null)
				this.OnFileBrowse (this, e);
			else
				this.Browse ();

			// Browsed is raised after either path, even when the dialog was cancelled.
			this.OnBrowsed (this, e);
		}

		/// <summary>
		/// Does nothing without subscribers or while code is setting the combo text.
		/// </summary>
		private void m_cmbFileName_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (this.SelectedIndexChanged != null && this.m_bHandleComboSelectionChange) {
				int iIndex = this.m_cmbFileName.SelectedIndex;
				string strPath = "";
				string strFiles = "";
				// The combo index is valid for m_List.Values because both are filled in the same
				// sorted key order.
				if (iIndex != -1)
					strPath = this.m_List.Values[iIndex];

				// Choosing an item moves its folder into the volume and directory fields. A
				// cleared selection, index -1, has no separator and empties both fields.
				this.SplitPath (strPath, ref this.m_strVolume, ref this.m_strDirectory, ref strFiles);

				// The event is raised for a cleared selection, or for an item whose unqualified
				// path exists.
				if (iIndex == -1 || (strPath.Length > 0 && File.Exists (FileUtil.Unqualified (strPath))))
					this.SelectedIndexChanged (sender, e);
			}
		}

		/// <summary>
		/// Fires FileTextChanged only when the first '|' entry, joined with the stored volume and
		/// directory and without qualifiers, is an existing file.
		/// </summary>
		private void m_tbFileName_TextChanged (object sender, EventArgs e)
		{
			if (this.FileTextChanged != null) {
				string strText = this.m_tbFileName.Text;
				string[] strFiles = strText.Split ('|');
				if (strFiles.Length > 0) {
					strText = strFiles[0];
					FileUtil.FileParts fileParts = FileUtil.GetFileParts (strText);
					fileParts.Drive = this.m_strVolume;
					fileParts.Directory = this.m_strDirectory;
					fileParts.Qualifiers = string.Empty;
					if (File.Exists (FileUtil.FromFileParts (fileParts)))
						this.FileTextChanged (sender, e);
				}
			}
		}

		private void m_cmbFileName_TextChanged (object sender, EventArgs e)
		{
			if (this.FileTextChanged != null) {
				string strText = this.m_cmbFileName.Text;
				// Clearing the combo text always notifies subscribers.
				if (strText.Length == 0) {
					this.FileTextChanged (sender, e);
					return;
				}

				string[] strFiles = strText.Split ('|');
				if (strFiles.Length > 0) {
					// When the file must exist (the same rule as in bValidate), only an existing
					// first entry notifies. Otherwise every change does.
					if (this.FileMustExist == FileMustExistEnum.Yes || (this.FileMustExist == FileMustExistEnum.Default && this.m_bOpenFile)) {
						strText = strFiles[0];
						FileUtil.FileParts fileParts = FileUtil.GetFileParts (strText);
						fileParts.Drive = this.m_strVolume;
						fileParts.Directory = this.m_strDirectory;
						fileParts.Qualifiers = string.Empty;
						if (File.Exists (FileUtil.FromFileParts (fileParts)))
							this.FileTextChanged (sender, e);
					} else {
						this.FileTextChanged (sender, e);
					}
				}
			}
		}
		#endregion
	}
}
