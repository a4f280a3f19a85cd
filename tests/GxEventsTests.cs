/*
 * Checks the plumbing of a COM-style event interface. The constructor builds the interface's event
 * provider over a stub event source, the way the runtime does, so adding a handler advises the
 * source and removing one unadvises it. The tests raise events by name on the stub and check that
 * handlers receive the raised values unchanged. They also check that AdvisedCount follows
 * additions, removals and disposal.
 */
using System;
using System.Runtime.InteropServices;
using GXUIPROXYWEBLib;
using GXUIPROXYWEBLib.Stubs;
using Xunit;

namespace Tests
{
    public class GxEventsTests
    {
        private readonly GxUIProxyEventSource source = new GxUIProxyEventSource();
        private readonly _IGxUIProxyVBEvents_Event events;

        public GxEventsTests()
        {
            // As the runtime does it: the provider that the event interface names, over the source.
            var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IGxUIProxyVBEvents_Event), typeof(ComEventInterfaceAttribute));
            // The provider type named by the attribute is created with the source as its only
            // constructor argument.
            events = (_IGxUIProxyVBEvents_Event)Activator.CreateInstance(attribute.EventProvider, source);
        }

        [Fact]
        public void HandlersGetTheValuesRaised()
        {
            object[] got = null;
            var entity = new object();
            var time = new DateTime(2026, 12, 14, 8, 30, 0);
            events.OnAlarmStatusEx2 += (a, b, c, d, e, f, g, h, i, j) => got = new object[] { a, b, c, d, e, f, g, h, i, j };
            // Raise passes the arguments in order, including enum values cast from integers, and
            // the handler must receive each one unchanged.
            source.Raise("OnAlarmStatusEx2", "alarm", 3, "camera", (eGxAlarmStatus)2, 5, time, (eGxAlarmAckType)1, 9, "detail", "text");
            Assert.Equal(new object[] { "alarm", 3, "camera", (eGxAlarmStatus)2, 5, time, (eGxAlarmAckType)1, 9, "detail", "text" }, got);

            events.OnGetPtzPosition += (camera, pan, tilt, zoom, result) => got = new object[] { camera, pan, tilt, zoom, result };
            source.Raise("OnGetPtzPosition", "camera", 1.5f, -2.25f, 4f, 0);
            Assert.Equal(new object[] { "camera", 1.5f, -2.25f, 4f, 0 }, got);

            events.OnFOSCancelConnect += cancelled => got = new object[] { cancelled };
            source.Raise("OnFOSCancelConnect", true);
            Assert.Equal(new object[] { true }, got);

            events.OnAddEntity += added => got = new[] { added };
            source.Raise("OnAddEntity", entity);
            Assert.Same(entity, got[0]);
            // Four handlers on four different events give four advisements.
            Assert.Equal(4, source.AdvisedCount);
        }

        [Fact]
        public void RemovedHandlerIsUnadvisedAndOthersStay()
        {
            int logons = 0, errors = 0;
            _IGxUIProxyVBEvents_OnLogonEventHandler onLogon = () => logons++;
            // Adding the code makes the total show both whether the handler ran and with what
            // value: one call with 7 gives 7.
            _IGxUIProxyVBEvents_OnErrorEventHandler onError = (code, text) => errors += code;
            events.OnLogon += onLogon;
            events.OnError += onError;
            Assert.Equal(2, source.AdvisedCount);

            events.OnLogon -= onLogon;
            Assert.Equal(1, source.AdvisedCount);
            source.Raise("OnLogon");
            source.Raise("OnError", 7, "text");
            Assert.Equal(0, logons);
            Assert.Equal(7, errors);

            ((IDisposable)events).Dispose();
            // Disposing the provider unadvises every handler still attached.
            Assert.Equal(0, source.AdvisedCount);
        }
    }
}
