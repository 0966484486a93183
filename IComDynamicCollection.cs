/*
 * COM interop view of an enumerable collection. Its Invoke call returns an IComHost, with a locale
 * ID appended after func, and DefaultMember names _Default.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport]
[TypeIdentifier]
[DefaultMember("_Default")]
[Guid("000208DB-0000-0000-C000-000000000046")]
public interface IComDynamicCollection : IEnumerable
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(181)]
    [LCIDConversion(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IComHost Invoke([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object func);
}
