/*
 * Supplies the fixed settings of the Titan suite through IConfiguration: the four module ids,
 * install and settings folders, names, versions, images and feature flags. Most values are
 * constants or resources. InstallPath reads the registry, and BuildVersion reads this assembly's
 * file version. AskBeforUsingSimulatedMode is the only value whose setter keeps what it is given.
 * SessionDate formats a session time stamp.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Win32;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using Configuration;

namespace TitanConfiguration
{
    public class TitanConfiguration : IConfiguration
    {

        /// <summary>
        /// Yields the ids lazily in a fixed order on each enumeration; these are the same four ids
        /// that ModuleCreator accepts.
        /// </summary>
        public IEnumerable<ModuleId> AvailableModuleIds
        {
            get
            {
                yield return ModuleId.IMP;
                yield return ModuleId.ABRIS;
                yield return ModuleId.DPOAE;
                yield return ModuleId.TEOAE;
            }
        }

        public string InstallPath
        {
            get
            {
                string folder;
                try
                {
                    // OpenSubKey returns null when the key is missing, and GetValue returns null
                    // when the value is missing; either way the next call throws, and the catch
                    // replaces that with one generic exception.
                    RegistryKey rKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ZALNERO\Titan Suite\");
                    folder = rKey.GetValue("InstallPath").ToString();
                }
                catch
                {
                    throw new System.Exception("ModuleSuiteUi cannot read installpath from registry.");
                }
                return folder;
            }
        }

        public string SettingsPath
        {
            get
            {
                // Joins the common application data folder and the suite subfolder by plain string
                // concatenation, so the result ends with a backslash.
                return System.Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonApplicationData) +
                        @"\" + @"Evrovex\Titan Suite\";

            }
        }

        public string SuiteName
        {
            get 
            {
                return Properties.Resources.String_TitanSuite;
            }
        }

        
        public System.Version SuiteVersion 
        {
            get
            {
                // The suite version is fixed here and does not follow the assembly's file version,
                // which BuildVersion reads.
                return new System.Version(3,3,0,0);
            }
        }

        public System.Version BuildVersion { get {
            System.Reflection.Assembly thisAssemply = System.Reflection.Assembly.GetExecutingAssembly();
            // Reads the file version resource of the file this assembly was loaded from; the
            // System.Version constructor throws if that string is null or not in dotted numeric
            // form.
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(thisAssemply.Location);

            return new System.Version(fvi.FileVersion); } }

        public System.Drawing.Icon SuiteIcon 
        {
            get
            {
                return Properties.Resources.evrovex;
            }
        }

        public Bitmap OtoAccessImage
        {
            get { return null; }
        }

        public string OtoAccessHardwareName
        {
            get { return ""; }
        }

        public int NoahModuleId
        {
            get { return 1441816; }
        }
        public DevelopmentState DevelopmentState { get { return DevelopmentState.Clinical; } }

        public bool UseLocalPrintWizard { get { return false; } }

        public bool UseTester { get { return true; } }

        private bool _AskBeforUsingSimulatedMode;
        /// <summary>
        /// Starts false until a caller sets it.
        /// </summary>
        public bool AskBeforUsingSimulatedMode { get { return _AskBeforUsingSimulatedMode; } set { _AskBeforUsingSimulatedMode = value; } }

        public string TextForSimulatedDialog { get { return ""; } }

        public string StartingSuiteText { get { return Properties.Resources.String_TitanSuite; } }

        public bool ModuleVisible(IGeneralHardware hardware, ModuleId moduleId)
        {
            // Every module is visible, whatever the hardware or id.
            return true;
        }

        /// <summary>
        /// The setter discards its value, so the getter stays true.
        /// </summary>
        public bool ShowBusyScreen { get { return true; } set { } }

        public bool ShowEnableModuleCheckBoxInSettings
        {
            get { return false; }
        }

        public HardwareId HardwareID { get { return HardwareId.None; } }

        public SuiteType SuiteType { get { return SuiteType.Titan; } }

        public bool HasSimulation { get { return true; } }

        public bool HasOnlineMode { get { return true; } }

        public bool HasProtocolAccess { get { return true; } }

        public Image HardwareImageConnected { get { return Properties.Resources.titan_200x100_new; } }

        public Image HardwareImageDisconnected { get { return Properties.Resources.Simulation_200x100; } }

        public Image HardwareImageSimulation { get { return Properties.Resources.Simulation_200x100; } }

        public bool IsScreener { get { return false; } }

        public bool IsDemo { get { return false; } }

        /// <summary>
        /// Change datetime to string.
        /// </summary>
        /// <param name="sessionTime">DateTime to be changed to string.</param>
        /// <returns>String containing session time.</returns>
        public string SessionDate(DateTime sessionTime)
        {
            // The date part follows the current culture's short date format, while the time is
            // 24-hour with two digits per field; for example 9:05:07 becomes 09:05:07, because
            // each one-digit value gets a leading zero.
            string dateStr = sessionTime.ToShortDateString();
            string hStr = sessionTime.Hour.ToString();
            if (hStr.Length == 1) hStr = "0" + hStr;
            string mStr = sessionTime.Minute.ToString();
            if (mStr.Length == 1) mStr = "0" + mStr;
            string sStr = sessionTime.Second.ToString();
            if (sStr.Length == 1) sStr = "0" + sStr;
            return string.Format("{0} {1}:{2}:{3}", dateStr, hStr, mStr, sStr);
        }

    }
}
