using System.Xml;

namespace DisplayWizard.Interfaces
{
    /// <summary>
    /// Generates ITest objects
    /// </summary>
    public interface ITestFactory
    {
        /// <summary>
        /// Makes a new test, with no XML involved.
        /// </summary>
        ITest CreateTest();
        /// <summary>
        /// Resolves a reference written by RefrenceToXml.
        /// </summary>
        ITest GetTestFromXml(XmlElement element);
    }
}
