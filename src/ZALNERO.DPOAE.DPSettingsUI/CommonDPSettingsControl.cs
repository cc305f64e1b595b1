/*
 * A settings panel that loads a TestSettings object into its controls, then writes every control
 * value back into that object's CommonSettings whenever the user changes something. SetValues must
 * run first: it stores the settings, fills the frequency panel with FrequencyItem controls and
 * holds the initializing flag so that handler side effects run but nothing is written back or
 * raised. After that, each handler, each FrequencyItem and the reliability control report through
 * OnHasChanged, which raises PropertyChanged, sets IsDirty and copies all fields back. The
 * total-time slider uses a mixed scale: positions 1 to 119 are seconds, 120 to 148 are minutes,
 * and 149 means unlimited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.UI;

using ZenveNo;

using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public partial class CommonDPSettingsControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set while SetValues, the select-all sync or SetCheckBoxState run; while it is true,
        /// OnHasChanged neither raises events nor writes to currentSettings, though handler side
        /// effects still run.
        /// </summary>
        private bool initializing = false;
        /// <summary>
        /// Assigned only by SetValues; handlers and OnHasChanged read or write it, so they need
        /// SetValues to have run first.
        /// </summary>
        private TestSettings currentSettings;


        #region event

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion event

        /// <summary>
        /// Set to true by the first change that reaches OnHasChanged outside initializing; nothing
        /// in this class sets it back to false.
        /// </summary>
        [Browsable(false)]
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Hides Control.Enabled and only has a setter, so code holding this control as a plain
        /// Control uses the base property and skips EnableControls.
        /// </summary>
        public new bool Enabled
        {
            set
            {
                EnableControls(this, value, false);
            }

        }


        /// <summary>
        /// this function enables every control of the group that the control in the pram belongs to
        /// </summary>
        private void EnableControls(Control control, bool enabled, bool force)
        {
            // tabPage2 stays enabled and execution falls through to recurse into its children. Its
            // labels and its select-all box match no branch, so only the frequency panel's branch
            // changes anything on that page.
            if (control.Name == "tabPage2")
                control.Enabled = true;
            else if (control.Name == "flowLayoutPanelFrequency")
            {
                // The panel itself is never set; instead each child is forced, so every
                // FrequencyItem gets the value directly whatever its type.
                checkBoxSelectAll.Enabled = enabled;
                foreach (Control c in control.Controls)
                {
                    EnableControls(c, enabled, true);
                }
            }
            else if (control is ZenveNo.UI.TabPage ||
               control is ZenveNo.UI.ListBox ||
               control is ZenveNo.UI.Button ||
               control is ZenveNo.UI.TextBox ||
               control is ZenveNo.UI.RadioButton ||
               force
               )
            {
                // A control set here takes its children with it.
                control.Enabled = enabled;
                return;
            }

            // Containers not matched above are left as they are and searched for matching
            // descendants. Example: tabControl1 is not matched, each TabPage under it is, so every
            // page except tabPage2 is switched as a whole.
            if (control.HasChildren)
            {
                foreach (Control cc in control.Controls)
                    EnableControls(cc, enabled, false);
            }
        }


        /// <summary>
        /// The designer's DarkRed background is replaced with Transparent, and changes in the
        /// reliability control go through the same OnHasChanged path as local edits.
        /// </summary>
        public CommonDPSettingsControl()
        {
            InitializeComponent();

            this.BackColor = Color.Transparent;

            reliabilityControl1.PropertyChanged += OnHasChanged;
        }

        /// <summary>
        /// Wired to CheckStateChanged. Pass-refer is offered only when DP-found is on and the
        /// loaded test type is DPGram; it reads currentSettings, which is why SetValues assigns
        /// that before setting this box.
        /// </summary>
        void CheckBoxDPFound_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxPassRefer.Enabled = checkBoxDPFound.Checked && currentSettings.CommonSettings.TestType == TestType.DPGram;
            // Turning DP-found off also clears pass-refer, which re-enters
            // checkBoxPassRefer_CheckedChanged with Checked false.
            checkBoxPassRefer.Checked = checkBoxDPFound.Checked && checkBoxPassRefer.Checked;

            numericUpDownNumberOfPasses.Enabled = checkBoxPassRefer.Checked && checkBoxDPFound.Checked;

            OnHasChanged(this, new PropertyChangedEventArgs("StopCriteriaDP"));
        }

        private void checkBoxResidualNoise_CheckedChanged(object sender, EventArgs e)
        {
            OnHasChanged(this, new PropertyChangedEventArgs("ResidualNoise"));
        }

        private void sliderMaxTestTime_ValueChanged(object sender, EventArgs e)
        {
            OnHasChanged(this, new PropertyChangedEventArgs("MaxTestTime"));
        }

        /// <summary>
        /// The disclaimer is shown only when the user turns the box on outside initializing. If it
        /// does not return OK, unchecking re-enters this handler, which disables the pass count and
        /// reports EnablePassRefer before the outer call returns.
        /// </summary>
        private void checkBoxPassRefer_CheckedChanged(object sender, EventArgs e)
        {
            Disclaimer dialog = new Disclaimer(String.Empty);
            if (!initializing && checkBoxPassRefer.Checked && dialog.ShowDialog(this)!=DialogResult.OK)
            {
                checkBoxPassRefer.Checked = false;
                return;
            }

            numericUpDownNumberOfPasses.Enabled = checkBoxPassRefer.Checked;
            // Turning it on sets the pass count to the number of frequency items; with 5 items the
            // count becomes 5.
            if (checkBoxPassRefer.Checked)
                numericUpDownNumberOfPasses.Value = flowLayoutPanelFrequency.Controls.Count;

            OnHasChanged(this, new PropertyChangedEventArgs("EnablePassRefer"));
        }

        private void numericUpDownNumberOfPasses_ValueChanged(object sender, EventArgs e)
        {
            OnHasChanged(this, new PropertyChangedEventArgs("MinimumPasses"));
        }

        private void sliderMaxPointTestTime_ValueChanged(object sender, EventArgs e)
        {
            OnHasChanged(this, new PropertyChangedEventArgs("MaxPointTestTime"));
        }


        /// <summary>
        /// Wired to radioButtonDualView, which changes whenever either radio button of the pair
        /// changes, so it runs for both switches. The summary box is usable only in single view.
        /// </summary>
        private void radioButtonSingleView_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxSummaryView.Enabled = !radioButtonDualView.Checked;

            OnHasChanged(this, new PropertyChangedEventArgs("SingleView"));
        }

        /// <summary>
        /// Shared by checkBoxProbeCheck and checkBoxResponse. Checking either one forces the
        /// advanced view, which keeps it consistent with radioButtonBasicView_CheckedChanged.
        /// </summary>
        private void checkBoxProbeCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxProbeCheck.Checked || checkBoxResponse.Checked)
                radioButtonAdvancedView.Checked = true;
            
            OnHasChanged(this, new PropertyChangedEventArgs("Hutelihut"));
        }

        /// <summary>
        /// Leaving the advanced view clears both visibility boxes; each clear re-enters
        /// checkBoxProbeCheck_CheckedChanged, which does nothing further because both are then
        /// false.
        /// </summary>
        private void radioButtonBasicView_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButtonAdvancedView.Checked)
            {
                checkBoxProbeCheck.Checked = false;
                checkBoxResponse.Checked = false;
            }
            OnHasChanged(this, new PropertyChangedEventArgs("Hutelihut"));
        }

        /// <summary>
        /// Summary view forces single view and locks the dual radio, so the two can never both be
        /// on.
        /// </summary>
        private void checkBoxSummaryView_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSummaryView.Checked)
                radioButtonSingleView.Checked = true;

            radioButtonDualView.Enabled = !checkBoxSummaryView.Checked;

            OnHasChanged(this, new PropertyChangedEventArgs("SummaryView"));
        }

        /// <summary>
        /// Returns at once while SetCheckBoxState syncs the box, so a state computed from the items
        /// is not pushed back onto them.
        /// </summary>
        private void checkBoxSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;

            // The box is three-state; an Indeterminate state arriving here becomes Unchecked,
            // which re-enters this handler and deselects every item.
            if (checkBoxSelectAll.CheckState == CheckState.Indeterminate)
            {
                checkBoxSelectAll.CheckState = CheckState.Unchecked;
                return;
            }

            // The flag stops each item's Selected notification from running SetCheckBoxState and
            // reverting the box mid-loop; it also means OnHasChanged raises nothing for these
            // changes.
            initializing = true;
            foreach (Control c in flowLayoutPanelFrequency.Controls)
            {

                if (c is FrequencyItem)
                    ((FrequencyItem)c).Selected = checkBoxSelectAll.Checked;

            }
            initializing = false;
        }

        private void checkBoxRunInLoops_CheckStateChanged(object sender, EventArgs e)
        {
            // Loop mode enables only the total-time slider, and single mode only the point-time
            // slider. The parked values 61 and 149 both mean unlimited, and 30 is 30 seconds of
            // total time.
            labelMaxPointTime.Enabled = labelMaxPointTimeValue.Enabled = sliderMaxPointTestTime.Enabled = !checkBoxRunInLoops.Checked;
            labelMaxTestTime.Enabled = labelMaxTestTimeValue.Enabled = sliderMaxTestTime.Enabled = checkBoxRunInLoops.Checked;
            if (checkBoxRunInLoops.Checked)
            {
                sliderMaxPointTestTime.Value = 61;
                sliderMaxTestTime.Value = 30;
            }
            else
            {
                sliderMaxTestTime.Value = 149;
            }
            OnHasChanged(this, new PropertyChangedEventArgs("RunInLoops"));
        }


        /// <summary>
        /// overriden event function , triggers event
        /// </summary>
        protected virtual void OnHasChanged(object sender, PropertyChangedEventArgs e)
        {
            // Listeners are notified before the early returns, so they also get "Selected" events,
            // but nothing is raised during initializing.
            if (PropertyChanged != null && initializing == false)
                PropertyChanged(this, e);

            if (initializing)
                return;

            // Item selection changes only resync the select-all box and do not mark the settings
            // dirty.
            if (e.PropertyName == "Selected")
            {
                SetCheckBoxState();
                return;
            }

            // Every field below is rewritten on any change, whichever control raised it, so
            // currentSettings always mirrors the whole UI.
            IsDirty = true;


            // Each checked box adds its flag; with both unchecked the stop condition is 0.
            StopCondition stopCondition = 0;
            stopCondition |= checkBoxDPFound.Checked ? StopCondition.DPFound : 0;
            stopCondition |= checkBoxResidualNoise.Checked ? StopCondition.ResidualNoise : 0;

            this.currentSettings.CommonSettings.StopCondition = stopCondition;

            this.currentSettings.CommonSettings.EnablePassRefer = checkBoxPassRefer.Checked;
            this.currentSettings.CommonSettings.MaxTestTime = CalcTimeout().Value;
            // Point slider position 61 is stored as 0 for unlimited; 1 to 60 are stored as
            // seconds.
            this.currentSettings.CommonSettings.MaxPointTestTime = sliderMaxPointTestTime.Value == 61 ? 0 : sliderMaxPointTestTime.Value;
            SetPointTimeValue();
            this.currentSettings.CommonSettings.MinPasses = (int)numericUpDownNumberOfPasses.Value;
            this.currentSettings.CommonSettings.SingleView = radioButtonSingleView.Checked;
            this.currentSettings.CommonSettings.ProbeCheckVisible = checkBoxProbeCheck.Checked;
            this.currentSettings.CommonSettings.ResponseVisible = checkBoxResponse.Checked;
            this.currentSettings.CommonSettings.AdvancedView = radioButtonAdvancedView.Checked;
            this.currentSettings.CommonSettings.SummaryView = checkBoxSummaryView.Checked;
            this.currentSettings.CommonSettings.Reliability = reliabilityControl1.Reliability;

            // Pushes the residual-noise state to every item; the loop casts each child, so the
            // panel must hold only FrequencyItem controls.
            if (e.PropertyName == "ResidualNoise")
            {
                

                foreach (FrequencyItem fi in flowLayoutPanelFrequency.Controls)
                {
                    fi.ResidualNoiseEnabled = checkBoxResidualNoise.Checked;
                }
            }
            

            // The sender must be a FrequencyItem. Its frequency is copied to every other selected
            // item, so editing one of several selected items edits them all.
            if (e.PropertyName == "Frequency")
            {
                Frequency freq = ((FrequencyItem)sender).Frequency;
                foreach (Control c in flowLayoutPanelFrequency.Controls)
                {
                    if (c is FrequencyItem && c != sender)
                    {
                        if (((FrequencyItem)c).Selected)
                            ((FrequencyItem)c).SetValues(freq, true);
                    }
                }

            }
           

            // RunInLoops is written back only by the loop checkbox; other changes leave the stored
            // value alone.
            if (e.PropertyName == "RunInLoops")
            {
                this.currentSettings.CommonSettings.RunInLoops = checkBoxRunInLoops.Checked;
            }
            // The minimum pass count is the number of mandatory items, but at least 1. Example: 0
            // mandatory gives 1, and 3 mandatory gives 4, minus 1, which is 3.
            int count = 1;
            foreach (FrequencyItem fi in flowLayoutPanelFrequency.Controls)
            {
                if (fi.IsMandatory)
                    count++;
            }
            if (count > 1)
                count--;
            numericUpDownNumberOfPasses.Minimum = count;
        }
        /// <summary>
        /// The frequency's index in CommonSettings.Frequencies is used as the panel index, so the
        /// frequency must still be in that list and the list order must match the panel order.
        /// </summary>
        public void RemoveFrequency(Frequency frequency)
        {
            flowLayoutPanelFrequency.Controls.RemoveAt(currentSettings.CommonSettings.Frequencies.IndexOf(frequency));
            numericUpDownNumberOfPasses.Maximum = flowLayoutPanelFrequency.Controls.Count;
        }

        /// <summary>
        /// The frequency must already be in CommonSettings.Frequencies so that SetChildIndex can
        /// place the new item at its list position. The pass count is then raised to the new item
        /// total; with 4 items it becomes 4.
        /// </summary>
        public void AddFrequency(Frequency frequency)
        {
            FrequencyItem fi = new FrequencyItem(frequency, TestType.DPGram);
            fi.PropertyChanged += new PropertyChangedEventHandler(OnHasChanged);
            fi.ResidualNoiseEnabled = (this.currentSettings.CommonSettings.StopCondition & StopCondition.ResidualNoise) != 0  ? true : false;
            flowLayoutPanelFrequency.Controls.Add(fi);
            flowLayoutPanelFrequency.Controls.SetChildIndex(fi, currentSettings.CommonSettings.Frequencies.IndexOf(frequency));
            numericUpDownNumberOfPasses.Maximum = flowLayoutPanelFrequency.Controls.Count;
            numericUpDownNumberOfPasses.Value = numericUpDownNumberOfPasses.Maximum;
        }

        /// <summary>
        /// Handlers still run their side effects during loading, only OnHasChanged is muted, so the
        /// order of assignments below decides the final state.
        /// </summary>
        public void SetValues(TestSettings settings)
        {
            initializing = true;

            this.SuspendLayout();
            checkBoxSelectAll.Checked = false;
            // Assigned before the DP-found box is set, because that box's handler reads
            // currentSettings.
            currentSettings = settings;
            reliabilityControl1.SetValues(currentSettings.CommonSettings.Reliability);

            checkBoxDPFound.Checked = (settings.CommonSettings.StopCondition & StopCondition.DPFound) == 0 ? false : true;
            checkBoxResidualNoise.Checked = (settings.CommonSettings.StopCondition & StopCondition.ResidualNoise) == 0 ? false : true;


            checkBoxPassRefer.Checked = ((settings.CommonSettings.EnablePassRefer) && settings.CommonSettings.TestType == TestType.DPGram);
            checkBoxPassRefer.Enabled = settings.CommonSettings.TestType == TestType.DPGram;

            checkBoxRunInLoops.Checked = settings.CommonSettings.RunInLoops;
            if (settings.CommonSettings.SingleView)
            {
                radioButtonSingleView.Checked = true;
                checkBoxSummaryView.Enabled = true;
                checkBoxSummaryView.Checked = settings.CommonSettings.SummaryView;
            }
            else
            {
                radioButtonDualView.Checked = true;
                checkBoxSummaryView.Checked = false;
                checkBoxSummaryView.Enabled = false;
            }

            // These may force the advanced view through their handler; the view assignment below
            // runs later and wins. If it picks basic, it clears both boxes again.
            checkBoxProbeCheck.Checked = currentSettings.CommonSettings.ProbeCheckVisible;
            checkBoxResponse.Checked = currentSettings.CommonSettings.ResponseVisible;

            radioButtonBasicView.Enabled = settings.CommonSettings.TestType != TestType.DPIO;

            if (settings.CommonSettings.AdvancedView)
                radioButtonAdvancedView.Checked = true;
            else
                radioButtonBasicView.Checked = true;

            // Overrides what the RunInLoops handler set above: in loop mode point time is parked
            // at unlimited (61), otherwise total time is parked at unlimited (149).
            if (settings.CommonSettings.RunInLoops) // if loops true, disable point test time
            {
                sliderMaxTestTime.Value = settings.CommonSettings.MaxTestTime == 0 ? 149 : SecondsToTimeSet(settings.CommonSettings.MaxTestTime).Value;
                sliderMaxPointTestTime.Value = 61;
            }
            else
            {
                sliderMaxTestTime.Value = 149;
                sliderMaxPointTestTime.Value = settings.CommonSettings.MaxPointTestTime == 0 ? 61 : settings.CommonSettings.MaxPointTestTime;
            }


            SetPointTimeValue();

            // Also rewrites the total-time label from the stored seconds, replacing the text set
            // when the slider moved.
            TimeSet time = SecondsToTimeSet(settings.CommonSettings.MaxTestTime);
            SetTimeValue(time);


            flowLayoutPanelFrequency.SuspendLayout();
            if (flowLayoutPanelFrequency.Controls.Count > 0)
            {
                // Old items are unsubscribed and disposed before the panel is cleared, so they no
                // longer reach OnHasChanged.
                foreach (object o in flowLayoutPanelFrequency.Controls)
                {
                    FrequencyItem fi = (FrequencyItem)o;
                    fi.PropertyChanged -= new PropertyChangedEventHandler(OnHasChanged);
                    fi.Dispose();
                }
            }
            flowLayoutPanelFrequency.Controls.Clear();
            // Sorts the caller's list in place, which sets the panel order that RemoveFrequency
            // and AddFrequency index into.
            settings.CommonSettings.Frequencies.Sort();

            List<FrequencyItem> controls = new List<FrequencyItem>();
            // DPGram gets one item per frequency, and the pass count range is capped at the
            // frequency count. Example: 6 frequencies with MinPasses 9 gives 6.
            if (settings.CommonSettings.TestType == TestType.DPGram)
            {
                foreach (Frequency freq in settings.CommonSettings.Frequencies)
                {
                    FrequencyItem fi = new FrequencyItem(freq, TestType.DPGram);
                    fi.PropertyChanged += new PropertyChangedEventHandler(OnHasChanged);
                    controls.Add(fi);
                    fi.ResidualNoiseEnabled = (settings.CommonSettings.StopCondition & StopCondition.ResidualNoise) == 0 ? false : true;
                }
                numericUpDownNumberOfPasses.Maximum = settings.CommonSettings.Frequencies.Count;
                numericUpDownNumberOfPasses.Value = Math.Max(numericUpDownNumberOfPasses.Minimum, Math.Min(settings.CommonSettings.MinPasses, numericUpDownNumberOfPasses.Maximum));
            }
            else
            {
                // Any other test type shows a single item built from CommonSettings.Frequency;
                // that one-item layout is what SetFrequency expects.
                FrequencyItem fi = new FrequencyItem(settings.CommonSettings.Frequency, TestType.DPIO);
                fi.PropertyChanged += new PropertyChangedEventHandler(OnHasChanged);
                controls.Add(fi);
            }
            flowLayoutPanelFrequency.Controls.AddRange(controls.ToArray());

            flowLayoutPanelFrequency.ResumeLayout(false);
            flowLayoutPanelFrequency.PerformLayout();

            numericUpDownNumberOfPasses.Value = settings.CommonSettings.MinPasses > numericUpDownNumberOfPasses.Maximum ? numericUpDownNumberOfPasses.Maximum :
                settings.CommonSettings.MinPasses < numericUpDownNumberOfPasses.Minimum ? numericUpDownNumberOfPasses.Minimum : settings.CommonSettings.MinPasses;


            this.ResumeLayout(false);
            this.PerformLayout();

            initializing = false;
           
        }

        /// <summary>
        /// Acts only when the panel holds exactly one item, as in the single-frequency layout;
        /// otherwise it returns without change.
        /// </summary>
        public void SetFrequency(Frequency frequency)
        {
            if (flowLayoutPanelFrequency.Controls.Count != 1)
                return;

            FrequencyItem fi = (FrequencyItem)flowLayoutPanelFrequency.Controls[0];
            fi.SetValues(frequency);
        }

        /// <summary>
        /// Sets the flag so that changing the box here does not run the select-all handler and
        /// reselect the items.
        /// </summary>
        private void SetCheckBoxState()
        {
            if (initializing)
                return;

            initializing = true;
            bool all = true;
            bool none = true;
            foreach (Control c in flowLayoutPanelFrequency.Controls)
            {
                if (c is FrequencyItem)
                {
                    if (((FrequencyItem)c).Selected == true)
                        none = false;
                    else
                        all = false;
                }
            }
            // An empty panel leaves both flags true and shows Checked. With 2 of 5 items selected,
            // the box shows Indeterminate.
            if (all)
                checkBoxSelectAll.CheckState = CheckState.Checked;
            else if (none)
                checkBoxSelectAll.CheckState = CheckState.Unchecked;
            else
                checkBoxSelectAll.CheckState = CheckState.Indeterminate;

            initializing = false;
        }

        /// <summary>
        /// Value means a slider position when built by SecondsToTimeSet but a number of seconds
        /// when built by CalcTimeout.
        /// </summary>
        private struct TimeSet
        {
            public int Value;
            public int DisplayValue;
            public bool Seconds;
            public bool Unlimited;
        }

        /// <summary>
        /// Builds the label text for a stored time. 120 seconds and above show as whole minutes,
        /// rounded down, and 0 or less shows as unlimited. Example: 330 seconds shows 5 minutes.
        /// Value is the matching total-time slider position (see CalcTimeout): 5 minutes is 123.
        /// </summary>
        private TimeSet SecondsToTimeSet(int seconds)
        {
            // Seconds from 1 to 119 map one to one onto slider positions, so 45 seconds is
            // position 45 and shows as 45 seconds.
            TimeSet set = new TimeSet();
            if(seconds >= 120)
            {
                set.DisplayValue = (int)(seconds / 60);
                set.Value = set.DisplayValue + 118;
                set.Seconds = false;
                set.Unlimited = false;
            }
            else if(seconds < 120 && seconds > 0)
            {
                set.DisplayValue = set.Value  = seconds;
                set.Seconds = true;
                set.Unlimited = false;
            }
            else
            {
                set.DisplayValue = set.Value = 0; 
                set.Seconds = false;
                set.Unlimited = true;
            }
            // Updates the total-time label as a side effect, so each call also changes the visible
            // text.
            SetTimeValue(set);
            return set;
        }

        private void SetPointTimeValue()
        {
            // Position 61, the slider maximum, shows the unlimited text instead of a number of
            // seconds.
            if (sliderMaxPointTestTime.Value < 61)
                this.labelMaxPointTimeValue.Text = sliderMaxPointTestTime.Value + " " + Properties.Resources.Seconds;
            else this.labelMaxPointTimeValue.Text = " " + Properties.Resources.Unlimited;
        }

        private void SetTimeValue(TimeSet time)
        {
            // The Seconds flag is checked first. Minutes are shown only when it is false and
            // Unlimited is also false.
            if (time.Seconds)
                labelMaxTestTimeValue.Text = time.DisplayValue + " " + Properties.Resources.Seconds;
            else if (!time.Unlimited)
                labelMaxTestTimeValue.Text = time.DisplayValue + " " + Properties.Resources.Minutes;
            else labelMaxTestTimeValue.Text = " " + Properties.Resources.Unlimited;
        }

        /// <summary>
        /// Converts the total-time slider to seconds and relabels it. A stored 330 seconds loads as
        /// position 123 and is written back as 300 at the next change.
        /// </summary>
        private TimeSet CalcTimeout()
        {
            TimeSet set = new TimeSet();
            if (sliderMaxTestTime.Value < 120 && sliderMaxTestTime.Value > 0)
            {
                set.Value = set.DisplayValue = sliderMaxTestTime.Value;
                set.Seconds = true;
                set.Unlimited = false;
            }
            else if (sliderMaxTestTime.Value < 149 && sliderMaxTestTime.Value > 0)
            {
                // Example: position 123 gives 123 - 119 + 1 = 5 minutes, stored as 300 seconds;
                // position 120 gives 2 minutes.
                set.DisplayValue = sliderMaxTestTime.Value - 119 + 1;
                set.Value = (sliderMaxTestTime.Value - 119 + 1) * 60;
                set.Seconds = false;
                set.Unlimited = false;
            }
            else
            {
                // Position 149, the slider maximum, stores 0, which SetValues reads back as
                // unlimited.
                set.DisplayValue = set.Value = 0;
                set.Seconds = false;
                set.Unlimited = true;
            }
            SetTimeValue(set);
            return set;
        }
    }
}
