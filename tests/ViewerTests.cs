/*
 * Exercises the viewer object and its COM event provider through xUnit facts, checking each result
 * against what the native stub_ exports report back. Facts that need events call EventsOf, which
 * records every provider it creates so that Dispose can release them after the fact. Raise fires
 * one event by DispId through the native side and returns the key as the handlers left it. Handler
 * adds and removes are checked against stub_sink_count.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace MibeRel.Tests
{
    // One class, so the tests run one after another: the stand-in reports on its newest viewer.
    public class ViewerTests : IDisposable
    {
        [DllImport("ole32")] private static extern int stub_raise_event(int dispId, ref short key);
        /// <summary>
        /// Returns a pointer to the model text last given to the viewer, read back with
        /// Marshal.PtrToStringUni as UTF-16.
        /// </summary>
        [DllImport("ole32")] private static extern IntPtr stub_cxdata();
        [DllImport("ole32")] private static extern IntPtr stub_partsdata();
        [DllImport("ole32")] private static extern int stub_movetype();
        /// <summary>
        /// Reads 0 before close3D and 1 after it, as the first fact checks.
        /// </summary>
        [DllImport("ole32")] private static extern int stub_closed();
        [DllImport("ole32")] private static extern int stub_sink_count();

        /// <summary>
        /// xUnit builds one instance of this class per fact, so each fact starts with a fresh
        /// viewer.
        /// </summary>
        private readonly FormMain3D viewer = new FormMain3D();
        private readonly List<IDisposable> providers = new List<IDisposable>();

        // The step the CLR takes when a handler is added to the viewer, and Mono does not: the
        // provider named by ComEventInterface, created with the viewer object.
        private IActiveFormXEvents_Event EventsOf(object viewer)
        {
            var eventInterface = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(
                typeof(IActiveFormXEvents_Event), typeof(ComEventInterfaceAttribute));
            // The provider is constructed through reflection, so an exception in its constructor
            // arrives wrapped in TargetInvocationException, as the last fact expects.
            var events = (IActiveFormXEvents_Event)Activator.CreateInstance(eventInterface.EventProvider, viewer);
            // The provider is recorded before it is returned, so Dispose reaches it even when the
            // fact fails afterwards.
            providers.Add((IDisposable)events);
            return events;
        }

        // Mono may finalize the connection point's wrapper before the provider, so a provider
        // that still holds it is disposed here rather than left to its finalizer.
        public void Dispose()
        {
            providers.ForEach(provider => provider.Dispose());
        }

        /// <summary>
        /// The key defaults to 0 for events that carry none, and a failing HRESULT becomes an
        /// exception that fails the fact.
        /// </summary>
        private static short Raise(int dispId, short key = 0)
        {
            Marshal.ThrowExceptionForHR(stub_raise_event(dispId, ref key));
            return key;
        }

        // A caller's font, kept by the viewer as an interface pointer.
        public class Font : stdole.IFontDisp
        {
            public string Name { get; set; }
            public decimal Size { get; set; }
            public bool Bold { get; set; }
            public bool Italic { get; set; }
            public bool Underline { get; set; }
            public bool Strikethrough { get; set; }
            public short Weight { get; set; }
            public short Charset { get; set; }
        }

        [Fact]
        public void ModelPartsMoveAndCloseReachTheViewer()
        {
            // Non-ASCII letters, a surrogate pair and a newline show that the text reaches the
            // native side unchanged.
            viewer.setCxdata("model ÄÖ 日本 \U0001F600\nline 2");
            viewer.setPartsdata("parts ß");
            viewer.moveView(3);
            Assert.Equal(0, stub_closed());
            viewer.close3D();

            Assert.Equal("model ÄÖ 日本 \U0001F600\nline 2", Marshal.PtrToStringUni(stub_cxdata()));
            Assert.Equal("parts ß", Marshal.PtrToStringUni(stub_partsdata()));
            Assert.Equal(3, stub_movetype());
            Assert.Equal(1, stub_closed());
        }

        [Fact]
        public void FontSetByValueOrByReferenceComesBack()
        {
            // No font has been set yet, so the getter gives null.
            Assert.Null(viewer.get_Font());
            var first = new Font();
            // let_Font takes the font by value and set_Font takes it by reference; Assert.Same
            // shows that both keep the caller's object itself.
            viewer.let_Font(first);
            Assert.Same(first, viewer.get_Font());

            stdole.IFontDisp second = new Font();
            viewer.set_Font(ref second);
            Assert.Same(second, viewer.get_Font());
        }

        [Fact]
        public void EachEventReachesOnlyItsOwnHandler()
        {
            var events = EventsOf(viewer);
            var seen = new List<string>();
            events.OnActivate += () => seen.Add("OnActivate");
            events.OnClick += () => seen.Add("OnClick");
            events.OnCreate += () => seen.Add("OnCreate");
            events.OnDblClick += () => seen.Add("OnDblClick");
            events.OnDestroy += () => seen.Add("OnDestroy");
            events.OnDeactivate += () => seen.Add("OnDeactivate");
            events.OnKeyPress += (ref short key) => seen.Add("OnKeyPress");
            events.OnPaint += () => seen.Add("OnPaint");
            events.OnRet2DEvent += () => seen.Add("OnRet2DEvent");

            var byDispId = new Dictionary<int, string> {
                { 1, "OnActivate" }, { 2, "OnClick" }, { 3, "OnCreate" }, { 5, "OnDblClick" }, { 6, "OnDestroy" },
                { 7, "OnDeactivate" }, { 11, "OnKeyPress" }, { 16, "OnPaint" }, { 8, "OnRet2DEvent" },
            };
            foreach (var pair in byDispId)
            {
                // The list is cleared before each raise, so exactly one name must appear for each
                // DispId.
                seen.Clear();
                Raise(pair.Key);
                Assert.Equal(new[] { pair.Value }, seen);
            }

            IActiveFormXEvents_OnPaintEventHandler twice = () => seen.Add("twice");
            // The same delegate added twice runs twice, giving two "twice" entries when OnPaint
            // fires.
            events.OnPaint += twice;
            events.OnPaint += twice;
            seen.Clear();
            Raise(16);
            Assert.Equal(2, seen.FindAll(name => name == "twice").Count);
        }

        [Fact]
        public void KeyPressHandlerSeesTheKeyAndItsChangeGoesBack()
        {
            var events = EventsOf(viewer);
            short seenKey = 0;
            events.OnKeyPress += (ref short key) => { seenKey = key; key = (short)'Q'; };

            // 'q' goes in; the handler records it and writes 'Q' back through the ref, which Raise
            // returns.
            Assert.Equal((short)'Q', Raise(11, (short)'q'));
            Assert.Equal((short)'q', seenKey);
        }

        [Fact]
        public void RemovingAHandlerUnadvisesOnlyItsSink()
        {
            var events = EventsOf(viewer);
            var ran = new List<string>();
            IActiveFormXEvents_OnClickEventHandler first = () => ran.Add("first");
            IActiveFormXEvents_OnClickEventHandler second = () => ran.Add("second");
            IActiveFormXEvents_OnClickEventHandler never = () => ran.Add("never");

            // Removing a handler that was never added leaves no sinks and throws nothing.
            events.OnClick -= first;
            Assert.Equal(0, stub_sink_count());

            events.OnClick += first;
            events.OnClick += second;
            // Removing an unknown delegate leaves both sinks in place.
            events.OnClick -= never;
            Assert.Equal(2, stub_sink_count());

            events.OnClick -= first;
            Assert.Equal(1, stub_sink_count());
            Raise(2);
            Assert.Equal(new[] { "second" }, ran);

            events.OnClick -= second;
            Assert.Equal(0, stub_sink_count());

            // A handler can be added again after every sink has been removed.
            events.OnClick += first;
            ran.Clear();
            Raise(2);
            Assert.Equal(new[] { "first" }, ran);
        }

        [Fact]
        public void DisposeUnadvisesEverySink()
        {
            var events = EventsOf(viewer);
            ((IDisposable)events).Dispose();

            var ran = new List<string>();
            events.OnActivate += () => ran.Add("OnActivate");
            events.OnPaint += () => ran.Add("OnPaint");
            events.OnPaint += () => ran.Add("OnPaint");
            // Each add counts as one sink, including the second OnPaint handler: 1 + 2 = 3.
            Assert.Equal(3, stub_sink_count());

            ((IDisposable)events).Dispose();
            Assert.Equal(0, stub_sink_count());
            // After Dispose, neither event reaches any of the earlier handlers.
            Raise(1);
            Raise(16);
            Assert.Empty(ran);

            // The provider still accepts new handlers after a second Dispose.
            events.OnPaint += () => ran.Add("OnPaint");
            Raise(16);
            Assert.Equal(new[] { "OnPaint" }, ran);
        }

        [Fact]
        public void ProviderOnAnObjectThatIsNoConnectionPointContainerFails()
        {
            var created = Assert.Throws<TargetInvocationException>(() => EventsOf(new object()));
            // A plain object cannot be cast to a connection point container, so the provider's
            // constructor fails with InvalidCastException.
            Assert.IsType<InvalidCastException>(created.InnerException);
        }
    }
}
