/*
 * Declares parameterless event handler delegates for destroy, paint and Ret2DEvent events, a
 * key-press delegate that passes the key by reference, and three enums for border style, mouse
 * button and print scaling. Each enum member has an explicit integer value, so renaming or
 * reordering members does not change the number it maps to.
 */
namespace MibeRel {
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(false) hides these delegate types from COM callers while leaving them usable from
    /// .NET.
    /// </summary>
    [ComVisible(false)]
    public delegate void IActiveFormXEvents_OnDestroyEventHandler();
    
    /// <summary>
    /// Key is passed by reference, so a handler can change it and the caller sees the new value.
    /// </summary>
    [ComVisible(false)]
    public delegate void IActiveFormXEvents_OnKeyPressEventHandler([In] [Out] ref short Key);
    
    [ComVisible(false)]
    public delegate void IActiveFormXEvents_OnPaintEventHandler();
    
    [ComVisible(false)]
    public delegate void IActiveFormXEvents_OnRet2DEventEventHandler();

    /// <summary>
    /// The Guid attribute gives the enum a fixed identity when it is exported to a COM type
    /// library.
    /// </summary>
    [Guid("2666692F-B171-432E-B06A-CE4E3D1E03A2")]
    public enum TxActiveFormBorderStyle
    {
        
        /// <summary>
        /// afbNone
        /// </summary>
        afbNone = 0,

        /// <summary>
        /// afbSingle
        /// </summary>
        afbSingle = 1,

        /// <summary>
        /// afbSunken
        /// </summary>
        afbSunken = 2,

        /// <summary>
        /// afbRaised
        /// </summary>
        afbRaised = 3,
    }

    [Guid("2E57AAEF-8671-4B00-B13B-F8425BCD5881")]
    public enum TxMouseButton
    {

        /// <summary>
        /// mbLeft
        /// </summary>
        mbLeft = 0,

        /// <summary>
        /// mbRight
        /// </summary>
        mbRight = 1,

        /// <summary>
        /// mbMiddle
        /// </summary>
        mbMiddle = 2,
    }
    
    [Guid("A678B43F-E4FE-414B-A6C1-4DD4F9D2BE3B")]
    public enum TxPrintScale
    {
        
        /// <summary>
        /// poNone
        /// </summary>
        poNone = 0,
        
        /// <summary>
        /// poProportional
        /// </summary>
        poProportional = 1,
        
        /// <summary>
        /// poPrintToFit
        /// </summary>
        poPrintToFit = 2,
    }
}
