/*
 * Dispatch-only COM interface with one read-write DisplayName string, marshaled as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[TypeIdentifier]
[Guid("00020849-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface IComTextItem
{
    /// <summary>
    /// Both accessors are marked PreserveSig, so their declared signatures are used as they stand
    /// rather than being rewritten around an HRESULT return.
    /// </summary>
    [DispId(138)]
    string DisplayName
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(138)]
        get;
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(138)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }
}
