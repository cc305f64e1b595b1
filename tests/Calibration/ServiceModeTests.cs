using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace Tests.Calibration
{
    /// <summary>
    /// Service mode from the command line: the calibration program's start reads its own process
    /// arguments, so each case runs in a small process of its own that asks the program's start
    /// whether its arguments ask for service mode (exit code 11: service mode, 10: not).
    /// </summary>
    public class ServiceModeTests
    {
        private static string host;

        private static bool ServiceMode(string language, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalibrationTitan.exe");
            if (host == null)
            {
                host = Path.Combine(Path.GetTempPath(), "servicemode-" + Guid.NewGuid() + ".exe");
                var source = @"
static class Host
{
    static int Main()
    {
        var program = System.Reflection.Assembly.LoadFrom(System.Environment.GetEnvironmentVariable(""CALIBRATION_PROGRAM""))
            .GetType(""ZALNERO.Titan.CalibrationTitan.Program"");
        var isServiceMode = program.GetMethod(""IsServiceMode"", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        return (bool)isServiceMode.Invoke(null, null) ? 11 : 10;
    }
}";
                var result = new CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters { GenerateExecutable = true, OutputAssembly = host }, source);
                Assert.Empty(result.Errors);
            }

            var start = new ProcessStartInfo("mono", "\"" + host + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["CALIBRATION_PROGRAM"] = exe;
            start.EnvironmentVariables["LANG"] = language;
            start.EnvironmentVariables["LC_ALL"] = language;
            using (var process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 10 || process.ExitCode == 11, errors);
                return process.ExitCode == 11;
            }
        }

        [Fact]
        public void ServiceArgumentInAnyCaseWithSlashesOrDashes()
        {
            Assert.False(ServiceMode("en_US.UTF-8"));
            Assert.True(ServiceMode("en_US.UTF-8", "service"));
            Assert.True(ServiceMode("en_US.UTF-8", "/Service"));
            Assert.True(ServiceMode("en_US.UTF-8", "-SERVICE"));
            Assert.True(ServiceMode("en_US.UTF-8", "other", "service/"));
            Assert.False(ServiceMode("en_US.UTF-8", "services"));
        }

        [Fact]
        public void ServiceArgumentInCapitalsUnderATurkishLocale()
        {
            // Lower-casing by the culture's rules turns the capital I into a dotless i there.
            Assert.True(ServiceMode("tr_TR.UTF-8", "-SERVICE"));
        }
    }
}
