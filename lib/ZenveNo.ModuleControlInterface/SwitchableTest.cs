namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// A test of a protocol that can be run on its own in a combined protocol.
    /// </summary>
    public class SwitchableTest
    {
        public SwitchableTest(string testName)
        {
            TestName = testName;
        }

        public string TestName { get; private set; }
    }
}
