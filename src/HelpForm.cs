namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A translated form that a tool dialog derives from.
    /// </summary>
    public class HelpForm : TranslateForm
    {
    }
}
