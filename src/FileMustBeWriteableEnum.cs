// This file is part of Ixritra.GX.Controls.dll
using System.Drawing.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Selection of options to ensure the file is writable.
    /// </summary>
    public enum FileMustBeWriteableEnum
    {
        /// <summary>
        /// The file needs not be writeable.
        /// </summary>
        No,
        /// <summary>
        /// The file need to be writeable.
        /// </summary>
        Yes
    }
}
