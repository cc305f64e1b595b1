using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Suite.Impedance.Main;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.ModuleControlInterface;

namespace Tests.Impedance
{
    /// <summary>
    /// The impedance module as the suite's ModuleCreator creates it (new MainImpControl(config)),
    /// on its tab in a window, initialized with the suite, on simulated hardware, and activated.
    /// </summary>
    internal sealed class ImpModuleHost : IDisposable
    {
        private readonly Form form;
        private readonly Timer dialogWatch;
        private readonly System.Collections.Generic.HashSet<Form> answered = new System.Collections.Generic.HashSet<Form>();

        /// <summary>
        /// The dialogs the module opened, by type name, in order.
        /// </summary>
        public readonly System.Collections.Generic.List<string> Dialogs = new System.Collections.Generic.List<string>();

        /// <summary>
        /// What the user does with a dialog the module opens; by default it is confirmed (OK).
        /// </summary>
        public Action<Form> AnswerDialog = dialog => dialog.DialogResult = DialogResult.OK;

        /// <param name="withHardware">On simulated hardware, or with none.</param>
        /// <param name="printToFile">The suite prints to PDF files in its print folder.</param>
        /// <param name="activate">The module's tab is opened at once, or later by the test.</param>
        public ImpModuleHost(bool withHardware = true, bool printToFile = false, bool activate = true)
        {
            ImpHost.NewSettingsFolder();
            Database = new SAInterface(Path.Combine(Path.GetTempPath(), "imp-db-" + Guid.NewGuid()));
            Suite = new ImpSuite(Database);
            Suite.PrintToFileEnable = printToFile;
            Client = Database.NewClient();
            Client.FirstName = "Test";
            Client.LastName = "Client";
            Client.BirthDate = new DateTime(1980, 5, 17);
            Client.Save();
            Database.SetNewClient(Client);

            NewProcess.Start();
            Module = new MainImpControl(new HostConfiguration(ModuleId.IMP, () => ImpHost.SettingsPath));
            form = new Form { Size = new Size(1280, 800) };
            Control control = Module;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            dialogWatch = new Timer { Interval = 200 };
            dialogWatch.Tick += (sender, e) =>
            {
                foreach (Form open in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (open == form || !open.Visible || !open.Modal || answered.Contains(open))
                        continue;
                    answered.Add(open);
                    Dialogs.Add(open.GetType().Name + ": " + string.Join(" | ", Texts(open)));
                    AnswerDialog(open);
                }
            };
            dialogWatch.Start();

            // The suite takes the module from the control's Tag.
            IModule module = (IModule)control.Tag;
            Suite.Modules.Add(module);
            module.Initialize(Suite);
            if (withHardware)
            {
                Hardware = TitanHwCreator.CreateSimulatedHardware();
                Hardware.Connect(0);
            }
            module.SetHardware(Hardware);
            Suite.Loaded();
            if (activate)
                Activate();
        }

        /// <summary>
        /// The module's tab is opened.
        /// </summary>
        public void Activate()
        {
            ((IModule)Module.Tag).Activate();
            UiPump.WaitFor(() => false, 300);
        }

        public SAInterface Database { get; private set; }
        public Client Client { get; private set; }
        public ImpSuite Suite { get; private set; }
        public MainImpControl Module { get; private set; }
        public IGeneralHardware Hardware { get; private set; }

        /// <summary>
        /// The control of the module's screen with that name.
        /// </summary>
        public T Find<T>(string name) where T : Control
        {
            Control[] found = Module.Controls.Find(name, true);
            return found.Length > 0 ? (T)found[0] : null;
        }

        /// <summary>
        /// A left click on the named control of the screen, as the user gives it.
        /// </summary>
        public void Click(string name)
        {
            UiPump.Click(Find<Control>(name), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            UiPump.WaitFor(() => false, 100);
        }

        /// <summary>
        /// A click on the named item of the screen's menu.
        /// </summary>
        public void MenuClick(string name)
        {
            var item = (ToolStripMenuItem)typeof(MainImpControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(Module);
            item.PerformClick();
            UiPump.WaitFor(() => false, 100);
        }

        /// <summary>
        /// Picks an entry of a combo box of the screen, as the user does.
        /// </summary>
        public void Choose(string comboName, int index)
        {
            Choose(Find<ComboBox>(comboName), index);
        }

        /// <summary>
        /// Picks an entry of a combo box, as the user does.
        /// </summary>
        public static void Choose(ComboBox combo, int index)
        {
            combo.SelectedIndex = index;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(combo, new object[] { EventArgs.Empty });
            UiPump.WaitFor(() => false, 300);
        }

        /// <summary>
        /// Picks the protocol in the screen's protocol list, as the user does.
        /// </summary>
        public void ChooseProtocol(string name)
        {
            Choose("protocolComboBox", Find<ComboBox>("protocolComboBox").FindStringExact(name));
        }

        /// <summary>
        /// Runs the chosen protocol from the start button until the logic stops.
        /// </summary>
        public void RunProtocol(int milliseconds)
        {
            var logic = ZALNERO.Titan.Suite.Impedance.ImpTestLogic.LogicManager.Instance();
            Click("startButton");
            if (!UiPump.WaitFor(() => logic.TestState == ZALNERO.Titan.Suite.Impedance.Enums.TitanTestState.Playing, 5000)
                || !UiPump.WaitFor(() => logic.TestState == ZALNERO.Titan.Suite.Impedance.Enums.TitanTestState.Stoped, milliseconds))
                throw new TimeoutException("the protocol did not run to its end");
            UiPump.WaitFor(() => false, 300);
        }

        /// <summary>
        /// The texts a dialog shows: its labels and, for a message box, its message.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> Texts(Control control)
        {
            var message = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (message != null)
                yield return (string)message.GetValue(control);
            foreach (Control child in control.Controls)
            {
                if ((child is Label || child is TextBoxBase) && !string.IsNullOrEmpty(child.Text))
                    yield return child.Text;
                foreach (string text in Texts(child))
                    yield return text;
            }
        }

        public void Dispose()
        {
            dialogWatch.Stop();
            ((IModule)Module.Tag).Close();
            form.Close();
            form.Dispose();
        }
    }
}
