using System;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A control that may be required not to be left blank.
    /// </summary>
    public interface IRequiredControl
    {
        /// <summary>
        /// If true, the control may not be left blank.
        /// </summary>
        bool Required { get; set; }

        /// <summary>
        /// Raised when Required changes.
        /// </summary>
        event EventHandler RequiredChanged;
    }
}
