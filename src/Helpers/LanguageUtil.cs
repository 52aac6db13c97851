using System;
using System.Windows.Forms;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// A class whose controls' texts are translated.
    /// </summary>
    public interface ITranslateControlsClass
    {
        /// <summary>
        /// Translates the texts of the class's controls.
        /// </summary>
        void TranslateControls();
    }

    /// <summary>
    /// String translation. No translation catalogue ships with the library, so every text comes back as given.
    /// </summary>
    public static class LanguageUtil
    {
        /// <summary>
        /// Returns the translation of a text for the catalogue of a type.
        /// </summary>
        public static string Translate(string stringToBeTranslated, Type type)
        {
            return stringToBeTranslated;
        }
    }

    /// <summary>
    /// Control text translation.
    /// </summary>
    public static class ControlLanguageUtil
    {
        /// <summary>
        /// Translates the text of a control and of its children.
        /// </summary>
        public static void TranslateControl(Control control, ITranslateControlsClass translator)
        {
            control.Text = LanguageUtil.Translate(control.Text, translator.GetType());
            foreach (Control child in control.Controls)
                TranslateControl(child, translator);
        }
    }
}
