/*
 * COM interop host object exposing Execute and a Collection property that returns IComCollection,
 * which links hosts to that collection interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[TypeIdentifier]
[Guid("000208DA-0000-0000-C000-000000000046")]
public interface IComHost
{
    /// <summary>
    /// LCIDConversion(3) places the locale ID after func, param1 and param2.
    /// </summary>
    [LCIDConversion(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(277)]
    void Execute([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object func, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object param1, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object param2);

    [DispId(494)]
    IComCollection Collection
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(494)]
        get;
    }
}
