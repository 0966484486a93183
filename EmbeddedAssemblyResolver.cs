/*
 * Answers AppDomain ResourceResolve requests that come from this class's own assembly, once
 * RegisterResolver has attached the handler. The first request builds, under a lock, a map from
 * resource names to lazily loaded assemblies, parsed from a delimited resource string. Each loader
 * resolves its assembly once and prefers one that is already loaded. Requests from other
 * assemblies, unknown names and nested requests on the resolving thread get null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class EmbeddedAssemblyResolver
{
    private sealed class LazyAssembly
    {
        private readonly string assemblyName;

        private volatile Assembly assembly;

        internal LazyAssembly(string name)
        {
            assemblyName = name;
        }

        /// <summary>
        /// Double-checked lazy load: the volatile field lets the unlocked first check see a
        /// published assembly, and the locked second check stops two threads from both loading. If
        /// loading throws, the field stays null and a later call tries again.
        /// </summary>
        internal Assembly GetAssembly()
        {
            if (assembly == null)
            {
                lock (this)
                {
                    if (assembly == null)
                    {
                        assembly = LoadAssembly(assemblyName);
                    }
                }
            }

            return assembly;
        }

        /// <summary>
        /// Falls back to Assembly.Load by name only when AssemblyLocator.FindLoadedAssembly returns null.
        /// </summary>
        private static Assembly LoadAssembly(string name)
        {
            Assembly located = AssemblyLocator.FindLoadedAssembly(name);
            if (located != null)
            {
                return located;
            }

            return Assembly.Load(name);
        }
    }

    private static readonly Assembly ownAssembly;

    private static volatile Dictionary<string, LazyAssembly> assemblyMap;

    /// <summary>
    /// Per-thread guard against re-entry: a load started inside ResolveByName can raise
    /// ResourceResolve again on the same thread, and that nested request gets null.
    /// </summary>
    [ThreadStatic]
    private static bool isResolving;

    static EmbeddedAssemblyResolver()
    {
        ownAssembly = typeof(EmbeddedAssemblyResolver).Assembly;
    }

    internal static void RegisterResolver()
    {
        AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
    {
        if (args.RequestingAssembly != ownAssembly)
        {
            return null;
        }

        if (isResolving)
        {
            return null;
        }

        return ResolveByName(args.Name);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly ResolveByName(string name)
    {
        isResolving = true;
        try
        {
            EnsureMap();
            if (!assemblyMap.TryGetValue(name, out var value))
            {
                return null;
            }

            return value.GetAssembly();
        }
        finally
        {
            // Cleared in finally so an exception while building the map or loading cannot leave
            // this thread's guard set.
            isResolving = false;
        }
    }

    private static void EnsureMap()
    {
        if (assemblyMap != null)
        {
            return;
        }

        lock (ownAssembly)
        {
            if (assemblyMap != null)
            {
                return;
            }

            // Entries are separated by ':' and the parts of each entry by '|'. The first part
            // names the assembly and every further part is a key mapped to the same LazyAssembly,
            // e.g. "A|x|y:B|z" maps x and y to A and z to B. Dictionary.Add throws on a duplicate
            // key, which leaves assemblyMap null.
            string[] entries = ResourceStrings.GetString(23521701).Split(':');
            Dictionary<string, LazyAssembly> dictionary = new Dictionary<string, LazyAssembly>(57, StringComparer.Ordinal);
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('|');
                LazyAssembly lazyAssembly = new LazyAssembly(parts[0]);
                int count = parts.Length;
                for (int j = 1; j != count; j++)
                {
                    string key = parts[j];
                    dictionary.Add(key, lazyAssembly);
                }
            }

            // Published only after the map is fully built, so the unlocked check at the top never
            // sees a partial map.
            assemblyMap = dictionary;
        }
    }
}
