/*
 * Holds, per keyboard key, an ordered list of Command objects for one test type, and reads and
 * writes that map as XML. Load fills the map from a saved AudiometerKeyboardSettings element, or
 * from built-in per-test-type defaults when that element is absent. Save writes the same shape
 * back, and Clone copies an instance by running Save into a scratch element and then Load from it.
 * AddCommand and RemoveCommand edit the map at run time, raise SettingsChanged and then call the
 * observers registered for the edited key. IteratorAdded and IteratorRemoved events of commands
 * read by Load or passed to AddCommand are also forwarded as SettingsChanged.
 */
using System.Collections.Generic;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    /// <summary>
    /// Implements ICloneable through an XML round trip. A clone therefore holds the key map and
    /// test type, but none of the observers, SettingsChanged subscribers or SelectedKey value of
    /// its source.
    /// </summary>
    public class AudiometerKeyboardSettings : System.ICloneable
    {
        /// <summary>
        /// Maps each key to its commands, in the order they were read or added. A key is present
        /// only after Load, SetupDefault or AddCommand put it there. RemoveCommand can leave a key
        /// mapped to an empty list, which GetCommands then returns as is.
        /// </summary>
        private readonly Dictionary<Key, IList<Command>>
            keyMap = new Dictionary<Key, IList<Command>>();

        /// <summary>
        /// Per-key callbacks that run after AddCommand or RemoveCommand changes that key's list.
        /// They are kept apart from keyMap: Load clears only keyMap, so registrations survive a
        /// reload, and an observer can be registered for a key that has no commands yet.
        /// </summary>
        private readonly Dictionary<Key, IList<CommandListChangedDelegate>>
            observers = new Dictionary<Key, IList<CommandListChangedDelegate>>();

        /// <summary>
        /// Chooses which defaults SetupDefault builds; Clone passes it on to the copy.
        /// </summary>
        private TestType testType;

        /// <summary>
        /// Starts with an empty key map; nothing is loaded or defaulted until Load is called.
        /// </summary>
        public AudiometerKeyboardSettings(TestType testType)
        {
            this.testType = testType;
        }

        public TestType TestType
        {
            get { return testType; }
            // Setting it does not rebuild keyMap. The new value only matters at the next Load that
            // finds no saved settings, or in a later Clone.
            set { testType = value; }
        }

        /// <summary>
        /// Replaces the key map from XML under root, with three outcomes. No
        /// AudiometerKeyboardSettings child gives the test-type defaults. A child with no Key
        /// elements gives an empty map, not the defaults. Otherwise there is one entry per Key
        /// element. Neither SettingsChanged nor the observers are raised here.
        /// </summary>
        public void Load(XmlElement root)
        {
            // Must come before SetupDefault and the Add calls below, because Dictionary.Add throws
            // on a key already present.
            keyMap.Clear();

            XmlElement settingsNode = XmlHelper.SelectSingleNode(root, "AudiometerKeyboardSettings");
            if (settingsNode == null)
            {
                SetupDefault();
                return;
            }

            XmlNodeList xmlNodeList = XmlHelper.SelectNodes(settingsNode, "Key");
            if (xmlNodeList == null)
            {
                return;
            }
            foreach (XmlElement node in xmlNodeList)
            {
                // The name attribute must be a Key member name, as Save writes it with ToString.
                // Enum.Parse throws ArgumentException for a missing or unknown name, leaving the
                // map holding only the keys parsed before it.
                var key = (Key)System.Enum.Parse(typeof(Key), node.GetAttribute("name"));
                // Two Key elements with the same name make this Add throw ArgumentException.
                keyMap.Add(key, new List<Command>());
                // A Key element with no Command children still gets an entry, mapped to an empty
                // list.
                foreach (XmlElement commandNode in XmlHelper.SelectNodes(node, "Command"))
                {
                    var command = new Command(commandNode);
                    keyMap[key].Add(command);
                    // Hooking both events here lets iterator changes inside a loaded command reach
                    // SettingsChanged through CommandIteratorChanged.
                    command.IteratorAdded += CommandIteratorChanged;
                    command.IteratorRemoved += CommandIteratorChanged;
                }
            }
        }

        /// <summary>
        /// Builds the built-in key map for testType. It runs only from Load, after the map was
        /// cleared. Every key is added at most once across both switches, so no Add here collides;
        /// calling it on a filled map would throw.
        /// </summary>
        private void SetupDefault()
        {
            // These two entries are added for every test type, before either switch runs.
            keyMap.Add(Key.DownWithPatientCommand, new List<Command> { new Command(CommandIds.RaisePatientsVolume) });
            keyMap.Add(Key.UpWithPatientCommand, new List<Command> { new Command(CommandIds.LowerPatientsVolume) });

            // The first switch sets the Left/Right keys; the second sets the UnknownIndex keys.
            // Speech and Tone get no Left/Right entry, and test types not listed get only the two
            // volume keys.
            switch (testType)
            {
                case TestType.Ael:
                case TestType.Bekesy:
                case TestType.Uml:
                    keyMap.Add(Key.Right, new List<Command> { new Command(CommandIds.MoveRightCursor) });
                    keyMap.Add(Key.Left, new List<Command> { new Command(CommandIds.MoveLeftCursor) });
                    break;
                case TestType.Abr:
                    keyMap.Add(Key.Left, new List<Command> { new Command(CommandIds.ChooseUpperLeftTrace) });
                    keyMap.Add(Key.Right, new List<Command> { new Command(CommandIds.ChooseLowerLeftTrace) });
                    break;
                case TestType.Dpoae2:
                    keyMap.Add(Key.Right, new List<Command> { new Command(CommandIds.SelectUpperPrimaryFrequency) });
                    keyMap.Add(Key.Left, new List<Command> { new Command(CommandIds.SelectLowerPrimaryFrequency) });
                    break;
                // Here the Command constructor also takes a list of further CommandIds. The Left
                // and Right lists name the same five curves in the same order.
                case TestType.AutoTymp:
                    keyMap.Add(Key.Left, new List<Command> { new Command(CommandIds.MoveLeftCursorOnTympCurve,
                                                                          new List<CommandIds>
					                        {
												CommandIds.MoveLeftCursorOnComplianceTympCurve,
												CommandIds.MoveLeftCursorOnPressureTympCurve,
												CommandIds.MoveLeftCursorOnEarCanalVolumeTympCurve,
												CommandIds.MoveLeftCursorOnGradientTympCurve,
												CommandIds.MoveLeftCursorOnPeakTympCurve
					                        })
                    });
                    keyMap.Add(Key.Right, new List<Command> { new Command(CommandIds.MoveRightCursorOnTympCurve,
                                                                          new List<CommandIds>
					                        {
												CommandIds.MoveRightCursorOnComplianceTympCurve,
												CommandIds.MoveRightCursorOnPressureTympCurve,
												CommandIds.MoveRightCursorOnEarCanalVolumeTympCurve,
												CommandIds.MoveRightCursorOnGradientTympCurve,
												CommandIds.MoveRightCursorOnPeakTympCurve
					                        })
                    });
                    break;
            }

            // Worked totals, counting the two volume keys: Ael, Uml, Abr and AutoTymp end with 8
            // keys, and Dpoae2 with 7, having no UnknownIndex9. Bekesy ends with 6, Speech with 5
            // and Tone with 4. Any other test type keeps 2.
            switch (testType)
            {
                // Each case below adds only UnknownIndex4, 5, 9 and 10, never Left or Right, so it
                // cannot collide with the first switch.
                case TestType.Ael:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
                                                                          new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeFemale,
												CommandIds.EvokeMale,
												CommandIds.EvokeChild,
												CommandIds.EvokeNoise,
												CommandIds.EvokeLouder,
												CommandIds.EvokeSofter,
												CommandIds.EvokeOnlyActiveEar
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex9, new List<Command> { new Command(CommandIds.MoveBothCursorsToRight,
                                                                          new List<CommandIds>
					                        {
												CommandIds.CreateMarker,
												CommandIds.DeleteMarker,
												CommandIds.SaveSuggestion,
												CommandIds.MaskWithWarble,
												CommandIds.MaskWithNarrowBand,
												CommandIds.MaskWithBroadBand,
												CommandIds.MaskWithSpeechNoise,
												CommandIds.MaskWithWhiteNoise
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex5, new List<Command> { new Command(CommandIds.ShowHidePiaF38Grid,
                                                                          new List<CommandIds>
					                        {
												CommandIds.PatientShowsRight,
												CommandIds.PatientShowsUp,
												CommandIds.PatientShowsLeft,
												CommandIds.PatientShowsDown
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex10, new List<Command> { new Command(CommandIds.IncreaseStepSize,
                                                                          new List<CommandIds>
					                        {
												CommandIds.IncreaseSpeedOfSweepInDirectionRight,
												CommandIds.IncreaseSpeedOfSweepInDirectionUp,
												CommandIds.IncreaseSpeedOfSweepInDirectionLeft,
												CommandIds.IncreaseSpeedOfSweepInDirectionDown,
												CommandIds.DisableBoostDuringActiveMask
					                        })
                    });
                    break;
                case TestType.Speech:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
                                                                          new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeFemale,
												CommandIds.EvokeBothEars
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex5, new List<Command> { new Command(CommandIds.ShowHidePiaF38Grid,
                                                                          new List<CommandIds>
					                        {
												CommandIds.ShowHideAssessmentCurrentGridLine,
												CommandIds.ShowHideAssessmentRecommendedGridLine,
												CommandIds.ShowHideComfortLevelGridLine,
												CommandIds.ShowHideDiscomfortLevelGridLine,
												CommandIds.ShowHideDeadRegionGridLine,
												CommandIds.ShowHideSpeechBananaGridLine
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex10, new List<Command> { new Command(CommandIds.IncreaseStepSize,
                                                                          new List<CommandIds>
					                        {
												CommandIds.ShowNullAlert,
												CommandIds.ShowDeadRegionAlert,
												CommandIds.ShowMaskingAlert,
												CommandIds.ShowCrossHearingAlert,
												CommandIds.ShowUndermaskingAlert,
												CommandIds.ShowReliabilityAlert
					                        })
                    });

                    break;
                case TestType.Uml:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
                                                                          new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeFemale,
												CommandIds.EvokeSofter,
												CommandIds.EvokeOnlyActiveEar
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex9, new List<Command> { new Command(CommandIds.MoveBothCursorsToRight,
                                                                          new List<CommandIds>
					                        {
												CommandIds.CreateMarker,
												CommandIds.DeleteMarker,
                                                CommandIds.MaskWithNarrowBand,
                                                CommandIds.MaskWithBroadBand,
                                                CommandIds.MaskWithWhiteNoise
                                            }) });
                    keyMap.Add(Key.UnknownIndex5, new List<Command> { new Command(CommandIds.ShowHidePiaF38Grid,
                                                                          new List<CommandIds>
					                        {
												CommandIds.PatientShowsRight,
												CommandIds.PatientShowsUp
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex10, new List<Command> { new Command(CommandIds.IncreaseStepSize,
                                                                          new List<CommandIds>
					                        {
												CommandIds.IncreaseSpeedOfSweepInDirectionLeft,
                                                CommandIds.IncreaseSpeedOfSweepInDirectionDown
					                        })
                    });
                    break;
                // Its UnknownIndex5 and UnknownIndex10 lists match the Speech and AutoTymp ones
                // item for item. Each case still builds its own List, so editing one test type's
                // defaults does not change another's.
                case TestType.Dpoae2:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
                                                                          new List<CommandIds>
					                        {
                                                CommandIds.TurnAcousticStimulationOff,
                                                CommandIds.EvokeNoise,
                                                CommandIds.EvokeSpeechNoise
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex5, new List<Command> { new Command(CommandIds.ShowHidePiaF38Grid,
                                                                          new List<CommandIds>
					                        {
												CommandIds.ShowHideAssessmentCurrentGridLine,
												CommandIds.ShowHideAssessmentRecommendedGridLine,
												CommandIds.ShowHideComfortLevelGridLine,
												CommandIds.ShowHideDiscomfortLevelGridLine,
												CommandIds.ShowHideDeadRegionGridLine,
												CommandIds.ShowHideSpeechBananaGridLine
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex10, new List<Command> { new Command(CommandIds.IncreaseStepSize,
                                                                          new List<CommandIds>
					                        {
												CommandIds.ShowNullAlert,
												CommandIds.ShowDeadRegionAlert,
												CommandIds.ShowMaskingAlert,
												CommandIds.ShowCrossHearingAlert,
												CommandIds.ShowUndermaskingAlert,
												CommandIds.ShowReliabilityAlert
                                            }) });
                    break;
                // The UnknownIndex4 and UnknownIndex9 lists for Abr equal the Ael ones. Its
                // UnknownIndex5 and UnknownIndex10 lists differ, adding normal-hearing grid line
                // and overmasking alert items.
                case TestType.Abr:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeFemale,
												CommandIds.EvokeMale,
												CommandIds.EvokeChild,
												CommandIds.EvokeNoise,
												CommandIds.EvokeLouder,
												CommandIds.EvokeSofter,
												CommandIds.EvokeOnlyActiveEar
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex9, new List<Command> { new Command(CommandIds.MoveBothCursorsToRight,new List<CommandIds>
					                        {
												CommandIds.CreateMarker,
												CommandIds.DeleteMarker,
												CommandIds.SaveSuggestion,
												CommandIds.MaskWithWarble,
												CommandIds.MaskWithNarrowBand,
												CommandIds.MaskWithBroadBand,
												CommandIds.MaskWithSpeechNoise,
												CommandIds.MaskWithWhiteNoise
                                                }) });
                    keyMap.Add(Key.UnknownIndex5, new List<Command> { new Command(CommandIds.ShowHidePiaF38Grid,new List<CommandIds>
					                        {
												CommandIds.PatientShowsDown,
												CommandIds.ShowHideAssessmentCurrentGridLine,
												CommandIds.ShowHideAssessmentRecommendedGridLine,
												CommandIds.ShowHideComfortLevelGridLine,
												CommandIds.ShowHideDiscomfortLevelGridLine,
												CommandIds.ShowHideNormalHearingGridLine,
												CommandIds.ShowHideDeadRegionGridLine,
												CommandIds.ShowHideSpeechBananaGridLine
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex10, new List<Command> { new Command(CommandIds.IncreaseStepSize,new List<CommandIds>
					                        {
												CommandIds.IncreaseSpeedOfSweepInDirectionDown,
												CommandIds.ShowNullAlert,
												CommandIds.ShowDeadRegionAlert,
												CommandIds.ShowMaskingAlert,
												CommandIds.ShowCrossHearingAlert,
												CommandIds.ShowOvermaskingAlert,
												CommandIds.ShowUndermaskingAlert,
												CommandIds.ShowReliabilityAlert
					                        })
                    });
                    break;
                case TestType.AutoTymp:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
											new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeFemale,
												CommandIds.EvokeSofter,
												CommandIds.EvokeOnlyActiveEar
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex9, new List<Command> { new Command(CommandIds.MoveBothCursorsToRight,
                                                                          new List<CommandIds>
					                        {
												CommandIds.CreateMarker,
												CommandIds.DeleteMarker,
												CommandIds.MaskWithNarrowBand,
                                                CommandIds.MaskWithBroadBand
                                            }) });
                    keyMap.Add(Key.UnknownIndex5, new List<Command> { new Command(CommandIds.ShowHidePiaF38Grid,
                                                            new List<CommandIds>
					                        {
												CommandIds.ShowHideAssessmentCurrentGridLine,
												CommandIds.ShowHideAssessmentRecommendedGridLine,
												CommandIds.ShowHideComfortLevelGridLine,
												CommandIds.ShowHideDiscomfortLevelGridLine,
												CommandIds.ShowHideDeadRegionGridLine,
												CommandIds.ShowHideSpeechBananaGridLine
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex10, new List<Command> { new Command(CommandIds.IncreaseStepSize,
                                                            new List<CommandIds>
					                        {
												CommandIds.ShowNullAlert,
												CommandIds.ShowDeadRegionAlert,
												CommandIds.ShowMaskingAlert,
												CommandIds.ShowCrossHearingAlert,
												CommandIds.ShowUndermaskingAlert,
												CommandIds.ShowReliabilityAlert
					                        })
                    });
                    break;
                // Bekesy gets only UnknownIndex4 and UnknownIndex9 here, each with a two-item
                // list.
                case TestType.Bekesy:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
                                                                          new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeSofter
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex9, new List<Command> { new Command(CommandIds.MoveBothCursorsToRight,
                                                                          new List<CommandIds>
					                        {
                                                CommandIds.DeleteMarker,
                                                CommandIds.MaskWithBroadBand
					                        })
                    });
                    break;
                case TestType.Tone:
                    keyMap.Add(Key.UnknownIndex4, new List<Command> { new Command(CommandIds.MoveBothCursorsToLeft,
                                                                          new List<CommandIds>
					                        {
												CommandIds.TurnAcousticStimulationOff,
												CommandIds.EvokeFemale,
												CommandIds.EvokeNoise,
												CommandIds.EvokeLouder,
												CommandIds.EvokeSofter,
												CommandIds.EvokeOnlyActiveEar
					                        })
                    });
                    keyMap.Add(Key.UnknownIndex9, new List<Command> { new Command(CommandIds.MoveBothCursorsToRight,
                                                                          new List<CommandIds>
					                        {
												CommandIds.CreateMarker,
												CommandIds.DeleteMarker,
												CommandIds.SaveSuggestion,
												CommandIds.MaskWithWarble,
												CommandIds.MaskWithNarrowBand,
												CommandIds.MaskWithBroadBand,
												CommandIds.MaskWithWhiteNoise
					                        })
                    });
                    break;
            }
        }

        /// <summary>
        /// Writes an AudiometerKeyboardSettings element under root, with one Key element per map
        /// entry, named by the enum's ToString so that Load can parse it back. A key holding an
        /// empty list still produces a Key element, and an empty map still produces the settings
        /// element. A later Load of that output therefore restores an empty map rather than the
        /// defaults.
        /// </summary>
        public void Save(XmlElement root)
        {
            XmlElement settings = XmlHelper.AddElement(root, "AudiometerKeyboardSettings");

            foreach (KeyValuePair<Key, IList<Command>> keyValuePair in keyMap)
            {
                XmlElement xmlElement = XmlHelper.AddElement(settings, "Key");
                XmlHelper.AddAttribute(xmlElement, "name", keyValuePair.Key.ToString());
                foreach (Command command in keyValuePair.Value)
                {
                    // Each command writes its own XML inside the Key element. Load reads back only
                    // child elements named Command, so the two must agree.
                    command.SaveTo(xmlElement);
                }
            }
        }

        /// <summary>
        /// For a mapped key, returns the live stored list, so later AddCommand or RemoveCommand
        /// calls show through it. An unmapped key gets a new, unstored empty list on each call.
        /// </summary>
        public IEnumerable<Command> GetCommands(Key key)
        {
            if (!keyMap.ContainsKey(key))
            {
                return new List<Command>();
            }
            return keyMap[key];
        }

        /// <summary>
        /// Appends the command to the key's list, creating the list on first use. The effects come
        /// in this order: the list changes, SettingsChanged fires, the command's iterator events
        /// are hooked, then this key's observers run. Adding the same instance twice stores it
        /// twice and hooks its events twice, so one iterator change then raises SettingsChanged
        /// twice.
        /// </summary>
        public void AddCommand(Key key, Command command)
        {
            if (keyMap.ContainsKey(key))
            {
                keyMap[key].Add(command);
            }
            else
            {
                keyMap.Add(key, new List<Command> { command });
            }

            if (SettingsChanged != null)
            {
                SettingsChanged();
            }

            command.IteratorAdded += CommandIteratorChanged;
            command.IteratorRemoved += CommandIteratorChanged;

            // Observers are per key, so callbacks registered for other keys are not called. An
            // observer must not add or remove observers for this key while it runs. That list is
            // being enumerated, and List enumeration then throws InvalidOperationException.
            if (!observers.ContainsKey(key))
            {
                return;
            }
            foreach (CommandListChangedDelegate observer in observers[key])
            {
                observer();
            }
        }

        /// <summary>
        /// The iterator value is ignored. Any added or removed iterator on a hooked command is
        /// reported only as a general SettingsChanged.
        /// </summary>
        private void CommandIteratorChanged(CommandIds iterator)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged();
            }
        }

        /// <summary>
        /// Does nothing, and raises no events, when the key is unmapped or its list does not
        /// contain the command as List.Contains judges it. Otherwise it removes the first matching
        /// entry, unhooks one subscription of each iterator event, raises SettingsChanged and then
        /// runs this key's observers. Removing the last command leaves the key mapped to an empty
        /// list.
        /// </summary>
        public void RemoveCommand(Key key, Command command)
        {
            if (!keyMap.ContainsKey(key))
            {
                return;
            }
            if (!keyMap[key].Contains(command))
            {
                return;
            }
            keyMap[key].Remove(command);
            command.IteratorAdded -= CommandIteratorChanged;
            command.IteratorRemoved -= CommandIteratorChanged;

            if (SettingsChanged != null)
            {
                SettingsChanged();
            }

            if (!observers.ContainsKey(key))
            {
                return;
            }
            foreach (CommandListChangedDelegate observer in observers[key])
            {
                observer();
            }
        }

        /// <summary>
        /// Creates the key's observer list on first use. Duplicates are not checked, so a delegate
        /// added twice runs twice per change.
        /// </summary>
        public void AddObserver(Key key, CommandListChangedDelegate commandListChangedDelegate)
        {
            if (!observers.ContainsKey(key))
            {
                observers.Add(key, new List<CommandListChangedDelegate>());
            }
            observers[key].Add(commandListChangedDelegate);
        }

        /// <summary>
        /// Removes one occurrence, judged by delegate equality, so a delegate added twice needs two
        /// calls. An emptied list stays in the dictionary.
        /// </summary>
        public void RemoveObserver(Key key, CommandListChangedDelegate commandListChangedDelegate)
        {
            if (!observers.ContainsKey(key))
            {
                return;
            }
            if (!observers[key].Contains(commandListChangedDelegate))
            {
                return;
            }
            observers[key].Remove(commandListChangedDelegate);
        }

        /// <summary>
        /// Raised on every AddCommand, on each RemoveCommand that finds the command, and on
        /// iterator changes of hooked commands. Load, SetupDefault and Clone do not raise it.
        /// </summary>
        public event SettingsChangedDelegate SettingsChanged;

        /// <summary>
        /// Copies by serialization: Save into a scratch element that is never attached to the
        /// document, then Load on a new instance with the same test type. The copy gets its own
        /// Command objects built from the XML, not the source's instances.
        /// </summary>
        public object Clone()
        {
            var result = new AudiometerKeyboardSettings(testType);
            var doc = new XmlDocument();
            // Save always writes the settings element, so result.Load never falls back to defaults
            // here, even when the source map is empty.
            XmlElement root = doc.CreateElement("tmp");
            Save(root);
            result.Load(root);
            return result;
        }

        /// <summary>
        /// Adds to whichever key SelectedKey names, with all the effects of AddCommand. If
        /// SelectedKey was never set, it holds the Key enum's default value.
        /// </summary>
        public void AddCommandToSelectedKey(Command command)
        {
            AddCommand(SelectedKey, command);
        }

        /// <summary>
        /// Load, Save and Clone do not use it, so it is neither persisted nor copied.
        /// </summary>
        public Key SelectedKey { get; set; }
    }
}
