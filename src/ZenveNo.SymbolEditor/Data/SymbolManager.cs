using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.Data
{
    /// <summary>
    /// Class which is responsible for managing symbol sets.
    /// </summary>
    public class SymbolManager
    {
        /// <summary>
        /// Delegate called when the symbols of the Symbolmanager has been changed.
        /// </summary>
        public delegate void SymbolsChangedDelegate();

        /// <summary>
        /// Event for watching the changes.
        /// </summary>
        public event SymbolsChangedDelegate SymbolsChanged;

        /// <summary>
        /// Default pintsize for standard symbols.
        /// </summary>
        const int standardSymbolPrintSize = 15;

        #region SymbolManager Properties (Public)

        /// <summary>
        /// Complete path to the symbol files.
        /// </summary>
        string symbolPath = "";

        /// <summary>
        /// Dictionary containing the different symbol schemes.
        /// </summary>
        Dictionary<string, SymbolList> symbolLists = new Dictionary<string, SymbolList>();

        /// <summary>
        /// Instance field for singelton control.
        /// </summary>
        static SymbolManager instance;

        /// <summary>
        /// Lock to control multi threads.
        /// </summary>
        static readonly object InstanceLock = new object();

        /// <summary>
        /// The main settings document.
        /// </summary>
        readonly XmlDocument settings;

        /// <summary>
        /// List of all the available symbol lists.
        /// </summary>
        public IEnumerable<string> AvailebelSymbolLists
        {
            // Only lists found by the last folder scan or added by GetSymbolList appear here.
            get { return symbolLists.Keys; }
        }

        /// <summary>
        /// The name of the currently slected symbol list.
        /// </summary>
        public string SelectedSymbolList
        {
            get { return selectedSymbolList.Name; }
            set
            {
                // listName can be replaced by another list's name when no file matches the requested
                // one.
                string listName = value;
                if (symbolLists.ContainsKey(listName) == false)
                {
                    // A binary file is looked for first, then the older .iasym file. Either one
                    // registers the name through GetSymbolList.
                    if (File.Exists(symbolPath + "\\" + listName + ".iasymbin"))
                        GetSymbolList(listName);
                    else
                    {
                        if (File.Exists(symbolPath + "\\" + listName + ".iasym"))
                            GetSymbolList(listName);
                        else
                        {
                            // An unknown name falls back to the first entry the dictionary
                            // enumerates. The setter throws only when no list is loaded at all.
                            if (symbolLists.Count > 0)
                                listName = symbolLists.FirstOrDefault().Key;
                            else
                                throw new System.ArgumentException("Unknown symbolList: " + value);
                        }
                    }
                }
                // Load does nothing when the list is already loaded, so edits held in memory
                // survive reselection.
                symbolLists[listName].Load();
                selectedSymbolList = symbolLists[listName];

                // The choice is written to GlobalSelection.xml so the next construction restores
                // it. The Selected element must exist; both constructor paths make sure it does.
                XmlElement node = XmlHelper.SelectSingleNode(settings.DocumentElement, "/Settings/Selected");
                node.InnerText = listName;
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                settings.Save(path + "\\Evrovex\\Common\\Symbols\\GlobalSelection.xml");
                // Listeners are notified only after the selection has been saved.
                if (SymbolsChanged != null)
                    SymbolsChanged();
            }
        }

        #endregion

        #region SymbolManager Properties (Public) (Static)

        /// <summary>
        /// Returns the instance of the singelton instance.
        /// </summary>
        public static SymbolManager Instance
        {
            get
            {
                // The lock makes sure concurrent first calls create exactly one instance.
                lock (InstanceLock)
                {
                    return instance ?? (instance = new SymbolManager());
                }
            }
        }

        /// <summary>
        /// True if Instance == null.
        /// </summary>
        public static bool IsInstanceNull
        {
            // Reads the field without the lock and never creates the instance.
            get { return instance == null; }
        }


        #endregion

        #region SymbolManager Methods (Public) (Static)

        /// <summary>
        /// Default size for standard symbols.
        /// </summary>
        public static int StandardSymbolPrintSize
        {
            get { return standardSymbolPrintSize; }
        }

        #endregion

        #region SymbolManager Methods (Not Public)

        /// <summary>
        /// Constructor for singelton implementation.
        /// </summary>
        private SymbolManager()
        {
            // Order matters. Lists are scanned before a selection is made because the setter
            // checks symbolLists. settings is assigned before the setter runs because the setter
            // writes to it.
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            mainSymbolPath = path + "\\Evrovex\\Common\\Symbols";
            LoadSymbolLists(mainSymbolPath);

            //Load global settings file
            try
            {
                settings = new XmlDocument();
                // Only a missing file is handled here. Malformed XML and other errors propagate
                // out of Instance.
                settings.Load(path + "\\Evrovex\\Common\\Symbols\\GlobalSelection.xml");
                XmlElement node = XmlHelper.SelectSingleNode(settings.DocumentElement, "/Settings/Selected");
                SelectedSymbolList = node.InnerText;
            }
            catch (FileNotFoundException)
            {
                // The new document gets an empty Selected element, and the setter below fills it
                // and saves the file. If "International" is not present, the setter picks another
                // list or throws when none exist.
                settings = XmlHelper.CreateDocument("Settings");
                XmlHelper.AddElement(settings.DocumentElement, "Selected");
                SelectedSymbolList = "International";
            }
        }

        /// <summary>
        /// The selected symbol list.
        /// </summary>
        SymbolList selectedSymbolList;

        /// <summary>
        /// Return symbol for threshold.
        /// </summary>
        /// <param name="thresholdInfo">Threshold information.</param>
        /// <returns></returns>
        public IASymbol GetSymbol(IThresholdInfo thresholdInfo)
        {
            // Unknown keys get a placeholder symbol that is added to the selected list.
            return selectedSymbolList.GetSymbol(CreateKey(thresholdInfo));
        }

        /// <summary>
        /// The key is expected in the format produced by CreateKey.
        /// </summary>
        public IASymbol GetSymbol(string symbolKey)
        {
            return selectedSymbolList.GetSymbol(symbolKey);
        }

        /// <summary>
        /// The main path, where all the symbol lists are found.
        /// </summary>
        readonly string mainSymbolPath = "";

        /// <summary>
        /// Notify all listeners, that the symbols has been changed.
        /// </summary>
        public void NotifySymbolsChanged()
        {
            if (SymbolsChanged != null)
                SymbolsChanged();
        }

        /// <summary>
        /// Reset all events
        /// </summary>
        public void ResetEvents()
        {
            // Removes every subscriber, not only the caller's.
            SymbolsChanged = null;
        }

        private static string CreateKey(IThresholdInfo thresholdInfo)
        {
            // The argument order sets the order of the characters in the key. All eight helpers
            // run before CreateKey checks the type. An unlisted conduction, ear side or test type
            // therefore throws even for MLD and Weber keys, which ignore most fields.
            return CreateKey(
                GetParaType(thresholdInfo),
                GetParaWeber(thresholdInfo),
                GetParaTrans(thresholdInfo),
                GetParaLevel(thresholdInfo),
                GetParaSide(thresholdInfo),
                GetParaMasked(thresholdInfo),
                GetParaAided(thresholdInfo),
                GetParaHeard(thresholdInfo));
        }

        /// <summary>
        /// Returns ParaHeard with the from IThresholdInfo.HeardStatus
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaHeard GetParaHeard(IThresholdInfo thresholdInfo)
        {
            // Only Heard counts as heard. CouldNotTest and every other status map to NotHeard.
            switch (thresholdInfo.HeardStatus)
            {
                case AudiogramSuiteAndModuleInterface.ThresholdStatus.Heard:
                    return ParaHeard.Heard;
                case AudiogramSuiteAndModuleInterface.ThresholdStatus.CouldNotTest:
                    return ParaHeard.NotHeard;
                default:
                    return ParaHeard.NotHeard;
            }
        }

        /// <summary>
        /// Returns ParaAided with the from IThresholdInfo.IsAided
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaAided GetParaAided(IThresholdInfo thresholdInfo)
        {
            if (thresholdInfo.IsAided == AudiogramSuiteAndModuleInterface.THCondidtion.Aided)
                return ParaAided.Aided;
            return ParaAided.NotAided;
        }

        /// <summary>
        /// Returns ParaMasked with the from IThresholdInfo.IsMasked and IThresholdInfo.IsBSAMasked
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaMasked GetParaMasked(IThresholdInfo thresholdInfo)
        {
            // BSA masking wins over IsMasked.
            if (thresholdInfo.IsBSAMasked)
                return ParaMasked.BSA;
            else if (thresholdInfo.IsMasked == false)
                return ParaMasked.Unmasked;
            return ParaMasked.Masked;
        }

        /// <summary>
        /// Returns ParaSide with the from IThresholdInfo.EarSide
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaSide GetParaSide(IThresholdInfo thresholdInfo)
        {
            // Only Right, Left and Both are accepted. Any other side throws.
            switch (thresholdInfo.EarSide)
            {
                case EarSide.Right:
                    return ParaSide.Right;
                case EarSide.Left:
                    return ParaSide.Left;
                case EarSide.Both:
                    return ParaSide.Both;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns ParaLevel with the from IThresholdInfo.SubMeasurementType or IThresholdInfo.SpeechMeasurementType
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaLevel GetParaLevel(IThresholdInfo thresholdInfo)
        {
            // An Unknown sub type means the level is taken from the speech measurement type alone.
            if (thresholdInfo.SubMeasurementType == AudiogramSuiteAndModuleInterface.SubMeasurementTypes.Undefined)
            {
                switch (thresholdInfo.SpeechMeasurementType)
                {
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.Undefined:
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.SRT:
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.WR1:
                        return ParaLevel.WR1;
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.WR2:
                        return ParaLevel.WR2;
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.WR3:
                        return ParaLevel.WR3;
                    default:
                        return ParaLevel.Undefined;
                }
            }
            else
            {
                // With a known sub type, Undefined or SRT speech uses the sub type.
                // WR1 keeps MLC or ULC, otherwise it stays WR1.
                switch (thresholdInfo.SpeechMeasurementType)
                {
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.Undefined:
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.SRT:
                        switch (thresholdInfo.SubMeasurementType)
                        {
                            case AudiogramSuiteAndModuleInterface.SubMeasurementTypes.HL:
                                return ParaLevel.HL;
                            case AudiogramSuiteAndModuleInterface.SubMeasurementTypes.MCL:
                                return ParaLevel.MLC;
                            case AudiogramSuiteAndModuleInterface.SubMeasurementTypes.UCL:
                                return ParaLevel.ULC;
                            case AudiogramSuiteAndModuleInterface.SubMeasurementTypes.TT:
                                return ParaLevel.TT;
                            default:
                                return ParaLevel.Undefined;
                        }
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.WR1:
                        if (thresholdInfo.SubMeasurementType == AudiogramSuiteAndModuleInterface.SubMeasurementTypes.MCL)
                            return ParaLevel.MLC;
                        else if (thresholdInfo.SubMeasurementType == AudiogramSuiteAndModuleInterface.SubMeasurementTypes.UCL)
                            return ParaLevel.ULC;
                        return ParaLevel.WR1;
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.WR2:
                        return ParaLevel.WR2;
                    case AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.WR3:
                        return ParaLevel.WR3;
                }

            }

            // Reached only when a known sub type is paired with an unlisted speech type. That
            // combination gives HL, while the first branch gives Undefined for an unlisted speech
            // type.
            return ParaLevel.HL;
        }

        /// <summary>
        /// Returns ParaTrans with the from IThresholdInfo.Conduction
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaTrans GetParaTrans(IThresholdInfo thresholdInfo)
        {
            // Any other conduction throws.
            switch (thresholdInfo.Conduction)
            {
                case AudiogramSuiteAndModuleInterface.ConductionTypes.AC:
                    return ParaTrans.AC;
                case AudiogramSuiteAndModuleInterface.ConductionTypes.BC:
                    return ParaTrans.BC;
                case AudiogramSuiteAndModuleInterface.ConductionTypes.FF:
                    return ParaTrans.FF;
                case AudiogramSuiteAndModuleInterface.ConductionTypes.IP:
                    return ParaTrans.IP;
                default:
                    throw new System.ArgumentOutOfRangeException("thresholdInfo");
            }
        }

        /// <summary>
        /// Returns ParaWeber with the from IThresholdInfo.TestType and the direction from the headphones.
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaWeber GetParaWeber(IThresholdInfo thresholdInfo)
        {
            // Tests other than Weber always get Right, and that value is still part of the key.
            if (thresholdInfo.TestType != AudiogramSuiteAndModuleInterface.TestType.Weber)
            {
                return ParaWeber.Right;
            }
            else
            {
                switch (thresholdInfo.HeardStatus)
                {
                    case AudiogramSuiteAndModuleInterface.ThresholdStatus.CouldNotTest:
                        return ParaWeber.NotHeard;
                    case AudiogramSuiteAndModuleInterface.ThresholdStatus.NoReaction:
                        return ParaWeber.NoReaction;
                    case AudiogramSuiteAndModuleInterface.ThresholdStatus.HeardCenter:
                        return ParaWeber.Center;
                    case AudiogramSuiteAndModuleInterface.ThresholdStatus.HeardRight:
                        return ParaWeber.Right;
                    case AudiogramSuiteAndModuleInterface.ThresholdStatus.HeardLeft:
                        return ParaWeber.Left;
                    default:
                        return ParaWeber.Right;
                }
            }

        }

        /// <summary>
        /// Returns ParaType with the from IThresholdInfo.TestType
        /// </summary>
        /// <param name="thresholdInfo"></param>
        /// <returns></returns>
        private static ParaType GetParaType(IThresholdInfo thresholdInfo)
        {

            // Tone and Speech tests share one symbol type.
            switch (thresholdInfo.TestType)
            {
                case AudiogramSuiteAndModuleInterface.TestType.Tone:
                case AudiogramSuiteAndModuleInterface.TestType.Speech:
                    return ParaType.ToneSpeech;
                case AudiogramSuiteAndModuleInterface.TestType.MLD:
                    return ParaType.MLD;
                case AudiogramSuiteAndModuleInterface.TestType.Weber:
                    return ParaType.Weber;
                default:
                    throw new System.ArgumentOutOfRangeException("thresholdInfo");
            }
        }


        /// <summary>
        /// Create key from data input.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="weber"></param>
        /// <param name="trans"></param>
        /// <param name="level"></param>
        /// <param name="side"></param>
        /// <param name="masked"></param>
        /// <param name="aided"></param>
        /// <param name="heard"></param>
        /// <returns></returns>
        public static string CreateKey(ParaType type, ParaWeber weber, ParaTrans trans, ParaLevel level,
                                       ParaSide side, ParaMasked masked, ParaAided aided, ParaHeard heard)
        {
            // MLD always yields the same fixed key, whatever the other arguments are.
            if (type == ParaType.MLD)
                return ( "24001011");
            // For Weber only the weber value varies, with a fixed "1" in front. If (int)weber were
            // 3, the key would be "13001011".
            if (type == ParaType.Weber)
                return ("1" + (int)weber + "001011");
            // The integer values are joined in order. Example: 0,1,0,2,1,0,0,1 gives "01021001".
            // Each field is one character only while its value is 0 to 9.
            return ((int) type).ToString() + ((int) weber).ToString() + ((int) trans).ToString() +
                   ((int) level).ToString() + ((int) side).ToString() + ((int) masked).ToString() +
                   ((int) aided).ToString() + ((int) heard).ToString();
        }

        #endregion

        /// <summary>
        /// Rescans the last scanned folder. If that folder no longer exists, the current lists are
        /// kept.
        /// </summary>
        public void ReLoadeSymbolLists()
        {
            if (Directory.Exists(symbolPath))
                LoadSymbolLists(symbolPath);
        }

        /// <summary>
        /// Load all symbol lists from folder.
        /// </summary>
        /// <param name="folderPath"></param>
        private void LoadSymbolLists(string folderPath)
        {
            // The dictionary is replaced before the folder check, so a missing folder leaves no
            // lists. selectedSymbolList still refers to the previous object.
            symbolLists = new Dictionary<string, SymbolList>();
            symbolPath = folderPath;
            var di = new DirectoryInfo(symbolPath);
            if (di.Exists == false)
                return;
            // The XML files without a binary file of the same name are converted. The .iasym files
            // stay on disk, which is why the skip list is needed on every scan.
            var xmls = di.GetFiles("*.iasym");
            var bins = di.GetFiles("*.iasymbin");
            //Filter out where we already got .bin for
            var skip = bins.Select(n => Path.GetFileNameWithoutExtension(n.Name)).ToList();
            foreach (var fileInfo in xmls)
            {
                if (skip.Contains(Path.GetFileNameWithoutExtension(fileInfo.Name)) == false)
                    ConvertFromXmlToBin(fileInfo.FullName);
            }
            // Listed again, so the sets converted just now are loaded in this scan too.
            bins = di.GetFiles("*.iasymbin");
            foreach (var fileInfo in bins)
            {
                SymbolList sl = new SymbolList(fileInfo.FullName);
                symbolLists.Add(Path.GetFileNameWithoutExtension(fileInfo.FullName), sl);
            }
        }

        /// <summary>
        /// Convert old Xml to new binary format (and save to file)
        /// </summary>
        /// <param name="fullName"></param>
        private void ConvertFromXmlToBin(string fullName)
        {
            // Save writes the .iasymbin file next to the XML file under the same name.
            SymbolList sl = new SymbolList(fullName);
            sl.LoadXml();
            sl.Save();
        }

        /// <summary>
        /// Get a symbol set by name
        /// </summary>
        /// <param name="schemeName"></param>
        /// <returns></returns>
        public SymbolList GetSymbolList(string schemeName)
        {
            // A cached list is loaded lazily. If it is already loaded, its in-memory symbols are
            // returned unchanged.
            if (symbolLists.ContainsKey(schemeName))
            {
                symbolLists[schemeName].Load();
                return symbolLists[schemeName];
            }
            // If no binary file exists, the list stays empty but is still registered under this
            // name.
            SymbolList sym = new SymbolList(schemeName, symbolPath);
            sym.Load();
            symbolLists.Add(schemeName, sym);
            return sym;
        }

        /// <summary>
        /// Copy a symbol list 
        /// </summary>
        /// <param name="schemeName"></param>
        /// <param name="newName"></param>
        public void CopySymbolList(string schemeName, string newName)
        {
            // The copy is read from disk, so unsaved edits to the source are not copied. Save
            // replaces any existing file with the new name.
            SymbolList sym = new SymbolList(schemeName, symbolPath);
            sym.Load();
            sym.Save(newName);
            // The rescan replaces every SymbolList object, so in-memory edits in the dictionary
            // are discarded.
            LoadSymbolLists(mainSymbolPath);
        }

        /// <summary>
        /// Delete a symboloig set from disk.
        /// </summary>
        /// <param name="schemeName"></param>
        public void DeleteSymbolSet(string schemeName)
        {
            // An unknown name deletes nothing, but the folder is still rescanned.
            if (symbolLists.ContainsKey(schemeName))
                File.Delete(symbolLists[schemeName].FullPath);
            LoadSymbolLists(mainSymbolPath);
        }

        /// <summary>
        /// Generate a bitmap object containing all old symbols for base-conversion.
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Bitmap GetOldSymbolSet()
        {
            // currentSymbolList is static and keeps its value between calls, so it is cleared
            // before use here.
            OldSymbolCreator.currentSymbolList = null;
            return OldSymbolCreator.CreateOldSymbolSet();
        }

        internal System.Drawing.Bitmap GetOldSymbolSet(SymbolList sym)
        {
            OldSymbolCreator.currentSymbolList = sym;
            return OldSymbolCreator.CreateOldSymbolSet();
        }

        /// <summary>
        /// Dispose symbol list
        /// </summary>
        public void DisposeThis()
        {
            // selectedSymbolList and the singleton itself are left in place.
            symbolLists.Clear();
        }
    }
}
