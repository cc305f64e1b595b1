using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.MIA2;
using ZenveNo.MIA2.Shell;

namespace ZALNERO.Titan.TitanMiaDatabase.Example
{
    /// <summary>
    /// The host's part in running the suite as one of its modules, and no more. The database host
    /// is the maker's and not here: this example loads the module by name as ZenveNo.MIA2.Adapter's loader does,
    /// hands it a shell and a small database in memory holding one client, opens it (the suite's
    /// window, for that client) and, when the user closes the window, closes it and prints the
    /// sessions that the suite saved for the client.
    /// </summary>
    internal static class HostExample
    {
        [STAThread]
        private static void Main()
        {
            // The host's part of the suite's own start (ZALNERO.Titan.Suite's Program.cs), before any window is made.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var host = new Host(new ClientRecord { Id = 1, FirstName = "Ada", LastName = "Example", BirthDate = "05/17/1990" });
            var module = (IModule)Assembly.Load("TitanMiaDatabase").CreateInstance("ZALNERO.Titan.TitanMiaDatabase.TitanSuiteModule");

            module.Initialize(host, host);
            module.Activate();
            host.ModuleWindowClosed.WaitOne();
            module.Deactivate();
            module.Finalizer();

            Console.WriteLine("Sessions of {0} {1} in the host database:", host.Client.FirstName, host.Client.LastName);
            foreach (SessionRecord session in host.Sessions.Where(s => s.ClientId == host.Client.Id))
            {
                var settings = new XmlDocument();
                settings.LoadXml(session.SessionSettings);
                Console.WriteLine("  {0}  {1}  {2}  {3}, {4} test(s)", session.Id, session.CreateDate, session.SessionName,
                    settings.GetElementsByTagName("Module")[0].InnerText, host.Tests.Count(t => t.SessionId == session.Id));
            }
        }
    }

    /// <summary>
    /// The host: its shell is told when the module's window closes, and its database holds one
    /// client, the one open, with the sessions and tests the module saves.
    /// </summary>
    internal sealed class Host : IShell, IMia
    {
        public readonly ManualResetEvent ModuleWindowClosed = new ManualResetEvent(false);
        public readonly ClientRecord Client;
        public readonly List<SessionRecord> Sessions = new List<SessionRecord>();
        public readonly List<TestRecord> Tests = new List<TestRecord>();
        private int lastId;

        public Host(ClientRecord client)
        {
            Client = client;
        }

        public int NewId()
        {
            return Interlocked.Increment(ref lastId);
        }

        public void ModuleClosed(IModule module)
        {
            ModuleWindowClosed.Set();
        }

        public T GetInterface<T>() where T : class
        {
            return null;
        }

        public void RegisterModule(string hardwareName, string moduleName, string description, Bitmap icon)
        {
            Console.WriteLine("Module registered: {0} / {1}", hardwareName, moduleName);
        }

        public void SessionFinalized()
        {
        }

        public ISession GetSessionObject
        {
            get { return new SessionRecord { Host = this }; }
        }

        public ITest GetTestObject
        {
            get { return new TestRecord { Host = this }; }
        }

        public IClientRecord GetClientObject
        {
            get { return new ClientRecord { Host = this }; }
        }

        public int CurrentClientId
        {
            get { return Client.Id; }
        }

        public int CurrentExaminerId
        {
            get { return 1; }
        }
    }

    internal sealed class ClientRecord : IClientRecord
    {
        public Host Host;

        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string BirthDate { get; set; }

        public void Load()
        {
            FirstName = Host.Client.FirstName;
            LastName = Host.Client.LastName;
            BirthDate = Host.Client.BirthDate;
        }

        public int[] GetSessionList()
        {
            return Host.Sessions.Where(s => s.ClientId == Id).Select(s => s.Id).ToArray();
        }
    }

    /// <summary>
    /// A session record; the database keeps a copy of each one saved.
    /// </summary>
    internal sealed class SessionRecord : ISession
    {
        public Host Host;
        public int ClientId;

        public int Id { get; set; }
        public string CreateDate { get; set; }
        public string UpdateDate { get; set; }
        public string SessionName { get; set; }
        public string SessionSettings { get; set; }
        public string SessionDescription { get; set; }
        public int ExaminerId { get; set; }

        public string RecordingSoftware
        {
            get { return "Titan Suite"; }
        }

        public void Load()
        {
            SessionRecord stored = Host.Sessions.Single(s => s.Id == Id);
            ClientId = stored.ClientId;
            CreateDate = stored.CreateDate;
            UpdateDate = stored.UpdateDate;
            SessionName = stored.SessionName;
            SessionSettings = stored.SessionSettings;
            SessionDescription = stored.SessionDescription;
            ExaminerId = stored.ExaminerId;
        }

        public void Save()
        {
            Host.Sessions[Host.Sessions.FindIndex(s => s.Id == Id)] = (SessionRecord)MemberwiseClone();
        }

        public void SaveNew(int clientId)
        {
            ClientId = clientId;
            Id = Host.NewId();
            Host.Sessions.Add((SessionRecord)MemberwiseClone());
        }

        public void Delete()
        {
            Host.Sessions.RemoveAll(s => s.Id == Id);
        }

        public int[] List()
        {
            return Host.Sessions.Select(s => s.Id).ToArray();
        }

        public int[] GetTestList()
        {
            return Host.Tests.Where(t => t.SessionId == Id).Select(t => t.Id).ToArray();
        }
    }

    /// <summary>
    /// A test record; List gives the tests of the session set.
    /// </summary>
    internal sealed class TestRecord : ITest
    {
        public Host Host;

        public int Id { get; set; }
        public int SessionId { get; set; }
        public string TestName { get; set; }
        public byte[] TestData { get; set; }
        public string TestSettings { get; set; }

        public void Load()
        {
            TestRecord stored = Host.Tests.Single(t => t.Id == Id);
            SessionId = stored.SessionId;
            TestName = stored.TestName;
            TestData = stored.TestData;
            TestSettings = stored.TestSettings;
        }

        public void Save()
        {
            Host.Tests[Host.Tests.FindIndex(t => t.Id == Id)] = (TestRecord)MemberwiseClone();
        }

        public void SaveNew()
        {
            Id = Host.NewId();
            Host.Tests.Add((TestRecord)MemberwiseClone());
        }

        public void Delete()
        {
            Host.Tests.RemoveAll(t => t.Id == Id);
        }

        public int[] List()
        {
            return Host.Tests.Where(t => t.SessionId == SessionId).Select(t => t.Id).ToArray();
        }
    }
}
