/*
 * Keeps the settings from config.xml, which sits beside the executing assembly, in one static
 * name-to-string dictionary that the static constructor fills on first use of Config. GetValue and
 * the typed readers look values up there and fall back to the caller's default. SetValue changes
 * only the dictionary until Save writes every entry back. The typed readers parse the stored text
 * and throw when it is malformed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ThrottleConfig
{
    public class Config
    {
        private static Dictionary<string, string> values;

        /// <summary>
        /// Runs once, before any member of Config is first used. If config.xml is missing or cannot
        /// be parsed, that first use fails.
        /// </summary>
        static Config()
        {
            values = new Dictionary<string,string>();
            XmlDocument xconfig = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while the file loads.
            xconfig.XmlResolver = null;
            xconfig.Load(GetPath()+"config.xml");
            foreach (XmlNode item in xconfig.GetElementsByTagName("param"))
            {
                // Every param element needs both a name and a value attribute. When a name
                // repeats, the later element's value wins.
                values[item.Attributes["name"].InnerText] = item.Attributes["value"].InnerText;
            }
        }

        /// <summary>
        /// Rebuilds the file from scratch as a root element holding one param per entry, so
        /// anything else in the old file is not kept.
        /// </summary>
        public static void Save()
        {
            XmlDocument xconfig = new XmlDocument();
            XmlNode root = xconfig.CreateElement("root");
            xconfig.AppendChild(root);

            XmlNode param;
            XmlAttribute attr; 
            foreach (string s in values.Keys)
            {
                param = xconfig.CreateElement("param");
                
                attr = xconfig.CreateAttribute("name");
                attr.Value = s;
                param.Attributes.Append(attr);
                
                attr = xconfig.CreateAttribute("value");
                attr.Value = values[s];
                param.Attributes.Append(attr);

                root.AppendChild(param);
            }

            xconfig.Save(GetPath() + "config.xml");
        }

        public static string GetValue(string key, string defvalue) 
        {
            if (values.ContainsKey(key))
            {
                return values[key];
            }
            else
            {
                return defvalue;
            }
        }

        public static void SetValue(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// A stored value that is not a whole number throws FormatException.
        /// </summary>
        public static int GetInt(string key, int defvalue)
        {
            return int.Parse(GetValue(key, defvalue.ToString()));
        }

        /// <summary>
        /// A font stored as "size,bold", such as "13,false".
        /// </summary>
        public static Font GetFont(string key, string defvalue)
        {
            // For "13,false", this gives size 13 and regular style. The size is parsed with the
            // invariant culture, so "10.5" reads the same in every locale.
            string[] font = GetValue(key, defvalue).Split(',');
            return new Font(FontFamily.GenericSansSerif, float.Parse(font[0], System.Globalization.CultureInfo.InvariantCulture),
                bool.Parse(font[1]) ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// A colour stored as "red,green,blue".
        /// </summary>
        public static Brush GetBrush(string key, Color defvalue)
        {
            // A null default marks the key as absent. For example, "255,0,0" gives red, and a
            // component outside 0–255 makes FromArgb throw.
            string value = GetValue(key, null);
            if (value == null)
                return new SolidBrush(defvalue);
            string[] rgb = value.Split(',');
            return new SolidBrush(Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2])));
        }

        /// <summary>
        /// CodeBase is a URI string, so its local path is taken first; a backslash is appended
        /// so file names can be added directly.
        /// </summary>
        public static string GetPath() {
            return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\";
        }
    }
}
