/*
 * Splits a list of route bundles into chains and returns a list of BundleChain objects, in the
 * order their first bundles appear. Each bundle not yet visited starts a chain. The chain grows
 * backward from its start and then forward from its end. A shared NodeSet keeps any bundle from
 * joining more than one chain. Growth passes only through a junction that has exactly one lane and
 * one connection.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	public sealed class ChainGrouper : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.List GroupConnectedNodes(java.util.List bundles)
		{
			java.util.List list = new TSArrayList(bundles.size());
			NodeSet visited = new NodeSet(bundles.size());
			java.util.Iterator enumerator = bundles.iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}

				RouteBundle bundle = (RouteBundle)enumerator.next();
				// RecountUnmatched runs on every bundle in input order, even one already absorbed
				// into an earlier chain.
				bundle.RecountUnmatched();
				if (!((java.util.Set)visited).contains(bundle))
				{
					BundleChain chain = new BundleChain();
					chain.AppendBundle(bundle);
					((java.util.Set)visited).add(bundle);
					RouteBundle first = chain.First();
					object lanes = first.StartLanes();
					java.util.List connections = first.StartConnections();
					while (true)
					{
						// Stops at any branch or dead end. Setting lanes to an empty list below is
						// how a rejected neighbour ends this loop.
						if (((java.util.List)lanes).size() != 1 || connections.size() != 1)
						{
							break;
						}

						bundle = (RouteBundle)((java.util.List)lanes).get(0);
						if (!((java.util.Set)visited).contains(bundle) && chain.WouldFormCycle(bundle))
						{
							// Reverses the neighbour when its end port differs from the chain
							// head's start port, so the prepended bundle joins end to start.
							if (bundle.EndPort() != first.StartPort())
							{
								bundle.Reverse();
							}

							chain.PrependBundle(bundle);
							((java.util.Set)visited).add(bundle);
							first = bundle;
							lanes = first.StartLanes();
							connections = first.StartConnections();
						}
						else
						{
							lanes = new TSArrayList();
						}
					}

					RouteBundle last = chain.Last();
					object endLanes = last.EndLanes();
					java.util.List endConnections = last.EndConnections();
					while (true)
					{
						if (((java.util.List)endLanes).size() != 1 || endConnections.size() != 1)
						{
							break;
						}

						bundle = (RouteBundle)((java.util.List)endLanes).get(0);
						if (!((java.util.Set)visited).contains(bundle) && chain.WouldFormCycle(bundle))
						{
							// Mirrors the backward case: the appended bundle is reversed unless
							// its start port already meets the tail's end port.
							if (bundle.StartPort() != last.EndPort())
							{
								bundle.Reverse();
							}

							chain.AppendBundle(bundle);
							((java.util.Set)visited).add(bundle);
							last = bundle;
							endLanes = last.EndLanes();
							endConnections = last.EndConnections();
						}
						else
						{
							endLanes = new TSArrayList();
						}
					}

					list.add(chain);
				}
			}

			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChainGrouper()
		{
		}
	}
}
