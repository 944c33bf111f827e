/*
 * Callback taking a sender and paging integers, returning untyped objects plus numOfProjects via
 * out.
 */
using System.Collections.Generic;

namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
   public delegate IEnumerable<object> DelegateGetProjects(object sender, int pageIndex, int pageSize, int take, out int numOfProjects);
}
