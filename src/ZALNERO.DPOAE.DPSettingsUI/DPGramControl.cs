/*
 * Edits one test's DP-gram settings in place: SetTest loads a TestSettings object into the
 * controls, and each control handler then writes its value straight back into that object. Every
 * handler ends in OnHasChanged, which raises PropertyChanged, sets IsDirty, copies the
 * advanced-features values into the settings and rechecks the level against the per-frequency
 * maximum levels. The frequency list is a sorted binding list built from the test's frequencies,
 * and every add or remove is also passed on to the common settings control. SetTest must run
 * before any handler fires, because the handlers dereference testSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPSettingsUI.Properties;
using Label = ZenveNo.UI.Label;
using TextBox = ZenveNo.UI.TextBox;
using Button = ZenveNo.UI.Button;
using GroupBox = ZenveNo.UI.GroupBox;
using MessageBox = ZenveNo.UI.MessageBox;

namespace ZALNERO.DPOAE.DPSettingsUI
{
	public partial class DPGramControl : UserControl, INotifyPropertyChanged
	{
		TestSettings testSettings;
		/// <summary>
		/// Built in SetTest from the test's frequencies and bound to the list box, so sorting it
		/// reorders what the list shows.
		/// </summary>
		SortedBindingList<Frequency> frequencies;

		/// <summary>
		/// True only while SetTest is pushing values into controls; it makes OnHasChanged return
		/// without raising the event or marking the control dirty.
		/// </summary>
		bool initializing = false;
		/// <summary>
		/// Set by EnableListView when the list must stay scrollable but locked; it stops selection
		/// changes from enabling the Remove button.
		/// </summary>
		bool ignoreSelection = false;

		public event PropertyChangedEventHandler PropertyChanged;


		public DPGramControl()
		{
			// IsDirty is cleared here, before InitializeComponent runs.
			IsDirty = false;
			InitializeComponent();
			// Replaces the DarkRed background that InitializeComponent sets.
			BackColor = Color.Transparent;
			
			commonDPSettingsControl1.PropertyChanged += (sender, e) =>
			{
				// OR-ing keeps the control dirty once either this control or the common settings
				// control has changed.
				IsDirty |= commonDPSettingsControl1.IsDirty;
				OnHasChanged(e);
			};

			advancedFeaturesControl1.PropertyChanged += (sender, e) =>
			{
				OnHasChanged(e);
			};
		}

		public void SetTest(TestSettings settings)
		{
			testSettings = settings;

			// Assigning control values below fires their change handlers; with this flag set,
			// those handlers still write the same values back but raise no event.
			initializing = true;
			checkBoxAutoRun.Checked = testSettings.CommonSettings.AutoRun;
			nameOfSelectedTestTextBox.Text = testSettings.TestName;
			sliderLevel.Value = testSettings.CommonSettings.Level.Value;

			sliderRejectionLevel.Value = testSettings.CommonSettings.RejectionLevel;
			checkBoxRejectionLevelOff.Checked = testSettings.CommonSettings.RejectionLevelOff;

			checkBoxRunDescending.Checked = testSettings.CommonSettings.RunDescending;

			advancedFeaturesControl1.SetValues(
				testSettings.CommonSettings.LevelRelation,
				testSettings.CommonSettings.FrequencyRatio,
				testSettings.CommonSettings.DpPressureType,
				testSettings.CommonSettings.Tolerance);

			frequencies = new SortedBindingList<Frequency>(settings.CommonSettings.Frequencies);
			listBoxFrequencies.DataSource = frequencies;

			UpdateCommonDPSettingsControl();
			// Cleared after loading, so values set by the handlers during loading do not count as
			// edits.
			IsDirty = false;
			initializing = false;
		}

		private void sliderLevel_ValueChanged( object sender, EventArgs e )
		{
			testSettings.CommonSettings.Level.Value = sliderLevel.Value;
			labelLevelValue.Text = String.Format( sliderLevel.Value + " " + Resources.dBSPL );
			// The group box caption shows the current level, so it is rebuilt on every slider
			// change.
			groupBoxDPGramSettings.Text = string.Format( Resources.DPGramSettings, sliderLevel.Value + " " + Resources.dBSPL );
			OnHasChanged( new PropertyChangedEventArgs( "Level" ) );
		}

		//if user enters enter will be treated as click on add button
		private void textBoxFrequency_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
				buttonAdd_Click( this, null );

		}

		private void buttonAdd_Click( object sender, EventArgs e )
		{
			// Only left mouse clicks add; the Enter key path passes null and skips this check.
			if ( e != null && e.GetType() == typeof( MouseEventArgs ) )
				if ( ( (MouseEventArgs)e ).Button != MouseButtons.Left )
					return;

			int frequency;
			if ( !int.TryParse( textBoxFrequency.Text, out frequency ) )
			{
				ResetFrequencyTextBox();
				return;
			}

			// Out-of-range input shows a message with the allowed bounds, then resets the box to
			// 0.
			if ( ( frequency > DpSettingsDefaultValues.MaxFrequency ) || ( frequency < DpSettingsDefaultValues.MinFrequency ) )
			{
				MessageBox.Show( this,
					String.Format( Resources.NotInValidRange, DpSettingsDefaultValues.MinFrequency, DpSettingsDefaultValues.MaxFrequency ) + " " + Resources.Hz,
					DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				ResetFrequencyTextBox();
				return;
			}

			Frequency newOne = new Frequency { Value = frequency };

			// Each entry is compared with the raw integer through Frequency.Equals; a match leaves
			// the list unchanged with no message.
			foreach ( Frequency existing in frequencies )
			{
				if ( existing.Equals( frequency ) )
					return;
			}

			// A full list is left unchanged without a message, and the Add button is disabled once
			// the count reaches the limit.
			if ( frequencies.Count >= DpSettingsDefaultValues.MaximumMeasurementPoints )
				return;

			frequencies.Add( newOne );
			buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
			// The list is sorted before the new entry is selected, so the selection follows the
			// entry to its sorted position.
			frequencies.Sort();

			listBoxFrequencies.SelectedItem = newOne;
			ResetFrequencyTextBox();

			commonDPSettingsControl1.AddFrequency( newOne );

			OnHasChanged( new PropertyChangedEventArgs( "Frequencies" ) );
		}

		private void buttonRemove_Click( object sender, EventArgs e )
		{
			if ( e != null && e.GetType() == typeof( MouseEventArgs ) )
				if ( ( (MouseEventArgs)e ).Button != MouseButtons.Left )
					return;

			// The selected item is read twice before removal: once for the common settings
			// control, then to remove it from the list.
			commonDPSettingsControl1.RemoveFrequency( (Frequency)listBoxFrequencies.SelectedItem );
			frequencies.Remove( (Frequency)listBoxFrequencies.SelectedItem );
			buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;

			ResetFrequencyTextBox();

			OnHasChanged( new PropertyChangedEventArgs( "Frequencies" ) );
		}

		private void listBoxFrequencies_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( ignoreSelection )
				return;

			if ( listBoxFrequencies.SelectedIndex == -1 )
				buttonRemove.Enabled = false;
			else
				buttonRemove.Enabled = true;
		}

		private void AutoRunEnabled_CheckedChanged( object sender, EventArgs e )
		{
			testSettings.CommonSettings.AutoRun = checkBoxAutoRun.Checked;

			OnHasChanged( new PropertyChangedEventArgs( "AutoRun" ) );
		}

		private void nameOfSelectedTestTextBox_TextChanged( object sender, EventArgs e )
		{
			testSettings.TestName = nameOfSelectedTestTextBox.Text;
			OnHasChanged( new PropertyChangedEventArgs( "TestName" ) );
		}

		private void sliderRejectionLevel_ValueChanged( object sender, EventArgs e )
		{
			testSettings.CommonSettings.RejectionLevel = sliderRejectionLevel.Value;
			labelRejectionLevelValue.Text = sliderRejectionLevel.Value + " " + Resources.dBSPL;
			OnHasChanged( new PropertyChangedEventArgs( "RejectionLevel" ) );
		}

		private void textBoxFrequency_Validated( object sender, EventArgs e )
		{
			try
			{
				int.Parse( textBoxFrequency.Text );
			}
			catch ( Exception )
			{
				// Non-numeric text triggers a message and a reset to 0 when focus leaves the box.
				MessageBox.Show( this, Resources.NAN, DPStatic.MessageCaption, MessageBoxButtons.OK );
				ResetFrequencyTextBox();
			}
		}

		private void checkBoxRunDescending_CheckedChanged( object sender, EventArgs e )
		{
			testSettings.CommonSettings.RunDescending = checkBoxRunDescending.Checked;

			OnHasChanged( new PropertyChangedEventArgs( "RunDescending" ) );
		}

		private void checkBoxRejectionLevelOff_CheckedChanged( object sender, EventArgs e )
		{
			testSettings.CommonSettings.RejectionLevelOff = checkBoxRejectionLevelOff.Checked;

			OnHasChanged( new PropertyChangedEventArgs( "RejectionLevelOff" ) );
		}

		private void buttonAuto_Click( object sender, EventArgs e )
		{
			if ( e != null && e.GetType() == typeof( MouseEventArgs ) )
				if ( ( (MouseEventArgs)e ).Button != MouseButtons.Left )
					return;

			AutoFrequencies af = new AutoFrequencies();
			// The dialog may generate only as many points as slots remain; for example, a limit of
			// 20 with 14 present allows 6.
			af.Maximum = DpSettingsDefaultValues.MaximumMeasurementPoints - frequencies.Count;
			if ( af.ShowDialog( this ) != System.Windows.Forms.DialogResult.OK )
				return;

			Frequency frequency;
			bool alreadyContains;
			foreach ( int val in af.GeneratedList )
			{
				frequency = new Frequency { Value = val };

				alreadyContains = false;
				foreach ( Frequency existing in frequencies )
				{
					if ( existing.Equals( val ) )
					{
						alreadyContains = true;
						break;
					}
				}

				if ( !alreadyContains )
				{
					frequencies.Add( frequency );
					commonDPSettingsControl1.AddFrequency( frequency );
					buttonRemove.Enabled = true;
				}
			}


			frequencies.Sort();
			// Forces the bound list box to redraw after the in-place sort.
			frequencies.ResetBindings();
			buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;

			OnHasChanged( new PropertyChangedEventArgs( "Frequencies" ) );
		}

		protected virtual void OnHasChanged( PropertyChangedEventArgs e )
		{
			// The event is suppressed while loading, and no dirty marking or recheck happens then
			// either.
			if ( PropertyChanged != null && !initializing )
				PropertyChanged( this, e );

			if ( initializing )
				return;

			IsDirty = true;

			// Advanced values are copied back only when that control reports changes; it raises no
			// change of its own beyond the forwarded PropertyChanged.
			if ( advancedFeaturesControl1.IsDirty )
			{
				testSettings.CommonSettings.LevelRelation = advancedFeaturesControl1.Relation;
				testSettings.CommonSettings.FrequencyRatio = advancedFeaturesControl1.Ratio;
				testSettings.CommonSettings.Tolerance = advancedFeaturesControl1.Tolerance;
				testSettings.CommonSettings.DpPressureType = advancedFeaturesControl1.DpPressureType;
			}

			// A level or frequency change resets the label text and tooltip before CheckMaximals
			// may add the warning.
			if ( ( ( e.PropertyName == "Level" ) || ( e.PropertyName == "Frequencies" ) ) )
			{
				labelLevelValue.Text = String.Format( sliderLevel.Value + " " + Resources.dBSPL );
				toolTip2.SetToolTip( labelLevelValue, "" );
				CheckMaximals( sliderLevel.Value );
			}
		}

		/// <summary>
		/// Appends one asterisk and a warning tooltip if any listed frequency's maximum level is
		/// below the slider value; it stops at the first such frequency.
		/// </summary>
		void CheckMaximals( int sliderValue )
		{
			int[] maximals = DpSettingsDefaultValues.Maximals;
			if ( maximals == null )
				return;

			foreach ( Frequency frequency in listBoxFrequencies.Items )
			{
				if ( GetMaximal( frequency ) < sliderValue )
				{
					labelLevelValue.Text += "*";
					labelLevelValue.Invalidate();
					toolTip2.SetToolTip( labelLevelValue, Resources.MaximalsExceeded );
					break;
				}
			}
		}

		/// <summary>
		/// Returns the maximum level of the first band whose upper frequency is at or above the
		/// given frequency; for example, with bands {1000, 2000} and 1500 Hz, index 1 is used. A
		/// frequency above every band gives an index equal to the band count, so Maximals needs one
		/// more entry than MaximalFrequencies.
		/// </summary>
		private static int GetMaximal( Frequency frequency )
		{
			int index = 0;
			for ( ; index < DpSettingsDefaultValues.MaximalFrequencies.Length; index++ )
			{
				if ( DpSettingsDefaultValues.MaximalFrequencies[index] >= frequency.Value )
					break;
			}
			return DpSettingsDefaultValues.Maximals[index];
		}

		private void ResetFrequencyTextBox()
		{
			// Resetting to 0 and focusing lets the user type the next frequency at once.
			textBoxFrequency.Text = 0.ToString();
			textBoxFrequency.Focus();
		}



		private void UpdateCommonDPSettingsControl()
		{
			commonDPSettingsControl1.SetValues( testSettings );
			// This limit is evaluated when a test is loaded and again whenever the list changes.
			buttonAdd.Enabled = frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
		}

		public bool IsDirty
		{
			get;
			set;
		}

		/// <summary>
		/// Turning the list off with more than nine items keeps it enabled so it can still scroll,
		/// but ignoreSelection stops selections from enabling Remove. For example, with 12 items
		/// and false, the list stays enabled.
		/// </summary>
		public bool EnableListView
		{
			set
			{
				if ( listBoxFrequencies.Items.Count > 9 && !value )
				{
					ignoreSelection = true;
					listBoxFrequencies.Enabled = true;
					return;
				}

				else
				{
					ignoreSelection = false;
					listBoxFrequencies.Enabled = value;
				}
			}
		}

	}
}
