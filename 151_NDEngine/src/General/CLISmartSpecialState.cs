/*
 * Runs a discovery state that sends a device's delayed CLI commands one batch at a time, taken
 * from the InheritedMethodNode list that ParsingCompound returns for the device. DoState picks the
 * first node, wraps it in a NodeRef holding its pending command batches, and calls Enqueue, which
 * pops one batch into a CliRequest. When that request's response arrives, CliMultiCmdCallback may
 * refill the NodeRef from the node's GenerateNextCommandMethods or move on to the next node.
 * GenerateNewActionForList then returns an action that enqueues the next batch. The node list and
 * the NodeRef are shared by every callback in the chain, and each callback changes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDCliClient;
using NDEngine.CLI;
using NDEngine.General.Managers;

namespace NDEngine.General
{
    public class CLISmartSpecialState : State
    {
        /// <summary>
        /// Cursor over the node being processed. CommandsSet is a queue of batches consumed from
        /// the front, and the private set remembers each node whose delayed commands were loaded
        /// with at least one batch.
        /// </summary>
        class NodeRef
        {
            public InheritedMethodNode Node;
            public LinkedList<ExtendedRequedParam> CommandsSet;
            private HashSet<InheritedMethodNode> inheritedMethodNodes = new HashSet<InheritedMethodNode>();
            public bool IsDelayInvoked(InheritedMethodNode node)
            {
                return inheritedMethodNodes.Contains(node);
            }

            /// <summary>
            /// Replaces CommandsSet with a fresh copy of the node's delayed commands, or with null
            /// when the node is null or has none. The node is marked as delay-invoked only if the
            /// copy is non-empty.
            /// </summary>
            public void SetDelayCommands(InheritedMethodNode curNode)
            {
                var delayedCommands = curNode?.GetDelayedCommands();
                CommandsSet = delayedCommands != null ? new LinkedList<ExtendedRequedParam>(delayedCommands) : null;
                if (CommandsSet != null && CommandsSet.Any() && !inheritedMethodNodes.Contains(curNode))
                {
                    inheritedMethodNodes.Add(curNode);
                }
            }
            /// <summary>
            /// Pops the front batch. Returns null once the queue is null or empty, which Enqueue
            /// treats as nothing left to send.
            /// </summary>
            public ExtendedRequedParam DetachCommands()
            {
                if (CommandsSet != null && CommandsSet.Any())
                {
                    var firstEl = CommandsSet.FirstOrDefault();
                    CommandsSet.RemoveFirst();
                    return firstEl;
                }
                else
                    return null;
            }
        }

        public override string DisplayText => "Collecting CLI Special Data...";
        public override string Name => "CLISmartSpecialState";

        /// <summary>
        /// Starts the chain for one device. ShouldSkip skips this state when the device has no
        /// delayed node.
        /// </summary>
        public override void DoState(Device device)
        {
            var InheritedMethodNodeList = ParsingCompound.Inst?.GetDelayedCommands(device);
            var node = InheritedMethodNodeList?.FirstOrDefault();
            var nodeRef = new NodeRef() { Node = node, CommandsSet = new LinkedList<ExtendedRequedParam>(node.GetDelayedCommands() ?? Enumerable.Empty<ExtendedRequedParam>()) };
            // Loads the same delayed commands again through SetDelayCommands, so the node is
            // recorded as delay-invoked when it has any.
            nodeRef.SetDelayCommands(nodeRef.Node);
            if ((node != null && 
                (node.DelayedBasicCommands?.Commands == null) || !node.DelayedBasicCommands.Commands.Any()) == true)
            {
                // Removes a node without basic delayed commands right away, so the callback finds
                // it unlisted and picks up the first remaining node.
                InheritedMethodNodeList.Remove(node);
            }
            this.Enqueue(device, InheritedMethodNodeList, nodeRef, true);
        }

        protected virtual void UpdateNextCallList(BaseRequest request, NDClientWrapper.MultiCommandCallbackData result, LinkedList<Dictionary<string, List<CliAttrNode>>> listOfCommands, string command, string resp)
        {
            var strInvokingMethod = $"Specific CLI Logic: '{command}' is invoked";
        }
        private void Enqueue(Device device, List<InheritedMethodNode> nodes, NodeRef nodeRef, bool bTestCompeleStatus)
        {
            var commands = nodeRef?.DetachCommands();
            var request = new CliRequest(device, (c1, c2, c3) => this.CliMultiCmdCallback(c1, c2, c3, nodes, nodeRef), null, null)
            {
                Command = new CliParams() { CliCommands = commands?.Commands?.Distinct().ToDictionary(c => c, c => CliSmartState.GenerateNodeList(c, null, commands.AttrToSet)) },
                EnPassworsNeeded = commands?.InvokeEnable == true,
                ResultCleanupMethod = commands?.CleanupMethod,
                CLIParams = commands?.CLIParams
            };
            // With no batch, or an empty one, the state is reported complete at once instead of
            // sending an empty request.
            if (commands?.Commands ==null || !commands.Commands.Any())
            {
                _log.InfoFormat("{0}: Simulating CLI state completion, empty list...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
                return;
            }

            // Only the first call from DoState checks this. Follow-up batches from
            // GenerateNewActionForList pass false and skip the check.
            if (bTestCompeleStatus)
            {
                // A state that already finished with Success or PartialResult is reported complete
                // without resending. Any other earlier status falls through and is sent again.
                if (device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.Success) || device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.PartialResult))
                {
                    _log.InfoFormat("{0}: Simulating CLI state completion...", device.IP);
                    DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
                    return;
                }
            }

            device.CliCredentialsData?.MoveToBeginIfEndIsReached();
            DiscoveryManager.RequestQueue.Enqueue(request);
        }
        /// <summary>
        /// Ignores callbacks without a result. Otherwise it hands the response to
        /// CliResponse.CliMultiCmdCallbackEx along with a per-command progress reporter and a pair
        /// of functions: a predicate that is true while the current node has basic delayed
        /// commands, and a function that turns the response dictionary into the next action.
        /// </summary>
        private void CliMultiCmdCallback(AsyncResult asyncResult, NDClientWrapper.MultiCommandCallbackData result, BaseRequest request, List<InheritedMethodNode> nodes, NodeRef nodeRef)
        {
            if (result != null && result.Result != null)
            {
            CliResponse.CliMultiCmdCallbackEx(asyncResult, result, request, (command, resp) =>
            {
                var strInvokingMethod = $"Specific CLI Logic: '{command}' is invoked";
                DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(strInvokingMethod, request.DiscoveryNode?.KeyForLog, 
                    DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);
                return null;
            }, new Tuple <Func<string,bool>, Func<Dictionary<string, string>, Action>>((Func<string, bool>)(c => (nodeRef.Node?.DelayedBasicCommands?.Commands != null && nodeRef.Node.DelayedBasicCommands.Commands.Any())),dic=>
            {
                // Advances only when no queued batch still holds commands; otherwise the remaining
                // batches are sent first.
                if ((nodeRef?.CommandsSet == null || !nodeRef.CommandsSet.Any(c => c.Commands != null && c.Commands.Any()))
                    )
                {
                    if (nodes.Contains(nodeRef.Node))
                    {
                        // Feeds the response values to the node's generator to get follow-up
                        // batches. For example, a response yielding two batches leaves CommandsSet
                        // with two entries.
                        var nextCommands = nodeRef?.Node?.GenerateNextCommandMethods?.Invoke(dic.Values?.ToArray(), request?.DiscoveryConfiguration);
                        nodeRef.CommandsSet = nextCommands != null ? new LinkedList<ExtendedRequedParam>(nextCommands) : null;
                        // If the generator yielded nothing and the node's delayed commands were
                        // not yet loaded, they are loaded now and the node leaves the list, so its
                        // delayed batches run next.
                        if (!nodeRef.IsDelayInvoked(nodeRef.Node) && (nodeRef.CommandsSet == null || !nodeRef.CommandsSet.Any()))
                        {
                            nodeRef.SetDelayCommands(nodeRef.Node);
                            nodes.Remove(nodeRef.Node);
                        }
                        else
                        {
                            // Otherwise the node leaves the list and the cursor moves to the next
                            // node. Generated batches stay queued, and only an empty queue is
                            // filled from the next node's delayed commands.
                            nodes.Remove(nodeRef.Node);
                            nodeRef.Node = nodes?.FirstOrDefault();
                            if (nodeRef.CommandsSet == null || !nodeRef.CommandsSet.Any())
                                nodeRef.SetDelayCommands(nodeRef.Node);
                        }
                    }
                    else
                    {
                        // The current node is no longer listed, so the first remaining node takes
                        // over. It is dropped from the list at once if it has no basic delayed
                        // commands.
                        var node = nodes?.FirstOrDefault();
                        if (node != null)
                        {
                            if ((node.DelayedBasicCommands?.Commands == null) || !node.DelayedBasicCommands.Commands.Any())
                            {
                                nodes.Remove(node);
                            }
                        }
                        nodeRef.Node = node;
                        nodeRef.SetDelayCommands(node);

                    }
                }
                return GenerateNewActionForList(request, nodes, nodeRef);
            }));
            }
        }
        /// <summary>
        /// Returns null while discovery is stopping or when no batch remains, so no further Enqueue
        /// follows this response.
        /// </summary>
        private Action GenerateNewActionForList(BaseRequest request, List<InheritedMethodNode> nodes, NodeRef nodeRef)
        {
            if (DiscoveryManager.Inst != null && DiscoveryManager.Inst.IsStopping)
                return null;
            if (nodeRef.CommandsSet != null && nodeRef.CommandsSet.Any())
                return () => this.Enqueue(request?.DiscoveryNode as Device, nodes, nodeRef, false);
            else
                return null;
        }

        public override bool ShouldSkip(Device device)
        {
            if (ParsingCompound.Inst?.GetDelayedCommands(device)?.FirstOrDefault() == null)
                return true;
            else
                return false;
        }
    }
}
