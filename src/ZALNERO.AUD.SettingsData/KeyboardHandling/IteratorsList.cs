/*
 * Declares a callback type that receives the CommandIds value of the iterator that changed.
 */
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.XmlTools;
using System.Diagnostics.CodeAnalysis;
namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    public delegate void IteratorChagnedDelegate(CommandIds iterator);
}
