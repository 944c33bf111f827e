// Stands in for Prism 4's Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>: subscribe with an
// optional thread option, filter and weak or strong reference; publish calls every live matching subscriber.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace Microsoft.Practices.Prism.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null) throw new ArgumentNullException("action");
            var subscription = new Subscription(new DelegateReference(action, keepSubscriberReferenceAlive),
                                                new DelegateReference(filter ?? (Predicate<TPayload>)(p => true), keepSubscriberReferenceAlive || filter == null),
                                                threadOption, action);
            return InternalSubscribe(subscription);
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }

        /// <summary>
        /// Every subscription of this delegate is removed, and the list is read without taking its
        /// lock; Prism removes only the first matching subscription and holds the subscriptions
        /// lock while doing so.
        /// </summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            foreach (var s in Subscriptions.OfType<Subscription>().Where(s => s.Matches(subscriber)).ToList())
            {
                Unsubscribe(s.SubscriptionToken);
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            // The list is searched without its lock here, while Prism's Contains locks the
            // subscriptions first.
            return Subscriptions.OfType<Subscription>().Any(s => s.Matches(subscriber));
        }

        private sealed class Subscription : IEventSubscription
        {
            private readonly DelegateReference _action;
            private readonly DelegateReference _filter;
            private readonly ThreadOption _threadOption;
            private readonly MethodInfo _method;
            private readonly WeakReference _target;

            public Subscription(DelegateReference action, DelegateReference filter, ThreadOption threadOption, Action<TPayload> original)
            {
                _action = action;
                _filter = filter;
                _threadOption = threadOption;
                _method = original.Method;
                _target = new WeakReference(original.Target);
            }

            public SubscriptionToken SubscriptionToken { get; set; }

            public bool Matches(Action<TPayload> subscriber)
            {
                return subscriber != null && subscriber.Method == _method && ReferenceEquals(subscriber.Target, _target.Target);
            }

            public Action<object[]> GetExecutionStrategy()
            {
                var action = (Action<TPayload>)_action.Target;
                var filter = (Predicate<TPayload>)_filter.Target;
                if (action == null || filter == null) return null;
                return arguments =>
                {
                    TPayload payload = arguments != null && arguments.Length > 0 && arguments[0] != null ? (TPayload)arguments[0] : default(TPayload);
                    if (!filter(payload)) return;
                    switch (_threadOption)
                    {
                        case ThreadOption.BackgroundThread:
                            ThreadPool.QueueUserWorkItem(o => action(payload));
                            break;
                        case ThreadOption.UIThread:
                            var app = Application.Current;
                            // An action published from the UI thread, or with no WPF Application,
                            // runs at once on the publishing thread here; Prism queues a UI-thread
                            // subscription through the application dispatcher's BeginInvoke even
                            // when the publisher is already on the UI thread.
                            if (app != null && !app.Dispatcher.CheckAccess())
                                app.Dispatcher.BeginInvoke(action, payload);
                            else
                                action(payload);
                            break;
                        default:
                            action(payload);
                            break;
                    }
                };
            }
        }

        /// <summary>Holds a delegate strongly, or only its target weakly so a subscriber can be collected.</summary>
        private sealed class DelegateReference
        {
            private readonly Delegate _strong;
            private readonly WeakReference _weakTarget;
            private readonly MethodInfo _method;
            private readonly Type _delegateType;

            public DelegateReference(Delegate target, bool keepReferenceAlive)
            {
                if (keepReferenceAlive || target.Target == null)
                {
                    _strong = target;
                }
                else
                {
                    _weakTarget = new WeakReference(target.Target);
                    _method = target.Method;
                    _delegateType = target.GetType();
                }
            }

            public Delegate Target
            {
                get
                {
                    if (_strong != null) return _strong;
                    object target = _weakTarget.Target;
                    return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
                }
            }
        }
    }
}
