/*
 * Gives strongly typed, read-only access to the assembly's embedded resources, which are localized
 * strings for labels and messages, plus bitmaps. Every property goes through one lazily created
 * ResourceManager and the shared Culture override, so all lookups follow the same culture choice.
 * The print elements, such as ProtocolName, read these values for display names, menu labels and
 * the module name list.
 */
using System;
using System.Drawing;
using System.Resources;
using ZenveNo.DatabaseInterface;


namespace ZenveNo.PrintWizard.GeneralPrintElements.Properties {
    
    
    /// <summary>
    /// These attributes mark the class as generated by the strongly typed resource builder, which
    /// rewrites this file from the resource file, so keys belong in the resource file rather than
    /// here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cached manager; it stays null until ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, and a null culture makes GetString and GetObject use the current
        /// thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so no instance is needed; the attribute only silences the
        /// analysis warning about this uncalled constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // There is no lock, so two threads reading at once may each build a manager; the
                // last assignment is kept, and both read the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource's manifest name; renaming the
                    // resource file or namespace makes lookups throw
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Border {
            get {
                // GetString looks in resourceCulture and falls back through parent cultures to the
                // neutral resources; it returns null if none of them has the key.
                return ResourceManager.GetString("Border", resourceCulture);
            }
        }

        internal static string ClientFields {
            get {
                return ResourceManager.GetString("ClientFields", resourceCulture);
            }
        }

        /// <summary>
        /// Same key-named lookup; the property name and the key string must stay identical.
        /// </summary>
        internal static string ClientInfo {
            get {
                return ResourceManager.GetString("ClientInfo", resourceCulture);
            }
        }

        internal static string ClinicFields {
            get {
                return ResourceManager.GetString("ClinicFields", resourceCulture);
            }
        }

        internal static string ClinicInfo {
            get {
                return ResourceManager.GetString("ClinicInfo", resourceCulture);
            }
        }
        
        internal static string ClinicLogo {
            get {
                return ResourceManager.GetString("ClinicLogo", resourceCulture);
            }
        }

        /// <summary>
        /// Inside this class the simple name DateTime now refers to this property, so code here
        /// must write System.DateTime to reach the struct.
        /// </summary>
        internal static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        internal static string DisplayImage {
            get {
                return ResourceManager.GetString("DisplayImage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label of the design-area entry that ProtocolName creates.
        /// </summary>
        internal static string DisplayText {
            get {
                return ResourceManager.GetString("DisplayText", resourceCulture);
            }
        }

        internal static string DisplayTitle {
            get {
                return ResourceManager.GetString("DisplayTitle", resourceCulture);
            }
        }

        /// <summary>
        /// The cast assumes the stored object is a Bitmap: a missing key gives null, and a resource
        /// of another type throws InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap Down_white_24x24 {
            get {
                object obj = ResourceManager.GetObject("Down_white_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EmptyField {
            get {
                return ResourceManager.GetString("EmptyField", resourceCulture);
            }
        }

        internal static string EmptyFieldValue {
            get {
                return ResourceManager.GetString("EmptyFieldValue", resourceCulture);
            }
        }

        internal static string EnterClinicInfo {
            get {
                return ResourceManager.GetString("EnterClinicInfo", resourceCulture);
            }
        }

        internal static string EnterSetup {
            get {
                return ResourceManager.GetString("EnterSetup", resourceCulture);
            }
        }

        internal static string EnterText {
            get {
                return ResourceManager.GetString("EnterText", resourceCulture);
            }
        }

        internal static string EnterTitle {
            get {
                return ResourceManager.GetString("EnterTitle", resourceCulture);
            }
        }

        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        internal static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }

        internal static string FileInUse {
            get {
                return ResourceManager.GetString("FileInUse", resourceCulture);
            }
        }

        internal static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
            }
        }

        internal static string FormatClient {
            get {
                return ResourceManager.GetString("FormatClient", resourceCulture);
            }
        }

        internal static string FormatClinic {
            get {
                return ResourceManager.GetString("FormatClinic", resourceCulture);
            }
        }

        internal static string FormatText {
            get {
                return ResourceManager.GetString("FormatText", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Insert_white_24x24 {
            get {
                object obj = ResourceManager.GetObject("Insert_white_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }

        /// <summary>
        /// ProtocolName.GetModuleName splits this on CRLF and reads it by index, returning empty
        /// text if there are fewer than ten entries, so entry order and line endings matter.
        /// </summary>
        internal static string ModuleList {
            get {
                return ResourceManager.GetString("ModuleList", resourceCulture);
            }
        }

        /// <summary>
        /// Label of ProtocolName's module-selection menu entry.
        /// </summary>
        internal static string Modules {
            get {
                return ResourceManager.GetString("Modules", resourceCulture);
            }
        }
        

        internal static System.Drawing.Bitmap pdf_24x24 {
            get {
                object obj = ResourceManager.GetObject("pdf_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// ProtocolName sets this as its PrintDisplayName.
        /// </summary>
        internal static string ProtocolName {
            get {
                return ResourceManager.GetString("ProtocolName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Remove_24x24 {
            get {
                object obj = ResourceManager.GetObject("Remove_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Label of ProtocolName's rotate entry; Border is the label of its border entry.
        /// </summary>
        internal static string Rotate {
            get {
                return ResourceManager.GetString("Rotate", resourceCulture);
            }
        }

        internal static string SelectFields {
            get {
                return ResourceManager.GetString("SelectFields", resourceCulture);
            }
        }

        internal static string SelectImage {
            get {
                return ResourceManager.GetString("SelectImage", resourceCulture);
            }
        }

        internal static string SessionDate {
            get {
                return ResourceManager.GetString("SessionDate", resourceCulture);
            }
        }
        
        internal static string ShowLabels {
            get {
                return ResourceManager.GetString("ShowLabels", resourceCulture);
            }
        }

        /// <summary>
        /// ResourceManager matches keys case-sensitively by default, so the full spelling, prefix
        /// included, must match the resource file.
        /// </summary>
        internal static string String_ShowDatesFrom {
            get {
                return ResourceManager.GetString("String_ShowDatesFrom", resourceCulture);
            }
        }

        internal static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }

        /// <summary>
        /// Property names follow their keys exactly, lower-case initials included.
        /// </summary>
        internal static string textInformation {
            get {
                return ResourceManager.GetString("textInformation", resourceCulture);
            }
        }

        internal static string textNoClinicEditing {
            get {
                return ResourceManager.GetString("textNoClinicEditing", resourceCulture);
            }
        }

        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        /// <summary>
        /// Returns null rather than throwing when only this key is missing and the resource file
        /// itself is found.
        /// </summary>
        internal static string UnableToStoreSettings {
            get {
                return ResourceManager.GetString("UnableToStoreSettings", resourceCulture);
            }
        }

        /// <summary>
        /// Same Bitmap cast as the other image properties.
        /// </summary>
        internal static System.Drawing.Bitmap Up_white_24x24 {
            get {
                object obj = ResourceManager.GetObject("Up_white_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Last image accessor; a missing key makes it return null like the others.
        /// </summary>
        internal static System.Drawing.Bitmap xps_24x24 {
            get {
                object obj = ResourceManager.GetObject("xps_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
