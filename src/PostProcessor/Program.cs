using System;
using System.Collections.Generic;
using System.IO;

namespace PostProcessor
{
    public class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                // Find the respective folder paths
                string source = args[0];

                // Set the path for the the target folder.  This is always in the 
                // common application data folder.
                string target = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Print Wizard\\Templates";
                if (!System.IO.Directory.Exists(target))
                {
                    System.IO.Directory.CreateDirectory(target);
                }

                DirectoryInfo SourceInfo = new DirectoryInfo(source);
                DirectoryInfo TargetInfo = new DirectoryInfo(target);

                // Check to see if the data source is already setup.  If so
                // there is nothing to do
                bool TemplateProcess = false;
                if (File.Exists(TargetInfo.FullName + "\\Templates.xsd"))
                {
                    TemplateProcess = true;
                }

                if (TemplateProcess == false)
                {
                    // Data source does not exist - copy all files except user.xml
                    foreach (FileInfo fileInfo in SourceInfo.GetFiles("*.*"))
                    {
                        if (! fileInfo.Name.Equals("user.xml", StringComparison.InvariantCultureIgnoreCase))
                        {
                            fileInfo.CopyTo(TargetInfo.FullName + "\\" + fileInfo.Name, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
    }
}
