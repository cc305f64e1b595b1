using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenveNo.DatabaseInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData.Properties;

namespace ZALNERO.DPOAE.Data.DPTestData
{
	/// <summary>
	/// Class for holding measurements for a single session.
	/// </summary>
	public partial class Session
	{
		/// <summary>
		/// Gets or sets the HardwarePlatform
		/// </summary>
        [XmlElement("Platform")]
		public Platform HardwarePlatform {get; set;}

		/// <summary>
		/// Gets or sets the Created Date.
		/// </summary>
        [XmlElement("Created")]
		public DateTime Created { get; set; }

		/// <summary>
		/// Gets or sets the Changed Date.
		/// </summary>
        [XmlElement("Changed")]
		public DateTime Changed { get; set; }

		/// <summary>
		/// Gets or sets the Module of this session
		/// </summary>
        [XmlElement("Module")]
		public Module ModuleObject { get; set; }

		/// <summary>
		/// Gets or sets the ProtocolName.
		/// </summary>
        [XmlElement("ProtocolName")]
		public string ProtocolName {get; set;}

		/// <summary>
		/// Gets or sets the Settings.
		/// </summary>
        [XmlElement("Settings")]
		public List<ProtocolSession> Settings {get; set;}

		/// <summary>
		/// Gets or sets the Test.
		/// </summary>
        [XmlElement("Test")]
		public List<TestRecord> Test { get; set; }

        /// <summary>
        /// Gets the GetISession.
        /// </summary>
        public ISession GetISession { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCurrent.
        /// </summary>
        public bool IsCurrent { get; set; }

        #region LazyLoad

        /// <summary>
        /// Set only by LoadSession, and never reset.
        /// </summary>
        private bool isloaded;

        /// <summary>
        /// Gets a value indicating whether IsLoaded.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return this.isloaded;
            }
        }

        #endregion

        /// <summary>
        /// The has data.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool HasData()
        {
            // When a session has a data, it has comparable data also 

            foreach (var record in Test)
            {
                // A record counts when it has data for either the left or the right ear.
                if (record.HasData(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left) ||
                    record.HasData(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The is overlayable.
        /// </summary>
        /// <param name="currentsettings">
        /// The currentsettings.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsOverlayable(CommonSettings currentsettings)
        {
            foreach (var record in Test)
            {
				// Returns true as soon as any record matches the current settings, on either ear.
				CommonSettings leftsettings, rightsettings;

                // We may have only one test, either left or right
                if (record.Data.Count == 1)
                {
                    // A single test is checked for both sides. Zero tests make index 0 throw.
                    leftsettings = rightsettings = record.Data[0].Settings;
                }
                else // We assume we have two
                {
                    // Get left settings
                    leftsettings = record.Data[0].Settings;
                    // Get right settings
                    rightsettings = record.Data[1].Settings;
                }

                // Check left
                if (currentsettings.IsComparable(leftsettings))
                {
                    return true;
                }

                // Check right
                if (currentsettings.IsComparable(rightsettings))
                {
                    return true;
                }
            }
            // We did not have any match
            return false;
        }

        /// <summary>
        /// The to string.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string ToString()
        {
            if (IsCurrent)
            {
                return Resources.CurrentSession;
            }

			return this.Created.ToShortDateString() + " " + this.Created.ToLongTimeString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        public Session()
        {
            // New sessions count as current; ToString then shows the CurrentSession text instead
            // of the date.
            this.IsCurrent = true;
            this.Test = new List<TestRecord>();
            this.HardwarePlatform = new Platform();
            this.ModuleObject = new Module();

            // The list always starts with one default ProtocolSession; LoadSession replaces it.
            var protocolSession = new List<ProtocolSession> { new ProtocolSession() };

            this.Settings = protocolSession;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        /// <param name="iSession">
        /// The iSession.
        /// </param>
        public Session(ISession iSession)
            : this()
        {
            // Every occurrence of the DPOAE resource text is removed from the name, not only a
            // prefix.
            this.ProtocolName = iSession.Name.Replace(Resources.DPOAE, string.Empty);
            this.Changed = iSession.LastModifiedDate;
            this.Created = iSession.CreateDate;

            this.GetISession = iSession;
        }

        /// <summary>
        /// The load session.
        /// </summary>
        public void LoadSession()
        {
            // Loading runs only once per instance; later calls keep the first result even if the
            // store has changed.
            if (this.isloaded)
            {
                return;
            }

            // GetISession is set only by the ISession constructor; with the parameterless
            // constructor it is null and this call throws.
            this.GetISession.Load();

            ProtocolName = GetISession.Name.Replace(Resources.DPOAE, string.Empty);

            // MemoryStream used instead of StringReader, to ensure UTF-8 encoding even on Windows CE
            this.GetISession.Settings.Position = 0;

            var settings = new StreamReader(this.GetISession.Settings);

            var protocolSettings = ZenveNo.Logic.Tools.Serializer<ProtocolSession>.LoadFromString(settings.ReadToEnd(), true);

            this.Settings.Clear();
            this.Settings.Add(protocolSettings);

            // Existing records are dropped and replaced by the stored tests, in the order the
            // store returns them.
            this.Test.Clear();

            foreach (ITest test in this.GetISession.Tests)
            {
                test.Data.Position = 0;
                var data = new StreamReader(test.Data);

                var record = ZenveNo.Logic.Tools.Serializer<TestRecord>.LoadFromString(data.ReadToEnd(), true);
                
                this.Test.Add(record);
            }

            // The flag is set only after all tests have loaded, so an exception part way through
            // leaves the session unloaded and a later call reloads it from the start.
            this.isloaded = true;
        }

		/// <summary>
		/// Saves the specified filename.
		/// </summary>
		/// <param name="filename">The filename.</param>
		public void Save(string filename)
		{
			// fileinfo is not used below; this save does not validate against the schema.
			var fileinfo = new FileInfo(DpSettingsDefaultValues.ModuleDataPath + "DPOAEData.xsd");
            
            XmlSerializer serializer = new XmlSerializer(typeof(Session));

            using (XmlWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Gets the xml stream.
        /// </summary>
        /// <param name="xmlStream">
        /// The xml stream.
        /// </param>
        public void GetXmlStream(out MemoryStream xmlStream)
        {
            var serializer = new XmlSerializer(this.GetType());

            // The caller owns the returned stream, and its position is at the end after
            // serializing.
            xmlStream = new MemoryStream();

            serializer.Serialize(xmlStream, this);
        }
    }
}
