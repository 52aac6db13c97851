using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.DotNetServer
{
    /// <summary>
    /// Loads the parameters of one group into the controls of a form.
    /// </summary>
    [ToolboxItem(false)]
    public class INI : Component
    {
        private readonly BaseForm m_Form;
        private readonly string m_strGroup;

        /// <summary>
        /// Makes the INI of a parameter group and registers it with the form, which refreshes it
        /// in InitializeForm.
        /// </summary>
        /// <param name="form">The form whose controls take the parameters.</param>
        /// <param name="strGroup">The parameter group.</param>
        public INI(BaseForm form, string strGroup)
        {
            m_Form = form;
            m_strGroup = strGroup;
            form.RegisterINIComponent(this);
        }

        /// <summary>
        /// Sets every parameter control on the form from the form's ParamStorage. A parameter
        /// that is not set leaves its control alone.
        /// </summary>
        public void RefreshControls()
        {
            if (m_Form.ParamStorage != null)
                RefreshControls(m_Form);
        }

        private void RefreshControls(Control container)
        {
            foreach (Control control in container.Controls)
            {
                IIniParameterControl parameter = control as IIniParameterControl;
                string strValue = parameter == null ? null : m_Form.ParamStorage.strGetParameter(m_strGroup, parameter.Name);
                if (strValue != null)
                {
                    if (control is IIntControl)
                        ((IIntControl)control).SetCurrentValue(int.Parse(strValue, CultureInfo.InvariantCulture));
                    else if (control is IRealControl)
                        ((IRealControl)control).SetCurrentValue(double.Parse(strValue, CultureInfo.InvariantCulture));
                    else if (control is IStringControl)
                        ((IStringControl)control).SetCurrentValue(strValue);
                    else if (control is IColorControl)
                        ((IColorControl)control).SetCurrentValue(GeoColourConverter.Geo2Colour(CMVIEW.iColor(strValue)));
                }
                RefreshControls(control);
            }
        }
    }
}
