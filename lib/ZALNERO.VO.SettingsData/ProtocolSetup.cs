namespace ZALNERO.VO.SettingsData
{
    /// <summary>
    /// The VO protocol's settings that the image tools read.
    /// </summary>
    public class ProtocolSetup
    {
        private bool hideStroke;

        /// <summary>
        /// True leaves the free-stroke annotations out of the images that are rendered.
        /// </summary>
        public bool HideStroke
        {
            get { return hideStroke; }
            set { hideStroke = value; }
        }
    }
}
