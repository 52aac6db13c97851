using System;
using System.Windows.Forms;
using Ixritra.GX.Controls.Helpers;
using GeoEngine.Core.GXNet;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesGDB;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Ixritra.GX.Controls
{
	/// <summary>
	/// Intended as a string edit control that allows users to enter geodatabase connection string. One may configure the AllowGeodatabaseCreation 
	/// and ShowOnlyFileGeodatabases properties to tweak the browse dialog-related behaviours of the control (if the Browse() is even called).
	/// </summary>
	[ToolboxItem(true)]
	[System.Drawing.ToolboxBitmap(typeof(GeoDatabaseEditControl), "GeoDatabaseEditControl.bmp")]
	[Translation("core","GX/Controls")]
	[Designer(typeof(Ixritra.GX.Controls.Design.DesignContainerControlDesigner))]
	public class GeoDatabaseEditControl : BaseControl, IRequiredControl, IDesignContainerControl, IStringControl, IIniParameterControl
	{
		/// <summary>
		/// Data members
		/// </summary>
		private bool m_bAllowGeodatabaseCreation;
		private bool m_bOnlyFileGeodatabase;
		private bool m_bInternalUpdate;
		private string m_strTitle = string.Empty;
		private bool m_bRequired = true;
		private IWorkspace currentWorkSpace;
		private System.Windows.Forms.TextBox m_tbGeodatabaseName;
		private ButtonControl btnBrowse;
		private string currentGeoDBString = string.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		public GeoDatabaseEditControl()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Custom dispose.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoDatabaseEditControl));
			this.m_tbGeodatabaseName = new System.Windows.Forms.TextBox();
			this.btnBrowse = new ButtonControl();
			this.SuspendLayout();
			// 
			// m_tbGeodatabaseName
			// 
			resources.ApplyResources(this.m_tbGeodatabaseName, "m_tbGeodatabaseName");
			this.m_tbGeodatabaseName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.m_tbGeodatabaseName.MinimumSize = new System.Drawing.Size(50, 21);
			this.m_tbGeodatabaseName.Name = "m_tbGeodatabaseName";
			this.m_tbGeodatabaseName.TextChanged += new System.EventHandler(this.m_tbGeodatabaseName_TextChanged);
			this.m_tbGeodatabaseName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_tbGeodatabaseName_KeyPress);
			// 
			// btnBrowse
			// 
			this.btnBrowse.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.MaximumSize = new System.Drawing.Size(30, 21);
			this.btnBrowse.MinimumSize = new System.Drawing.Size(21, 21);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.RealMaximumSize = new System.Drawing.Size(30, 21);
			this.btnBrowse.RealMinimumSize = new System.Drawing.Size(21, 21);
			this.btnBrowse.UseCompatibleTextRendering = true;
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.m_tbGeodatabaseName);
			this.Name = "GeoDatabaseEditControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Event fired on the control Load
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// Whether only file geodatabases (*.gdb) should be enabled or also personal geodatabases (*.mdb).
		/// </summary>
		[System.ComponentModel.Description(@"Only for File Geodatabase, or Personal Geodatabase as well")]
		[DefaultValue(false)]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("GX_Parameters")]
		[System.ComponentModel.TypeConverter(typeof(System.Boolean))]
		public bool ShowOnlyFileGeodatabases
		{
			get
			{
				return m_bOnlyFileGeodatabase ;
			}
			set
			{
				m_bOnlyFileGeodatabase = value;
			}
		}

		/// <summary>
		/// Allow Geodatabase creation
		/// </summary>
		[System.ComponentModel.Description(@"Enable/Disable File Geodatabase creation mode")]
		[DefaultValue(false)]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("GX_Parameters")]
		[System.ComponentModel.TypeConverter(typeof(System.Boolean))]
		public bool AllowGeodatabaseCreation
		{
			get
			{
				return m_bAllowGeodatabaseCreation;
			}
			set
			{
				m_bAllowGeodatabaseCreation = value;
			}
		}

		/// <summary>
		/// The control's geodatabase location value.
		/// </summary>
		[System.ComponentModel.Description(@"Gets or sets the value for the GeoDatabase edit control's location.")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("GX_Parameters")]
		public string GeodatabaseLocation
		{
			get
			{
				if (m_tbGeodatabaseName.Tag != null)
				{
					return m_tbGeodatabaseName.Tag as string;
				}
				return "";
			}

			set
			{
				// Store the entire location in the tag
				if (String.IsNullOrEmpty(value) == true)
					m_tbGeodatabaseName.Tag = string.Empty;
				else
					m_tbGeodatabaseName.Tag = value;

				// Store only the geodatabase name in the edit control
				if (!m_bInternalUpdate)
				{
					m_bInternalUpdate = true;
					// The text box shows only the name part of the location while the Tag keeps
					// the full path; the flag stops the TextChanged handler from rebuilding the
					// location from the shortened text and writing it back.
					m_tbGeodatabaseName.Text = BrowseGeoDatabase.GeodatabaseNameFromGeodatabaseLocation(value);
					m_bInternalUpdate = false;
				}

				if (GeodatabaseLocationChanged != null)
					GeodatabaseLocationChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// The browse dialog title to use when launching the browse dialog box.
		/// </summary>
		[System.ComponentModel.Description(@"The title of the browse dialog launched using the browse button.")]
		[System.ComponentModel.Category("GX_Parameters")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Localizable(true)]
		public string BrowseQuery
		{
			get
			{
				if (String.IsNullOrEmpty(m_strTitle))
					return _("Open Geodatabase");

				return m_strTitle;
			}
			set
			{
				m_strTitle = value;
			}
		}

		/// <summary>
		/// Gets if the control is required on serialization.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("GX_Parameters")]
		[System.ComponentModel.Description(@"If true, then the control may not be left blank.")]
		[System.ComponentModel.DefaultValue(true)]
        public bool Required
		{
			get
			{
				return m_bRequired;
			}
			set
			{
				m_bRequired = value;

				if (RequiredChanged != null)
					RequiredChanged(this, new EventArgs());
			}
		}

		// Private method used internally to validate the control.
		internal override bool bIsValid(ref string strError)
		{
			string dummy = "";
			if (bValidate(ref dummy, ref strError) == false)
			{
				return false;
			}

			return base.bIsValid(ref strError);
		}

		/// <summary>
		/// Tries to connect with the location, and fill the given combo box with the items in the
		/// Geodatabase. All features classes that are within feature datasets will appear with the
		/// dataset name preceeding the feature class name, as DatasetName|FeatureClassName. Table
		/// names in the Geodatabase will be added to the combo as well.
		/// </summary>
		/// <param name="errorString">Errors will be assigned to this string instead of popping a message box.</param>
		/// <param name="useErrorProvider">Controls whether or not to use the Ixritra errorprovider with the ParentForm for validation failure.</param>
		/// <param name="bRefill">If true, featureClassTableCombo is filled. Otherwise not.</param>
		/// <param name="featureClassTableCombobox">Combo box to be filled with contents of the Geodatabase's features classes and tables</param>
		/// <returns>true on success, false on failure</returns>
		public bool FillComboAndValidateGeodatabaseConnection(ref string errorString, bool useErrorProvider, ComboBoxControl featureClassTableCombobox, bool bRefill)
		{
			errorString = string.Empty;

			if (GeodatabaseLocation.Length > 0)
			{
				// The workspace is only reopened and the combo refilled when there is no workspace
				// or the location differs, compared case-insensitively, from the one last listed.
				if (currentWorkSpace == null ||
					String.Compare(GeodatabaseLocation, currentGeoDBString, true) != 0)
				{
					CLST fcList = null;

					try
					{
						// Opening can throw for a corrupt or locked geodatabase; the catch below
						// turns that into an error string and a disabled combo.
						EnsureConnectToCurrentWorkSpace();

						// make sure we are connected to a valid workspace
						if (currentWorkSpace == null)
						{
							// The failed location is remembered so the message can name it.
							currentGeoDBString = GeodatabaseLocation;
							currentWorkSpace = null;
							featureClassTableCombobox.Enabled = false;
							errorString = String.Format(_("No valid Geodatabase at \"{0}\"."), currentGeoDBString);

							if (useErrorProvider)
							{
								// Show our error glyph and set the error string.
								((BaseForm)this.ParentForm).ControlErrorProvider.SetError(this, errorString);
							}
							return false;
						}

						// populate the combo
						fcList = CLST.Create(4096);

						IDataset dataset;

						IEnumDataset tableList = currentWorkSpace.get_Datasets(esriDatasetType.esriDTTable);
						if (tableList != null)
						{
							tableList.Reset();
							dataset = tableList.Next();
							while (dataset != null)
							{
								fcList.AddItem(String.Format(_("Table: {0}"), dataset.Name), dataset.Name);
								dataset = tableList.Next();
							}
						}

						tableList = currentWorkSpace.get_Datasets(esriDatasetType.esriDTFeatureClass);
						if (tableList != null)
						{
							tableList.Reset();
							dataset = tableList.Next();
							while (dataset != null)
							{
								fcList.AddItem(String.Format(_("Feature Class: {0}"), dataset.Name), dataset.Name);
								dataset = tableList.Next();
							}
						}

						// For each feature dataset, the entries added carry the dataset name in
						// the form DatasetName|Name as the value and Dataset\Name in the label.
						tableList = currentWorkSpace.get_Datasets(esriDatasetType.esriDTFeatureDataset);
						if (tableList != null)
						{
							tableList.Reset();
							dataset = tableList.Next();
							while (dataset != null)
							{
								IEnumDataset gTableList;
								IDataset gDataset;

								gTableList = dataset.Subsets;
								if (gTableList != null)
								{
									gTableList.Reset();
									gDataset = gTableList.Next();
									while (gDataset != null)
									{
										if (gDataset.Type == esriDatasetType.esriDTTable)
											fcList.AddItem(String.Format(_("Table: {0}\\{1}"), dataset.Name, gDataset.Name), dataset.Name + "|" + gDataset.Name);
										gDataset = gTableList.Next();
									}
								}

								gTableList = dataset.Subsets;
								if (gTableList != null)
								{
									gTableList.Reset();
									gDataset = gTableList.Next();
									while (gDataset != null)
									{
										if (gDataset.Type == esriDatasetType.esriDTFeatureClass)
											fcList.AddItem(String.Format(_("Feature Class: {0}\\{1}"), dataset.Name, gDataset.Name), dataset.Name + "|" + gDataset.Name);
										gDataset = gTableList.Next();
									}
								}

								dataset = tableList.Next();
							}
						}

						// Sorted so tables and feature classes from all three passes appear in one
						// ordered list.
						fcList.Sort(0,0);
						if (bRefill)
						{
							featureClassTableCombobox.Init(fcList, 1);
						}

						// An empty geodatabase counts as a failure, so callers get false and the
						// combo stays disabled.
						if (fcList.iSize() > 0)
						{
							currentGeoDBString = GeodatabaseLocation;
							featureClassTableCombobox.Enabled = true;
						}
						else
						{
							currentGeoDBString = string.Empty;
							currentWorkSpace = null;
							featureClassTableCombobox.Enabled = false;
							errorString = _("No suitable datasets found in Geodatabase to import.");
							if (useErrorProvider)
							{
								// Show our error glyph and set the error string.
								((BaseForm)this.ParentForm).ControlErrorProvider.SetError(this, errorString);
					}

							return false;
						}
					}
					catch (Exception exception)
					{
						if (exception.Message.Length > 0)
						{
							if (useErrorProvider)
							{
								// Show our error glyph and set the error string.
								((BaseForm)this.ParentForm).ControlErrorProvider.SetError(this, exception.Message);
							}
						}

						errorString = exception.Message;
						// Clears the error state left by the failed call so later calls do not
						// report it again.
						CSYS.iClearErrAP();
						currentGeoDBString = string.Empty;
						currentWorkSpace = null;
						featureClassTableCombobox.Enabled = false;
						return false;
					}
					finally
					{
						if (fcList != null)
							fcList.Dispose();

						// don't keep the workspace (in case it is an .mdb file).
						if (currentWorkSpace != null && Marshal.IsComObject(currentWorkSpace))
							Marshal.ReleaseComObject(currentWorkSpace);
						currentWorkSpace = null;
					}
				}
			}
			else
			{
				// An empty location resets the state and fails without an error message.
				currentGeoDBString = string.Empty;
				currentWorkSpace = null;
				featureClassTableCombobox.Enabled = false;
				return false;
			}

			return true;
		}

		// Checks to see if we're already connected to our WorkSpace, and if not connects.
		private void EnsureConnectToCurrentWorkSpace()
		{
			// The owner window handle is passed to OpenFromFile; 0 is used when the control has no
			// parent form.
			int ownerFormhWnd = 0;
			if (ParentForm != null)
				ownerFormhWnd = ParentForm.Handle.ToInt32();

			// make sure we are connected to a valid workspace
			if (currentWorkSpace == null || (String.Compare(GeodatabaseLocation, currentGeoDBString, true) != 0))
			{
				// A .gdb is a folder, so it must exist as a directory; .mdb and .sde are single
				// files. Any other path leaves the workspace null.
				if (Directory.Exists(GeodatabaseLocation) == true && String.Compare(Path.GetExtension(GeodatabaseLocation), ".gdb", true) == 0)
				{
					IWorkspaceFactory workspaceFactory;

					// it is a .gdb
					workspaceFactory = new FileGDBWorkspaceFactoryClass();
					currentWorkSpace = workspaceFactory.OpenFromFile(GeodatabaseLocation, ownerFormhWnd);
				}
				else if (File.Exists(GeodatabaseLocation) == true)
				{
					if (String.Compare(Path.GetExtension(GeodatabaseLocation), ".mdb", true) == 0)
					{
						IWorkspaceFactory workspaceFactory;

						// it is a .mdb
						workspaceFactory = new AccessWorkspaceFactoryClass();
						currentWorkSpace = workspaceFactory.OpenFromFile(GeodatabaseLocation, ownerFormhWnd);
					}
					else if (String.Compare(Path.GetExtension(GeodatabaseLocation), ".sde", true) == 0)
					{
						// SDE - geodatabase to SQL Server stub file
						IWorkspaceFactory workspaceFactory;

						workspaceFactory = new SdeWorkspaceFactoryClass();
						currentWorkSpace = workspaceFactory.OpenFromFile(GeodatabaseLocation, ownerFormhWnd);
					}
				}
			}
		}

		/// <summary>
		/// Gets the ArcGIS dataset that matches the selected entry in the given featureClassTableCombobox. 
		/// Returns null if nothing matches.
		/// </summary>
		/// <param name="featureClassTableCombobox">A combo that is filled with all features classes and tables in the Geodatabase</param>
		/// <returns></returns>
		public IDataset GetDataSetFromComboSelection(ComboBoxControl featureClassTableCombobox)
		{
			// make sure we are connected to a valid workspace
			EnsureConnectToCurrentWorkSpace();
			if (currentWorkSpace == null)
				return null;

			IDataset dataset;

			IEnumDataset tableList = currentWorkSpace.get_Datasets(esriDatasetType.esriDTTable);
			if (tableList != null)
			{
				tableList.Reset();
				dataset = tableList.Next();
				while (dataset != null)
				{
					if (featureClassTableCombobox.strGetName() ==  String.Format(_("Table: {0}"), dataset.Name))
						return dataset;

					dataset = tableList.Next();
				}
			}

			tableList = currentWorkSpace.get_Datasets(esriDatasetType.esriDTFeatureClass);
			if (tableList != null)
			{
				tableList.Reset();
				dataset = tableList.Next();
				while (dataset != null)
				{
					if (featureClassTableCombobox.strGetName() == String.Format(_("Feature Class: {0}"), dataset.Name))
						return dataset;

					dataset = tableList.Next();
				}
			}

			tableList = currentWorkSpace.get_Datasets(esriDatasetType.esriDTFeatureDataset);
			if (tableList != null)
			{
				tableList.Reset();
				dataset = tableList.Next();
				while (dataset != null)
				{
					IEnumDataset gTableList;
					IDataset gDataset;

					gTableList = dataset.Subsets;
					if (gTableList != null)
					{
						gTableList.Reset();
						gDataset = gTableList.Next();
						while (gDataset != null)
						{
							if (featureClassTableCombobox.strGetName() ==  String.Format(_("Table: {0}\\{1}"), dataset.Name, gDataset.Name))
								return gDataset;
							gDataset = gTableList.Next();
						}
					}

					gTableList = dataset.Subsets;
					if (gTableList != null)
					{
						gTableList.Reset();
						gDataset = gTableList.Next();
						while (gDataset != null)
						{
							if (featureClassTableCombobox.strGetName() == String.Format(_("Feature Class: {0}\\{1}"), dataset.Name, gDataset.Name))
								return gDataset;
							gDataset = gTableList.Next();
						}
					}

					dataset = tableList.Next();
				}
			}

			return null;
		}

		/// <summary>
		/// Fetches the string stored in the control or associated control.
		/// </summary>
		/// <returns>The current value.</returns>
		public string CurrentValue()
		{
			return GeodatabaseLocation;
		}

		/// <summary>
		/// Set the string on the control to the specified one
		/// </summary>
		/// <param name="newValue"></param>
		public void SetCurrentValue(string newValue)
		{
            GeodatabaseLocation = newValue;
		}

		// Common validation logic for file geodatabases
		private bool bValidateGeodatabasePathAllowDatabaseCreation(string strPath, ref string strError)
		{
			// Creation mode only rejects an empty name or a path that collides with an existing
			// file; the location need not exist yet.
			if (m_bAllowGeodatabaseCreation == true)
			{
				if (String.Compare(Path.GetExtension(strPath), ".gdb", true) != 0)
				{
					// A path equal to the current directory, with or without a trailing separator,
					// means no geodatabase name was entered.
					if (String.Compare(Directory.GetCurrentDirectory(), strPath, true) == 0
						|| String.Compare(Directory.GetCurrentDirectory(), strPath + Path.DirectorySeparatorChar, true) == 0
						|| String.Compare(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar, strPath, true) == 0)
					{
						strError = _("Please input Geodatabase name.");
						return false;
					}
				}
				else
				{
					if (File.Exists(strPath) == true)
					{
						// A file already exists there, error
						strError = String.Format(_("A file already exists at \"{0}\", cannot create a File Geodatabase in that location."), strPath);
						return false;
					}
				}

				// Make sure the file name is valid
				if (String.IsNullOrEmpty(Path.GetFileName(strPath)) == true)
				{
					strError = _("Please input Geodatabase name.");
					return false;
				}
			}

			return true;

		}

		// Common validation logic for non-file geodatabases
		private bool bValidateGeodatabasePath(string strPath, ref string strError)
		{
			// the user really must supply a PATH
			if (strPath.Length == 0)
			{
				strError = _("An existing Geodatabase is required.");
				return false;
			}

			// A .gdb must exist as a directory; any other extension must exist as a file.
			if (String.Compare(Path.GetExtension(strPath), ".gdb", true) == 0)
			{
				if (Directory.Exists(strPath) == false)
				{
					strError = String.Format(_("A Geodatabase does not exist at \"{0}\"."), strPath);
					return false;
				}
			}
			else
			{
				if (File.Exists(strPath) == false)
				{
					strError = String.Format(_("A Geodatabase does not exist at \"{0}\"."), strPath);
					return false;
				}
			}

			return true;
		}

		private bool bValidate(ref string strPath, ref string strError)
		{
			strError = "";
			if (m_bRequired)
			{
				if (m_tbGeodatabaseName.Tag != null)
				{
					strPath = m_tbGeodatabaseName.Tag as string;

					if (AllowGeodatabaseCreation == true)
					{
						return bValidateGeodatabasePathAllowDatabaseCreation(strPath, ref strError);
					}
					else
					{
						return bValidateGeodatabasePath(strPath, ref strError);
					}
				}

				strError = _("A Geodatabase is required.");
				return false;
			}
			else
			{
				// When not required, an existing path is only checked in creation mode; otherwise
				// any value passes.
				if (m_tbGeodatabaseName.Tag != null)
				{
					strPath = m_tbGeodatabaseName.Tag as string;

					if (AllowGeodatabaseCreation == true)
					{
						return bValidateGeodatabasePathAllowDatabaseCreation(strPath, ref strError);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The control that the supporting infrastructure should snap for layout.
		/// </summary>
		public Control SnapControl
		{
			get
			{
				return m_tbGeodatabaseName;
			}
		}

		/// <summary>
		/// Raised when Required changes.
		/// </summary>
		public event EventHandler RequiredChanged;

		/// <summary>
		/// Event raised when the location entered by the user has been modified.
		/// </summary>
		public event EventHandler GeodatabaseLocationChanged;

		#region Browse Methods

		/// <summary>
		/// Launches the browse dialog and stores the chosen geodatabase location.
		/// </summary>
		/// <returns>true if a location was chosen.</returns>
		public bool Browse()
		{
			bool bSuccess = false;

			using (BrowseGeoDatabase bgd = new BrowseGeoDatabase(m_bAllowGeodatabaseCreation))
			{
				bgd.ShowOnlyFileGeodatabases = m_bOnlyFileGeodatabase;
				bgd.GeodatabaseLocation = GeodatabaseLocation;
				bgd.Text = BrowseQuery;

				DialogResult dlgResult = DialogResult.Cancel;
				// When the parent form is hidden the dialog is shown without an owner.
				if (ParentForm.Visible)
				{
					dlgResult = bgd.ShowDialog(this.ParentForm);
				}
				else
				{
					dlgResult = bgd.ShowDialog();
				}

				if (dlgResult == DialogResult.OK)
				{
					GeodatabaseLocation = bgd.GeodatabaseLocation;
					bSuccess = true;
				}
			}

			return bSuccess;
		}
	
		#endregion

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			this.Browse();
		}

		// Fires when the user changes text in the geodatabase name field
		private void m_tbGeodatabaseName_TextChanged(object sender, EventArgs e)
		{
			if (!m_bInternalUpdate)
			{
				// Set before GeodatabaseLocation is assigned below so the setter does not
				// overwrite the text the user is typing with the derived name.
				m_bInternalUpdate = true;
				string strGeodatabaseLocation;

				if (m_tbGeodatabaseName.Tag != null)
				{
					string strCurLocation = m_tbGeodatabaseName.Tag as string;

					// A location ending in .gdb, or one that is not an existing directory, names a
					// geodatabase rather than its folder, so its parent folder is taken as the
					// base. For example, a Tag of C:\data\a.gdb with typed text b.gdb gives
					// C:\data\b.gdb.
					if (
						strCurLocation.EndsWith(".gdb", true, System.Globalization.CultureInfo.InvariantCulture)
						|| Directory.Exists(strCurLocation) == false)
					{
						strCurLocation = FileUtil.GetDirectoryName(m_tbGeodatabaseName.Tag as string);
					}

					// Trim keeps leading or trailing spaces typed by the user out of the combined
					// path.
					strGeodatabaseLocation = Path.Combine(strCurLocation, m_tbGeodatabaseName.Text.Trim());
				}
				else
				{
					// Just use the geodatabase name entered by the user
					strGeodatabaseLocation = m_tbGeodatabaseName.Text.Trim();
				}

				GeodatabaseLocation = strGeodatabaseLocation;
				m_bInternalUpdate = false;
			}
		}

		// Prevent the user from typing characters that are not valid filename characters
		private void m_tbGeodatabaseName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace is let through first so deleting still works whatever the invalid
			// character set contains.
			if (e.KeyChar == (char)Keys.Back)
				return;

			// Only single typed characters are filtered; pasted text still reaches TextChanged
			// unchecked.
			char[]	invalidChars = Path.GetInvalidFileNameChars();

			foreach (char c in invalidChars)
			{
				if (e.KeyChar == c)
				{
					e.Handled = true;
					break;
				}
			}
		}
		#region IIniParameterControl
		///<inheritdoc />
		string IIniParameterControl.Name { get { return Name; } set { Name = value; } }
		#endregion
	}
}
