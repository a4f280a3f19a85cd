/*
 * Declares the COM interop types for receiving events from the UI proxy's objects. The
 * dispatch-only source interfaces list the methods the server calls on a client's sink, and there
 * is one delegate type per method of _IGxUIProxyVBEvents. The managed _Event interfaces present
 * those methods as .NET events. A client subscribes by adding handlers to an _Event interface, and
 * ComEventInterfaceAttribute names the provider type created over the COM object for that. The
 * server reaches the sink only through IDispatch, so the DispIds and parameter lists of the source
 * interfaces must agree with the server, and the delegates must agree with them.
 */
using System;
using System.Runtime.InteropServices;

namespace GXUIPROXYWEBLib
{
    // The source (outgoing) interfaces of the UI proxy's coclasses, the delegates of their events
    // and the event interfaces that bind them to their event providers. The GUIDs are placeholders:
    // the type library's own GUIDs are not available.
    [ComImport, Guid("213643EF-D6FE-43E7-B0EA-4B6270C466FA"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IGxUIProxyVBEvents
    {
        /// <summary>
        /// The server calls each method by DispId through IDispatch::Invoke, not by name. Renaming
        /// a method therefore does not affect dispatch, but changing a number routes the server's
        /// calls to a different method or to none.
        /// </summary>
        [DispId(1)] void OnLogon();
        [DispId(2)] void OnLogoff();
        [DispId(3)] void OnError(int errorCode, string errorText);
        [DispId(4)] void OnStartRecording(string entityGuid);
        [DispId(5)] void OnStopRecording(string entityGuid);
        /// <summary>
        /// Arguments arrive by position as VARIANTs and are converted to these parameter types, so
        /// reordering the parameters would mismatch values or types, for instance entityGuid's
        /// string landing in an int parameter.
        /// </summary>
        [DispId(6)] void OnEvent(int eventType, string entityGuid, int entityType, string eventData, int eventParam);
        [DispId(7)] void OnModify(string entityGuid, int entityType);
        /// <summary>
        /// An object parameter takes the VARIANT unconverted; a COM object in it reaches the
        /// handler as a runtime-callable wrapper that the handler must cast.
        /// </summary>
        [DispId(8)] void OnAddEntity(object entity);
        [DispId(9)] void OnRemoveEntity(string entityGuid, int entityType, string entityName);
        [DispId(10)] void OnFOSTryConnect(string serverName, int attempt);
        [DispId(11)] void OnFOSStatusConnect(string serverName, int status);
        [DispId(12)] void OnFOSCancelConnect(bool cancelled);
        [DispId(13)] void OnFederationLogon();
        /// <summary>
        /// The COM DATE argument becomes a DateTime of Kind Unspecified, so the event itself does
        /// not say whether timestamp is local or universal time.
        /// </summary>
        [DispId(14)] void OnAlarmStatus(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp);
        [DispId(15)] void OnFederationLogoff();
        [DispId(16)] void OnDataFromPTZ(string cameraGuid, string data);
        /// <summary>
        /// OnAlarmStatusEx repeats the six parameters of OnAlarmStatus and appends ackType and
        /// ackValue; OnAlarmStatusEx2 at DispId 21 appends detail and description to those eight.
        /// Each has its own DispId and delegate, so a subscriber to one of them receives none of
        /// the calls made to the others.
        /// </summary>
        [DispId(17)] void OnAlarmStatusEx(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue);
        [DispId(18)] void OnGetPtzPosition(string cameraGuid, float pan, float tilt, float zoom, int result);
        [DispId(19)] void OnSendStatus(int status, string message);
        [DispId(20)] void OnArchiverDiskGroupStats(string archiverGuid, object stats);
        [DispId(21)] void OnAlarmStatusEx2(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue, string detail, string description);
        [DispId(22)] void OnGetMonitorPattern(object pattern);
        [DispId(23)] void OnGetMonitorContent(object content);
        [DispId(24)] void OnUserInactive();
        [DispId(25)] void OnGetLastManualBackupTime(object backupTime);
        /// <summary>
        /// Same archiverGuid as DispId 20, but stats arrives here as a string rather than an
        /// untyped object, so the two handlers receive different types.
        /// </summary>
        [DispId(26)] void OnArchiverDiskGroupStatsEx(string archiverGuid, string stats);
        [DispId(27)] void OnInterModuleXmlCommand(string sourceModule, string targetModule, string command, string xml);
    }

    /// <summary>
    /// Declares no methods, so a sink for it has nothing to implement, and
    /// _IGxEntityProxyEvents_Event below declares no events to match.
    /// </summary>
    [ComImport, Guid("43301213-C518-42A3-A247-46D03A732491"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IGxEntityProxyEvents
    {
    }

    [ComImport, Guid("27BD801C-38DC-4480-8B05-EE9B0905E484"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IGxListEntityProxyEvents
    {
    }

    /// <summary>
    /// Also empty; unlike the other two empty source interfaces, no _Event interface in this file
    /// is bound to it.
    /// </summary>
    [ComImport, Guid("08244BBE-A58A-423F-99ED-77D5F819449D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IGxGuidListEvents
    {
    }

    /// <summary>
    /// One delegate type per source method, with the same parameters in the same order, so a
    /// handler whose parameter count differs will not convert to the event's type.
    /// ComVisible(false) keeps the delegates out of what is exported to COM.
    /// </summary>
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnLogonEventHandler();
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnLogoffEventHandler();
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnErrorEventHandler(int errorCode, string errorText);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnStartRecordingEventHandler(string entityGuid);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnStopRecordingEventHandler(string entityGuid);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnEventEventHandler(int eventType, string entityGuid, int entityType, string eventData, int eventParam);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnModifyEventHandler(string entityGuid, int entityType);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnAddEntityEventHandler(object entity);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnRemoveEntityEventHandler(string entityGuid, int entityType, string entityName);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler(string serverName, int attempt);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler(string serverName, int status);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler(bool cancelled);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnFederationLogonEventHandler();
    /// <summary>
    /// Keeps eGxAlarmStatus and DateTime from the source method; since the enum declares no names,
    /// a handler sees the status only as its number, as the example prints it with (int)status.
    /// </summary>
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnAlarmStatusEventHandler(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnFederationLogoffEventHandler();
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnDataFromPTZEventHandler(string cameraGuid, string data);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler(string cameraGuid, float pan, float tilt, float zoom, int result);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnSendStatusEventHandler(int status, string message);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler(string archiverGuid, object stats);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue, string detail, string description);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler(object pattern);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler(object content);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnUserInactiveEventHandler();
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler(object backupTime);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler(string archiverGuid, string stats);
    [ComVisible(false)] public delegate void _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler(string sourceModule, string targetModule, string command, string xml);

    /// <summary>
    /// The attribute ties this interface to its source interface and its provider type. The example
    /// program reads it and creates that provider with Activator.CreateInstance over the event
    /// source object. FHidden keeps the interface out of type browsers.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_IGxUIProxyVBEvents), typeof(_IGxUIProxyVBEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IGxUIProxyVBEvents_Event
    {
        /// <summary>
        /// Each event carries the name and delegate of one source method; as a managed interface,
        /// its declaration order does not have to follow DispId order.
        /// </summary>
        event _IGxUIProxyVBEvents_OnLogonEventHandler OnLogon;
        event _IGxUIProxyVBEvents_OnLogoffEventHandler OnLogoff;
        event _IGxUIProxyVBEvents_OnErrorEventHandler OnError;
        event _IGxUIProxyVBEvents_OnStartRecordingEventHandler OnStartRecording;
        event _IGxUIProxyVBEvents_OnStopRecordingEventHandler OnStopRecording;
        event _IGxUIProxyVBEvents_OnEventEventHandler OnEvent;
        event _IGxUIProxyVBEvents_OnModifyEventHandler OnModify;
        event _IGxUIProxyVBEvents_OnAddEntityEventHandler OnAddEntity;
        event _IGxUIProxyVBEvents_OnRemoveEntityEventHandler OnRemoveEntity;
        event _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler OnFOSTryConnect;
        event _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler OnFOSStatusConnect;
        event _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler OnFOSCancelConnect;
        event _IGxUIProxyVBEvents_OnFederationLogonEventHandler OnFederationLogon;
        event _IGxUIProxyVBEvents_OnAlarmStatusEventHandler OnAlarmStatus;
        event _IGxUIProxyVBEvents_OnFederationLogoffEventHandler OnFederationLogoff;
        event _IGxUIProxyVBEvents_OnDataFromPTZEventHandler OnDataFromPTZ;
        event _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler OnAlarmStatusEx;
        event _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler OnGetPtzPosition;
        event _IGxUIProxyVBEvents_OnSendStatusEventHandler OnSendStatus;
        event _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler OnArchiverDiskGroupStats;
        event _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler OnAlarmStatusEx2;
        event _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler OnGetMonitorPattern;
        event _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler OnGetMonitorContent;
        event _IGxUIProxyVBEvents_OnUserInactiveEventHandler OnUserInactive;
        event _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler OnGetLastManualBackupTime;
        event _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler OnArchiverDiskGroupStatsEx;
        event _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler OnInterModuleXmlCommand;
    }

    /// <summary>
    /// Binds the empty _IGxEntityProxyEvents to its provider; with no events declared, a subscriber
    /// has nothing to add handlers to.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(_IGxEntityProxyEvents), typeof(_IGxEntityProxyEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IGxEntityProxyEvents_Event
    {
    }

    [ComVisible(false), ComEventInterface(typeof(_IGxListEntityProxyEvents), typeof(_IGxListEntityProxyEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IGxListEntityProxyEvents_Event
    {
    }
}
