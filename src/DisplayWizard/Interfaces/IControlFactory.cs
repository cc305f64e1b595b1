/*
 * Creates display items from a test-type value and maps string keys to test types for available
 * tests.
 */
using System;
using System.Collections.Generic;
using DisplayWizard.Interfaces;
using ZenveNo.UI;
using System.Windows.Forms;
using ZenveNo.XmlTools;
using DisplayWizard.Properties;

namespace DisplayWizard.Interfaces
{
    public interface IControlFactory
    {
        IItem CreateItem(Enum testType);
        Dictionary<string, Enum> GetListOfAvailebelControlInfo(List<ITest> availebelTestList);
    }
}
