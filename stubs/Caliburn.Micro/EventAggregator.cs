// Stand-in for Caliburn.Micro written for this project: publish/subscribe of messages to IHandle<T> subscribers, held weakly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Caliburn.Micro
{
    /// <summary>
    /// Implemented by a subscriber for each message type it handles.
    /// </summary>
    public interface IHandle<TMessage>
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        /// <summary>Subscribes every IHandle&lt;T&gt; the instance implements.</summary>
        void Subscribe(object subscriber);

        void Unsubscribe(object subscriber);

        /// <summary>Hands the message to each subscriber that handles its type, a base type or an interface of it; marshal runs the delivery.</summary>
        void Publish(object message, Action<Action> marshal);
    }

    /// <summary>
    /// Keeps subscribers by weak reference, so a screen nobody else holds is collected and
    /// dropped on the next publication.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public virtual void Subscribe(object subscriber)
        {
            lock (subscriptions)
            {
                if (subscriptions.Any(s => s.Holds(subscriber)))
                    return;
                subscriptions.Add(new Subscription(subscriber));
            }
        }

        public virtual void Unsubscribe(object subscriber)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Holds(subscriber));
        }

        public virtual void Publish(object message, Action<Action> marshal)
        {
            Subscription[] current;
            lock (subscriptions)
                current = subscriptions.ToArray();

            marshal(() =>
            {
                var messageType = message.GetType();
                var gone = current.Where(s => !s.Deliver(messageType, message)).ToList();
                if (gone.Count > 0)
                    lock (subscriptions)
                        subscriptions.RemoveAll(gone.Contains);
            });
        }

        private sealed class Subscription
        {
            private readonly WeakReference subscriber;
            private readonly Dictionary<Type, MethodInfo> handlers = new Dictionary<Type, MethodInfo>();

            public Subscription(object subscriber)
            {
                this.subscriber = new WeakReference(subscriber);
                foreach (var handle in subscriber.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>)))
                    handlers[handle.GetGenericArguments()[0]] = handle.GetMethod("Handle");
            }

            public bool Holds(object instance)
            {
                return ReferenceEquals(subscriber.Target, instance);
            }

            /// <summary>False when the subscriber has been collected.</summary>
            public bool Deliver(Type messageType, object message)
            {
                var target = subscriber.Target;
                if (target == null)
                    return false;
                foreach (var handler in handlers.Where(h => h.Key.IsAssignableFrom(messageType)))
                {
                    try
                    {
                        handler.Value.Invoke(target, new[] { message });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
                return true;
            }
        }
    }

    public static class EventAggregatorExtensions
    {
        /// <summary>Delivers on the UI thread, waiting for the handlers.</summary>
        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, Execute.OnUIThread);
        }

        /// <summary>Delivers on the calling thread.</summary>
        public static void PublishOnCurrentThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, action => action());
        }
    }
}
