using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// A test type offered in the protocol setup, shown by its name.
    /// </summary>
    public class TEObject
    {
        public TEObject(TestType type, string name)
        {
            Type = type;
            Name = name;
        }

        public TestType Type { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
