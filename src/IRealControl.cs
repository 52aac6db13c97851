namespace Ixritra.GX.Controls
{
    /// <summary>
    /// For connection to any control whose value is a real.
    /// </summary>
    public interface IRealControl : IIniParameterControl
    {
        /// <summary>
        /// Gets the current value.
        /// </summary>
        /// <returns>Current value.</returns>
        double CurrentValue();

        /// <summary>
        /// Loads a new value into the control.
        /// </summary>
        /// <param name="newValue">Value to assign to the control.</param>
        void SetCurrentValue(double newValue);
    }
}
