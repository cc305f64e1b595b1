/*
 * Builds a scrolling settings panel by stacking labelled rows from top to bottom. Each Add helper
 * creates an editor control, seeds it with a stored value, wires its change event to
 * PropertyChanged and places it at the running offset top, which then moves down. Change notices
 * are held back until the derived editor calls DoneInitializing, so seeding values does not mark
 * the settings as changed. The derived Save reads values back from the returned controls, and for
 * stimulus tables through ReadSubReflexTable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// The common frame of the test setup editors: the test name on top and one labelled row per
    /// setting below it. Changes are reported (TestPropertyChangedEvent, NameChanged) only after
    /// the editor has loaded the stored values; Save copies the rows back into the settings.
    /// </summary>
    public abstract class SetupControlBase : IAUserControl, SetupFormInterface
    {
        /// <summary>
        /// The label column width, which is also the x position where every row's editor starts.
        /// </summary>
        private const int LabelWidth = 230;
        private const int RowHeight = 28;
        /// <summary>
        /// The y position of the next row. Every Add helper places its control here and then
        /// advances it, so rows appear in the order the helpers are called.
        /// </summary>
        private int top = 10;
        /// <summary>
        /// Stays false until DoneInitializing runs. While false, PropertyChanged and NameChanged
        /// ignore all control events.
        /// </summary>
        private bool doneInitializing;
        /// <summary>
        /// Set only by PropertyChanged. Nothing in this class resets it, so ControlChanged keeps
        /// returning true after the first change.
        /// </summary>
        private bool settingsChanged;

        /// <summary>
        /// Protected so the derived Save can read the edited name back.
        /// </summary>
        protected readonly ZenveNo.UI.TextBox nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();

        public event EventHandler TestPropertyChangedEvent;
        public event NameChangedDelegate NameChanged;

        protected SetupControlBase(TestSettings settings)
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            ForeColor = Color.White;
            AutoScroll = true;
            Size = new Size(560, 520);

            // The text is set before the handler below is attached, so the initial name raises no
            // change.
            nameOfSelectedTestTextBox.Text = settings.TestName;
            AddRow("Test name", nameOfSelectedTestTextBox);
            nameOfSelectedTestTextBox.TextChanged += (s, e) =>
            {
                // Renames are reported only after initializing, and only if a listener is
                // attached.
                if (doneInitializing && NameChanged != null)
                    NameChanged(nameOfSelectedTestTextBox.Text);
                PropertyChanged();
            };
            // Adds an extra gap under the name row, so the first setting row starts at least 36
            // pixels below the name row's top.
            top += 8;
        }

        /// <summary>
        /// Called by the editor once it has loaded its values; changes count from then on.
        /// </summary>
        protected void DoneInitializing()
        {
            doneInitializing = true;
        }

        /// <summary>
        /// Marks the settings as changed and raises TestPropertyChangedEvent. Before
        /// DoneInitializing it does nothing, so values set while loading do not count.
        /// </summary>
        protected void PropertyChanged()
        {
            if (!doneInitializing)
                return;
            settingsChanged = true;
            if (TestPropertyChangedEvent != null)
                TestPropertyChangedEvent(this, EventArgs.Empty);
        }

        #region Rows

        private void AddRow(string text, Control editor)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.Text = text;
            label.Location = new Point(10, top + 3);
            label.Size = new Size(LabelWidth - 10, 20);
            editor.Location = new Point(LabelWidth, top);
            // Widths below 100 or above 300 are replaced by 200. For example, an 80-wide editor
            // becomes 200, while a 250-wide one keeps its width.
            if (editor.Width < 100 || editor.Width > 300)
                editor.Width = 200;
            Controls.Add(label);
            Controls.Add(editor);
            // A row is at least 28 high. A 60-high multiline box advances top by 66, and an
            // 18-high scroll bar by 28.
            top += Math.Max(RowHeight, editor.Height + 6);
        }

        protected void AddHeading(string text)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.Text = text;
            // A bold copy of the panel's font.
            label.Font = new Font(Font, FontStyle.Bold);
            label.Location = new Point(10, top + 6);
            label.Size = new Size(LabelWidth + 200, 20);
            Controls.Add(label);
            // A heading takes 32 pixels, more than a normal row.
            top += RowHeight + 4;
        }

        protected NumericUpDown AddNumber(string text, decimal min, decimal max, decimal step, decimal value, int decimals)
        {
            NumericUpDown box = new NumericUpDown();
            box.Minimum = min;
            box.Maximum = max;
            box.Increment = step;
            box.DecimalPlaces = decimals;
            // Minimum and Maximum are set first, and the value is clamped, because NumericUpDown
            // throws if Value is outside its range. For example, min 0, max 10 and value 12 gives
            // 10.
            box.Value = Math.Max(min, Math.Min(max, value));
            // Attached after the value is set, so seeding does not fire it.
            box.ValueChanged += (s, e) => PropertyChanged();
            AddRow(text, box);
            return box;
        }

        /// <summary>
        /// A scroll bar over the positions of a value table (pressure steps, durations ...) with
        /// the chosen value and unit beside it.
        /// </summary>
        protected ZenveNo.UI.SetupScrollBar AddScale(string text, int count, Func<int, int> valueOf, int index, string unit)
        {
            // The bar moves over table indexes, not values, and valueOf turns an index into the
            // number shown.
            ZenveNo.UI.SetupScrollBar bar = new ZenveNo.UI.SetupScrollBar();
            bar.Minimum = 0;
            bar.Maximum = count - 1;
            bar.SmallChange = 1;
            bar.LargeChange = 1;
            // An out-of-range index is clamped into 0..count-1. For example, count 5 and index 7
            // selects index 4.
            bar.Value = Math.Max(0, Math.Min(count - 1, index));
            bar.Size = new Size(200, 18);
            ZenveNo.UI.Label valueLabel = new ZenveNo.UI.Label();
            // Placed at top before AddRow advances top, so the label lines up with the bar to the
            // right of its 200-pixel width.
            valueLabel.Location = new Point(LabelWidth + 210, top + 3);
            valueLabel.Size = new Size(100, 20);
            valueLabel.Text = valueOf(bar.Value) + " " + unit;
            bar.ValueChanged += (s, e) =>
            {
                valueLabel.Text = valueOf(bar.Value) + " " + unit;
                PropertyChanged();
            };
            Controls.Add(valueLabel);
            AddRow(text, bar);
            return bar;
        }

        protected ZenveNo.UI.ComboBox AddChoice(string text, IEnumerable<string> items, string selected)
        {
            ZenveNo.UI.ComboBox combo = new ZenveNo.UI.ComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string item in items)
                combo.Items.Add(item);
            // If the selected text is not in the list, the first item is selected instead. With no
            // items, nothing is selected.
            combo.SelectedItem = selected;
            if (combo.SelectedIndex < 0 && combo.Items.Count > 0)
                combo.SelectedIndex = 0;
            // Attached after the initial selection, so choosing that selection does not count as a
            // change.
            combo.SelectedIndexChanged += (s, e) => PropertyChanged();
            AddRow(text, combo);
            return combo;
        }

        protected ZenveNo.UI.CheckBox AddCheck(string text, bool value)
        {
            ZenveNo.UI.CheckBox check = new ZenveNo.UI.CheckBox();
            check.Checked = value;
            check.CheckedChanged += (s, e) => PropertyChanged();
            AddRow(text, check);
            return check;
        }

        protected ZenveNo.UI.TextBox AddText(string text, string value, bool multiline)
        {
            ZenveNo.UI.TextBox box = new ZenveNo.UI.TextBox();
            box.Multiline = multiline;
            // A multiline box is 60 high, which makes its row 66 high.
            if (multiline)
                box.Height = 60;
            box.Text = value;
            box.TextChanged += (s, e) => PropertyChanged();
            AddRow(text, box);
            return box;
        }

        /// <summary>
        /// The stimuli of a reflex test, one row each: output, stimulus and the levels (the start
        /// and stop of the level search, or the highest level a decay or latency test may use).
        /// </summary>
        protected DataGridView AddSubReflexTable(List<SubReflexSettings> list, bool searchLevels, bool autoRun)
        {
            DataGridView grid = new DataGridView();
            // Users can add and delete stimuli directly in the grid. Rows that are left incomplete
            // are dropped when the grid is read.
            grid.AllowUserToAddRows = true;
            grid.AllowUserToDeleteRows = true;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = Color.White;
            grid.ForeColor = Color.Black;

            DataGridViewComboBoxColumn output = new DataGridViewComboBoxColumn();
            output.HeaderText = "Output";
            output.Items.Add(OutputDictionary.GetOutputText(Output.Ipsi));
            output.Items.Add(OutputDictionary.GetOutputText(Output.Contra));
            grid.Columns.Add(output);

            DataGridViewComboBoxColumn stimulus = new DataGridViewComboBoxColumn();
            stimulus.HeaderText = "Stimulus";
            foreach (Stimulus value in Enum.GetValues(typeof(Stimulus)))
                stimulus.Items.Add(StimulusDictionary.GetStimulusText(value));
            grid.Columns.Add(stimulus);

            // Column 2 holds the start level when searching. Otherwise it holds the single maximum
            // level, which is stored as StopLevel. The stop column then sits at index 3, and the
            // Auto column at 4 or 3. ReadSubReflexTable relies on this order.
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = searchLevels ? "Start level (dB)" : "Max. level (dB)" });
            if (searchLevels)
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Stop level (dB)" });
            if (autoRun)
                grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Auto" });

            foreach (SubReflexSettings sub in list)
            {
                // The cell order must match the column order built above.
                List<object> cells = new List<object>
                {
                    OutputDictionary.GetOutputText(sub.Output),
                    StimulusDictionary.GetStimulusText(sub.Stimulus),
                    searchLevels ? sub.StartLevel : sub.StopLevel
                };
                if (searchLevels)
                    cells.Add(sub.StopLevel);
                if (autoRun)
                    cells.Add(sub.AutoRun);
                grid.Rows.Add(cells.ToArray());
            }
            // CellValueChanged also covers new rows once their cells are edited.
            grid.CellValueChanged += (s, e) => PropertyChanged();
            grid.UserDeletedRow += (s, e) => PropertyChanged();

            grid.Location = new Point(10, top);
            grid.Size = new Size(LabelWidth + 280, 150);
            Controls.Add(grid);
            // The grid has a fixed height of 150 and scrolls its own rows.
            top += grid.Height + 8;
            return grid;
        }

        /// <summary>
        /// The complete rows of the table as stimulus settings; incomplete rows are left out.
        /// </summary>
        protected static List<SubReflexSettings> ReadSubReflexTable(DataGridView grid, bool searchLevels, bool autoRun)
        {
            List<SubReflexSettings> list = new List<SubReflexSettings>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Skips the blank new-row placeholder and any row missing its output, stimulus or
                // level.
                if (row.IsNewRow || row.Cells[0].Value == null || row.Cells[1].Value == null || row.Cells[2].Value == null)
                    continue;
                int level;
                // A level that is not an integer, such as "abc", drops the whole row.
                if (!int.TryParse(row.Cells[2].Value.ToString(), out level))
                    continue;
                SubReflexSettings sub = new SubReflexSettings();
                // Any output text other than the contralateral text is read as ipsilateral.
                sub.Output = row.Cells[0].Value.ToString() == OutputDictionary.GetOutputText(Output.Contra) ? Output.Contra : Output.Ipsi;
                sub.Stimulus = StimulusDictionary.GetStimulusEnum(row.Cells[1].Value.ToString());
                if (searchLevels)
                {
                    int stop;
                    sub.StartLevel = level;
                    // A blank or non-numeric stop level falls back to the start level. For
                    // example, start 70 with an empty stop gives 70 to 70.
                    sub.StopLevel = row.Cells[3].Value != null && int.TryParse(row.Cells[3].Value.ToString(), out stop) ? stop : level;
                }
                else
                {
                    // In max-level mode only StopLevel is filled, and StartLevel keeps whatever
                    // value a new SubReflexSettings has.
                    sub.StopLevel = level;
                }
                if (autoRun)
                    sub.AutoRun = row.Cells[searchLevels ? 4 : 3].Value is bool && (bool)row.Cells[searchLevels ? 4 : 3].Value;
                list.Add(sub);
            }
            return list;
        }

        #endregion

        #region SetupFormInterface

        /// <summary>
        /// Derived editors copy their controls back into the settings here.
        /// </summary>
        public abstract bool Save();

        /// <summary>
        /// Reports whether any control changed after initializing.
        /// </summary>
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        public void SetReadOnly(bool isReadOnly)
        {
            // Disabling the panel also disables every row inside it.
            Enabled = !isReadOnly;
        }

        #endregion
    }
}
