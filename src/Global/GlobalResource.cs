using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Global
{
    /// <summary>
    /// 界面资源文本. Each culture's texts are read once from Global\Resource.{culture}.xml beside
    /// the program: section elements by name, item elements by key.
    /// </summary>
    public class GlobalResource
    {
        private static Dictionary<string, Dictionary<string, string>> vCultureDictionary = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Returns an empty string for a key, section or culture the resource files lack.
        /// </summary>
        public static string GetResourceValue(string culture, string section, string key)
        {
            Dictionary<string, string> vResource;
            if (!vCultureDictionary.TryGetValue(culture, out vResource))
            {
                vResource = new Dictionary<string, string>();
                string vFileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Global"), "Resource." + culture + ".xml");
                if (File.Exists(vFileName))
                {
                    XmlDocument vXmlDocument = new XmlDocument();
                    vXmlDocument.XmlResolver = null;
                    vXmlDocument.Load(vFileName);
                    foreach (XmlElement vItem in vXmlDocument.SelectNodes("resources/section/item"))
                    {
                        vResource[((XmlElement)vItem.ParentNode).GetAttribute("name") + "/" + vItem.GetAttribute("key")] = vItem.InnerText;
                    }
                }
                vCultureDictionary[culture] = vResource;
            }
            string vValue;
            if (vResource.TryGetValue(section + "/" + key, out vValue))
            {
                return vValue;
            }
            return "";
        }
    }
}
