namespace Melrotra.Dcml.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.2.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get { return defaultInstance; } }

        [DefaultSettingValue("")]
        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string WindowSettings
        {
            get { return ((string)this["WindowSettings"]); }
            set { this["WindowSettings"] = value; }
        }

        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));
    }
}
