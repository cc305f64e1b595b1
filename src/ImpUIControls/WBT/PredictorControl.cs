/*
 * Plots, for the selected ear, the absorbance at peak pressure from the last wide band
 * tympanometry run before the shown predictors test. It also hands the same points and the run's
 * two resonance frequencies to the predictor panel for rating. Every redraw goes through
 * UpdatePredictors, which the age-category event, the end of an associated test, a change of
 * selected ear and activation all call, and which moves itself onto the UI thread.
 * currentTestIndex, set only by Activate, bounds the search: tests at that index or later are
 * never read, and at -1 both views stay empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ImpUIControls.WBT
{
    /// <summary>
    /// The screen of a classification predictors test: the absorbance at peak pressure of the
    /// protocol's wide band tympanometry for the selected ear, and the predictor panel's ratings
    /// of it for the client's age group.
    /// </summary>
    public class PredictorControl : TitanUserControl, ISessionObserver
    {
        private readonly PanelWithHeadline panel;
        private readonly Chart chart;
        private readonly LineCurve absorbanceCurve;
        private readonly PredictorPanel predictorPanel;
        private int currentTestIndex = -1;

        public PredictorControl()
        {
            testType = TestType.ClassificationPredictors;
            chart = new Chart();
            chart.Dock = DockStyle.Fill;
            chart.TitleText = string.Empty;
            absorbanceCurve = chart.NewCurve<LineCurve>();
            absorbanceCurve.LineWidth = 2;
            absorbanceCurve.CoordinateSystem = chart.NewCoordinateSystem();
            // Shares the wide band absorbance graph's axes: 0 to 100 % over 226 Hz to 8 kHz,
            // logarithmic.
            WideBandAbsorbanceControl.InitAxes(absorbanceCurve.CoordinateSystem);
            chart.AddCurve(absorbanceCurve);

            predictorPanel = new PredictorPanel();
            predictorPanel.Dock = DockStyle.Bottom;

            panel = new PanelWithHeadline();
            panel.Dock = DockStyle.Fill;
            panel.Heading = Properties.Resources.StringClassificationPredictor;
            panel.Content.Controls.Add(chart);
            panel.Content.Controls.Add(predictorPanel);
            Controls.Add(panel);
            // The logic manager holds this handler until Dispose removes it; a new age category
            // re-rates the shown data.
            LogicManager.Instance().ageCategoryChanged += AgeCategoryChanged;
        }

        private void AgeCategoryChanged(AgeCategory age)
        {
            // The event may come before the window exists or after disposal; such calls are
            // skipped, and a later Activate or ear change draws instead.
            if (IsHandleCreated && !IsDisposed)
                UpdatePredictors();
        }

        protected override void Dispose(bool disposing)
        {
            LogicManager.Instance().ageCategoryChanged -= AgeCategoryChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The last wide band tympanometry before the predictors test that holds data of the ear.
        /// </summary>
        private WideBandTympTestDataMatrix WbtResult(EarSide ear)
        {
            WideBandTympTestDataMatrix result = null;
            // Scans tests 0 to currentTestIndex - 1 in order and keeps overwriting, so the latest
            // match wins: with left-ear runs in tests 0 and 2 and currentTestIndex 3, the last
            // left run of test 2 is returned.
            for (int i = 0; i < currentTestIndex; i++)
            {
                WideBandTympanometryTestData data = TestDataManager.Instance().GetTestData(i) as WideBandTympanometryTestData;
                // Tests of other kinds give null and are passed over; an ear's run with no
                // frequencies never replaces an earlier run.
                if (data != null)
                    foreach (WideBandTympTestDataMatrix matrix in data.Results)
                        if (matrix.EarSide == ear && matrix.Frequencies.Count > 0)
                            result = matrix;
            }
            return result;
        }

        private void UpdatePredictors()
        {
            // Calls from other threads are queued to the UI thread and return at once.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdatePredictors));
                return;
            }
            EarSide ear = LogicManager.Instance().Earside;
            panel.EarSide = ear;
            absorbanceCurve.Color = ear == EarSide.Left ? ZenveNo.UI.Colors.Blue : ZenveNo.UI.Colors.Red;
            predictorPanel.Clear();
            List<XYPoint> absorbance = new List<XYPoint>();
            // A fresh list is attached first and filled below through the same reference, so
            // without a usable run the curve stays empty.
            absorbanceCurve.DataList = absorbance;
            WideBandTympTestDataMatrix result = WbtResult(ear);
            // Absorbances pair with frequencies by index, so a run whose two lists differ in
            // length is not shown and the panel stays cleared.
            if (result != null && result.AbsorbancePeakPressure.Count == result.Frequencies.Count)
            {
                for (int i = 0; i < result.Frequencies.Count; i++)
                    absorbance.Add(new XYPoint(result.Frequencies[i], result.AbsorbancePeakPressure[i]));
                predictorPanel.AddData(absorbance, result.PhaseResonanceFrequency, result.ComplianceResonanceFrequency);
                // A run stored for all ages is rated for the client's current age category
                // instead.
                predictorPanel.Age = result.AgeCategory != AgeCategory.AllAges ? result.AgeCategory : LogicManager.Instance().GetClientAgeCategory();
            }
            chart.UpdateUi();
        }

        #region ISessionObserver

        public void OnStartTest(int testIndex, int subIndex)
        {
        }

        public void OnDataReady(int subIndex)
        {
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            // Does not move currentTestIndex, so the search keeps the bound Activate set.
            if (AssociatedTestsContains(testIndex))
                UpdatePredictors();
        }

        public void OnSubTestDone(int subIndex)
        {
        }

        public void OnSubTestStart(int subIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void InitializeUsercontrol()
        {
        }

        public void DoPause(int testIndex, int subIndex, int value)
        {
        }

        public void OnClose()
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        public void OnChangeSelectedEar(EarSide side)
        {
            // This screen has no ear menu and always follows the selected ear.
            UpdatePredictors();
        }

        public void Activate(int testIndex)
        {
            // An unassociated index keeps the earlier bound, but the screen is still redrawn.
            if (AssociatedTestsContains(testIndex))
                currentTestIndex = testIndex;
            UpdatePredictors();
        }

        public void Deactivate()
        {
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SetTestIndex(int testIndex)
        {
        }

        public void SendMessageToControls(object obj)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        public void ClearControl(int testIndex, int subIndex)
        {
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        #endregion
    }
}
