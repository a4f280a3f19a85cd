using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;

namespace GXUIPROXYWEBLib
{
    #region COM Interop

    // The _IGxUIProxyVBEvents SinkHelper class which defines and implements the behavior of a
    // connection point. This class must be a COM visible class and must implement
    // the _IGxUIProxyVBEvents interface.
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IGxUIProxyVBEvents_SinkHelper : _IGxUIProxyVBEvents
    {
        /// <summary>
        /// Each public delegate field holds the handler for one source event. Each field's type
        /// matches the parameter list of the interface method of the same name, so a handler can be
        /// called with that method's arguments unchanged.
        /// </summary>
        public _IGxUIProxyVBEvents_OnLogonEventHandler m_OnLogonDelegate;
        public _IGxUIProxyVBEvents_OnLogoffEventHandler m_OnLogoffDelegate;
        public _IGxUIProxyVBEvents_OnErrorEventHandler m_OnErrorDelegate;
        public _IGxUIProxyVBEvents_OnStartRecordingEventHandler m_OnStartRecordingDelegate;
        public _IGxUIProxyVBEvents_OnStopRecordingEventHandler m_OnStopRecordingDelegate;
        public _IGxUIProxyVBEvents_OnEventEventHandler m_OnEventDelegate;
        public _IGxUIProxyVBEvents_OnModifyEventHandler m_OnModifyDelegate;
        public _IGxUIProxyVBEvents_OnAddEntityEventHandler m_OnAddEntityDelegate;
        public _IGxUIProxyVBEvents_OnRemoveEntityEventHandler m_OnRemoveEntityDelegate;
        public _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler m_OnFOSTryConnectDelegate;
        public _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler m_OnFOSStatusConnectDelegate;
        public _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler m_OnFOSCancelConnectDelegate;
        public _IGxUIProxyVBEvents_OnFederationLogonEventHandler m_OnFederationLogonDelegate;
        public _IGxUIProxyVBEvents_OnAlarmStatusEventHandler m_OnAlarmStatusDelegate;
        public _IGxUIProxyVBEvents_OnFederationLogoffEventHandler m_OnFederationLogoffDelegate;
        public _IGxUIProxyVBEvents_OnDataFromPTZEventHandler m_OnDataFromPTZDelegate;
        public _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler m_OnAlarmStatusExDelegate;
        public _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler m_OnGetPtzPositionDelegate;
        public _IGxUIProxyVBEvents_OnSendStatusEventHandler m_OnSendStatusDelegate;
        public _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler m_OnArchiverDiskGroupStatsDelegate;
        public _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler m_OnAlarmStatusEx2Delegate;
        public _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler m_OnGetMonitorPatternDelegate;
        public _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler m_OnGetMonitorContentDelegate;
        public _IGxUIProxyVBEvents_OnUserInactiveEventHandler m_OnUserInactiveDelegate;
        public _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler m_OnGetLastManualBackupTimeDelegate;
        public _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler m_OnArchiverDiskGroupStatsExDelegate;
        /// <summary>
        /// This is the last delegate field. Adding a method to the _IGxUIProxyVBEvents interface
        /// needs a matching field here, a sink method below and an event on the provider, all with
        /// the same name stem.
        /// </summary>
        public _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler m_OnInterModuleXmlCommandDelegate;
        // The cookie value
        public int m_dwCookie;

        /// <summary>
        /// The COM source calls these methods through the _IGxUIProxyVBEvents interface, so their
        /// names, order and signatures must match that interface exactly. NoInlining keeps each one
        /// as its own call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnLogon() { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnLogoff() { }
        /// <summary>
        /// The error code and text come from the COM source as they are. A handler must accept any
        /// code and a null or empty text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnError(int errorCode, string errorText) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnStartRecording(string entityGuid) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnStopRecording(string entityGuid) { }
        /// <summary>
        /// Five values arrive for one notice. eventType and entityType are plain integers, so
        /// nothing here limits them to a known set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnEvent(int eventType, string entityGuid, int entityType, string eventData, int eventParam) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnModify(string entityGuid, int entityType) { }
        /// <summary>
        /// The entity arrives as an untyped object from COM. A handler has to cast it and should
        /// allow for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAddEntity(object entity) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnRemoveEntity(string entityGuid, int entityType, string entityName) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFOSTryConnect(string serverName, int attempt) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFOSStatusConnect(string serverName, int status) { }
        /// <summary>
        /// A COM boolean is marshalled to bool here, so a handler only ever sees true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFOSCancelConnect(bool cancelled) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFederationLogon() { }
        /// <summary>
        /// The alarm status is the eGxAlarmStatus enum, but values from COM are not checked against
        /// its defined members. The timestamp is marshalled to DateTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAlarmStatus(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFederationLogoff() { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnDataFromPTZ(string cameraGuid, string data) { }
        /// <summary>
        /// This extends OnAlarmStatus with the acknowledgement type and value, keeping the first
        /// six parameters in the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAlarmStatusEx(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue) { }
        /// <summary>
        /// Pan, tilt and zoom arrive as single-precision floats. The result integer comes
        /// separately, so a handler should check it before using the position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetPtzPosition(string cameraGuid, float pan, float tilt, float zoom, int result) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnSendStatus(int status, string message) { }
        /// <summary>
        /// The statistics arrive as an untyped object. OnArchiverDiskGroupStatsEx carries the same
        /// kind of notice as a string instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnArchiverDiskGroupStats(string archiverGuid, object stats) { }
        /// <summary>
        /// This takes the OnAlarmStatusEx parameters in the same order and adds a detail string and
        /// a description string at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAlarmStatusEx2(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue, string detail, string description) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetMonitorPattern(object pattern) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetMonitorContent(object content) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnUserInactive() { }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetLastManualBackupTime(object backupTime) { }
        /// <summary>
        /// The string form of the archiver disk group statistics. Its content is passed through as
        /// received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnArchiverDiskGroupStatsEx(string archiverGuid, string stats) { }
        /// <summary>
        /// Source module, target module, command name and XML payload are passed as four separate
        /// strings, in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnInterModuleXmlCommand(string sourceModule, string targetModule, string command, string xml) { }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink helper. The
        /// event provider creates one when it advises the connection point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal _IGxUIProxyVBEvents_SinkHelper() { }
    }

    // EventProvider class which provides Add and Remove methods
    // for adding and removing _IGxUIProxyVBEvents delegates to the
    // event sink helper automatically.
    internal sealed class _IGxUIProxyVBEvents_EventProvider : _IGxUIProxyVBEvents_Event, IDisposable
    {
        // Connection point container for the _IGxUIProxyVBEvents source interface.
        private IConnectionPointContainer m_ConnectionPointContainer;
        // Array of event sink helpers (an event sink helper manages a delegate list).
        private ArrayList m_aEventSinkHelpers;
        // Connection point object for the _IGxUIProxyVBEvents source interface.
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Init sets up the connection point for _IGxUIProxyVBEvents from
        /// m_ConnectionPointContainer. It runs before the first sink helper is advised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void Init() { }

        /// <summary>
        /// Each add and remove accessor pairs with the m_…Delegate field of the same name on
        /// _IGxUIProxyVBEvents_SinkHelper. Sink helpers are held in m_aEventSinkHelpers, and each
        /// one's cookie is kept in m_dwCookie.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnLogonEventHandler OnLogon { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnLogoffEventHandler OnLogoff { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnErrorEventHandler OnError { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnStartRecordingEventHandler OnStartRecording { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnStopRecordingEventHandler OnStopRecording { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnEventEventHandler OnEvent { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnModifyEventHandler OnModify { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnAddEntityEventHandler OnAddEntity { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnRemoveEntityEventHandler OnRemoveEntity { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler OnFOSTryConnect { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler OnFOSStatusConnect { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler OnFOSCancelConnect { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnFederationLogonEventHandler OnFederationLogon { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        /// <summary>
        /// The three alarm status events are separate connections. A handler attached to one does
        /// not receive the notices raised through the other two.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnAlarmStatusEventHandler OnAlarmStatus { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnFederationLogoffEventHandler OnFederationLogoff { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnDataFromPTZEventHandler OnDataFromPTZ { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler OnAlarmStatusEx { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler OnGetPtzPosition { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnSendStatusEventHandler OnSendStatus { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler OnArchiverDiskGroupStats { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler OnAlarmStatusEx2 { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler OnGetMonitorPattern { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler OnGetMonitorContent { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnUserInactiveEventHandler OnUserInactive { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler OnGetLastManualBackupTime { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        public event _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler OnArchiverDiskGroupStatsEx { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }
        /// <summary>
        /// This is the last event of the provider. The event list must stay in step with the
        /// delegate fields and methods of the sink helper.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler OnInterModuleXmlCommand { [MethodImpl(MethodImplOptions.NoInlining)] add { } [MethodImpl(MethodImplOptions.NoInlining)] remove { } }

        // Constructor which takes the _IGxUIProxyVBEvents source object.
        [MethodImpl(MethodImplOptions.NoInlining)] public _IGxUIProxyVBEvents_EventProvider(Object source) { }

        /// <summary>
        /// Dispose ends the connections held by this provider. Its sink helpers and connection
        /// point belong to the provider and are not shared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Dispose() { }
    }
    #endregion
}
