/*
 * Adds a text-baseline snap line to the designer's default snap lines for composite controls,
 * placed at the text baseline of the inner control they expose, so aligning the outer control by
 * text lines up its inner control's text.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Ixritra.GX.Controls.Design
{
    /// <summary>
    /// Designer of the composite controls: adds the text baseline of their snap control to the snap lines.
    /// </summary>
    public class DesignContainerControlDesigner : ControlDesigner
    {
        /// <inheritdoc/>
        public override IList SnapLines
        {
            get
            {
                ArrayList snapLines = new ArrayList(base.SnapLines);
                IDesignContainerControl container = Control as IDesignContainerControl;
                if (container != null && container.SnapControl != null)
                {
                    Control snap = container.SnapControl;
                    // Adding snap.Top moves the baseline from the inner control's coordinates into
                    // the outer control's; a baseline of 13 in an inner control at Top 4 gives 17.
                    int iBaseline = DesignerUtils.GetTextBaseline(snap, ContentAlignment.TopLeft) + snap.Top;
                    snapLines.Add(new SnapLine(SnapLineType.Baseline, iBaseline, SnapLinePriority.Medium));
                }
                return snapLines;
            }
        }
    }
}
