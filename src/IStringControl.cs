namespace Ixritra.GX.Controls
{
    /// <summary>
    /// For connection to any control whose value is a string.
    /// </summary>
    public interface IStringControl : IIniParameterControl
    {
        /// <summary>
        /// Gets the current value.
        /// </summary>
        /// <returns>Current value.</returns>
        string CurrentValue();

        /// <summary>
        /// Loads a new value into the control.
        /// </summary>
        /// <param name="newValue">Value to assign to the control.</param>
        void SetCurrentValue(string newValue);
    }
}
