using System;
using System.IO;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// Splits and rebuilds Ixritra file names: Drive + Directory + Name + "." + Ext + "(" + Qualifiers + ")",
    /// where the directory ends in a separator and the qualifiers follow the name in brackets.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Parts of a file name.
        /// </summary>
        public enum FILE_PART
        {
            /// <summary>
            /// The name and extension.
            /// </summary>
            NAME_EXTENSION
        }

        /// <summary>
        /// The parts of an Ixritra file name.
        /// </summary>
        public class FileParts
        {
            /// <summary>Drive or volume, up to its ':' (empty where there is none).</summary>
            public string Drive = string.Empty;
            /// <summary>Directory, ending in a separator.</summary>
            public string Directory = string.Empty;
            /// <summary>Name without extension.</summary>
            public string Name = string.Empty;
            /// <summary>Extension without its dot.</summary>
            public string Ext = string.Empty;
            /// <summary>Qualifiers without their brackets.</summary>
            public string Qualifiers = string.Empty;
        }

        /// <summary>
        /// Splits a file name into its parts.
        /// </summary>
        public static FileParts GetFileParts(string strPath)
        {
            FileParts parts = new FileParts();
            string strRest = strPath;
            int iParen = strRest.LastIndexOf('(');
            if (strRest.EndsWith(")") && iParen >= 0)
            {
                parts.Qualifiers = strRest.Substring(iParen + 1, strRest.Length - iParen - 2);
                strRest = strRest.Substring(0, iParen);
            }

            int iSep = strRest.LastIndexOf(Path.DirectorySeparatorChar);
            int iColon = strRest.IndexOf(':');
            if (iColon >= 0 && (iSep < 0 || iColon < iSep))
            {
                parts.Drive = strRest.Substring(0, iColon + 1);
                strRest = strRest.Substring(iColon + 1);
                iSep = strRest.LastIndexOf(Path.DirectorySeparatorChar);
            }
            parts.Directory = strRest.Substring(0, iSep + 1);
            strRest = strRest.Substring(iSep + 1);

            int iDot = strRest.LastIndexOf('.');
            parts.Name = iDot < 0 ? strRest : strRest.Substring(0, iDot);
            parts.Ext = iDot < 0 ? string.Empty : strRest.Substring(iDot + 1);
            return parts;
        }

        /// <summary>
        /// Builds a file name from its parts.
        /// </summary>
        public static string FromFileParts(FileParts parts)
        {
            string strDirectory = parts.Directory;
            if (strDirectory.Length > 0 && strDirectory[strDirectory.Length - 1] != Path.DirectorySeparatorChar)
                strDirectory += Path.DirectorySeparatorChar;
            string strPath = parts.Drive + strDirectory + parts.Name;
            if (parts.Ext.Length > 0)
                strPath += "." + parts.Ext;
            if (parts.Qualifiers.Length > 0)
                strPath += "(" + parts.Qualifiers + ")";
            return strPath;
        }

        /// <summary>
        /// Returns a part of a file name.
        /// </summary>
        public static string FileNamePart(string strPath, FILE_PART ePart)
        {
            FileParts parts = GetFileParts(strPath);
            return FromFileParts(new FileParts { Name = parts.Name, Ext = parts.Ext });
        }

        /// <summary>
        /// Returns the file name without its qualifiers.
        /// </summary>
        public static string Unqualified(string strPath)
        {
            FileParts parts = GetFileParts(strPath);
            parts.Qualifiers = string.Empty;
            return FromFileParts(parts);
        }

        /// <summary>
        /// Returns the folder of a file name, without a trailing separator.
        /// </summary>
        public static string GetDirectoryName(string strPath)
        {
            FileParts parts = GetFileParts(strPath);
            string strDirectory = parts.Drive + parts.Directory;
            return strDirectory.Length > 1 ? strDirectory.TrimEnd(Path.DirectorySeparatorChar) : strDirectory;
        }

        /// <summary>
        /// Returns the file name without its folder when the file is in the current directory.
        /// </summary>
        public static string GetRelativePath(string strPath)
        {
            FileParts parts = GetFileParts(strPath);
            string strCurrent = Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (string.Equals(parts.Drive + parts.Directory, strCurrent, StringComparison.OrdinalIgnoreCase))
            {
                parts.Drive = string.Empty;
                parts.Directory = string.Empty;
            }
            return FromFileParts(parts);
        }
    }
}
