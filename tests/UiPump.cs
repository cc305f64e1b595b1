using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// What the tests do on the windows of the screens they host: run the messages, wait for a
    /// condition, answer the dialogs and message boxes the screens open, click and use menus.
    /// </summary>
    internal static class UiPump
    {
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// A key pressed on the control: the key-down message is posted to the control's window, as
        /// Mono's X11 driver queues a key of the keyboard, and the message loop delivers it.
        /// </summary>
        public static void Key(Control control, Keys key)
        {
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            xplatUI.GetMethod("PostMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { control.Handle, Enum.ToObject(msg, 0x0100), new IntPtr((int)key), IntPtr.Zero });
        }

        /// <summary>
        /// Runs the window's messages until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Runs the action on the first shown form that matches, also from inside the message loop
        /// of a modal dialog opened after this call.
        /// </summary>
        public static System.Windows.Forms.Timer WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Visible && match(open))
                    {
                        timer.Stop();
                        timer.Dispose();
                        action(open);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static System.Windows.Forms.Timer WhenShown<T>(Action<T> action) where T : Form
        {
            return WhenShown(f => f is T, f => action((T)f));
        }

        public static void WhenShown(string typeName, Action<Form> action)
        {
            WhenShown(form => form.GetType().Name == typeName, action);
        }

        /// <summary>
        /// Answers the next file dialog with this file name and its Save or Open button. A dialog still
        /// open a second later (shown, but not yet taking the answer) is answered again.
        /// </summary>
        public static void AnswerFileDialog(string fileName)
        {
            Form dialog = null;
            int ticks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (dialog == null)
                {
                    dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName.Contains("CommonDialog"));
                }
                else if (dialog.IsDisposed || !dialog.Visible)
                {
                    timer.Stop();
                    timer.Dispose();
                    return;
                }
                else if (++ticks % 10 != 0)
                {
                    return;
                }
                if (dialog != null)
                {
                    foreach (ComboBox box in Controls(dialog).OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown))
                    {
                        box.Text = fileName;
                    }
                    ButtonBase[] buttons = Controls(dialog).OfType<ButtonBase>().ToArray();
                    Click(buttons.FirstOrDefault(b => b.Text.Replace("&", "") == "Save") ?? buttons.Single(b => b.Text.Replace("&", "") == "Open"));
                }
            };
            timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c))
                {
                    yield return d;
                }
            }
        }

        /// <summary>
        /// Answers the next message box with the button of that text.
        /// </summary>
        public static System.Windows.Forms.Timer AnswerMessageBox(string buttonText)
        {
            return WhenShown(f => f.GetType().Name.Contains("MessageBox"), f =>
            {
                foreach (Control c in f.Controls)
                {
                    if (c is Button && c.Text.Replace("&", "") == buttonText)
                    {
                        ((Button)c).PerformClick();
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// A click on the control, as the user gives it (a left mouse click where the caller gives one).
        /// </summary>
        public static void Click(Control control, EventArgs click = null)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { click ?? EventArgs.Empty });
        }

        /// <summary>
        /// The menu item reached by the texts of the menu path.
        /// </summary>
        public static ToolStripMenuItem MenuItem(MenuStrip menu, params string[] path)
        {
            ToolStripItemCollection items = menu.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            return item;
        }
    }
}
