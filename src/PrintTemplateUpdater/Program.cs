/*
 * Rewrites a shared XML template file in place, replacing one fully qualified type name with
 * another on every line, and does nothing if the file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PrintTemplateUpdater
{
    class Program
    {
        static void Main(string[] args)
        {
            string filepath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Print Wizard\Templates\User.xml";
            if (File.Exists(filepath) == false)
            {
                return;
            }
            // File.ReadLines reads lazily, so every line is buffered here before WriteAllLines
            // reopens the same path.
            List<String> contents = new List<string>();
            foreach (string line in File.ReadLines(filepath))
            {
                contents.Add(line.Replace("ZALNERO.Titan.Suite.Impedance.ImpTestUIPrint", "ZALNERO.IMP.ImpTestUIPrint"));
            }
            File.WriteAllLines(filepath, contents);
        }
    }
}
