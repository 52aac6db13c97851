using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A button that collapses its panel to no height and expands it back.
    /// </summary>
    [ToolboxItem(true)]
    [Translation("core", "GX/Controls")]
    public class CollapsePanelButtonControl : ButtonControl
    {
        private Panel m_CollapsePanel;
        private int m_iPanelHeight;

        /// <summary>
        /// The panel this button collapses and expands.
        /// </summary>
        [Category("GX_Parameters")]
        [DefaultValue(null)]
        [Description("The panel this button collapses and expands.")]
        public Panel CollapsePanel
        {
            get { return m_CollapsePanel; }
            set { m_CollapsePanel = value; }
        }

        /// <summary>
        /// The height of the panel when expanded.
        /// </summary>
        public int iUncollapsedPanelHeight()
        {
            return m_CollapsePanel.Height == 0 ? m_iPanelHeight : m_CollapsePanel.Height;
        }

        /// <summary>
        /// Hides the panel.
        /// </summary>
        public void HideControls()
        {
            if (m_CollapsePanel != null)
                m_CollapsePanel.Visible = false;
        }

        /// <summary>
        /// Shows the panel.
        /// </summary>
        public void ShowControls()
        {
            if (m_CollapsePanel != null)
                m_CollapsePanel.Visible = true;
        }

        /// <summary>
        /// Collapses an expanded panel, or expands a collapsed one.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (m_CollapsePanel != null)
            {
                if (m_CollapsePanel.Height == 0)
                {
                    m_CollapsePanel.Height = m_iPanelHeight;
                }
                else
                {
                    m_iPanelHeight = m_CollapsePanel.Height;
                    m_CollapsePanel.Height = 0;
                }
            }
            base.OnClick(e);
        }
    }
}
