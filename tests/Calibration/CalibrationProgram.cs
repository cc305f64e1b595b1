using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZALNERO.Titan.CalibrationTitan;
using ZenveNo.UI.CalibrationUi;

namespace Tests.Calibration
{
    /// <summary>
    /// The calibration program as Program.Main starts it (service mode set before MainForm is
    /// made), shown, with its own data folder; drives its controls and answers its dialogs.
    /// </summary>
    internal sealed class CalibrationProgram : IDisposable
    {
        private readonly ProgramData data;

        public CalibrationProgram(bool serviceMode = false, ProgramData data = null)
        {
            this.data = data;
            MainForm.ServiceMode = serviceMode;
            Form = new MainForm();
            Form.Show();
            Application.DoEvents();
            Main = Get<MainControl>(Form, "mainControl");
        }

        /// <summary>
        /// Sets the program data aside (the device's local settings live in its Titan Suite folder).
        /// </summary>
        public static ProgramData Data()
        {
            return new ProgramData(Path.Combine("Evrovex", "Titan Suite"));
        }

        public MainForm Form { get; private set; }

        public MainControl Main { get; private set; }

        /// <summary>
        /// Picks the simulated hardware on the main page and connects, as the user does.
        /// </summary>
        public void ConnectSimulatedHardware()
        {
            Get<RadioButton>(Main, "radioButtonSimulatedHardware").Checked = true;
            Call(Main, "buttonConnect_Click", null, EventArgs.Empty);
            Application.DoEvents();
        }

        /// <summary>
        /// The page of this type in the program's groups, shown by its button.
        /// </summary>
        public T Show<T>() where T : ICalibrationControl
        {
            var buttons = Get<Dictionary<ICalibrationControl, ZenveNo.UI.RadioButton>>(Form, "calibrationControls");
            var page = buttons.Keys.OfType<T>().Single();
            buttons[page].Checked = true;
            Application.DoEvents();
            return page;
        }

        /// <summary>
        /// The names of the page buttons of the group with this caption.
        /// </summary>
        public string[] Group(string caption)
        {
            var panel = Get<Control>(Form, "panelLeft");
            var group = panel.Controls.OfType<SelectionControl>().Single(g => g.Text == caption);
            var flow = Get<Control>(group, "flowPanel");
            return flow.Controls.Cast<Control>().Select(c => c.Text).ToArray();
        }

        public static T Get<T>(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                {
                    try
                    {
                        return info.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>
        /// Runs the action on the next shown form that matches, from inside the message loop of the
        /// modal dialog that the following call opens.
        /// </summary>
        public static System.Windows.Forms.Timer WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            return UiPump.WhenShown(match, action);
        }

        public static System.Windows.Forms.Timer WhenShown<T>(Action<T> action) where T : Form
        {
            return UiPump.WhenShown(action);
        }

        /// <summary>
        /// Answers the next message box with the button of that text and keeps its text.
        /// </summary>
        public static System.Windows.Forms.Timer AnswerMessageBox(string buttonText, List<string> shown = null)
        {
            return WhenShown(f => f.GetType().Name.Contains("MessageBox"), f =>
            {
                if (shown != null)
                    shown.Add(MessageText(f));
                Press(f, buttonText);
            });
        }

        /// <summary>
        /// The caption and text of a message box (the text is a field of the box, not a control).
        /// </summary>
        public static string MessageText(Form box)
        {
            var texts = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(field => field.FieldType == typeof(string))
                .Select(field => (string)field.GetValue(box));
            return box.Text + ": " + string.Join(" ", texts.Where(text => !string.IsNullOrEmpty(text)));
        }

        /// <summary>
        /// Presses the button of that text on a form; a form without it is closed, so that no test
        /// waits on it.
        /// </summary>
        public static void Press(Form form, string buttonText)
        {
            var button = Controls(form).OfType<ButtonBase>().FirstOrDefault(b => b.Text.Replace("&", "") == buttonText);
            if (button == null)
            {
                form.Close();
                return;
            }
            UiPump.Click(button);
        }

        /// <summary>
        /// Answers the next file dialog with this file name.
        /// </summary>
        public static void AnswerFileDialog(string fileName)
        {
            UiPump.AnswerFileDialog(fileName);
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Lets the message loop run until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            return UiPump.WaitFor(condition, seconds * 1000);
        }

        public void Dispose()
        {
            // Unsaved values are dropped without the save question.
            typeof(MainForm).GetField("valuesChanged", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, false);
            if (!Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }
            Application.DoEvents();
        }
    }
}
