/*
 * Adapts an older MIA object model to the MIA2 interfaces and registers a module loader for the
 * suite. Shell hides the host form when a module opens. When the module closes, it shows the form
 * again and finalizes the database session. It also resolves interfaces by searching the older
 * shell's modules. Test and Session wrap older objects, forwarding their properties and calls, and
 * each instance they construct is added to a static list. Session.SaveNew finds or creates the
 * client's session group for the session's creation day, looks up hardware records by the loader's
 * constants, and then saves.
 */
namespace ZenveNo.MIA2.Adapter
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Data;
    using ZenveNo.Remoting;

    using ZenveNo.MIA2.Shell;

    using ZenveNo.MIA.SuiteProxy.Common;
    using global::System.Globalization;
    using ZALNERO.Titan.MIA.SuiteProxy;

    class Shell : EternalMarshalByRefObject, IShell
    {
        readonly global::System.Windows.Forms.Form miaForm;
        readonly IMia miaDatabase;
        readonly ZenveNo.MIA.Shell.IShell mia1Shell;

        public Shell(global::System.Windows.Forms.Form miaForm, IMia miaDatabase, ZenveNo.MIA.Shell.IShell shell)
        {
            this.miaForm = miaForm;
            this.miaDatabase = miaDatabase;
            this.mia1Shell = shell;
        }

        /// <summary>
        /// The form is shown only if it is hidden, but SessionFinalized is called on every close,
        /// even when the form was already visible.
        /// </summary>
        public void ModuleClosed(IModule module)
        {
            if (!miaForm.Visible) miaForm.Show();
            miaDatabase.SessionFinalized();
        }

        /// <summary>
        /// Returns the first module, in the order mia1Shell.Modules enumerates them, that casts to
        /// T. If none does, it returns null, because T is constrained to a reference type.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            foreach (var module in mia1Shell.Modules)
            {
                T result = module as T;

                if (result != null)
                    return result;
            }

            return default(T);
        }

        internal void ModuleOpened() { miaForm.Hide(); }
    }

    // Adapt Mia.IObject to Mia2.IObject
    class Test : AdapterObject<ZenveNo.MIA.ITest>, ITest
    {
        /// <summary>
        /// Each Test constructed is appended here and stays referenced for as long as it remains in
        /// this static list.
        /// </summary>
        public static List<Test> disposableTests = new List<Test>();

        public Test(ZenveNo.MIA.ITest test) : base(test) { disposableTests.Add(this); }

        public void Delete() { mia1Object.Delete(); }
        public int Id
        {
            get { return mia1Object.Id; }
            set { mia1Object.Id = value; }
        }
        /// <summary>
        /// The DataSet returned by the wrapped List call is turned into an int array by
        /// DataExtractor.GetRow.
        /// </summary>
        public int[] List() { return DataExtractor.GetRow(mia1Object.List()); }
        public void Load() { mia1Object.Load(); }
        public void Save() { mia1Object.Save(); }
        public void SaveNew() { mia1Object.SaveNew(); }
        public int SessionId
        {
            get { return mia1Object.SessionId; }
            set { mia1Object.SessionId = value; }
        }
        public byte[] TestData
        {
            get { return mia1Object.TestData; }
            set { mia1Object.TestData = value; }
        }
        public string TestSettings
        {
            get { return mia1Object.TestSettings; }
            set { mia1Object.TestSettings = value; }
        }
        public string TestName
        {
            get { return mia1Object.TestName; }
            set { mia1Object.TestName = value; }
        }
    }

    class Session : AdapterObject<ZenveNo.MIA.ISession>, ISession
    {
        public static List<Session> disposableSessions = new List<Session>();
        readonly ZenveNo.MIA.IMia mia;

        /// <summary>
        /// Keeps mia1 so that Save, SaveNew and RecordingSoftware can fetch the examiner id and the
        /// client, group and hardware objects from it.
        /// </summary>
        public Session(ZenveNo.MIA.IMia mia1) : base(mia1.GetSessionObject) { mia = mia1; disposableSessions.Add(this); }
        public string CreateDate
        {
            get { return mia1Object.CreateDate; }
            set { mia1Object.CreateDate = value; }
        }
        public void Delete() { mia1Object.Delete(); }

        public int ExaminerId
        {
            get { return mia1Object.ExaminerId; }
            set { mia1Object.ExaminerId = value; }
        }


        public int[] GetTestList() { return DataExtractor.GetRow(mia1Object.GetTestList()); }
        public int Id
        {
            get { return mia1Object.Id; }
            set { mia1Object.Id = value; }
        }
        public int[] List() { return DataExtractor.GetRow(mia1Object.List()); }
        public void Load() { mia1Object.Load(); }
        public void Save()
        {
            // Any ExaminerId set through the property is overwritten with the current examiner.
            // UpdateDate reads back the wrapped value, so an existing value is kept and only null
            // is replaced by the current time in invariant format.
            mia1Object.ExaminerId = mia.CurrentExaminerId;
            mia1Object.UpdateDate = UpdateDate ?? DateTime.Now.ToString(CultureInfo.InvariantCulture);
            mia1Object.Save();
        }
        public void SaveNew(int clientId)
        {
            // The client is loaded by id so its Id can be compared with each candidate group's
            // client id below.
            ZenveNo.MIA.IClient client = mia.GetClientObject;
            client.Id = clientId;
            client.Load();

            // Save sessionGroup
            DateTime lastSessionTime;

            // CreateDate is parsed with the invariant culture and local time, and the time part is
            // dropped. For example, a value at 14:30 becomes midnight of the same day. A null or
            // unparseable CreateDate falls back to today.
            if (DateTime.TryParse(CreateDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out lastSessionTime)) lastSessionTime = lastSessionTime.Date;
            else lastSessionTime = DateTime.Today;

            string localDate = lastSessionTime.ToString(CultureInfo.InvariantCulture);

            // These fields are set before List is called, and Id 0 marks that no matching group
            // has been found yet.
            ZenveNo.MIA.ISessionGroup group = mia.GetSessionGroupObject;
            group.Description = null;
            group.UpdateDate = null;
            group.CreateDate = localDate;
            group.Id = 0;

            global::System.Data.DataSet dataSet = group.List();

            int[] sessionGroupRow = DataExtractor.GetRow(dataSet);

            // GetRow may return null, which skips the search. Otherwise each listed group is
            // loaded, and the first one whose client id equals this client's replaces group.
            if (sessionGroupRow != null)
            {
                foreach (int sessionGroupId in sessionGroupRow)
                {
                    ZenveNo.MIA.ISessionGroup sessionGroup = mia.GetSessionGroupObject;
                    sessionGroup.Id = sessionGroupId;
                    sessionGroup.Load();

                    if (client.Id == sessionGroup.GetClientId())
                    {
                        group = sessionGroup;
                        break;
                    }
                }
            }

            // If no group matched, a new one is created. Its description is the short date, and
            // its UpdateDate is copied from CreateDate, which still holds localDate. After
            // SaveNew, its Id is linked to the client together with the current examiner.
            if (group.Id == 0)
            {
                group.Description = lastSessionTime.ToShortDateString();
                group.UpdateDate = group.CreateDate;
                group.CreateDate = localDate;
                group.SaveNew();

                client.AddSessionGroup(group.Id, mia.CurrentExaminerId);
            }

            int hardwareGroupId;
            {
                // The hardware group is found by the module name constant, and its Id is read only
                // after Load.
                ZenveNo.MIA.IHardwareGroup hardwareGroup = mia.GetHardwareGroupObject;
                hardwareGroup.GroupName = TitanSuiteModuleLoader.moduleName;
                hardwareGroup.Load();
                hardwareGroupId = hardwareGroup.Id;
            }

            int hardwareId;
            {
                // The hardware record is found by the instrument name constant in the same way.
                ZenveNo.MIA.IHardware hardware = mia.GetHardwareObject;
                hardware.InstrumentName = TitanSuiteModuleLoader.hardwareName;
                hardware.Load();
                hardwareId = hardware.Id;
            }

            
            mia1Object.HardwareId = hardwareId;
            mia1Object.HardwareGroupId = hardwareGroupId;
            mia1Object.ExaminerId = mia.CurrentExaminerId;
            // A CreateDate that is already set is kept; null becomes the current time in invariant
            // format.
            mia1Object.CreateDate = CreateDate ?? DateTime.Now.ToString(CultureInfo.InvariantCulture);
            // group.Id is either the matched existing group or the group just saved.
            mia1Object.SessionGroupId = group.Id;

            mia1Object.SaveNew();
        }

        public string SessionName
        {
            get { return mia1Object.SessionName; }
            set { mia1Object.SessionName = value; }
        }
        public string SessionSettings
        {
            get { return mia1Object.SessionSettings; }
            set { mia1Object.SessionSettings = value; }
        }
        public string SessionDescription
        {
            get { return mia1Object.SessionDescription; }
            set { mia1Object.SessionDescription = value; }
        }

        public string UpdateDate
        {
            get { return mia1Object.UpdateDate; }
            set { mia1Object.UpdateDate = value; }
        }

        /// <summary>
        /// Each read loads the hardware group by the session's stored HardwareGroupId and returns
        /// its name, so it costs one load per access.
        /// </summary>
        public string RecordingSoftware
        {
            get
            {
                ZenveNo.MIA.IHardwareGroup hardwareGroupObject = mia.GetHardwareGroupObject;
                hardwareGroupObject.Id = mia1Object.HardwareGroupId;
                hardwareGroupObject.Load();
                return hardwareGroupObject.GroupName;
            }
        }
    }
}

namespace ZALNERO.Titan.MIA.SuiteProxy
{
    #region Mia
    [ZenveNo.MIA.Shell.ModuleType(
            FrameworkVersion = "2.0",
            Product = TitanSuiteModuleLoader.moduleName,
            Version = "1.0.0.0",
            Manufacturer = "ZALNERO",
            Priority = 2)]
    public sealed class TitanSuiteModuleLoader : ZenveNo.MIA.SuiteProxy.MiaModuleLoader
    {
        /// <summary>
        /// These constants feed the ModuleType attribute and also serve as the lookup names in
        /// Session.SaveNew. Changing them changes which hardware group and hardware records load.
        /// </summary>
        public const string moduleName = "Titan Suite";
        public const string hardwareName = "Titan";

        public TitanSuiteModuleLoader() : base()
        {
            Load(moduleName, "TitanMiaDatabase", "ZALNERO.Titan.TitanMiaDatabase.TitanSuiteModule");
        }

        protected override string ReadModulePath()
        {
            try
            {
                // OpenSubKey returns null when the key is missing, and GetValue returns null when
                // the value is absent. Either case makes the next line throw, which the catch
                // handles.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZALNERO\Titan Suite\");

                return rk.GetValue("InstallPath").ToString();
            }
            catch
            {
                // Any failure to read the path shows a message and returns a fixed fallback folder
                // instead of rethrowing.
                System.Windows.Forms.MessageBox.Show("Titan Suite cannot read install path from registry.");

                return @"C:\project\Titan\Module Suite\PC\Output\Debug\";
            }
        }
    }
    #endregion
}
