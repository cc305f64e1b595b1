using System.Collections.Generic;
using System.Drawing;
using ZALNERO.AUD.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZALNERO.AUD.AUDUIControls
{
    /// <summary>
    /// The overlays of a tone audiogram, built from the protocol's tone settings: the
    /// classification bands, the everyday-sound pictures and the phoneme letters. Each starts
    /// hidden; its Show property draws or removes it.
    /// </summary>
    public class ToneOverlays
    {
        private readonly Chart chart;
        private readonly CoordinateSystem coordinateSystem;
        private readonly PhonemesSoundOverlaySetup phonemesSoundOverlayData;
        private readonly ClassificationChartOverlay classificationOverlay;
        private readonly SoundChartOverlay soundOverlay;
        private readonly List<TextMarker> phonemeMarkers = new List<TextMarker>();
        private bool showPhonemes;
        private int phonemesFontSize;

        public ToneOverlays(Chart chart, ToneSetup toneSettings, CoordinateSystem coordinateSystem)
        {
            this.chart = chart;
            this.coordinateSystem = coordinateSystem;
            phonemesSoundOverlayData = toneSettings.PhonemesSoundOverlay;
            // The font size of the setup is used until a print size is set.
            phonemesFontSize = phonemesSoundOverlayData != null ? phonemesSoundOverlayData.FontSize : 20;
            classificationOverlay = new ClassificationChartOverlay(chart, toneSettings.ClassificationsAreasList, coordinateSystem);
            soundOverlay = new SoundChartOverlay(chart, phonemesSoundOverlayData, coordinateSystem);
        }

        public bool ShowClassificationOverlay
        {
            get { return classificationOverlay.Show; }
            set { classificationOverlay.Show = value; }
        }

        public bool ShowSoundOverlay
        {
            get { return soundOverlay.Show; }
            set { soundOverlay.Show = value; }
        }

        public bool ShowPhonemesOverlay
        {
            get { return showPhonemes; }
            set
            {
                // Only a change adds or removes the letters, so setting true twice adds nothing.
                if (value == showPhonemes)
                    return;
                showPhonemes = value;
                if (showPhonemes)
                    AttachPhonemes();
                else
                    DetachPhonemes();
            }
        }

        /// <summary>
        /// Sets the letter size in pixels; letters already shown are redrawn at the new size.
        /// </summary>
        public void SetPhonemesFontSizeForPrint(int fontSize)
        {
            phonemesFontSize = fontSize;
            if (showPhonemes)
            {
                DetachPhonemes();
                AttachPhonemes();
            }
        }

        /// <summary>
        /// Removes every overlay from the chart.
        /// </summary>
        public void DetachAll()
        {
            ShowClassificationOverlay = false;
            ShowSoundOverlay = false;
            ShowPhonemesOverlay = false;
        }

        private void AttachPhonemes()
        {
            if (phonemesSoundOverlayData == null)
                return;

            // A phoneme item keeps its letters in the image string; X is frequency and Y is level.
            foreach (var item in phonemesSoundOverlayData.DataPhonemes)
            {
                if (string.IsNullOrEmpty(item.imagestring))
                    continue;
                TextMarker marker = chart.NewTextMarker(false, false, ContentAlignment.MiddleCenter);
                marker.CoordinateSystem = coordinateSystem;
                marker.Position = new XYPoint(item.hz, item.db);
                marker.TextBoxStyle = TextBoxStyle.NoBox;
                marker.Font = new Font("Tahoma", phonemesFontSize, FontStyle.Bold, GraphicsUnit.Pixel);
                marker.TextColor = Color.DimGray;
                marker.Text = item.imagestring;
                phonemeMarkers.Add(marker);
                chart.AddMarker(marker);
            }
        }

        private void DetachPhonemes()
        {
            foreach (TextMarker marker in phonemeMarkers)
                chart.RemoveMarker(marker);
            phonemeMarkers.Clear();
        }
    }
}
