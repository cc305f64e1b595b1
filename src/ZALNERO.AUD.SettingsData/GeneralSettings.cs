using System;
using System.Drawing;
using System.Security.Cryptography;
using System.ComponentModel.Design;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Diagnostics.CodeAnalysis;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Delegate for a GeneralSettings has been saved event;
    /// </summary>
    /// <param name="generalSettings">General settings object</param>
    public delegate void SettingsSavedDelegate(GeneralSettings generalSettings);
    
    /// <summary>
    /// Struct that contains the language text element;
    /// </summary>
    public struct TextElement
    {
        /// <summary>
        /// Text property
        /// </summary>
        public String Text;
        /// <summary>
        /// Color property
        /// </summary>
        public Color Color;
    }
}
