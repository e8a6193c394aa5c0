// Stand-in for Visual Studio's automation object model (EnvDTE, VCProjectEngine), written for this
// project's callers. One RealProxy serves the COM interfaces the package calls from a plain object:
// a call of interface member X (property getters arrive as get_X) runs the backing object's public
// member of the same name and argument count; a member nobody calls is not served.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VsStandIn
{
    /// <summary>A plain object handed out as the COM interfaces it names (one proxy per object, so == holds).</summary>
    internal abstract class Served
    {
        private readonly Type[] _interfaces;
        private object _proxy;

        protected Served(params Type[] interfaces) { _interfaces = interfaces; }

        internal object Proxy { get { return _proxy ?? (_proxy = new ServedProxy(this).GetTransparentProxy()); } }

        internal bool Serves(Type type) { return _interfaces.Any(type.IsAssignableFrom); }

        /// <summary>True when Item(key) of a collection should answer this object.</summary>
        internal virtual bool Matches(string key) { return false; }

        /// <summary>Members not written out as C# members (tool settings); false when not served.</summary>
        internal virtual bool TryCall(string name, object[] args, Type returnType, out object result) { result = null; return false; }

        internal object Call(MethodInfo member, object[] args)
        {
            MethodInfo own = GetType().GetMethods().FirstOrDefault(m => m.Name == member.Name && m.GetParameters().Length == args.Length);
            if (own != null)
            {
                ParameterInfo[] p = own.GetParameters();
                for (int i = 0; i < args.Length; i++)
                    args[i] = Coerce(args[i], p[i].ParameterType);
                return own.Invoke(this, args);
            }
            object result;
            if (TryCall(member.Name, args, member.ReturnType, out result))
                return result;
            throw new NotImplementedException("The Visual Studio stand-in does not serve " + member.DeclaringType.Name + "." + member.Name);
        }

        /// <summary>Converts a value to the type a caller or a backing member expects (settings are kept as text).</summary>
        internal static object Coerce(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value) || type == typeof(object))
                return value;
            if (value is Served && !typeof(Served).IsAssignableFrom(type))
                return ((Served)value).Proxy;
            string text = Convert.ToString(value is bool ? value.ToString().ToLowerInvariant() : value, CultureInfo.InvariantCulture);
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
            {
                int number;
                return int.TryParse(text, out number) ? Enum.ToObject(type, number) : Enum.Parse(type, text, true);
            }
            if (type == typeof(bool))
                return text.Equals("true", StringComparison.OrdinalIgnoreCase) || text == "1";
            if (value is Enum)
                value = Convert.ToInt32(value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>What a caller receives: proxies for backing objects, inside arrays and enumerations too.</summary>
        internal static object Export(object value, Type type)
        {
            if (value is Served)
                return ((Served)value).Proxy;
            if (value is IEnumerator)
            {
                ArrayList items = new ArrayList();
                IEnumerator e = (IEnumerator)value;
                while (e.MoveNext())
                    items.Add(Export(e.Current, typeof(object)));
                return items.GetEnumerator();
            }
            if (value is object[])
                return ((object[])value).Select(v => Export(v, typeof(object))).ToArray();
            return Coerce(value, type == typeof(void) ? typeof(object) : type);
        }

        internal static object Import(object value)
        {
            if (value != null && RemotingServices.IsTransparentProxy(value))
            {
                ServedProxy proxy = RemotingServices.GetRealProxy(value) as ServedProxy;
                if (proxy != null)
                    return proxy.Target;
            }
            return value;
        }
    }

    internal sealed class ServedProxy : RealProxy, IRemotingTypeInfo
    {
        internal readonly Served Target;

        internal ServedProxy(Served target) : base(typeof(MarshalByRefObject)) { Target = target; }

        public string TypeName { get { return Target.GetType().FullName; } set { } }

        public bool CanCastTo(Type fromType, object o) { return Target.Serves(fromType); }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            MethodInfo member = (MethodInfo)call.MethodBase;
            object[] args = call.Args.Select(Served.Import).ToArray();
            try
            {
                object result;
                if (member.DeclaringType == typeof(object))
                {
                    switch (member.Name)
                    {
                        case "Equals": result = Target == args[0]; break;
                        case "GetHashCode": result = RuntimeHelpers.GetHashCode(Target); break;
                        default: result = Target.ToString(); break;
                    }
                }
                else
                    result = Served.Export(Target.Call(member, args), member.ReturnType);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }
    }

    /// <summary>IVCCollection, Projects, SelectedItems, BuildDependencies: Count, Item (1-based or name), enumeration.</summary>
    internal sealed class ServedList : Served
    {
        private readonly IList _items;
        private readonly bool _nullWhenMissing;

        internal ServedList(Type type, IList items) : base(type)
        {
            _items = items;
            _nullWhenMissing = type == typeof(Microsoft.VisualStudio.VCProjectEngine.IVCCollection);
        }

        public int Count { get { return _items.Count; } }

        public object Item(object index)
        {
            if (index is string)
            {
                foreach (Served item in _items)
                    if (item.Matches((string)index))
                        return item;
            }
            else
            {
                int i = Convert.ToInt32(index, CultureInfo.InvariantCulture);
                if (i >= 1 && i <= _items.Count)
                    return _items[i - 1];
            }
            if (_nullWhenMissing)
                return null;
            throw new ArgumentException("No item " + index + " in the collection");
        }

        public IEnumerator GetEnumerator() { return _items.Cast<object>().ToList().GetEnumerator(); }
    }

    /// <summary>Paths in the form Visual Studio hands them out (rooted "\tmp\proj\a.c"); either form is accepted.</summary>
    internal static class WinPath
    {
        internal static string Local(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        internal static string Full(string path)
        {
            return Path.GetFullPath(Local(path)).Replace('/', '\\');
        }

        internal static string Combine(string dir, string path)
        {
            return Path.IsPathRooted(Local(path)) ? Full(path) : Full(Path.Combine(Local(dir), Local(path)));
        }

        /// <summary>The directory of a file, ending in '\'.</summary>
        internal static string Dir(string file)
        {
            string full = Full(file);
            return full.Substring(0, full.LastIndexOf('\\') + 1);
        }

        internal static string Relative(string dir, string path)
        {
            string[] from = Full(dir).TrimEnd('\\').Split('\\'), to = Full(path).Split('\\');
            int common = 0;
            while (common < from.Length && common < to.Length - 1 && string.Equals(from[common], to[common], StringComparison.OrdinalIgnoreCase))
                common++;
            return string.Join("\\", Enumerable.Repeat("..", from.Length - common).Concat(to.Skip(common)));
        }

        internal static bool Same(string a, string b)
        {
            return string.Equals(Full(a), Full(b), StringComparison.OrdinalIgnoreCase);
        }
    }
}
