namespace ZenveNo.PrintWizard.GeneralPrintElements.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int PreferredImageSize {
            get {
                return ((int)(this["PreferredImageSize"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.75")]
        public float ImageQuality {
            get {
                return ((float)(this["ImageQuality"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.o" +
            "rg/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <stri" +
            "ng>CreateDate</string>\r\n  <string>PersonNumber</string>\r\n  <string>FirstName</st" +
            "ring>\r\n  <string>LastName</string>\r\n  <string>Birthdate</string>\r\n  <string>Gen" +
            "der</string>\r\n  <string>Address1</string>\r\n  <string>Address2</string>\r\n  <strin" +
            "g>City</string>\r\n  <string>Zip</string>\r\n  <string>Country</string>\r\n  <string>Te" +
            "lephone</string>\r\n  <string>Mobile</string>\r\n  <string>Email</string>\r\n</ArrayOfSt" +
            "ring>")]
        public global::System.Collections.Specialized.StringCollection SelectedClientFields {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SelectedClientFields"]));
            }
            set {
                this["SelectedClientFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.o" +
            "rg/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <stri" +
            "ng>Name</string>\r\n  <string>Number</string>\r\n  <string>Address1</string>\r\n  <st" +
            "ring>Address2</string>\r\n  <string>City</string>\r\n  <string>Zipcode</string>\r\n  <" +
            "string>Country</string>\r\n  <string>Telephone</string>\r\n  <string>Fax/Mobile</stri" +
            "ng>\r\n  <string>Email</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SelectedClinicFields {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SelectedClinicFields"]));
            }
            set {
                this["SelectedClinicFields"] = value;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <st" +
            "ring>CreateDate</string>\r\n  <string>UniqueID</string>\r\n  <string>PersonNumber</s" +
            "tring>\r\n  <string>FirstName</string>\r\n  <string>LastName</string>\r\n  <string>Bir" +
            "thdate</string>\r\n  <string>Gender</string>\r\n  <string>Address1</string>\r\n  <stri" +
            "ng>Address2</string>\r\n  <string>City</string>\r\n  <string>Zip</string>\r\n  <string>" +
            "County</string>\r\n  <string>Telephone</string>\r\n  <string>Mobile</string>\r\n</ArrayO" +
            "fString>")]
        public global::System.Collections.Specialized.StringCollection ClientFields {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ClientFields"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <st" +
            "ring>CreateDate</string>\r\n  <string>UniqueID</string>\r\n  <string>PersonNumber</s" +
            "tring>\r\n  <string>FirstName</string>\r\n  <string>LastName</string>\r\n  <string>Bir" +
            "thdate</string>\r\n  <string>Gender</string>\r\n  <string>Address1</string>\r\n  <stri" +
            "ng>Address2</string>\r\n  <string>City</string>\r\n  <string>Zip</string>\r\n  <string>" +
            "County</string>\r\n  <string>Telephone</string>\r\n  <string>Mobile</string>\r\n</ArrayO" +
            "fString>")]
        public global::System.Collections.Specialized.StringCollection SortedClientFields {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SortedClientFields"]));
            }
            set {
                this["SortedClientFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <st" +
            "ring>Name</string>\r\n  <string>Number</string>\r\n  <string>Address1</string>\r\n  <" +
            "string>Address2</string>\r\n  <string>City</string>\r\n  <string>Zipcode</string>\r\n " +
            " <string>Country</string>\r\n  <string>Telephone</string>\r\n  <string>Fax/Mobile</str" +
            "ing>\r\n  <string>Email</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SortedClinicFields {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SortedClinicFields"]));
            }
            set {
                this["SortedClinicFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Evrovex\\\\Print Wizard\\\\clinic.bin")]
        public string ClinicDataPath {
            get {
                return ((string)(this["ClinicDataPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <st" +
            "ring>Name</string>\r\n  <string>Number</string>\r\n  <string>Address1</string>\r\n  <" +
            "string>Address2</string>\r\n  <string>City</string>\r\n  <string>Zipcode</string>\r\n " +
            " <string>Country</string>\r\n  <string>Telephone</string>\r\n  <string>Fax/Mobile</str" +
            "ing>\r\n  <string>Email</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection ClinicFields {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ClinicFields"]));
            }
        }
    }
}
