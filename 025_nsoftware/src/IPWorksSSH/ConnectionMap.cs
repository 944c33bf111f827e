/*
 * Presents an underlying IDictionary as a dictionary of Connection values under arbitrary object
 * keys, together with the value collection and enumerators it hands out. Keys are stored as given.
 * Values go in unwrapped through UnwrapHelper and come out wrapped through WrapHelper, and the
 * enumerators receive the static Wrap so iteration converts them the same way. The map is held by
 * reference and has no read-only gate of its own; IsReadOnly reports the underlying map's state.
 * Values, by contrast, is a read-only ConnectionList built from a copy of the map's current
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Collections;
using System.Security.Permissions;
using nsoftware.IPWorksSSH;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  public sealed class ConnectionMap : IDictionary<object, Connection>, ICollection<KeyValuePair<object, Connection>> {
    /// <summary>
    /// Shared with its creator rather than copied; lookups, counts and any failure on Add, such as
    /// a duplicate key, come from it.
    /// </summary>
    private IDictionary map = null;

    internal ConnectionMap(IDictionary map) {
      this.map = map;
    }

    #region IDictionary<object,Connection> Members

    public void Add(object key, Connection value) {
      map.Add(key, UnwrapHelper(value));
    }

    /// <summary>
    /// Leaves a Connection as it is and builds a new one around any other stored value; a value of
    /// another type fails the cast with InvalidCastException.
    /// </summary>
    static object Wrap(object o) {
      if (o is Connection) return o;
      else return new Connection((iph80cr)o);
    }

    /// <summary>
    /// Inverse of Wrap, so the map only ever receives the unwrapped form of a Connection.
    /// </summary>
    static object Unwrap(object o) {
      if (o is iph80cr) return o;
      else return ((Connection)o).Unwrap();
    }

    /// <summary>
    /// Null bypasses Wrap here and Unwrap below, so a null value is stored and read back as null.
    /// </summary>
    private object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o == null ? null : Unwrap(o);
    }

    public bool ContainsKey(object key) {
      return map.Contains(key);
    }

    public ICollection<object> Keys {
      get {
        return new iph80bm(map.Keys, true);
      }
    }

    /// <summary>
    /// Presence is sampled first because IDictionary.Remove returns nothing, so the result says
    /// whether the key existed before the call.
    /// </summary>
    public bool Remove(object key) {
      bool rv = this.ContainsKey(key);
      map.Remove(key);
      return rv;
    }

    public bool TryGetValue(object key, out Connection value) {
      bool rv = this.ContainsKey(key);
      // The indexer is read even when the key is missing, so value then holds whatever the map
      // yields for an absent key after WrapHelper; only the returned flag says whether the key was
      // found.
      value = this[key];
      return rv;
    }

    #endregion

    #region ICollection<KeyValuePair<object,Connection>> Members

    public void Add(KeyValuePair<object, Connection> item) {
      this.Add(item.Key, item.Value);
    }

    public void CopyTo(KeyValuePair<object, Connection>[] array, int index) {
      // foreach binds to the public non-generic GetEnumerator, so entries come from that
      // enumerator and are cast to the pair type. There is no bounds check: the array needs Count
      // free slots from index, otherwise SetValue throws IndexOutOfRangeException.
      foreach (KeyValuePair<object, Connection> entry in this)
        array.SetValue(entry, index++);
    }

    /// <summary>
    /// Matches on the key alone; the pair's Connection is not compared, so any value counts when
    /// the key is present.
    /// </summary>
    public bool Contains(KeyValuePair<object, Connection> item) {
      return map.Contains(item.Key);
    }

    /// <summary>
    /// Also keyed only: the entry is removed whatever value it holds, and the result reports
    /// whether the key existed beforehand.
    /// </summary>
    public bool Remove(KeyValuePair<object, Connection> item) {
      bool rv = this.ContainsKey(item.Key);
      map.Remove(item.Key);
      return rv; 
    }

    #endregion

    #region IEnumerable<KeyValuePair<object,Connection>> Members

    IEnumerator<KeyValuePair<object, Connection>> IEnumerable<KeyValuePair<object, Connection>>.GetEnumerator() {
      return new ConnectionMapEnumerator(map.GetEnumerator(), Wrap);
    }

    
    /// <summary>
    /// Each read builds a new read-only snapshot of the current values; later map changes do not
    /// show in it, and mutating it throws NotSupportedException.
    /// </summary>
    public ICollection<Connection> Values {
      get {
        return new ConnectionList(map.Values, true);
      }
    }

    #endregion

    #region IEnumerable Members

    public IEnumerator GetEnumerator() {
      return new iph80dk(map.GetEnumerator(), Wrap);
    }

    #endregion

    #region ICollection<KeyValuePair<object,Connection>> Members


    public void Clear() {
      map.Clear();
    }

    public bool IsReadOnly {
      get {
        return map.IsReadOnly;
      }
    }

    #endregion

    #region IDictionary<object,Connection> Members

    /// <summary>
    /// Get wraps the stored value on each read; set adds or replaces the entry under key with the
    /// unwrapped value.
    /// </summary>
    public Connection this[object key] {
      get {
        return (Connection)WrapHelper(map[key]);
      }
      set {
        map[key] = UnwrapHelper(value);
      }
    }

    #endregion

    #region ICollection<KeyValuePair<object,Connection>> Members

    public int Count {
      get {
        return map.Count;
      }
    }

    #endregion
  }

  /// <summary>
  /// Holds its own ArrayList copy of the source collection, so it is a snapshot detached from the
  /// dictionary; even a writable instance never changes the source. Mutating members throw
  /// NotSupportedException when the flag is set.
  /// </summary>
  public sealed class ConnectionList : ICollection<Connection> {

    private IList m_List = null;
    private bool readOnly = false;

    internal ConnectionList(ICollection list, bool readOnly) {
      m_List = new ArrayList(list);
      this.readOnly = readOnly;
    }


    #region ICollection Members

    public void Add(Connection value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }

    public bool Contains(Connection value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    /// <summary>
    /// Presence is checked first because IList.Remove returns nothing; true means a matching
    /// unwrapped item existed before removal.
    /// </summary>
    public bool Remove(Connection value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      bool b = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return b;
    }


    public void CopyTo(Connection[] array, int index) {
      System.Collections.IEnumerator en = this.GetEnumerator();
      // Both operands of & are evaluated on each pass, so MoveNext also runs on the pass where the
      // array is already full; the loop ends when either the source is exhausted or index reaches
      // the array length.
      while (en.MoveNext() & index < array.Length)
        array.SetValue(WrapHelper(en.Current), index++);
    }

    #endregion

    #region IEnumerable Members

    public IEnumerator<Connection> GetEnumerator() {
      return new ConnectionEnumerator(m_List.GetEnumerator(), Wrap);
    }

    #endregion

    static object Wrap(object o) {
        if (o is Connection) return o;
      else return new Connection((iph80cr)o);
    }

    static object Unwrap(object o) {
        if (o is iph80cr) return o;
      else return ((Connection)o).Unwrap();
    }

    private object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o == null ? null : Unwrap(o);
    }

    #region ICollection Members

    public int Count {
      get {
        return m_List.Count;
      }
    }


    #endregion

    #region ICollection<Connection> Members

    public void Clear() {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    public bool IsReadOnly {
      get {
        return this.readOnly;
      }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Uses the same Wrap conversion as the generic GetEnumerator, so either interface yields
    /// converted values.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
      return new iph80cf(m_List.GetEnumerator(), Wrap);
    }

    #endregion
  }

  /// <summary>
  /// Wraps the underlying item each time Current is read; MoveNext and Reset pass straight through
  /// to the underlying enumerator.
  /// </summary>
  public class ConnectionEnumerator : IEnumerator<Connection> {

    private iph80aq Wrap;

    private IEnumerator m_Enumerator = null;

    internal ConnectionEnumerator(IEnumerator enumerator, iph80aq wrap) {
      this.m_Enumerator = enumerator;
      this.Wrap = wrap;
    }

    protected object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    #region IEnumerator<Connection> Members

    public Connection Current {
      get {
        return (Connection)WrapHelper(m_Enumerator.Current);
      }
    }

    #endregion

    #region IEnumerator Members

    object IEnumerator.Current {
      get {
        return WrapHelper(m_Enumerator.Current);
      }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Only drops the reference to the underlying enumerator, so this enumerator cannot be used
    /// afterwards.
    /// </summary>
    public void Dispose() {
      m_Enumerator = null;
    }

    #endregion
  }

  /// <summary>
  /// Walks the map's entries by casting each underlying item to DictionaryEntry, so the underlying
  /// enumerator must yield that type; keys are returned as stored and values are wrapped on every
  /// read of Current.
  /// </summary>
  public class ConnectionMapEnumerator : IEnumerator<KeyValuePair<object, Connection>> {

    private iph80aq Wrap;

    private IEnumerator m_Enumerator = null;

    internal ConnectionMapEnumerator(IEnumerator enumerator, iph80aq wrap) {
      this.m_Enumerator= enumerator;
      this.Wrap = wrap;
    }

    protected object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    #region IEnumerator<KeyValuePair<object,Connection>> Members

    public KeyValuePair<object, Connection> Current {
      get {
        DictionaryEntry entry = (DictionaryEntry)m_Enumerator.Current;
        return new KeyValuePair<object, Connection>(entry.Key, (Connection)WrapHelper(entry.Value));
      }
    }

    #endregion

    #region IEnumerator Members

    /// <summary>
    /// Returns only the wrapped value, not a pair, so code iterating through plain IEnumerator sees
    /// Connections without their keys.
    /// </summary>
    object IEnumerator.Current {
      get {
        DictionaryEntry entry = (DictionaryEntry)m_Enumerator.Current;
        return WrapHelper(entry.Value);
      }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Only drops the reference to the underlying enumerator, so this enumerator cannot be used
    /// afterwards.
    /// </summary>
    public void Dispose() {
      m_Enumerator = null;
    }

    #endregion

  }
}
