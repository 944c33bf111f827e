/*
 * Exposes a collection with storage together with a mapped list.
 */
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	interface IMappedContainer {
		ICollectionWithStorage Collection { get; }
		IMappedList MappedList { get; }
	}
}
