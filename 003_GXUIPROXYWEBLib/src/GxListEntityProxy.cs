/*
 * Declares managed views of COM interfaces so .NET code can call into a COM library: an enumerable
 * list of entities, several per-codec video compression settings objects and a list of strings. No
 * member has a managed body, so each call is passed by the runtime to the COM object behind the
 * reference. Each GUID is used to obtain the matching interface, and member declaration order sets
 * the slots used by early-bound calls. DispId values serve late-bound IDispatch callers, so GUIDs,
 * member order, signatures and DispIds must all match what the COM library defines.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace GXUIPROXYWEBLib
{
    /// <summary>
    /// Entity list that also implements IEnumerable, so a managed caller can walk it directly with
    /// foreach.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("6DD673A4-FAA1-42A5-AC78-2B253E7AAC30")]
    [ComImport]
    public interface IGxListEntityProxy : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM id for a new enumerator. The custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator, and 'new' hides the inherited IEnumerable
        /// version so that foreach reaches this COM-backed one.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// The identifier goes in as a VARIANT, and the resulting item comes back through the out
        /// parameter as an IDispatch reference typed as object, so the caller must cast it or use
        /// late binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Add([In][MarshalAs(UnmanagedType.Struct)] object guid, [Out][MarshalAs(UnmanagedType.IDispatch)] out object ppItem);
        /// <summary>
        /// The index is passed as a VARIANT, so the COM side decides which value types it accepts.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Struct)][In] object index);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
        /// <summary>
        /// Both the return value and the message come back as VARIANTs typed as object, so the
        /// caller must check their runtime types before using them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        object GetLastError([Out][MarshalAs(UnmanagedType.Struct)] out object out_bstrErrorMsg);
    }

    /// <summary>
    /// This and each compression interface below expose SaveCompressionChanges at DispId 20, so a
    /// late-bound caller can call it by the same id on any of these codecs.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("6E3AC443-7A28-4C22-8EF2-9D0B828E2121")]
    [ComImport]
    public interface IGxOpenVideoH264VideoCompression
    {
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("507C8768-F697-4914-BEE6-F3000CA0F894")]
    public interface IGxPanasonicMjpegVideoCompression
    {
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0665B7F0-B2FD-456A-8474-55AD26012055")]
    public interface IGxPanasonicMpeg4VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [Guid("93FA4F43-FBFF-4CF6-9C45-2403565FD30E")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IGxPelcoH264VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("BB9B4626-193A-4C9E-9B68-3344F93A13CB")]
    public interface IGxPelcoMpeg4VideoCompression
    {
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }

    [Guid("E08EEE4A-1758-4A4B-9C11-41E59AFA0D1D")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxSiemensMjpegVideoCompression
    {
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("69194827-D2D0-4D75-83E5-68AA0AF19FA5")]
    [ComImport]
    public interface IGxSiemensMpeg2VideoCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [Guid("1FF58819-475B-4AC4-A0E8-63F01284D172")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IGxSiemensMpeg4VideoCompression
    {
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// Besides saving at DispId 20, this interface and the Sony MPEG-4 one add a bitrate-control
    /// query at DispId 1 and a switch at DispId 2.
    /// </summary>
    [ComImport]
    [Guid("84E96F6D-8ADF-4440-AC96-C42D567F62D3")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxSonyH264VideoCompression
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsBitrateControlled();
        /// <summary>
        /// The switch and the query at DispId 1 form a pair; SaveCompressionChanges appears
        /// separately, so a change may need saving to take effect.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnableBitrateControl([In] bool fValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C11EC4DF-4157-4B12-A846-311BDD29F804")]
    [ComImport]
    public interface IGxSonyMjpegVideoCompression
    {
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCompressionChanges();
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("64EEF772-BA88-41E5-BDD0-D5E7AD5B193F")]
    [ComImport]
    public interface IGxSonyMpeg4VideoCompression
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsBitrateControlled();
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnableBitrateControl([In] bool fValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// String list whose entries cross as BSTRs. Its DispIds start at 2, matching the numbering of
    /// the entity list.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("346445A4-0E14-4EB9-86D7-3D10EEC810DC")]
    public interface IGxStringList
    {
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Insert([In][MarshalAs(UnmanagedType.BStr)] string bstrGuid);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Erase([MarshalAs(UnmanagedType.BStr)][In] string bstrGuid);
        /// <summary>
        /// Presence is reported through the out flag rather than a return value, so the caller
        /// reads pbFound after the call.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Find([In][MarshalAs(UnmanagedType.BStr)] string bstrGuid, out bool pbFound);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void EraseAll();
    }
}
