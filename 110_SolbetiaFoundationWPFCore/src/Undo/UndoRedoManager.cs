/*
 * Routes undo, redo, commit and cancel to whichever transaction scope is active, with scopes kept
 * in a dictionary by key and a default scope that cannot be deleted. A scope is created the first
 * time its key is activated, and deleting the active scope leaves the default one active.
 * IsEnabled gates availability, Undo, Redo and BeginTransaction, but Commit and Cancel still reach
 * the active scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// The undo-redo engine the bootstrapper registers by default: a default scope plus any scopes made by
    /// key, one of them active; undo, redo, commit and cancel act on the active scope. While disabled it hands
    /// out empty transactions and undoes nothing.
    /// </summary>
    [Export(typeof(IUndoRedoManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class UndoRedoManager : IUndoRedoManager
    {
        /// <summary>
        /// A private object reference is the default key, so DeleteScope can recognise it by
        /// reference and refuse to remove it.
        /// </summary>
        private static readonly object DefaultScopeKey = new object();
        private readonly Dictionary<object, ITransactionScope> _scopes = new Dictionary<object, ITransactionScope>();
        private readonly ITransactionScope _defaultScope;
        private ITransactionScope _activeScope;
        /// <summary>
        /// Setting IsEnabled raises no event.
        /// </summary>
        private bool _isEnabled = true;

        public UndoRedoManager()
        {
            _defaultScope = new TransactionScope(DefaultScopeKey);
            _scopes.Add(DefaultScopeKey, _defaultScope);
            _activeScope = _defaultScope;
        }

        public bool IsUndoAvailable { get { return _isEnabled && _activeScope.IsUndoAvailable; } }

        public bool IsRedoAvailable { get { return _isEnabled && _activeScope.IsRedoAvailable; } }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public ITransactionScope ActiveScope { get { return _activeScope; } }

        public IUndoTransaction CurrentTransaction { get { return _activeScope.CurrentTransaction; } }

        public bool IsDefaultScopeActive { get { return _activeScope == _defaultScope; } }

        public void ActivateScope(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            ITransactionScope scope;
            // A key seen for the first time gets a new empty scope, so activating also creates.
            if (!_scopes.TryGetValue(key, out scope))
            {
                scope = new TransactionScope(key);
                _scopes.Add(key, scope);
            }
            _activeScope = scope;
        }

        public void ActivateScope(ITransactionScope scopeToActivate)
        {
            if (scopeToActivate == null)
            {
                throw new ArgumentNullException("scopeToActivate");
            }
            // When the key is already registered, the registered scope becomes active, not the one
            // passed in; a second scope object with the same key leaves the first one in charge.
            if (!_scopes.ContainsKey(scopeToActivate.Key))
            {
                _scopes.Add(scopeToActivate.Key, scopeToActivate);
            }
            _activeScope = _scopes[scopeToActivate.Key];
        }

        public bool HasScope(object key)
        {
            return key != null && _scopes.ContainsKey(key);
        }

        /// <summary>
        /// Deleting the active scope makes the default scope active again; the default scope itself stays.
        /// </summary>
        public void DeleteScope(object key)
        {
            // The default key is compared by reference here.
            if (key == null || key == DefaultScopeKey)
            {
                return;
            }
            ITransactionScope scope;
            if (_scopes.TryGetValue(key, out scope))
            {
                _scopes.Remove(key);
                // Once removed, the manager no longer reaches the deleted scope or anything still
                // open in it.
                if (_activeScope == scope)
                {
                    _activeScope = _defaultScope;
                }
            }
        }

        public void DeleteScope(ITransactionScope scopeToDelete)
        {
            if (scopeToDelete != null)
            {
                DeleteScope(scopeToDelete.Key);
            }
        }

        public IUndoTransaction BeginTransaction(string displayText)
        {
            if (!_isEnabled)
            {
                // While disabled, nothing is opened in the active scope, so its availability stays
                // as it was.
                return new EmptyTransaction();
            }
            return _activeScope.BeginTransaction(displayText);
        }

        public bool Undo()
        {
            // When disabled, the short-circuit keeps the scope's stacks untouched.
            return _isEnabled && _activeScope.Undo();
        }

        public bool Redo()
        {
            return _isEnabled && _activeScope.Redo();
        }

        public void Commit()
        {
            // IsEnabled is not checked, so a transaction opened before disabling can still be
            // committed.
            _activeScope.Commit();
        }

        public void Cancel()
        {
            _activeScope.Cancel();
        }

        public bool IsUndoAvailableInScope(object scopeKey)
        {
            ITransactionScope scope;
            // Checks any registered scope, not only the active one; a null or unknown key gives
            // false.
            return _isEnabled && scopeKey != null && _scopes.TryGetValue(scopeKey, out scope) && scope.IsUndoAvailable;
        }
    }
}
