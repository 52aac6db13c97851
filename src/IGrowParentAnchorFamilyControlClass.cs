namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Behaviours of a control when a sibling of its anchor family grows with a translated string.
    /// </summary>
    public enum GrowParentAnchorFamilyBehaviour
    {
        /// <summary>
        /// No behaviour is defined.
        /// </summary>
        Undefined
    }

    /// <summary>
    /// A control that takes part in anchor family growth.
    /// </summary>
    public interface IGrowParentAnchorFamilyControlClass
    {
        /// <summary>
        /// Gets or sets the behaviour(s) of the control when any of its anchor family siblings grows.
        /// </summary>
        GrowParentAnchorFamilyBehaviour GrowthAnchorFamilyBehaviour { get; set; }
    }
}
