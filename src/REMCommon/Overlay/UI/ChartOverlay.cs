/*
 * Turns a list of speech map overlays into chart markers and adds or removes them as two groups.
 * The constructor builds a text marker for each phoneme and a bitmap marker for each picture, both
 * placed at the overlay's frequency and intensity in the given coordinate system. Overlays of any
 * other type get no marker. The Enable and Disable methods pass one group to Show, which calls
 * AddMarker or RemoveMarker on the chart and records the result in that group's flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.IaGraph;

namespace REMCommon.Overlay.UI
{
    /// <summary>
    /// Shows speech map overlays in a chart: each phoneme as a text marker, each picture as a
    /// bitmap marker, at the overlay's frequency and level. Phonemes and pictures are switched on
    /// and off separately.
    /// </summary>
    public class ChartOverlay : IDisposable
    {
        private readonly Chart chart;
        private readonly List<Marker> phonemeMarkers = new List<Marker>();
        private readonly List<Marker> imageMarkers = new List<Marker>();
        /// <summary>
        /// Both flags start false, so markers reach the chart only through an Enable call, and a
        /// Disable before any Enable does nothing.
        /// </summary>
        private bool phonemesShown;
        private bool imagesShown;

        public ChartOverlay(Chart chart, CoordinateSystem coordinateSystem, List<Overlay> overlays)
        {
            this.chart = chart;
            foreach (Overlay overlay in overlays)
            {
                switch (overlay.GetType)
                {
                    case Overlay.Type.Phoneme:
                        TextMarker text = chart.NewTextMarker(false, false, ContentAlignment.MiddleCenter);
                        text.Text = overlay.Phoneme;
                        // The size is in pixels, so a Fontsize of 13 gives 13-pixel text whatever
                        // the screen resolution.
                        text.Font = new Font("Tahoma", overlay.Fontsize, FontStyle.Regular, GraphicsUnit.Pixel);
                        text.TextColor = Color.Black;
                        text.CoordinateSystem = coordinateSystem;
                        text.Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(overlay.Frequency, overlay.Intensity);
                        phonemeMarkers.Add(text);
                        break;
                    case Overlay.Type.Image:
                        // A picture overlay with no bitmap gets no marker at all, so it can never
                        // be shown.
                        if (overlay.Image != null)
                        {
                            BitmapMarker image = chart.NewBitmapMarker(overlay.Image, false, false, ContentAlignment.MiddleCenter);
                            image.CoordinateSystem = coordinateSystem;
                            image.Position = new ZenveNo.GeneralSuiteAndModuleInterface.XYPoint(overlay.Frequency, overlay.Intensity);
                            imageMarkers.Add(image);
                        }
                        break;
                }
            }
        }

        public void EnablePhonemes()
        {
            Show(phonemeMarkers, ref phonemesShown, true);
        }

        public void DisablePhonemes()
        {
            Show(phonemeMarkers, ref phonemesShown, false);
        }

        public void EnableImages()
        {
            Show(imageMarkers, ref imagesShown, true);
        }

        public void DisableImages()
        {
            Show(imageMarkers, ref imagesShown, false);
        }

        /// <summary>
        /// Takes the markers out of the chart.
        /// </summary>
        public void Dispose()
        {
            // Show skips a group that is already hidden, so calling Dispose twice removes nothing
            // a second time.
            DisablePhonemes();
            DisableImages();
        }

        private void Show(List<Marker> markers, ref bool shown, bool show)
        {
            // This check keeps a repeated Enable from adding the same markers to the chart twice.
            if (shown == show)
            {
                return;
            }
            foreach (Marker marker in markers)
            {
                if (show)
                {
                    chart.AddMarker(marker);
                }
                else
                {
                    chart.RemoveMarker(marker);
                }
            }
            shown = show;
        }
    }
}
