/*
 * Adapts a non-generic enumerator to IEnumerator<Object> by forwarding Current, MoveNext and
 * Reset. Dispose only drops the inner reference, so any later call throws NullReferenceException.
 */
namespace nsoftware.core {
    using System;
    public class ObjectEnumerator : System.Collections.Generic.IEnumerator<Object> {
        System.Collections.IEnumerator inner = null;
        internal ObjectEnumerator(System.Collections.IEnumerator @value) {
            inner = @value;
        }
        public Object Current {
            get {
                return inner.Current;
            }
        }
        public bool MoveNext() {
            return inner.MoveNext();
        }
        public void Reset() {
            inner.Reset();
        }
        public void Dispose() {
            inner = null;
        }
    }
}
