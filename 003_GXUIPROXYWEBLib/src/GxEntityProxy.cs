/*
 * Declares managed views of COM dual interfaces served by an external component, letting .NET code
 * drive an entity proxy, a list of GUID strings and a set of video-compression objects through
 * early-bound vtable calls or IDispatch. Nothing here holds state or runs logic: the
 * runtime-callable wrapper forwards each call, with object parameters crossing as VARIANT, string
 * parameters as BSTR and DateTime as an OLE Automation DATE. No method opts into PreserveSig, so a
 * failing HRESULT from the server surfaces as an exception rather than a return code.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace GXUIPROXYWEBLib
{
    /// <summary>
    /// Members of a ComImport interface map to vtable slots in declaration order, so never reorder,
    /// insert or remove them; the DispIds only govern late-bound calls.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("7429973E-7497-43C4-94DE-98C6716DD9E4")]
    public interface IGxEntityProxy
    {
        /// <summary>
        /// Unlike AddMember, the GUID goes in as a VARIANT, so the marshaler converts whatever
        /// boxed value is given and any type checking falls to the COM server.
        /// </summary>
        [DispId(1)]
        void SetGuid([In, MarshalAs(UnmanagedType.Struct)] object bstrGuid);
        /// <summary>
        /// Both the return value and out_bstrErrorMsg arrive as plain object unboxed from a
        /// VARIANT, so callers test their runtime type before casting.
        /// </summary>
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLastError([MarshalAs(UnmanagedType.Struct)] out object out_bstrErrorMsg);
        [DispId(14)]
        void GetChildrenList([MarshalAs(UnmanagedType.Struct)] out object out_pChildGuid);
        [DispId(0x10)]
        void SetParentEntity([In, MarshalAs(UnmanagedType.Struct)] object bstrGuid);
        [DispId(0x67)]
        void ControlPTZ([In] eGxPTZCommand in_vPTZOperationCode, [In] int in_vParameter1, [In] int in_vParameter2);
        [DispId(0x69)]
        int IsPTZOperationSupported([In] eGxPTZCommand in_vPTZOperationCode);
        [DispId(0x70)]
        void SetVideoQuality([In, MarshalAs(UnmanagedType.Struct)] object in_vBitRate, [In, MarshalAs(UnmanagedType.Struct)] object in_vFrameRate, [In, MarshalAs(UnmanagedType.Struct)] object in_vQuantization);
        [DispId(0x79)]
        void LockPtz([In] bool in_nLock);
        /// <summary>
        /// get_PtzPresetName and set_PtzPresetName share DispId 0x7c because, in IDispatch terms,
        /// they are the get and put halves of one indexed property keyed by in_vPresetID.
        /// Late-bound callers choose the half through the invoke flags, while early-bound calls
        /// reach two separate vtable slots.
        /// </summary>
        [DispId(0x7c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PtzPresetName([In, MarshalAs(UnmanagedType.Struct)] object in_vPresetID);
        [DispId(0x7c)]
        void set_PtzPresetName([In, MarshalAs(UnmanagedType.Struct)] object in_vPresetID, [In, MarshalAs(UnmanagedType.BStr)] string out_pbstrPresetName);
        [DispId(0x7d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PtzPatternName([In, MarshalAs(UnmanagedType.Struct)] object in_vPatternID);
        [DispId(0x7d)]
        void set_PtzPatternName([In, MarshalAs(UnmanagedType.Struct)] object in_vPatternID, [In, MarshalAs(UnmanagedType.BStr)] string out_pbstrPatternName);
        /// <summary>
        /// Each getter and setter pair from here to set_Saturation follows one scheme: the getter
        /// returns an int directly, but the setter takes a VARIANT, so any boxed numeric is
        /// converted by the marshaler before it reaches the server.
        /// </summary>
        [DispId(0x7e)]
        int get_Brigthness();
        [DispId(0x7e)]
        void set_Brigthness([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);
        [DispId(0x7f)]
        int get_Contrast();
        [DispId(0x7f)]
        void set_Contrast([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);
        [DispId(0x80)]
        int get_Hue();
        [DispId(0x80)]
        void set_Hue([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);
        [DispId(0x81)]
        int get_VideoStandard();
        [DispId(0x81)]
        void set_VideoStandard([In, MarshalAs(UnmanagedType.Struct)] object out_pvValue);
        [DispId(0x83)]
        int get_Saturation();
        [DispId(0x83)]
        void set_Saturation([In, MarshalAs(UnmanagedType.Struct)] object out_plValue);
        [DispId(0xc9)]
        void SetMonitorPattern([In] int in_nScreenNumber, [In] int in_nPatternCode, [In] int in_nLayoutNumber);
        [DispId(0xca)]
        void ViewCameraInMonitor([In] int in_nScreenNumber, [In, MarshalAs(UnmanagedType.BStr)] string bstrCameraGuid, [In] int in_nSoftDecInPatternIndex);
        /// <summary>
        /// Takes the list as an IDispatch argument instead of returning one, so the caller supplies
        /// the object and the method itself returns nothing; the passed object must expose
        /// IDispatch for marshaling to succeed.
        /// </summary>
        [DispId(0x191)]
        void GetConnectedDecoders([In, MarshalAs(UnmanagedType.IDispatch)] object pList);
        [DispId(0x192)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUniqueIDVector();
        /// <summary>
        /// DateTime crosses as an OLE Automation DATE, which carries no DateTimeKind, so callers
        /// track for themselves whether a value is UTC or local, both here and in
        /// ConvertLocalTimeToUTC.
        /// </summary>
        [DispId(900)]
        DateTime ConvertUTCToLocalTime([In] DateTime dateDateIn);
        [DispId(0x385)]
        DateTime ConvertLocalTimeToUTC([In] DateTime dateDateIn);
        /// <summary>
        /// The five date parts travel as separate VARIANTs, so each may be any boxed numeric, and
        /// the answer comes back as a bool rather than through an out parameter.
        /// </summary>
        [DispId(0x12)]
        bool IsTimeCover([In, MarshalAs(UnmanagedType.Struct)] object iYear, [In, MarshalAs(UnmanagedType.Struct)] object uiMonth, [In, MarshalAs(UnmanagedType.Struct)] object uiDay, [In, MarshalAs(UnmanagedType.Struct)] object uiHour, [In, MarshalAs(UnmanagedType.Struct)] object uiMinute);
        [DispId(0x85)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PtzAuxName([In, MarshalAs(UnmanagedType.Struct)] object in_vAuxID);
        [DispId(0x85)]
        void set_PtzAuxName([In, MarshalAs(UnmanagedType.Struct)] object in_vAuxID, [In, MarshalAs(UnmanagedType.BStr)] string out_pbstrAuxName);
        [DispId(0x194)]
        void GetAttachedEntityList([In, MarshalAs(UnmanagedType.Struct)] object in_vEntityType, [MarshalAs(UnmanagedType.Struct)] out object out_pvEntityGUIDs);
        [DispId(0x386)]
        bool IsReference();
        [DispId(0x389)]
        bool IsLogical();
        [DispId(0x398)]
        bool BlockDevice([In] int in_nBlockLevel);
        [DispId(0x399)]
        bool UnblockDevice();
        /// <summary>
        /// Reports through three out parameters instead of a return value: the block flag, the
        /// level and a BSTR user GUID. BlockDevice and UnblockDevice, by contrast, report through
        /// their bool result.
        /// </summary>
        [DispId(0x39a)]
        void IsDeviceBlocked(out bool out_pfIsBlock, out int out_pnBlockLevel, [MarshalAs(UnmanagedType.BStr)] out string out_pbstrGuidUser);
        [DispId(0x39e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EffectiveCoverage([In] eGxVideoUsage in_nVideoUsage);
        /// <summary>
        /// Returns a COM interface pointer that the runtime wraps in the declared GxGuidList type;
        /// the marshaler creates that wrapper on each call.
        /// </summary>
        [DispId(0x39f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GxGuidList get_CoverageList([In] eGxVideoUsage in_nVideoUsage);
        [DispId(0x3a0)]
        void RefreshStats();
        /// <summary>
        /// Address and port come back as VARIANT out values rather than typed string and int, so
        /// callers unbox them; the device-level get and set methods use the same VARIANT shape.
        /// </summary>
        [DispId(0x3a5)]
        void GetEncoderMulticastSettings([In] eGxVideoUsage in_eVideoUsage, [MarshalAs(UnmanagedType.Struct)] out object out_pbstrAddress, [MarshalAs(UnmanagedType.Struct)] out object out_pnPort);
        [DispId(0x15)]
        void SetGeoCoordinates([In] double in_dLatitude, [In] double in_dLongitude);
        [DispId(0x196)]
        void GetDeviceMulticastSettings([MarshalAs(UnmanagedType.Struct)] out object out_pbstrAddress, [MarshalAs(UnmanagedType.Struct)] out object out_pnPort);
        [DispId(0x3b1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetArchiverRetentionConfig();
        [DispId(0x3b2)]
        void SetEncoderRetention([In, MarshalAs(UnmanagedType.BStr)] string in_bstrEncoderGuid, [In] uint in_nRetentionPeriod, [In] bool in_vbAutomaticCleanUp);
        /// <summary>
        /// The method is hidden in the type library. It can still be called.
        /// </summary>
        [DispId(0x3f4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int IsCapabilitySupported([In] uint nCaps);
        [DispId(0x3fd)]
        void SetDeviceMulticastSettings([In, MarshalAs(UnmanagedType.Struct)] object in_pbstrAddress, [In, MarshalAs(UnmanagedType.Struct)] object in_nPort);
        [DispId(0x44c)]
        void AddMember([In, MarshalAs(UnmanagedType.BStr)] string bstrMemberToAdd);
        [DispId(0x44d)]
        void RemoveMember([In, MarshalAs(UnmanagedType.BStr)] string bstrMemberToRemove);
        [DispId(0x44e)]
        void GetMembersList([MarshalAs(UnmanagedType.Struct)] out object out_pvEntityGUIDs);
        /// <summary>
        /// The VM sequence members work by index, so a caller reads the count first and then passes
        /// indices to the get, remove and insert methods; the server decides which indices it
        /// accepts, and a rejected one raises an exception.
        /// </summary>
        [DispId(0x4b0)]
        void GetVMSequenceCamerasCount(out int out_pnCount);
        [DispId(0x4b1)]
        void RemoveVMSequenceCamera([In] int in_nIndex);
        [DispId(0x4b2)]
        void GetVMSequenceCamera([In] int in_nIndex, [MarshalAs(UnmanagedType.BStr)] out string out_bstrCameraGuid, out int out_pnDwell, out int out_pnCommandType, out int out_pnCommandValue, out int out_pnAuxNumber, out int out_pnAuxState);
        /// <summary>
        /// Takes the same six fields that GetVMSequenceCamera returns, in the same order, so an
        /// entry that has been read can be written back by passing its values straight through.
        /// </summary>
        [DispId(0x4b3)]
        void InsertVMSequenceCamera([In] int in_nIndex, [In, MarshalAs(UnmanagedType.BStr)] string in_bstrCameraGuid, [In] int in_nDwell, [In] int in_nCommandType, [In] int in_nCommandValue, [In] int in_nAuxNumber, [In] int in_nAuxState);
    }

    /// <summary>
    /// This and the compression interfaces below each declare only SaveCompressionChanges at DispId
    /// 20 and differ solely by GUID. Casting a COM object to one of them makes the runtime
    /// QueryInterface for that GUID, so the cast throws InvalidCastException when the object does
    /// not implement that interface.
    /// </summary>
    [ComImport, Guid("38EC5B23-34CF-43B2-99E5-01CC02C95050"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxLantedorMpeg4VideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("7D6FEA16-E69A-4D1C-B4DE-80CEACA0D02A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxIQeyeH264VideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("6079ABBF-7A6D-4A3F-A8C1-3D124E45A461"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxGEMpeg4VideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("0C477334-DC52-44C0-8ACC-7BEF71742587")]
    public interface IGxLantedorH264VideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("6485FCB4-E89A-4DC6-9378-719A583F83D1")]
    public interface IGxJpegVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    /// <summary>
    /// Deriving from IEnumerable lets foreach work on the managed wrapper; the redeclared
    /// GetEnumerator below supplies the COM-side binding.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("A4EE1F85-96A2-49A4-A5BE-C66AB6CAFFD9")]
    public interface IGxGuidList : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator, and new hides the inherited declaration so that this
        /// member is the one bound to the vtable.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(2)]
        void Insert([In, MarshalAs(UnmanagedType.BStr)] string bstrGuid);
        [DispId(3)]
        void Erase([In, MarshalAs(UnmanagedType.BStr)] string bstrGuid);
        /// <summary>
        /// Reports through an out bool instead of a return value, so callers read pbFound after the
        /// call; Insert and Erase identify entries by the same BSTR GUID text.
        /// </summary>
        [DispId(4)]
        void Find([In, MarshalAs(UnmanagedType.BStr)] string bstrGuid, out bool pbFound);
        [DispId(5)]
        void EraseAll();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("B72D7452-B32B-4ABC-B61F-7D3C7809803C")]
    public interface IGxJpegMotionVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("7F40AC75-F97F-4B9F-8C77-9F78745BABE2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxLantedorMjpegVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("F3F1DB59-29D2-4450-98A6-8A37D7068714"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxGEJpeg2000VideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("4610F962-44D7-4935-9259-944493B7AB61"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxIQeyeMjpegVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("2732AB67-9B1A-48B0-8C16-01CF0F246F76")]
    public interface IGxGEWaveletVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }

    [ComImport, Guid("AD27D3CF-EC0F-4434-ABC8-09BE3F7832D3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGxIPixJpegVideoCompression
    {
        [DispId(20)]
        void SaveCompressionChanges();
    }
}
