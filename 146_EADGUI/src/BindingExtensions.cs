using System.Windows.Forms;

namespace NDOD
{
    /// <summary>
    /// Binding helpers of the discovery forms. TelnetSSHTab binds its login list box to an ArrayList,
    /// which raises no change notices, and refreshes the binding after each edit.
    /// </summary>
    public static class BindingExtensions
    {
        /// <summary>Makes the bound controls show the list as it is now.</summary>
        public static void Refresh(this BindingManagerBase manager)
        {
            CurrencyManager currency = manager as CurrencyManager;
            if (currency != null)
            {
                currency.Refresh();
            }
        }
    }
}
