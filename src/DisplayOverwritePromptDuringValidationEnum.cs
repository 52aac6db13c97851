// This file is part of Ixritra.GX.Controls.dll
using System.Drawing.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Selection of options to automatically overwrite existing grid channel.
    /// </summary>
    public enum DisplayOverwritePromptDuringValidationEnum
    {
        /// <summary>
        /// Overwrite channel if this column value exists in another instance of this control.
        /// </summary>
        No,
        /// <summary>
        /// Overwrite the channel if is exists on any line - overwriting the channel on the line(s) that has and setting the new line at the position of the existing one.
        /// </summary>
        Yes
    }
}
