/*
 * Tests two VO helpers. One turns edit features on by the presence of a switch file in the data
 * folder that PathSingleton holds. The other turns a point into an angle around the centre of a
 * size. The first test reads the process-wide PathSingleton, so it needs no earlier code in the
 * run to have named a data folder.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;
using ZALNERO.VO.Common;

namespace Tests.VO
{
    /// <summary>
    /// VO's settings and helpers (ZALNERO.VO.Common).
    /// </summary>
    public class VOCommonTests
    {
        [Fact]
        public void EditFeaturesAreOnOnceTheDataFolderHoldsTheSwitchFile()
        {
            // A folder unique to this run, so separate runs never share the switch file.
            string folder = Path.Combine(Path.GetTempPath(), "vo-" + Guid.NewGuid());
            try
            {
                // Before the module names its data folder the features are off, and nothing is
                // remembered yet.
                Assert.Null(PathSingleton.Instance.Path);
                Assert.False(DecoupledSettings.IsEditFeaturesEnabled());

                // The switch file lives under the VO subfolder, and the test leaves it empty, so
                // only its presence is checked.
                Directory.CreateDirectory(Path.Combine(folder, "VO"));
                File.WriteAllText(Path.Combine(folder, "VO", "enableEditFeatures.txt"), "");
                // The constructor itself makes the new object the one that Instance returns, as
                // the next assertion shows.
                new PathSingleton(folder);

                Assert.Equal(folder, PathSingleton.Instance.Path);
                Assert.True(DecoupledSettings.IsEditFeaturesEnabled());
            }
            finally
            {
                // Runs even when an assertion fails, so no temporary folder is left behind.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AlphaIsTheClockwiseAngleFromStraightUpAroundTheCentre()
        {
            // The centre is (100, 50). (140, 10) lies 40 right and 40 up of it, which gives 45
            // degrees; straight below gives 180, and straight left gives 270.
            var size = new Size(200, 100);
            Assert.Equal(0, Alpha.CalculateAlpha(size, new Point(100, 10)), 2);
            Assert.Equal(45, Alpha.CalculateAlpha(size, new Point(140, 10)), 2);
            Assert.Equal(90, Alpha.CalculateAlpha(size, new Point(190, 50)), 2);
            Assert.Equal(180, Alpha.CalculateAlpha(size, new Point(100, 90)), 2);
            Assert.Equal(270, Alpha.CalculateAlpha(size, new Point(10, 50)), 2);
        }
    }
}
