namespace Ixritra.GX.Controls
{
    /// <summary>
    /// The control adapter properties.
    /// </summary>
    public interface IAdapterProperties
    {
        /// <summary>
        /// Exposes the ParamStorage parameter sync interface.
        /// </summary>
        IParamStorage ParamStorage { get; }
        /// <summary>
        /// Exposes the APIAdapter GUI services interface.
        /// </summary>
        IAPIAdapter APIAdapter { get; }
    }
}
