namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// One named hearing-loss band of the classification overlay, from Min to Max dB HL, filled
    /// with Color (an ARGB value).
    /// </summary>
    public class ClassificationSetupItem
    {
        public string Name;
        public int Max;
        public int Min;
        public int Color;

        public ClassificationSetupItem(string name, int max, int min, int color)
        {
            Name = name;
            Max = max;
            Min = min;
            Color = color;
        }

        /// <summary>
        /// A separate item with the same values, so editing one leaves the other alone.
        /// </summary>
        internal ClassificationSetupItem Clone()
        {
            return new ClassificationSetupItem(Name, Max, Min, Color);
        }
    }
}
