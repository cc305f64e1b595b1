namespace ZALNERO.AUD.AUDData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using ZenveNo.AudiogramSuiteAndModuleInterface;
    using ZenveNo.XmlTools;

    /// <summary>
    /// A speech Point, it holds all information about the intensity the test was done at, 
    /// the score it received, the used wordlist, etc.
    /// </summary>
    public class SpeechPoint : IComparable, ICloneable
    {
        #region Attributes

        /// <summary>
        /// the number of words the patient must repeat correctly to have
        /// a 100% speech score
        /// </summary>
        private int wordCount;

        /// <summary>
        /// Contains the percentage value of the speech-in-noise score (relatively to WordCount)
        /// </summary>
        private int score;

        /// <summary>
        /// The name of the wordlist used for this point.
        /// </summary>
        private string wordList;

        /// <summary>
        /// Occurs when a new SpeechWord is added.
        /// </summary>
        private SpeechWordAddedDelegate speechWordAdded = null;

        /// <summary>
        /// Occurs when a SpeechWord was changed.
        /// </summary>
        private SpeechWordScoreChangedDelegate speechWordScoreChanged = null;

        #endregion

        #region Member Variables

        /// <summary>
        /// contains the intensity this speech-point is associated with
        /// </summary>
        protected double intensity = int.MinValue;

        /// <summary>
        /// Contains the intensity of stimulus given to channel 1.
        /// </summary>
        protected double intensityCh1 = int.MinValue;

        /// <summary>
        /// Contains the intensity of stimulus given to channel 2.
        /// </summary>
        protected double intensityCh2 = int.MinValue;

        /// <summary>
        /// contains the masker intensity,
        /// in the case that no threshold is reached this value acts as masker intensity 
        /// for the intensity value
        /// </summary>
        protected double intensityMask = int.MinValue;

        /// <summary>
        /// Contains the status of this point (reached_ok; was not able to reach...)
        /// </summary>
        protected ThresholdStatus status = ThresholdStatus.Undefined;

        /// <summary>
        /// Contains a comment on this speech score.
        /// <remarks>
        /// If no comment is added, then the comment is an empty string.
        /// </remarks>
        /// </summary>
        protected string comment = "";

        /// <summary>
        /// Contains a list of all speechwords.
        /// </summary>
        private List<SpeechWord> speechWords = new List<SpeechWord>();

        /// <summary>
        /// The name of the ISF-list that is used at 4.4 kHz for the results the
        /// wordlist displays (this might just be a small fragment of the complete wordlist).
        /// </summary>
        private string isf440ListName = "";

        #endregion

        #region Construction

        public SpeechPoint()
        {
        }

        /// <summary>
        /// An empty TRTSpeech Data Point.
        /// </summary>
        /// <param name="intensity">Must be initialized with an valid integer</param>
        /// <param name="intensityMask">Must be initialized with an valid integer</param>
        /// <param name="score">Must be initialized with an valid integer</param>
        /// <param name="wordCount">Must be initialized with an valid integer</param>
        /// <param name="status">Must be initialized with an valid ThresholdStatus</param>
        public SpeechPoint(double intensity, double intensityMask, int score, int wordCount, ThresholdStatus status)
        {
            // The channel levels are not set by this constructor and stay int.MinValue, and the
            // comment stays an empty string.
            this.intensity = intensity;
            this.intensityMask = intensityMask;
            this.status = status;
            this.wordCount = wordCount;
            this.score = score;
        }

        /// <summary>
        /// Loads a TRTSpeechDataPoint from an Xml array.
        /// </summary>
        /// <param name="root">XmlElement that represents the speech data</param>
        public SpeechPoint(XmlElement root)
        {
            // read the elements from XML
            this.intensity = System.Convert.ToDouble(XmlHelper.SelectSingleNode(root, "Intensity1").InnerText);
            // IntensityCh1 and IntensityCh2 are optional. When they are absent, the fields keep
            // int.MinValue, which marks the value as not set.
            if (XmlHelper.SelectSingleNode(root, "IntensityCh1") != null)
            {
                this.intensityCh1 = System.Convert.ToDouble(XmlHelper.SelectSingleNode(root, "IntensityCh1").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "IntensityCh2") != null)
            {
                this.intensityCh2 = System.Convert.ToDouble(XmlHelper.SelectSingleNode(root, "IntensityCh2").InnerText);
            }

            this.intensityMask = System.Convert.ToDouble(XmlHelper.SelectSingleNode(root, "Intensity1Masked").InnerText);
            // Enum.Parse throws if the text does not match a ThresholdStatus member name. Status
            // is written with ToString, so saved values round-trip.
            this.status = (ThresholdStatus)System.Enum.Parse(
                typeof(ThresholdStatus), 
                XmlHelper.SelectSingleNode(root, "Status1").InnerText);
            this.comment = XmlHelper.SelectSingleNode(root, "Comment").InnerText;
            this.score = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "Score").InnerText);
            // This step has to run before the SpeechWord loop below, because that loop overwrites
            // both values from the word list.
            this.wordCount = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "WordsRepeatedCorrect").InnerText);

            // (optional) ISF440ListName
            XmlElement listName = XmlHelper.SelectSingleNode(root, "ISF440ListName");
            if (listName != null)
            {
                this.isf440ListName = listName.InnerText;
            }

            // (optional) Wordlist
            XmlElement wordlist = XmlHelper.SelectSingleNode(root, "Wordlist");
            if (wordlist != null)
            {
                this.wordList = wordlist.InnerText;
            }

            // (optional) One or multiple SpeechWords
            XmlNodeList speechWordNodes = XmlHelper.SelectNodes(root, "SpeechWord");
            // Words are added in document order through AddWord. As a result, Score and WordCount
            // end up recomputed from the words, replacing the values just read from Score and
            // WordsRepeatedCorrect, whenever at least one SpeechWord element is present. With no
            // SpeechWord elements, the stored values are kept as they are.
            foreach (XmlElement speechWordNode in speechWordNodes)
            {
                this.AddWord(new SpeechWord(speechWordNode));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new SpeechWord to this speech point. If the word already exist, it will be replaced.
        /// </summary>
        /// <param name="word">Word to add</param>
        public void AddWord(SpeechWord word)
        {
            // Equality compares only Wordlist and Word. A word with the same pair counts as a
            // duplicate even if its score or fragment index differs.
            if (this.SpeechWords.Contains(word)) 
            {
                // if the word already exists then replace it (like this the score can be overwritten)
                this.SpeechWords.First(n => n.Equals(word)).Score = word.Score;
                // Only the score is taken from the incoming word. The stored instance, including
                // its FragmentIndex, is kept, and that stored instance is what gets passed to
                // handlers.
                if (this.speechWordScoreChanged != null) 
                {
                    this.speechWordScoreChanged(
                        this, 
                        this.SpeechWords.First(n => n.Equals(word)));
                }
            }
            else 
            {
                // add the word
                this.SpeechWords.Add(word);
                // Handlers are called synchronously after the list has changed, but before
                // WordCount and Score are recomputed. A handler that reads Score at this point
                // sees the value from before this word.
                if (this.speechWordAdded != null) 
                {
                    this.speechWordAdded(this, word);
                }
            }

            // WordCount always follows the list size after an add, so any word count set earlier,
            // including the one read from XML, is overwritten once a word is added.
            this.wordCount = this.SpeechWords.Count;

            // Each word scores 0 to 3, so the percentage is the sum of word scores over three
            // times the word count. For example, four words scored 3, 2, 3 and 1 give 9 / 12 =
            // 0.75, which is 75. The cast truncates rather than rounds: a sum of 5 over four words
            // gives 41.66, stored as 41. WordCount is at least 1 here because a word was just
            // added, so the divisor is never zero.
            this.score =
                (int)
                (((double)this.SpeechWords.Sum(n => n.Score) / (this.WordCount * 3))*100);
        }

        /// <summary>
        /// Saves the SpeechPoint to an XML node.
        /// </summary>
        /// <param name="parent">The 'SpeechDataPoint' element is appended to this element</param>
        public void SaveToXml(XmlElement parent)
        {
            // The element names written here must match the names read by the XmlElement
            // constructor. Renaming one side breaks loading of saved data.
            XmlElement elem = XmlHelper.AddElement(parent, "SpeechPoint");
            XmlHelper.AddElement(elem, "Score", this.score.ToString());
            XmlHelper.AddElement(elem, "WordsRepeatedCorrect", this.wordCount.ToString());
            // The intensity fields are written even when they still hold int.MinValue, so an unset
            // value is stored as that number rather than omitted.
            XmlHelper.AddElement(elem, "Intensity1", this.intensity.ToString());
            XmlHelper.AddElement(elem, "IntensityCh1", this.intensityCh1.ToString());
            XmlHelper.AddElement(elem, "IntensityCh2", this.intensityCh2.ToString());
            XmlHelper.AddElement(elem, "Intensity1Masked", this.intensityMask.ToString());
            XmlHelper.AddElement(elem, "Status1", this.status.ToString());
            XmlHelper.AddElement(elem, "Comment", this.comment);
            // ISF440ListName and Wordlist are written on every save, even though the loader treats
            // them as optional.
            XmlHelper.AddElement(elem, "ISF440ListName", this.isf440ListName);
            XmlHelper.AddElement(elem, "Wordlist", this.wordList);

            // save all speechwords
            foreach (SpeechWord speechWord in this.SpeechWords)
            {
                // Words are saved in list order. On load they go back through AddWord, which also
                // recomputes Score and WordCount.
                speechWord.SaveToXml(elem);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The name of the ISF-list that is used at 4.4 kHz for the results the
        /// wordlist displays (this might just be a small fragment of the complete wordlist).
        /// In case the wordlist isn't from the FF-P series this property can just be empty ("").
        /// </summary>
        public string ISF440ListName
        {
            get
            {
                return this.isf440ListName;
            }

            set
            {
                this.isf440ListName = value;
            }
        }
        
        /// <summary>
        /// gets or sets the name of the wordlist used for this point.
        /// </summary>
        public string WordList
        {
            get
            {
                // When words exist, the first word's list name takes priority over the stored
                // wordList field. The setter therefore only shows through while the point has no
                // words.
                if (this.speechWords.Any())
                {
                    return this.speechWords.First().Wordlist;
                }
                else
                {
                    return this.wordList;
                }
            }

            set
            {
                this.wordList = value;
            }
        }

        /// <summary>
        /// gets or sets comment.
        /// </summary>
        public string Comment
        {
            get
            {
                return this.comment;
            }

            set
            {
                this.comment = value;
            }
        }

        /// <summary>
        /// gets or sets Intensity.
        /// </summary>
        public double Intensity
        {
            get
            {
                return this.intensity;
            }

            set
            {
                this.intensity = value;
            }
        }

        /// <summary>
        /// Gets or sets the intensity of stimulus given to channel 1.
        /// </summary>
        public double IntensityCh1
        {
            get
            {
                return this.intensityCh1;
            }

            set
            {
                this.intensityCh1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the intensity of stimulus given to channel 2.
        /// </summary>
        public double IntensityCh2
        {
            get
            {
                return this.intensityCh2;
            }

            set
            {
                this.intensityCh2 = value;
            }
        }

        /// <summary>
        /// gets or sets IntensityMasked.
        /// </summary>
        public double IntensityMasked
        {
            get
            {
                return this.intensityMask;
            }

            set
            {
                this.intensityMask = value;
            }
        }

        /// <summary>
        /// gets or sets Score.
        /// </summary>
        public int Score
        {
            get
            {
                return this.score;
            }

            set
            {
                this.score = value;
            }
        }

        /// <summary>
        /// gets or sets WordCount.
        /// </summary>
        public int WordCount
        {
            get
            {
                return this.wordCount;
            }

            set
            {
                this.wordCount = value;
            }
        }

        /// <summary>
        /// gets or sets the status.
        /// </summary>
        public ThresholdStatus Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
            }
        }

        /// <summary>
        /// Returns whether this speech point has a masked threshold.
        /// </summary>
        public bool HasMaskedThreshold
        {
            get
            {
                // int.MinValue is the "not set" marker for intensities, so a masked threshold
                // needs both the level and the mask level to have been assigned.
                return this.Intensity != int.MinValue && this.intensityMask != int.MinValue;
            }
        }

        /// <summary>
        /// Returns a list of all speechwords.
        /// </summary>
        public IList<SpeechWord> SpeechWords
        {
            get
            {
                return this.speechWords;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Compare we use the intensity to compare
        /// </summary>
        /// <param name="obj">first Object to compare</param> 
        /// <returns>compares the 2 objects using the intensity value which is a integer</returns>
        int IComparable.CompareTo(object obj)
        {
            // Only the overall intensity is compared; channel and mask levels are ignored. An
            // argument that is not a SpeechPoint throws InvalidCastException, and a null argument
            // throws NullReferenceException.
            if (this.intensity > ((SpeechPoint)obj).Intensity)
            {
                return 1;
            }
            else if (this.intensity < ((SpeechPoint)obj).Intensity)
            {
                return -1;
            }

            return 0;
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Shallow copies this point
        /// </summary>
        /// <returns>Returns a shallow copy of this point.</returns>
        public object Clone()
        {
            // MemberwiseClone copies every field by value or reference, including the delegate
            // fields, so handlers subscribed to this point are also attached to the copy.
            SpeechPoint p = this.MemberwiseClone() as SpeechPoint;
            p.speechWords = new List<SpeechWord>();
            foreach (SpeechWord word in this.SpeechWords)
            {
                p.speechWords.Add((SpeechWord)word.Clone());
            }

            return p;
        }
        #endregion

        #region events

        /// <summary>
        /// Occurs when a new SpeechWord is added.
        /// </summary>
        public event SpeechWordAddedDelegate SpeechWordAdded
        {
            add
            {
                // This is a lock-free subscribe. The combined delegate is published only if the
                // field still holds the value it was built from. Otherwise the loop retries with
                // the newer value, so concurrent subscribers are not lost.
                SpeechWordAddedDelegate localevent = this.speechWordAdded;
                SpeechWordAddedDelegate compareEvent;

                do
                {
                    compareEvent = localevent;
                    SpeechWordAddedDelegate combinedEvent = (SpeechWordAddedDelegate)System.Delegate.Combine(
                        compareEvent,
                        value);

                    localevent = System.Threading.Interlocked.CompareExchange(
                        ref this.speechWordAdded,
                        combinedEvent,
                        compareEvent);
                }
                while (localevent != compareEvent);
            }

            remove
            {
                // Unsubscribing uses the same compare-and-swap retry as add. Removing a handler
                // that was never added leaves the delegate unchanged.
                SpeechWordAddedDelegate localevent = this.speechWordAdded;
                SpeechWordAddedDelegate compareEvent;

                do
                {
                    compareEvent = localevent;
                    SpeechWordAddedDelegate combinedEvent = (SpeechWordAddedDelegate)System.Delegate.Remove(
                        compareEvent,
                        value);

                    localevent = System.Threading.Interlocked.CompareExchange(
                        ref this.speechWordAdded,
                        combinedEvent,
                        compareEvent);
                }
                while (localevent != compareEvent);
            }
        }

        /// <summary>
        /// Occurs when a SpeechWord was changed.
        /// </summary>
        public event SpeechWordScoreChangedDelegate SpeechWordScoreChanged
        {
            add
            {
                // Same lock-free compare-and-swap pattern as SpeechWordAdded, so adding from
                // several threads does not drop handlers.
                SpeechWordScoreChangedDelegate localevent = this.speechWordScoreChanged;
                SpeechWordScoreChangedDelegate compareEvent;

                do
                {
                    compareEvent = localevent;
                    SpeechWordScoreChangedDelegate combinedEvent = (SpeechWordScoreChangedDelegate)
                        System.Delegate.Combine(compareEvent, value);

                    localevent = System.Threading.Interlocked.CompareExchange(
                        ref this.speechWordScoreChanged, 
                        combinedEvent, 
                        compareEvent);
                }
                while (localevent != compareEvent);
            }

            remove
            {
                // Unsubscribing retries until the field is swapped from the exact value the new
                // delegate was computed from.
                SpeechWordScoreChangedDelegate localevent = this.speechWordScoreChanged;
                SpeechWordScoreChangedDelegate compareEvent;

                do
                {
                    compareEvent = localevent;
                    SpeechWordScoreChangedDelegate combinedEvent = (SpeechWordScoreChangedDelegate)
                        System.Delegate.Remove(compareEvent, value);

                    localevent = System.Threading.Interlocked.CompareExchange(
                        ref this.speechWordScoreChanged, 
                        combinedEvent, 
                        compareEvent);
                }
                while (localevent != compareEvent);
            }
        }
        #endregion
    }

    /// <summary>
    /// This is a testword class. Each part of a TRT test (wordlist, nu6, ...) is
    /// to be structures to 'words'.
    /// <remarks>fragments are words too!</remarks>
    /// </summary>
    public class SpeechWord : System.ICloneable
    {
        #region Attributes

        /// <summary>
        /// Contains the wordlist to which this word belongs to.
        /// </summary>
        private string wordlist;

        /// <summary>
        /// Contains the word.
        /// </summary>
        private string word;

        /// <summary>
        /// Contains the score for this word.
        /// </summary>
        private int score;

        /// <summary>
        /// Contains the fragment index of this word.
        /// <remarks>
        /// Wordlists (-in noise) are divided into four fragments. Each
        /// fragment can be assigned with a score between 0 and 3
        /// The scores are transformed to one overall score ranging from
        /// 0 to 100%
        /// </remarks>
        /// </summary>
        private int fragmentIndex;
        #endregion

        #region Construction

        /// <summary>
        /// Creates a new word.
        /// </summary>
        /// <param name="wordlist">The wordlist the word belongs to.</param>
        /// <param name="word">The testword.</param>
        /// <param name="score">The score of this word.</param>
        /// <param name="fragmentIndex">The fragment Index.</param>
        public SpeechWord(string wordlist, string word, int score, int fragmentIndex)
        {
            this.wordlist = wordlist;
            this.word = word;
            this.score = score;
            // The fragment index goes through the property, while the other fields are assigned
            // directly. For this class both do the same thing.
            this.FragmentIndex = fragmentIndex;
        }

        /// <summary>
        /// Loads a Word from Xml.
        /// </summary>
        /// <param name="root">An XmlElement root that represents the word.</param>
        public SpeechWord(XmlElement root)
        {
            // The fragment index is not stored in XML, so a word loaded here has FragmentIndex 0.
            this.wordlist = XmlHelper.SelectSingleNode(root, "WordList").InnerText;
            this.word = XmlHelper.SelectSingleNode(root, "Word").InnerText;
            this.score = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "Score").InnerText);
        }
        #endregion

        #region Properties

        /// <summary>
        /// gets or sets the wordlist of which this word belongs to.
        /// </summary>
        public string Wordlist
        {
            get
            {
                return this.wordlist;
            }

            set
            {
                this.wordlist = value;
            }
        }

        /// <summary>
        /// gets or sets the word.
        /// </summary>
        public string Word
        {
            get
            {
                return this.word;
            }

            set
            {
                this.word = value;
            }
        }

        /// <summary>
        /// gets or sets the score of this word.
        /// </summary>
        public int Score
        {
            get
            {
                return this.score;
            }

            set
            {
                this.score = value;
            }
        }

        /// <summary>
        /// gets or sets the fragment index of this word.
        /// <remarks>
        /// Wordlists (-in noise) are divided into four fragments. Each Fragment can be
        /// assigned with a score between 0 and 3.
        /// The scores are transformed to one overall score ranging from 0 to 100%</remarks>
        /// </summary>
        public int FragmentIndex
        {
            get
            {
                return this.fragmentIndex;
            }

            set
            {
                this.fragmentIndex = value;
            }
        }
        #endregion

        #region Methods (Inheritence)

        /// <summary>
        /// equals (overloaded) returns true if both objects are speechWords and have the
        /// same wordlist and word attributes
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>true, if equal</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            SpeechWord speechWord = obj as SpeechWord;
            if (speechWord == null)
            {
                return false;
            }

            return this.Equals(speechWord);
        }

        /// <summary>
        /// Equals (overloaded) returns true if both objects are speechWords and have the
        /// same wordlist and word attributes.
        /// </summary>
        /// <param name="speechWord">speech word object</param>
        /// <returns>true, if euqal</returns>
        public bool Equals(SpeechWord speechWord)
        {
            if (speechWord == null)
            {
                return false;
            }

            // String equality is ordinal and case-sensitive. Two null wordlists or words compare
            // equal.
            return this.wordlist == speechWord.Wordlist && this.word == speechWord.Word;
        }

        /// <summary>
        /// GetHashCode (overloaded) returns WorldList.GetHashCode + Word.GetHashCode
        /// </summary>
        /// <returns>hashcode of the word + the wordlist</returns>
        public override int GetHashCode()
        {
            // The hash code is consistent with Equals because both use only wordlist and word.
            // Concatenation can make different pairs share a hash code, which only costs lookup
            // speed. A null part concatenates as an empty string.
            return (this.wordlist + this.word).GetHashCode();
        }
        #endregion

        #region ICloneable

        /// <summary>
        /// Shallow copies this word.
        /// </summary>
        /// <returns>Returns a shallow copy of this word.</returns>
        public object Clone()
        {
            // All fields are strings or ints, so a member-wise copy fully separates the copy's
            // score and fragment index from the original.
            SpeechWord word = MemberwiseClone() as SpeechWord;

            return word;
        }
        #endregion

        #region Methods (public)

        /// <summary>
        /// Saves the word to an XML element.
        /// </summary>
        /// <param name="root">Element to which the root node 'SpeechWord' will be appended to</param>
        public void SaveToXml(XmlElement root)
        {
            // The child names must match those read by the XmlElement constructor of this class.
            XmlElement newNode = XmlHelper.AddElement(root, "SpeechWord");
            XmlHelper.AddElement(newNode, "WordList", this.wordlist);
            XmlHelper.AddElement(newNode, "Word", this.word);
            XmlHelper.AddElement(newNode, "Score", this.score.ToString());
        }
        #endregion
    }
}
