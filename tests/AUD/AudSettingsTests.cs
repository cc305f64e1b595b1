using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.AUDUIControls;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.XmlTools;

namespace Tests.AUD
{
    /// <summary>
    /// The AUD settings as the module keeps them: the user settings file with its shortcut keys,
    /// and a protocol whose per-test setups, keyboard maps and overlays are edited and written to
    /// the session settings and read back.
    /// </summary>
    public class AudSettingsTests
    {
        [Fact]
        public void TheShippedUserSettingsGainTheDefaultShortcutKeysOnTheFirstLoad()
        {
            string folder = Path.Combine(Path.GetTempPath(), "aud-settings-" + Guid.NewGuid());
            // Saving the settings also writes the shared symbol selection.
            using (new ProgramData(Path.Combine("Evrovex", "Common", "Symbols")))
            {
                try
                {
                    Directory.CreateDirectory(Path.Combine(folder, "AUD"));
                    File.Copy(Repo.Path("data", "ZALNERO.AUD.SettingsData", "UserSettings.xml"), Path.Combine(folder, "AUD", "UserSettings.xml"));

                    var first = new GeneralSettings();
                    Assert.True(first.LoadSettings(folder));
                    Assert.Contains("PCShortcutKeys", File.ReadAllText(Path.Combine(folder, "AUD", "UserSettings.xml")));

                    // A second start reads the saved keys: the left arrow switches the ear in tone
                    // tests, F-keys and the like are common to all tests.
                    var second = new GeneralSettings();
                    second.LoadSettings(folder);
                    Assert.Equal(CommandIds.AUD_I_SwitchLeftRightWhenPuretone, second.CurrentShortCutManager.GetShortcutDictionaryIds(TestType.Tone)[Keys.Left]);
                    Assert.Equal(CommandIds.AUD_I_Speech_HideNonSounding, second.CurrentShortCutManager.GetShortcutDictionaryIds(TestType.Speech)[Keys.N]);
                    Assert.Equal("International", second.SymbolScheme);
                }
                finally
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void AProtocolEditedInTheOverlayEditorReadsBackFromItsSettings()
        {
            var protocol = new Protocol();
            protocol.ToneSettings.FletcherFrequencies = new System.Collections.Generic.List<int> { 500, 1000, 2000, 4000 };
            protocol.SpeechSettings.CommentWR1 = "List 1, female voice";
            protocol.WeberSettings.AudiometerKeyboardSettings.AddCommand(Key.UnknownIndex4,
                new Command(CommandIds.MoveBothCursorsToLeft, new[] { CommandIds.EvokeMale, CommandIds.EvokeFemale }));

            // The classification editor adds a band to the edited copy of the bands.
            ClassificationSetup bands = protocol.ToneSettings.ClassificationsAreasList;
            int before = bands.setupDataClone.Count;
            using (var editor = new ClassificationContainer())
            {
                editor.SetupClassificationAreas(bands);
                Button add = editor.Controls.Find("btnAddNewClassification", true).OfType<Button>().Single();
                add.PerformClick();
            }
            Assert.Equal(before + 1, bands.setupDataClone.Count);

            XmlDocument document = XmlHelper.CreateDocument("Session");
            protocol.GetSettingsAsXml(XmlHelper.AddElement(document.DocumentElement, "Settings"), false, null);
            var loaded = new Protocol();
            loaded.Load(document.DocumentElement);

            Assert.Equal(new[] { 500, 1000, 2000, 4000 }, loaded.ToneSettings.FletcherFrequencies);
            Assert.Equal("List 1, female voice", loaded.SpeechSettings.CommentWR1);
            Command command = loaded.WeberSettings.AudiometerKeyboardSettings.GetCommands(Key.UnknownIndex4).Single();
            Assert.Equal(CommandIds.MoveBothCursorsToLeft, command.Id);
            Assert.Equal(CommandIds.EvokeFemale, command.GetNextIterator(CommandIds.EvokeMale));
            // The saved bands are the edited ones, and the overlay draws them once read back.
            Assert.Equal(before + 1, loaded.ToneSettings.ClassificationsAreasList.setupData.Count);
        }

        [Fact]
        public void AnOlderHlsSetupWithTheRightEqualizedEarphoneLoadsAsTheRightEar()
        {
            // An older file names the headset under "HlsDefaultHeadset" and has no "DefaultOutput".
            XmlDocument document = XmlHelper.CreateDocument("HLS");
            new HLSSetup().GetSettingsAsXml(document.DocumentElement);
            XmlElement output = XmlHelper.SelectSingleNode(document.DocumentElement, "DefaultOutput");
            document.DocumentElement.RemoveChild(output);
            XmlHelper.AddElement(document.DocumentElement, "HlsDefaultHeadset", OutputChannel.HfHlsRight.ToString());

            var loaded = new HLSSetup();
            loaded.LoadSettings(document.DocumentElement);

            Assert.Equal(OutputChannel.Right, loaded.HlsDefaultHeadset);
        }
    }
}
