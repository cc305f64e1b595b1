/*
 * Adapts a MIA2 session record to the DatabaseInterface session contract. Loading reads the stored
 * session settings XML first: an empty value marks old-format data, which may be passed through a
 * converter, while non-empty XML yields the module, platform and a Settings stream. Tests are then
 * listed by session id and wrapped as Test objects. Save writes the settings XML and session
 * fields, creates or updates the record, and then saves each test under the resulting session id.
 * Lazy loading of Settings through Load relies on settingsStream being null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZenveNo.DatabaseInterface;
using System.IO;
using ZenveNo.MIA2;
using ZenveNo.Compress;
using ZenveNo.XmlTools;
using System.Xml;
using System.Globalization;
using ZenveNo.Remoting;

namespace ZenveNo.MiaDatabase
{
	internal class Session :
		EternalMarshalByRefObject,
		ZenveNo.DatabaseInterface.ISession,
		IDisposable
	{
		private readonly MiaDatabaseAdapter mainDatabase;
		private readonly Client client;
		private readonly ZenveNo.MIA2.ISession miaSession;
		private readonly DateTime createDate;
		private readonly DateTime lastModifiedDate;
		private readonly string name;
		private ModuleId moduleId;
		private string moduleVersion;
		private bool oldData;
		private bool useCompressedData;
		private string platform = "Unknown";
		private string firmwareVersion = "Unknown";
		/// <summary>
		/// Defaults to true for new sessions; only the loading constructor can turn off conversion
		/// of old-format data.
		/// </summary>
		private readonly bool convertData = true;

		private MemoryStream settingsStream;
		/// <summary>
		/// Holds both loaded tests and tests added through NewTest; Save writes all of them.
		/// </summary>
		private List<ZenveNo.DatabaseInterface.ITest> tests = new List<ZenveNo.DatabaseInterface.ITest>();

		public Session(MiaDatabaseAdapter mainDatabase, Client client,
			ModuleId moduleId, DateTime createDate, string sessionName)
			: this(mainDatabase, client, moduleId)
		{
			this.useCompressedData = false;
			this.settingsStream = new MemoryStream();
			// Id 0 marks the session as not yet stored, so Save calls SaveNew and Load returns an
			// empty settings stream.
			this.miaSession.Id = 0;
			this.platform = mainDatabase.Platform;
			this.firmwareVersion = mainDatabase.PlatformVersion;
			this.createDate = createDate;
			this.lastModifiedDate = DateTime.Now;
			this.name = sessionName;
		}

		/// <summary>
		/// Loads an existing session. If the stored settings cannot be read or converted, Module
		/// ends up as None; the create date and name are still read, so that Save writes them back.
		/// </summary>
		public Session(MiaDatabaseAdapter mainDatabase, Client client, int sessionId, bool convertData) :
			this(mainDatabase, client, ModuleId.None)
		{
			this.convertData = convertData;
			this.useCompressedData = false;
			this.miaSession.Id = sessionId;

			if (sessionId == 0)
				throw new ArgumentException("An id of 0 is not allowed");

			this.miaSession.Id = sessionId;
			this.miaSession.Load();
			LoadXml();
			// If parsing fails, TryParse leaves the date at DateTime.MinValue rather than
			// throwing.
			DateTime.TryParse(miaSession.CreateDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out this.createDate);
			DateTime.TryParse(miaSession.UpdateDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out this.lastModifiedDate);
			this.name = miaSession.SessionName;
		}

		private Session(MiaDatabaseAdapter mainDatabase, Client client, ModuleId moduleId)
		{
			this.useCompressedData = false;
			this.mainDatabase = mainDatabase;
			this.client = client;
			// Every Session takes its own session object from the database, and all persistence
			// goes through it.
			this.miaSession = mainDatabase.MiaDatabase.GetSessionObject;
			this.moduleId = moduleId;
			this.moduleVersion = typeof(Session).Assembly.GetName().Version.ToString();
		}

		#region Database specific stuff

		public int Id { get { return miaSession.Id; } }
		public string RecordingSoftware { get { return miaSession.RecordingSoftware; } }

		#endregion

		public override string ToString()
		{
			return CreateDate.ToString();
		}

		/// <summary>
		/// Identity is the stored id only, so any two sessions that have not been saved yet (both
		/// Id 0) compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is Session && this.Id == ((Session)obj).Id;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}

		public void ActivateCompressedData()
		{
			useCompressedData = true;
		}

		#region ISession Members

		/// <summary>
		/// Screener sessions always report "Unknown" here, whatever name was stored.
		/// </summary>
		public string Name { get { return moduleId == ModuleId.Screener ? "Unknown" : name; } }
		public ModuleId Module { get { return moduleId; } }
		public string ModuleVersion { get { return moduleVersion; } }
		public string Platform { get { return platform; } }
		public string FirmwareVersion { get { return firmwareVersion; } }
		public DateTime CreateDate { get { return createDate; } }
		public DateTime LastModifiedDate { get { return lastModifiedDate; } }

		/// <summary>
		/// A null stream is the signal to reload; LoadXml sets it to null when the stored XML
		/// cannot be read.
		/// </summary>
		public Stream Settings
		{
			get
			{
				if (settingsStream == null)
					Load();
				return settingsStream;
			}
		}

		public IEnumerable<ZenveNo.DatabaseInterface.ITest> Tests { get { return tests; } }

		public ZenveNo.DatabaseInterface.ITest NewTest(string testName)
		{
			// The test takes the current session id, which is still 0 for an unsaved session; Save
			// later assigns the real id.
			ZenveNo.DatabaseInterface.ITest newTest = new Test(mainDatabase.MiaDatabase, testName, miaSession.Id);
			tests.Add(newTest);
			return newTest;
		}

		public void Load()
		{
			if (this.miaSession.Id == 0)
			{
				settingsStream = new MemoryStream();
				return;
			}

			// Module None may mean the XML has not been read yet or could not be interpreted, so
			// LoadXml runs again to recompute oldData and the module.
			if (moduleId == ModuleId.None)
				LoadXml();

			if (oldData) ReadOldData();
			else ReadNewData();
		}

		public void Save()
		{
			IMia database = mainDatabase.MiaDatabase;

			// The settings XML is built before the record is written, so SaveNew or Save stores
			// the current settings.
			SaveXml();
			miaSession.CreateDate = createDate.ToString(CultureInfo.InvariantCulture);
            // Builds an RTF description using the current culture's ANSI code page and LCID, with
            // the create date formatted in that culture as its only text.
            miaSession.SessionDescription = "{\\rtf1\\ansi\\ansicpg"+CultureInfo.CurrentCulture.TextInfo.ANSICodePage+"\\deff0\\deflang"+CultureInfo.CurrentCulture.TextInfo.LCID+"{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Arial;}}  \\viewkind4\\uc1\\pard\\f0\\fs20 " + createDate + "\\par  }";
            miaSession.ExaminerId = database.CurrentExaminerId;
			miaSession.SessionName = this.name;
			// The update date is set to the create date string, not to the current time.
			miaSession.UpdateDate = miaSession.CreateDate;

			if (this.miaSession.Id == 0)
				miaSession.SaveNew(this.client.Id);
			else
				miaSession.Save();

			// The tests are saved only after the session, so a newly created session already has
			// its id when each test's SessionId is set.
			foreach (Test t in this.tests)
			{
				t.SessionId = this.miaSession.Id;
				if (this.useCompressedData)
					t.ActivateCompressedData();
				t.Save();
			}

			client.NotifySessionListUpdated();
		}

		#endregion

		#region Private stuff

		/// <summary>
		/// For a known module, the settings are written as a Session element with Platform, Module
		/// and Settings children. For Module None, the description is cleared instead and the
		/// stored settings are kept as loaded.
		/// </summary>
		private void SaveXml()
		{
			if (moduleId != ModuleId.None)
			{
				XmlDocument doc = XmlHelper.CreateDocument("Session");
				XmlElement root = doc.DocumentElement;
				XmlElement platformElem = XmlHelper.AddElement(root, "Platform", this.mainDatabase.Platform);
				platformElem.SetAttribute("FirmwareVersion", mainDatabase.PlatformVersion);
				XmlElement moduleInfo = XmlHelper.AddElement(root, "Module", moduleId.ToString());
				moduleInfo.SetAttribute("Version", moduleVersion);
				XmlElement settingsInfo = XmlHelper.AddElement(root, "Settings");

				XmlDocument settingsDoc = new XmlDocument();
				// Reading Settings may trigger Load if the stream is null. The position is reset
				// because earlier reads leave it at the end.
				Stream stream = Settings;
				string settingsXml = "";
				if (stream != null)
				{
					StreamReader sr = new StreamReader(stream);
					stream.Position = 0;
					settingsXml = sr.ReadToEnd();
				}
				if (settingsXml == "")
					settingsInfo.InnerXml = "";
				else
				{
					settingsDoc.LoadXml(settingsXml);
					// Only the children of the settings root are copied, so the root element's own
					// name is dropped. For example, a stream holding <Settings><A/></Settings> is
					// stored as Session/Settings containing <A/>, and loading writes that same
					// <Settings> element back to the stream.
					settingsInfo.InnerXml = settingsDoc.DocumentElement.InnerXml;
				}

				this.miaSession.SessionSettings = doc.OuterXml;
			}
			else
			{
				miaSession.SessionDescription = null;
			}
		}

		private void LoadXml()
		{
			string rawData = miaSession.SessionSettings;
			// An empty SessionSettings marks old-format data, whose module is identified only by
			// the RecordingSoftware string.
			if (rawData == "")
			{
				this.oldData = true;
				moduleId = FindOldModuleId();
				if (convertData)
				{
					// When converting, a module with no converter is downgraded to None, since its
					// data could not be read in the new form.
					if (Data.DataConverter.MagicFactory.GetConverter(moduleId) == null)
						moduleId = ModuleId.None;
				}
				return;
			}

			oldData = false;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(rawData);
				ReadSessionInfoFromXml(doc.DocumentElement);
			}
			catch (Exception)
			{
				moduleId = ModuleId.None;
				settingsStream = null;
			}
		}

		private void ReadSessionInfoFromXml(XmlElement root)
		{
			// A fresh stream is created even when root is null, so Settings is then empty rather
			// than null.
			settingsStream = new MemoryStream();

			if (root != null)
			{
				XmlElement moduleInfo = XmlHelper.SelectSingleNode(root, "Module");
				moduleId = (ModuleId)Enum.Parse(typeof(ModuleId), moduleInfo.InnerText);
				moduleVersion = moduleInfo.GetAttribute("Version");

				XmlElement platformInfo = XmlHelper.SelectSingleNode(root, "Platform");
				this.platform = platformInfo.InnerText;
				this.firmwareVersion = platformInfo.GetAttribute("FirmwareVersion");

				XmlElement settingsInfo = XmlHelper.SelectSingleNode(root, "Settings");
				StreamWriter sw = new StreamWriter(settingsStream);
				sw.Write(settingsInfo.OuterXml);
				sw.Flush();
				// The position is rewound so that consumers read the XML from the start.
				settingsStream.Position = 0;
			}
		}

		private ModuleId FindOldModuleId()
		{
			switch (miaSession.RecordingSoftware)
			{
				case "AC440": return ModuleId.AUD;
				case "HIT440": return ModuleId.HIT;
				case "REM440": return ModuleId.REM;
				case "DPOAE": return ModuleId.DPOAE;
				case "TEOAE": return ModuleId.TEOAE;
				case "ABRIS": return ModuleId.ABRIS;
				case "OTOREAD": return ModuleId.Screener;
				default: return ModuleId.None;
			}
		}

		private void ReadNewData()
		{
			IMia database = mainDatabase.MiaDatabase;
			int[] ids = GetTestIds();
			tests.Clear();
			if (ids != null)
				foreach (int id in ids)
					tests.Add(new Test(database, id));
		}

		private void ReadOldData()
		{
			// With convertData false, no converter is looked up, and the tests are loaded raw
			// while the module stays as detected.
			Data.DataConverter.IConverter converter = convertData ? Data.DataConverter.MagicFactory.GetConverter(this.moduleId) : null;
			if (converter == null)
			{
				if (convertData) this.moduleId = ModuleId.None;

				IMia database = this.mainDatabase.MiaDatabase;
				int[] ids = GetTestIds();
				tests.Clear();
				foreach (int id in ids)
					tests.Add(new Test(database, id));
				return;
			}

			int[] testIds = GetTestIds();
			tests.Clear();
			// Conversion requires exactly one stored test. With none or several, no tests are
			// loaded and the module becomes None.
			if (testIds.Length != 1)
			{
				this.moduleId = ModuleId.None;
				return;
			}


			ZenveNo.MIA2.ITest miaTest = this.mainDatabase.MiaDatabase.GetTestObject;
			miaTest.Id = testIds[0];
			miaTest.Load();

			MemoryStream testStream = new MemoryStream();
			testStream.Write(miaTest.TestData, 0, miaTest.TestData.Length);

			XmlDocument settings = new XmlDocument();
			XmlDocument values = new XmlDocument();
			// GetBuffer returns the whole internal buffer, which can include unused zero bytes
			// past the data, so the text is trimmed of '\0' before splitting.
			string bufferText = Encoding.UTF8.GetString(testStream.GetBuffer());

			string trimmed = bufferText.Trim('\0');
			string[] xmlData;
			if (moduleId == ZenveNo.DatabaseInterface.ModuleId.Screener)
				xmlData = trimmed.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			else
				xmlData = trimmed.Split(new string[] { "@%" }, StringSplitOptions.None);
			
			// The first part is always the settings XML and an optional second part holds the
			// values XML. Three or more parts cannot be interpreted and mark the module None.
			switch (xmlData.Length)
			{				
				case 1:
					settings.LoadXml(xmlData[0]);
					values = null;
					break;
				case 2:
					settings.LoadXml(xmlData[0]);
					if (xmlData[1] == "")
						values = null;
					else
						values.LoadXml(xmlData[1]);
					break;
				default:
					this.moduleId = ModuleId.None;
					return;
			}

			XmlDocument converted = converter.Convert(settings, values, createDate);
			// The converted document must contain a Session element with the new-format layout,
			// which then sets the module, platform and settings as if the data had been stored in
			// the new form.
			XmlElement sessionData = XmlHelper.SelectSingleNode(converted.DocumentElement, "Session");
			ReadSessionInfoFromXml(sessionData);
			Data.DataConverter.SessionTool.Convert(converted, this);
		}

		/// <summary>
		/// Listing runs through a query object with Id 0, filtered by this session's id.
		/// </summary>
		private int[] GetTestIds()
		{
			ZenveNo.MIA2.ITest test = mainDatabase.MiaDatabase.GetTestObject;
			test.Id = 0;
			test.SessionId = miaSession.Id;
			return test.List();
		}

		#endregion

		public void Dispose()
		{
			foreach (ZenveNo.DatabaseInterface.ITest t in this.tests)
				((IDisposable)t).Dispose();
			if (this.settingsStream != null)
			{
				this.settingsStream.Dispose();
				this.settingsStream.Close();
				this.settingsStream = null;
			}
			if (this.miaSession != null)
				this.miaSession.Delete();
		}

		#region ISession Members


		public IEnumerable<string> PropertyNames
		{
			get { return new string[0]; }
		}

		public bool PropertyExists(string propertyName)
		{
			return false;
		}

		public Type GetPropertyType(string propertyName)
		{
			return null;
		}

		public object this[string propertyName]
		{
			get
			{
				throw new NotSupportedException("The property is not supported.");
			}
			set
			{
				throw new NotSupportedException("The property is not supported.");
			}
		}

		#endregion

		#region ISession Members


		public IClient Client { get { return this.client; } }

		public IUser Creator
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public event SessionRemovedDelegate SessionRemoved;

		#endregion
	}
}
