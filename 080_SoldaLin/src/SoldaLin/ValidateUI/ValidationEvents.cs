/*
 * Selection-change delegate for the validation UI, carrying a bValidate flag.
 */
namespace SoldaLin.ValidateUI
{
    public delegate void SelectedChangedEventHandler(object sender, bool bValidate);

}
