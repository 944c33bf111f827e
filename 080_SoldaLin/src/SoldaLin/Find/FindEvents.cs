using System;

namespace SoldaLin.Find
{
    // Find tab options has been changed
    //
    public delegate void AttributeChangedEventHandler(Object sender);

    // Library Check changed
    //
    public delegate void FindInLibCheckStateChangedEventHandler(object sender, EventArgs e);

    // Search by Project/Favorites Fav changed
    //
    public delegate void FindInProjFavCheckStateChangedEventHandler(object sender, EventArgs e);

    // Search By Entry changed
    //
    public delegate void LibSearchByCheckStateChangedEventHandler(object sender, EventArgs e);

    // Find what box changed or Enter pressed
    //
    public delegate void FindWhatTextChangedEventHandler(object sender, EventArgs e);
    /// <summary>
    /// Raised when Enter is pressed in the find-what box, separate from text changes.
    /// </summary>
    public delegate void FindWhatEnterKeyDownEventHandler(object sender, EventArgs e);

    // Find event handlers
    //
    public delegate void EventHandlerQuery(Object sender, Query query);

    // Find Application Idle handler
    //
    public delegate void IdleEventHandler(object sender, EventArgs e);
}
