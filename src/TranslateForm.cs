using System.Windows.Forms;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A form whose strings are translated.
    /// </summary>
    public class TranslateForm : Form
    {
        /// <summary>
        /// Returns the translation of the text.
        /// </summary>
        protected string _(string stringToBeTranslated)
        {
            return LanguageUtil.Translate(stringToBeTranslated, GetType());
        }

        /// <summary>
        /// Returns the text as is, without lookup, unlike _.
        /// </summary>
        protected static string _n(string stringToBeTranslated)
        {
            return stringToBeTranslated;
        }
    }
}
