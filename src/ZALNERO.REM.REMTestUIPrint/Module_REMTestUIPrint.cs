/*
 * Holds the text labels for the test-view controls and the short test titles used when compiling
 * printouts, plus a guard that stops printout compilation for sessions without tests. The guard
 * throws when the session's collection of test data sets is empty.
 */
namespace ZALNERO.REM.REMTestUIPrint
{
    public static class Module_REMTestUIPrint
    {
        //Constants

        internal const string CONTROL_SPEECH = "SPEECH (REM 370)";
        internal const string CONTROL_SPEECHMAP = "AIDED SPEECH MAP";
        /// <summary>
        /// These values match the titles TESTTITLE_REM440 and TESTTITLE_REM440T exactly, unlike the
        /// other labels, which are longer than their titles.
        /// </summary>
        internal const string CONTROL_REM440 = "CPB";
        internal const string CONTROL_REM440T = "CPBT";
        internal const string CONTROL_RGIO = "RESPONSE GAIN I/O (REM 355)";
        internal const string CONTROL_RGIOT = "RESPONSE GAIN I/O TABLE (REM 355)";
        internal const string CONTROL_RGIOG = "RESPONSE GAIN I/O GRAPH (REM 355)";
        internal const string CONTROL_REPORT = "REM REPORT (REM 495)";

        internal const string TESTTITLE_REM370 = "SPEECH";
        internal const string TESTTITLE_REM440 = "CPB";
        internal const string TESTTITLE_REM440T = "CPBT";
        internal const string TESTTITLE_REM355T = "RGIOT";
        internal const string TESTTITLE_REM355G = "RGIOG";
        internal const string TESTTITLE_REM495 = "REMREPORT";
        internal const string TESTTITLE_REM495G = "REMGRAPH";


        /// <summary>
        /// Stops printout compilation when the session has no tests: it throws, so callers can
        /// assume at least one test afterward.
        /// </summary>
        internal static void CheckForVoidTests(ZALNERO.REM.TestData.SessionData tdTestsData)
        {
            // Only the count is checked; a null session or a null TestDataSets would raise
            // NullReferenceException here rather than InvalidOperationException.
            if (tdTestsData.TestDataSets.Count == 0)
            {
                throw new System.InvalidOperationException(System.String.Format("The session has no valid tests for printout compilation."));
            }
        }
    }
}
