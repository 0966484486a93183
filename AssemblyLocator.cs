using System;
using System.Reflection;

/// <summary>
/// Finds an assembly that is already loaded in this domain under the requested full name.
/// </summary>
internal static class AssemblyLocator
{
    internal static Assembly FindLoadedAssembly(string name)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (string.Equals(assembly.FullName, name, StringComparison.Ordinal))
            {
                return assembly;
            }
        }

        return null;
    }
}
