/*
 * Loads key/value pairs from an XML file into a NameValueCollection when the object is
 * constructed, and resolves them on request in GetValue. A value may contain a $(NAME) environment
 * reference, which is substituted. A leading ".\" is made relative to the directory of the
 * executing assembly. After Cleanup the collection is gone, so GetValue must not be called again.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Talvavan.BREWMPVsPkg
{
    public class ConfigurationReader
    {
        string _configFilePath = null;
        NameValueCollection _collection = null;
        string _currentDir = null;
        StringComparison _stringComparison = StringComparison.InvariantCulture;
        System.Globalization.CultureInfo _cultureInfo = System.Globalization.CultureInfo.InvariantCulture;

        public ConfigurationReader (string configPath)
        {
             this._configFilePath = configPath;
            _collection = new NameValueCollection();
            LoadCollection();
            // The directory of the running assembly is found by cutting its file path at the last
            // backslash, so "C:\a\b.dll" gives "C:\a" with no trailing separator.
            _currentDir = Assembly.GetExecutingAssembly().Location;
            _currentDir = _currentDir.Substring(0, _currentDir.LastIndexOf("\\", _stringComparison));
        }

        public void Cleanup()
        {
            _configFilePath = null;
            _collection.Clear();
            _collection = null;
            _currentDir = null;
        }
        private void LoadCollection()
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            StreamReader sr = new StreamReader(_configFilePath);
            try
            {
                xml.Load(sr);
            }
            finally
            {
                sr.Close();
            }
            // The second child of the document is taken as the root, and the entries are the
            // children of that root's first child.
            XmlNode rootNode = xml.ChildNodes[1];
            XmlNode resNode = rootNode.FirstChild;
            XmlNodeList nodeList = resNode.ChildNodes;
            foreach (XmlNode node in nodeList)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;   // comments and the like carry no entry
                // Attributes are read by position, not by name. A repeated key adds a further
                // value, and GetValue reads only the first one.
                string key = node.Attributes.Item(0).Value;
                string value = node.Attributes.Item(1).Value;
                _collection.Add(key, value);
            }
        }
        public string GetValue(string key)
        {
            string value = "";
            try
            {
                // GetValues returns null for a missing key; that null becomes
                // ArgumentOutOfRangeException and so reaches the same catch.
                value = (_collection.GetValues(key) ?? throw new ArgumentOutOfRangeException(key))[0];
                if (value.Replace("$(", "") != value)
                {
                    // Only the first $( reference is parsed. With ROOT=C:\sdk, "$(ROOT)\bin"
                    // becomes "C:\sdk\bin", and a variable that is not set removes the reference.
                    string envVar = value.Substring(value.IndexOf("$(", _stringComparison) + 2);
                    envVar = envVar.Substring(0, envVar.IndexOf(")", _stringComparison));
                    value = value.Replace("$(" + envVar + ")", Environment.GetEnvironmentVariable(envVar));
                }
                if (value.StartsWith(".\\", _stringComparison))
                {
                    value = _currentDir + value.Substring(1);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Every ArgumentOutOfRangeException from the block is reported as an invalid key,
                // including one from Substring when "$(" has no closing ")".
                throw new ArgumentOutOfRangeException (Resources.E_InvalidKey+ key);
            }
            return value;
        }
    }
}
