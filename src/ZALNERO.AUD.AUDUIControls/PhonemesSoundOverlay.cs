/*
 * Edits a list of overlay entries, either for phonemes or for sound, held in a
 * PhonemesSoundOverlaySetup object. SetupObjectData must run first: it builds one item control per
 * stored entry and puts them in the flow panel. Items report edits, preview images and removal
 * through static events, which this control turns into the dataChanged flag and its own
 * DataHasChanged event. Save writes the items back in display order, replacing the stored list,
 * whether it is called directly, through UseDataForTempProtocol or by the setup's static Save
 * event.
 */
using System;
using System.Windows.Forms;
using ZALNERO.AUD.SettingsData;

namespace ZALNERO.AUD.AUDUIControls
{
	public partial class PhonemesSoundOverlay : UserControl
	{
		//==================================================================================================================================================
		public static event PhonemesSoundOverlayItem.PhonemesSoundDelegate DataHasChanged;

		//==================================================================================================================================================
		public bool DataChanged
		{
			// Set by item edits, font size changes and added items; nothing here resets it to
			// false.
			get { return dataChanged; }
		}

		//==================================================================================================================================================
		public PhonemesSoundOverlay()
		{
			this.InitializeComponent();

			// These are static events, so every overlay instance receives events raised by items
			// of any overlay.
			PhonemesSoundOverlayItem.DataHasChanged += this.PhonemesSoundOverlayItemDataHasChanged;
			PhonemesSoundOverlayItem.ShowImage += this.SetImage;
			PhonemesSoundOverlayItem.RemoveThisItem += this.RemoveItem;

			ZALNERO.AUD.SettingsData.PhonemesSoundOverlaySetup.Save += this.Save;
		}

		//==================================================================================================================================================
		public void SetupObjectData(PhonemesSoundOverlaySetup data, bool phonemes)
		{
			currentData = data;
			// The mode chosen here decides which list Save rebuilds and whether the font size is
			// written back.
			this.groupBoxFontSize.Visible = phonemesOnly = phonemes;
			guiItems.Clear();

			// NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum (1) to
			// Maximum, so a stored FontSize of 0 fails here.
			this.numericUpDownDisplaySize.Value = this.currentData.FontSize;

			if(phonemes)
			{
				foreach(PhonemesSoundOverlaySetupItem item in currentData.DataPhonemes)
				{
					guiItems.Add(new PhonemesSoundOverlayItem(item));					
					this.groupBoxFontSize.Visible = true;
				}
			}
			else
			{
				foreach(PhonemesSoundOverlaySetupItem item in currentData.DataSound)
				{
					guiItems.Add(new PhonemesSoundOverlayItem(item));					
					this.groupBoxFontSize.Visible = false;
				}
			}
			// Subscribing after the value is set keeps the initial load from marking the data as
			// changed.
			this.numericUpDownDisplaySize.ValueChanged += this.NumericUpDownDisplaySizeValueHasChanged;
			SetupGUI();
		}

		//==================================================================================================================================================
		private void SetupGUI()
		{
			// Clearing first lets this rebuild run again without duplicating controls.
			this.flowLayoutPanelItems.Controls.Clear();
			foreach(PhonemesSoundOverlayItem item in guiItems)
			{
				this.flowLayoutPanelItems.Controls.Add(item);
			}
		}

		//==================================================================================================================================================
		public void UseDataForTempProtocol()
		{
			Save();
		}

		//==================================================================================================================================================
		private void Save()
		{
			if(phonemesOnly)
			{
				// Replaces the stored list rather than editing it, so its order becomes the order
				// of guiItems; for example, an item added after two loaded items is saved third.
				currentData.DataPhonemes = new System.Collections.Generic.List<PhonemesSoundOverlaySetupItem>();
				foreach(PhonemesSoundOverlayItem item in guiItems)
				{
					currentData.DataPhonemes.Add(item.Data);
				}
				// Only the phonemes setup keeps a font size; in sound mode the spinner is hidden
				// and its value is ignored.
				currentData.FontSize = (int) this.numericUpDownDisplaySize.Value;
			}
			else
			{
				currentData.DataSound = new System.Collections.Generic.List<PhonemesSoundOverlaySetupItem>();
				foreach(PhonemesSoundOverlayItem item in guiItems)
				{
					currentData.DataSound.Add(item.Data);
				}
			}
		}

		//==================================================================================================================================================
		private void PhonemesSoundOverlayItemDataHasChanged()
		{
			dataChanged = true;

			if(DataHasChanged != null)
				DataHasChanged();
		}

		private void NumericUpDownDisplaySizeValueHasChanged(object o1, object o2)
		{
			dataChanged = true;

			if(DataHasChanged != null)
				DataHasChanged();
		}

		//==================================================================================================================================================
		private void SetImage(System.Drawing.Image I)
		{
			// Called by any item through the static ShowImage event to show its preview in the
			// sample box.
			this.pictureBoxSample.Image = I;
		}

		//==================================================================================================================================================
		private void BtnAddNewItemClick(object sender, EventArgs e)
		{
			dataChanged = true;

			if(DataHasChanged != null)
				DataHasChanged();

			PhonemesSoundOverlayItem item = new PhonemesSoundOverlayItem(phonemesOnly);
			// The new item starts with a fresh setup entry, which Save will then read back through
			// item.Data.
			item.Data = new PhonemesSoundOverlaySetupItem();

			// guiItems and the panel's controls are updated together because Save reads only
			// guiItems.
			guiItems.Add(item);
			this.flowLayoutPanelItems.Controls.Add(item);
			this.flowLayoutPanelItems.ScrollControlIntoView(item);
		}

		//==================================================================================================================================================
		private void RemoveItem(PhonemesSoundOverlayItem phonemesSoundOverlayItem)
		{
			// Removing from both lists keeps them in step, so a removed item is left out of the
			// next Save.
			guiItems.Remove(phonemesSoundOverlayItem);
			this.flowLayoutPanelItems.Controls.Remove(phonemesSoundOverlayItem);
		}

		#region Data
		private readonly System.Collections.Generic.List<PhonemesSoundOverlayItem> guiItems = new System.Collections.Generic.List<PhonemesSoundOverlayItem>();
		private PhonemesSoundOverlaySetup currentData;
		private bool dataChanged;
		private bool phonemesOnly;
		#endregion
	}
}
