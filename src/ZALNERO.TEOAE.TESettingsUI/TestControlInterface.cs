/*
 * Declares the shared contract for test controls and the delegate types of its two events, through
 * which implementers report property changes and new protocol names.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace TESettingsUI
{
    public delegate void onPropertyChangedDelegate(object sender, PropertyChangedEventArgs e);
    public delegate void onProtocolNameChangedDelegate(string name);

    interface TestControlInterface
    {
        bool OnOK();
        int TabIndex
        {
            get;
            set;
        }
        bool IsHHUCompatible
        {
            get;
            set;
        }
        /// <summary>
        /// Getter only: callers can query validity but not set it.
        /// </summary>
        bool IsValid
        {
            get;
        }

        event onProtocolNameChangedDelegate onProtocolNameChanged;
        event onPropertyChangedDelegate onPropertyChanged;
    }
}
