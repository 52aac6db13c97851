/*
 * Shows a modal dialog that takes a geodatabase location, either typed in or filled from the
 * Folder... or File... browsers. OK accepts a .gdb folder that exists. It also accepts a .gdb path
 * that does not exist yet, when creation is allowed and no file has that name. Unless
 * ShowOnlyFileGeodatabases is set, OK also accepts an existing .mdb or .sde file. Only an accepted
 * location sets DialogResult.OK, which closes the dialog. Anything else puts a red error under the
 * buttons and leaves the dialog open, while Cancel or Esc closes it through the Cancel button's
 * DialogResult.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Dialog for choosing a geodatabase: a .gdb folder (a new one only when creation is allowed)
    /// or, unless only file geodatabases are shown, a personal (.mdb) or SDE (.sde) file.
    /// </summary>
    [Translation("core", "GX/Controls")]
    public class BrowseGeoDatabase : TranslateForm
    {
        /// <summary>
        /// Set once in the constructor; it decides both the folder browser's New Folder button and
        /// whether OK accepts a .gdb path that does not exist.
        /// </summary>
        private readonly bool m_bAllowCreation;
        private bool m_bOnlyFileGeodatabases;
        private TextBox m_tbLocation;
        private Button m_btnFolder;
        private Button m_btnFile;
        private Button m_btnOK;
        private Button m_btnCancel;
        private Label m_lblError;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bAllowCreation">Whether a new file geodatabase may be named.</param>
        public BrowseGeoDatabase(bool bAllowCreation)
        {
            m_bAllowCreation = bAllowCreation;
            m_tbLocation = new TextBox { Name = "m_tbLocation", Location = new Point(12, 12), Width = 396 };
            m_btnFolder = new Button { Name = "m_btnFolder", Text = _("Folder..."), Location = new Point(12, 40) };
            m_btnFile = new Button { Name = "m_btnFile", Text = _("File..."), Location = new Point(93, 40) };
            m_btnOK = new Button { Name = "m_btnOK", Text = _("OK"), Location = new Point(252, 40) };
            m_btnCancel = new Button { Name = "m_btnCancel", Text = _("Cancel"), Location = new Point(333, 40), DialogResult = DialogResult.Cancel };
            m_lblError = new Label { Name = "m_lblError", Location = new Point(12, 70), Size = new Size(396, 30), ForeColor = Color.Red };
            m_btnFolder.Click += new EventHandler(this.m_btnFolder_Click);
            m_btnFile.Click += new EventHandler(this.m_btnFile_Click);
            m_btnOK.Click += new EventHandler(this.m_btnOK_Click);
            Controls.AddRange(new Control[] { m_tbLocation, m_btnFolder, m_btnFile, m_btnOK, m_btnCancel, m_lblError });
            // Enter clicks OK, so typed locations pass through the same checks as clicked ones.
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            ClientSize = new Size(420, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Whether only file geodatabases (.gdb folders) may be chosen.
        /// </summary>
        public bool ShowOnlyFileGeodatabases
        {
            get { return m_bOnlyFileGeodatabases; }
            set
            {
                m_bOnlyFileGeodatabases = value;
                // Hiding the File... button is not the only guard; OK also refuses .mdb and .sde
                // while this is true.
                m_btnFile.Visible = !value;
            }
        }

        /// <summary>
        /// The geodatabase location.
        /// </summary>
        public string GeodatabaseLocation
        {
            // The getter trims, so the extension and existence checks ignore surrounding spaces;
            // the setter stores the text as given.
            get { return m_tbLocation.Text.Trim(); }
            set { m_tbLocation.Text = value; }
        }

        /// <summary>
        /// The name of a geodatabase: the last part of its location.
        /// </summary>
        public static string GeodatabaseNameFromGeodatabaseLocation(string strLocation)
        {
            if (string.IsNullOrEmpty(strLocation))
                return string.Empty;
            // Trailing separators are dropped first, so "C:\data\parcels.gdb\" gives
            // "parcels.gdb". A location without a separator is returned whole, because LastIndexOf
            // returns -1 and the substring then starts at 0.
            string strTrimmed = strLocation.TrimEnd(Path.DirectorySeparatorChar);
            return strTrimmed.Substring(strTrimmed.LastIndexOf(Path.DirectorySeparatorChar) + 1);
        }

        private void m_btnFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = Text;
                // The browser opens at the current location.
                dlg.SelectedPath = GeodatabaseLocation;
                dlg.ShowNewFolderButton = m_bAllowCreation;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    GeodatabaseLocation = dlg.SelectedPath;
            }
        }

        private void m_btnFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Text;
                dlg.Filter = _("Geodatabase files (*.mdb;*.sde)|*.mdb;*.sde");
                dlg.FileName = GeodatabaseLocation;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    GeodatabaseLocation = dlg.FileName;
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            string strLocation = GeodatabaseLocation;
            // Lower-casing lets ".GDB" match; a location with no extension yields "" and falls
            // through to the error.
            string strExt = Path.GetExtension(strLocation).ToLowerInvariant();
            if (strExt == ".gdb")
            {
                // For example, with creation allowed, "D:\new.gdb" is accepted when neither a
                // folder nor a file has that name, but a file named "new.gdb" blocks it.
                if (Directory.Exists(strLocation) || (m_bAllowCreation && !File.Exists(strLocation)))
                {
                    // Setting DialogResult on the modal dialog closes it, and the return skips the
                    // error text.
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            else if (!ShowOnlyFileGeodatabases && (strExt == ".mdb" || strExt == ".sde") && File.Exists(strLocation))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // Reached for any other extension or any failed check; the location stays in the text
            // box to be corrected.
            m_lblError.Text = String.Format(_("No geodatabase can be opened at \"{0}\"."), strLocation);
        }
    }
}
