using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of one display control of a view; stored with the view in the protocol settings
    /// (see TestView) and handed to the control when the view is built again.
    /// </summary>
    [XmlInclude(typeof(TympControlSettings))]
    [XmlInclude(typeof(ReflexControlSettings))]
    [XmlInclude(typeof(DecayControlSettings))]
    [XmlInclude(typeof(ETF1ControlSettings))]
    [XmlInclude(typeof(ETF2ControlSettings))]
    [XmlInclude(typeof(ETF3ControlSettings))]
    [XmlInclude(typeof(SweptProbeControlSettings))]
    [XmlInclude(typeof(CommentControlSettings))]
    [XmlInclude(typeof(EntertainmentControlSettings))]
    [XmlInclude(typeof(WideBandTympanometryControlSettings))]
    [XmlInclude(typeof(WideBandTymp3DControlSettings))]
    [XmlInclude(typeof(WBTTripleTympControlSettings))]
    public class ControlSettings
    {
        /// <summary>
        /// Indexes of the protocol's tests the control shows.
        /// </summary>
        public List<int> AssociatedTests = new List<int>();
    }
}
