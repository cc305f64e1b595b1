/*
 * Displays probe-check measurements for one ear as two coloured line curves on a fixed 0 to 8000
 * chart. SetTest subscribes TestDataReady to the test's ProbeCheckDataReady event. Each result is
 * moved to the UI thread and filtered by type, ear side and the display flag. The first accepted
 * result creates the curves; later results only swap their data lists. When the shared
 * SaveProbeCheck setting is on, the next accepted result is also written as XML to the desktop in
 * the background, and the setting is switched off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.UI.DPTestUI.Properties;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public class TestUIProbeCheck : TestUI
    {
        private LineCurve curveChannel1;
        private LineCurve curveChannel2;
        /// <summary>
        /// Starts false, and there is only a setter, so no data is drawn until ShowProbeCheck is
        /// set to true.
        /// </summary>
        private bool showProbeCheck;

        public bool ShowProbeCheck
        {
            set
            {
                showProbeCheck = value;
            }
        }

        public TestUIProbeCheck()
        {
            // The axes are built here so that the coordinate system already exists when AddCurves
            // attaches curves to it.
            InitializeAxis();            
        }

        protected override void TestDataReady(TestData testData)
        {
            // Data can arrive on a non-UI thread; the call is re-posted to the UI thread because
            // the curves and chart may only be changed there. Until the panel has a window of its
            // own, its form's window tells which thread that is.
            Form form = FindForm();
            if (this.InvokeRequired || (form != null && form.InvokeRequired))
            {
                this.BeginInvoke((MethodInvoker)(() => TestDataReady(testData)));
                return;
            }

            // Results that are not ProbeCheckData, that belong to the other ear, or that arrive
            // while display is off are dropped, and none of them is saved.
            if(!(testData is ProbeCheckData) || testData.EarSide != EarSide || !showProbeCheck)
                return;

            // An empty Curves list means no curves exist yet. UpdateCurrentCurve depends on the
            // curve fields that AddCurves sets, so it is only reached once Curves has entries.
            if (Curves.Count == 0)
                AddCurves(testData.DataSet);
            else
                UpdateCurrentCurve(testData.DataSet);

            // The setting is reset right after use, so one request saves only the next accepted
            // result.
            if (DpSettingsDefaultValues.SaveProbeCheck)
            {
                SaveSingleDataSet(testData);
                DpSettingsDefaultValues.SaveProbeCheck = false;
            }
        }

        public void AddCurves(IList<TestLine> lines)
        {
            // Fewer than two lines leaves the chart untouched. lines[0] feeds channel 1 and
            // lines[1] feeds channel 2, and any further lines are ignored.
            if (lines.Count < 2)
                return;
            
            curveChannel1 = Chart.NewCurve<LineCurve>();
            curveChannel1.Color = Color.DarkOrange;
            curveChannel1.CoordinateSystem = CoordinateSystem;
            curveChannel1.DataList = lines[0].MeasurementData;

            Chart.AddCurve(curveChannel1);
            Curves.Add(curveChannel1);

            curveChannel2 = Chart.NewCurve<LineCurve>();
            curveChannel2.Color = Color.DarkGreen;
            curveChannel2.CoordinateSystem = CoordinateSystem;
            curveChannel2.DataList = lines[1].MeasurementData;

            Chart.AddCurve(curveChannel2);
            Curves.Add(curveChannel2);

            Chart.UpdateUi();
        }

        public void UpdateCurrentCurve(IList<TestLine> lines)
        {
            if(lines.Count < 2)
                return;

            curveChannel1.DataList = lines[0].MeasurementData;
            curveChannel2.DataList = lines[1].MeasurementData;
            Chart.UpdateUi();
        }

        public override void SetTest(IDpTest testLogic)
        {
            if (testLogic == null)
                return;

            Test = testLogic;
            // From here on, each probe-check result raised by the test arrives through
            // TestDataReady.
            Test.ProbeCheckDataReady += TestDataReady;
            UpdateLayout();
        }

        public override void ClearTest()
        {
            Clear();
        }

        public override void Clear()
        {
            // These null checks cover a Clear that happens before any result has created the
            // curves.
            if (curveChannel1 != null)
                curveChannel1.DataList.Clear();

            if (curveChannel2 != null)
                curveChannel2.DataList.Clear();


            base.Clear();
        }
        
        private static void SaveSingleDataSet(TestData testData)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                // e.Argument is the testData passed to RunWorkerAsync, and any other type writes
                // nothing.
                if (!(e.Argument is ProbeCheckData))
                    return;

                string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                XmlSerializer serializer = new XmlSerializer(typeof(ProbeCheckData));
                string filename = Path.Combine(desktopFolder, "ProbeCheckData.xml");

                // For example, if ProbeCheckData.xml and ProbeCheckData1.xml both exist, the loop
                // tries ProbeCheckData1.xml and then ProbeCheckData2.xml, and the data is written
                // to ProbeCheckData2.xml.
                for (int i = 0; File.Exists(filename); i++)
                    filename = Path.Combine(desktopFolder, string.Format("ProbeCheckData{0}.xml", i + 1));

                // The using block closes the file once serialization finishes.
                using (XmlWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
                    serializer.Serialize(writer, e.Argument);
            };
            worker.RunWorkerAsync(testData);
        }

        private void InitializeAxis()
        {
            // initialize x-axis
            CoordinateSystem.XAxis.ClearLabels();
            CoordinateSystem.XAxis.ClearGridLines();
            CoordinateSystem.XAxis.LabelFormat = "0";
            CoordinateSystem.XAxis.SetUnits(Resources.kHz, 1);
            CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            CoordinateSystem.XAxis.Min = 0;
            CoordinateSystem.XAxis.Max = 8000;
            CoordinateSystem.XAxis.Logarithmic = false;
            // Labels are in kHz, matching the unit set above: position 3000 is shown as "3".
            CoordinateSystem.XAxis.AddCustomLabel(0, 0.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(1000, 1.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(2000, 2.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(3000, 3.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(4000, 4.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(5000, 5.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(6000, 6.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(7000, 7.ToString());
            CoordinateSystem.XAxis.AddCustomLabel(8000, 8.ToString());
            CoordinateSystem.XAxis.SetAutoGrid(0, 8000, 8, LineStyle.Continuous);

            // initialize y-axis
            DPChart.SetAxisParameters(CoordinateSystem.YAxis, 10, 80, 7, Resources.dBSPL, 7);
        }
    }
}
