// Stands in for the maker's WuLiTools library, which can't be had.
using System;
using System.IO;
using System.Xml.Serialization;

namespace WuLiTools
{
    /// <summary>
    /// Proxy settings from ProxySettings.xml in the application's base folder.
    /// </summary>
    public class ProxySettings
    {
        public bool UseDefaultProxy { get; set; } = true;
        public string ProxyUri { get; set; }
        public bool BypassOnLocal { get; set; }
        public string UserName { get; set; }
        public string Passwort { get; set; }
        public string Domain { get; set; }

        /// <summary>
        /// Reads ProxySettings.xml; the defaults where there is no such file.
        /// </summary>
        public static ProxySettings Load()
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProxySettings.xml");
            if (!File.Exists(fileName))
                return new ProxySettings();

            using (var stream = File.OpenRead(fileName))
            {
                return (ProxySettings)new XmlSerializer(typeof(ProxySettings)).Deserialize(stream);
            }
        }
    }
}
