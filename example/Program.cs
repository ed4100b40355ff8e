using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MibeRel.Example
{
    // Drives the viewer as a host would: sends model and parts data, moves the view, listens to
    // its nine events and closes it.
    internal static class Program
    {
        // The stand-in's way of raising an event, as the control does when a user acts on it.
        [DllImport("ole32")]
        private static extern int stub_raise_event(int dispId, ref short key);

        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Example.exe MODEL-DATA-FILE PARTS-DATA-FILE MOVE-TYPE");
                return 2;
            }

            FormMain3D viewer = new FormMain3D();

            // The CLR creates the provider named by ComEventInterface when a handler is added to
            // the viewer; Mono does not, so this takes that one step.
            var eventInterface = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(
                typeof(IActiveFormXEvents_Event), typeof(ComEventInterfaceAttribute));
            var events = (IActiveFormXEvents_Event)Activator.CreateInstance(eventInterface.EventProvider, viewer);

            events.OnActivate += OnActivate;
            events.OnClick += OnClick;
            events.OnCreate += OnCreate;
            events.OnDblClick += OnDblClick;
            events.OnDestroy += OnDestroy;
            events.OnDeactivate += OnDeactivate;
            events.OnKeyPress += OnKeyPress;
            events.OnPaint += OnPaint;
            events.OnRet2DEvent += OnRet2DEvent;

            viewer.setCxdata(File.ReadAllText(args[0]));
            viewer.setPartsdata(File.ReadAllText(args[1]));
            viewer.moveView(int.Parse(args[2]));

            // The DispIds of IActiveFormXEvents, raised once each.
            foreach (int dispId in new[] { 1, 2, 3, 5, 6, 7, 11, 16, 8 })
            {
                short key = (short)'a';
                Marshal.ThrowExceptionForHR(stub_raise_event(dispId, ref key));
                if (dispId == 11)
                    Console.WriteLine("key back at the control: {0} ('{1}')", key, (char)key);
            }

            viewer.close3D();

            events.OnActivate -= OnActivate;
            events.OnClick -= OnClick;
            events.OnCreate -= OnCreate;
            events.OnDblClick -= OnDblClick;
            events.OnDestroy -= OnDestroy;
            events.OnDeactivate -= OnDeactivate;
            events.OnKeyPress -= OnKeyPress;
            events.OnPaint -= OnPaint;
            events.OnRet2DEvent -= OnRet2DEvent;
            ((IDisposable)events).Dispose();
            return 0;
        }

        private static void OnActivate() { Console.WriteLine("event OnActivate"); }

        private static void OnClick() { Console.WriteLine("event OnClick"); }

        private static void OnCreate() { Console.WriteLine("event OnCreate"); }

        private static void OnDblClick() { Console.WriteLine("event OnDblClick"); }

        private static void OnDestroy() { Console.WriteLine("event OnDestroy"); }

        private static void OnDeactivate() { Console.WriteLine("event OnDeactivate"); }

        // Hands the control the upper-case key instead.
        private static void OnKeyPress(ref short key)
        {
            Console.WriteLine("event OnKeyPress: key {0} ('{1}')", key, (char)key);
            key = (short)char.ToUpperInvariant((char)key);
        }

        private static void OnPaint() { Console.WriteLine("event OnPaint"); }

        private static void OnRet2DEvent() { Console.WriteLine("event OnRet2DEvent"); }
    }
}
