/*
 * Defines a sealed exception type with only the default and message constructors.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000E")]
internal sealed class CacheException : Exception
{
    public CacheException()
    {
    }
    public CacheException(string message) : base(message)
    {
    }
}
