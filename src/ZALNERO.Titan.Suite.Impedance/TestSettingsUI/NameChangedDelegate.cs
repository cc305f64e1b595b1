using System;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Handlers receive the new name as the only argument, so a subscriber needs no reference back
    /// to the form that raised the change.
    /// </summary>
    public delegate void NameChangedDelegate(string name);
    internal interface SetupFormInterface
    {
        /// <summary>
        /// Does all the neccesary validation and save
        /// </summary>
        /// <returns>true if save is successful</returns>
        bool Save();
        /// <summary>
        /// Checks if a control has changed compared to what has been saved
        /// </summary>
        bool ControlChanged();
        /// <summary>
        /// Set overview form to readOnly (used in first run)
        /// </summary>
        void SetReadOnly(bool isReadOnly);
        /// <summary>
        /// Fires of the SaveChangedMarker
        /// </summary>
        event EventHandler TestPropertyChangedEvent;
        /// <summary>
        /// Raised when the form's name changes; the host is told through the NameChangedDelegate
        /// signature.
        /// </summary>
        event NameChangedDelegate NameChanged;
    }
}
