/*
 * Holds speech-test material: a SpeechList is a named, typed and syllabic-typed list of
 * SpeechFragment entries, and each fragment pairs a word with a wave file name and a left
 * primary-channel flag. Each type's ToString returns its name or word.
 */
using System.Collections.Generic;
using ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.AUDData
{
    public class SpeechFragment
    {
        /// <summary>
        /// As a C# literal this is .\WaveFiles\ (12 characters), the prefix stripped from incoming
        /// file names.
        /// </summary>
        private const string WaveFolder = ".\\WaveFiles\\";
        public string Word;
        public string FileName;
        public bool primaryChannelLeft;

        /// <summary>
        /// Stores file names relative to the wave folder. ".\WaveFiles\a.wav", in any letter case,
        /// becomes "a.wav". Any other name loses only its leading dots and backslashes, so
        /// "..\b.wav" becomes "b.wav" and ".\Other\c.wav" becomes "Other\c.wav". A null fileName
        /// throws at StartsWith.
        /// </summary>
        public SpeechFragment(string word, string fileName, bool primaryChannelLeft)
        {
            Word = word;
            if (fileName.StartsWith(WaveFolder, System.StringComparison.CurrentCultureIgnoreCase))
            {
                FileName = fileName.Substring(WaveFolder.Length);
            }
            else
            {
                FileName = fileName.TrimStart(new[] { '.', '\\' });
            }
            this.primaryChannelLeft = primaryChannelLeft;
        }

        public override string ToString()
        {
            return Word;
        }
    }

    public class SpeechList
    {
        public string Name;
        public WaveSpeechType Type;
        public WaveSpeechSyllabicTypes Syllabic;
        public List<SpeechFragment> SpeechFragments;

        /// <summary>
        /// SpeechFragments starts empty; the constructor adds no fragments.
        /// </summary>
        public SpeechList(string name, WaveSpeechType type, WaveSpeechSyllabicTypes syllabic)
        {
            Name = name;
            Type = type;
            Syllabic = syllabic;
            SpeechFragments = new List<SpeechFragment>();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
