/*
 * Declares the delegate types for the module control interface's events and callbacks; only
 * SuiteLoadedDelegate follows the (sender, EventArgs) event pattern, and ISuite's SuiteLoaded and
 * SuiteRequestClosing events use two of them.
 */
using System;

namespace ZenveNo.ModuleControlInterface
{
    public delegate void CloseRequestDelegate();

    public delegate void ModuleChangedDelegate(IModule module);

    public delegate void SuiteLoadedDelegate(object sender, EventArgs e);

    public delegate void SuiteRequestClosingDelegate();

    public delegate void SessionsChangedDelegate();

    public delegate void AboutSuiteDelegate();

    public delegate void ShowOperationManualDelegate(string pathToOperationManual);

    public delegate string PasswordDialogDelegate(string password);

    public delegate string UnlockDialogDelegate();

    /// <summary>
    /// The side is the device-sync Side type, the same one that IModuleSync.CurrentSide and
    /// IModuleCombined's StartTest and ShowTest take.
    /// </summary>
    public delegate void EarSideChangedDelegate(ZenveNo.GeneralHardware.DeviceSync.Side earSide);
}
