using System.Collections.Generic;

namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// The switchable tests of one protocol, in protocol order.
    /// </summary>
    public class SwitchableTestList : List<SwitchableTest>
    {
    }
}
