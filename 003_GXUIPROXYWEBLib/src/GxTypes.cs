/*
 * Declares the enums that the event and method signatures use, and the video-compression
 * interfaces, each a dual interface paired with a coclass interface. CoClassAttribute lets C# code
 * write new on a coclass interface, which creates the named ...Class type and returns it as that
 * interface. Early-bound calls then go through the vtable, while late-bound callers use the
 * DispIds.
 */
using System.Runtime.InteropServices;

namespace GXUIPROXYWEBLib
{
    // The enums, coclass interfaces and default interfaces that the declarations of the other
    // files name. Their members are those the other files use; the GUIDs are placeholders.
    public enum eGxPTZCommand
    {
    }

    public enum eGxAlarmBroadcastMode
    {
    }

    /// <summary>
    /// Declares no named values, so any int converts to it by cast, as the example does, and
    /// ToString prints the bare number.
    /// </summary>
    public enum eGxAlarmStatus
    {
    }

    public enum eGxAlarmAckType
    {
    }

    /// <summary>
    /// Has no CoClassAttribute, so unlike the compression coclass interfaces below it cannot be the
    /// target of new; it only inherits IGxGuidList.
    /// </summary>
    [ComImport, Guid("AE1EB993-8019-4899-85BE-BE9D9BCAE8A2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface GxGuidList : IGxGuidList
    {
    }

    /// <summary>
    /// InterfaceIsDual places the methods in vtable slots after IDispatch's, in declaration order,
    /// so inserting or reordering declarations changes which server method an early-bound call
    /// reaches.
    /// </summary>
    [ComImport, Guid("E743A71B-1E1B-43CB-83CF-9B2A34FB5987"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGxVCSMpeg2VideoCompression
    {
        /// <summary>
        /// DispId 20 names SaveCompressionChanges in every interface here that declares it.
        /// </summary>
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("603BAC81-5A80-4C92-8861-9E90239F3F19"), CoClass(typeof(GxVCSMpeg2VideoCompressionClass))]
    public interface GxVCSMpeg2VideoCompression : IGxVCSMpeg2VideoCompression
    {
    }

    [ComImport, Guid("65AA9804-9031-4948-8452-894393F4AEDC"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGxVCSMpeg4VideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("2BC2A6F6-24B5-4D01-83B1-8ED479DB0BA8"), CoClass(typeof(GxVCSMpeg4VideoCompressionClass))]
    public interface GxVCSMpeg4VideoCompression : IGxVCSMpeg4VideoCompression
    {
    }

    [ComImport, Guid("28527539-817F-441E-B76D-C0569EF24246"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGxVSIPMpeg4VideoCompression
    {
        [DispId(1)]
        bool IsBitrateControlled();
        /// <summary>
        /// A bool parameter of a COM interface method is marshaled as VARIANT_BOOL.
        /// </summary>
        [DispId(2)]
        void EnableBitrateControl([In] bool fValue);
        /// <summary>
        /// Declared third, so its vtable slot differs from that in the interfaces that declare
        /// SaveCompressionChanges alone, while DispId 20 stays the same for late-bound calls.
        /// </summary>
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("7E08AF02-F28A-4A38-B85F-84F30DC9F4FD"), CoClass(typeof(GxVSIPMpeg4VideoCompressionClass))]
    public interface GxVSIPMpeg4VideoCompression : IGxVSIPMpeg4VideoCompression
    {
    }

    /// <summary>
    /// Has the two bitrate methods at DispIds 1 and 2 but no SaveCompressionChanges.
    /// </summary>
    [ComImport, Guid("0D2D3F9B-8467-4419-856D-AF5F70FC5458"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGxVideoCompression
    {
        [DispId(1)]
        bool IsBitrateControlled();
        [DispId(2)]
        void EnableBitrateControl([In] bool fValue);
    }

    [ComImport, Guid("158A93D9-B653-4E05-8048-B29766CB0D19"), CoClass(typeof(GxVideoCompressionClass))]
    public interface GxVideoCompression : IGxVideoCompression
    {
    }

    [ComImport, Guid("C62A6DA6-0B4E-463D-9BAF-4B02078F357C"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGxVivotekMjpegVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("88FD5030-288A-43EB-9D06-2AFFFB53A991"), CoClass(typeof(GxVivotekMjpegVideoCompressionClass))]
    public interface GxVivotekMjpegVideoCompression : IGxVivotekMjpegVideoCompression
    {
    }

    [ComImport, Guid("132BDD66-93A8-4A0D-9D90-B6C5188AD9EC"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGxVivotekMpeg4VideoCompression
    {
        [DispId(1)]
        bool IsBitrateControlled();
        [DispId(2)]
        void EnableBitrateControl([In] bool fValue);
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("096FD919-0F8C-4625-B3EC-16C7F8F29C22"), CoClass(typeof(GxVivotekMpeg4VideoCompressionClass))]
    public interface GxVivotekMpeg4VideoCompression : IGxVivotekMpeg4VideoCompression
    {
    }
}
