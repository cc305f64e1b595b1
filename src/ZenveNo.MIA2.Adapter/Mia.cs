namespace ZenveNo.MIA2.Adapter
{
    using global::System.Drawing;
    using ZenveNo.Remoting;

    /// <summary>
    /// The older host's database seen as the newer one: its record objects come wrapped in the
    /// adapters of the newer interfaces.
    /// </summary>
    class Mia : EternalMarshalByRefObject, IMia
    {
        readonly ZenveNo.MIA.IMia mia1;

        public Mia(ZenveNo.MIA.IMia mia1) { this.mia1 = mia1; }

        public ISession GetSessionObject { get { return new Session(mia1); } }
        public ITest GetTestObject { get { return new Test(mia1.GetTestObject); } }
        public IClientRecord GetClientObject { get { return new Client(mia1); } }
        public int CurrentClientId { get { return mia1.CurrentClientId; } }
        public int CurrentExaminerId { get { return mia1.CurrentExaminerId; } }

        /// <summary>
        /// The older host lists its modules by their ModuleType attribute, so there is nothing to
        /// register.
        /// </summary>
        public void RegisterModule(string hardwareName, string moduleName, string description, Bitmap icon) { }

        public void SessionFinalized() { mia1.SessionFinalized(); }
    }
}
