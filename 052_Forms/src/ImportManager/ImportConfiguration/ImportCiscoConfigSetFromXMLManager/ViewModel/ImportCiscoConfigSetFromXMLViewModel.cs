/*
 * Backs an import dialog whose bound properties hold the typed ID, an order-type text, a notes
 * flag, a search start date and a chosen price list. Each setter raises NotifyPropertyChanged so
 * the view refreshes. The button commands do no work themselves. Each raises its matching
 * RoutedEventHandler event with this view model as sender, so the subscribing code decides what
 * each button does. PriceListCollection has to be filled before a name is chosen, because the name
 * setter looks up the PLID there. Reset blanks the typed ID and the selection, then calls the base
 * class's Clear.
 */
using Forms.Common;
using Forms.Common.ViewModel;
using Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager.ViewModel
{
	/// <summary>
	/// The import dialog: the ID typed in, or the row picked from the dated list searched in a price
	/// list; each button raises its event for the hosting wrapper.
	/// </summary>
	public class ImportCiscoConfigSetFromXMLViewModel : ViewModelBase<ImportCiscoConfigSetFromXMLEntity>
	{
		/// <summary>
		/// Typed as object, so any value can be bound as the dialog's content; the setter raises a
		/// change notice so a bound content host updates.
		/// </summary>
		private object contentControlToShow;
		private string configSetIdTextField;
		private string systemOrderTypeTextBlock;
		private bool importNotes;
		/// <summary>
		/// Starts at midnight one month before today. AddMonths clamps the day, so opening on day
		/// 31 of a month that follows a 30-day month starts on day 30.
		/// </summary>
		private DateTime startDateTime = DateTime.Today.AddMonths(-1);
		private string priceListSelected;
		/// <summary>
		/// Kept apart from the name, so it keeps its old value when a name not found in
		/// PriceListCollection is set.
		/// </summary>
		private int priceListSelectedValue;

		/// <summary>
		/// Each event is raised by the command of the same purpose below, with this view model as
		/// sender and empty RoutedEventArgs.
		/// </summary>
		public event RoutedEventHandler OKButtonCommand;
		public event RoutedEventHandler CancelButtonCommand;
		public event RoutedEventHandler UpdateButtonCommand;
		public event RoutedEventHandler ClrearButtonCommand;
		public event RoutedEventHandler SearchListButtonCommand;
		public event RoutedEventHandler SearchFromListCancelButtonCommand;
		public event RoutedEventHandler SearchFromListSelectButtonCommand;

		/// <summary>Price list name to PLID.</summary>
		public Dictionary<string, int> PriceListCollection { get; } = new Dictionary<string, int>();

		public object ContentControlToShow
		{
			get { return contentControlToShow; }
			set { contentControlToShow = value; NotifyPropertyChanged("ContentControlToShow"); }
		}

		public string ConfigSetIdTextField
		{
			get { return configSetIdTextField; }
			set { configSetIdTextField = value; NotifyPropertyChanged("ConfigSetIdTextField"); }
		}

		public string SystemOrderTypeTextBlock
		{
			get { return systemOrderTypeTextBlock; }
			set { systemOrderTypeTextBlock = value; NotifyPropertyChanged("SystemOrderTypeTextBlock"); }
		}

		public bool ImportNotes
		{
			get { return importNotes; }
			set { importNotes = value; NotifyPropertyChanged("ImportNotes"); }
		}

		public DateTime StartDateTime
		{
			get { return startDateTime; }
			set { startDateTime = value; NotifyPropertyChanged("StartDateTime"); }
		}

		/// <summary>The chosen price list by name; choosing a listed name also chooses its PLID.</summary>
		public string PriceListSelected
		{
			get { return priceListSelected; }
			set
			{
				priceListSelected = value;
				// A null or unlisted name leaves PriceListSelectedValue as it was. For example,
				// with {"A":3}, choosing "A" sets 3, and choosing "B" afterwards still leaves 3.
				if (value != null && PriceListCollection.TryGetValue(value, out int plid))
				{
					// Set through the property, so the PLID's change notice fires before the one
					// for the name.
					PriceListSelectedValue = plid;
				}
				NotifyPropertyChanged("PriceListSelected");
			}
		}

		public int PriceListSelectedValue
		{
			get { return priceListSelectedValue; }
			set { priceListSelectedValue = value; NotifyPropertyChanged("PriceListSelectedValue"); }
		}

		/// <summary>
		/// Wraps the base class's SelectedEntity so bindings get a change notice under this
		/// property's name.
		/// </summary>
		public ImportCiscoConfigSetFromXMLEntity SelectedImportCiscoConfigSetFromXMLEntity
		{
			get { return SelectedEntity; }
			set { SelectedEntity = value; NotifyPropertyChanged("SelectedImportCiscoConfigSetFromXMLEntity"); }
		}

		/// <summary>
		/// Each getter builds a new CommandEx on every read; the lambda ignores its parameter t and
		/// raises the paired event.
		/// </summary>
		public ICommand OKCommand => new CommandEx(t => OKButtonCommand(this, new RoutedEventArgs()));
		public ICommand CancelCommand => new CommandEx(t => CancelButtonCommand(this, new RoutedEventArgs()));
		public ICommand UpdateCommand => new CommandEx(t => UpdateButtonCommand(this, new RoutedEventArgs()));
		public ICommand ClearCommand => new CommandEx(t => ClrearButtonCommand(this, new RoutedEventArgs()));
		public ICommand SearchListCommand => new CommandEx(t => SearchListButtonCommand(this, new RoutedEventArgs()));
		public ICommand SearchFromListCancelCommand => new CommandEx(t => SearchFromListCancelButtonCommand(this, new RoutedEventArgs()));
		public ICommand SearchFromListSelectCommand => new CommandEx(t => SearchFromListSelectButtonCommand(this, new RoutedEventArgs()));

		/// <summary>Clears what was typed, picked and listed.</summary>
		public void Reset()
		{
			// Set through the properties rather than the fields, so change notices blank the bound
			// controls.
			ConfigSetIdTextField = string.Empty;
			SelectedImportCiscoConfigSetFromXMLEntity = null;
			Clear();
		}
	}
}
