/*
 * Copies the items of a LayoutContext into a new MappedState, swapping every node in them for the
 * node the context's LayeredGraph returns for it. Execute stores that graph in a field, then sends
 * each item through the CopyEntry dispatcher, which picks one of four typed copiers. Each typed
 * copier rebuilds its node lists with MapNodes and copies its other value unchanged. Items of any
 * other type are dropped.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class StateCopier : AlgorithmBase
	{
		/// <summary>
		/// Set at the start of each Execute; MapNodes reads it, so the typed copiers only work once
		/// Execute has stored it.
		/// </summary>
		private LayeredGraph nodeMapper;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CopyEntry(FlaggedList source)
		{
			FlaggedList copy = new FlaggedList();
			copy.SetEntries(MapNodes(source.GetEntries()));
			copy.SetFlagged(source.IsFlagged());
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CopyEntry(NodeSlot source)
		{
			NodeSlot copy = new NodeSlot();
			copy.SetLeftNodes(MapNodes(source.GetLeftNodes()));
			copy.SetRightNodes(MapNodes(source.GetRightNodes()));
			copy.SetPosition(source.GetPosition());
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CopyEntry(NodeSequence source)
		{
			NodeSequence copy = new NodeSequence();
			copy.SetNodes(MapNodes(source.GetNodes()));
			copy.SetIndex(source.GetIndex());
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CopyEntry(WeightedNodeList source)
		{
			WeightedNodeList copy = new WeightedNodeList();
			copy.SetNodes(MapNodes(source.GetNodes()));
			copy.SetWeight(source.GetWeight());
			return copy;
		}

		/// <summary>
		/// The tests run in this order, so an object matching several of these types is copied as
		/// the first match; null means the type is not handled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object CopyEntry(object source)
		{
			if (source is NodeSequence)
			{
				return CopyEntry((NodeSequence)source);
			}
			if (source is WeightedNodeList)
			{
				return CopyEntry((WeightedNodeList)source);
			}
			if (source is NodeSlot)
			{
				return CopyEntry((NodeSlot)source);
			}
			if (source is FlaggedList)
			{
				return CopyEntry((FlaggedList)source);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List MapNodes(List nodes)
		{
			NodeList nodeList = new NodeList();
			Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				// Each element must be a TSDNode or the cast throws; the result keeps the input
				// order and length, one mapped node per input node.
				nodeList.add(nodeMapper.GetNode((TSDNode)iterator.next()));
			}
			return nodeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StateCopier()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			LayoutContext context = (LayoutContext)GetInput();
			nodeMapper = context.GetNodeMapper();
			List list = new NodeList();
			TSHashMap tSHashMap = new TSHashMap(context.GetItems().size());
			Iterator iterator = context.GetItems().iterator();
			while (iterator.hasNext())
			{
				object original = iterator.next();
				// The map is keyed by the copy, so looking up a copy yields its source; with no
				// matching items both the list and the map stay empty.
				object copy = CopyEntry(original);
				if (copy != null)
				{
					list.add(copy);
					((Map)tSHashMap).put(copy, original);
				}
			}
			MappedState state = new MappedState();
			state.SetItems(list);
			state.SetMap((Map)tSHashMap);
			SetOutput((GraphObjectBase)state);
		}
	}
}
