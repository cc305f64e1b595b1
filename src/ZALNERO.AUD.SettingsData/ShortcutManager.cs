/*
 * Keeps keyboard shortcut entries for several test types in one list and reconciles stored entries
 * with built-in defaults for each type. It also answers key lookups and validity checks, and reads
 * and writes the entries as XML. LoadShortcuts appends the entries read from settings and then
 * runs the reconciliation. The two GetShortcutDictionary methods build key tables for one type on
 * demand, and GetShortcutKey can search a table only after it is built. UpdateShortcut,
 * RestoreToDefaultShortcuts and ImportShortcuts change entries and drop the tables. saveAsXML and
 * SaveShortcutsToFile write the list back in the PCShortcutKeys/Shortcut layout that the loaders
 * read.
 */
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Holds one flat list of shortcuts for every test type, plus lazily built lookup tables per
    /// type. TestType.Undefined is the common set. Any change to the list must clear both lookup caches,
    /// or readers keep seeing the old keys.
    /// </summary>
    public class ShortcutManager
    {
        #region Fields

        /// <summary>
        /// These digit keys can never be assigned. CheckIfKeyValid and CheckIfKeyIsRestricted
        /// compare for exact equality, so a combination such as D1 with Shift is not matched here
        /// and passes.
        /// </summary>
        List<Keys> restrictedKeys = new List<Keys>()
        {
            Keys.D1,
            Keys.D2,
            Keys.D3,
            Keys.D4
        };

        /// <summary>
        /// Every entry of every test type lives in this one list, told apart by KeyType. Loading
        /// appends to it, reconciliation adds and removes defaults, and saveAsXML writes all of it
        /// back under one PCShortcutKeys element.
        /// </summary>
        List<ShortcutKey> functionKeyShortcuts = new List<ShortcutKey>();

        /// <summary>
        /// Per-type cache from the key in use to the Command it runs. Only GetShortcutDictionary
        /// fills it, and ChangeShortcuts edits it in place.
        /// </summary>
        Dictionary<TestType, Dictionary<Keys, Command>> dictionarys = new Dictionary<TestType, Dictionary<Keys, Command>>();
        /// <summary>
        /// Per-type cache from the key in use to the entry's CommandIds. Only
        /// GetShortcutDictionaryIds fills it, and GetShortcutKey reads it directly.
        /// </summary>
        Dictionary<TestType, Dictionary<Keys, CommandIds>> dictionarysIds = new Dictionary<TestType, Dictionary<Keys, CommandIds>>();

        #endregion


        /// <summary>
        /// A cache hit returns the stored table, so all callers share one instance until the caches
        /// are cleared. On a miss the whole list is reconciled with the defaults first, which can
        /// add or remove entries of any type, not only this one.
        /// </summary>
        public Dictionary<Keys, Command> GetShortcutDictionary(TestType type)
        {
            if (dictionarys.ContainsKey(type))
            {
                return dictionarys[type];
            }
            Dictionary<Keys, Command> dictionary = new Dictionary<Keys, Command>();

            // The reconciliation runs only on a miss, so the built table includes defaults that
            // were added after loading.
            CheckIfAllShortKeyAreInTheList();

            List<ShortcutKey> filterList = functionKeyShortcuts.Where(q => q.KeyType == type).ToList();
            foreach (ShortcutKey shortcutKey in filterList)
            {
                // Dictionary.Add throws ArgumentException when two entries of the type resolve to
                // the same used key, so the entries of one type must keep distinct used keys.
                // CheckShortcut resets such pairs only when it changed something.
                dictionary.Add(shortcutKey.GetUsedShortcutKey, shortcutKey.Keylist);
            }

            // The table is stored before it is returned, so ChangeShortcuts later edits this same
            // instance.
            dictionarys.Add(type, dictionary);

            return dictionary;
        }

        public Keys GetShortcutKey(TestType type, CommandIds command)
        {
            // The cache is read through the indexer, so GetShortcutDictionaryIds(type) must have
            // run since the last cache clear, or KeyNotFoundException is thrown. The first key
            // found bound to the command wins.
            foreach (KeyValuePair<Keys, CommandIds> kvp in dictionarysIds[type])
            {
                if (kvp.Value == command)
                {
                    return kvp.Key;
                }
            }
            // Keys.Zoom is the result when no key of the type runs the command, so callers must
            // treat it as "no key".
            return Keys.Zoom;
        }

        /// <summary>
        /// Unlike GetShortcutDictionary, this does not reconcile with the defaults first, so it
        /// reflects the list as it stands. The value stored is the entry's own CommandIds, which
        /// for some defaults differs from the id inside its Command: QuickSIN NumPad0 gives
        /// AUD_I_QuickSIN_0dB here but a gain command in the Command table.
        /// </summary>
        public Dictionary<Keys, CommandIds> GetShortcutDictionaryIds(TestType type)
        {
            if (dictionarysIds.ContainsKey(type))
            {
                return dictionarysIds[type];
            }
            Dictionary<Keys, CommandIds> dictionary = new Dictionary<Keys, CommandIds>();

            List<ShortcutKey> filterList = functionKeyShortcuts.Where(q => q.KeyType == type).ToList();
            foreach (ShortcutKey shortcutKey in filterList)
            {
                dictionary.Add(shortcutKey.GetUsedShortcutKey, shortcutKey.Key);
            }

            dictionarysIds.Add(type, dictionary);

            return dictionary;
        }

        /// <summary>
        /// Builds a new list on each call, but its items are the stored entries, so changing them
        /// changes the manager's data. Passing the changed entry to UpdateShortcut drops the stale
        /// caches.
        /// </summary>
        public List<ShortcutKey> GetShortcutList(TestType type)
        {
            return functionKeyShortcuts.Where(q => q.KeyType == type).ToList();
        }

        /// <summary>
        /// load the shortcuts keys from an xml element
        /// </summary>
        internal bool LoadShortcuts(XmlElement settingsElement)
        {
            // get the list of shortcut children

            if (XmlHelper.SelectNodes(settingsElement, "PCShortcutKeys/Shortcut") != null && XmlHelper.SelectNodes(settingsElement, "PCShortcutKeys/Shortcut").Count > 0)
            {
                // Each Shortcut element is appended without clearing the list first, so a second
                // call keeps the entries of both loads side by side until reconciliation.
                XmlNodeList shortcuts = XmlHelper.SelectNodes(settingsElement, "PCShortcutKeys/Shortcut");
                ShortcutKey loadingshortcutKey;
                foreach (XmlNode shortcut in shortcuts)
                {
                    loadingshortcutKey = new ShortcutKey((XmlElement)shortcut);
                    functionKeyShortcuts.Add(loadingshortcutKey);
                }
            }

            // Returns true when reconciliation added, removed or reset anything. On a first load
            // with no Shortcut elements, every default is added and the result is true.
            return CheckIfAllShortKeyAreInTheList();
        }

        /// <summary>
        /// Writes only into the cached Command table, not into the flat list. The change is
        /// therefore not written by saveAsXML, not seen by the id table, and lost when any method
        /// clears the caches. Each branch calls GetShortcutDictionary again, which returns the same
        /// cached instance.
        /// </summary>
        public void ChangeShortcuts(TestType t, Keys k, Command c)
        {
            if (GetShortcutDictionary(t).ContainsKey(k))
            {
                GetShortcutDictionary(t)[k] = c;
            }
            else
            {
                GetShortcutDictionary(t).Add(k, c);
            }
        }

        /// <summary>
        /// Calls CheckShortcut once for each of the eleven types listed, passing that type's stored
        /// entries and its defaults. The flag is shared by reference across the calls, so once one
        /// type changes, every later type in this order also runs the duplicate-reset step.
        /// </summary>
        private bool CheckIfAllShortKeyAreInTheList()
        {
            bool somethingChanged = false;
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.Undefined).ToList(), GetDefaultCommonShortcuts(), ref somethingChanged, TestType.Undefined);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.HLS).ToList(), GetDefaultHLSShortcuts(), ref somethingChanged, TestType.HLS);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.Tone).ToList(), GetDefaultToneShortcuts(), ref somethingChanged, TestType.Tone);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.Weber).ToList(), GetDefaultWeberShortcuts(), ref somethingChanged, TestType.Weber);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.MHA).ToList(), GetDefaultMHAShortcuts(), ref somethingChanged, TestType.MHA);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.MLD).ToList(), GetDefaultMLDShortcuts(), ref somethingChanged, TestType.MLD);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.Speech).ToList(), GetDefaultSpeechShortcuts(), ref somethingChanged, TestType.Speech);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.Knaster).ToList(), GetDefaultKansterShortcuts(), ref somethingChanged, TestType.Knaster);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.SISI).ToList(), GetDefaultSISIShortcuts(), ref somethingChanged, TestType.SISI);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.QuickSIN).ToList(), GetDefaultQuickSINShortcuts(), ref somethingChanged, TestType.QuickSIN);
            CheckShortcut(functionKeyShortcuts.Where(q => q.KeyType == TestType.ToneDecay).ToList(), GetDefaultToneDecayShortcuts(), ref somethingChanged, TestType.ToneDecay);

            return somethingChanged;
        }

        /// <summary>
        /// Makes the stored entries of type T match the defaults. An entry is kept only when a
        /// default has the same command id and the same default key, and a default whose command id
        /// is missing is added as a new object. Moving a command to another default key therefore
        /// drops the stored entry, with its custom value, and adds the new default.
        /// </summary>
        private void CheckShortcut(List<ShortcutKey> currentKeys, List<ShortcutKey> defaultKeys, ref bool somethingChanged, TestType T)
        {
            // A removed entry is also taken out of currentKeys, and the index steps back so the
            // next entry is not skipped. The second loop then sees only the kept entries.
            for (int i = 0; i < currentKeys.Count; i++)
            {
                // Example: a stored Tone entry for AUD_I_Tone_Masking with default Keys.M matches
                // the Tone defaults and stays, whatever custom value it carries. If its stored
                // default key were Keys.N, it would be removed here.
                if (defaultKeys.Where(Q => Q.Key == currentKeys[i].Key && Q.GetDefaultShortcut == currentKeys[i].GetDefaultShortcut).Count() == 0)
                {
                    functionKeyShortcuts.Remove(currentKeys[i]);
                    currentKeys.RemoveAt(i);
                    i--;
                    somethingChanged = true;
                }
            }
            for (int i = 0; i < defaultKeys.Count; i++)
            {
                // Only the command id is compared. When two defaults share one id, as
                // AUD_P_Dial_Up1 does on S and Return in the common set, either stored entry stops
                // the other from being added. On an empty list both are added, because currentKeys
                // is not updated with the additions.
                if (currentKeys.Where(Q => Q.Key == defaultKeys[i].Key).Count() == 0)
                {
                    functionKeyShortcuts.Add(defaultKeys[i]);
                    somethingChanged = true;
                }
            }

            // The flag may have been set by an earlier type, so this step can run when T itself
            // changed nothing.
            if (somethingChanged == true)
            {
                List<ShortcutKey> checkList = functionKeyShortcuts.Where(q => q.KeyType == T).ToList<ShortcutKey>();
                List<ShortcutKey> changedItems = new List<ShortcutKey>();
                for (int i = 0; i < checkList.Count(); i++)
                {
                    // Each entry is counted against every entry of T, so both members of a
                    // clashing pair are collected, not just one of them.
                    if (functionKeyShortcuts.Where(Q => Q.KeyType == T && Q.GetUsedShortcutKey == checkList[i].GetUsedShortcutKey).Count() > 1)
                    {
                        changedItems.Add(checkList[i]);
                    }
                }
                for (int i = 0; i < changedItems.Count; i++)
                {
                    // Clearing the custom value is the same reset that RestoreToDefaultShortcuts
                    // applies. Every collected entry is reset, because the clash list is complete
                    // before any reset happens.
                    changedItems[i].CustomValue = "";
                }
            }
        }

        /// <summary>
        /// The command ids name the QuickSIN steps, but the first four entries carry gain-adjust
        /// Commands. The id table and the Command table therefore give different results for
        /// NumPad0 to NumPad3.
        /// </summary>
        private List<ShortcutKey> GetDefaultQuickSINShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.NumPad0, CommandIds.AUD_I_QuickSIN_0dB, new Command(CommandIds.AUD_I_AdjustGainForTest_Inc5), TestType.QuickSIN),
	            new ShortcutKey(Keys.NumPad1, CommandIds.AUD_I_QuickSIN_5dB, new Command(CommandIds.AUD_I_AdjustGainForTest_Inc10), TestType.QuickSIN),
	            new ShortcutKey(Keys.NumPad2, CommandIds.AUD_I_QuickSIN_10dB, new Command(CommandIds.AUD_I_AdjustGainForTest_Dec10), TestType.QuickSIN),
	            new ShortcutKey(Keys.NumPad3, CommandIds.AUD_I_QuickSIN_15dB, new Command(CommandIds.AUD_I_AdjustGainForTest_Dec5), TestType.QuickSIN),
	            new ShortcutKey(Keys.NumPad4, CommandIds.AUD_I_QuickSIN_BACK, new Command(CommandIds.AUD_I_QuickSIN_BACK), TestType.QuickSIN),
	            new ShortcutKey(Keys.NumPad5, CommandIds.AUD_I_QuickSIN_NEXT, new Command(CommandIds.AUD_I_QuickSIN_NEXT), TestType.QuickSIN),
            };
            return returnObject;
        }

        /// <summary>
        /// CheckShortcut matches stored entries against these lists by command id and default key.
        /// Changing a key in any default list therefore drops the stored custom value for that
        /// command at the next reconciliation, and adding an entry adds it to stored lists.
        /// </summary>
        private List<ShortcutKey> GetDefaultSISIShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.Left, CommandIds.AUD_I_SwitchLeftRightWhenPuretone, new Command(CommandIds.AUD_I_SwitchLeftRightWhenPuretone), TestType.SISI),
                new ShortcutKey(Keys.Right, CommandIds.AUD_I_AsirkindWhenPureTone, new Command(CommandIds.AUD_I_AsirkindWhenPureTone), TestType.SISI),
                new ShortcutKey(Keys.L, CommandIds.AUD_P_Level_Step_Left, new Command(CommandIds.AUD_P_Level_Step_Left), TestType.SISI),
                new ShortcutKey(Keys.R, CommandIds.AUD_P_Level_Step_Right, new Command(CommandIds.AUD_P_Level_Step_Right), TestType.SISI),
                new ShortcutKey(Keys.F1 | Keys.Alt, CommandIds.AUD_I_SISI_Change_Difficulty_Second, new Command(CommandIds.AUD_I_SISI_Change_Difficulty_Second), TestType.SISI),
                new ShortcutKey(Keys.F2 | Keys.Shift, CommandIds.AUD_I_SISI_Stimulus_Showing_Wave, new Command(CommandIds.AUD_I_SISI_Stimulus_Showing_Wave), TestType.SISI),
                new ShortcutKey(Keys.F3 | Keys.Shift, CommandIds.AUD_I_SISI_Stimulus_Showing_Timing, new Command(CommandIds.AUD_I_SISI_Stimulus_Showing_Timing), TestType.SISI),
                new ShortcutKey(Keys.F4 | Keys.Shift, CommandIds.AUD_I_SISI_Stimulus_LESS_Changing_Number, new Command(CommandIds.AUD_I_SISI_Stimulus_LESS_Changing_Number), TestType.SISI),
            };
            return returnObject;
        }

        /// <summary>
        /// The last entry is built without a Command argument. Shift+M and Shift+B are also MHA and
        /// HLS defaults, which is allowed because clashes are only checked within one type.
        /// </summary>
        private List<ShortcutKey> GetDefaultKansterShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.D | Keys.Alt, CommandIds.AUD_I_Kansten_Change_Difficulty_First, new Command(CommandIds.AUD_I_Kansten_Change_Difficulty_First), TestType.Knaster),
                new ShortcutKey(Keys.F | Keys.Alt, CommandIds.AUD_I_Kansten_Change_Difficulty_Second, new Command(CommandIds.AUD_I_Kansten_Change_Difficulty_Second), TestType.Knaster),
                new ShortcutKey(Keys.G | Keys.Alt, CommandIds.AUD_I_Kansten_Change_Difficulty_Zero, new Command(CommandIds.AUD_I_Kansten_Change_Difficulty_Zero), TestType.Knaster),
                new ShortcutKey(Keys.H | Keys.Alt, CommandIds.AUD_I_Kansten_Change_Difficulty_Third, new Command(CommandIds.AUD_I_Kansten_Change_Difficulty_Third), TestType.Knaster),
                new ShortcutKey(Keys.J | Keys.Alt, CommandIds.AUD_I_Kansten_Change_Difficulty_Fourth, new Command(CommandIds.AUD_I_Kansten_Change_Difficulty_Fourth), TestType.Knaster),
                new ShortcutKey(Keys.K | Keys.Alt, CommandIds.AUD_I_Kansten_Change_Difficulty_Practice, new Command(CommandIds.AUD_I_Kansten_Change_Difficulty_Practice), TestType.Knaster),
                new ShortcutKey(Keys.M | Keys.Shift, CommandIds.AUD_I_MHA_Trial_Nr, new Command(CommandIds.AUD_I_MHA_Trial_Nr), TestType.Knaster),
                new ShortcutKey(Keys.B | Keys.Shift, CommandIds.AUD_M_ClickChartScreenButton, TestType.Knaster)
            };
            return returnObject;
        }

        /// <summary>
        /// Up, Down, Prior, Next and N are also common-set keys. CheckIfKeyValid would refuse them
        /// for a Speech entry, but reconciliation adds defaults without that check.
        /// </summary>
        private List<ShortcutKey> GetDefaultSpeechShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.Q, CommandIds.AUD_I_ABracketing_Seven, new Command(CommandIds.AUD_I_ABracketing_Seven), TestType.Speech),
                new ShortcutKey(Keys.Up, CommandIds.AUD_I_AdjustAllLevel_Up, new Command(CommandIds.AUD_I_AdjustAllLevel_Up), TestType.Speech),
                new ShortcutKey(Keys.Down, CommandIds.AUD_I_AdjustAllLevel_Down, new Command(CommandIds.AUD_I_AdjustAllLevel_Down), TestType.Speech),
                new ShortcutKey(Keys.Left, CommandIds.AUD_P_Level_Step_Up, new Command(CommandIds.AUD_P_Level_Step_Up), TestType.Speech),
                new ShortcutKey(Keys.Right, CommandIds.AUD_P_Level_Step_Down, new Command(CommandIds.AUD_P_Level_Step_Down), TestType.Speech),
                new ShortcutKey(Keys.Prior, CommandIds.AUD_P_Level_Step_Page_Down, new Command(CommandIds.AUD_P_Level_Step_Page_Down), TestType.Speech),
                new ShortcutKey(Keys.Next, CommandIds.AUD_P_Level_Step_Page_Up, new Command(CommandIds.AUD_P_Level_Step_Page_Up), TestType.Speech),
                new ShortcutKey(Keys.D5, CommandIds.AUD_I_Speech_Presentation_LowerEar, new Command(CommandIds.AUD_I_Speech_Presentation_LowerEar, new[] { CommandIds.AUD_I_Speech_Presentation_Limited, CommandIds.AUD_I_Speech_Presentation_Binaural }), TestType.Speech),
                new ShortcutKey(Keys.D6, CommandIds.AUD_I_Speech_Presentation_UpperEar, new Command(CommandIds.AUD_I_Speech_Presentation_UpperEar, new[] { CommandIds.AUD_I_Speech_Presentation_Free, CommandIds.AUD_I_Speech_Presentation_Monaural, CommandIds.AUD_I_Speech_Presentation_FreeBinaural }), TestType.Speech),
                new ShortcutKey(Keys.D7, CommandIds.AUD_I_Speech_Presentation_Both_Ears, new Command(CommandIds.AUD_I_Speech_Presentation_Both_Ears, new[] { CommandIds.AUD_I_Speech_Presentation_FreeWalk, CommandIds.AUD_I_Speech_Presentation_Channel, CommandIds.AUD_I_Speech_Presentation_ChannelWalk, CommandIds.AUD_I_Speech_Presentation_ChannelBinaural }), TestType.Speech),
                new ShortcutKey(Keys.N, CommandIds.AUD_I_Speech_HideNonSounding, new Command(CommandIds.AUD_I_Speech_HideNonSounding), TestType.Speech),
                new ShortcutKey(Keys.D, CommandIds.AUD_I_AdjustGainForTest_Inc5, TestType.Speech),
                new ShortcutKey(Keys.F, CommandIds.AUD_I_AdjustGainForTest_Inc10, TestType.Speech),
                new ShortcutKey(Keys.G, CommandIds.AUD_I_AdjustGainForTest_Dec10, TestType.Speech),
                new ShortcutKey(Keys.H, CommandIds.AUD_I_AdjustGainForTest_Dec5, TestType.Speech),
            };

            return returnObject;
        }

        /// <summary>
        /// Keys.S is also the common-set key for the same command id, AUD_P_Dial_Up1.
        /// </summary>
        private List<ShortcutKey> GetDefaultMLDShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.Left, CommandIds.AUD_I_SwitchLeftRightWhenPuretone, new Command(CommandIds.AUD_I_SwitchLeftRightWhenPuretone), TestType.MLD),
                new ShortcutKey(Keys.Right, CommandIds.AUD_I_AsirkindWhenPureTone, new Command(CommandIds.AUD_I_AsirkindWhenPureTone), TestType.MLD),
                new ShortcutKey(Keys.S, CommandIds.AUD_P_Dial_Up1, new Command(CommandIds.AUD_P_Dial_Up1), TestType.MLD),
            };

            return returnObject;
        }

        /// <summary>
        /// D7 carries the id AUD_I_MHA_Presentation_Both_Ears but a Command built on the Speech
        /// both-ears id, so the two lookup tables differ for that key. Tone's D8 entry is built the
        /// same way.
        /// </summary>
        private List<ShortcutKey> GetDefaultMHAShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.M | Keys.Shift, CommandIds.AUD_I_MHA_Trial_Nr, new Command(CommandIds.AUD_I_MHA_Trial_Nr), TestType.MHA),
                new ShortcutKey(Keys.F | Keys.Shift, CommandIds.AUD_I_MHA_UserFeedbackClicked, new Command(CommandIds.AUD_I_MHA_UserFeedbackClicked), TestType.MHA),
                new ShortcutKey(Keys.G | Keys.Shift, CommandIds.AUD_I_MHA_TestResponseClicked, new Command(CommandIds.AUD_I_MHA_TestResponseClicked), TestType.MHA),
                new ShortcutKey(Keys.D5, CommandIds.AUD_I_Speech_Presentation_LowerEar, new Command(CommandIds.AUD_I_Speech_Presentation_LowerEar, new[] { CommandIds.AUD_I_Speech_Presentation_Limited, CommandIds.AUD_I_Speech_Presentation_Binaural }), TestType.MHA),
                new ShortcutKey(Keys.D7, CommandIds.AUD_I_MHA_Presentation_Both_Ears, new Command(CommandIds.AUD_I_Speech_Presentation_Both_Ears, new[] { CommandIds.AUD_I_Speech_Presentation_FreeWalk, CommandIds.AUD_I_Speech_Presentation_Channel }), TestType.MHA),
                new ShortcutKey(Keys.B | Keys.Shift, CommandIds.AUD_M_ClickChartScreenButton, TestType.MHA)
            };

            return returnObject;
        }

        /// <summary>
        /// The Alt letter keys D to J are also Knaster defaults with other commands. Each type has
        /// its own table, so they do not clash.
        /// </summary>
        private List<ShortcutKey> GetDefaultWeberShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.Left, CommandIds.AUD_I_SwitchLeftRightWhenPuretone, new Command(CommandIds.AUD_I_SwitchLeftRightWhenPuretone), TestType.Weber),
                new ShortcutKey(Keys.Right, CommandIds.AUD_I_AsirkindWhenPureTone, new Command(CommandIds.AUD_I_AsirkindWhenPureTone), TestType.Weber),
                new ShortcutKey(Keys.D5, CommandIds.AUD_I_Speech_Presentation_LowerEar, new Command(CommandIds.AUD_I_Speech_Presentation_LowerEar, new[] { CommandIds.AUD_I_Speech_Presentation_Limited, CommandIds.AUD_I_Speech_Presentation_Binaural }), TestType.Weber),
                new ShortcutKey(Keys.D6, CommandIds.AUD_I_Speech_Presentation_UpperEar, new Command(CommandIds.AUD_I_Speech_Presentation_UpperEar, new[] { CommandIds.AUD_I_Speech_Presentation_Free, CommandIds.AUD_I_Speech_Presentation_Monaural, CommandIds.AUD_I_Speech_Presentation_FreeBinaural }), TestType.Weber),
                new ShortcutKey(Keys.D7, CommandIds.AUD_I_Speech_Presentation_Both_Ears, new Command(CommandIds.AUD_I_Speech_Presentation_Both_Ears, new[] { CommandIds.AUD_I_Speech_Presentation_FreeWalk, CommandIds.AUD_I_Speech_Presentation_Channel, CommandIds.AUD_I_Speech_Presentation_ChannelWalk, CommandIds.AUD_I_Speech_Presentation_ChannelBinaural }), TestType.Weber),
                new ShortcutKey(Keys.D | Keys.Alt, CommandIds.AUD_I_Weber_SwitchActiveDraggable, new Command(CommandIds.AUD_I_Weber_SwitchActiveDraggable), TestType.Weber),
                new ShortcutKey(Keys.F | Keys.Alt, CommandIds.AUD_I_Weber_DescreaseFaster, new Command(CommandIds.AUD_I_Weber_DescreaseFaster), TestType.Weber),
                new ShortcutKey(Keys.G | Keys.Alt, CommandIds.AUD_I_Weber_DescreaseSlower, new Command(CommandIds.AUD_I_Weber_DescreaseSlower), TestType.Weber),
                new ShortcutKey(Keys.H | Keys.Alt, CommandIds.AUD_P_Dial_Down1alt, new Command(CommandIds.AUD_P_Dial_Down1alt), TestType.Weber),
                new ShortcutKey(Keys.J | Keys.Alt, CommandIds.AUD_I_Speech_HideNonSounding, new Command(CommandIds.AUD_I_Speech_HideNonSounding), TestType.Weber)

            };

            return returnObject;
        }

        /// <summary>
        /// Keys.M and Keys.M with Shift are different Keys values, so Masking and No Response do
        /// not clash.
        /// </summary>
        private List<ShortcutKey> GetDefaultToneShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.Left, CommandIds.AUD_I_SwitchLeftRightWhenPuretone, new Command(CommandIds.AUD_I_SwitchLeftRightWhenPuretone), TestType.Tone),
                new ShortcutKey(Keys.Right, CommandIds.AUD_I_AsirkindWhenPureTone, new Command(CommandIds.AUD_I_AsirkindWhenPureTone), TestType.Tone),
                new ShortcutKey(Keys.D5, CommandIds.AUD_I_Speech_Presentation_LowerEar, new Command(CommandIds.AUD_I_Speech_Presentation_LowerEar, new[] { CommandIds.AUD_I_Speech_Presentation_Limited, CommandIds.AUD_I_Speech_Presentation_Binaural }), TestType.Tone),
                new ShortcutKey(Keys.D6, CommandIds.AUD_I_Speech_Presentation_UpperEar, new Command(CommandIds.AUD_I_Speech_Presentation_UpperEar, new[] { CommandIds.AUD_I_Speech_Presentation_Free, CommandIds.AUD_I_Speech_Presentation_Monaural, CommandIds.AUD_I_Speech_Presentation_FreeBinaural }), TestType.Tone),
                new ShortcutKey(Keys.D7, CommandIds.AUD_I_Speech_Presentation_Both_Ears, new Command(CommandIds.AUD_I_Speech_Presentation_Both_Ears, new[] { CommandIds.AUD_I_Speech_Presentation_FreeWalk, CommandIds.AUD_I_Speech_Presentation_Channel, CommandIds.AUD_I_Speech_Presentation_ChannelWalk, CommandIds.AUD_I_Speech_Presentation_ChannelBinaural }), TestType.Tone),
                new ShortcutKey(Keys.D8, CommandIds.AUD_I_Tone_Presentation_Both_Ears, new Command(CommandIds.AUD_I_Speech_Presentation_Both_Ears, new[] { CommandIds.AUD_I_Speech_Presentation_FreeWalk, CommandIds.AUD_I_Speech_Presentation_Channel }), TestType.Tone),
                new ShortcutKey(Keys.M, CommandIds.AUD_I_Tone_Masking, new Command(CommandIds.AUD_I_Tone_Masking), TestType.Tone),
                new ShortcutKey(Keys.A | Keys.Shift, CommandIds.AUD_I_Tone_Air, new Command(CommandIds.AUD_I_Tone_Air), TestType.Tone),
                new ShortcutKey(Keys.H | Keys.Shift, CommandIds.AUD_I_Tone_Bone, new Command(CommandIds.AUD_I_Tone_Bone), TestType.Tone),
                new ShortcutKey(Keys.Z | Keys.Shift, CommandIds.AUD_I_Tone_Discomfort, new Command(CommandIds.AUD_I_Tone_Discomfort), TestType.Tone),
                new ShortcutKey(Keys.M | Keys.Shift, CommandIds.AUD_I_Tone_No_Response, new Command(CommandIds.AUD_I_Tone_No_Response), TestType.Tone)
            };

            return returnObject;
        }

        private List<ShortcutKey> GetDefaultHLSShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
            {
                new ShortcutKey(Keys.M | Keys.Shift, CommandIds.AUD_I_MHA_Trial_Nr, TestType.HLS),
                new ShortcutKey(Keys.B | Keys.Shift, CommandIds.AUD_M_ClickChartScreenButton, TestType.HLS)
            };

            return returnObject;
        }

        /// <summary>
        /// The common set, stored under TestType.Undefined. Any key here is refused for every other
        /// type by CheckIfKeyValid and reported by CheckIfKeyIsUsed(TestType, Keys).
        /// </summary>
        private List<ShortcutKey> GetDefaultCommonShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
                {
                    new ShortcutKey(Keys.F1, CommandIds.AUD_M_Patient_Information, TestType.Undefined),
	                new ShortcutKey(Keys.F2, CommandIds.AUD_M_Report_Chart, TestType.Undefined),
	                new ShortcutKey(Keys.F3, CommandIds.AUD_I_Change_Play_Sound_With_Noise, TestType.Undefined),
	                new ShortcutKey(Keys.F4, CommandIds.AUD_M_Change_Ear, TestType.Undefined),
	                new ShortcutKey(Keys.F5, CommandIds.AUD_M_ConventionalForward, TestType.Undefined),
	                new ShortcutKey(Keys.F6, CommandIds.AUD_M_ConventionalBackward, TestType.Undefined),
	                new ShortcutKey(Keys.F7, CommandIds.AUD_M_ConventionalNormal, TestType.Undefined),
	                new ShortcutKey(Keys.F8, CommandIds.AUD_M_ScreenSelectButton, TestType.Undefined),
	                new ShortcutKey(Keys.F9, CommandIds.AUD_M_ConventionalSample, TestType.Undefined),
	                new ShortcutKey(Keys.F10, CommandIds.AUD_M_ConventionalLoudness, TestType.Undefined),
	                new ShortcutKey(Keys.F11, CommandIds.AUD_M_Attenuation, TestType.Undefined),
	                new ShortcutKey(Keys.F12, CommandIds.AUD_M_Duration, TestType.Undefined),
	                new ShortcutKey(Keys.S | Keys.Alt, CommandIds.AUD_M_Stop_Sound, TestType.Undefined),
	                new ShortcutKey(Keys.X | Keys.Alt, CommandIds.AUD_M_Play_Sound, TestType.Undefined),
	                new ShortcutKey(Keys.P | Keys.Alt, CommandIds.AUD_M_Presentation, TestType.Undefined),
	                new ShortcutKey(Keys.B, CommandIds.AUD_P_Button, TestType.Undefined),
	                new ShortcutKey(Keys.E, CommandIds.AUD_P_Level_Step_Start, TestType.Undefined),
	                new ShortcutKey(Keys.N, CommandIds.AUD_P_Dial_Down1alt, TestType.Undefined),
	                new ShortcutKey(Keys.S, CommandIds.AUD_P_Dial_Up1, TestType.Undefined),
	                new ShortcutKey(Keys.L, CommandIds.AUD_P_Level_Step_Left, TestType.Undefined),
	                new ShortcutKey(Keys.R, CommandIds.AUD_P_Level_Step_Right, TestType.Undefined),
	                new ShortcutKey(Keys.Return, CommandIds.AUD_P_Dial_Up1, TestType.Undefined),
	                new ShortcutKey(Keys.Up, CommandIds.AUD_P_Level_Step_Up, TestType.Undefined),
	                new ShortcutKey(Keys.Down, CommandIds.AUD_P_Level_Step_Down, TestType.Undefined),
	                new ShortcutKey(Keys.Prior, CommandIds.AUD_P_Level_Step_Page_Up, TestType.Undefined),
	                new ShortcutKey(Keys.Next, CommandIds.AUD_P_Level_Step_Page_Down, TestType.Undefined),
	                new ShortcutKey(Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Shift, CommandIds.AUD_M_ShowSPLValue, TestType.Undefined),
	                new ShortcutKey(Keys.E | Keys.Shift, CommandIds.AUD_I_ResponseAccepted, TestType.Undefined),
	                new ShortcutKey(Keys.N | Keys.Shift, CommandIds.AUD_I_CheckNoResponse, TestType.Undefined),
	                new ShortcutKey(Keys.R | Keys.Shift, CommandIds.AUD_I_Refit, TestType.Undefined),
	                new ShortcutKey(Keys.S | Keys.Shift, CommandIds.AUD_I_CheckResponse, TestType.Undefined),
	                new ShortcutKey(Keys.T | Keys.Shift, CommandIds.AUD_I_TestClassification, TestType.Undefined),
	                new ShortcutKey(Keys.T, CommandIds.AUD_I_PrintTestSummary, TestType.Undefined),
	                new ShortcutKey(Keys.Z, CommandIds.AUD_M_ZoomNormalStrip, TestType.Undefined),
	                new ShortcutKey(Keys.X, CommandIds.AUD_I_EAR, TestType.Undefined),
                    new ShortcutKey(Keys.E | Keys.Alt, CommandIds.AUD_M_EndTest, TestType.Undefined)
                };

            return returnObject;
        }

        private List<ShortcutKey> GetDefaultToneDecayShortcuts()
        {
            List<ShortcutKey> returnObject =
                new List<ShortcutKey>()
                {
                    new ShortcutKey(Keys.Left, CommandIds.AUD_I_SwitchLeftRightWhenPuretone, new Command(CommandIds.AUD_I_SwitchLeftRightWhenPuretone), TestType.ToneDecay),
                    new ShortcutKey(Keys.Right, CommandIds.AUD_I_AsirkindWhenPureTone, new Command(CommandIds.AUD_I_AsirkindWhenPureTone), TestType.ToneDecay)

                };

            return returnObject;
        }

        /// <summary>
        /// Entries are written in list order, which after reconciliation puts the added defaults
        /// after the loaded ones. The element name and child path match what LoadShortcuts and
        /// LoadShortcutsToList select.
        /// </summary>
        internal void saveAsXML(XmlElement generalSettingsElement)
        {
            XmlElement shortcutKeys = XmlHelper.AddElement(generalSettingsElement, "PCShortcutKeys");
            foreach (ShortcutKey item in functionKeyShortcuts)
            {
                item.Save(shortcutKeys);
            }
        }

        /// <summary>
        /// The caches are cleared before the write. IndexOf returns -1 when no stored entry equals
        /// value, and the indexer then throws ArgumentOutOfRangeException with the caches already
        /// empty.
        /// </summary>
        public void UpdateShortcut(ShortcutKey value)
        {
            dictionarys.Clear();
            dictionarysIds.Clear();
            functionKeyShortcuts[functionKeyShortcuts.IndexOf(value)] = value;
        }

        /// <summary>
        /// Resets every entry of every type and drops both caches. Reconciliation does not run
        /// again, so the set of entries stays as the last load left it.
        /// </summary>
        public void RestoreToDefaultShortcuts()
        {
            dictionarys.Clear();
            dictionarysIds.Clear();
            foreach (ShortcutKey item in functionKeyShortcuts)
            {
                item.CustomValue = "";
            }
        }

        /// <summary>
        /// The file gets a root IAShortcuts, a main child under it and then the PCShortcutKeys
        /// element. That is the layout ImportShortcuts expects when it selects main under the root.
        /// </summary>
        public void SaveShortcutsToFile(string file)
        {
            XmlDocument document = XmlHelper.CreateDocument("IAShortcuts");

            //Set the top xml element
            XmlElement element = XmlHelper.AddElement(document.DocumentElement, "main");

            //Call the save function
            saveAsXML(element);

            //Save the xml doc as a file
            document.Save(file);
        }

        /// <summary>
        /// Checks run in this order: a restricted key; for a specific type, a key the common set
        /// uses; for the common set, a key used by any type; otherwise a key used within the same
        /// type. Example: F1 for Tone is refused because of the common F1 entry, and M for
        /// Undefined is refused because Tone uses M. An entry's own current key also counts as
        /// used.
        /// </summary>
        public bool CheckIfKeyValid(TestType testType, Keys keyData)
        {
            if (restrictedKeys.Contains(keyData))
                return false;

            if (testType != TestType.Undefined && functionKeyShortcuts.Where(Q => Q.KeyType == TestType.Undefined && Q.GetUsedShortcutKey == keyData).Count() != 0)
                return false;

            if (testType == TestType.Undefined)
                return functionKeyShortcuts.Where(Q => Q.GetUsedShortcutKey == keyData).Count() == 0;

            return functionKeyShortcuts.Where(Q => Q.KeyType == testType && Q.GetUsedShortcutKey == keyData).Count() == 0;
        }

        /// <summary>
        /// Searches every type, unlike the overload that takes a TestType.
        /// </summary>
        public bool CheckIfKeyIsUsed(Keys keyData)
        {
            return !(functionKeyShortcuts.Where(Q => Q.GetUsedShortcutKey == keyData).Count() == 0);
        }

        /// <summary>
        /// FirstOrDefault yields null for an unused key, and reading KeyType then throws
        /// NullReferenceException, so callers must check CheckIfKeyIsUsed(Keys) first. When the key
        /// is used in several types, the type of the first entry in list order is returned.
        /// </summary>
        public TestType CheckWhereKeyIsUsed(Keys keyData)
        {
            return functionKeyShortcuts.Where(Q => Q.GetUsedShortcutKey == keyData).FirstOrDefault().KeyType;
        }

        /// <summary>
        /// Reports only a clash with the common set. It always returns false for TestType.Undefined, and
        /// a clash inside the same test type is not reported.
        /// </summary>
        public bool CheckIfKeyIsUsed(TestType testType, Keys keyData)
        {
            if (testType != TestType.Undefined && functionKeyShortcuts.Where(Q => Q.KeyType == TestType.Undefined && Q.GetUsedShortcutKey == keyData).Count() != 0)
                return true;

            return false;
        }

        public bool CheckIfKeyIsRestricted(Keys keyData)
        {
            return restrictedKeys.Contains(keyData);
        }


        /// <summary>
        /// Only custom values are taken from the file. An imported entry updates the first stored
        /// entry with the same type and command id whose value differs, and imported entries with
        /// no such match are ignored. No entry is added or removed, no reconciliation or duplicate
        /// check runs, and the caches are cleared after all updates.
        /// </summary>
        public void ImportShortcuts(string fileName)
        {
            XmlDocument loadedDocument = new XmlDocument();
            // XmlDocument.Load throws for a missing file or malformed XML, before any entry is
            // changed.
            loadedDocument.Load(fileName);
            XmlElement settingsElement = XmlHelper.SelectSingleNode(loadedDocument.DocumentElement, "main");
            List<ShortcutKey> loadedList = LoadShortcutsToList(settingsElement);

            foreach (var shortcutKey in loadedList)
            {
                ShortcutKey loadedKey = functionKeyShortcuts.Where(Q => Q.KeyType == shortcutKey.KeyType && Q.Key == shortcutKey.Key && Q.CustomValue != shortcutKey.CustomValue).FirstOrDefault();
                if (loadedKey != null)
                    loadedKey.CustomValue = shortcutKey.CustomValue;
            }
            dictionarys.Clear();
            dictionarysIds.Clear();
        }

        /// <summary>
        /// load the shortcuts keys from an xml element
        /// </summary>
        internal List<ShortcutKey> LoadShortcutsToList(XmlElement settingsElement)
        {
            // Parses the same PCShortcutKeys/Shortcut layout as LoadShortcuts but into a new list,
            // leaving the manager's list and caches untouched. With no Shortcut elements the
            // result is an empty list.
            List<ShortcutKey> returnObject = new List<ShortcutKey>();

            // get the list of shortcut children
            if (XmlHelper.SelectNodes(settingsElement, "PCShortcutKeys/Shortcut") != null && XmlHelper.SelectNodes(settingsElement, "PCShortcutKeys/Shortcut").Count > 0)
            {
                XmlNodeList shortcuts = XmlHelper.SelectNodes(settingsElement, "PCShortcutKeys/Shortcut");
                ShortcutKey loadingshortcutKey;
                foreach (XmlNode shortcut in shortcuts)
                {
                    loadingshortcutKey = new ShortcutKey((XmlElement)shortcut);
                    returnObject.Add(loadingshortcutKey);
                }
            }

            return returnObject;
        }
    }
}
