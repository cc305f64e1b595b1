using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Xunit;
using ZenveNo.MIA2;
using ZenveNo.MIA2.Shell;

namespace Tests.Suite
{
    /// <summary>
    /// An outside database host starting the suite as one of its modules. The host program is the
    /// maker's and not here; this example does the host's part and no more: it loads the module
    /// from the assembly the suite installs ("TitanMiaDatabase", by name), hands it the host's
    /// window and database, and the module registers with the host under its hardware. When the
    /// user opens it, the host calls Activate (the suite's window runs on a thread of its own, for
    /// the client the host has open), Deactivate when the user leaves it, and Finalizer when the
    /// host closes.
    /// </summary>
    public class HostExampleTests
    {
        private sealed class Host : IShell, IMia
        {
            public readonly List<string> Registered = new List<string>();

            public void RegisterModule(string hardwareName, string moduleName, string description, Bitmap icon)
            {
                Registered.Add(hardwareName + " / " + moduleName);
            }

            public void ModuleClosed(IModule module) { }
            public T GetInterface<T>() where T : class { return null; }
            public void SessionFinalized() { }

            // The records of the host's database are read once the module is open.
            public ISession GetSessionObject { get { throw new NotSupportedException(); } }
            public ITest GetTestObject { get { throw new NotSupportedException(); } }
            public IClientRecord GetClientObject { get { throw new NotSupportedException(); } }
            public int CurrentClientId { get { return 1; } }
            public int CurrentExaminerId { get { return 1; } }
        }

        [Fact]
        public void HostLoadsTheSuiteModuleByNameAndTheModuleRegistersWithIt()
        {
            var host = new Host();
            var module = (IModule)Assembly.Load("TitanMiaDatabase").CreateInstance("ZALNERO.Titan.TitanMiaDatabase.TitanSuiteModule");

            module.Initialize(host, host);

            Assert.Equal(new[] { "Titan / Titan Suite" }, host.Registered);
            Assert.True(module.ModuleEnabled);
            // The host ends before the user has opened the module.
            module.Finalizer();
        }
    }
}
