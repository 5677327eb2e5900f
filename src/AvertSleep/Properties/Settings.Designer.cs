using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace AvertSleep.Properties;

[CompilerGenerated]
[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
{
    private static global::System.Configuration.ApplicationSettingsBase defaultInstance = ((global::System.Configuration.ApplicationSettingsBase)((global::System.Configuration.ApplicationSettingsBase)global::System.Configuration.ApplicationSettingsBase.Synchronized((global::System.Configuration.ApplicationSettingsBase)new Settings())));

    public static Settings Default
    {
        get
        {
            return ((Settings)(defaultInstance));
        }
    }
}
