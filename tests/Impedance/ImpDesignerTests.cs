using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace Tests.Impedance
{
    /// <summary>
    /// The setup dialogs of the module's menu: protocol designer and display wizard, show/hide
    /// protocols, general setup.
    /// </summary>
    public class ImpDesignerTests
    {
        /// <summary>
        /// A click on a control of a dialog, as the user gives it.
        /// </summary>
        private static void ClickOn(Control control)
        {
            UiPump.Click(control, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        private static T Named<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// Answers the protocol designer as the user does: its first opening runs design, a later one
        /// opens the display wizard, where layOut runs; each closes with OK. The user's steps run after
        /// the dialog is up, so the questions they raise are answered (Yes) as they come.
        /// </summary>
        private static void AnswerDesigner(ImpModuleHost host, Action<Form> design, Action<Form> layOut)
        {
            int opened = 0;
            host.AnswerDialog = dialog =>
            {
                if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog)
                    dialog.BeginInvoke(new MethodInvoker(() =>
                    {
                        if (opened++ == 0)
                            design(dialog);
                        else
                            ClickOn(Named<Control>(dialog, "displayWizardButton"));
                        ClickOn(Named<Control>(dialog, "okButton"));
                    }));
                else if (dialog is DisplayWizard.DisplayWizardForm)
                    dialog.BeginInvoke(new MethodInvoker(() =>
                    {
                        layOut(dialog);
                        dialog.DialogResult = DialogResult.OK;
                    }));
                else if (!dialog.GetType().FullName.Contains("CommonDialog"))
                    dialog.DialogResult = DialogResult.Yes;
            };
        }

        [Fact]
        public void DesignerCopiesAProtocolAndTheDisplayWizardLaysOutItsScreen()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Tympanometry");
                string copyName = null;
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "imp-export-" + Guid.NewGuid() + ".iaTIMP");
                var loaded = new System.Collections.Generic.List<string>();
                AnswerDesigner(host, dialog =>
                {
                    var protocol = Named<ComboBox>(dialog, "testComboBox");
                    Action shown = () => loaded.Add(protocol.Text + ": " + string.Join(", ", Named<ListView>(dialog, "selectedListView").Items.Cast<ListViewItem>().Select(test => test.Text)));
                    Action<string> pick = name =>
                    {
                        ImpModuleHost.Choose(protocol, protocol.FindStringExact(name));
                        shown();
                    };
                    // An unsaved copy with Reflex added, discarded at Import (OK) with the Open dialog
                    // cancelled, leaves the reloaded protocol shown and saved by Apply.
                    ClickOn(Named<Control>(dialog, "newButton"));
                    foreach (ListViewItem test in Named<ListView>(dialog, "testSelectionListView").Items)
                        test.Selected = test.Text == "Reflex";
                    ClickOn(Named<Control>(dialog, "addButton"));
                    UiPump.WhenShown(d => d.GetType().FullName.Contains("CommonDialog"), d => d.DialogResult = DialogResult.Cancel);
                    ClickOn(Named<Control>(dialog, "importButton"));
                    shown();
                    ClickOn(Named<Control>(dialog, "applyButton"));

                    // A pick after an applied copy, then after an unsaved one, loads the protocol picked.
                    ClickOn(Named<Control>(dialog, "newButton"));
                    copyName = protocol.Text;
                    ClickOn(Named<Control>(dialog, "applyButton"));
                    pick("Diagnostic");
                    ClickOn(Named<Control>(dialog, "newButton"));
                    pick("Tympanometry");

                    // The applied copy exported read-only (Yes), deleted and imported over Diagnostic
                    // is listed with its own test; a file that holds no protocol is refused after it;
                    // a pick after the import loads the protocol picked.
                    pick(copyName);
                    UiPump.AnswerFileDialog(file);
                    ClickOn(Named<Control>(dialog, "exportButton"));
                    ClickOn(Named<Control>(dialog, "deleteButton"));
                    ClickOn(Named<Control>(dialog, "applyButton"));
                    pick("Diagnostic");
                    UiPump.AnswerFileDialog(file);
                    ClickOn(Named<Control>(dialog, "importButton"));
                    shown();
                    ClickOn(Named<Control>(dialog, "applyButton"));
                    System.IO.File.WriteAllText(file, "no protocol");
                    UiPump.AnswerFileDialog(file);
                    ClickOn(Named<Control>(dialog, "importButton"));
                    pick("Tympanometry");

                    // A named copy of the factory protocol, the first one listed.
                    ClickOn(Named<Control>(dialog, "newButton"));
                    protocol.Text = "My tympanometry";
                }, dialog =>
                {
                    // The tympanogram docked on the display, shown for the protocol's test.
                    ClickOn(Named<Control>(dialog, "buttonAddControl"));
                    All(dialog).OfType<DisplayWizard.ProtocolEntry>().First().checkBox.Checked = true;
                });

                host.MenuClick("testSetupToolStripMenuItem");
                Assert.Equal("Tympanometry- copy", copyName);
                string diagnostic = "Diagnostic: Tympanometry, Reflex threshold, Reflex decay, Reflex latency";
                Assert.Equal(new[] { "Tympanometry: Tympanometry", diagnostic, "Tympanometry: Tympanometry", "Tympanometry- copy: Tympanometry", diagnostic, "Tympanometry- copy: Tympanometry", "Tympanometry: Tympanometry" }, loaded);
                Assert.Contains(host.Dialogs, d => d.Contains("The protocol could not be loaded."));
                Assert.True(ProtocolSettingsHolder.Instance().GetProtocolSettings("Tympanometry- copy").ReadOnly);
                System.IO.File.Delete(file);
                Assert.Equal("My tympanometry", LogicManager.Instance().CurrentSettings.name);
                host.MenuClick("testSetupToolStripMenuItem");

                // The copy is saved with the layout and is the protocol of the screen.
                Assert.Contains(host.Dialogs, d => d.StartsWith("DisplayWizardForm"));
                ProtocolSettings saved = ProtocolSettingsHolder.Instance().GetProtocolSettings("My tympanometry");
                Assert.False(saved.FactorySetting);
                Assert.Contains(saved.TestsList[0].testView.Panel.Controls.Cast<Control>(), c => c is ImpUIControls.TympControl);
                Assert.Equal("My tympanometry", LogicManager.Instance().CurrentSettings.name);
            }
        }

        [Fact]
        public void AfterARunInTheCombinedViewAnotherProtocolShowsItsOwnView()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Tympanometry");
                AnswerDesigner(host, dialog =>
                {
                    // A copy of Tympanometry with Reflex added.
                    ClickOn(Named<Control>(dialog, "newButton"));
                    Named<ComboBox>(dialog, "testComboBox").Text = "Combi";
                    foreach (ListViewItem test in Named<ListView>(dialog, "testSelectionListView").Items)
                        test.Selected = test.Text == "Reflex";
                    ClickOn(Named<Control>(dialog, "addButton"));
                }, dialog =>
                {
                    // Both tests' charts on the combined display, the tests run in it.
                    ClickOn(Named<Control>(dialog, "buttonAddCombined"));
                    foreach (string chart in new[] { "Tympanometry", "Reflex" })
                    {
                        Named<ListBox>(dialog, "listBoxControls").SelectedItem = chart;
                        ClickOn(Named<Control>(dialog, "buttonAddControl"));
                    }
                    Named<CheckBox>(dialog, "checkBoxShowInCombinedView").Checked = true;
                });
                host.MenuClick("testSetupToolStripMenuItem");
                host.MenuClick("testSetupToolStripMenuItem");
                host.RunProtocol(120000);
                Control screen = host.Find<Control>("mainPanel");
                Assert.Contains(All(screen), c => c is ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal);

                host.ChooseProtocol("Wideband absorbance");

                Assert.Contains(All(screen), c => c is ImpUIControls.WideBandAbsorbanceControl);
                Assert.DoesNotContain(All(screen), c => c is ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal);
            }
        }

        [Fact]
        public void TestSetupListsTheTestsOfEveryShippedProtocol()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                int listed = -1;
                string pages = null;
                host.AnswerDialog = dialog =>
                {
                    if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog)
                        listed = Named<ListView>(dialog, "selectedListView").Items.Count;
                    if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.SettingsDialog)
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            // Ok of a temporary setup is enabled by a change: the protocol
                            // settings, confirmed (OK) below.
                            ClickOn(Named<Control>(dialog, "buttonProtocolSettings"));
                            Named<Button>(dialog, "buttonOK").PerformClick();
                            pages = dialog.DialogResult.ToString();
                        }));
                    else if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.GeneralProtocolSettings)
                        dialog.DialogResult = DialogResult.OK;
                    else
                        dialog.DialogResult = DialogResult.Cancel;
                };
                foreach (string name in host.Find<ComboBox>("protocolComboBox").Items.Cast<object>().Select(item => item.ToString()).ToList())
                {
                    host.ChooseProtocol(name);
                    listed = -1;
                    host.MenuClick("testSetupToolStripMenuItem");
                    Assert.Equal(name + ": " + LogicManager.Instance().CurrentSettings.TestsList.Count, name + ": " + listed);
                    // The temporary setup builds a page for each of the protocol's tests and saves them with Ok.
                    pages = null;
                    host.MenuClick("temporarySetupToolStripMenuItem1");
                    Assert.Equal(name + ": OK", name + ": " + pages);
                }
            }
        }

        /// <summary>
        /// A protocol chosen in test setup's open protocol list with Down, Down and Enter is the one
        /// whose tests the dialog lists; Down and Escape in the list again leave it shown. The name
        /// typed for a new copy stands again after Up and Escape in the open list.
        /// </summary>
        [Fact]
        public void TestSetupFollowsAProtocolChosenWithTheKeysInTheOpenList()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Swept probe tone");
                string chosen = null, typed = null;
                string[] listed = null;
                host.AnswerDialog = dialog =>
                {
                    // "Create a copy?": Yes.
                    if (!(dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog))
                    {
                        dialog.DialogResult = DialogResult.Yes;
                        return;
                    }
                    dialog.BeginInvoke(new MethodInvoker(() =>
                    {
                        ComboBox protocols = Named<ComboBox>(dialog, "testComboBox");
                        protocols.Focus();
                        Action<Keys[]> inOpenList = keys =>
                        {
                            protocols.DroppedDown = true;
                            foreach (Keys key in keys)
                                UiPump.Key(protocols, key);
                            UiPump.WaitFor(() => !protocols.DroppedDown, 5000);
                            UiPump.Pump(300);
                        };
                        // The protocol list opened, Down, Down, Enter; opened again, Down, Escape.
                        inOpenList(new[] { Keys.Down, Keys.Down, Keys.Enter });
                        inOpenList(new[] { Keys.Down, Keys.Escape });
                        chosen = protocols.Text;
                        listed = Named<ListView>(dialog, "selectedListView").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                        // A new copy, its name typed (typing leaves no item selected); opened, Up, Escape.
                        ClickOn(Named<Control>(dialog, "newButton"));
                        protocols.SelectedIndex = -1;
                        protocols.Text = "Diag K10x";
                        inOpenList(new[] { Keys.Up, Keys.Escape });
                        typed = protocols.Text;
                        dialog.DialogResult = DialogResult.Cancel;
                    }));
                };

                host.MenuClick("testSetupToolStripMenuItem");

                Assert.Equal("Wideband tympanometry", chosen);
                Assert.Equal(new[] { "Wideband tympanometry" }, listed);
                Assert.Equal("Diag K10x", typed);
            }
        }

        [Fact]
        public void TemporarySetupChangesTheProtocolOfTheNextRun()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Tympanometry");
                // Probe tone 1000 Hz, then Ok.
                host.AnswerDialog = dialog => dialog.BeginInvoke(new MethodInvoker(() =>
                {
                    All(dialog).OfType<ComboBox>().Single(c => c.Items.Contains("1000 Hz")).SelectedItem = "1000 Hz";
                    Named<Button>(dialog, "buttonOK").PerformClick();
                }));

                host.MenuClick("temporarySetupToolStripMenuItem1");
                Assert.Contains(host.Dialogs, d => d.StartsWith("SettingsDialog"));
                Assert.Equal("Tympanometry*", host.Find<ComboBox>("protocolComboBox").Text);
                host.RunProtocol(30000);

                // The changed protocol is the one that ran.
                var line = (ZALNERO.Titan.Suite.Impedance.ImpTestData.TympanometryTestDataLine)ZALNERO.Titan.Suite.Impedance.ImpTestData.TestDataManager.Instance().GetTestData(0).GetTestDataLineEarSide(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right);
                Assert.Equal(1000, line.ProbeFrequcncy);
            }
        }

        [Fact]
        public void ShowHideTakesAHiddenProtocolOffTheList()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Tympanometry");
                host.AnswerDialog = dialog =>
                {
                    Named<ListView>(dialog, "listViewShownProtocols").Items.Cast<ListViewItem>().Single(i => i.Text == "Reflex growth").Selected = true;
                    ClickOn(Named<Control>(dialog, "buttonHide"));
                    ClickOn(Named<Control>(dialog, "okButton"));
                    dialog.DialogResult = DialogResult.OK;
                };

                host.MenuClick("showHideProtocolsMenuItem1");

                ComboBox protocols = host.Find<ComboBox>("protocolComboBox");
                Assert.Equal(-1, protocols.FindStringExact("Reflex growth"));
                Assert.NotEqual(-1, protocols.FindStringExact("Tympanometry"));
                Assert.Equal("Tympanometry", LogicManager.Instance().CurrentSettings.name);
            }
        }

        [Fact]
        public void GeneralSetupMakesTheLeftEarTheDefault()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.AnswerDialog = dialog =>
                {
                    All(dialog).OfType<RadioButton>().Single(r => r.Text == "Left").Checked = true;
                    dialog.DialogResult = DialogResult.OK;
                };

                host.MenuClick("generalSetupToolStripMenuItem1");

                Assert.Contains(host.Dialogs, d => d.StartsWith("GeneralSetupDialog2"));
                Assert.Equal(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left, host.Suite.EarSettings.DefaultEarSide);
                Assert.Equal(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left, host.Suite.EarSettings.CurrentEarSide);
            }
        }

        /// <summary>
        /// An auto-run box cleared in test setup stays cleared after the test's settings were
        /// shown (and closed with Cancel).
        /// </summary>
        [Fact]
        public void AnAutoRunBoxClearedInTestSetupStaysClearedAfterTheSettingsAreShown()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Diagnostic");
                bool[] shown = null;
                host.AnswerDialog = dialog =>
                {
                    if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog)
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            ListView tests = Named<ListView>(dialog, "selectedListView");
                            tests.Items[1].Checked = false;
                            ClickOn(Named<Control>(dialog, "settingsButton"));
                            shown = tests.Items.Cast<ListViewItem>().Select(test => test.Checked).ToArray();
                            dialog.DialogResult = DialogResult.Cancel;
                        }));
                    else
                        dialog.DialogResult = DialogResult.Cancel;
                };

                host.MenuClick("testSetupToolStripMenuItem");

                Assert.Contains(host.Dialogs, d => d.StartsWith("SettingsDialog"));
                Assert.Equal(new[] { true, false, true, true }, shown);
            }
        }

        /// <summary>
        /// A protocol whose read-only export (Yes) was cancelled in the Save dialog stays editable:
        /// a test added to it afterwards is saved with it, and it is not saved read-only.
        /// </summary>
        [Fact]
        public void AProtocolWhoseReadOnlyExportWasCancelledIsSavedEditable()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Tympanometry");
                host.AnswerDialog = dialog =>
                {
                    if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog)
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            // An applied copy, exported read-only with the Save dialog cancelled;
                            // then Reflex is added and the protocol saved with OK.
                            ComboBox protocol = Named<ComboBox>(dialog, "testComboBox");
                            ClickOn(Named<Control>(dialog, "newButton"));
                            ClickOn(Named<Control>(dialog, "applyButton"));
                            ImpModuleHost.Choose(protocol, protocol.FindStringExact("Tympanometry- copy"));
                            UiPump.WhenShown(d => d.GetType().FullName.Contains("CommonDialog"), d => d.DialogResult = DialogResult.Cancel);
                            ClickOn(Named<Control>(dialog, "exportButton"));
                            foreach (ListViewItem test in Named<ListView>(dialog, "testSelectionListView").Items)
                                test.Selected = test.Text == "Reflex";
                            ClickOn(Named<Control>(dialog, "addButton"));
                            ClickOn(Named<Control>(dialog, "okButton"));
                        }));
                    else if (!dialog.GetType().FullName.Contains("CommonDialog"))
                        dialog.DialogResult = DialogResult.Yes;
                };

                host.MenuClick("testSetupToolStripMenuItem");

                ProtocolSettings saved = ProtocolSettingsHolder.Instance().GetProtocolSettings("Tympanometry- copy");
                Assert.Equal(2, saved.TestsList.Count);
                Assert.False(saved.ReadOnly);
            }
        }

        private const string TemplateId = "9b4e2c71-5d3a-4f08-b6e1-2a7c9d0f3e58";

        /// <summary>
        /// A protocol exported from test setup carries its own print template, also when another
        /// protocol was saved after it.
        /// </summary>
        [Fact]
        public void AnExportedProtocolCarriesItsOwnPrintTemplate()
        {
            using (PrintFiles.InstallTemplates())
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Assert.True(host.Suite.GetInterface<ZenveNo.PrintWizard.IPrintWizard>().AddTemplate(
                    "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                    + "<Template Id=\"" + TemplateId + "\" Name=\"Diagnostic report\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                    + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                    + "</PageElements></Page></Pages></Template></Templates>"));
                // Diagnostic prints on that template, as chosen with the designer's print wizard button.
                ProtocolSettingsHolder.Instance().GetProtocolSettings("Diagnostic").PrintTempletId = TemplateId;
                host.ChooseProtocol("Diagnostic");
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "imp-export-" + Guid.NewGuid() + ".iaTIMP");
                host.AnswerDialog = dialog =>
                {
                    if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog)
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            // Applied copies of Diagnostic, then of Tympanometry; the Diagnostic copy is exported.
                            ComboBox protocol = Named<ComboBox>(dialog, "testComboBox");
                            ClickOn(Named<Control>(dialog, "newButton"));
                            ClickOn(Named<Control>(dialog, "applyButton"));
                            ImpModuleHost.Choose(protocol, protocol.FindStringExact("Tympanometry"));
                            ClickOn(Named<Control>(dialog, "newButton"));
                            ClickOn(Named<Control>(dialog, "applyButton"));
                            ImpModuleHost.Choose(protocol, protocol.FindStringExact("Diagnostic- copy"));
                            UiPump.AnswerFileDialog(file);
                            ClickOn(Named<Control>(dialog, "exportButton"));
                            ClickOn(Named<Control>(dialog, "okButton"));
                        }));
                    else if (!dialog.GetType().FullName.Contains("CommonDialog"))
                        dialog.DialogResult = DialogResult.Yes;
                };

                host.MenuClick("testSetupToolStripMenuItem");

                string unzipped = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "imp-unzipped-" + Guid.NewGuid());
                System.IO.Directory.CreateDirectory(unzipped);
                Assert.True(REMCommon.ZipUtil.UnZipFile(file, unzipped));
                var exported = new System.Xml.XmlDocument();
                exported.Load(System.IO.Path.Combine(unzipped, System.IO.Path.GetFileNameWithoutExtension(file) + ".xml"));
                Assert.Contains(TemplateId, exported.DocumentElement["Protocol"]["PrintTemplate"].InnerText);
                System.IO.File.Delete(file);
                System.IO.Directory.Delete(unzipped, true);
            }
        }

        /// <summary>
        /// An auto-run box cleared in test setup, with nothing else changed, is saved with OK.
        /// </summary>
        [Fact]
        public void AnAutoRunBoxClearedInTestSetupIsSavedWithOk()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Diagnostic");
                host.AnswerDialog = dialog =>
                {
                    if (dialog is ZALNERO.Titan.Suite.Impedance.TestSettingsUI.TestProtocolDesignerDialog)
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            // An applied copy of Diagnostic, its second box then cleared and OK.
                            ClickOn(Named<Control>(dialog, "newButton"));
                            ClickOn(Named<Control>(dialog, "applyButton"));
                            Named<ListView>(dialog, "selectedListView").Items[1].Checked = false;
                            ClickOn(Named<Control>(dialog, "okButton"));
                        }));
                    else
                        dialog.DialogResult = DialogResult.Yes;
                };

                host.MenuClick("testSetupToolStripMenuItem");

                Assert.Equal(new[] { true, false, true, true }, ProtocolSettingsHolder.Instance().GetProtocolSettings("Diagnostic- copy").TestsList.Select(test => test.AutoRun));
            }
        }

        /// <summary>
        /// A click on the empty area of test setup's list clears the selection but leaves the
        /// editor shown; a name typed there then renames the shown test's row.
        /// </summary>
        [Fact]
        public void ANameTypedAfterTheListSelectionIsClearedRenamesTheShownTest()
        {
            var protocol = new ProtocolSettings();
            protocol.TestsList.Add(new TympanometrySettings { TestName = "Tymp" });
            using (var dialog = new ZALNERO.Titan.Suite.Impedance.TestSettingsUI.SettingsDialog(protocol, 0, "P", ZALNERO.Titan.Suite.Impedance.Enums.TitanSetupState.MenuSetup, false))
            {
                dialog.Show();
                ListView list = Named<ListView>(dialog, "testListView");
                list.SelectedItems.Clear();
                All(dialog).OfType<TextBox>().First(t => t.Text == "Tymp").Text = "Tymp 2";
                Assert.Equal("Tymp 2", list.Items[0].Text);
            }
        }

        /// <summary>
        /// The display wizard measures a display's docking area, not the panel that it docks there
        /// to measure it.
        /// </summary>
        [Fact]
        public void TheDisplaySizeIsTheDockingArea()
        {
            var display = new DisplayWizard.DockingClass();
            display.tabControl.Size = new System.Drawing.Size(640, 480);
            Assert.Equal(display.toolStripContainer.ContentPanel.ClientSize, display.GetDisplaySize());
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
