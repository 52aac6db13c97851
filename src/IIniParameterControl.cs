namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A control whose value is a named parameter that an INI loads.
    /// </summary>
    public interface IIniParameterControl
    {
        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        string Name { get; set; }
    }
}
