// Stand-in for Visual Studio's automation object model (VCProjectEngine tools and their settings),
// written for this project's callers. A tool serves every get_X/set_X of its interface as setting X
// of the project file: an attribute of a .vcproj Tool element, an MSBuild property of a .vcxproj.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.VisualStudio.VCProjectEngine;

namespace VsStandIn
{
    /// <summary>Where the settings of a tool or configuration live in the project file.</summary>
    internal abstract class Settings
    {
        internal abstract string Get(string name);
        internal abstract void Set(string name, string value);
    }

    /// <summary>.vcproj: attributes of one element, made when first set.</summary>
    internal sealed class AttributeSettings : Settings
    {
        private readonly Func<bool, XmlElement> _element;

        internal AttributeSettings(Func<bool, XmlElement> element) { _element = element; }

        internal override string Get(string name)
        {
            XmlElement e = _element(false);
            return e != null && e.HasAttribute(name) ? e.GetAttribute(name) : null;
        }

        internal override void Set(string name, string value) { _element(true).SetAttribute(name, value); }
    }

    /// <summary>.vcxproj: child elements of some containers (only those of the configuration's condition).</summary>
    internal sealed class MsBuildSettings : Settings
    {
        private readonly Func<bool, IEnumerable<XmlElement>> _containers;
        private readonly string _condition;
        private readonly Func<string, string> _map;

        internal MsBuildSettings(Func<bool, IEnumerable<XmlElement>> containers, string condition, Func<string, string> map)
        {
            _containers = containers;
            _condition = condition;
            _map = map ?? (n => n);
        }

        private XmlElement Find(string name)
        {
            // A setting counts only with no Condition or one equal to the configuration's up to
            // whitespace and case, and conditions of the containers are not looked at, whereas
            // MSBuild evaluates every condition.
            return _containers(false).SelectMany(c => Xml.Kids(c, _map(name)))
                .LastOrDefault(e => _condition == null || !e.HasAttribute("Condition") || Xml.SameCondition(e.GetAttribute("Condition"), _condition));
        }

        internal override string Get(string name)
        {
            XmlElement e = Find(name);
            return e == null ? null : e.InnerText;
        }

        internal override void Set(string name, string value)
        {
            XmlElement e = Find(name);
            if (e == null)
            {
                XmlElement container = _containers(true).Last();
                e = Xml.Add(container, _map(name));
                if (_condition != null)
                    e.SetAttribute("Condition", _condition);
            }
            e.InnerText = value;
        }
    }

    /// <summary>VCCLCompilerTool, VCLinkerTool, VCNMakeTool, VCCustomBuildTool... (the interface named by the tool).</summary>
    internal sealed class VcTool : Served
    {
        private readonly string _name;
        private readonly Settings _settings;
        private readonly Func<string, string> _default;

        internal VcTool(Type type, Settings settings, Func<string, string> defaults) : base(type)
        {
            _name = type.Name;
            _settings = settings;
            _default = defaults ?? (n => null);
        }

        internal static Type InterfaceOf(string toolName)
        {
            Type t = typeof(VCProject).Assembly.GetType("Microsoft.VisualStudio.VCProjectEngine." + toolName);
            return t != null && t.IsInterface ? t : null;
        }

        public string toolName { get { return _name; } }

        internal override bool Matches(string key) { return key == _name; }

        internal string Get(string name) { return _settings.Get(name) ?? _default(name); }

        internal override bool TryCall(string name, object[] args, Type returnType, out object result)
        {
            result = null;
            if (name.StartsWith("get_") && args.Length == 0)
                result = Get(name.Substring(4)) ?? (returnType == typeof(string) ? "" : null);
            else if (name.StartsWith("set_") && args.Length == 1)
                _settings.Set(name.Substring(4), (string)Coerce(args[0] is Enum ? (object)Convert.ToInt32(args[0]) : args[0], typeof(string)));
            else
                return false;
            return true;
        }
    }

    internal static class Xml
    {
        internal const string MsBuild = "http://schemas.microsoft.com/developer/msbuild/2003";

        internal static IEnumerable<XmlElement> Kids(XmlNode parent, string name = null)
        {
            return parent == null ? Enumerable.Empty<XmlElement>()
                : parent.ChildNodes.OfType<XmlElement>().Where(e => name == null || e.LocalName == name);
        }

        internal static XmlElement Kid(XmlNode parent, string name) { return Kids(parent, name).FirstOrDefault(); }

        internal static XmlElement Add(XmlNode parent, string name, XmlNode after = null)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name, parent.NamespaceURI);
            return after == null ? (XmlElement)parent.AppendChild(e) : (XmlElement)parent.InsertAfter(e, after);
        }

        internal static string Condition(string configuration)
        {
            return "'$(Configuration)|$(Platform)'=='" + configuration + "'";
        }

        internal static bool SameCondition(string a, string b)
        {
            return string.Equals(Regex.Replace(a, @"\s", ""), Regex.Replace(b, @"\s", ""), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Renames an element (a .vcxproj item becoming CustomBuild), keeping its content.</summary>
        internal static XmlElement Rename(XmlElement e, string name)
        {
            XmlElement renamed = e.OwnerDocument.CreateElement(name, e.NamespaceURI);
            foreach (XmlAttribute a in e.Attributes.Cast<XmlAttribute>().ToList())
                renamed.Attributes.Append((XmlAttribute)a.Clone());
            while (e.HasChildNodes)
                renamed.AppendChild(e.FirstChild);
            e.ParentNode.ReplaceChild(renamed, e);
            return renamed;
        }
    }
}
