namespace GCL.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// 主窗体标题（工程管理窗体标题的前缀）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("安装算量")]
        public string Caption {
            get {
                return ((string)(this["Caption"]));
            }
            set {
                this["Caption"] = value;
            }
        }
        
        /// <summary>
        /// 帮助菜单中公司网页菜单项的文字
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("公司主页")]
        public string ButtonCaption {
            get {
                return ((string)(this["ButtonCaption"]));
            }
            set {
                this["ButtonCaption"] = value;
            }
        }
        
        /// <summary>
        /// 公司网页地址
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.example.com")]
        public string CompanyLink {
            get {
                return ((string)(this["CompanyLink"]));
            }
            set {
                this["CompanyLink"] = value;
            }
        }
        
        /// <summary>
        /// 窗体风格：eOffice2007ColorScheme 的数值
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string FormStyle {
            get {
                return ((string)(this["FormStyle"]));
            }
            set {
                this["FormStyle"] = value;
            }
        }
    }
}
