using System;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Marks a class whose strings belong to a translation catalogue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TranslationAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strCatalogue">Translation catalogue.</param>
        /// <param name="strPath">Path of the strings within the catalogue.</param>
        public TranslationAttribute(string strCatalogue, string strPath)
        {
        }
    }
}
