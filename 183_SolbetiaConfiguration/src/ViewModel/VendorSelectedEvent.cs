/*
 * Prism event whose string payload is a vendor entry's name.
 */
using Microsoft.Practices.Prism.Events;

namespace Solbetia.Configuration.ViewModel
{
    public class VendorSelectedEvent : CompositePresentationEvent<string>
    {
    
    }
}
