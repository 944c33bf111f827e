/*
 * Contract for locking a collection at a given count and unlocking it again.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	interface ILockableCollection {
		void Lock(int lockedCount);
		void Unlock();
	}
}
