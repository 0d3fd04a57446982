/*
 * Exposes appSettings values as static properties, grouped into mail validation text, site
 * identity and outgoing mail server settings. Each getter reads ConfigurationManager.AppSettings
 * again on every access, so nothing is cached and a missing key yields null.
 */
using System.Configuration;

namespace EvreTix.Components
{
    public static class SiteConfig
    {
        /// <summary>
        /// Every property reads its value through this single lookup.
        /// </summary>
        static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
        public static class QMail
        {
            public static string RegValidateContext { get { return Get("RegValidateContext"); } }
            public static string RegValidateTitle { get { return Get("RegValidateTitle"); } }
        }
        public static class SiteInfo
        {
            public static string SiteUrl { get { return Get("SiteUrl"); } }
            public static string SiteName { get { return Get("SiteName"); } }
        }
        public static class MailConfig
        {
            public static string MailFrom { get { return Get("MailFrom"); } }
            public static string MailServerUserName { get { return Get("MailServerUserName"); } }
            public static string MailServerPassWord { get { return Get("MailServerPassWord"); } }
            public static string MailServer { get { return Get("MailServer"); } }
        }
    }
}
