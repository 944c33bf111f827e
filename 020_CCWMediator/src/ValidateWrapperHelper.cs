/*
 * Flattens a configuration item tree into a linked list in pre-order. Each parent is appended
 * before its children, recursively, and an item with a null ChildrenList ends its branch.
 */
using System.Collections.Generic;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;
using BeldeTia;
using Solbetia.CCWCrossContractTranslator;

namespace CCWMediator
{
	public static class ValidateWrapperHelper
	{
		public static void FlatConfigCoreItemHierarchical(this ConfigCoreItemHierarchical item, LinkedList<ConfigCoreItem> list)
		{
			list.AddLast(item);
			if (item.ChildrenList != null)
			{
				foreach (ConfigCoreItemHierarchical item2 in item.ChildrenList)
				{
					FlatConfigCoreItemHierarchical(item2, list);
				}
			}
		}
	}
}
