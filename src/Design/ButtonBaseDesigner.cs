/*
 * Supplies the Windows Forms designer with snap lines for button controls, adding a baseline at
 * the button's text.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Ixritra.GX.Controls.Design
{
    /// <summary>
    /// Designer of the buttons: adds their text baseline to the snap lines.
    /// </summary>
    public class ButtonBaseDesigner : ControlDesigner
    {
        /// <inheritdoc/>
        public override IList SnapLines
        {
            get
            {
                // The base snap lines are copied into a new list, so the added baseline goes only
                // into the returned list; non-buttons get the base lines alone.
                ArrayList snapLines = new ArrayList(base.SnapLines);
                ButtonBase button = Control as ButtonBase;
                if (button != null)
                {
                    // The baseline follows the button's TextAlign.
                    int iBaseline = DesignerUtils.GetTextBaseline(button, button.TextAlign);
                    snapLines.Add(new SnapLine(SnapLineType.Baseline, iBaseline, SnapLinePriority.Medium));
                }
                return snapLines;
            }
        }
    }
}
