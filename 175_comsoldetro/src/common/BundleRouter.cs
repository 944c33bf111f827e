/*
 * Groups path chains into route bundles under bundle constraints. Callers register constraints
 * with AddConstraints, then call BuildBundles. It handles constraints in priority order, starts a
 * bundle from each chain without a listener and attaches matching chains with the same start
 * element, recording which bundle port each endpoint uses. Chains that still have no listener
 * afterwards each get a bundle of their own. The endpoint map is rebuilt on each BuildBundles call
 * and shared with CreateBundle, so an endpoint seen again reuses its stored group.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class BundleRouter : java.lang.Object
	{
		/// <summary>
		/// Every registered constraint in arrival order; BuildBundles re-sorts it by priority.
		/// </summary>
		private java.util.List constraints;

		/// <summary>
		/// Constraints whose chains may also be indexed by end element and attached in reverse.
		/// </summary>
		private java.util.Set reversibleConstraints;

		/// <summary>
		/// Maps each chain endpoint to the group or bundle port it belongs to; CreateBundle reads
		/// and fills it.
		/// </summary>
		private java.util.Map endpointGroups;

		private java.util.Set flippedConstraints;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BundleRouter()
		{
			flippedConstraints = new NodeSet();
			constraints = new util.TSArrayList();
			reversibleConstraints = new NodeSet();
			endpointGroups = new util.TSHashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddConstraints(java.util.Collection newConstraints, bool reversible, bool flipped)
		{
			constraints.addAll(newConstraints);
			if (flipped)
			{
				flippedConstraints.addAll(newConstraints);
			}
			if (reversible)
			{
				reversibleConstraints.addAll(newConstraints);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List BuildBundles(java.util.List allChains, java.util.List remainingChains, java.util.Map chainsByEdge)
		{
			util.TSArrayList bundles = new util.TSArrayList(remainingChains.size());
			this.endpointGroups = new util.TSHashMap(remainingChains.size() * 2);
			util.TSSort.sort(constraints, new ConstraintPriorityComparator(this));
			java.util.Iterator constraintIterator = constraints.iterator();
			while (true)
			{
				if (!constraintIterator.hasNext())
				{
					break;
				}
				service.layout.TSBundleConstraint constraint = (service.layout.TSBundleConstraint)constraintIterator.next();
				NodeList constraintChains = new NodeList();
				// The constraint counts as fulfilled only if none of its chains has a listener
				// when the constraint is reached.
				int fulfilled = 1;
				java.util.Iterator edgeIterator = constraint.getEdgeList().iterator();
				while (edgeIterator.hasNext())
				{
					drawing.TSDEdge edge = (drawing.TSDEdge)edgeIterator.next();
					java.util.List edgeChains = (java.util.List)chainsByEdge.get(edge);
					if (null != edgeChains)
					{
						((java.util.List)constraintChains).addAll(edgeChains);
						java.util.Iterator chainIterator = edgeChains.iterator();
						while (chainIterator.hasNext())
						{
							PathChain chain = (PathChain)chainIterator.next();
							if (null != chain.GetListener())
							{
								fulfilled = 0;
							}
						}
					}
				}
				constraint.setFulfilled(0 != fulfilled);
				util.TSHashMap chainsByStart = new util.TSHashMap(((java.util.List)constraintChains).size());
				// Chains are indexed by start element, and for reversible constraints also by end
				// element. A chain whose start and end element are the same is indexed once.
				int reversible = ((reversibleConstraints.contains(constraint)) ? 1 : 0);
				java.util.Iterator iterator = ((java.util.List)constraintChains).iterator();
				while (iterator.hasNext())
				{
					PathChain chain = (PathChain)iterator.next();
					java.util.List group = (java.util.List)chainsByStart.get(chain.GetStartElement());
					if (null == group)
					{
						group = new util.TSArrayList();
						chainsByStart.put(chain.GetStartElement(), group);
					}
					group.add(chain);
					if (0 != reversible && (object)chain.GetStartElement() != (object)chain.GetEndElement())
					{
						group = (java.util.List)chainsByStart.get(chain.GetEndElement());
						if (null == group)
						{
							group = new util.TSArrayList();
							chainsByStart.put(chain.GetEndElement(), group);
						}
						group.add(chain);
					}
				}
				// Chains are ranked first, so higher-ranked chains are chosen to start bundles
				// before the others.
				util.TSSort.sort(constraintChains, new RankComparator(this));
				iterator = ((java.util.List)constraintChains).iterator();
				while (iterator.hasNext())
				{
					PathChain chain = (PathChain)iterator.next();
					// A chain with a listener neither starts a bundle nor is attached to one.
					if (null != chain.GetListener())
					{
						continue;
					}
					RouteBundle bundle = this.CreateBundle(chain);
					bundle.SetFlipped(flippedConstraints.contains(constraint));
					bundles.add(bundle);
					// Candidates come from the starting chain's start-element group. Attached
					// candidates are removed from that group, so later starting chains do not meet
					// them again.
					java.util.List candidates = (java.util.List)chainsByStart.get(chain.GetStartElement());
					java.util.Iterator candidateIterator = candidates.iterator();
					while (candidateIterator.hasNext())
					{
						PathChain candidate = (PathChain)candidateIterator.next();
						if (null != candidate.GetListener())
						{
							continue;
						}
						if (bundle.MatchesConnection(candidate))
						{
							bundle.Attach(candidate);
							this.endpointGroups.put(candidate.GetLastEndpoint(), bundle.EndPort());
							this.endpointGroups.put(candidate.GetFirstEndpoint(), bundle.StartPort());
							candidateIterator.remove();
						}
						else if (0 != reversible && bundle.MatchesReversedConnection(candidate))
						{
							bundle.AttachReversed(candidate);
							// A reversed chain maps to the opposite ports: its last endpoint to
							// the start port and its first endpoint to the end port.
							this.endpointGroups.put(candidate.GetLastEndpoint(), bundle.StartPort());
							this.endpointGroups.put(candidate.GetFirstEndpoint(), bundle.EndPort());
							candidateIterator.remove();
						}
					}
				}
			}
			// Each remaining chain without a listener becomes a single-chain bundle.
			constraintIterator = remainingChains.iterator();
			while (constraintIterator.hasNext())
			{
				PathChain chain = (PathChain)constraintIterator.next();
				if (null == chain.GetListener())
				{
					RouteBundle bundle = this.CreateBundle(chain);
					bundles.add(bundle);
				}
			}
			return bundles;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CountStepsOf(BundleRouter router, TBox box)
		{
			return router.CountAncestors(box);
		}

		/// <summary>
		/// Counts GetOwner2 steps to the top. A box without an owner gives 0, and a box under a
		/// parent under a root gives 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountAncestors(TBox box)
		{
			int count = 0;
			while (null != box.GetOwner2())
			{
				count++;
				box = box.GetOwner2();
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private RouteBundle CreateBundle(PathChain chain)
		{
			RouteGroup startGroup = (RouteGroup)this.endpointGroups.get(chain.GetFirstEndpoint());
			if (null == startGroup)
			{
				startGroup = new RouteGroup(chain.GetFirstEndpoint());
				this.endpointGroups.put(chain.GetFirstEndpoint(), startGroup);
			}
			RouteGroup endGroup = (RouteGroup)this.endpointGroups.get(chain.GetLastEndpoint());
			if (null == endGroup)
			{
				endGroup = new RouteGroup(chain.GetLastEndpoint());
				this.endpointGroups.put(chain.GetLastEndpoint(), endGroup);
			}
			return new RouteBundle(startGroup, endGroup, chain);
		}
	}
}
