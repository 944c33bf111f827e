/*
 * Each test runs a bootstrapper once per process, with UndoRedoManager as its only framework
 * service, and builds a view model that takes IUndoRedoManager from ServiceResolver.Current and
 * activates its own undo scope. Property sets and port collection changes are made inside named
 * transactions, and the tests check the scope's operation list and the values after Undo, Redo and
 * an uncommitted dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using Solbetia.Foundation.WPF.Core;
using Solbetia.Foundation.WPF.Core.Composite;
using Xunit;

namespace Solbetia.Foundation.WPF.Core.Tests
{
    /// <summary>
    /// Undo and redo as a view model of the suite gets them: the bootstrapper registers the default undo
    /// engine, the view model takes it from the service resolver and records its changes while a transaction
    /// is open.
    /// </summary>
    public class UndoRedoTests
    {
        /// <summary>
        /// Run here only has to register services: no shell object is supplied.
        /// </summary>
        class Bootstrapper : SolbetiaBootstrapper
        {
            protected override DependencyObject CreateShell()
            {
                return null;
            }

            // The default dialog service is a WPF window, which Mono lacks: the undo engine is registered alone.
            protected override IList<Type> GetFrameworkServices()
            {
                return new List<Type> { typeof(UndoRedoManager) };
            }
        }

        class DeviceViewModel : ViewModelBase
        {
            string _name;

            public DeviceViewModel()
            {
                // Needs ServiceResolver.Current to be set already, which is why NewViewModel runs
                // the bootstrapper before constructing.
                UndoRedoManager = Composite.ServiceResolver.Current.GetInstance<IUndoRedoManager>();
                Ports = new ObservableCollection<string> { "Gi0/1" };
                // ListenOnCollectionChanged subscribes through WPF's CollectionChangedEventManager, which Mono's
                // WindowsBase leaves unimplemented: the change reaches the handler that manager would call.
                Ports.CollectionChanged += (sender, e) => ReceiveWeakEventCore(typeof(CollectionChangedEventManager), sender, e);
            }

            public string Name
            {
                get { return _name; }
                // The rename tests rely on this setter going through SetProperty: Undo restores
                // the value it replaced.
                set { SetProperty(() => Name, ref _name, value); }
            }

            /// <summary>
            /// Port names the collection tests add and remove; it starts with the single port
            /// Gi0/1.
            /// </summary>
            public ObservableCollection<string> Ports { get; private set; }
        }

        /// <summary>
        /// Lock object that lets tests running in parallel check for the resolver and run the
        /// bootstrapper only once.
        /// </summary>
        static readonly object Gate = new object();

        static DeviceViewModel NewViewModel()
        {
            lock (Gate)
            {
                // Later tests find the resolver set and reuse the services registered by the first
                // run.
                if (ServiceResolver.Current == null)
                {
                    new Bootstrapper().Run();
                }
            }
            // Name is set outside any transaction and before the scope is active; the third test
            // shows it leaves nothing to undo.
            var vm = new DeviceViewModel { Name = "Router-1" };
            // Makes this view model's scope the manager's ActiveScope, whose UndoOperations the
            // first test reads.
            vm.UndoRedoManager.ActivateScope(vm);
            return vm;
        }

        [Fact]
        public void UndoReturnsThePreviousNameAndRedoReappliesIt()
        {
            var vm = NewViewModel();
            var undo = vm.UndoRedoManager;

            using (var transaction = undo.BeginTransaction("Rename"))
            {
                vm.Name = "Core-Router";
                transaction.Commit();
            }

            // The committed transaction appears under the name given to BeginTransaction.
            Assert.Equal(new[] { "Rename" }, undo.ActiveScope.UndoOperations);
            // Undo returns true when an operation was taken back.
            Assert.True(undo.Undo());
            Assert.Equal("Router-1", vm.Name);
            Assert.True(undo.Redo());
            Assert.Equal("Core-Router", vm.Name);
        }

        [Fact]
        public void UndoTakesBackAddedAndRemovedPortsAndRedoAddsAgain()
        {
            var vm = NewViewModel();
            var undo = vm.UndoRedoManager;

            using (var add = undo.BeginTransaction("Add port"))
            {
                vm.Ports.Add("Gi0/2");
                add.Commit();
            }
            using (var remove = undo.BeginTransaction("Remove port"))
            {
                vm.Ports.Remove("Gi0/1");
                remove.Commit();
            }
            // Gi0/1 was removed in the second transaction, leaving only Gi0/2.
            Assert.Equal(new[] { "Gi0/2" }, vm.Ports);

            undo.Undo();
            // Undoing the removal puts Gi0/1 back at its old index 0, ahead of Gi0/2.
            Assert.Equal(new[] { "Gi0/1", "Gi0/2" }, vm.Ports);
            undo.Undo();
            Assert.Equal(new[] { "Gi0/1" }, vm.Ports);
            // Redo reapplies the most recently undone transaction, the add of Gi0/2.
            undo.Redo();
            Assert.Equal(new[] { "Gi0/1", "Gi0/2" }, vm.Ports);
        }

        [Fact]
        public void ATransactionLeftWithoutCommitIsRolledBackAndLeavesNothingToUndo()
        {
            var vm = NewViewModel();
            var undo = vm.UndoRedoManager;

            // Disposing the transaction without Commit rolls back both the rename and the added
            // port.
            using (undo.BeginTransaction("Rename"))
            {
                vm.Name = "Typo";
                vm.Ports.Add("Gi0/9");
            }

            Assert.Equal("Router-1", vm.Name);
            Assert.Equal(new[] { "Gi0/1" }, vm.Ports);
            Assert.False(undo.IsUndoAvailable);
            // With nothing recorded, Undo returns false instead of throwing.
            Assert.False(undo.Undo());
        }
    }
}
