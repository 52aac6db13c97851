// Stand-in for the Ixritra host's GUI service (Ixritra.GX.GUIService), which cannot run on these
// machines: WinForms file, folder and colour dialogs in place of the host's own, file filters and
// DAT defaults from a small table, and documents, globals, interactivity and paths from the
// HostApi stand-ins. RenderPattern draws nothing: the device context the control hands it is not
// usable here.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.GUIService
{
    /// <summary>Stand-in for the host's GUI services.</summary>
    public class APIAdapter : IAPIAdapter
    {
        /// <summary>Description and extension of the file filters the stand-in knows; others are all files.</summary>
        private static readonly Dictionary<FileFilters, string[]> Filters = new Dictionary<FileFilters, string[]>
        {
            { FileFilters.Grid, new[] { "Grids", "grd" } },
            { FileFilters.Map, new[] { "Maps", "map" } },
            { FileFilters.GDB, new[] { "Databases", "gdb" } },
            { FileFilters.Databases, new[] { "Databases", "gdb" } },
            { FileFilters.ERS, new[] { "ER Mapper grids", "ers" } },
            { FileFilters.ECW, new[] { "ECW images", "ecw" } },
            { FileFilters.BMP, new[] { "Bitmaps", "bmp" } },
            { FileFilters.JPG, new[] { "JPEG images", "jpg" } },
            { FileFilters.PNG, new[] { "PNG images", "png" } },
            { FileFilters.TIF, new[] { "TIFF images", "tif" } },
            { FileFilters.TBL, new[] { "Colour tables", "tbl" } },
            { FileFilters.ZON, new[] { "Colour zone files", "zon" } },
            { FileFilters.ITR, new[] { "Image transforms", "itr" } },
            { FileFilters.LUT, new[] { "Lookup tables", "lut" } },
            { FileFilters.ARGIS_MXD, new[] { "ArcGIS map documents", "mxd" } },
        };

        private static string[] Entry(FileFilters eFilter)
        {
            string[] entry;
            return Filters.TryGetValue(eFilter, out entry) ? entry : new[] { "All files", "" };
        }

        private static string strMask(string[] entry)
        {
            return entry[1].Length > 0 ? "*." + entry[1] : "*.*";
        }

        private static string strFilter(IEnumerable<FileFilters> eaFilters)
        {
            return string.Join("|", eaFilters.Select(Entry).Select(e => e[0] + " (" + strMask(e) + ")|" + strMask(e)));
        }

        /// <summary>Open dialog; a multi-file answer is the folder once, then the names joined by '|'.</summary>
        private static bool bOpen(IWin32Window ipWin, string strTitle, string strFilter, string strDefault, bool bMulti, ref string strReturn)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Title = strTitle, Filter = strFilter, FileName = strDefault, Multiselect = bMulti })
            {
                if (dlg.ShowDialog(ipWin) != DialogResult.OK)
                    return false;
                strReturn = dlg.FileNames.Length == 1 ? dlg.FileName
                    : Path.Combine(Path.GetDirectoryName(dlg.FileNames[0]), string.Join("|", dlg.FileNames.Select(Path.GetFileName)));
                return true;
            }
        }

        private static bool bSave(IWin32Window ipWin, string strTitle, string strFilter, string strDefault, bool bPromptOverwrite, ref string strReturn)
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Title = strTitle, Filter = strFilter, FileName = strDefault, OverwritePrompt = bPromptOverwrite })
            {
                if (dlg.ShowDialog(ipWin) != DialogResult.OK)
                    return false;
                strReturn = dlg.FileName;
                return true;
            }
        }

        private string strDatFilter(int iType)
        {
            string strExt = "", strQual = "";
            GetDATDefaults(iType, true, ref strExt, ref strQual);
            return "(*." + strExt + ")|*." + strExt;
        }

        public bool bDirectoryOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { Description = strTitle, SelectedPath = strDefault })
            {
                if (dlg.ShowDialog(ipWin) != DialogResult.OK)
                    return false;
                strReturn = dlg.SelectedPath;
                return true;
            }
        }

        public bool bImageOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strDatFilter(1), strDefault, false, ref strReturn); }
        public bool bGridOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strDatFilter(0), strDefault, false, ref strReturn); }
        public bool bDatOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strDatFilter(2), strDefault, false, ref strReturn); }
        public bool bFileOpen(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strFilter(new[] { eFileFilter }), strDefault, false, ref strReturn); }
        public bool bFileOpen(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strFilter(eaFileFilters), strDefault, false, ref strReturn); }
        public bool bImageSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bSave(ipWin, strTitle, strDatFilter(1), strDefault, bPromptOverwrite, ref strReturn); }
        public bool bGridSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bSave(ipWin, strTitle, strDatFilter(0), strDefault, bPromptOverwrite, ref strReturn); }
        public bool bDatSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bSave(ipWin, strTitle, strDatFilter(2), strDefault, bPromptOverwrite, ref strReturn); }
        public bool bFileSave(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bSave(ipWin, strTitle, strFilter(new[] { eFileFilter }), strDefault, bPromptOverwrite, ref strReturn); }
        public bool bFileSave(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bSave(ipWin, strTitle, strFilter(eaFileFilters), strDefault, bPromptOverwrite, ref strReturn); }
        public bool bMultiImageOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strDatFilter(1), strDefault, true, ref strReturn); }
        public bool bMultiGridOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strDatFilter(0), strDefault, true, ref strReturn); }
        public bool bMultiDatOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strDatFilter(2), strDefault, true, ref strReturn); }
        public bool bMultiFileOpen(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strFilter(new[] { eFileFilter }), strDefault, true, ref strReturn); }
        public bool bMultiFileOpen(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn) { return bOpen(ipWin, strTitle, strFilter(eaFileFilters), strDefault, true, ref strReturn); }
        public bool bMultiImageSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bImageSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite); }
        public bool bMultiGridSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bGridSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite); }
        public bool bMultiDatSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bDatSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite); }
        public bool bMultiFileSave(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bFileSave(ipWin, strTitle, eFileFilter, strDefault, ref strReturn, bPromptOverwrite); }
        public bool bMultiFileSave(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn, bool bPromptOverwrite) { return bFileSave(ipWin, strTitle, eaFileFilters, strDefault, ref strReturn, bPromptOverwrite); }

        /// <summary>Colour dialog; white means none when asked and the user says so.</summary>
        public bool bColorGui(ref int iColor, bool bAskTransparent)
        {
            using (ColorDialog dlg = new ColorDialog { Color = GeoColourConverter.Geo2Colour(iColor) })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                iColor = GeoColourConverter.Colour2Geo(dlg.Color);
                if (bAskTransparent && dlg.Color.ToArgb() == Color.White.ToArgb()
                    && MessageBox.Show("Use 'None' (transparent) instead of white?", "Colour", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    iColor = 0;
                return true;
            }
        }

        /// <summary>Pattern dialog: the stand-in picks the pattern colour and keeps the other settings.</summary>
        public bool bPatternGui(ref int iPatNum, ref double dPatSize, ref int iPatThickness, ref double dPatDensity, ref int iPatColor, ref int iPatBackColor)
        {
            return bColorGui(ref iPatColor, false);
        }

        /// <summary>Draws nothing: the device context handed in is not usable here.</summary>
        public void RenderPattern(int iDC, int iLeft, int iBottom, int iRight, int iTop, int iPatNum, double dPatSize, int iThick, double dDensity, int iForeCol, int iBackCol, bool bControlEnabled, bool bButton, bool bSelected)
        {
        }

        /// <summary>The system fonts (type 1); the host's own fonts (type 0) are not here.</summary>
        public Dictionary<string, string> GetFontList(int fontType)
        {
            using (InstalledFontCollection fonts = new InstalledFontCollection())
                return fontType == 1 ? fonts.Families.ToDictionary(f => f.Name, f => f.Name) : new Dictionary<string, string>();
        }

        public string strGetGlobal(string strParam)
        {
            string strValue = null;
            return CSYS.IiGlobal(strParam, ref strValue) == 0 ? strValue : null;
        }

        public bool bInteractive()
        {
            return CSYS.iInteractive() == 1;
        }

        public void Abort(string strMessage)
        {
            throw new System.OperationCanceledException(strMessage);
        }

        public List<string> GetDocumentsList(string strType)
        {
            using (CLST lst = CLST.Create(1024))
            {
                List<string> documents = new List<string>();
                int iDocuments = CPROJ.iListDocuments(lst, strType);
                for (int i = 0; i < iDocuments; i++)
                {
                    string strDoc = string.Empty;
                    lst.GetItem(0, i, ref strDoc);
                    documents.Add(strDoc);
                }
                return documents;
            }
        }

        /// <summary>Grids (type 0 and 2) default to .grd(GRD), images (type 1) to .tif(IMG;t=tif).</summary>
        public void GetDATDefaults(int iType, bool bOpen, ref string strExt, ref string strQual)
        {
            strExt = iType == 1 ? "tif" : "grd";
            strQual = iType == 1 ? "IMG;t=tif" : "GRD";
        }

        public void GetFileFilter(int iFilter, ref string strFilter, ref string strMask, ref string strExt, ref int iDirectory)
        {
            string[] entry = Entry((FileFilters)iFilter);
            strFilter = entry[0];
            strMask = APIAdapter.strMask(entry);
            strExt = entry[1];
            iDirectory = 0;
        }

        public bool bGeoFindPath(string strFile, int iSearchPath, int iGeoDir, ref string strFoundPath)
        {
            return CSYS.iFindPathEx(strFile, iSearchPath, iGeoDir, ref strFoundPath) == 0;
        }

        /// <summary>The folder is the global DIR.&lt;number&gt; (environment variable DIR_&lt;number&gt;).</summary>
        public void GeoGetDirectory(int iGeoDir, ref string strFolder)
        {
            CSYS.IiGlobal("DIR." + iGeoDir, ref strFolder);
        }
    }
}
