/*
 * Drives a multi-screen wizard inside one panel: user controls are stored by position, only the
 * current one is visible, and Next and Back move between them. Each move hides the current
 * control, changes the index and calls SetCurrentScreen. That method shows the new control and
 * updates the shared Back, Next and Refresh buttons and the password check box. Screens that
 * implement the customizer IUserControl interface are validated and saved before Next moves on,
 * and can ask to be refreshed when shown. Errors during a move are logged and reported in a
 * message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RenveRix.common;
using static RenveRix.common.Consts;
using JalreTix;

namespace QuaraVo.ui.customizer
{
    public class WizardManagerBase
    {
        protected Panel _mainPanel = null;
        protected int _currentScreen = 0;
        /// <summary>
        /// Keys are the positions assigned by the constructor, counted from 0, and _currentScreen
        /// is used directly as a key into this map.
        /// </summary>
        protected SortedDictionary<int, UserControl> _screens = new SortedDictionary<int, UserControl>();
        protected Button _nextButton = null;
        protected Button _backButton = null;
        protected Button _refreshButton = null;
        /// <summary>
        /// Shown only on the last screen, where it reflects whether a password is set.
        /// </summary>
        protected CheckBox _checkBoxProtectedPassword = null;
        protected FormCustomizerBase _customizerBase = null;
        public WizardManagerBase(FormCustomizerBase customizerBase, Panel mainPanel, SortedDictionary<int, UserControl> screens, Button nextButton, Button backButton, Button refreshButton, CheckBox checkBoxProtectedPassword)
        {
            _customizerBase = customizerBase;
            _mainPanel = mainPanel;
            _nextButton = nextButton;
            _backButton = backButton;
            _refreshButton = refreshButton;
            _checkBoxProtectedPassword = checkBoxProtectedPassword;
            // Screens are renumbered from 0 in ascending key order, so keys 10, 20 and 30 become
            // positions 0, 1 and 2.
            int index = 0;
            foreach (int key in screens.Keys)
            {
                AddScreen(index, screens[key]);
                index++;
            }

            SetCurrentScreen();
        }

        /// <summary>
        /// Returns to position 0 with an empty screen set and no button references; controls
        /// already placed in the panel are not removed.
        /// </summary>
        public void Init()
        {
            _currentScreen = 0;
            _screens = new SortedDictionary<int, UserControl>();
            _nextButton = null;
            _backButton = null;
            _refreshButton = null;
        }

        private void SetCurrentScreen()
        {
            if (_screens.Count == 0)
                return;

            ShowScreen(_currentScreen, true);

            if (_currentScreen == 0)
            {
                _backButton.Enabled = false;
            }
            else
            {
                _backButton.Enabled = true;
            }

            // On the last screen Next becomes Finish and keeps whatever Enabled state it had,
            // while every other screen enables it.
            if (_currentScreen == _screens.Count - 1)
            {
                _nextButton.Text = "Finish";
            }
            else
            {
                _nextButton.Text = "Next >";
                _nextButton.Enabled = true;
            }

            if (_screens[_currentScreen] is RenveRix.common.Consts.CustomizerBase.IUserControl && (_screens[_currentScreen] as RenveRix.common.Consts.CustomizerBase.IUserControl).ShowRefreshButton)
            {
                _refreshButton.Visible = true;
            }
            else
            {
                _refreshButton.Visible = false;
            }

            // The last screen reuses the refresh button as the password button and always shows
            // it, overriding the visibility chosen above.
            if (_currentScreen == _screens.Count - 1)
            {
                _refreshButton.Visible = true;
                _refreshButton.Text = "Set password...";
                _checkBoxProtectedPassword.Visible = true;
                // The check box is ticked exactly when the data manager holds a non-empty
                // password.
                if (!string.IsNullOrEmpty(_customizerBase.DataManager.Password))
                    _checkBoxProtectedPassword.Checked = true;
                else
                    _checkBoxProtectedPassword.Checked = false;
            }
            else
            {
                _refreshButton.Text = "Refresh...";
                _checkBoxProtectedPassword.Visible = false;
            }

            // This runs after ShowScreen, so a screen that asks for refresh on load is already
            // visible and has had its Show call.
            if (_screens[_currentScreen] is RenveRix.common.Consts.CustomizerBase.IUserControl && (_screens[_currentScreen] as RenveRix.common.Consts.CustomizerBase.IUserControl).RefreshOnLoad)
            {
                ((RenveRix.common.Consts.CustomizerBase.IUserControl)_screens[_currentScreen]).Refresh();
            }
        }

        /// <summary>
        /// Indices without a screen are ignored, any exception is logged rather than thrown, and
        /// the cursor is reset to the default in every case.
        /// </summary>
        private void ShowScreen(int index, bool show)
        {
            try
            {
                if (_screens.ContainsKey(index))
                {
                    Cursor.Current = Cursors.WaitCursor;

                    _screens[index].Visible = show;
                    if (show)
                    {
                        if (_screens[index] is RenveRix.common.Consts.CustomizerBase.IUserControl)
                            ((RenveRix.common.Consts.CustomizerBase.IUserControl)_screens[index]).Show();
                    }
                }
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void AddScreen(int orderNumber, UserControl uc)
        {
            // A position already in use, or a control already added, is skipped without error. New
            // controls start hidden until ShowScreen reveals them.
            if (!_screens.ContainsKey(orderNumber) && !_screens.ContainsValue(uc))
            {
                _screens.Add(orderNumber, uc);
                uc.Visible = false;
                _mainPanel.Controls.Add(uc);
            }
        }

        public void Next()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //Validate
                if (_screens[_currentScreen] is RenveRix.common.Consts.CustomizerBase.IUserControl)
                {
                    // A screen that fails validation keeps the wizard on it, and nothing is saved.
                    if (!((RenveRix.common.Consts.CustomizerBase.IUserControl)_screens[_currentScreen]).Validate())
                    {
                        return;
                    }
                }

                //save current
                if (_screens[_currentScreen] is RenveRix.common.Consts.CustomizerBase.IUserControl)
                    ((RenveRix.common.Consts.CustomizerBase.IUserControl)_screens[_currentScreen]).Save();

                //switch
                ShowScreen(_currentScreen, false);
                // The old screen is hidden before the index moves, so only one control is visible
                // at a time.
                _currentScreen++;
                SetCurrentScreen();
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                string errMsg = "";
                ReturnCode retCode = ReturnCode.ErrorUnknown;
                // HandleSystemError may supply a message; if it does not, the exception text is
                // shown instead.
                _customizerBase.HandleSystemError(_customizerBase.SystemErrorMethod, e, out errMsg, ref retCode);
                if (string.IsNullOrEmpty(errMsg))
                    errMsg = e.Message;
                MessageBox.Show(Helper.Instance.ForgroundWindow, errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void Back()
        {
            try
            {
                //switch
                ShowScreen(_currentScreen, false);
                // Back neither validates nor saves the screen being left.
                _currentScreen--;
                SetCurrentScreen();
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                string errMsg = "";
                ReturnCode retCode = ReturnCode.ErrorUnknown;
                _customizerBase.HandleSystemError(_customizerBase.SystemErrorMethod, e, out errMsg, ref retCode);
                if (string.IsNullOrEmpty(errMsg))
                    errMsg = e.Message;
                MessageBox.Show(Helper.Instance.ForgroundWindow, errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public int CurrentScreen
        {
            get
            {
                return _currentScreen;
            }
        }
    }
}
