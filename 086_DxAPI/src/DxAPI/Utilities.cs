/*
 * Invokes an instance method by name on a type loaded at run time from an assembly file, and
 * returns null when loading, type lookup or the call fails.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;

namespace DxAPI;

public class Utilities
{
	public Utilities()
	{
	}

	public static object RunClassMethod(string dllName, string className, string methodName, object[] parameters)
	{
		Assembly assembly = null;
		try
		{
			assembly = Assembly.LoadFrom(dllName);
		}
		catch (Exception)
		{
			return null;
		}
		if ((object)assembly != null)
		{
			Type type = null;
			try
			{
				type = assembly.GetType(className);
			}
			catch (Exception ex)
			{
				// TRACE is defined at the top of the file, so this Trace.WriteLine call is
				// compiled in.
				Trace.WriteLine("EXCEPTION OUTPUT\n" + ex.Message + "\n" + ex.InnerException);
				return null;
			}
			if ((object)type != null)
			{
				// The type needs a public parameterless constructor; exceptions thrown while
				// constructing it are not caught here.
				object obj = Activator.CreateInstance(type);
				if (obj == null)
				{
					return null;
				}
				object result = null;
				try
				{
					result = type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, obj, parameters);
				}
				catch (Exception)
				{
					return null;
				}
				return result;
			}
		}
		return null;
	}
}
