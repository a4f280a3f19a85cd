using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;

namespace GXUIPROXYWEBLib
{
    #region COM Interop

    // The _IGxEntityProxyEvents SinkHelper class which defines and implements the behavior of a
    // connection point. This class must be a COM visible class and must implement
    // the _IGxEntityProxyEvents interface.
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IGxEntityProxyEvents_SinkHelper : _IGxEntityProxyEvents
    {
        // The cookie value
        public int m_dwCookie;

        /// <summary>
        /// The constructor is internal, so sinks for _IGxEntityProxyEvents are created only inside
        /// this assembly, by their event provider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal _IGxEntityProxyEvents_SinkHelper() { }
    }

    // EventProvider class which provides Add and Remove methods
    // for adding and removing _IGxEntityProxyEvents delegates to the
    // event sink helper automatically.
    internal sealed class _IGxEntityProxyEvents_EventProvider : _IGxEntityProxyEvents_Event, IDisposable
    {
        // Connection point container for the _IGxEntityProxyEvents source interface.
        private IConnectionPointContainer m_ConnectionPointContainer;
        // Array of event sink helpers (an event sink helper manages a delegate list).
        private ArrayList m_aEventSinkHelpers;
        // Connection point object for the _IGxEntityProxyEvents source interface.
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Init obtains the _IGxEntityProxyEvents connection point from the container given to the
        /// constructor. m_aEventSinkHelpers holds each sink helper this provider advises, and each
        /// helper's advise cookie is kept in its m_dwCookie.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void Init()
        {
            Guid guid = typeof(_IGxEntityProxyEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        // Constructor which takes the _IGxEntityProxyEvents source object.
        [MethodImpl(MethodImplOptions.NoInlining)] public _IGxEntityProxyEvents_EventProvider(Object source)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)source;
        }

        /// <summary>
        /// Dispose ends the connections this provider holds. The provider owns its sinks and
        /// connection point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                    foreach (_IGxEntityProxyEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                // The connection point is let go of, not released: the source may be a managed object.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
    #endregion
}
