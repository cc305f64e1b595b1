/*
 * Runs two small console programs by calling their static Main through reflection, each inside a
 * ProgramData scope. That scope moves the real common-application-data folder aside for the test
 * and restores it on dispose. The first test checks which template files the post-processor copies
 * from a source folder into the Templates subfolder, and that it copies nothing once Templates.xsd
 * is there. The second checks that the updater rewrites an element's Type attribute in User.xml.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests.Programs
{
    public class SmallProgramsTests
    {
        /// <summary>
        /// The lookup finds Main whether it is public or not; the target is null because Main is
        /// static, and the string array is wrapped in an object array as Main's single parameter,
        /// so a call with no args still passes an empty array.
        /// </summary>
        private static void RunMain(Type program, params string[] args)
        {
            MethodInfo main = program.GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void PostProcessorCopiesTemplatesButNotUserXml()
        {
            using (var data = new ProgramData(Path.Combine("Evrovex", "Print Wizard")))
            {
                // A Guid in the folder name keeps each run's source folder apart from earlier ones
                // left in the temp path.
                string source = Path.Combine(Path.GetTempPath(), "pp-" + Guid.NewGuid());
                Directory.CreateDirectory(source);
                File.WriteAllText(Path.Combine(source, "Templates.xsd"), "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"/>");
                File.WriteAllText(Path.Combine(source, "Special.xml"), "<Templates/>");
                File.WriteAllText(Path.Combine(source, "User.xml"), "<Templates/>");

                RunMain(typeof(PostProcessor.Program), source);

                string target = Path.Combine(data.Folder, "Templates");
                Assert.True(File.Exists(Path.Combine(target, "Templates.xsd")));
                Assert.True(File.Exists(Path.Combine(target, "Special.xml")));
                // User.xml sits in the source beside the other two but is not copied into the
                // target.
                Assert.False(File.Exists(Path.Combine(target, "User.xml")));

                // Once Templates.xsd is in place, a second run leaves the folder alone.
                File.WriteAllText(Path.Combine(source, "Later.xml"), "<Templates/>");
                // Templates.xsd was copied by the first run, so this run must not copy Later.xml.
                RunMain(typeof(PostProcessor.Program), source);
                Assert.False(File.Exists(Path.Combine(target, "Later.xml")));
                Directory.Delete(source, true);
            }
        }

        [Fact]
        public void PrintTemplateUpdaterRewritesTheImpedanceElementTypeName()
        {
            // Resolved by assembly-qualified name at run time; RunMain then calls its Main with an
            // empty argument array.
            Type updater = Type.GetType("PrintTemplateUpdater.Program, PrintTemplateUpdater");
            using (var data = new ProgramData(Path.Combine("Evrovex", "Print Wizard")))
            {
                // No template file: it exits quietly.
                RunMain(updater);

                string templates = Path.Combine(data.Folder, "Templates");
                Directory.CreateDirectory(templates);
                string user = Path.Combine(templates, "User.xml");
                // One Element carries the long Type name that the next run must shorten.
                File.WriteAllText(user, "<Templates>\n<Element Type=\"ZALNERO.Titan.Suite.Impedance.ImpTestUIPrint.PrintUITymp\"/>\n</Templates>\n");

                RunMain(updater);

                string text = File.ReadAllText(user);
                Assert.Contains("Type=\"ZALNERO.IMP.ImpTestUIPrint.PrintUITymp\"", text);
                Assert.DoesNotContain("Titan.Suite", text);
            }
        }
    }
}
