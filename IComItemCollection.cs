/*
 * COM interop item container with a read-write Name, a read-only Parent ComItem, LookupItem
 * returning an IDispatch object, and a two-index accessor returning ComItem.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[TypeIdentifier]
[Guid("000208D8-0000-0000-C000-000000000046")]
[ComImport]
public interface IComItemCollection
{
    /// <summary>
    /// Name is marshaled as a BSTR in both the getter and the setter.
    /// </summary>
    [DispId(110)]
    string Name
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(110)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        [DispId(110)]
        set;
    }

    [DispId(238)]
    ComItem Parent
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(238)]
        get;
    }

    /// <summary>
    /// The locale ID is inserted after func, and the result comes back as IDispatch.
    /// </summary>
    [LCIDConversion(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [DispId(1060)]
    object LookupItem([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object func);

    /// <summary>
    /// Read-only indexer in which index1 is required and index2 is optional, both passed as
    /// VARIANTs.
    /// </summary>
    [DispId(197)]
    ComItem this[[In] [MarshalAs(UnmanagedType.Struct)] object index1, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object index2]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(197)]
        get;
    }
}
