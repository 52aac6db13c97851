using System.Drawing;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// For connection to any control whose only function is to
    /// Edit/Display Color.
    /// </summary>
    public interface IColorControl : IIniParameterControl
    {
        /// <summary>
        /// Gets the current value.
        /// </summary>
        /// <returns>
        /// Current color value.
        /// </returns>
        Color CurrentValue();

        /// <summary>
        /// Loads a new value into the control
        /// </summary>
        /// <param name="newColor">
        /// Value to assign to the color control.
        /// </param>
        void SetCurrentValue(Color newColor);
    }
}
