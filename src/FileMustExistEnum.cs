// This file is part of Ixritra.GX.Controls.dll
using System.Drawing.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Selection of options to ensure the file exists.
    /// </summary>
    public enum FileMustExistEnum
    {
        /// <summary>
        /// The local/pane enforcement is used.
        /// </summary>
        Default = -1,
        /// <summary>
        /// The file needs not to exist.
        /// </summary>
        No,
        /// <summary>
        /// The file needs to exist.
        /// </summary>
        Yes
    }
}
