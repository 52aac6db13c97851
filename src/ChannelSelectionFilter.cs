// This file is part of Ixritra.GX.Controls.dll
using System.Drawing.Design;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Channel selection filter for MAP2DList.
    /// </summary>
    public enum ChannelSelectionFilter
    {
        /// <summary>
        /// X channels.
        /// </summary>
        X = 0,
        /// <summary>
        /// Y channels
        /// </summary>
        Y,
        /// <summary>
        /// Z channels
        /// </summary>
        Z,
        /// <summary>
        /// Line data channels
        /// </summary>
        Data
    }
}
