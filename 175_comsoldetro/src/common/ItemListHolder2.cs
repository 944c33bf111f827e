/*
 * Carries a list reference between algorithm steps. SetItems keeps the given list itself, so later
 * changes to that list show through GetItems.
 */
namespace com.soldetro.common {

	using System;

	public sealed class ItemListHolder2 : GraphObjectBase {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  ItemListHolder2() {
			GC.KeepAlive(this);
		}

		public   java.util.List GetItems() {
			return this.items;
		}

		public   void SetItems(java.util.List l) {
			items = l;
		}

		private java.util.List items;
	}
}
