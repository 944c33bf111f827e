/*
 * Callback taking a sender and a criteria string, returning an untyped object sequence.
 */
using System.Collections.Generic;

namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate IEnumerable<object> DelegateSearchProject(object sender, string criteria);
}
