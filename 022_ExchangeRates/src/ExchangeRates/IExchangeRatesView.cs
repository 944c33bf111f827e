using System.Windows.Forms;

namespace ExchangeRates
{
	/// <summary>
	/// Defines the contract for the Exchange Rates/Currencies View
	/// </summary>
	public interface IExchangeRatesView
	{
		/// <summary>
		/// Inits the instance of the View
		/// </summary>
		void Init();

		/// <summary>
		/// Gets or sets the Presenter
		/// </summary>
		ExchangeRatesPresenter Presenter { get; set; }

		/// <summary>
		/// Shows ExchangeRates dialog to the user
		/// </summary>
		DialogResult ShowExchangeRatesDialog();

		/// <summary>
		/// Indicates source for ComboBoxRate ItemsSource 
		/// </summary>
		object ComboBoxRateDataSource { set; }

		/// <summary>
		/// Indicates source for GridRate ItemsSource
		/// </summary>
		object GridRateDataSource { set; }

		/// <summary>
		/// Sets or gets the text of the selected item in the ComboBoxRate
		/// </summary>
		string ComboBoxRateSelectedItem { get; set; }

		/// <summary>
		/// Sets the text for the Label in the View
		/// </summary>
		string SelectedCurrencyLabel { get; set; }

		/// <summary>
		/// Allows for the presenter to show messages to the user.
		/// </summary>
		/// <returns>DialogResult</returns>
		DialogResult ShowMessage(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

		/// <summary>
		/// Sets/Gets text for Label that indicates when the exchage rates where set
		/// </summary>
		string LabelExchangeRatesSetOn { get; set; }

		/// <summary>
		/// Sets/Gets text for Label that indicates when the cuurency rates where last updated
		/// </summary>
		string LabelLastCurrencyUpdate { get; set; }

		/// <summary>
		/// Closes the ExchangeRates dialog
		/// </summary>
		void CloseRatesDialog();

		/// <summary>
		/// Indicates wether or not the Update ButtonTool is Enabled
		/// </summary>
		bool BtnUpdateRatesState { get; set; }
	}
}
