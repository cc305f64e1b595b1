using Xunit;
using REMCommon;
using ZALNERO.REM.SettingsData;

namespace Tests.REM
{
    /// <summary>
    /// The REM licence gate (ZALNERO.REM.SettingsData's GeneralSettings.HasLicense): the host grants the REM and the
    /// speech mapping (VSPM) licences through the settings; without them every REM test is
    /// refused.
    /// </summary>
    public class RemLicenceTests
    {
        [Fact]
        public void REMTestsAreRefusedWithoutTheLicencesTheHostGrants()
        {
            GeneralSettings settings = GeneralSettings.Instance;
            Assert.False(settings.HasREMLicense);
            Assert.False(settings.HasVSPMLicense);
            try
            {
                foreach (REMTestType feature in new[] { REMTestType.ANSI_PURE_TONE, REMTestType.REAL_EAR_UNAIDED_RESPONSE,
                                                         REMTestType.REAL_EAR_AIDED_RESPONSE, REMTestType.SPEECH_MAPPING })
                {
                    Assert.False(settings.HasLicense(feature));
                }

                settings.HasREMLicense = true;
                Assert.True(settings.HasLicense(REMTestType.REAL_EAR_AIDED_RESPONSE));
                Assert.True(settings.HasLicense(REMTestType.REAL_EAR_UNAIDED_RESPONSE));
                Assert.False(settings.HasLicense(REMTestType.SPEECH_MAPPING));
                Assert.False(settings.HasLicense(REMTestType.LIVE_SPEECH_MAPPING));

                settings.HasREMLicense = false;
                settings.HasVSPMLicense = true;
                Assert.True(settings.HasLicense(REMTestType.SPEECH_MAPPING));
                Assert.True(settings.HasLicense(REMTestType.ANSI_PURE_TONE));
                Assert.True(settings.HasLicense(REMTestType.REAL_EAR_UNAIDED_RESPONSE));
                Assert.False(settings.HasLicense(REMTestType.REAL_EAR_FITTING));

                // A test type that is no licensed feature is never allowed.
                Assert.False(settings.HasLicense(REMTestType.REAR));
            }
            finally
            {
                settings.HasREMLicense = false;
                settings.HasVSPMLicense = false;
            }
        }
    }
}
