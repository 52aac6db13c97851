// Stand-in for the host's GX API (GeoEngine.Core.GXNet): the Ixritra host cannot run on these
// machines, so these classes do the small part of its work that the controls call, in memory,
// on the file system and through environment variables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GeoEngine.Core.GXNet
{
    /// <summary>Stand-in for the host's GX session.</summary>
    public class CGXNETCore : IDisposable
    {
        public CGXNETCore(IntPtr pGeo)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Stand-in for the host's window management: a table of window wrappers and the current parent.</summary>
    public static class CGUI
    {
        internal static readonly Dictionary<int, int> Wrappers = new Dictionary<int, int>();
        private static int iNextWnd = 1;
        private static int iParentWnd = 0;

        /// <summary>Makes a window wrapper for a native handle and returns its number.</summary>
        public static int CreateWNDFromHWND(int iHWND)
        {
            int iWnd = iNextWnd++;
            Wrappers[iWnd] = iHWND;
            return iWnd;
        }

        /// <summary>The wrapper that host dialogs currently take as their parent.</summary>
        public static int GetParentWND()
        {
            return iParentWnd;
        }

        public static void SetParentWND(int iWnd)
        {
            iParentWnd = iWnd;
        }
    }

    /// <summary>Stand-in for the host's system calls.</summary>
    public static class CSYS
    {
        /// <summary>Destroys a window wrapper made by CGUI.</summary>
        public static void Destr(int iWnd)
        {
            CGUI.Wrappers.Remove(iWnd);
        }

        /// <summary>1 when the host runs interactively: always, unless IXRITRA_INTERACTIVE is 0.</summary>
        public static int iInteractive()
        {
            return Environment.GetEnvironmentVariable("IXRITRA_INTERACTIVE") == "0" ? 0 : 1;
        }

        /// <summary>Clears the host's error stack (the stand-in keeps none).</summary>
        public static int iClearErrAP()
        {
            return 0;
        }

        /// <summary>
        /// Finds a file as given, in the current directory or in a folder of IXRITRA_PATH.
        /// Returns 0 and the full path when found, else 1.
        /// </summary>
        public static int iFindPathEx(string strFile, int iSearchPath, int iGeoDir, ref string strFound)
        {
            List<string> candidates = new List<string> { strFile, Path.Combine(Directory.GetCurrentDirectory(), strFile) };
            string strPath = Environment.GetEnvironmentVariable("IXRITRA_PATH") ?? string.Empty;
            candidates.AddRange(strPath.Split(new[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries).Select(d => Path.Combine(d, strFile)));
            foreach (string strCandidate in candidates)
            {
                if (File.Exists(strCandidate))
                {
                    strFound = Path.GetFullPath(strCandidate);
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Reads a global setting from the environment variable of the same name with '.' as '_'.
        /// Returns 0 and the value when it is set, else 1.
        /// </summary>
        public static int IiGlobal(string strGlobal, ref string strValue)
        {
            string strEnv = Environment.GetEnvironmentVariable(strGlobal.Replace('.', '_'));
            if (strEnv == null)
                return 1;
            strValue = strEnv;
            return 0;
        }
    }

    /// <summary>Stand-in for the host's project: the documents added to it.</summary>
    public static class CPROJ
    {
        private static readonly List<KeyValuePair<string, string>> Documents = new List<KeyValuePair<string, string>>();

        /// <summary>Records a document of a type; returns 0.</summary>
        public static int iAddDocument(string strPath, string strType, int iDisplay)
        {
            Documents.Add(new KeyValuePair<string, string>(strPath, strType));
            return 0;
        }

        /// <summary>Fills the list with the documents of a type (name and value are the path); returns their count.</summary>
        public static int iListDocuments(CLST lst, string strType)
        {
            foreach (KeyValuePair<string, string> doc in Documents.Where(d => string.Equals(d.Value, strType, StringComparison.OrdinalIgnoreCase)))
                lst.AddItem(doc.Key, doc.Key);
            return lst.iSize();
        }
    }

    /// <summary>Stand-in for the host's list: name and value pairs.</summary>
    public class CLST : IDisposable
    {
        private List<string[]> m_Items = new List<string[]>();

        public static CLST Create(int iWidth)
        {
            return new CLST();
        }

        public void AddItem(string strName, string strValue)
        {
            m_Items.Add(new[] { strName, strValue });
        }

        /// <summary>Sorts by a column (0 name, 1 value), ascending for order 0, else descending.</summary>
        public void Sort(int iColumn, int iOrder)
        {
            m_Items = (iOrder == 0 ? m_Items.OrderBy(i => i[iColumn], StringComparer.Ordinal) : m_Items.OrderByDescending(i => i[iColumn], StringComparer.Ordinal)).ToList();
        }

        public int iSize()
        {
            return m_Items.Count;
        }

        /// <summary>Reads a column (0 name, 1 value) of an item.</summary>
        public void GetItem(int iColumn, int iItem, ref string strValue)
        {
            strValue = m_Items[iItem][iColumn];
        }

        public void Dispose()
        {
            m_Items.Clear();
        }
    }

    /// <summary>Stand-in for the host's colour table: one "r g b" line a zone, # starts a comment.</summary>
    public class CITR : IDisposable
    {
        private readonly List<int[]> m_Loaded = new List<int[]>();
        private double m_dBrightness;

        public static CITR CreateFile(string strFile)
        {
            CITR itr = new CITR();
            foreach (string strLine in File.ReadAllLines(strFile))
            {
                string strData = strLine.Split('#')[0].Trim();
                if (strData.Length == 0)
                    continue;
                int[] rgb = strData.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Take(3).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                itr.m_Loaded.Add(rgb);
            }
            return itr;
        }

        public int iGetSize()
        {
            return m_Loaded.Count;
        }

        /// <summary>Blends the loaded colours toward black (-1) or white (1); 0 gives them back as loaded.</summary>
        public void ChangeBrightness(double dBrightness)
        {
            m_dBrightness = Math.Max(-1, Math.Min(1, dBrightness));
        }

        /// <summary>The colour of a zone as an Ixritra colour int (RGB model).</summary>
        public void GetZoneColor(int iZone, ref int iColor)
        {
            int[] c = m_Loaded[iZone].Select(v => (int)Math.Round(m_dBrightness >= 0 ? v + (255 - v) * m_dBrightness : v * (1 + m_dBrightness))).ToArray();
            iColor = 2 << 24 | c[0] << 16 | c[1] << 8 | c[2];
        }

        public void Dispose()
        {
            m_Loaded.Clear();
        }
    }

    /// <summary>Stand-in for the host's colour conversions. Colour strings read "R&lt;r&gt;G&lt;g&gt;B&lt;b&gt;", or "N" for none.</summary>
    public static class CMVIEW
    {
        public static void Color2RGB(int iColor, ref int iRed, ref int iGreen, ref int iBlue)
        {
            iRed = iColor >> 16 & 0xFF;
            iGreen = iColor >> 8 & 0xFF;
            iBlue = iColor & 0xFF;
        }

        /// <summary>The Ixritra colour int of a colour string; 0 (none) for "N" or a string it cannot read.</summary>
        public static int iColor(string strColor)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(strColor ?? string.Empty, @"^R(\d+)G(\d+)B(\d+)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!m.Success)
                return 0;
            return 2 << 24 | int.Parse(m.Groups[1].Value) << 16 | int.Parse(m.Groups[2].Value) << 8 | int.Parse(m.Groups[3].Value);
        }

        /// <summary>The colour string of an Ixritra colour int.</summary>
        public static void ColorDescr(int iColor, ref string strColor)
        {
            int iRed = 0, iGreen = 0, iBlue = 0;
            Color2RGB(iColor, ref iRed, ref iGreen, ref iBlue);
            strColor = iColor == 0 ? "N" : string.Format(CultureInfo.InvariantCulture, "R{0}G{1}B{2}", iRed, iGreen, iBlue);
        }
    }
}

namespace Ixritra.Desktop.GXNet
{
    using GeoEngine.Core.GXNet;

    /// <summary>Stand-in for the GX API start-up of an external application's main form.</summary>
    public class CGX_NET : CGXNETCore
    {
        /// <summary>The start-up flags the form asked for.</summary>
        public int Flags { get; private set; }

        public CGX_NET(string strApp, string strVersion, int iReserved, int iHWND, int iFlags) : base(new IntPtr(iHWND))
        {
            Flags = iFlags;
        }
    }
}
