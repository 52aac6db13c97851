/*
 * Forms a base user control for translating text: _ passes a string and the runtime subclass type
 * to LanguageUtil. _n returns its input unchanged. TranslateControls does its work only on its
 * first call per instance.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ixritra.GX.Controls.Helpers;


namespace Ixritra.GX.Controls.Helpers
{
    [ToolboxItem(false)]
    public class TranslateUserControl : UserControl, ITranslateControlsClass
	{
		private bool wasTranslated;

		protected string _(string stringToBeTranslated)
		{
			// GetType gives the runtime subclass, not TranslateUserControl.
			return LanguageUtil.Translate(stringToBeTranslated, GetType());
		}

		protected static string _n(string stringToBeTranslated)
		{
			return stringToBeTranslated;
		}

		public void TranslateControls()
		{
			if (!this.wasTranslated)
			{
				ControlLanguageUtil.TranslateControl(this, this);
			}
			this.wasTranslated = true;
		}

		protected void TranslateControl(Control control)
		{
			ControlLanguageUtil.TranslateControl(control, this);
		}
	}

}
