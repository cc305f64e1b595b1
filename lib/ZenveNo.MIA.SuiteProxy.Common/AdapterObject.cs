using ZenveNo.Remoting;

namespace ZenveNo.MIA.SuiteProxy.Common
{
    /// <summary>
    /// A record object of the older host's database seen through a newer interface; the derived
    /// class forwards each member to the wrapped object.
    /// </summary>
    public class AdapterObject<T> : EternalMarshalByRefObject
    {
        protected readonly T mia1Object;

        public AdapterObject(T mia1Object)
        {
            this.mia1Object = mia1Object;
        }
    }
}
