/*
 * Wraps a dictionary enumerator so that keys pass through unchanged and each value goes through
 * the converter function. Null values are returned as null without calling the converter. Entry
 * and Current build a new entry on each access, so the converter runs again every time.
 */
namespace nsoftware.core {
    using System;
    using System.Collections;
    internal class ConvertingDictionaryEnumerator : IDictionaryEnumerator {
        private iph80aq converter;
        IDictionaryEnumerator inner = null;
        internal ConvertingDictionaryEnumerator(IDictionaryEnumerator it, iph80aq func) {
            inner = it;
            converter = func;
        }
        protected Object Convert(Object value) {
            return value == null ? null : converter(value);
        }
        public DictionaryEntry Entry {
            get {
                return new DictionaryEntry(Key, Value);
            }
        }
        public Object Key {
            get {
                return inner.Key;
            }
        }
        public Object Value {
            get {
                return Convert(inner.Value);
            }
        }
        public bool MoveNext() {
            return inner.MoveNext();
        }
        public void Reset() {
            inner.Reset();
        }
        public Object Current {
            get {
                return Entry;
            }
        }
    }
}
