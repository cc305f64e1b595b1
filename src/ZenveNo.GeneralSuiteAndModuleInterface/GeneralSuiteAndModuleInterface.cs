using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using System.Drawing;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZenveNo.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// Skull, Torso, Free-field
    /// </summary>
    public enum ViewingMode
    {
        LookingDown,
        SingleX,
        SingleY,
        Z
    }

    /// <summary>
    /// Restriction for which region a particular protocol can be used in
    /// </summary>
    public enum RegionCode
    {
        Undefined = -1,
        Neutral,
        UK,
        US,
        DK,
        FR,
        DE,
        SE,
        ES,
        AU,
        Europe,
        NorthAmerica,
        JA,
        IT,
        NL,
        DELBS,
        CN,
        Southamerica,
        UserDefined,
    }

    public enum Ch2EarSide
    {
        /// <summary>
        /// Right is 0 and Left is 1, while EarSide uses Left = 1 and Right = 2. The two enums
        /// cannot be converted by a numeric cast.
        /// </summary>
        Undefined = -1,
        Right = 0,
        Left,
        Both
    }

    public enum EarSide
    {
        /// <summary>
        /// Undefined is 0, so an unset EarSide reads Undefined.
        /// </summary>
        Undefined = 0,
        Left,
        Right,
        Both
    }
    /// <summary>
    /// General interface
    /// </summary>
    public interface IGeneral
    {
        /// <summary>
        /// The class constraint limits T to reference types, so a null result can be represented.
        /// </summary>
        T GetInterface<T>() where T : class;
    }



    public interface IThresholdInfo
    {
        TestType TestType { get; }
        SpeechMeasurementTypes SpeechMeasurementType { get; }
        EarSide EarSide { get; }
        ConductionTypes Conduction { get; }
        SubMeasurementTypes SubMeasurementType { get; }
        THCondidtion IsAided { get; }
        ThresholdStatus HeardStatus { get; }
        bool IsMasked { get; }
        bool IsBSAMasked { get; }
    }

    /// <summary>
    /// Use to set and trace the current ear side (current state)
    /// as well as the default settings used when the system restarts
    /// </summary>
    public interface IEarSettings
    {
        EarSide DefaultEarSide { get; set; }
        EarSide CurrentEarSide { get; set; }
        void ToggleEarSide();
        /// <summary>
        /// Handlers receive only the new side, not the previous one.
        /// </summary>
        event EarSideChangeDelegate CurrentEarSideChanged;

    }

    /// <summary>
    /// Receives the ear side that is now current.
    /// </summary>
    public delegate void EarSideChangeDelegate(EarSide newEarSide);
   
    /// <summary>
    /// Use to export all current session data to VA105
    /// </summary>
    public interface IExport
    {
        void ExportCurrentSessionVA();

    }

    /// <summary>
    /// Use when to setting the program (password, units, other physical quantities)
    /// </summary>
    public interface IGeneralSuiteSettings
    {
        void Show();

    }

    /// <summary>
    /// Use when open and close PD
    /// </summary>
    public interface IPasswordProtection
    {
        void ShowPasswordDialog();
        void ShowUnlockDialog();
        /// <summary>
        /// Read-only here. Lock state changes go through the dialogs and are announced by
        /// LockedChanged.
        /// </summary>
        bool Locked { get; }
        event LockedChangedDelegate LockedChanged;
        event PasswordChangedDelegate PasswordChanged;

    }

    public delegate void LockedChangedDelegate(bool locked);

    /// <summary>
    /// The new password is passed as plain text to every subscriber.
    /// </summary>
    public delegate void PasswordChangedDelegate(string password);

    /// <summary>
    /// Use to backup program data
    /// </summary>
    public interface IRecovery
    {
        void GenerateBackUpFile();
        void DeleteBackUpFile();
        bool HasBackUpFile();
        void LoadBackUpFile();
    }

    /// <summary>
    /// Use to DRAW symbols on an Audiogram object
    /// </summary>
    public interface ISymbol
    {
        LineTypes Line { get; }
        int LineThickness { get; }
        int LineColor { get; }
        Bitmap Bitmap { get;}
    }
}
