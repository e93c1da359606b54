namespace dordeza.Properties {
    /// <summary>
    ///   The add-in's user settings, saved per user. An empty string keeps the windows' own defaults.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CurrVersion {
            get {
                return ((string)(this["CurrVersion"]));
            }
            set {
                this["CurrVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BarcodeSettings {
            get {
                return ((string)(this["BarcodeSettings"]));
            }
            set {
                this["BarcodeSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SWSerial {
            get {
                return ((string)(this["SWSerial"]));
            }
            set {
                this["SWSerial"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowUpdateWarning {
            get {
                return ((bool)(this["ShowUpdateWarning"]));
            }
            set {
                this["ShowUpdateWarning"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowExpireWarning {
            get {
                return ((bool)(this["ShowExpireWarning"]));
            }
            set {
                this["ShowExpireWarning"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SheetMetalNameTemplate {
            get {
                return ((string)(this["SheetMetalNameTemplate"]));
            }
            set {
                this["SheetMetalNameTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SheetMetalDxfExportOpts {
            get {
                return ((string)(this["SheetMetalDxfExportOpts"]));
            }
            set {
                this["SheetMetalDxfExportOpts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SheetMetalRelativeTo {
            get {
                return ((bool)(this["SheetMetalRelativeTo"]));
            }
            set {
                this["SheetMetalRelativeTo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WeldmentNameTemplate {
            get {
                return ((string)(this["WeldmentNameTemplate"]));
            }
            set {
                this["WeldmentNameTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WeldmentRelativeTo {
            get {
                return ((bool)(this["WeldmentRelativeTo"]));
            }
            set {
                this["WeldmentRelativeTo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MakeIndependent_WorkingDir {
            get {
                return ((string)(this["MakeIndependent_WorkingDir"]));
            }
            set {
                this["MakeIndependent_WorkingDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MakeIndependent_CustomProps {
            get {
                return ((string)(this["MakeIndependent_CustomProps"]));
            }
            set {
                this["MakeIndependent_CustomProps"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MakeIndependent_CustomPropsOpt {
            get {
                return ((int)(this["MakeIndependent_CustomPropsOpt"]));
            }
            set {
                this["MakeIndependent_CustomPropsOpt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AdvancedExportPartOptions {
            get {
                return ((string)(this["AdvancedExportPartOptions"]));
            }
            set {
                this["AdvancedExportPartOptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AdvancedExportAssemblyOptions {
            get {
                return ((string)(this["AdvancedExportAssemblyOptions"]));
            }
            set {
                this["AdvancedExportAssemblyOptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AdvancedExportDrawingOptions {
            get {
                return ((string)(this["AdvancedExportDrawingOptions"]));
            }
            set {
                this["AdvancedExportDrawingOptions"] = value;
            }
        }
    }
}
