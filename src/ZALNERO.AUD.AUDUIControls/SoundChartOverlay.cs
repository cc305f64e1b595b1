/*
 * Places each setup item's picture on a chart as a bitmap marker at its (hz, db) point in the
 * given coordinate system, and removes them again. Show drives the cycle: turning it on attaches,
 * turning it off detaches, and the marker list records what was added so exactly those markers are
 * removed.
 */
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.AUD.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZALNERO.AUD.AUDUIControls
{
    public class SoundChartOverlay : IOverlay
    {
        private readonly PhonemesSoundOverlaySetup currentPhonemesSoundOverlayData;
        private readonly CoordinateSystem coordinateSystem;
        private readonly Chart currentChart;
        private bool isShowen;
        private readonly List<BitmapMarker> overLaysImageMarkers = new List<BitmapMarker>();

        public SoundChartOverlay( Chart chart, PhonemesSoundOverlaySetup phonemesSoundOverlayData, CoordinateSystem coordinateSystem )
        {
            this.coordinateSystem = coordinateSystem;
            currentPhonemesSoundOverlayData = phonemesSoundOverlayData;
            currentChart = chart;
        }

        public void Attatch()
        {
            // A null setup adds nothing, though Show can still become true.
            if ( currentPhonemesSoundOverlayData == null ) return;

            foreach ( var phonemesSoundOverlayItem in currentPhonemesSoundOverlayData.DataSound )
            {
                var image = PhonemesSoundOverlayItem.Base64ToImage( phonemesSoundOverlayItem.imagestring );

                // Items whose image string is null or empty produce no marker.
                if ( image == null ) continue;

                // A new Bitmap copies the decoded image for the marker.
                var bMarker = currentChart.NewBitmapMarker( new Bitmap( image ), false, false, ContentAlignment.MiddleCenter );
                bMarker.Position = new XYPoint( phonemesSoundOverlayItem.hz, phonemesSoundOverlayItem.db );
                bMarker.CoordinateSystem = coordinateSystem;

                overLaysImageMarkers.Add( bMarker );
                currentChart.AddMarker( bMarker );
            }
        }

        public void Deattach()
        {
            foreach ( var marker in overLaysImageMarkers )
            {
                currentChart.RemoveMarker( marker );
            }
            // Clearing lets a later Attatch start from an empty list.
            overLaysImageMarkers.Clear();
        }

        public bool Show
        {
            get { return isShowen; }
            set
            {
                // Ignoring repeated values keeps Attatch from running twice and adding duplicate
                // markers.
                if ( value == isShowen ) return;

                isShowen = value;

                if ( isShowen )
                {
                    Attatch();
                }
                else
                {
                    Deattach();
                }
            }
        }
    }
}
