using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;

namespace GXUIPROXYWEBLib
{
    #region COM Interop

    // The _IGxListEntityProxyEvents SinkHelper class which defines and implements the behavior of a
    // connection point. This class must be a COM visible class and must implement
    // the _IGxListEntityProxyEvents interface.
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IGxListEntityProxyEvents_SinkHelper : _IGxListEntityProxyEvents
    {
        // The cookie value
        public int m_dwCookie;

        /// <summary>
        /// The constructor is internal, so only this assembly can create this sink. The
        /// _IGxListEntityProxyEvents provider holds the sinks it creates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal _IGxListEntityProxyEvents_SinkHelper() { }
    }

    // EventProvider class which provides Add and Remove methods
    // for adding and removing _IGxListEntityProxyEvents delegates to the
    // event sink helper automatically.
    internal sealed class _IGxListEntityProxyEvents_EventProvider : _IGxListEntityProxyEvents_Event, IDisposable
    {
        // Connection point container for the _IGxListEntityProxyEvents source interface.
        private IConnectionPointContainer m_ConnectionPointContainer;
        // Array of event sink helpers (an event sink helper manages a delegate list).
        private ArrayList m_aEventSinkHelpers;
        // Connection point object for the _IGxListEntityProxyEvents source interface.
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Init obtains the _IGxListEntityProxyEvents connection point from the container given to
        /// the constructor. m_aEventSinkHelpers holds each sink helper this provider advises, and
        /// each helper's advise cookie is kept in its m_dwCookie.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void Init()
        {
            Guid guid = typeof(_IGxListEntityProxyEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        // Constructor which takes the _IGxListEntityProxyEvents source object.
        [MethodImpl(MethodImplOptions.NoInlining)] public _IGxListEntityProxyEvents_EventProvider(Object source)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)source;
        }

        /// <summary>
        /// Dispose ends the connections this provider holds. Its connection point and sink list are
        /// not shared with other providers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                    foreach (_IGxListEntityProxyEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                // The connection point is let go of, not released: the source may be a managed object.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
    #endregion
}
