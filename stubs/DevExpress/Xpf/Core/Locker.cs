// Stands in for DevExpress.Xpf.Core.Locker: a re-entrancy counter that reads as true while locked.
namespace DevExpress.Xpf.Core
{
    public class Locker
    {
        private int _count;

        public bool IsLocked { get { return _count > 0; } }

        public void Lock() { _count++; }

        public void Unlock() { if (_count > 0) _count--; }

        public static implicit operator bool(Locker locker)
        {
            return locker.IsLocked;
        }
    }
}
