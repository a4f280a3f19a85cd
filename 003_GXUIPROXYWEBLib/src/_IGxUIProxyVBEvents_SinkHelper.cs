/*
 * Bridges the COM connection point for _IGxUIProxyVBEvents to ordinary .NET event handlers. Adding
 * a handler to any provider event wraps it in a new sink helper. Advise registers that helper with
 * the source's connection point, which Init finds lazily, and keeps it in a list with its cookie.
 * Removing a handler finds the helper holding it, unadvises it by cookie and drops it from the
 * list. When the source fires an event, each advised helper's matching method runs but forwards
 * only if that helper holds a delegate for that event. The list and the connection point are
 * changed only under a lock on the provider, and Dispose unadvises every helper still listed.
 */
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
        /// One field per event of the interface; a helper made by the provider has exactly one of
        /// these set and the rest stay null, so each helper serves a single subscription.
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
        public _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler m_OnInterModuleXmlCommandDelegate;
        // The cookie value
        public int m_dwCookie;

        /// <summary>
        /// The source calls this method on every advised sink, so a helper built for another event
        /// reaches here with a null field and does nothing; the null check is what turns those
        /// calls into no-ops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnLogon() { if (m_OnLogonDelegate != null) m_OnLogonDelegate(); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnLogoff() { if (m_OnLogoffDelegate != null) m_OnLogoffDelegate(); }
        /// <summary>
        /// Arguments pass straight through unchanged; no conversion or validation happens in the
        /// helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnError(int errorCode, string errorText) { if (m_OnErrorDelegate != null) m_OnErrorDelegate(errorCode, errorText); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnStartRecording(string entityGuid) { if (m_OnStartRecordingDelegate != null) m_OnStartRecordingDelegate(entityGuid); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnStopRecording(string entityGuid) { if (m_OnStopRecordingDelegate != null) m_OnStopRecordingDelegate(entityGuid); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnEvent(int eventType, string entityGuid, int entityType, string eventData, int eventParam) { if (m_OnEventDelegate != null) m_OnEventDelegate(eventType, entityGuid, entityType, eventData, eventParam); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnModify(string entityGuid, int entityType) { if (m_OnModifyDelegate != null) m_OnModifyDelegate(entityGuid, entityType); }
        /// <summary>
        /// The entity arrives as a plain object and is handed on as is, so any casting is left to
        /// the subscribed handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAddEntity(object entity) { if (m_OnAddEntityDelegate != null) m_OnAddEntityDelegate(entity); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnRemoveEntity(string entityGuid, int entityType, string entityName) { if (m_OnRemoveEntityDelegate != null) m_OnRemoveEntityDelegate(entityGuid, entityType, entityName); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFOSTryConnect(string serverName, int attempt) { if (m_OnFOSTryConnectDelegate != null) m_OnFOSTryConnectDelegate(serverName, attempt); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFOSStatusConnect(string serverName, int status) { if (m_OnFOSStatusConnectDelegate != null) m_OnFOSStatusConnectDelegate(serverName, status); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFOSCancelConnect(bool cancelled) { if (m_OnFOSCancelConnectDelegate != null) m_OnFOSCancelConnectDelegate(cancelled); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFederationLogon() { if (m_OnFederationLogonDelegate != null) m_OnFederationLogonDelegate(); }
        /// <summary>
        /// For example, with handlers h1 and h2 both subscribed to OnAlarmStatus there are two
        /// helpers, and one alarm status fired by the source runs h1 and h2 once each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAlarmStatus(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp) { if (m_OnAlarmStatusDelegate != null) m_OnAlarmStatusDelegate(alarmGuid, instanceId, sourceGuid, status, priority, timestamp); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnFederationLogoff() { if (m_OnFederationLogoffDelegate != null) m_OnFederationLogoffDelegate(); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnDataFromPTZ(string cameraGuid, string data) { if (m_OnDataFromPTZDelegate != null) m_OnDataFromPTZDelegate(cameraGuid, data); }
        /// <summary>
        /// Takes the same six values as OnAlarmStatus plus ackType and ackValue, forwarded in the
        /// same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAlarmStatusEx(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue) { if (m_OnAlarmStatusExDelegate != null) m_OnAlarmStatusExDelegate(alarmGuid, instanceId, sourceGuid, status, priority, timestamp, ackType, ackValue); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetPtzPosition(string cameraGuid, float pan, float tilt, float zoom, int result) { if (m_OnGetPtzPositionDelegate != null) m_OnGetPtzPositionDelegate(cameraGuid, pan, tilt, zoom, result); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnSendStatus(int status, string message) { if (m_OnSendStatusDelegate != null) m_OnSendStatusDelegate(status, message); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnArchiverDiskGroupStats(string archiverGuid, object stats) { if (m_OnArchiverDiskGroupStatsDelegate != null) m_OnArchiverDiskGroupStatsDelegate(archiverGuid, stats); }
        /// <summary>
        /// Takes the eight OnAlarmStatusEx values plus detail and description, all forwarded in
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnAlarmStatusEx2(string alarmGuid, int instanceId, string sourceGuid, eGxAlarmStatus status, int priority, DateTime timestamp, eGxAlarmAckType ackType, int ackValue, string detail, string description) { if (m_OnAlarmStatusEx2Delegate != null) m_OnAlarmStatusEx2Delegate(alarmGuid, instanceId, sourceGuid, status, priority, timestamp, ackType, ackValue, detail, description); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetMonitorPattern(object pattern) { if (m_OnGetMonitorPatternDelegate != null) m_OnGetMonitorPatternDelegate(pattern); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetMonitorContent(object content) { if (m_OnGetMonitorContentDelegate != null) m_OnGetMonitorContentDelegate(content); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnUserInactive() { if (m_OnUserInactiveDelegate != null) m_OnUserInactiveDelegate(); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnGetLastManualBackupTime(object backupTime) { if (m_OnGetLastManualBackupTimeDelegate != null) m_OnGetLastManualBackupTimeDelegate(backupTime); }
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnArchiverDiskGroupStatsEx(string archiverGuid, string stats) { if (m_OnArchiverDiskGroupStatsExDelegate != null) m_OnArchiverDiskGroupStatsExDelegate(archiverGuid, stats); }
        /// <summary>
        /// Four strings are forwarded in order as they arrive; the helper does not inspect the xml
        /// content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void OnInterModuleXmlCommand(string sourceModule, string targetModule, string command, string xml) { if (m_OnInterModuleXmlCommandDelegate != null) m_OnInterModuleXmlCommandDelegate(sourceModule, targetModule, command, xml); }

        /// <summary>
        /// Internal, so code outside this assembly cannot create a helper; the provider's add
        /// accessors build each one with an object initializer that sets a single delegate field.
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
        /// Called from Advise only when no connection point is held, so the first subscription, or
        /// the first after all were removed or after Dispose, connects to the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void Init()
        {
            // The interface's GUID identifies which outgoing interface the container should return
            // a connection point for.
            Guid guid = typeof(_IGxUIProxyVBEvents).GUID;
            // Writes the found connection point straight into the field, which Advise then uses at
            // once and which Dispose and Unadvise check for null.
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
            // A fresh empty list is paired with the new connection point; the two are set and
            // cleared together so a non-null connection point always has a list.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Every event follows this pattern: add makes a new helper holding only this handler and
        /// advises it, and remove passes a selector that reads this event's field so Unadvise can
        /// find the helper holding the handler.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnLogonEventHandler OnLogon { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnLogonDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnLogonDelegate); } }
        public event _IGxUIProxyVBEvents_OnLogoffEventHandler OnLogoff { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnLogoffDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnLogoffDelegate); } }
        public event _IGxUIProxyVBEvents_OnErrorEventHandler OnError { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnErrorDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnErrorDelegate); } }
        public event _IGxUIProxyVBEvents_OnStartRecordingEventHandler OnStartRecording { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnStartRecordingDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnStartRecordingDelegate); } }
        public event _IGxUIProxyVBEvents_OnStopRecordingEventHandler OnStopRecording { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnStopRecordingDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnStopRecordingDelegate); } }
        /// <summary>
        /// Adding the same handler twice creates two helpers with two cookies, so the handler runs
        /// twice per event; one remove drops only the first matching helper.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnEventEventHandler OnEvent { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnEventDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnEventDelegate); } }
        public event _IGxUIProxyVBEvents_OnModifyEventHandler OnModify { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnModifyDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnModifyDelegate); } }
        public event _IGxUIProxyVBEvents_OnAddEntityEventHandler OnAddEntity { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnAddEntityDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnAddEntityDelegate); } }
        public event _IGxUIProxyVBEvents_OnRemoveEntityEventHandler OnRemoveEntity { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnRemoveEntityDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnRemoveEntityDelegate); } }
        public event _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler OnFOSTryConnect { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnFOSTryConnectDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnFOSTryConnectDelegate); } }
        public event _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler OnFOSStatusConnect { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnFOSStatusConnectDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnFOSStatusConnectDelegate); } }
        public event _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler OnFOSCancelConnect { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnFOSCancelConnectDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnFOSCancelConnectDelegate); } }
        public event _IGxUIProxyVBEvents_OnFederationLogonEventHandler OnFederationLogon { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnFederationLogonDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnFederationLogonDelegate); } }
        /// <summary>
        /// Helpers for different events share one list and one connection point, so removing the
        /// last OnAlarmStatus handler leaves the connection open if handlers for other events
        /// remain.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnAlarmStatusEventHandler OnAlarmStatus { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnAlarmStatusDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnAlarmStatusDelegate); } }
        public event _IGxUIProxyVBEvents_OnFederationLogoffEventHandler OnFederationLogoff { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnFederationLogoffDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnFederationLogoffDelegate); } }
        public event _IGxUIProxyVBEvents_OnDataFromPTZEventHandler OnDataFromPTZ { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnDataFromPTZDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnDataFromPTZDelegate); } }
        public event _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler OnAlarmStatusEx { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnAlarmStatusExDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnAlarmStatusExDelegate); } }
        public event _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler OnGetPtzPosition { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnGetPtzPositionDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnGetPtzPositionDelegate); } }
        public event _IGxUIProxyVBEvents_OnSendStatusEventHandler OnSendStatus { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnSendStatusDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnSendStatusDelegate); } }
        public event _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler OnArchiverDiskGroupStats { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnArchiverDiskGroupStatsDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnArchiverDiskGroupStatsDelegate); } }
        public event _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler OnAlarmStatusEx2 { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnAlarmStatusEx2Delegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnAlarmStatusEx2Delegate); } }
        public event _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler OnGetMonitorPattern { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnGetMonitorPatternDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnGetMonitorPatternDelegate); } }
        public event _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler OnGetMonitorContent { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnGetMonitorContentDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnGetMonitorContentDelegate); } }
        public event _IGxUIProxyVBEvents_OnUserInactiveEventHandler OnUserInactive { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnUserInactiveDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnUserInactiveDelegate); } }
        public event _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler OnGetLastManualBackupTime { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnGetLastManualBackupTimeDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnGetLastManualBackupTimeDelegate); } }
        public event _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler OnArchiverDiskGroupStatsEx { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnArchiverDiskGroupStatsExDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnArchiverDiskGroupStatsExDelegate); } }
        /// <summary>
        /// Same add and remove pattern as the events above, keyed on the inter-module command
        /// field.
        /// </summary>
        public event _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler OnInterModuleXmlCommand { [MethodImpl(MethodImplOptions.NoInlining)] add { Advise(new _IGxUIProxyVBEvents_SinkHelper { m_OnInterModuleXmlCommandDelegate = value }); } [MethodImpl(MethodImplOptions.NoInlining)] remove { Unadvise(value, helper => helper.m_OnInterModuleXmlCommandDelegate); } }

        // Constructor which takes the _IGxUIProxyVBEvents source object.
        [MethodImpl(MethodImplOptions.NoInlining)] public _IGxUIProxyVBEvents_EventProvider(Object source)
        {
            // The cast fails at construction if the source does not implement
            // IConnectionPointContainer; no connection is made here, only when the first handler
            // is added.
            m_ConnectionPointContainer = (IConnectionPointContainer)source;
        }

        /// <summary>
        /// Ends every remaining subscription by cookie and clears the state, after which a new add
        /// connects again through Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Dispose()
        {
            // Takes the same lock as Advise and Unadvise, so a subscription cannot be added or
            // removed while the list is being walked and cleared.
            lock (this)
            {
                // The connection point is null before any handler is added or after the last one
                // is removed, and the list is then null too, so this check also keeps the loop
                // from walking a null list.
                if (m_ConnectionPoint != null)
                    foreach (_IGxUIProxyVBEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                // The connection point is let go of, not released: the source may be a managed object.
                m_ConnectionPoint = null;
                // With the list null, a later remove returns early in Unadvise instead of
                // searching.
                m_aEventSinkHelpers = null;
            }
        }

        // Advises a sink helper holding one handler on the connection point, connecting first when needed.
        private void Advise(_IGxUIProxyVBEvents_SinkHelper helper)
        {
            // Locking keeps Init, the advise call and the list add together, so two threads adding
            // at once cannot both connect or lose a helper.
            lock (this)
            {
                // Lazy connection: nothing is looked up on the source until a handler is actually
                // added.
                if (m_ConnectionPoint == null)
                    Init();
                // The cookie returned by the source is written directly into the helper, which is
                // the only record used later to unadvise it.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                // The helper is listed only after the advise call returns, so if that call throws,
                // no helper without a valid cookie is kept.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        // Unadvises and drops the sink helper whose field holds the handler; the connection point
        // is let go of when no helper is left.
        private void Unadvise(Delegate handler, Func<_IGxUIProxyVBEvents_SinkHelper, Delegate> field)
        {
            // Shares the provider lock with Advise and Dispose, so the search, the removal and the
            // possible disconnect happen as one step.
            lock (this)
            {
                // Nothing to remove when no handler was ever added, after the last was removed,
                // after Dispose, or when a null handler is passed.
                if (m_aEventSinkHelpers == null || handler == null)
                    return;
                // The selector returns this event's field from each helper; helpers for other
                // events return null there, which never equals a non-null handler, so only helpers
                // of this event can match.
                foreach (_IGxUIProxyVBEvents_SinkHelper helper in m_aEventSinkHelpers)
                    if (handler.Equals(field(helper)))
                    {
                        // Dropped from the list before unadvising the cookie; both happen under
                        // the lock, so other callers see either the old or the new state.
                        m_aEventSinkHelpers.Remove(helper);
                        // Tells the source to stop calling this helper, using the cookie stored
                        // when it was advised.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // For example, with three helpers listed, removing one leaves two and the
                        // connection stays; removing the last brings the count to zero and the
                        // connection is let go of.
                        if (m_aEventSinkHelpers.Count == 0)
                        {
                            // Clearing the connection point makes the next add call Init again
                            // instead of using a connection with no sinks.
                            m_ConnectionPoint = null;
                            // Cleared together with the connection point, keeping the rule that
                            // both are null or both are set.
                            m_aEventSinkHelpers = null;
                        }
                        // Returning at once ends the foreach right after the list was changed;
                        // going on with the loop would make the enumerator throw, since the list
                        // it walks was modified.
                        return;
                    }
            }
        }
    }
    #endregion
}
