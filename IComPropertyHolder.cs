/*
 * Dispatch-only COM interface whose single Reference property returns an IComDocument, with its
 * getter marked PreserveSig.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeIdentifier]
[Guid("000208CF-0000-0000-C000-000000000046")]
public interface IComPropertyHolder
{
    [DispId(7)]
    IComDocument Reference
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }
}
