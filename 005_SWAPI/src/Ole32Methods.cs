/*
 * Binds ole32's CoCreateInstance so managed code can create a COM object from a class GUID and get
 * it back as IUnknown.
 */
using System;
using System.Runtime.InteropServices;

namespace SW_API;

internal class Ole32Methods
{
    /// <summary>
    /// The uint return is the HRESULT, where zero means success; the created object comes back in
    /// pointer.
    /// </summary>
    [DllImport("ole32.Dll", EntryPoint = "CoCreateInstance")]
    public static extern uint CoCreateInstance(
        ref Guid guid,
        [MarshalAs(UnmanagedType.IUnknown)] object inner,
        uint context,
        ref Guid uuid,
        [MarshalAs(UnmanagedType.IUnknown)] out object pointer);
}
