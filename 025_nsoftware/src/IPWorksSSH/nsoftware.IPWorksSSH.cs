/*
 * Exposes an untyped dictionary and collections of core channel objects as typed SSHChannel
 * collections. SSHChannelMap stores ChannelCore values in the caller's IDictionary and wraps them
 * on the way out through its indexer, enumerators and Values. SSHChannelList copies a collection
 * into its own ArrayList. The enumerator classes pass each element through a supplied wrap
 * delegate as it is read, so wrappers are built on demand rather than stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace nsoftware.IPWorksSSH {
    public sealed class SSHChannelMap : IDictionary<object, SSHChannel>, ICollection<KeyValuePair<object, SSHChannel>> {
        /// <summary>
        /// Kept by reference, so changes made through this map and through the caller's dictionary
        /// affect the same data.
        /// </summary>
        private System.Collections.IDictionary map = null;
        internal SSHChannelMap(System.Collections.IDictionary map) {
            this.map = map;
		}
		/// <summary>
		/// An SSHChannel is returned as is; any other object is cast to ChannelCore, and other
		/// types throw InvalidCastException.
		/// </summary>
		private static object Wrap(object o) {
			if (o is SSHChannel) return o; else return new SSHChannel((nsoftware.core.ChannelCore)o);
		}
		private static object Unwrap(object o) {
			if (o is nsoftware.core.ChannelCore) return o; else return ((SSHChannel)o).Unwrap();
		}
		private object WrapHelper(object o) {
			return o == null ? null : Wrap(o);
		}
		private object UnwrapHelper(object o) {
			return o == null ? null : Unwrap(o);
		}
		public void Add(object key, SSHChannel value) {
			map.Add(key, UnwrapHelper(value));
		}
		public void Add(KeyValuePair<object, SSHChannel> item) {
			(this as IDictionary<object, SSHChannel>).Add(item.Key, item.Value);
		}
		public void Clear() {
			map.Clear();
		}
		public bool IsReadOnly {
			get { return map.IsReadOnly; }
		}
		public bool ContainsKey(object key) {
			return map.Contains(key);
		}
		public bool Contains(KeyValuePair<object, SSHChannel> item) {
			// Only the key is checked; the value in item is not compared.
			return map.Contains(item.Key);
		}
		public ICollection<object> Keys {
			get { return new nsoftware.core.KeyCollection(map.Keys, true); }
		}
		/// <summary>
		/// Checks for the key first because the non-generic IDictionary.Remove returns nothing, so
		/// this is the only way to report whether the key existed.
		/// </summary>
		public bool Remove(object key) {
			bool b = (this as IDictionary<object, SSHChannel>).ContainsKey(key);
			map.Remove(key);
			return b;
		}
		/// <summary>
		/// The indexer is read even when the key is absent; IDictionary then yields null,
		/// WrapHelper passes it through, and value ends up null.
		/// </summary>
		public bool TryGetValue(object key, out SSHChannel value) {
			bool b = (this as IDictionary<object, SSHChannel>).ContainsKey(key);
			value = (this as IDictionary<object, SSHChannel>)[key];
			return b;
		}
		/// <summary>
		/// Writes entries from index onward in enumeration order; an array that is too short makes
		/// SetValue throw.
		/// </summary>
		public void CopyTo(KeyValuePair<object, SSHChannel>[] array, int index) {
			foreach (KeyValuePair<object, SSHChannel> o in this)
				array.SetValue(o, index++);
		}
		public bool Remove(KeyValuePair<object, SSHChannel> item) {
			bool b = (this as IDictionary<object, SSHChannel>).ContainsKey(item.Key);
			map.Remove(item.Key);
			return b;
		}
		IEnumerator<KeyValuePair<object, SSHChannel>> IEnumerable<KeyValuePair<object, SSHChannel>>.GetEnumerator() {
			// The generic enumeration yields pairs with wrapped values, while the public
			// non-generic GetEnumerator uses the core MapEntryEnumerator instead.
			return new SSHChannelMapEnumerator(map.GetEnumerator(), new nsoftware.core.WrapDelegate(Wrap));
		}
		public ICollection<SSHChannel> Values {
			// The result is a read-only copy of map.Values, so later changes to the map do not
			// appear in it.
			get { return new SSHChannelList(map.Values, true); }
		}
		public IEnumerator GetEnumerator() {
			return new nsoftware.core.MapEntryEnumerator(map.GetEnumerator(), new nsoftware.core.WrapDelegate(Wrap));
		}
		public int Count {
			get { return map.Count; }
		}
		public SSHChannel this[object key] {
			get {
				return (SSHChannel)WrapHelper(map[key]);
			}
			set {
				map[key] = UnwrapHelper(value);
			}
		}
	}
    public sealed class SSHChannelList : ICollection<SSHChannel> {
		private IList m_List = null;
		private bool readOnly = false;
		internal SSHChannelList(System.Collections.ICollection list, bool readOnly) {
			// Copies the source, so this list is detached from the collection it was built from.
			m_List = new System.Collections.ArrayList(list);
			this.readOnly = readOnly;
		}
		public void Add(SSHChannel value) {
			if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
			m_List.Add(UnwrapHelper(value));
		}
		/// <summary>
		/// Compares unwrapped ChannelCore objects, so a match depends on ChannelCore equality, not
		/// on wrapper identity.
		/// </summary>
		public bool Contains(SSHChannel value) {
			return m_List.Contains(UnwrapHelper(value));
		}
		public bool Remove(SSHChannel value) {
			if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
			// Membership is checked first because ArrayList.Remove does not report whether
			// anything was removed.
			bool b = m_List.Contains(UnwrapHelper(value));
			m_List.Remove(UnwrapHelper(value));
			return b;
		}
		public void CopyTo(SSHChannel[] array, int index) {
			IEnumerator e = GetEnumerator();
			// Copying stops at the end of the array, so elements beyond it are not copied; the
			// second wrap leaves the already-wrapped SSHChannel unchanged.
			while (e.MoveNext() && index < array.Length)
				array.SetValue(WrapHelper(e.Current), index++);
		}
		public IEnumerator<SSHChannel> GetEnumerator() {
			return new SSHChannelEnumerator(m_List.GetEnumerator(), new nsoftware.core.WrapDelegate(Wrap));
		}
		private static object Wrap(object o) {
			if (o is SSHChannel) return o; else return new SSHChannel((nsoftware.core.ChannelCore)o);
		}
		private static object Unwrap(object o) {
			if (o is nsoftware.core.ChannelCore) return o; else return ((SSHChannel)o).Unwrap();
		}
		private object WrapHelper(object o) {
			return o == null ? null : Wrap(o);
		}
		private object UnwrapHelper(object o) {
			return o == null ? null : Unwrap(o);
		}
		public int Count {
			get { return m_List.Count; }
		}
		public void Clear() {
			if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
			m_List.Clear();
		}
		public bool IsReadOnly {
			get { return readOnly; }
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return new nsoftware.core.WrappingEnumerator(m_List.GetEnumerator(), new nsoftware.core.WrapDelegate(Wrap));
		}
    }
	/// <summary>
	/// Adapts a non-generic enumerator to IEnumerator&lt;SSHChannel&gt; by passing each element
	/// through the wrap delegate; null elements stay null.
	/// </summary>
	public class SSHChannelEnumerator : IEnumerator<SSHChannel> {
        nsoftware.core.WrapDelegate Wrap;
		private IEnumerator m_Enumerator = null;
		internal SSHChannelEnumerator(IEnumerator enumerator, nsoftware.core.WrapDelegate wrap) {
			m_Enumerator = enumerator;
			Wrap = wrap;
		}
		protected object WrapHelper(object o) {
			return o == null ? null : Wrap(o);
		}
		public SSHChannel Current {
			// Calls Wrap on every read, so a ChannelCore element produces a new SSHChannel each
			// time.
			get { return (SSHChannel)WrapHelper(m_Enumerator.Current); }
		}
		object IEnumerator.Current {
			get { return WrapHelper(m_Enumerator.Current); }
		}
		public bool MoveNext() {
			return m_Enumerator.MoveNext();
		}
		public void Reset() {
			m_Enumerator.Reset();
		}
		public void Dispose() {
			// Only drops the reference, so any later MoveNext, Reset or Current call throws
			// NullReferenceException.
			m_Enumerator = null;
		}
	}
	public class SSHChannelMapEnumerator : IEnumerator<KeyValuePair<object, SSHChannel>> {
        nsoftware.core.WrapDelegate Wrap;
		private IEnumerator m_Enumerator = null;
		internal SSHChannelMapEnumerator(IEnumerator enumerator, nsoftware.core.WrapDelegate wrap) {
			m_Enumerator = enumerator;
			Wrap = wrap;
		}
		protected object WrapHelper(object o) {
			return o == null ? null : Wrap(o);
		}
		public KeyValuePair<object, SSHChannel> Current {
			get {
				// Relies on the source yielding DictionaryEntry items, as IDictionary enumerators
				// do; the key passes through unwrapped.
				DictionaryEntry de = (DictionaryEntry)m_Enumerator.Current;
				return new KeyValuePair<object, SSHChannel>(de.Key, (SSHChannel)WrapHelper(de.Value));
			}
		}
		/// <summary>
		/// The non-generic Current returns only the wrapped value and drops the key.
		/// </summary>
		object IEnumerator.Current {
			get {
				DictionaryEntry de = (DictionaryEntry)m_Enumerator.Current;
				return WrapHelper(de.Value);
			}
		}
		public bool MoveNext() {
			return m_Enumerator.MoveNext();
		}
		public void Reset() {
			m_Enumerator.Reset();
		}
		public void Dispose() {
			m_Enumerator = null;
		}
	}
}
