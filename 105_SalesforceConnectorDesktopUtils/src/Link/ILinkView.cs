/*
 * Declares the window a link presenter drives: Initialize hands over the presenter with the
 * starting button text, tooltip, address and enabled state, and later calls change these values or
 * request navigation, error messages, help and closing.
 */
using System;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Link
{
    public interface ILinkView
    {
        // Methods
        void Initialize(LinkPresenter Presenter, String selectButtonText, String selectButtonTooltip, Uri startingUri, bool enableButton);        
        Cursor Cursor { set; }
        void ShowLinkDialog();

        // Properties
        bool EnableSelectedButton { set; }
        String SelectedButtonTooltip { set; }
        String SelectedButtonText { set; }
        /// <summary>
        /// URI is the only readable value here, so any current address the presenter needs comes
        /// from it.
        /// </summary>
        Uri URI { get; set; }
        void GoBack();
        void GoForward();
        void ShowErrorMessage(String text, String caption);
        void CloseDialog();

        void RunHelp(String binPath);
    }
}
