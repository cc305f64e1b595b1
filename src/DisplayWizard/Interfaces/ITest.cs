/*
 * A named, typed test that writes its XML reference and links to a view.
 */
using System;
using System.Xml;

namespace DisplayWizard.Interfaces
{
    public interface ITest
    {
        string Name { get; }
        Enum TestType { get;  }
        void RefrenceToXml(XmlElement parent);
        IView AssosiatedView { get; set; }
    }
}
