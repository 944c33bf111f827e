/*
 * Collection contract exposing a switch for change notifications and a Reset operation.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	interface ICollectionWithStorage {
		bool AllowNotifications { get; set; }
		void Reset();
	}
}
