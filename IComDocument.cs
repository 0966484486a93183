/*
 * COM interop declaration of a document-like IDispatch object whose members are reached by DispId.
 * The TypeIdentifier and Guid attributes let this local declaration be matched by type equivalence
 * to the interface with the same GUID. Each property's getter and setter share one DispId. Members
 * marked LCIDConversion receive a locale ID that the marshaler inserts at the given zero-based
 * argument position.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[TypeIdentifier]
[Guid("000208D6-0000-0000-C000-000000000046")]
public interface IComDocument
{
    /// <summary>
    /// The locale ID goes third, after func and options.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [LCIDConversion(2)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [DispId(23)]
    object Evaluate([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object func, [In] [Optional] AxisGroupKind options);

    [DispId(81)]
    IComTextItem Details
    {
        [LCIDConversion(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(81)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    /// <summary>
    /// Two-index accessor. Both get and set use DispId 52 and place the locale ID third, after
    /// index1 and index2.
    /// </summary>
    [DispId(52)]
    object this[[In] [Optional] [MarshalAs(UnmanagedType.Struct)] object index1, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object index2]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [LCIDConversion(2)]
        [DispId(52)]
        [return: MarshalAs(UnmanagedType.Struct)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: Optional]
        [LCIDConversion(2)]
        [DispId(52)]
        [param: In]
        [param: MarshalAs(UnmanagedType.Struct)]
        set;
    }

    /// <summary>
    /// LCIDConversion(0) puts the locale ID first in both accessors.
    /// </summary>
    [DispId(54)]
    bool IsEnabled
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [LCIDConversion(0)]
        [DispId(54)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [LCIDConversion(0)]
        [DispId(54)]
        set;
    }

    /// <summary>
    /// The locale ID follows the single func argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [LCIDConversion(1)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [DispId(68)]
    object Render([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object func);

    /// <summary>
    /// Typed as the ChartKind enum. Neither accessor carries LCIDConversion, so no locale ID is
    /// added; the same holds for Configuration below.
    /// </summary>
    [DispId(1400)]
    ChartKind Options
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1400)]
        get;
        [param: In]
        [DispId(1400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        set;
    }

    [DispId(202)]
    RowColumnKind Configuration
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(202)]
        get;
        [param: In]
        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        set;
    }

    /// <summary>
    /// Takes a ComItem marshaled as an interface pointer and an optional value, with no locale ID
    /// inserted.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1413)]
    void AttachHandler([In, MarshalAs(UnmanagedType.Interface)] ComItem item, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object value);
}
