/*
 * Keeps one XML settings document in memory, loaded from TitanSettings.xml in a settings directory
 * or, when that load fails, from the embedded default in the resources. The constructor sets the
 * directory under the common application data folder and loads at once. Changing the directory
 * reloads, and Save writes the document back to disk. Root hands out the live document, so edits
 * through it persist on Save.
 */
using System;
using System.IO;
using System.Xml;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Common.TitanHardware.Properties;

namespace ZALNERO.Titan.Common.TitanHardware
{
	internal class LocalSettings : ILocalSettings
	{
		public static readonly LocalSettings Instance = new LocalSettings();
		string localSettingsDirectory;
		XmlDocument localSettingsXml = new XmlDocument();
		XmlElement localSettingsRoot;

		public LocalSettings()
		{
			this.localSettingsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			this.localSettingsDirectory += @"\Evrovex\Titan Suite\";
			this.Reload();
		}

		public string LocalSettingsDirectory
		{
			set
			{
				this.localSettingsDirectory = value;
				// The file path is built by plain concatenation, so a missing separator is added:
				// "C:\Data" becomes "C:\Data\" and loads "C:\Data\TitanSettings.xml".
				if (!this.localSettingsDirectory.EndsWith(@"\"))
				{
					this.localSettingsDirectory += @"\";
				}
				this.Reload();
			}
			get
			{
				return this.localSettingsDirectory;
			}
		}

		public XmlElement Root
		{
			get
			{
				return this.localSettingsRoot;
			}
		}

		public void Reload()
		{
			try
			{
				this.localSettingsXml.Load(this.localSettingsDirectory + "TitanSettings.xml");
			}
			catch
			{
				// Any load failure, such as a missing file or malformed XML, falls back to the
				// embedded defaults; nothing is written to disk until Save.
				this.localSettingsXml.LoadXml(Resources.TitanSettings);
			}

			// Root is refreshed before SettingsReloaded fires, so handlers read the new document.
			this.localSettingsRoot = this.localSettingsXml.DocumentElement;
			if (this.SettingsReloaded != null)
			{
				this.SettingsReloaded();
			}
		}

		public void Save()
		{
			if (!Directory.Exists(this.localSettingsDirectory))
			{
				// Save works even when Reload fell back to defaults because the directory did not
				// exist.
				Directory.CreateDirectory(this.localSettingsDirectory);
			}
			this.localSettingsXml.Save(this.localSettingsDirectory + "TitanSettings.xml");
		}

		public void Export(XmlElement rootElement)
		{
			throw new NotSupportedException();
		}

		public event ReloadedDelegate SettingsReloaded;
	}
}
