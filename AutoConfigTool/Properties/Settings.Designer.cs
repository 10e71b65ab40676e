namespace AutoConfigTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Address the TFTP server binds to, and that the camera fetches from.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.0.152")]
        public string TftpAddress {
            get {
                return ((string)(this["TftpAddress"]));
            }
        }
        
        /// <summary>
        /// Camera reached by telnet for the tftp fetch.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.0.151")]
        public string TelnetAddress {
            get {
                return ((string)(this["TelnetAddress"]));
            }
        }
        
        /// <summary>
        /// Automatic addresses: {0} the chosen octet, {1} the host part.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.{0}.{1}")]
        public string AutoIPFormat {
            get {
                return ((string)(this["AutoIPFormat"]));
            }
        }
    }
}
