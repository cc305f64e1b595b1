/*
 * Describes a curve's test data: a read-only handle string, editable color, comment, level, FFT
 * step and flags, and a labels/values information method.
 */
using System.Collections.Generic;

namespace ZenveNo.HitRemCommon
{
    internal interface ITestData
    {
        // replaces Curve Handle conversion.
        string CurveHandleString { get; }

        int CurveColor { get; set; }

        string CurveComment { get; set; }

        int InputLevel { get; set; }

        double FFTStep { get; set; }

        bool UsingCoupler { get; set; }

        bool ReadOnly { get; set; }

        void GetCurveInformation(List<string> labels, List<string> values);
    }
}
