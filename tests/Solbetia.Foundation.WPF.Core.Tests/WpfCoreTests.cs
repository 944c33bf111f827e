/*
 * Covers ViewModelBase validation through IDataErrorInfo, before and after a BinaryFormatter round
 * trip, and a ModelCollectionWrapper that keeps one PortViewModel per Port. The wrapper receives
 * list changes through its weak-event handler and raises its own CollectionChanged with the view
 * models it creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using Solbetia.Foundation.WPF.Core.Composite;
using Xunit;

namespace Solbetia.Foundation.WPF.Core.Tests
{
    public class WpfCoreTests
    {
        /// <summary>
        /// Same minimal bootstrapper as the undo tests: no shell, only the undo engine registered.
        /// </summary>
        class Bootstrapper : SolbetiaBootstrapper
        {
            protected override DependencyObject CreateShell()
            {
                return null;
            }

            protected override IList<Type> GetFrameworkServices()
            {
                return new List<Type> { typeof(UndoRedoManager) };
            }
        }

        /// <summary>
        /// Plain model wrapped by PortViewModel.
        /// </summary>
        [Serializable]
        public class Port
        {
            public string Name;
        }

        /// <summary>
        /// Item type the wrapper creates for each Port it holds.
        /// </summary>
        public class PortViewModel : ViewModelBase<Port>
        {
        }

        /// <summary>
        /// Serializable so BinaryFormatter can copy it in the validation test.
        /// </summary>
        [Serializable]
        public class NamedViewModel : ViewModelBase
        {
            string _name = "";

            public string Name
            {
                get { return _name; }
                set { SetProperty(() => Name, ref _name, value); }
            }

            protected override string ValidatePropertyCore(string propertyName)
            {
                // Only an empty Name is an error; an empty string means the property is valid.
                return propertyName == "Name" && string.IsNullOrEmpty(Name) ? "A port needs a name." : string.Empty;
            }
        }

        [Fact]
        public void ValidatingAViewModelLeavesItClean_AlsoAfterItWasSerialized()
        {
            // The resolver is set up before the view model is built, as in the undo tests.
            lock (typeof(ServiceResolver))
            {
                if (ServiceResolver.Current == null)
                {
                    new Bootstrapper().Run();
                }
            }
            var vm = new NamedViewModel();
            // Reading the indexer runs ValidatePropertyCore and records the message in Errors.
            Assert.Equal("A port needs a name.", ((IDataErrorInfo)vm)["Name"]);
            Assert.Equal(new[] { "A port needs a name." }, vm.Errors);
            // Validation alone does not mark the view model dirty.
            Assert.False(vm.IsDirty);

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, vm);
            stream.Position = 0;
            // The copy validates again after deserialization and reports the same error.
            var copy = (NamedViewModel)new BinaryFormatter().Deserialize(stream);
            Assert.Equal("A port needs a name.", ((IDataErrorInfo)copy)["Name"]);
            Assert.True(copy.HasError);
        }

        [Fact]
        public void TheWrapperFollowsItsModelsAndNotifiesTheViewModelsItHolds()
        {
            var models = new List<Port> { new Port { Name = "Gi0/1" }, new Port { Name = "Gi0/2" } };
            // The wrapper starts with one view model per model in the list; null is passed for its
            // first argument.
            var wrapper = new ModelCollectionWrapper<PortViewModel, Port>(null, models);
            var notified = new List<object>();
            // Collects the items each Add notification carries, which should be view models, not
            // models.
            wrapper.CollectionChanged += (sender, e) => { if (e.NewItems != null) notified.AddRange(e.NewItems.Cast<object>()); };
            // Mono's WindowsBase leaves CollectionChangedEventManager unimplemented: the model's
            // changes are handed over as that manager would hand them.
            Action<NotifyCollectionChangedEventArgs> changed = e => wrapper.ReceiveWeakEvent(typeof(CollectionChangedEventManager), models, e);

            var added = new Port { Name = "Gi0/3" };
            models.Add(added);
            // Index 2 tells the wrapper where the new Port sits, so its view model becomes
            // wrapper[2].
            changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, 2));
            // Exactly one item was notified, and it is the same view model the wrapper holds at
            // index 2.
            Assert.Same(wrapper[2], Assert.Single(notified));

            models.Clear();
            // A Reset after the list is cleared leaves the wrapper empty too.
            changed(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            Assert.Empty(wrapper);
        }
    }
}
