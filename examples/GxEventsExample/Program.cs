using System;
using System.Runtime.InteropServices;
using GXUIPROXYWEBLib;
using GXUIPROXYWEBLib.Stubs;

namespace GxEventsExample
{
    /// <summary>
    /// Subscribes to events of the UI proxy's event source (the stand-in), lets it raise some and
    /// prints what the handlers got.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var source = new GxUIProxyEventSource();
            // What the runtime does when a program subscribes to a COM object's events: make the
            // provider that ComEventInterfaceAttribute names, over the source object.
            var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IGxUIProxyVBEvents_Event), typeof(ComEventInterfaceAttribute));
            var events = (_IGxUIProxyVBEvents_Event)Activator.CreateInstance(attribute.EventProvider, source);

            _IGxUIProxyVBEvents_OnLogonEventHandler onLogon = () => Console.WriteLine("OnLogon");
            _IGxUIProxyVBEvents_OnErrorEventHandler onError = (code, text) => Console.WriteLine("OnError: {0} {1}", code, text);
            _IGxUIProxyVBEvents_OnAlarmStatusEventHandler onAlarmStatus = (alarm, instance, sourceGuid, status, priority, time) =>
                Console.WriteLine("OnAlarmStatus: {0} {1} {2} {3} {4} {5:u}", alarm, instance, sourceGuid, (int)status, priority, time);
            events.OnLogon += onLogon;
            events.OnError += onError;
            events.OnAlarmStatus += onAlarmStatus;

            source.Raise("OnLogon");
            source.Raise("OnError", 17, "Archiver unreachable");
            source.Raise("OnAlarmStatus", "{A1}", 3, "{C7}", (eGxAlarmStatus)2, 5, new DateTime(2026, 12, 14, 8, 30, 0));

            events.OnLogon -= onLogon;
            events.OnError -= onError;
            events.OnAlarmStatus -= onAlarmStatus;
            ((IDisposable)events).Dispose();
            Console.WriteLine("Sinks still advised: {0}", source.AdvisedCount);
        }
    }
}
