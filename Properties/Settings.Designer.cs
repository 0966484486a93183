namespace ObvaNiaClient.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings GetInstance() {
            return defaultInstance;
        }
        
        /// <summary>
        /// Serial speed used for firmware upgrades, as text.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string COMSpeed {
            get {
                return ((string)(this["COMSpeed"]));
            }
            set {
                this["COMSpeed"] = value;
            }
        }
        
        /// <summary>
        /// Recently opened files, separated by semicolons.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MRUList {
            get {
                return ((string)(this["MRUList"]));
            }
            set {
                this["MRUList"] = value;
            }
        }
        
        /// <summary>
        /// Folder of the preset files; "." means the default folder.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".")]
        public string FolderPresets {
            get {
                return ((string)(this["FolderPresets"]));
            }
            set {
                this["FolderPresets"] = value;
            }
        }
        
        /// <summary>
        /// Custom device commands, separated by semicolons.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomCommandList {
            get {
                return ((string)(this["CustomCommandList"]));
            }
            set {
                this["CustomCommandList"] = value;
            }
        }
    }
}
