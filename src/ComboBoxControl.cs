using System.ComponentModel;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A drop-down list of names, each carrying a value.
    /// </summary>
    [ToolboxItem(true)]
    [Translation("core", "GX/Controls")]
    [Designer(typeof(Design.DesignContainerControlDesigner))]
    public class ComboBoxControl : BaseControl, IDesignContainerControl
    {
        private ComboBox m_cbList;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ComboBoxControl()
        {
            m_cbList = new ComboBox();
            m_cbList.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbList.Dock = DockStyle.Fill;
            m_cbList.Name = "m_cbList";
            Controls.Add(m_cbList);
        }

        /// <summary>
        /// Fills the list from a host list: the names are shown and each keeps its value. The
        /// first name is selected.
        /// </summary>
        /// <param name="lst">The list.</param>
        /// <param name="iValueColumn">The list column holding the values.</param>
        public void Init(CLST lst, int iValueColumn)
        {
            m_cbList.Items.Clear();
            for (int i = 0; i < lst.iSize(); i++)
            {
                string strName = string.Empty;
                string strValue = string.Empty;
                lst.GetItem(0, i, ref strName);
                lst.GetItem(iValueColumn, i, ref strValue);
                m_cbList.Items.Add(new Item(strName, strValue));
            }
            if (m_cbList.Items.Count > 0)
                m_cbList.SelectedIndex = 0;
        }

        /// <summary>
        /// The selected name, "" with none.
        /// </summary>
        public string strGetName()
        {
            return m_cbList.SelectedItem == null ? string.Empty : ((Item)m_cbList.SelectedItem).Value;
        }

        /// <summary>
        /// The list is the control the designer snaps to.
        /// </summary>
        public Control SnapControl
        {
            get { return m_cbList; }
        }
    }
}
