// This file is part of Ixritra.GX.Controls.dll
using System.Windows.Forms;
using System.Drawing.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Drag and Drop operation type.
    /// </summary>
    public enum DropOperation
    {
        /// <summary>
        /// Reodering drag and drop.
        /// </summary>
        Reorder,
        /// <summary>
        /// Move selected item(s) to here.
        /// </summary>
        MoveToHere,
        /// <summary>
        /// Copy selected item(s) to here.
        /// </summary>
        CopyToHere,
        /// <summary>
        /// Move selected item(s) from here.
        /// </summary>
        MoveFromHere,
        /// <summary>
        /// Copy selected item(s) from here.
        /// </summary>
        CopyFromHere
    }
}
