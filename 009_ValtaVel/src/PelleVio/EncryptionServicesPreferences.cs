using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PelleVio
{
    /// <summary>
    /// The user's preferences, in nodes: each node is a file in the user's local application data
    /// folder, encrypted for the current user, holding named values as XML.
    /// </summary>
    public static class EncryptionServicesPreferences
    {
        private static readonly object fileLock = new object();

        private static string NodeFile(string node)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.CompanyName, Application.ProductName, "Preferences", node + ".pref");
        }

        private static Dictionary<string, string> ReadNode(string node)
        {
            string file = NodeFile(node);
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>();
            }
            byte[] xml = ProtectedData.Unprotect(File.ReadAllBytes(file), null, DataProtectionScope.CurrentUser);
            return XElement.Parse(Encoding.UTF8.GetString(xml)).Elements("value").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }

        private static void WriteNode(string node, Dictionary<string, string> values)
        {
            string file = NodeFile(node);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            XElement xml = new XElement("preferences", values.Select(v => new XElement("value", new XAttribute("name", v.Key), v.Value)));
            File.WriteAllBytes(file, ProtectedData.Protect(Encoding.UTF8.GetBytes(xml.ToString()), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Stores value as the whole of the node.
        /// </summary>
        public static bool SetPreferenceAtNode<T>(T value, string node)
        {
            return SetPreferenceAtNode(value, "", node);
        }

        public static bool SetPreferenceAtNode<T>(T value, string property, string node)
        {
            StringWriter text = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(text, value);
            lock (fileLock)
            {
                Dictionary<string, string> values = ReadNode(node);
                values[property] = text.ToString();
                WriteNode(node, values);
            }
            return true;
        }

        /// <summary>
        /// False, with the default value, when the node holds no value of that name.
        /// </summary>
        public static bool GetPreferenceAtNode<T>(string property, string node, out T value)
        {
            string text;
            lock (fileLock)
            {
                ReadNode(node).TryGetValue(property, out text);
            }
            if (text == null)
            {
                value = default(T);
                return false;
            }
            value = (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text));
            return true;
        }
    }
}
