using System.IO;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// File dialog for choosing a colour table (*.tbl;*.zon;*.itr;*.lut).
    /// </summary>
    public class SelectZoneFile
    {
        private string m_strZoneFile = string.Empty;
        private DialogResult m_DialogResult = DialogResult.None;

        /// <summary>
        /// The colour table the dialog starts on, and the one chosen.
        /// </summary>
        public string ZoneFile
        {
            get { return m_strZoneFile; }
            set { m_strZoneFile = value; }
        }

        /// <summary>
        /// How the dialog was closed.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return m_DialogResult; }
        }

        /// <summary>
        /// Shows the dialog; OK takes the chosen file as ZoneFile.
        /// </summary>
        public void Run()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = LanguageUtil.Translate("Select Colour Table", GetType());
                dlg.Filter = LanguageUtil.Translate("Colour tables (*.tbl;*.zon;*.itr;*.lut)|*.tbl;*.zon;*.itr;*.lut|All files (*.*)|*.*", GetType());
                // A bare table name is looked for where the host keeps its tables.
                string strFile = m_strZoneFile;
                if (!string.IsNullOrEmpty(strFile) && CSYS.iFindPathEx(strFile, 0, 5, ref strFile) == 0)
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(strFile);
                    dlg.FileName = Path.GetFileName(strFile);
                }
                m_DialogResult = dlg.ShowDialog();
                if (m_DialogResult == DialogResult.OK)
                    m_strZoneFile = dlg.FileName;
            }
        }
    }
}
