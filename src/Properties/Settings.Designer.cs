using System.Configuration;

namespace taldavo.Properties
{
    /// <summary>
    /// Application settings: the gateway addresses that the web references read (Dynamic URL behaviour).
    /// The host's .config sets them under applicationSettings; the defaults are the real gateways.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://bramka.e-deklaracje.mf.gov.pl/uslugi/dokumenty")]
        public string taldavo_mf_bramka_GateService
        {
            get { return (string)this["taldavo_mf_bramka_GateService"]; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("https://test-bramka.edeklaracje.gov.pl/uslugi/dokumenty")]
        public string taldavo_mf_bramka_test_GateService
        {
            get { return (string)this["taldavo_mf_bramka_test_GateService"]; }
        }
    }
}
