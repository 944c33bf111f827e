 
/*
 * Outcome of an action: Succeeded is 0 and Failed is 1.
 */
namespace Launcher.Utils 
{ 
    public enum ActionResult 
    { 
        Succeeded, 
        Failed 
    } 
} 
