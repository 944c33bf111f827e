/*
 * Search callback returning CcwData for a given number of days back.
 */
using System.Collections.Generic;
using Solbetia.WpfControls.Model.CCWOrderingSystem;

namespace Solbetia.WpfControls.ViewModels.CCWOrderingSystem
{
    public delegate IEnumerable<CcwData> DelegateSearchEvent(int daysback);
}
