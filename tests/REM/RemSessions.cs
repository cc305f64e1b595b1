/*
 * Builds one REM session on the factory protocol with a right-ear result in each of its tests, and
 * stores such a session for a database client. The static curves are computed once, in declaration
 * order, from functions of frequency through RemData.Curve, so curves made that way line up point
 * by point and are combined by index. MakeSession looks up each test's position in the protocol by
 * its type and adds the result to the session's data set at that same position, with a target for
 * REIG and right-ear threshold and uncomfortable levels. Store needs a session whose Protocol is
 * set, as MakeSession returns it.
 */
using System;
using System.Linq;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using REMCommon;
using ZALNERO.REM.SettingsData;
using ZALNERO.REM.TestData;

namespace Tests.REM
{
    /// <summary>
    /// A REM session of the factory protocol with a result in every test, made here, and its
    /// storing into the database as the module stores a session.
    /// </summary>
    internal static class RemSessions
    {
        /// <summary>
        /// A step at 2000 Hz: a frequency up to 2000 gets 65 + 2 = 67, one above it gets 65 + 15 =
        /// 80.
        /// </summary>
        public static readonly XYPoint[] Unaided = RemData.Curve(f => 65 + (f > 2000 ? 15 : 2));
        public static readonly XYPoint[] Aided = RemData.Curve(f => 85 + f / 1000.0);
        /// <summary>
        /// Static initializers run in textual order, so Aided and Unaided exist here; pairing by
        /// index assumes both curves share length and frequencies. At 1000 Hz, for example, 86 - 67
        /// = 19.
        /// </summary>
        public static readonly XYPoint[] InsertionGain = Aided.Select((p, i) => new XYPoint(p.X, p.Y - Unaided[i].Y)).ToArray();
        /// <summary>
        /// The target is 12 below 1000 Hz and 20 from 1000 Hz on.
        /// </summary>
        public static readonly XYPoint[] Target = RemData.Curve(f => f < 1000 ? 12 : 20);
        public static readonly XYPoint[] Coupler = RemData.Curve(f => 70 + f / 2000.0);
        public static readonly XYPoint[] Ear = RemData.Curve(f => 75 + f / 800.0);
        /// <summary>
        /// Twenty-one points with inputs 50 to 90 in steps of 2: the output climbs 2 a step to 100
        /// at input 70 (i = 10), then 0.5 a step to 105 at input 90 (i = 20).
        /// </summary>
        public static readonly XYPoint[] Output = Enumerable.Range(0, 21).Select(i => new XYPoint(50 + 2 * i, i <= 10 ? 80 + 2 * i : 100 + (i - 10) * 0.5)).ToArray();
        public static readonly XYPoint[] ThresholdHL = { new XYPoint(250, 20), new XYPoint(500, 30), new XYPoint(1000, 40), new XYPoint(2000, 55), new XYPoint(4000, 65) };

        public static SessionData MakeSession()
        {
            ProtocolSetup protocol = RemData.FactoryProtocol();
            var session = new SessionData { Protocol = protocol };
            // The same index also picks the entry of session.TestDataSets, so the data sets are
            // taken to follow the protocol's test order.
            Func<REMTestType, int> index = type => RemData.IndexOf(protocol, type);
            Func<REMTestType, TestSetup> setup = type => protocol.Tests[index(type)];

            // Gain is level minus the 65 input level, e.g. 67 - 65 = 2 at 1000 Hz.
            var reur = new REURTest(setup(REMTestType.REUR), EarSide.Right, 65, false);
            foreach (XYPoint point in Unaided)
            {
                reur.AddPoint(point);
                reur.GainData.Add(new XYPoint(point.X, point.Y - 65));
            }
            session.TestDataSets[index(REMTestType.REUR)].Tests.Add(reur);

            var rear = new REARTest(setup(REMTestType.REAR), EarSide.Right, 65, false);
            foreach (XYPoint point in Aided)
            {
                rear.AddPoint(point);
            }
            session.TestDataSets[index(REMTestType.REAR)].Tests.Add(rear);

            // The insertion gain of the aided against the unaided response, and its target.
            var reig = new REIGTest(setup(REMTestType.REIG), EarSide.Right, 65, false);
            // The unaided/aided pairs come first; the REAG data they yield is then added again as
            // the test's plain curve points.
            for (int i = 0; i < Aided.Length; i++)
            {
                reig.AddPoint(Unaided[i], Aided[i]);
            }
            foreach (XYPoint point in reig.REAGData)
            {
                reig.AddPoint(point);
            }
            reig.ShowCurveAsGain = true;
            session.TestDataSets[index(REMTestType.REIG)].Tests.Add(reig);
            // The target matches the REIG test's ear and its 65 level.
            var target = new TargetData(REMTestType.REIG, EarSide.Right, 65);
            foreach (XYPoint point in Target)
            {
                target.TargetDataList.Add(point);
            }
            session.TestDataSets[index(REMTestType.REIG)].Targets.Add(target);

            // Each RECD point is ear minus coupler, e.g. at 1000 Hz 76.25 - 70.5 = 5.75; Coupler
            // is indexed by Ear's length, as both come from RemData.Curve.
            var recd = new RECDTest(setup(REMTestType.RECD), EarSide.Right, 70, false);
            for (int i = 0; i < Ear.Length; i++)
            {
                recd.AddCouplerPoint(Coupler[i]);
                recd.AddEarPoint(Ear[i]);
                recd.AddPoint(new XYPoint(Ear[i].X, Ear[i].Y - Coupler[i].Y));
            }
            session.TestDataSets[index(REMTestType.RECD)].Tests.Add(recd);

            var inputOutput = new InputOutputTest(setup(REMTestType.InputOutput), EarSide.Right, 1600, 2, 10, false);
            foreach (XYPoint point in Output)
            {
                inputOutput.AddPoint(point);
            }
            session.TestDataSets[index(REMTestType.InputOutput)].Tests.Add(inputOutput);

            var speech = new SpeechMapTest(setup(REMTestType.SpeechMap), EarSide.Right, 65, false);
            for (int i = 0; i < Aided.Length; i++)
            {
                speech.AddPoint(Unaided[i], Aided[i]);
            }
            // The SII values are set directly, not computed from the curves.
            speech.SIIValueAided = 0.62;
            speech.SIIValueUnAided = 0.31;
            session.TestDataSets[index(REMTestType.SpeechMap)].Tests.Add(speech);

            var visible = new VisibleSpeechTest(setup(REMTestType.VisibleSpeech), EarSide.Right, false);
            foreach (XYPoint point in Aided)
            {
                visible.AidedMeasurementDataAverage.Add(point);
                // Each maximum lies 10 above its average point.
                visible.AidedMeasurementDataMax.Add(new XYPoint(point.X, point.Y + 10));
            }
            foreach (XYPoint point in Unaided)
            {
                visible.UnaidedMeasurementDataAverage.Add(point);
                visible.UnaidedMeasurementDataMax.Add(new XYPoint(point.X, point.Y + 10));
            }
            session.TestDataSets[index(REMTestType.VisibleSpeech)].Tests.Add(visible);

            // The combined test's two parts go into its one data set as two separate tests.
            var combined = new ResponseGainInputOutputTest(setup(REMTestType.ResponseGainInputOutput), EarSide.Right, 65, false);
            foreach (XYPoint point in Aided)
            {
                combined.ResponseCurve.AddPoint(point);
            }
            foreach (XYPoint point in Output)
            {
                combined.InputOutput.AddPoint(point);
            }
            session.TestDataSets[index(REMTestType.ResponseGainInputOutput)].Tests.Add(combined.ResponseCurve);
            session.TestDataSets[index(REMTestType.ResponseGainInputOutput)].Tests.Add(combined.InputOutput);

            session.HearingThresholdLevelRight = ThresholdHL;
            // The uncomfortable level is 100 at each threshold frequency.
            session.UncomfortableLevelRight = ThresholdHL.Select(p => new XYPoint(p.X, 100)).ToArray();
            session.MinimumGainChartIntensity = -20;
            return session;
        }

        /// <summary>
        /// Saves the session as a new REM session of the client.
        /// </summary>
        public static void Store(SessionData session, IClient client, DateTime date)
        {
            // A new database session named after the protocol, under the REM module and the given
            // date; session.Save writes into it through a fresh "Session" document for both ears,
            // and dbSession.Save comes last so it keeps what that wrote.
            ISession dbSession = client.NewSession(session.Protocol.ProtocolName, ModuleId.REM, date);
            session.Save(XmlHelper.CreateDocument("Session"), dbSession, EarSide.Both);
            dbSession.Save();
        }
    }
}
