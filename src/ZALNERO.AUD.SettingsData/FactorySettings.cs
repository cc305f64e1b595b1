/*
 * Declares a parameterless callback type for a print template request tied to saving factory
 * settings, and an enumeration naming individual settings items.
 */
using System;
using System.Drawing.Printing;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZALNERO.AUD.AUDCommon;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Diagnostics.CodeAnalysis;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Delegate for a Print Template request upon Factory Settings save;
    /// </summary>
    public delegate void FactoryProtocolUserDefinedPrintTemplateSaveRequestDelegate();

    /// <summary>
    /// Members have no explicit values, so each is numbered by its position from zero, and
    /// inserting or reordering members renumbers those after it.
    /// </summary>
    public enum SettingsDataEnum { SoundFileFolder, SymbolScheme, FilterMode, AkuWinCompatibility, ProtectSettings, PCShortCutKeys, ShortCut, Key, Value, ReportTemplates, LastActiveProtocol, HiddenProtocols, FactoryProtocolPrintTemplates, CustomValue }
}
