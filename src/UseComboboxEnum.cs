namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Whether a control uses a combobox rather than a text box.
    /// </summary>
    public enum UseComboboxEnum
    {
        /// <summary>
        /// Use the combobox.
        /// </summary>
        Yes,
        /// <summary>
        /// Use the text box.
        /// </summary>
        No
    }
}
