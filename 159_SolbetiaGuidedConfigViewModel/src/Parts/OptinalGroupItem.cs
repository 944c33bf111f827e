/*
 * A group entry marking whether its options allow only one selection.
 */
using Solbetia.Guided.Config.ViewModel.Base;

namespace Solbetia.Guided.Config.ViewModel.Parts
{
    public class OptinalGroupItem : EntityBase
    {
        public bool IsSingleSelection;
    }
}
