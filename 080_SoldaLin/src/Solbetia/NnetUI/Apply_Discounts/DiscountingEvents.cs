/*
 * Declares the delegate types that the discount dialog's controls use to signal selection,
 * filtering, discount and message events, plus shared delegates and enums in the SoldaLin
 * namespace.
 */
using System;
using System.Windows.Forms;

using SoldaLin.Find;
using Solbetia.NnetUI.Apply_Discounts;

namespace Solbetia.NnetUI.Apply_Discounts
{
    public delegate void EventSelect(Object sender);
    public delegate void EventApplyDrawingFilter(Object sender);
    public delegate void EventApplyDiscount(Object sender);
    public delegate void EventApplyFilter(Object sender);
    public delegate void EventFilterChanged(Object sender);
    public delegate void EventDiscountChanged(Object sender);
    /// <summary>
    /// Carries one grid item's identifier and its new discount value.
    /// </summary>
    public delegate void EventSetDiscount(Object sender, string itemID, float discount); 
    /// <summary>
    /// Carries everything MessageBox.Show needs, so the receiver decides whether to display it.
    /// </summary>
    public delegate void EventMessage(Object sender, string msg, string msgCaption, MessageBoxButtons mButtons, MessageBoxIcon mIcon);
}

namespace SoldaLin
{
    public delegate void CancelEventHandler(object sender);
    public delegate void SuspendEventHandler(object sender, bool status);
    public delegate bool EventApplyInvoke(string userName, string userPass);

    public enum ShadingStyles
    {
        Horizontal,
        Vertical,
        DiagonalUp,
        DiagonalDown,
        FromCorner,
        FromCenter
    }

    /// <summary>
    /// Declared without an access modifier, so this enum and FormatStyle are visible only inside
    /// the assembly.
    /// </summary>
    enum TabPageName
    {
        Line,
        Fill,
        Shadow,
        Link,
        Image
    }

    enum FormatStyle 
    {
        ShapeFormat,
        LinkFormat, 
        LineFormat
    }
}
