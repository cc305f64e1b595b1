/*
 * Represents one QuickSIN track as a list of scored sentences and derives its totals and SNRs from
 * them. Add merges scores into an existing sentence or appends a new one. UpdateScore then
 * recomputes both totals and both SNRs and raises TotalChanged and SnrChanged, which QuickSinData
 * listens to. SaveData writes the sentences to the measured element and the total and SNR to the
 * calculated one; LoadData reads the sentences back and recomputes the same values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    public class QuickSinTrack
    {
        private readonly List<QuickSinSentence> sentences = new List<QuickSinSentence>();
        private readonly string name;
        /// <summary>
        /// int.MinValue marks an SNR that is unavailable because fewer or more than six sentences
        /// are scored.
        /// </summary>
        private double snr = int.MinValue;
        private double snrAided = int.MinValue;
        private int total = 0;
        private int totalAided = 0;

        public QuickSinTrack(string trackName)
        {
            name = trackName;
        }

        public IEnumerable<QuickSinSentence> Sentences => sentences;

        public String Name => name;

        public bool HasData => SNR != int.MinValue || SNRAIDED != int.MinValue;

        public bool HasAidedData => SNRAIDED != int.MinValue ;

        public bool HasNonAidedData => SNR != int.MinValue ;

        public double SNR => snr;

        public double SNRAIDED => snrAided;

        public int Total => total;

        public int TotalAided => totalAided;

        /// <summary>
        /// Sentences are matched by Sentence, the name without extension that is also stored, so a
        /// reloaded sentence still matches its wave file name. For a known sentence, only scores
        /// above -1 replace the stored ones, so unaided and aided results can arrive in separate
        /// calls.
        /// </summary>
        public void Add(QuickSinSentence qsSentence)
        {
            QuickSinSentence oldQS = sentences.Find(n => n.Sentence == qsSentence.Sentence);
            if (oldQS == null)
            {
                // Sentence not known, add sentence
                sentences.Add(qsSentence);
                if (SentenceAdded!=null) SentenceAdded(qsSentence);
            }
            else
            {
                // Sentence already known, update score
                if (qsSentence.Score > -1)
                    oldQS.Score = qsSentence.Score;
                if (qsSentence.ScoreAided > -1)
                    oldQS.ScoreAided = qsSentence.ScoreAided;

                if (SentenceUpdated != null) SentenceUpdated(oldQS);
            }

            UpdateScore();
        }

        private void UpdateScore()
        {
            // A score of -1 means not scored and is left out of the sums.
            total = sentences.Where(q => q.Score > -1).Sum(n => n.Score);
            totalAided = sentences.Where(q => q.ScoreAided > -1).Sum(n => n.ScoreAided);
            // TotalChanged fires before the SNRs are recomputed, so a handler that reads SNR here
            // still sees the previous value.
            if (TotalChanged != null)
                TotalChanged(total, totalAided);
            // An SNR exists only when exactly six sentences are scored: six scores summing to 20
            // give 25.5 - 20 = 5.5, while five or seven scored sentences give int.MinValue.
            this.snr = (sentences.Where(q => q.Score > -1).Count()) == 6 ?  25.5 - total : int.MinValue;
            this.snrAided = (sentences.Where(q => q.ScoreAided > -1).Count()) == 6 ? 25.5 - totalAided : int.MinValue;
            if (SnrChanged != null)
                SnrChanged(this.snr, this.snrAided);
        }

        internal void SaveData(XmlElement toneElement, XmlElement calculatedElement)
        {
            CultureInfo uSculture = new CultureInfo("en-us");
            XmlElement trackElement = XmlHelper.AddElement(toneElement, "Track");
            XmlHelper.AddElement(trackElement, "Name", Name.ToString(uSculture));
            foreach (QuickSinSentence qsSentence in Sentences)
            {
                qsSentence.SaveData(trackElement, calculatedElement);
            }

            XmlElement calculatedTrackElement = XmlHelper.AddElement(calculatedElement, "Track");
            XmlHelper.AddElement(calculatedTrackElement, "Name", Name);
            // Only the unaided total and SNR are written here; aided results are stored only as
            // per-sentence scores.
            XmlHelper.AddElement(calculatedTrackElement, "TrackResult", Total.ToString("", uSculture));
            XmlHelper.AddElement(calculatedTrackElement, "TrackSNR", SNR.ToString(uSculture));
        }

        internal void LoadData(XmlElement xmlElement)
        {
            CultureInfo uSculture = new CultureInfo("en-us");
            try
            {
                XmlNodeList sentencesList = XmlHelper.SelectNodes(xmlElement, "Sentence");
                foreach (XmlNode sentenceNode in sentencesList)
                {
                    QuickSinSentence qsSentence = new QuickSinSentence((XmlElement)sentenceNode);
                    // && binds tighter than ||, so a sentence is kept when it has a name and an
                    // unaided score, or when it has any aided score even without a name. Loaded
                    // sentences are appended directly, which skips Add's merging and
                    // SentenceAdded.
                    if (qsSentence.Sentence != "" && qsSentence.Score > -1 || qsSentence.ScoreAided > -1)
                    {
                        sentences.Add(qsSentence);
                    }
                }
            }
            catch (XmlException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (FormatException)
            {
            }

            // Runs even after a caught exception, so the totals and SNRs reflect the sentences
            // read before the failure.
            UpdateScore();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(QuickSinTrack)) return false;
            return Equals((QuickSinTrack)obj);
        }

        public bool Equals(QuickSinTrack other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // sentences is readonly and created per instance, and List<T> compares by reference,
            // so two distinct tracks are never equal even when they have the same name and scores.
            return Equals(other.name, name) && Equals(other.sentences, sentences);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((name != null ? name.GetHashCode() : 0) * 397) ^ (sentences != null ? sentences.GetHashCode() : 0);
            }
        }

        public event SnrChangedDelegate SnrChanged;
        public event TotalChangedDelegate TotalChanged;
        public event SentenceAddedDelegate SentenceAdded;
        public event SentenceUpdatedDelgate SentenceUpdated;
    }
}
