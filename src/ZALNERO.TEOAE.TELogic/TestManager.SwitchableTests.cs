using ZenveNo.ModuleControlInterface;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TELogic
{
    public partial class TestManager
    {
        /// <summary>
        /// Adds one switchable test for each test of the protocol, named after the test, in the
        /// protocol's order.
        /// </summary>
        public void GetSwitchableTests(ProtocolSettings protocol, SwitchableTestList testList)
        {
            foreach (TestSettings test in protocol.Tests)
            {
                testList.Add(new SwitchableTest(test.Name));
            }
        }
    }
}
