/*
 * Drives the ABRIS module through its tab with xUnit facts. Most facts build an AbrisHost whose
 * prepare callback sets the transducer and guidance before the module starts, then click controls
 * found by name and assert on labels, on the TestManager and its session, and on the stored
 * sessions and user settings XML. Callbacks for a dialog are registered with UiPump.WhenShown, and
 * message-box answers with UiPump.AnswerMessageBox, before the click that raises them; the
 * assertions after that click read what the callbacks captured. Within one host the order of
 * RunTest calls decides whether a fact sees the passing run or the referring one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.SettingsUI;
using ZALNERO.ABRIS.TestUI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;

namespace Tests.ABRIS
{
    /// <summary>
    /// The ABRIS module's jobs from its tab, on simulated hardware: the simulation replays a passing
    /// test first and a referring one next, and monitors electrodes and probe in between.
    /// </summary>
    public class ABRISModuleTests
    {
        /// <summary>
        /// Milliseconds RunTest and the stop test wait for a test to end or for data: 60000 ms is
        /// one minute.
        /// </summary>
        private const int TestTime = 60000;

        /// <summary>
        /// A known transducer and no intro guidance, so a start goes straight to the test.
        /// </summary>
        internal static void Ready(TestManager tm, TransducerChoiceEnum transducer)
        {
            // Sets the same transducer choice for the module; with intro guidance off as well, a
            // start click runs the test at once instead of opening a dialog first.
            tm.SetTransducer(transducer);
            tm.SettingHolderObj.GeneralSettings.showIntroductionDialog = false;
        }

        /// <summary>
        /// Picks a protocol by its shown name in the tab's list and checks that the settings holder
        /// took it as current. A name missing from the list gives IndexOf -1, which clears the
        /// selection, so the Assert fails instead of a wrong protocol being tested.
        /// </summary>
        internal static void SelectProtocol(AbrisHost host, string name)
        {
            ComboBox combo = host.Find<ComboBox>("comboBoxProtocols");
            combo.SelectedIndex = combo.Items.IndexOf(name);
            Assert.Equal(name, host.TestManager.SettingHolderObj.ProtocolSettings.testname);
        }

        /// <summary>
        /// Starts a test on one ear choice and waits for it to end. The ear is part of the radio
        /// button's name, so "Right", "Left" and "Both" select radioButtonRight, radioButtonLeft
        /// and radioButtonBoth.
        /// </summary>
        internal static void RunTest(AbrisHost host, string ear)
        {
            host.Find<RadioButton>("radioButton" + ear).Checked = true;
            host.Find<Button>("startButton1").PerformClick();
            // The start click must leave the module running; if not, the wait below would pass at
            // once and hide the failure.
            Assert.True(host.TestManager.IsRunning, "the test runs");
            Assert.True(UiPump.WaitFor(() => !host.TestManager.IsRunning, TestTime), "the test ends");
            // Pumps 200 ms more after the end, so that result labels set after IsRunning drops are
            // in place when the caller reads them.
            UiPump.Pump(200);
        }

        /// <summary>
        /// The shown controls that stick out of their group or window, or that carry a
        /// placeholder caption such as "Label1".
        /// </summary>
        private static string[] BadlyLaidOut(Control parent)
        {
            // Collects the names of offending controls from this level and, by recursion, from
            // every visible GroupBox or Panel inside it.
            var bad = new List<string>();
            foreach (Control c in parent.Controls)
            {
                // A hidden control is skipped together with its children, since the recursion
                // below is never reached for it.
                if (!c.Visible)
                    continue;
                // Bounds are in the parent's client coordinates, so a control sticking out past
                // any client edge fails Contains. The pattern is case-sensitive and needs trailing
                // digits: "Label1" and "Groupbox12" match, "Label" and "label1" do not.
                if (!parent.ClientRectangle.Contains(c.Bounds) || Regex.IsMatch(c.Text, @"^(Label|Groupbox)\d+$"))
                    bad.Add(c.Name);
                if (c is GroupBox || c is Panel)
                    bad.AddRange(BadlyLaidOut(c));
            }
            return bad.ToArray();
        }

        /// <summary>
        /// The user protocol file under the host's settings path; the facts load it as XML to check
        /// what setup saved.
        /// </summary>
        private static string UserSettingsFile
        {
            get { return Path.Combine(AbrisHost.SettingsPath, "ABRIS", ABRISConstants.userProtocolname); }
        }

        /// <summary>
        /// Ear cups, then both ears in one run: the first simulated run passes, so each ear's label
        /// and session result read PASS, the last right-ear point's Y is at least 100, and the
        /// unsaved data enables Save.
        /// </summary>
        [Fact]
        public void ScreeningBothEarsAtOnceEndsWithAPassOnEachEar()
        {
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                SelectProtocol(host, "Click 35 dB nHL");
                RunTest(host, "Both");

                Assert.Equal("PASS", host.Find<Label>("labelRightResult").Text);
                Assert.Equal("PASS", host.Find<Label>("labelLeftResult").Text);
                Session session = host.TestManager.CurrentSession;
                Assert.Equal(TestResult.PASS, session.RightResult.Hi_or_both);
                Assert.Equal(TestResult.PASS, session.LeftResult.Hi_or_both);
                Assert.True(session.DataRightHi.Last().Y >= 100);
                Assert.True(host.Find<Button>("iconButtonSave").Enabled);
                Assert.True(((IModule)host.Module).HasUnsavedData);
            }
        }

        /// <summary>
        /// No start click here: the tab monitors electrodes and probe on its own, and the fact
        /// waits up to 10 s for the vertex label to leave its "-" placeholder and the probe to
        /// report OK.
        /// </summary>
        [Fact]
        public void ElectrodeImpedancesAndProbeAreCheckedBeforeTheTest()
        {
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.IOW)))
            {
                Label vertex = host.Find<Label>("labelElectrode1");
                Label probe = host.Find<Label>("labelProbeStatus");
                Assert.True(UiPump.WaitFor(() => vertex.Text != "Vertex: -" && probe.Text == "Probe OK", 10000),
                    "electrodes: " + vertex.Text + ", probe: " + probe.Text);
                Assert.Equal(ABRISConstants.PassColor, vertex.ForeColor);
                // The first three impedances read must all be positive.
                Assert.True(host.TestManager.LastImpedances.Take(3).All(i => i > 0));
                // The device reports Ohm; the screen shows kOhm.
                Assert.Matches(@"^Vertex: [1-9]\d*\.\d kOhm$", vertex.Text);
                // The check alone must not have started a test.
                Assert.False(host.TestManager.IsRunning);
            }
        }

        /// <summary>
        /// Both transducers are Unknown and the intro dialog is on, so one start click must first
        /// ask for the transducer and then show the guidance.
        /// </summary>
        [Fact]
        public void StartWithoutTransducerAsksForItAndShowsTheGuidance()
        {
            // Set by the IntroDialog callback; asserted after the click to prove the guidance
            // appeared.
            bool guidanceShown = false;
            using (var host = new AbrisHost(prepare: tm =>
            {
                GeneralSettings gs = tm.SettingHolderObj.GeneralSettings;
                gs.LeftTransducer = gs.GetTransducerObj(TransducerType.Unknown, EarSide.Left);
                gs.RightTransducer = gs.GetTransducerObj(TransducerType.Unknown, EarSide.Right);
                gs.showIntroductionDialog = true;
                // Turns on the first intro image, so the guidance has something to show.
                gs.guidanceSettings.introImageShow[0] = true;
            }))
            {
                // The choice lists inserts, headsets, probe and ear cups; the probe is the third.
                UiPump.WhenShown<TransducerChoice>(choice =>
                    UiPump.Click(choice.Controls.OfType<TransducerChoiceButton>().Single(b => b.Index == 2)));
                // Records that the guidance appeared and closes it with OK so the start can go on.
                UiPump.WhenShown<IntroDialog>(intro =>
                {
                    guidanceShown = true;
                    ((Button)intro.Controls.Find("buttonOK", true).Single()).PerformClick();
                });
                // Both callbacks above are registered before this click, because the transducer
                // choice and the guidance open from it.
                host.Find<Button>("startButton1").PerformClick();

                GeneralSettings settings = host.TestManager.SettingHolderObj.GeneralSettings;
                // Index 2 in the choice is stored as IOW for both ears, though only one button was
                // clicked.
                Assert.Equal(TransducerType.IOW, settings.LeftTransducer.transducer);
                Assert.Equal(TransducerType.IOW, settings.RightTransducer.transducer);
                Assert.True(guidanceShown);
                Assert.True(host.TestManager.IsRunning);

                // A second start click stops the running test, so the host is disposed with
                // nothing running.
                host.Find<Button>("startButton1").PerformClick();
                Assert.True(UiPump.WaitFor(() => !host.TestManager.IsRunning, 5000));
            }
        }

        /// <summary>
        /// A new protocol copied from the current one is saved and becomes current; Apply and then
        /// Cancel on it keep it current with the applied rejection, the one to load at the next start.
        /// </summary>
        [Fact]
        public void ProtocolSetupSavesANewProtocolCopiedFromTheCurrentOneAndKeepsItCurrentAfterApplyThenCancel()
        {
            // Ear cups are set, though this fact runs no test.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                // The copy is to be the only own protocol.
                foreach (ProtocolSettings own in host.TestManager.SettingHolderObj.GetProtocols().Where(p => p.type != ProtocolType.FACTORY).ToList())
                    host.TestManager.SettingHolderObj.RemoveProtocol(own.testname);
                SelectProtocol(host, "Chirp 35 dB nHL");
                string copyName = "Chirp 35 dB nHL Copy";

                // Filled inside the dialog callback and checked after the setup click returns,
                // when the dialog has closed.
                string[] badlyLaidOut = null;
                UiPump.WhenShown<SettingsDialog>(dialog =>
                {
                    badlyLaidOut = BadlyLaidOut(dialog);
                    // The answer is set up before New, for the question New asks; with Yes the new
                    // protocol is a copy of the current chirp one, as the stimulus assertion below
                    // shows.
                    UiPump.AnswerMessageBox("Yes");
                    ((Button)dialog.Controls.Find("newButton", true).Single()).PerformClick();
                    ((Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
                });
                // Runs the callback above on the settings dialog this click opens.
                host.Find<Button>("iconButtonSetup").PerformClick();

                Assert.Empty(badlyLaidOut);
                ComboBox protocols = host.Find<ComboBox>("comboBoxProtocols");
                Assert.Equal(copyName, protocols.SelectedItem);
                ProtocolSettings current = host.TestManager.SettingHolderObj.ProtocolSettings;
                Assert.Equal(StimuliType.CHIRP, current.Stimulitype);
                XmlDocument saved = new XmlDocument();
                // The saved file must hold the copy's name, so OK wrote it to disk and not only to
                // memory.
                saved.Load(UserSettingsFile);
                Assert.Contains(copyName, saved.OuterXml);

                // Second visit: a refused rename, a rejection change, a no-op edit and a real
                // rename, each followed by Apply in one dialog session.
                UiPump.WhenShown<SettingsDialog>(dialog =>
                {
                    // Keys as the user types them.
                    ComboBox name = (ComboBox)dialog.Controls.Find("testComboBox", true).Single();
                    // Sends keys to the name box as typed input and then pumps 300 ms, so the
                    // dialog sees an edit and not only a changed Text.
                    Action<Keys[]> type = keys =>
                    {
                        name.Focus();
                        foreach (Keys key in keys)
                            UiPump.Key(name, key);
                        UiPump.Pump(300);
                    };
                    Button apply = (Button)dialog.Controls.Find("buttonApply", true).Single();
                    // A rename refused with No (the loss of the changes cancelled) is not saved by the next Apply.
                    type(new[] { Keys.End, Keys.Space, Keys.D2 });
                    // Two answers set up for the Apply below: No to the rename, then Cancel to the
                    // loss of the changes.
                    UiPump.AnswerMessageBox("No");
                    System.Windows.Forms.Timer keep = UiPump.AnswerMessageBox("Cancel");
                    apply.PerformClick();
                    // Disposing the Timer stops it, so an answer Apply did not take cannot reach a
                    // later message box.
                    keep.Dispose();
                    ComboBox rejection = (ComboBox)dialog.Controls.Find("rejectionComboBox", true).Single();
                    // The Apply below stores this rejection; it is checked as rejectionLevel 60
                    // after Cancel closes the dialog.
                    rejection.SelectedIndex = rejection.Items.IndexOf("± 60 µV");
                    apply.PerformClick();
                    // A character typed and taken back with BackSpace is no rename; a rename question answered Yes
                    // would take the name with the character.
                    type(new[] { Keys.End, Keys.D5, Keys.Back });
                    // Here Apply must ask nothing; the Yes is disposed after it, and had a rename
                    // question taken it the name would end in "5" and the assertions below would
                    // fail.
                    System.Windows.Forms.Timer rename = UiPump.AnswerMessageBox("Yes");
                    apply.PerformClick();
                    rename.Dispose();
                    // A name shortened with BackSpace alone is renamed after the question.
                    type(new[] { Keys.End, Keys.Back });
                    UiPump.AnswerMessageBox("Yes");
                    apply.PerformClick();
                    ((Button)dialog.Controls.Find("buttonCancel", true).Single()).PerformClick();
                });
                host.Find<Button>("iconButtonSetup").PerformClick();

                // After Cancel on the applied changes, the list, the current protocol and
                // lastLoadedProtocolGUID must all agree on the renamed protocol with rejection 60.
                SettingHolder settings = host.TestManager.SettingHolderObj;
                string renamed = "Chirp 35 dB nHL Cop";
                Assert.Equal(renamed, protocols.SelectedItem);
                Assert.Equal(60, settings.ProtocolSettings.rejectionLevel);
                Assert.Equal(renamed, settings.GetProtocol(settings.GeneralSettings.lastLoadedProtocolGUID).testname);

                // Exported read-only (Yes), then Apply: the file is read-only, the own protocol stays editable.
                string file = Path.Combine(Path.GetTempPath(), "abris-" + Guid.NewGuid() + ".ptc");
                UiPump.WhenShown<SettingsDialog>(dialog =>
                {
                    // Yes answers the read-only question of the export, and the file dialog gets
                    // the temporary path; both are set up before exportButton is clicked.
                    UiPump.AnswerMessageBox("Yes");
                    UiPump.AnswerFileDialog(file);
                    ((Button)dialog.Controls.Find("exportButton", true).Single()).PerformClick();
                    ((Button)dialog.Controls.Find("buttonApply", true).Single()).PerformClick();
                    ((Button)dialog.Controls.Find("buttonCancel", true).Single()).PerformClick();
                });
                host.Find<Button>("iconButtonSetup").PerformClick();
                // The exported file carries the read-only flag while the protocol in memory stays
                // editable; the file is deleted once read.
                Assert.Contains("<ReadOnly>true</ReadOnly>", File.ReadAllText(file));
                File.Delete(file);
                Assert.False(settings.ProtocolSettings.isReadOnly);

                // Removed, then Apply then Cancel: the protocol the dialog then shows becomes current.
                string shown = null;
                UiPump.WhenShown<SettingsDialog>(dialog =>
                {
                    ((Button)dialog.Controls.Find("removeProtocolButton", true).Single()).PerformClick();
                    // Read right after the removal, before Apply, since the protocol the dialog
                    // shows then is the one expected to become current.
                    shown = dialog.Controls.Find("testComboBox", true).Single().Text;
                    ((Button)dialog.Controls.Find("buttonApply", true).Single()).PerformClick();
                    ((Button)dialog.Controls.Find("buttonCancel", true).Single()).PerformClick();
                });
                host.Find<Button>("iconButtonSetup").PerformClick();

                Assert.Equal(shown, protocols.SelectedItem);
                Assert.Equal(shown, settings.GetProtocol(settings.GeneralSettings.lastLoadedProtocolGUID).testname);
            }
        }

        /// <summary>
        /// The simulated device grants the narrow-band chirp: the factory protocol shows it valid with
        /// its two frequencies, and a copy with another frequency pair is stored.
        /// </summary>
        [Fact]
        public void ProtocolSetupShowsTheNarrowBandChirpAndSavesACopyWithOtherFrequencies()
        {
            // The simulated device grants the narrow-band chirp, so the factory protocol is
            // offered with its valid stimulus.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                SelectProtocol(host, "NB chirp 1 and 4 kHz");
                string copyName = "NB chirp 1 and 4 kHz Copy";
                // Drops a copy with this name, if any, so New gives the copy exactly this name and
                // the Single lookup below finds one node.
                host.TestManager.SettingHolderObj.RemoveProtocol(copyName);

                string stimulus = null;
                string[] badlyLaidOut = null;
                UiPump.WhenShown<SettingsDialog>(dialog =>
                {
                    // Read before New, so it shows the factory protocol's stimulus, expected to be
                    // the valid narrow-band chirp text.
                    stimulus = dialog.Controls.Find("stimuliTypeCombo", true).Single().Text;
                    badlyLaidOut = BadlyLaidOut(dialog);
                    // Yes makes New copy the current protocol, keeping NB chirp and its
                    // frequencies.
                    UiPump.AnswerMessageBox("Yes");
                    ((Button)dialog.Controls.Find("newButton", true).Single()).PerformClick();
                    ComboBox second = (ComboBox)dialog.Controls.Find("comboBoxNB2", true).Single();
                    // Replaces the second frequency: the copy goes from 1 and 4 kHz to 1 and 2
                    // kHz, stored as 1000 and 2000.
                    second.SelectedIndex = second.Items.IndexOf("2 kHz");
                    ((Button)dialog.Controls.Find("buttonOK", true).Single()).PerformClick();
                    // Should OK refuse the copy and leave the dialog open, this ends it, so the test fails instead of waiting.
                    dialog.DialogResult = DialogResult.Cancel;
                });
                // The callback closes the dialog with Cancel after OK, so a refused copy ends the
                // dialog and fails the assertions instead of blocking the click.
                host.Find<Button>("iconButtonSetup").PerformClick();

                Assert.Equal(ABRISConstants.GetStimuliTypeString(StimuliType.NBCHIRP, true), stimulus);
                Assert.Empty(badlyLaidOut);
                ProtocolSettings current = host.TestManager.SettingHolderObj.ProtocolSettings;
                Assert.Equal(copyName, current.testname);
                Assert.Equal(StimuliType.NBCHIRP, current.Stimulitype);
                Assert.Equal(new[] { 1000, 2000 }, new[] { current.NBFrequency1, current.NBFrequency2 });
                XmlDocument saved = new XmlDocument();
                saved.Load(UserSettingsFile);
                // Finds the saved protocol node by its ProtocolName child; nodes without one are
                // skipped, and Single fails if none or several carry the copy's name.
                XmlNode stored = saved.DocumentElement.ChildNodes.Cast<XmlNode>().Single(p => p["ProtocolName"] != null && p["ProtocolName"].InnerText == copyName);
                // The stored second frequency must be 2000, under Test, Settings, TypeSettings,
                // ABRIS.
                Assert.Equal("2000", stored["Test"]["Settings"]["TypeSettings"]["ABRIS"]["NBFrequency2"].InnerText);
            }
        }

        /// <summary>
        /// A new protocol's stimulus type changed with the arrow keys lays the dialog out for it:
        /// the frequency boxes for the narrow-band chirp, the Low intensity for the Hi-Lo chirp.
        /// </summary>
        [Fact]
        public void ProtocolSetupLaysOutTheStimulusTypeChosenWithTheArrowKeys()
        {
            // Starts from the broadband chirp, so the stimulus list is moved away from it by keys.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                SelectProtocol(host, "Chirp 35 dB nHL");
                string narrowBand = ABRISConstants.GetStimuliTypeString(StimuliType.NBCHIRP, true);
                string hiLo = ABRISConstants.GetStimuliTypeString(StimuliType.HILOCHIRP, true);

                string[] narrowBandShown = null;
                string[] hiLoShown = null;
                string lowLabel = null;
                var types = new List<string>();
                UiPump.WhenShown<SettingsDialog>(dialog =>
                {
                    // No answers the question New asks; unlike the copy facts, nothing afterwards
                    // is saved.
                    UiPump.AnswerMessageBox("No");
                    ((Button)dialog.Controls.Find("newButton", true).Single()).PerformClick();
                    ComboBox stimulus = (ComboBox)dialog.Controls.Find("stimuliTypeCombo", true).Single();
                    // Names the frequency and second intensity boxes that are visible at call
                    // time; Find(...).Single() fails if a name is missing or repeated in the
                    // dialog.
                    Func<string[]> shown = () => new[] { "comboBoxNB1", "comboBoxNB2", "intensityCombo2" }
                        .Where(name => dialog.Controls.Find(name, true).Single().Visible).ToArray();
                    stimulus.Focus();
                    // One Down key per step from the current index to the narrow-band entry, each
                    // waiting up to 5 s for the index to move by one. If the entry were not below
                    // the start, the loop would not run and the type check below would fail.
                    for (int i = stimulus.SelectedIndex; i < stimulus.Items.IndexOf(narrowBand); i++)
                    {
                        UiPump.Key(stimulus, Keys.Down);
                        UiPump.WaitFor(() => stimulus.SelectedIndex == i + 1, 5000);
                    }
                    types.Add(stimulus.Text);
                    narrowBandShown = shown();
                    // One Up key from the narrow-band entry is expected to land on the Hi-Lo
                    // chirp, the entry just above it.
                    UiPump.Key(stimulus, Keys.Up);
                    UiPump.WaitFor(() => stimulus.Text == hiLo, 5000);
                    types.Add(stimulus.Text);
                    hiLoShown = shown();
                    lowLabel = dialog.Controls.Find("labelIntensityLo", true).Single().Text;
                    // Closes the dialog without OK, so this protocol is not saved.
                    dialog.DialogResult = DialogResult.Cancel;
                });
                host.Find<Button>("iconButtonSetup").PerformClick();

                // Both changes happened, in order: narrow band first, Hi-Lo next.
                Assert.Equal(new[] { narrowBand, hiLo }, types);
                Assert.Equal(new[] { "comboBoxNB1", "comboBoxNB2", "intensityCombo2" }, narrowBandShown);
                // Hi-Lo hides the two frequency boxes but keeps the second intensity, whose label
                // reads "Low".
                Assert.Equal(new[] { "intensityCombo2" }, hiLoShown);
                Assert.Equal("Low", lowLabel);
            }
        }

        [Fact]
        public void TransducerAndGuidanceSetupStoresTheTransducerForBothEars()
        {
            // Starts from headsets with guidance on, so the dialog changes both the transducer and
            // the guidance flag.
            using (var host = new AbrisHost(prepare: tm =>
            {
                Ready(tm, TransducerChoiceEnum.TDH39);
                tm.SettingHolderObj.GeneralSettings.showIntroductionDialog = true;
            }))
            {
                string[] badlyLaidOut = null;
                UiPump.WhenShown<UserGuideSetup>(dialog =>
                {
                    badlyLaidOut = BadlyLaidOut(dialog);
                    ComboBox combo = (ComboBox)dialog.Controls.Find("comboBoxRightTransducer", true).Single();
                    // Only the right ear is set to the probe; the assertions expect both ears to
                    // become IOW.
                    combo.SelectedIndex = combo.Items.IndexOf("Probe");
                    ((CheckBox)dialog.Controls.Find("ShownIntroCheckBox", true).Single()).Checked = false;
                    ((Button)dialog.Controls.Find("OK", true).Single()).PerformClick();
                });
                // Opens the dialog through the menu path Menu, Setup and then the item by its
                // text.
                host.MenuItem("Menu", "Setup", "Transducer and user guide setup...").PerformClick();

                Assert.Empty(badlyLaidOut);
                GeneralSettings settings = host.TestManager.SettingHolderObj.GeneralSettings;
                Assert.Equal(TransducerType.IOW, settings.RightTransducer.transducer);
                Assert.Equal(TransducerType.IOW, settings.LeftTransducer.transducer);
                Assert.False(settings.showIntroductionDialog);
                XmlDocument saved = new XmlDocument();
                saved.Load(UserSettingsFile);
                // The saved XML stores the transducer as "IOW" and the guidance flag as "false".
                Assert.Equal("IOW", saved.DocumentElement["Settings"]["LeftTransducer"].InnerText);
                Assert.Equal("false", saved.DocumentElement["Settings"]["ShowGuidance"].InnerText);

                // Opened again, the dialog shows the stored transducer; Cancel leaves it as it is.
                string shown = null;
                // The reopened dialog must show the probe for the stored IOW, and Cancel must
                // change nothing.
                UiPump.WhenShown<UserGuideSetup>(dialog =>
                {
                    shown = ((ComboBox)dialog.Controls.Find("comboBoxRightTransducer", true).Single()).Text;
                    ((Button)dialog.Controls.Find("Cancel", true).Single()).PerformClick();
                });
                host.MenuItem("Menu", "Setup", "Transducer and user guide setup...").PerformClick();
                Assert.Equal("Probe", shown);
                Assert.Equal(TransducerType.IOW, settings.RightTransducer.transducer);
            }
        }

        [Fact]
        public void SavedSessionIsStoredWithTheClientAndShownAgainFromTheSessionList()
        {
            // The first simulated run passes, so the stored session holds a right-ear PASS.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                SelectProtocol(host, "Click 35 dB nHL");
                RunTest(host, "Right");
                host.Find<Button>("iconButtonSave").PerformClick();

                // Single fails unless exactly one ABRIS session was stored for the client, named
                // with the session prefix.
                ISession stored = host.Database.CurrentClient.GetSessions(ModuleId.ABRIS).Single();
                Assert.StartsWith(ABRISConstants.sessionPreName, stored.Name);
                Assert.False(((IModule)host.Module).HasUnsavedData);
                // Saving clears the unsaved flag and starts a fresh session, so the result label
                // is empty again.
                Assert.Equal("", host.Find<Label>("labelRightResult").Text);

                // The stored session shows the protocol it was tested with, not the current one.
                SelectProtocol(host, "Chirp 35 dB nHL");
                // Two entries: index 1 is the stored session, index 0 the new current one.
                ComboBox sessions = host.Find<ComboBox>("comboBoxSessions");
                Assert.Equal(2, sessions.Items.Count);
                // The stored session shows its PASS and its own protocol, and Start is disabled
                // while it is shown.
                sessions.SelectedIndex = 1;
                Assert.Equal("PASS", host.Find<Label>("labelRightResult").Text);
                Assert.Equal("Click 35 dB nHL", host.Find<Label>("labelProtocolName").Text);
                Assert.False(host.Find<Button>("startButton1").Enabled);
                Assert.Equal(stored.CreateDate, ((IModule)host.Module).Sessions.Single().CreateDate);

                // Back on the current session, Start is enabled again and the selected chirp
                // protocol is shown.
                sessions.SelectedIndex = 0;
                Assert.True(host.Find<Button>("startButton1").Enabled);
                Assert.Equal("Chirp 35 dB nHL", host.Find<Label>("labelProtocolName").Text);
            }
        }

        /// <summary>
        /// The first test on the device: the session keeps the electrodes read after the test, as
        /// the screen shows them (the device reads none during the test).
        /// </summary>
        [Fact]
        public void FirstTestKeepsTheElectrodesShownAfterIt()
        {
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                // The first run on the device; the wait below allows 5 s for the electrodes to be
                // read after it.
                SelectProtocol(host, "Click 35 dB nHL");
                RunTest(host, "Right");
                Assert.True(UiPump.WaitFor(() => host.Find<Label>("labelElectrode1").Text != "Vertex: -", 5000), "electrodes read after the test");

                // The right-ear electrodes kept in the session must match the labels: 3100 becomes
                // 0.001 × 3100 = 3.1 and the label ends in ": 3.1 kOhm". The invariant culture
                // keeps the point as the decimal separator.
                int[] after = host.TestManager.CurrentSession.GetElectrodes(EarSide.Right, false);
                for (int i = 0; i < 3; i++)
                {
                    Assert.EndsWith(": " + (0.001 * after[i]).ToString("0.0", CultureInfo.InvariantCulture) + " kOhm",
                        host.Find<Label>("labelElectrode" + (i + 1)).Text);
                }
            }
        }

        /// <summary>
        /// Leaving the tab and coming straight back, while the simulation still waits in its
        /// electrode check, keeps the check going, and the next test runs to its end.
        /// </summary>
        [Fact]
        public void QuickReturnToTheTabKeepsTheCheckForTheNextTest()
        {
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                IModule module = (IModule)host.Module;
                // Leaving the tab must be allowed; Activate right after brings the tab back while
                // the electrode check is still running.
                Assert.True(module.RequestDeactivate());
                module.Activate();

                SelectProtocol(host, "Click 35 dB nHL");
                // The test must run to its end and pass, so the return did not break the check.
                RunTest(host, "Right");
                Assert.Equal("PASS", host.Find<Label>("labelRightResult").Text);
            }
        }

        /// <summary>
        /// In an outside database host, whose sessions read their tests when loaded, a saved
        /// session shows its result again from the session list.
        /// </summary>
        [Fact]
        public void SessionSavedInTheHostDatabaseShowsItsResultFromTheSessionList()
        {
            // Same steps as the session-list fact, but in the host database from
            // AbrisHost.HostDatabase.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN), database: AbrisHost.HostDatabase()))
            {
                SelectProtocol(host, "Click 35 dB nHL");
                RunTest(host, "Right");
                host.Find<Button>("iconButtonSave").PerformClick();

                host.Find<ComboBox>("comboBoxSessions").SelectedIndex = 1;
                Assert.Equal("PASS", host.Find<Label>("labelRightResult").Text);
            }
        }

        /// <summary>
        /// In an outside database host, a stored session of a module that the suite does not know
        /// keeps its create date, name and settings when it is saved again.
        /// </summary>
        [Fact]
        public void SessionOfAnUnknownModuleKeepsItsDateNameAndSettingsWhenSaved()
        {
            // A host holding one client and no ABRIS module: its single session's settings name a
            // module other than ABRIS.
            var records = new ZALNERO.Titan.TitanMiaDatabase.Example.Host(new ZALNERO.Titan.TitanMiaDatabase.Example.ClientRecord { Id = 1, FirstName = "Ada", LastName = "Example", BirthDate = "05/17/1990" });
            const string settings = "<Session><Platform FirmwareVersion=\"1.0\">Titan</Platform><Module Version=\"1.0\">Otoscope</Module><Settings /></Session>";
            records.Sessions.Add(new ZALNERO.Titan.TitanMiaDatabase.Example.SessionRecord { Host = records, Id = records.NewId(), ClientId = 1,
                CreateDate = "05/10/2024 10:30:00", UpdateDate = "05/10/2024 10:30:00", SessionName = "Otoscopy", SessionSettings = settings });

            // Reads the client's session of an unknown module through the adapter and saves it
            // unchanged.
            new ZenveNo.MiaDatabase.MiaDatabaseAdapter(records).CurrentClient.GetSessions(ModuleId.Invalid).Single().Save();

            // Create date, name and settings must come back unchanged, string for string.
            var stored = records.Sessions.Single();
            Assert.Equal("05/10/2024 10:30:00", stored.CreateDate);
            Assert.Equal("Otoscopy", stored.SessionName);
            Assert.Equal(settings, stored.SessionSettings);
        }

        /// <summary>
        /// A test stopped by hand is incomplete; the simulation's next test (the referring
        /// recording) shows REFER in the refer colour.
        /// </summary>
        [Fact]
        public void StoppedTestIsIncompleteAndAReferringTestShowsRefer()
        {
            // The first simulated run is stopped partway, so the next run, the referring one,
            // gives REFER.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                SelectProtocol(host, "Click 35 dB nHL");
                host.Find<RadioButton>("radioButtonLeft").Checked = true;
                Button start = host.Find<Button>("startButton1");
                start.PerformClick();
                // Waits until at least two left-ear points have arrived, so the stop comes during
                // the test and not before it.
                Assert.True(UiPump.WaitFor(() => host.TestManager.CurrentSession.DataLeftHi.Count >= 2, TestTime));
                // A second click on the start button stops the test; after 200 ms of pumping it
                // must no longer run.
                start.PerformClick();
                UiPump.Pump(200);
                Assert.False(host.TestManager.IsRunning);
                Assert.Equal("INCOMPLETE", host.Find<Label>("labelLeftResult").Text);

                // Set up before the next start, in case that start shows a message box after the
                // incomplete run.
                UiPump.AnswerMessageBox("OK");
                RunTest(host, "Left");
                // REFER is checked on the label, in the panel's colour and in the session result.
                Assert.Equal("REFER", host.Find<Label>("labelLeftResult").Text);
                Assert.Equal(ABRISConstants.ReferColor, host.Find<ZenveNo.UI.Panel>("panelLeftResult").BackColor);
                Assert.Equal(TestResult.REFER, host.TestManager.CurrentSession.LeftResult.Hi_or_both);
            }
        }

        /// <summary>
        /// A test stopped before the device sent any data gets no end from the device; the module
        /// must still leave the running state.
        /// </summary>
        [Fact]
        public void StopBeforeAnyDataEndsTheTest()
        {
            // Clicked twice with no wait between, so the device has sent nothing when the stop
            // comes.
            using (var host = new AbrisHost(prepare: tm => Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                Button start = host.Find<Button>("startButton1");
                start.PerformClick();
                Assert.True(host.TestManager.IsRunning);
                start.PerformClick();

                // Without an end from the device, the module itself must leave the running state,
                // restore the Start text, enable the protocol list and keep no data.
                Assert.False(host.TestManager.IsRunning);
                Assert.Equal("Start", start.Text);
                Assert.True(host.Find<ComboBox>("comboBoxProtocols").Enabled);
                Assert.False(host.TestManager.CurrentSession.HasData(EarSide.Both));
            }
        }

        /// <summary>
        /// Without hardware no ABRIS feature is licensed: protocol setup offers no stimulus and marks
        /// the stored one invalid, and the test cannot start.
        /// </summary>
        [Fact]
        public void WithoutLicencesProtocolSetupOffersNoStimulusAndNoTestStarts()
        {
            // No hardware, so no ABRIS feature is licensed and Start stays disabled.
            using (var host = new AbrisHost(withHardware: false))
            {
                Assert.False(host.Find<Button>("startButton1").Enabled);

                SettingHolder settings = host.TestManager.SettingHolderObj;
                // Built directly from the current protocol's GUID and never shown; its combo boxes
                // are read as constructed.
                using (var dialog = new SettingsDialog(settings.ProtocolSettings.GUID))
                {
                    ComboBox stimuli = (ComboBox)dialog.Controls.Find("stimuliTypeCombo", true).Single();
                    // Only the stored stimulus, marked invalid, is offered.
                    Assert.Single(stimuli.Items);
                    Assert.EndsWith(" (invalid)", (string)stimuli.Items[0]);
                    ComboBox noise = (ComboBox)dialog.Controls.Find("comboBoxRNoise", true).Single();
                    // The residual-noise list also has a single entry.
                    Assert.Single(noise.Items);
                }
            }
        }

        /// <summary>
        /// A stored session brings back the user protocol it ran with from its own settings, even
        /// after that protocol was removed from the module's protocols.
        /// </summary>
        [Fact]
        public void StoredSessionKeepsItsUserProtocolAfterTheProtocolIsRemoved()
        {
            // No hardware is needed: the session is filled and stored by hand.
            using (var host = new AbrisHost(withHardware: false))
            {
                SettingHolder settings = host.TestManager.SettingHolderObj;
                // A copy with a new GUID and USER type, so it is added as its own protocol beside
                // the one it was copied from.
                ProtocolSettings protocol = settings.ProtocolSettings.Copy;
                protocol.testname = "Session protocol";
                protocol.GUID = Guid.NewGuid().ToString();
                protocol.intensity1 = 40;
                protocol.type = ProtocolType.USER;
                settings.AddProtocol(protocol);

                Session session = host.TestManager.CurrentSession;
                session.SetProtocolSettings(protocol, EarSide.Right);
                // Two right-ear points, (5, 50) and (13, 100); on reload their X values must be
                // 5.0 and 13.0 and the last Y 100.
                session.AddData(EarSide.Right, false, 5, 50);
                session.AddData(EarSide.Right, false, 13, 100);
                session.SetResult(EarSide.Right, new ABRISTestResult { Hi_or_both = TestResult.PASS });
                // Four electrode values kept as written and compared in full after reload.
                session.SetElectrodes(EarSide.Right, true, new[] { 3100, 2900, 3400, -1 });
                // The reload expects IOW from GetTransducer(Left, true) and EarMuffin from
                // GetTransducer(Left, false).
                session.SetTransducers(TransducerType.IOW, TransducerType.EarMuffin);
                session.SetResidualNoise(EarSide.Right, 12);
                session.Report = "<Report/>";

                // Stored in the client's database before the protocol is removed, so the session's
                // own settings must carry it.
                ISession stored = host.Database.CurrentClient.NewSession("ABRIS", ModuleId.ABRIS, DateTime.Now);
                host.TestManager.SaveCurrentSession(stored);
                stored.Save();
                // After removal the module no longer finds the protocol by its GUID.
                settings.RemoveProtocol(protocol.testname);
                Assert.Null(settings.GetProtocol(protocol.GUID));

                // Single assumes the client has only this ABRIS session; the Session is rebuilt
                // from the stored record.
                Session loaded = new Session(host.Database.CurrentClient.GetSessions(ModuleId.ABRIS).Single());
                Assert.Equal("Session protocol", loaded.GetProtocolSettings().testname);
                Assert.Equal(40, loaded.GetProtocolSettings().intensity1);
                Assert.Equal(TestResult.PASS, loaded.RightResult.Hi_or_both);
                // Only the right ear was set, so the left result reads NOT_USED and the left ear
                // has no data.
                Assert.Equal(TestResult.NOT_USED, loaded.LeftResult.Hi_or_both);
                Assert.Equal(new[] { 5.0, 13.0 }, loaded.DataRightHi.Select(p => p.X));
                Assert.Equal(100, loaded.DataRightHi.Last().Y);
                Assert.False(loaded.HasData(EarSide.Left));
                Assert.Equal(new[] { 3100, 2900, 3400, -1 }, loaded.GetElectrodes(EarSide.Right, true));
                Assert.Equal(TransducerType.IOW, loaded.GetTransducer(EarSide.Left, true));
                Assert.Equal(TransducerType.EarMuffin, loaded.GetTransducer(EarSide.Left, false));
                Assert.Equal(12, loaded.GetResidualNoise(EarSide.Right));
                Assert.Equal("<Report/>", loaded.Report);
            }
        }
    }
}
