/*
 * COM interop view of an enumerable IDispatch collection, with an invocable method and a read-only
 * indexer that both return IDispatch objects.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[Guid("000208D7-0000-0000-C000-000000000046")]
[TypeIdentifier]
public interface IComCollection : IEnumerable
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(181)]
    [LCIDConversion(4)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Invoke([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object func, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object param1, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object param2, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object param3);

    [DispId(170)]
    object this[[In] [MarshalAs(UnmanagedType.Struct)] object index]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(170)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
    }
}
