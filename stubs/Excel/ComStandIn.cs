// Stand-in for COM's late binding between Excel's objects and their interfaces (part of the Excel
// stand-in). Any interface cast succeeds, as QueryInterface on an Excel object would; a call goes
// to the member of the object with the same DispId, or else the same name.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Microsoft.Office.Interop.Excel
{
	internal sealed class ComStandIn : RealProxy, IRemotingTypeInfo
	{
		private readonly object target;

		private ComStandIn(object target) : base(typeof(MarshalByRefObject))
		{
			this.target = target;
		}

		public string TypeName { get; set; }

		/// <summary>
		/// Wraps the stand-in's own objects; values pass as they are.
		/// </summary>
		internal static object Wrap(object value)
		{
			if (value == null || value.GetType().Assembly != typeof(ComStandIn).Assembly || value.GetType().IsEnum) { return value; }
			return new ComStandIn(value).GetTransparentProxy();
		}

		/// <summary>
		/// An omitted argument (Missing) arrives as null.
		/// </summary>
		internal static object Unwrap(object value)
		{
			if (value is Missing) { return null; }
			ComStandIn proxy = value != null && RemotingServices.IsTransparentProxy(value) ? RemotingServices.GetRealProxy(value) as ComStandIn : null;
			return proxy == null ? value : proxy.target;
		}

		public bool CanCastTo(Type fromType, object o)
		{
			return true;
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			try
			{
				MethodInfo method = Find((MethodInfo)call.MethodBase);
				object[] args = call.Args.Select(Unwrap).ToArray();
				return new ReturnMessage(Wrap(method.Invoke(target, args)), null, 0, call.LogicalCallContext, call);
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

		private MethodInfo Find(MethodInfo called)
		{
			string prefix = called.IsSpecialName ? called.Name.Substring(0, 4) : "";
			int? id = GetDispId(called);
			string name = called.Name.Substring(prefix.Length);
			foreach (MethodInfo m in target.GetType().GetMethods())
			{
				if (!m.Name.StartsWith(prefix) || (prefix == "" && m.IsSpecialName)) { continue; }
				if (id != null ? GetDispId(m) == id : m.Name.Substring(prefix.Length) == name) { return m; }
			}
			throw new MissingMemberException(target.GetType().Name, called.Name);
		}

		/// <summary>
		/// The DispId of a method or of the property it is an accessor of.
		/// </summary>
		private static int? GetDispId(MethodInfo method)
		{
			DispIdAttribute attribute = method.GetCustomAttribute<DispIdAttribute>();
			if (attribute == null && method.IsSpecialName)
			{
				PropertyInfo property = method.DeclaringType.GetProperties().FirstOrDefault(p => p.GetGetMethod() == method || p.GetSetMethod() == method);
				attribute = property?.GetCustomAttribute<DispIdAttribute>();
			}
			return attribute?.Value;
		}
	}
}
