/*
 * Read-only view contracts for product selection. A group exposes an observable list of selectors
 * plus display flags, and each selector exposes its option list, pricing text, name, and add and
 * delete commands.
 */
namespace PelreVo.ViewModels.Guided.Interfaces
{
    public interface IProductSelectorGroup
    {
        System.Collections.ObjectModel.ObservableCollection<IProductSelector> ContentList { get;}

        bool ShowQuantity { get;}
        bool IsUsage { get;}
        object QtyColumnWidth { get;}
        bool ShowActionButton { get;}
    }

    public interface IProductSelector
    {

        /// <summary>
        /// The only member with a setter, so it is the one value that can be written through either
        /// interface.
        /// </summary>
        int NumericValue { get; set; }

        System.Collections.ObjectModel.ObservableCollection<OptionsViewModel> SelectList { get; }

        bool IsQuantityEnabled {get;}
        
        string PriceStr { get; }

        decimal Price { get; }

        string ProductName { get; }

        bool DeleteEnable { get; }

        bool ShowDelete { get; }

        bool IsCombo { get; }

        CommandHandler DeleteCommand { get; }

        bool IsNone { get; }

        string PricePostfix { get;}
        string EmptyPricingPostfix { get; }
        bool ShowAddButton { get; }
        CommandHandler AddCommand { get; }
    }
}
