/*
 * Contract for a validation view that holds expanded, collapsed and main data tables and offers
 * show, form-display and refresh operations.
 */
using System.Data;

namespace SoldaLin.Validation
{
    public interface IValidateView
    {
        DataTable ExpandedTable { get; set;}

        DataTable CollapsedTable { get; set; }

        DataTable MainTable { get; }

        bool Expanded { get; }

        bool Silent { get; }

        void ShowView (bool bShow);

        IValidateView ShowValidateForm();

        void UpdateCtrl();
    }
}
