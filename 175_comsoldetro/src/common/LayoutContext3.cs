/*
 * Adds one boolean switch to the inherited settings, on by default; NodeGapFinder reads it to
 * choose horizontal over vertical node coordinates.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common {

	public class LayoutContext3 : LayoutSettings2 {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutContext3() {
			enabled = true;
		}


		public virtual bool IsEnabled() {
			return enabled;
		}


		public virtual void SetEnabled(bool value) {
			int num = value ? 1 : 0;
			enabled = num != 0;
		}


		private bool enabled;
	}
}
