/*
 * Declares the managed side of a creatable COM form control. FormMain3DClass is the class managed
 * code instantiates; its extern members have no managed body, so the runtime forwards each call to
 * the COM object. IActiveFormX carries the Font property and four methods that pass data to the
 * control or act on its view. IActiveFormXEvents is the dispatch-only interface the control calls
 * to raise notifications, and IActiveFormXEvents_Event exposes those notifications as managed
 * events typed by the delegates at the end. The sink helper implements the source interface and
 * passes each incoming call to the matching delegate field, if one is set, so every DispId here
 * must match the one the control uses.
 */
namespace MibeRel {
    /// <summary>
    /// Implements the source interface, so a call from the control arrives in one of the On*
    /// methods below. FHidden keeps the type out of type-library browsers, and
    /// ClassInterfaceType.None means COM sees only the IActiveFormXEvents members, not a generated
    /// class interface.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IActiveFormXEvents_SinkHelper : IActiveFormXEvents {
        /// <summary>
        /// There is one public delegate field per event, and each starts as null until code outside
        /// the class assigns it. A field holds a single delegate reference, which may be a
        /// multicast combination; replacing the field drops whatever handlers were there before.
        /// </summary>
        public IActiveFormXEvents_OnActivateEventHandler m_OnActivateDelegate = null;
        
        public IActiveFormXEvents_OnClickEventHandler m_OnClickDelegate = null;
        
        public IActiveFormXEvents_OnCreateEventHandler m_OnCreateDelegate = null;
        
        public IActiveFormXEvents_OnDblClickEventHandler m_OnDblClickDelegate = null;
        
        public IActiveFormXEvents_OnDestroyEventHandler m_OnDestroyDelegate = null;
        
        public IActiveFormXEvents_OnDeactivateEventHandler m_OnDeactivateDelegate = null;
        
        public IActiveFormXEvents_OnKeyPressEventHandler m_OnKeyPressDelegate = null;
        
        public IActiveFormXEvents_OnPaintEventHandler m_OnPaintDelegate = null;
        
        public IActiveFormXEvents_OnRet2DEventEventHandler m_OnRet2DEventDelegate = null;
        
        /// <summary>
        /// This is a public int starting at 0. Nothing in this class reads or writes it again, so
        /// the code that creates the sink is responsible for keeping it meaningful.
        /// </summary>
        public int m_dwCookie = 0;
        
        /// <summary>
        /// Only code in this assembly can create a sink, so managed callers outside it reach events
        /// through the event interface instead.
        /// </summary>
        internal IActiveFormXEvents_SinkHelper() {
        }
        
        /// <summary>
        /// The control calls this through the sink. Because of the null check, an event with no
        /// subscriber is dropped silently instead of raising NullReferenceException. The sibling
        /// methods below follow the same check-then-invoke pattern for their own fields.
        /// </summary>
        public void OnActivate() {
            if ((this.m_OnActivateDelegate != null)) {
                this.m_OnActivateDelegate();
            }
        }
        
        public void OnClick() {
            if ((this.m_OnClickDelegate != null)) {
                this.m_OnClickDelegate();
            }
        }
        
        public void OnCreate() {
            if ((this.m_OnCreateDelegate != null)) {
                this.m_OnCreateDelegate();
            }
        }
        
        public void OnDblClick() {
            if ((this.m_OnDblClickDelegate != null)) {
                this.m_OnDblClickDelegate();
            }
        }
        
        public void OnDestroy() {
            if ((this.m_OnDestroyDelegate != null)) {
                this.m_OnDestroyDelegate();
            }
        }
        
        public void OnDeactivate() {
            if ((this.m_OnDeactivateDelegate != null)) {
                this.m_OnDeactivateDelegate();
            }
        }
        
        /// <summary>
        /// Key is passed by reference into the handler, so a value the handler writes replaces the
        /// caller's Key once the call returns. When no handler is set, Key goes back unchanged.
        /// </summary>
        public void OnKeyPress(ref short Key) {
            if ((this.m_OnKeyPressDelegate != null)) {
                this.m_OnKeyPressDelegate(ref Key);
            }
        }
        
        public void OnPaint() {
            if ((this.m_OnPaintDelegate != null)) {
                this.m_OnPaintDelegate();
            }
        }
        
        /// <summary>
        /// This is the last of the relayed events and follows the same pattern; its delegate takes
        /// no arguments, so a handler learns only that the event fired.
        /// </summary>
        public void OnRet2DEvent() {
            if ((this.m_OnRet2DEventDelegate != null)) {
                this.m_OnRet2DEventDelegate();
            }
        }
    }

    /// <summary>
    /// This is the concrete COM class. ComImport with only extern members means the runtime, not
    /// managed code, supplies every body. FCanCreate and FControl mark it as creatable and as a
    /// control, and ClassInterfaceType.None limits it to the interfaces it lists. The
    /// ComSourceInterfaces string names the source interface by full name, ended by a double null
    /// as that attribute's string form requires.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MibeRel.IActiveFormXEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("06675A69-8D60-4B5B-86EE-4B85FAA8D62B")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class FormMain3DClass : IActiveFormX, FormMain3D, IActiveFormXEvents_Event {
        /// <summary>
        /// DispId -512 is the standard OLE font property, so hosts that look for a stock Font find
        /// this one. Get, let and set all share that DispId and differ only in the kind of property
        /// access.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [return: System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")]
        public virtual extern stdole.IFontDisp get_Font();

        /// <summary>
        /// Property put by value: the control receives the IFontDisp passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        public virtual extern void let_Font([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp Value);
        
        /// <summary>
        /// Property put by reference: Value is passed by ref, so the control gets the reference
        /// itself rather than only a value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        public virtual extern void set_Font([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] ref  stdole.IFontDisp Value);
        
        /// <summary>
        /// The model data goes across as a BSTR. This wrapper does no validation, so the format
        /// and any size limit are set by the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern void setCxdata([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Cxdata);
        
        /// <summary>
        /// This takes no arguments, and any effect it has on the control's state is defined by the
        /// control; the wrapper adds nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern void close3D();
        
        /// <summary>
        /// movetype passes straight through as a 32-bit int with no range check here; which values
        /// are valid is up to the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern void moveView([System.Runtime.InteropServices.In()] int movetype);
        
        /// <summary>
        /// Like setCxdata, this sends its string as a BSTR with no checks on this side; the two
        /// methods use separate DispIds, 17 and 20.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void setPartsdata([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PartsData);
        
        /// <summary>
        /// The runtime routes these through the event provider named by IActiveFormXEvents_Event.
        /// </summary>
        public virtual extern event IActiveFormXEvents_OnActivateEventHandler OnActivate;
        
        /// <summary>
        /// Each extern event here is implemented by the runtime and maps one-to-one to a same-named
        /// event on IActiveFormXEvents_Event. Adding the first handler is what creates the
        /// connection to the control.
        /// </summary>
        public virtual extern event IActiveFormXEvents_OnClickEventHandler OnClick;
        
        public virtual extern event IActiveFormXEvents_OnCreateEventHandler OnCreate;
        
        public virtual extern event IActiveFormXEvents_OnDblClickEventHandler OnDblClick;
        
        public virtual extern event IActiveFormXEvents_OnDestroyEventHandler OnDestroy;
        
        public virtual extern event IActiveFormXEvents_OnDeactivateEventHandler OnDeactivate;
        
        public virtual extern event IActiveFormXEvents_OnKeyPressEventHandler OnKeyPress;
        
        public virtual extern event IActiveFormXEvents_OnPaintEventHandler OnPaint;
        
        public virtual extern event IActiveFormXEvents_OnRet2DEventEventHandler OnRet2DEvent;
    }

    /// <summary>
    /// This is a dual interface, as FDual and FDispatchable show. Callers can reach it either
    /// through IDispatch by DispId or directly by vtable slot, and the declaration order below
    /// fixes the slots, so reordering members would send vtable calls to the wrong method.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("1E57969E-B674-4478-B0E6-89B96D96EBB7")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IActiveFormX {
        /// <summary>
        /// Font is declared as three explicit methods instead of a C# property; SpecialName marks
        /// them as accessors. They must stay in this order and keep DispId -512 to line up with the
        /// control's layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [return: System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")]
        stdole.IFontDisp get_Font();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        void let_Font([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp Value);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        void set_Font([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] ref  stdole.IFontDisp Value);
        
        /// <summary>
        /// DispIds 17 through 20 number the four custom methods in declaration order, and
        /// FormMain3DClass repeats the same numbers. A change in one place must be made in the
        /// other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void setCxdata([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Cxdata);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void close3D();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void moveView([System.Runtime.InteropServices.In()] int movetype);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void setPartsdata([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PartsData);
    }
    
    /// <summary>
    /// Coclass interface: it shares IActiveFormX's Guid, and CoClass lets "new FormMain3D()"
    /// create a FormMain3DClass.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("1E57969E-B674-4478-B0E6-89B96D96EBB7")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(FormMain3DClass))]
    public interface FormMain3D : IActiveFormX, IActiveFormXEvents_Event {
    }
    
    /// <summary>
    /// InterfaceIsIDispatch means the control invokes these only through IDispatch::Invoke by
    /// DispId, so unlike IActiveFormX, method order here does not matter but the DispId numbers do.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("90983646-CA7A-4048-8F3E-ED428C3437CA")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IActiveFormXEvents {
        /// <summary>
        /// PreserveSig keeps the void signatures as declared, so no HRESULT is mapped to or from a
        /// managed exception for these calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnActivate();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void OnClick();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void OnCreate();
        
        /// <summary>
        /// The DispIds are not contiguous: 4 is skipped here, and later numbers jump to 11 and 16.
        /// Each method must keep the exact number the control fires with, not one derived from its
        /// position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void OnDblClick();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void OnDestroy();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void OnDeactivate();
        
        /// <summary>
        /// This is the only event with a parameter. Marking it In and Out lets a value written by
        /// the sink's handler travel back to the control in the same call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void OnKeyPress([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short Key);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void OnPaint();
        
        /// <summary>
        /// DispId 8 comes after 16 in declaration order, which is harmless because dispatch matches
        /// by number alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void OnRet2DEvent();
    }
    
    /// <summary>
    /// Managed view of the source interface. ComEventInterface names the provider that the
    /// runtime creates with the viewer object when a handler is added.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(IActiveFormXEvents), typeof(IActiveFormXEvents_EventProvider))]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface IActiveFormXEvents_Event {
        /// <summary>
        /// Each event uses a delegate whose signature matches the same-named method on
        /// IActiveFormXEvents, with OnKeyPress taking ref short. This is how a handler's shape
        /// lines up with the call the sink receives.
        /// </summary>
        event IActiveFormXEvents_OnActivateEventHandler OnActivate;
        
        event IActiveFormXEvents_OnClickEventHandler OnClick;
        
        event IActiveFormXEvents_OnCreateEventHandler OnCreate;
        
        event IActiveFormXEvents_OnDblClickEventHandler OnDblClick;
        
        event IActiveFormXEvents_OnDestroyEventHandler OnDestroy;
        
        event IActiveFormXEvents_OnDeactivateEventHandler OnDeactivate;
        
        event IActiveFormXEvents_OnKeyPressEventHandler OnKeyPress;
        
        event IActiveFormXEvents_OnPaintEventHandler OnPaint;
        
        event IActiveFormXEvents_OnRet2DEventEventHandler OnRet2DEvent;
    }
    /// <summary>
    /// These delegates are hidden from COM with ComVisible(false), since only managed code creates
    /// or invokes them. Their parameterless signatures match the events they type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IActiveFormXEvents_OnActivateEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IActiveFormXEvents_OnClickEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IActiveFormXEvents_OnCreateEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IActiveFormXEvents_OnDblClickEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IActiveFormXEvents_OnDeactivateEventHandler();
}
