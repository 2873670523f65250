namespace taldavo.Properties
{
    /// <summary>
    /// Application settings: the gateway addresses that the web references read (Dynamic URL behaviour).
    /// The host's .config sets them under applicationSettings; the defaults are the real gateways.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://bramka.e-deklaracje.mf.gov.pl/uslugi/dokumenty")]
        public string taldavo_mf_bramka_GateService
        {
            get { return ((string)(this["taldavo_mf_bramka_GateService"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://test-bramka.edeklaracje.gov.pl/uslugi/dokumenty")]
        public string taldavo_mf_bramka_test_GateService
        {
            get { return ((string)(this["taldavo_mf_bramka_test_GateService"])); }
        }
    }
}
