/*
 * Declares managed views of COM classes and interfaces for video-compression settings and alarm
 * data, so .NET code can create the native objects and call them through the runtime's COM
 * interop. The classes are creatable coclasses whose extern methods have no managed body; each
 * call is routed by the runtime to the native object through the interface that declares the
 * method. Every interface except the recipient list is dual, so its members can be reached either
 * by vtable slot or by DispId through IDispatch. The recipient list is IUnknown-only and can be
 * reached only by vtable. GUIDs, member order and DispIds must all match the native type library,
 * because COM finds types by GUID and methods by position or DISPID.
 */
namespace GXUIPROXYWEBLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM sees the
    /// object only through the interfaces it lists. FCanCreate with ComImport lets `new` create the
    /// native object by this GUID through CoCreateInstance.
    /// </summary>
    [Guid("BDB63E3B-ADE4-4B7F-9000-10BF782B9C92"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
    public class GxVCSMpeg2VideoCompressionClass : IGxVCSMpeg2VideoCompression, GxVCSMpeg2VideoCompression
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime leaves the body to the interop layer. DispId 20
        /// is the value every SaveCompressionChanges in this file uses, and it must agree with the
        /// native DISPID for late-bound calls to land here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }

    [Guid("00A6CCF1-5783-4D87-AF57-93EEE9392E87"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class GxVCSMpeg4VideoCompressionClass : IGxVCSMpeg4VideoCompression, GxVCSMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }

    [Guid("819DE510-B8D5-466B-B118-AB240A00F3CF"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport]
    public class GxVSIPMpeg4VideoCompressionClass : IGxVSIPMpeg4VideoCompression, GxVSIPMpeg4VideoCompression
    {
        /// <summary>
        /// Unlike the MPEG-2 class, this one also exposes bitrate control at DispIds 1 and 2, the
        /// same pair the generic and the other MPEG-4 bitrate-capable classes use.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsBitrateControlled();
        /// <summary>
        /// By default, a C# bool in a COM method is marshaled as VARIANT_BOOL, so true crosses as
        /// -1 and false as 0.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableBitrateControl([In] bool fValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }

    /// <summary>
    /// Only the bitrate pair is declared, with no save method at DispId 20, so code holding this
    /// type has no SaveCompressionChanges to call.
    /// </summary>
    [Guid("15C8A2C0-53A9-4CA3-866C-E22D1E16999E"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
    public class GxVideoCompressionClass : IGxVideoCompression, GxVideoCompression
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsBitrateControlled();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableBitrateControl([In] bool fValue);
    }

    [Guid("C50C2D89-D039-446C-A158-A91467855261"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class GxVivotekMjpegVideoCompressionClass : IGxVivotekMjpegVideoCompression, GxVivotekMjpegVideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void SaveCompressionChanges();
    }

    [Guid("945719CC-FFA0-46AF-B96B-3D3E06A207B5"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
    public class GxVivotekMpeg4VideoCompressionClass : IGxVivotekMpeg4VideoCompression, GxVivotekMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern bool IsBitrateControlled();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern void EnableBitrateControl([In] bool fValue);
        /// <summary>
        /// The attribute order differs from the neighbouring classes but has no effect; the DispId
        /// alone identifies the save call.
        /// </summary>
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveCompressionChanges();
    }

    /// <summary>
    /// InterfaceIsDual plus the FDual and FDispatchable flags let callers choose between the
    /// early-bound vtable and IDispatch::Invoke with DispId 20.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("3DF4C3BC-657E-4DA0-AC2B-8E66DE178837"), ComImport]
    public interface IGxActiMpeg4VideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("1A82228F-8C78-4093-995B-47B6CBF43F72"), ComImport]
    public interface IGxAlarmData
    {
        /// <summary>
        /// DispIds 1 to 4 follow declaration order; reordering these members would shift the vtable
        /// slots the native object expects.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateInstance();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Destroy();
        /// <summary>
        /// BStr marshaling copies the returned BSTR into a managed string and frees the native
        /// buffer, so callers get an ordinary string.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SaveToXml();
        /// <summary>
        /// The managed string is passed in as a BSTR for the duration of the call; which XML the
        /// native object accepts is decided on the native side.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LoadFromXml([In, MarshalAs(UnmanagedType.BStr)] string bstrXml);
    }

    /// <summary>
    /// With InterfaceIsIUnknown and no DispIds, this interface cannot be called through IDispatch.
    /// Its four methods take the vtable slots right after the three IUnknown methods, in
    /// declaration order.
    /// </summary>
    [Guid("D77143B6-26FA-4361-BED7-FD57052403EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface IGxAlarmRecipientList
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetBroadcastMode([In] eGxAlarmBroadcastMode nBroadcastMode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSequentialTimeOut([In] int nTimeoutInSec);
        /// <summary>
        /// Nothing on the managed side checks the recipient string's format or the priority's
        /// range; both pass straight through as a BSTR and a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddRecipient([In, MarshalAs(UnmanagedType.BStr)] string bstrGuidRecipient, [In] int nPriority);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Reset();
    }

    /// <summary>
    /// With save as its only method, SaveCompressionChanges takes the first slot after the three
    /// IUnknown and four IDispatch methods, at vtable index 7 counting from zero.
    /// </summary>
    [Guid("2A8DD196-1528-4335-AE1E-78B932EE3901"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
    public interface IGxArecontH264VideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("03EFD426-0688-4AD3-95ED-7D9875F25A53"), ComImport]
    public interface IGxArecontMjpegVideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("8E2F1874-2E55-4CCE-9E95-E5C1310F15C4"), ComImport]
    public interface IGxAxisH264VideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    [Guid("048E4F8E-0F22-4509-9BCF-F80A533FE6E9"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), ComImport]
    public interface IGxAxisJpegVideoCompression
    {
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// Same shape as the other single-method compression interfaces; only the GUID distinguishes
    /// it, so a wrong GUID makes the QueryInterface cast fail rather than call the wrong object.
    /// </summary>
    [Guid("8C8C6748-F898-4C29-8DE7-1A0A0694467C"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
    public interface IGxAxisMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        void SaveCompressionChanges();
    }
}
