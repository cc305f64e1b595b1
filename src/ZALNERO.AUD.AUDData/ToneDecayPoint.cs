/*
 * Stores one tone decay result: a frequency with a left-ear and a right-ear value.
 */
namespace ZALNERO.AUD.AUDData
{
    public class ToneDecayPoint
    {
        /// <summary>
        /// int.MinValue is the value of any field that has not been assigned yet.
        /// </summary>
        private int frequency = int.MinValue;
        private int left = int.MinValue;
        private int right = int.MinValue;

        public int Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        public int Right
        {
            get { return this.right; }
            set { this.right = value; }
        }

        public int Frequency
        {
            get { return this.frequency; }
            set { this.frequency = value; }
        }
    }
}
