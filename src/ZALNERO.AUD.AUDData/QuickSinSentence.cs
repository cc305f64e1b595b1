using System;
using System.Globalization;
using System.IO;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// Stores a sentence in combination with a score for a QuickSin trial.
    /// </summary>
    public class QuickSinSentence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSinSentence"/> class.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <param name="repeated">The score for the trial.</param>
        /// <param name="aided">Whether the score belongs to the aided trial.</param>
        public QuickSinSentence(string sentence, int repeated, bool aided)
        {
            // Only one of the two scores is set; the other stays -1, meaning not scored. Add on a
            // track can then merge this sentence without overwriting the other score.
            this.sentence = sentence;
            if (aided == true)
                scoreAided = repeated;
            else
                score = repeated;
        }

        protected string sentence = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickSinSentence"/> class.
        /// </summary>
        /// <param name="elem">The <see cref="XmlElement"/>.</param>
        public QuickSinSentence(XmlElement elem)
        {
            LoadData(elem);
        }

        /// <summary>
        /// -1 means no score for that trial. Any value above -1 counts as scored.
        /// </summary>
        protected int score = -1;
        protected int scoreAided = -1;
        /// <summary>
        /// Gets or sets the score for unaided trial.
        /// </summary>
        /// <value>
        /// The score.
        /// </value>
        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        /// <summary>
        /// Gets or sets the score for the aided trial.
        /// </summary>
        /// <value>
        /// The score.
        /// </value>
        public int ScoreAided
        {
            get { return scoreAided; }
            set { scoreAided = value; }
        }

        /// <summary>
        /// Returns the sentence without extension.
        /// </summary>
        /// <value>
        /// The sentence name.
        /// </value>
        public string Sentence
        {
            // Path.GetFileNameWithoutExtension also strips any directory part.
            get { return Path.GetFileNameWithoutExtension(SentenceAsWavefile); }
        }

        /// <summary>
        /// Returns the sentence including extension.
        /// </summary>
        public string SentenceAsWavefile
        {
            get
            {
                return sentence;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return Sentence;
        }

        /// <summary>
        /// Writes the name without its extension, so after reloading SentenceAsWavefile returns
        /// that shortened name; QuickSinTrack therefore matches sentences by Sentence.
        /// </summary>
        internal void SaveData(XmlElement quicksinTrackElement, XmlElement calculatedElement)
        {
            CultureInfo uSculture = new CultureInfo("en-us");

            XmlElement sentenceElement = XmlHelper.AddElement(quicksinTrackElement, "Sentence");
            XmlHelper.AddElement(sentenceElement, "Sentence", Sentence);
            XmlHelper.AddElement(sentenceElement, "CorrectRepeated", Score.ToString(uSculture));
            XmlHelper.AddElement(sentenceElement, "CorrectRepeatedAided", ScoreAided.ToString(uSculture));
        }

        /// <summary>
        /// Scores are parsed with Convert.ToInt16, and non-numeric text throws FormatException. A
        /// missing CorrectRepeatedAided leaves the aided score at -1, so files without it still
        /// load.
        /// </summary>
        internal void LoadData(XmlElement quicksinTrackElement)
        {
            sentence = XmlHelper.SelectSingleNode(quicksinTrackElement, "Sentence").InnerText;
            score = Convert.ToInt16(XmlHelper.SelectSingleNode(quicksinTrackElement, "CorrectRepeated").InnerText);
            if (XmlHelper.SelectSingleNode(quicksinTrackElement, "CorrectRepeatedAided") != null)
                scoreAided = Convert.ToInt16(XmlHelper.SelectSingleNode(quicksinTrackElement, "CorrectRepeatedAided").InnerText);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(QuickSinSentence)) return false;
            return Equals((QuickSinSentence)obj);
        }

        /// <summary>
        /// Equality and the hash code ignore the aided score.
        /// </summary>
        public bool Equals(QuickSinSentence other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.sentence, sentence) && other.score == score;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((sentence != null ? sentence.GetHashCode() : 0) * 397) ^ score;
            }
        }
    }
}
