using System;

namespace ZenveNo.Remoting
{
    /// <summary>
    /// An object passed by reference across application domains whose remoting lease never
    /// expires, so a proxy held for the program's whole run stays valid.
    /// </summary>
    public class EternalMarshalByRefObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
