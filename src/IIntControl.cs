namespace Ixritra.GX.Controls
{
    /// <summary>
    /// For connection to any control whose value is a integer.
    /// </summary>
    public interface IIntControl : IIniParameterControl
    {
        /// <summary>
        /// Gets the current value.
        /// </summary>
        /// <returns>Current value.</returns>
        int CurrentValue();

        /// <summary>
        /// Loads a new value into the control.
        /// </summary>
        /// <param name="newValue">Value to assign to the control.</param>
        void SetCurrentValue(int newValue);
    }
}
