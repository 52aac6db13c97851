namespace Ixritra.GX.Controls
{
    /// <summary>
    /// The parameters a tool dialog starts from.
    /// </summary>
    public interface IParamStorage
    {
        /// <summary>
        /// Reads a parameter.
        /// </summary>
        /// <param name="strGroup">Parameter group.</param>
        /// <param name="strName">Parameter name.</param>
        /// <returns>The parameter's value, or null when it is not set.</returns>
        string strGetParameter(string strGroup, string strName);
    }
}
