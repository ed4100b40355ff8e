using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace MibeRel
{
    #region IActiveFormXEvents_EventProvider class

    internal sealed class IActiveFormXEvents_EventProvider : IActiveFormXEvents_Event, IDisposable
    {
        // IConnectionPointContainer object.
        private IConnectionPointContainer m_ConnectionPointContainer;
        // ArrayList to store the SinkHelper objects.
        private System.Collections.ArrayList m_aEventSinkHelpers = null;
        // IConnectionPoint object.
        private IConnectionPoint m_ConnectionPoint = null;

        // Constructor.
        public IActiveFormXEvents_EventProvider(object RCWObject)
        {
            // The cast makes the runtime query the COM object for IConnectionPointContainer and
            // throws InvalidCastException if it is not there, so a wrong object fails here rather
            // than on the first add.
            m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;
        }

        // Initializes the IConnectionPoint.
        private void Init()
        {
            // Find the connection point.
            IConnectionPoint tempConnectionPoint = null;
            // IID of the outgoing event interface whose connection point is wanted.
            Guid uid = typeof(IActiveFormXEvents).GUID;
            // If the object has no connection point for this IID, the failing HRESULT surfaces as
            // a COMException and the add that called Init fails before anything is advised.
            m_ConnectionPointContainer.FindConnectionPoint(ref uid, out tempConnectionPoint);
            // Assigned only after FindConnectionPoint returns, so if that call throws the field
            // stays null and the next add tries Init again.
            m_ConnectionPoint = tempConnectionPoint;

            // Create an ArrayList to store sink objects.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnActivateEventHandler OnActivate
        {
            // Each handler gets its own sink and cookie, even when the same delegate is added
            // twice. The sink is advised before its delegate is set and it is stored, so if Advise
            // throws nothing is added to the list.
            add
            {
                // All nine events share one sink list and one connection point, so every add and
                // remove locks the same object to keep Init, Advise and the list in step.
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnActivateDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // A sink is matched by its OnActivate delegate. Delegate Equals compares target and
            // method, so a new delegate made from the same instance and method still matches.
            remove
            {
                lock (this)
                {
                    // Null when nothing has been added yet or the last sink was removed, and
                    // removing then does nothing.
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    // Sinks for the other events sit in the same list with this field null, and
                    // the null check skips them and keeps Equals off a null reference. A delegate
                    // that was never added matches nothing and leaves the list as it is.
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnActivateDelegate != null && iActiveFormXEventsSinkHelper.m_OnActivateDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            // count was read before RemoveAt and covers the sinks of all nine
                            // events, so 1 means the list is now empty. Unadvise has already run
                            // above, before the connection point is released. Example: one OnClick
                            // and one OnPaint handler give count 2. Removing the OnClick one keeps
                            // the connection point, and removing the OnPaint one then sees count 1
                            // and releases it.
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                // ReleaseComObject drops the runtime's reference, so the wrapper
                                // must not be used again, and clearing the field keeps later code
                                // from reaching it.
                                m_ConnectionPoint = null;
                                // Resetting both fields lets the next add of any event run Init
                                // again and fetch a fresh connection point. Until then the null
                                // guard turns every remove into a no-op.
                                m_aEventSinkHelpers = null;
                            }
                            // Leaving the loop at once is required because RemoveAt shifted the
                            // later items down and count is now stale, so going on could skip an
                            // item or index past the end. One remove therefore drops just one
                            // sink, and a handler added twice has to be removed twice.
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnClickEventHandler OnClick
        {
            // Same steps as the OnActivate add, with only the OnClick delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnClickDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnClick delegate only, and the count, break and release rules are
            // those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnClickDelegate != null && iActiveFormXEventsSinkHelper.m_OnClickDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnCreateEventHandler OnCreate
        {
            // Same steps as the OnActivate add, with only the OnCreate delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnCreateDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnCreate delegate only, and the count, break and release rules are
            // those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnCreateDelegate != null && iActiveFormXEventsSinkHelper.m_OnCreateDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnDblClickEventHandler OnDblClick
        {
            // Same steps as the OnActivate add, with only the OnDblClick delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnDblClickDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnDblClick delegate only, and the count, break and release rules are
            // those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnDblClickDelegate != null && iActiveFormXEventsSinkHelper.m_OnDblClickDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnDestroyEventHandler OnDestroy
        {
            // Same steps as the OnActivate add, with only the OnDestroy delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnDestroyDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnDestroy delegate only, and the count, break and release rules are
            // those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnDestroyDelegate != null && iActiveFormXEventsSinkHelper.m_OnDestroyDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnDeactivateEventHandler OnDeactivate
        {
            // Same steps as the OnActivate add, with only the OnDeactivate delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnDeactivateDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnDeactivate delegate only, and the count, break and release rules
            // are those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnDeactivateDelegate != null && iActiveFormXEventsSinkHelper.m_OnDeactivateDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnKeyPressEventHandler OnKeyPress
        {
            // Same steps as the OnActivate add, with only the OnKeyPress delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnKeyPressDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnKeyPress delegate only, and the count, break and release rules are
            // those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnKeyPressDelegate != null && iActiveFormXEventsSinkHelper.m_OnKeyPressDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnPaintEventHandler OnPaint
        {
            // Same steps as the OnActivate add, with only the OnPaint delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnPaintDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnPaint delegate only, and the count, break and release rules are
            // those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnPaintDelegate != null && iActiveFormXEventsSinkHelper.m_OnPaintDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        // Implements the RCW method.
        public event IActiveFormXEvents_OnRet2DEventEventHandler OnRet2DEvent
        {
            // Same steps as the OnActivate add, with only the OnRet2DEvent delegate set on the new
            // sink.
            add
            {
                lock (this)
                {
                    // Initialize the connection point.
                    if (m_ConnectionPoint == null)
                        Init();

                    // Create a new instance of the SinkHelper.
                    IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = new IActiveFormXEvents_SinkHelper();

                    // Advise the connection point.
                    m_ConnectionPoint.Advise(iActiveFormXEventsSinkHelper, out iActiveFormXEventsSinkHelper.m_dwCookie);

                    // Set the delegate.
                    iActiveFormXEventsSinkHelper.m_OnRet2DEventDelegate = value;

                    // Store the SinkHelper.
                    m_aEventSinkHelpers.Add(iActiveFormXEventsSinkHelper);
                }
            }
            // Matches on the OnRet2DEvent delegate only, and the count, break and release rules
            // are those of the OnActivate remove.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;

                    // Search for the specified delegate.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Get the SinkHelper object.
                        IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper = (IActiveFormXEvents_SinkHelper)(m_aEventSinkHelpers[i]);

                        // If the delegate matches then remove it.
                        if (iActiveFormXEventsSinkHelper.m_OnRet2DEventDelegate != null && iActiveFormXEventsSinkHelper.m_OnRet2DEventDelegate.Equals(value))
                        {
                            // Remove the delegate from our local list.
                            m_aEventSinkHelpers.RemoveAt(i);

                            // Unadvise the sink from the connection point.
                            m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                // Release the connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            // Per the standard dispose pattern, true marks the call as coming from user code
            // rather than from a finalizer.
            Dispose(true);
            // Cleanup has already run, so the finalizer does not need to run as well.
            GC.SuppressFinalize(this);
        }

        // Unadvises every stored sink and releases the connection point, so a later add runs Init
        // again. With no connection point held there is nothing to undo.
        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;

                foreach (IActiveFormXEvents_SinkHelper iActiveFormXEventsSinkHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(iActiveFormXEventsSinkHelper.m_dwCookie);

                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }

        ~IActiveFormXEvents_EventProvider()
        {
            Dispose(false);
        }
    }

    #endregion
}
