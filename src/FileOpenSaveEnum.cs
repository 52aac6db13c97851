// This file is part of Ixritra.GX.Controls.dll
using System.Drawing.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Selection of options for opening and saving a file.
    /// </summary>
    public enum FileOpenSaveEnum
    {
        /// <summary>
        /// Select a file to open.
        /// </summary>
        Open,
        /// <summary>
        /// Select a file to save.
        /// </summary>
        Save
    }
}
