/*
 * Loads key/value pairs from an XML configuration file into an editable dictionary and writes them
 * back. Read fills AppSettings from each add element's key and value attributes. Update rebuilds
 * the file from the dictionary as a bare appSettings section. The parameterless constructor looks
 * for a config file named after the calling assembly, beside it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace GALROVIA.Utilities
{
    public class ApplicationConfiguration
    {
        private string _applicationname = string.Empty;
        private string _appconfigfile = string.Empty;
        private Dictionary<string, string> _appSettings = new Dictionary<string, string>();
        public Dictionary<string, string> AppSettings 
        {
            get { return _appSettings; }
        }
        XmlDocument xmldoc;
        
        /// <summary>
        /// If not passed a filename,
        /// Automatically assumes that the configuration file has the same name as the executing EXE, with the .config extension.
        /// eg. C:\MyApp\Myapp.exe -> C:\Myapp\Myapp.exe.config
        /// </summary>
        public ApplicationConfiguration()
        {
            // The calling assembly's CodeBase URI becomes a local path, so \Program
            // Files\App\App.exe maps to \Program Files\App\App.exe.config. If that file is
            // missing, settings start empty and Update later creates it.
            String exename = new Uri(Assembly.GetCallingAssembly().GetName().CodeBase).LocalPath;
            FileInfo fi = new FileInfo(exename);

            _applicationname = Path.GetFileNameWithoutExtension(exename);
            _appconfigfile = Path.Combine(fi.DirectoryName, _applicationname + ".exe.config");

            if (File.Exists(_appconfigfile))
            {
                Read(_appconfigfile);
            }
        }

        /// <summary>
        /// Constructor to manually set sub keys in the applicationSettings/section within the configFile
        /// </summary>
        /// <param name="configfile">Path to custom User.config file</param>
        public ApplicationConfiguration(string configfile)
        {
            Read(configfile);
            _appconfigfile = configfile;
        }

        public void Read(string configfile)
        {
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(configfile);
            // "//add" matches add elements anywhere in the document, not only under appSettings.
            // Each needs key and value attributes, or reading throws NullReferenceException.
            XmlNodeList nodelist = xmldoc.SelectNodes("//add");

            if (nodelist != null)
            {
                foreach (XmlNode node in nodelist)
                {
                    String key = node.Attributes["key"].Value;
                    String value = node.Attributes["value"].Value;
                    // A repeated key makes Add throw ArgumentException, including one left over
                    // from an earlier Read on the same object.
                    _appSettings.Add(key, value);
                    Debug.WriteLine(key + ", " + value);
                }
            }
        }

        public void Update()
        {
            String baseXml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><configuration><appSettings>{0}</appSettings></configuration>";
            String innerXml = "<add key=\"{0}\" value=\"{1}\"/>";
            String xml = String.Empty;

            foreach (String key in _appSettings.Keys)
            {
                xml += String.Format(innerXml, EscapeXml(key), EscapeXml(_appSettings[key]));
            }

            baseXml = String.Format(baseXml, xml);
            // StreamWriter overwrites the file in UTF-8, matching the declaration. Comments and
            // other sections of the original file are not kept.
            using (StreamWriter writer = new StreamWriter(_appconfigfile))
            {
                writer.Write(baseXml);
            }
        }

        private static String EscapeXml(String text)
        {
            // Ampersands are replaced first so the entities added later are not escaped again: a<b
            // becomes a&lt;b, not a&amp;lt;b.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }
    }
}
