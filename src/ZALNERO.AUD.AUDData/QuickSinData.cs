/*
 * Collects the QuickSIN tracks measured for one ear and derives the ear's unaided and aided SNR as
 * the mean over scored tracks whose names do not contain "Practice". Tracks are created through
 * Get, which subscribes to each track's SnrChanged, so any track change re-raises SnrChanged here
 * with both averages recomputed. SaveData writes the ear and total SNR into the calculated element
 * and passes each track to QuickSinTrack.SaveData; LoadData rebuilds tracks from measured Track
 * elements. int.MinValue serves as the "no result" value throughout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    public class QuickSinData : TestData, ICloneable
    {
        private readonly List<QuickSinTrack> tracks = new List<QuickSinTrack>();
        private EarSide earSide;

        public QuickSinData(EarSide side, bool readOnly) : base(readOnly)
        {
            earSide = side;
        }

        public EarSide EarSide
        {
            get => earSide;
            set => earSide = value;
        }

        public IList<QuickSinTrack> Tracks => tracks;

        /// <summary>
        /// True when at least one non-practice track has a complete unaided or aided score, because
        /// both averages fall back to int.MinValue otherwise.
        /// </summary>
        public bool HasData => SNR != int.MinValue || SNRAided != int.MinValue;


        public bool HasAnyAidedData
        {
            get { return tracks.Any(m => m.SNRAIDED != int.MinValue); }
        }

        public double SNR
        {
            get
            {
                if (tracks.Count <= 0)
                {
                    return int.MinValue;
                }

                int count = 0;
                double total = 0;
                // Practice tracks and tracks without a complete unaided score are excluded.
                // Example: non-practice SNRs of 3.5 and 5.5 plus a practice track at 10 give (3.5
                // + 5.5) / 2 = 4.5.
                IEnumerable<QuickSinTrack> tracksWithSnr = tracks.Where(t => !t.Name.Contains("Practice")).Where(t => t.SNR != int.MinValue);
                foreach (QuickSinTrack qt in tracksWithSnr)
                {
                    total += qt.SNR;
                    count++;
                }

                // Tracks exist but none qualifies, for instance when there are only practice
                // tracks, so the sentinel is returned instead of dividing by zero.
                if (count == 0)
                {
                    return int.MinValue;
                }
                return total / count;
            }
        }

        public int CountNormalTracks
        {
            get
            {
                // Counts the non-practice tracks with a complete unaided score, which is the same
                // set that SNR averages.
                return (tracks.Where(t => !t.Name.Contains("Practice")).Where(t => t.HasNonAidedData)).Count();
            }
        }


        public int CountAidedTracks
        {
            get
            {
                return (tracks.Where(t => !t.Name.Contains("Practice")).Where(t => t.HasAidedData)).Count();
            }
        }

        public double SNRAided
        {
            get
            {
                if (tracks.Count <= 0)
                {
                    return int.MinValue;
                }

                int count = 0;
                double total = 0;
                // Uses the same selection and averaging as SNR, applied to each track's aided
                // score.
                IEnumerable<QuickSinTrack> tracksWithAidedSnr = tracks.Where(t => !t.Name.Contains("Practice")).Where(t => t.SNRAIDED != int.MinValue);
                foreach (QuickSinTrack qt in tracksWithAidedSnr)
                {
                    total += qt.SNRAIDED;
                    count++;
                }

                if (count == 0)
                {
                    return int.MinValue;
                }
                return total / count;
            }
        }

        public QuickSinTrack Get(string trackName)
        {
            // A name that is already present returns the existing track, so repeated calls with
            // one name never duplicate it; only a miss creates, subscribes and announces a new
            // track.
            QuickSinTrack track = tracks.FirstOrDefault(n => n.Name == trackName);
            if (track == null)
            {
                track = new QuickSinTrack(trackName);
                track.SnrChanged += DataTrackSnrChanged;
                tracks.Add(track);
                if (QuickSinTrackAdded != null) QuickSinTrackAdded(track);
            }
            return track;
        }

        private void DataTrackSnrChanged(double snr, double snrAided)
        {
            // The track's own values are ignored; both ear averages are recomputed over all tracks
            // and forwarded.
            if (SnrChanged != null) SnrChanged(SNR, SNRAided);
        }

        public bool Has(string trackName)
        {
            return tracks.Any(n => n.Name == trackName);
        }

        public void Add(string trackName, QuickSinSentence qsSentence)
        {
            QuickSinTrack track = Get(trackName);
            track.Add(qsSentence);
        }

        /// <summary>
        /// Removes invalid tracks.
        /// </summary>
        public void Validate()
        {
            // A track counts as invalid when its unaided SNR is missing, so a track holding only
            // aided scores is removed as well.
            tracks.RemoveAll(n => n.SNR == int.MinValue);
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the same tracks list and event subscribers, so track
            // changes show in both.
            return MemberwiseClone() as QuickSinData;
        }



        internal void SaveData(XmlElement measuredElement, XmlElement calculatedElement)
        {
            CultureInfo uSculture = new CultureInfo("en-us");

            XmlElement quickSinElement = XmlHelper.AddElement(calculatedElement, "QuickSin");
            XmlHelper.AddElement(quickSinElement, "Earside", EarSide.ToString());
            // Written with en-us formatting so the decimal separator is a period; a missing
            // average is written as -2147483648.
            XmlHelper.AddElement(quickSinElement, "TotalSNR", SNR.ToString(uSculture));

            XmlElement quickSinElement_measured = XmlHelper.AddElement(measuredElement, "QuickSin");
            XmlHelper.AddElement(quickSinElement_measured, "Earside", EarSide.ToString());

            IEnumerable<QuickSinTrack> tracksWithScores = Tracks.Where(qt => qt.Total != int.MinValue);
            foreach (QuickSinTrack track in tracksWithScores)
            {
                track.SaveData(quickSinElement_measured, quickSinElement);
            }
        }

        /// <summary>
        /// Reads the Track elements under measuredElement whose parent's Earside matches this ear.
        /// Tracks are appended to any already present. They are subscribed to SnrChanged but
        /// raise no QuickSinTrackAdded. A missing Name element ends loading silently and keeps the
        /// tracks read so far.
        /// </summary>
        internal void LoadData(XmlElement measuredElement)
        {
            try
            {
                // The ear name is inserted exactly as SaveData writes it with EarSide.ToString(),
                // so only tracks whose shared parent was saved for this ear are selected.
                string xqs_trackEarside = $"Track[../Earside='{EarSide}']";
                XmlNodeList tracks = XmlHelper.SelectNodes(measuredElement, xqs_trackEarside);

                foreach (XmlNode trackNode in tracks)
                {
                    string trackName = XmlHelper.SelectSingleNode((XmlElement)trackNode, "Name").InnerText;
                    QuickSinTrack track = new QuickSinTrack(trackName);
                    track.LoadData((XmlElement)trackNode);
                    // Subscribed after track.LoadData has computed the track's scores, so loading
                    // raises no SnrChanged on this object.
                    track.SnrChanged += DataTrackSnrChanged;
                    this.tracks.Add(track);
                }
            }
            catch (XmlException)
            {
            }
            catch (NullReferenceException)
            {
            }
        }

        public override TestType TestType => TestType.QuickSIN;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(QuickSinData)) return false;
            return Equals((QuickSinData)obj);
        }

        public bool Equals(QuickSinData other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // List<T> does not override Equals, so tracks are compared by reference: two instances
            // are equal only when they share one list, as an original and its Clone do.
            return Equals(other.earSide, earSide) && Equals(other.tracks, tracks);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same two members, with tracks by reference, consistent with Equals.
                return (earSide.GetHashCode() * 397) ^ (tracks != null ? tracks.GetHashCode() : 0);
            }
        }

        public event QuickSinTrackAddedDeledgate QuickSinTrackAdded;

        internal void ResetEvent()
        {
            // Clears only QuickSinTrackAdded; SnrChanged subscribers stay attached.
            QuickSinTrackAdded = null;
        }

        public event SnrChangedDelegate SnrChanged;
    }
}
