// Stand-in for the event source of the UI proxy COM server, which these machines lack: a managed
// connection point container with one connection point, for _IGxUIProxyVBEvents. It keeps the
// advised sinks by cookie and raises an event by calling that method of every advised sink.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace GXUIPROXYWEBLib.Stubs
{
    public class GxUIProxyEventSource : IConnectionPointContainer, IConnectionPoint
    {
        // CONNECT_E_NOCONNECTION: no such connection point, or no such advise cookie.
        private const int NoConnection = unchecked((int)0x80040200);
        // E_NOTIMPL: neither the container nor the connection point enumerates.
        private const int NotImplemented = unchecked((int)0x80004001);

        private readonly Dictionary<int, _IGxUIProxyVBEvents> sinks = new Dictionary<int, _IGxUIProxyVBEvents>();
        private int lastCookie;

        /// <summary>The number of sinks advised now.</summary>
        public int AdvisedCount
        {
            get { lock (sinks) return sinks.Count; }
        }

        /// <summary>Calls the _IGxUIProxyVBEvents method of that name on every advised sink.</summary>
        public void Raise(string eventName, params object[] args)
        {
            var method = typeof(_IGxUIProxyVBEvents).GetMethod(eventName);
            _IGxUIProxyVBEvents[] advised;

            lock (sinks)
                advised = sinks.Values.ToArray();
            foreach (var sink in advised)
                method.Invoke(sink, args);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IGxUIProxyVBEvents).GUID)
                throw new COMException("No connection point for " + riid, NoConnection);
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (sinks)
            {
                pdwCookie = ++lastCookie;
                sinks.Add(pdwCookie, (_IGxUIProxyVBEvents)pUnkSink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks)
                if (!sinks.Remove(dwCookie))
                    throw new COMException("No sink advised with cookie " + dwCookie, NoConnection);
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IGxUIProxyVBEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new COMException("Enumeration is not implemented", NotImplemented);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new COMException("Enumeration is not implemented", NotImplemented);
        }
    }
}
