/*
 * Declares two parameterless callback types, one for a settings change and one for a command list
 * change.
 */
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.XmlTools;
using System.Diagnostics.CodeAnalysis;

namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    public delegate void SettingsChangedDelegate();
    public delegate void CommandListChangedDelegate();
}
