/*
 * Classifies bar menu items by comparing their Name against menu names held in resources, ignoring
 * case with invariant culture. Each predicate returns false for a null item. IsCustomizedMenu
 * combines the four grid checks (column chooser, group by column, group panel, search panel),
 * which keeps those entries apart from the cut, copy, paste, hide and show-all ones.
 */
using DevExpress.Xpf.Bars;
using Solbetia.WpfControls.Base.Bars;
using Solbetia.WpfControls.Base.Resources;
using System;

namespace Solbetia.WpfControls.Base.Utils
{
	static class ExtensionBarButtonItem
	{
		/// <summary>
		/// Stops at the first match. A null item goes through all four checks and yields false,
		/// because each check guards against null.
		/// </summary>
		internal static bool IsCustomizedMenu(this BarButtonItem menuItem)
		{
			return IsMenuColumnChooser(menuItem) || IsMenuGroupByColumn(menuItem) || IsMenuShowGroupPanel(menuItem) || IsMenuShowSearchPanel(menuItem);
		}
		/// <summary>
		/// Unlike the grid checks further down, the cut, copy, paste, hide and show-all predicates
		/// accept only an ElterixBarButtonItem.
		/// </summary>
		internal static bool IsCutMenu(this ElterixBarButtonItem menuItem)
		{
			// The comparison is called on the resource string, so a null Name gives false here
			// instead of being dereferenced.
			return menuItem != null && Resource.IDS_CUT_MENU_NAME.Equals(menuItem.Name, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsCopyMenu(this ElterixBarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_COPY_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsPasteMenu(this ElterixBarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_PASTE_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsHideMenu(this ElterixBarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_HIDE_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsShowAllMenu(this ElterixBarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_SHOWALL_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsMenuColumnChooser(this BarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_COLUMN_CHOOSER_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsMenuShowGroupPanel(this BarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_SHOW_GROUP_PANEL_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsMenuGroupByColumn(this BarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_GROUP_BY_COLUMN_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
		internal static bool IsMenuShowSearchPanel(this BarButtonItem menuItem)
		{
			return menuItem != null && menuItem.Name.Equals(Resource.IDS_SHOW_SEARCH_PANEL_MENU_NAME, StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
