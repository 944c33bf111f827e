using System;
using System.Messaging;

namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines a set of MSMQ configuration properties or objects
    /// </summary>
    public class MsmqConfigurationSet
    {
        /// <summary>
        /// Initializes a new instance of the MsmqConfigurationSet.
        /// </summary>
        /// <param name="queuePath">the Queue path.</param>
        /// <param name="messagePriority">The message priority.</param>
        /// <param name="isRecoverable">If true, use transactional queues.</param>
        /// <param name="useAuthentication">If true, access only authenticated access queues.</param>
        /// <param name="useDeadLetterQueue">If true, use failed delivery queues.</param>
        /// <param name="useEncryption">If true, use encrypted access to queues.</param>
        /// <param name="timeToReachQueue">Maximum time for delivery on queues.</param>
        /// <param name="timeToBeReceived">Maximum time for consumption on queues.</param>
        public MsmqConfigurationSet(string queuePath = @".\Private$\SolbetiaLog",
                                    MessagePriority messagePriority = MessagePriority.Normal,
                                    bool isRecoverable = false,
                                    bool useAuthentication = false,
                                    bool useDeadLetterQueue = false,
                                    bool useEncryption = false,
                                    TimeSpan? timeToReachQueue = null,
                                    TimeSpan? timeToBeReceived = null)
        {
            // The default path names a private queue on the local machine.
            this.QueuePath = queuePath;
            this.Priority = messagePriority;
            // Per the docs on this property, true uses transactional queues.
            this.IsRecoverable = isRecoverable;
            this.UseAuthentication = useAuthentication;
            this.UseDeadLetterQueue = useDeadLetterQueue;
            this.UseEncryption = useEncryption;

            // A missing reach timeout becomes Message.InfiniteTimeout, so the property is never
            // unset and messages never expire on the way to the queue.
            if (!timeToReachQueue.HasValue)
            {
                this.TimeToReachQueue = Message.InfiniteTimeout;
            }
            else
            {
                // Stored as given; zero and negative spans are not rejected here.
                this.TimeToReachQueue = timeToReachQueue.Value;
            }

            // A missing receive timeout also becomes Message.InfiniteTimeout, so an unread message
            // stays in the queue with no time limit.
            if (!timeToBeReceived.HasValue)
            {
                this.TimeToBeReceived = Message.InfiniteTimeout;
            }
            else
            {
                // Stored as given, with no check against the reach timeout.
                this.TimeToBeReceived = timeToBeReceived.Value;
            }
        }

        /// <summary>
        /// Gets or sets the Queue path.
        /// </summary>
        /// <value>The Queue path.</value>
        public string QueuePath { get; set; }

        /// <summary>
        /// Gets or sets the message priority (<see cref="System.Messaging.MessagePriority"/>).
        /// </summary>
        /// <value>The message priority.</value>
        public MessagePriority Priority { get; set; }

        /// <summary>
        /// Gets or sets if it must be use transactional queues.
        /// </summary>
        /// <value>true disables auto creation of transactional queues.</value>
        public bool IsRecoverable { get; set; }

        /// <summary>
        /// Gets or sets if it must use authenticated access queues.
        /// </summary>
        /// <value>true allows only authenticated access to queues.</value>
        public bool UseAuthentication { get; set; }

        /// <summary>
        /// Gets or sets if it must use failed deliveries queues.
        /// </summary>
        /// <value>true disables auto creation of failed deliveries queues.</value>
        public bool UseDeadLetterQueue { get; set; }

        /// <summary>
        /// Gets or sets if it must uses encrypted access to queues.
        /// </summary>
        /// <value>true disables auto creation of encrypted access queues.</value>
        public bool UseEncryption { get; set; }

        /// <summary>
        /// Gets or sets the maximum reach timeout.
        /// </summary>
        /// <value>The maximum reach timeout.</value>
        public TimeSpan TimeToReachQueue { get; set; }

        /// <summary>
        /// Gets or sets the maximum received timeout.
        /// </summary>
        /// <value>The maximum received timeou.t</value>
        public TimeSpan TimeToBeReceived { get; set; }
    }
}
