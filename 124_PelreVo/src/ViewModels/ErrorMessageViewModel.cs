/*
 * Wraps one ConfigurationMessage for display, exposing its text and type and a map from each
 * hyperlink text to the item it points at. The navigation command hands MessageId to the client
 * view model, which performs the navigation.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;
using System.Windows.Input;

namespace PelreVo.ViewModels
{
	public class ErrorMessageViewModel : ViewModelBase
	{
		ConfiguratorClientViewModel _configuratorClientViewModel;
		ConfigurationMessage _messages;
		Dictionary<string, ItemIdentifier> _hyperLinkToId;

		public Dictionary<string, ItemIdentifier> HyperLinkToId
		{
			get { return _hyperLinkToId; }
		}


		public ErrorMessageViewModel(ConfigurationMessage message, ConfiguratorClientViewModel configuratorClientViewModel)
		{
			_messages = message;
			_configuratorClientViewModel = configuratorClientViewModel;
			// The command ignores its parameter and always navigates to MessageId.
			NevigateToError = new Commands.RelayCommand((param) => OnNevigateToError());
			BuildHyperLinkToIdDictionary();
			
		}

		private void BuildHyperLinkToIdDictionary()
		{
			_hyperLinkToId = new Dictionary<string, ItemIdentifier>();
			// When either list is null the map stays empty.
			if (_messages.MessageSources != null && _messages.Hyperlinks != null)
			{
				// Links and sources are paired by position, Hyperlinks[i] with MessageSources[i];
				// a repeated link text keeps the source of its last occurrence.
				for (int i = 0; i < _messages.Hyperlinks.Count; i++)
				{
					var link = _messages.Hyperlinks[i];
					var entity = _messages.MessageSources[i];
					_hyperLinkToId[link] = entity;
				}
			}

		}

		public string MessageItem
		{
			get { return _messages.Message; }
		}

		public MessageType ErrorType
		{
			get { return _messages.MessageType; }
		}

		/// <summary>
		/// Not filled by this class; whoever creates the view model must set it for navigation to
		/// have a target.
		/// </summary>
		public ItemIdentifier MessageId
		{
			get;set;
		}

		public ICommand NevigateToError
		{
			get;private set;
		}

		public void OnNevigateToError()
		{
			_configuratorClientViewModel.OnNevigateToError(this.MessageId);
		}
	}
}
