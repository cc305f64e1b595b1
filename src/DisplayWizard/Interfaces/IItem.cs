/*
 * An item exposes its control and test type, gets available tests, saves and loads settings, and
 * switches setup mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace DisplayWizard.Interfaces
{
    public interface IItem
    {
        void SetAvailableTest(List<ITest> availableTest);
        Control Control { get; }
        void SettingsToXml(XmlElement parent);
        void SettingsFromXml(XmlElement element);
        Enum TestType { get; }
        bool SetupMode { get; set; }
    }
}
