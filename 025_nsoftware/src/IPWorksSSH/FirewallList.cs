/*
 * Presents an underlying IList of stored items as a list of Firewall objects. Values going in pass
 * through UnwrapHelper and values coming out pass through WrapHelper. The static Wrap is passed to
 * both enumerators so iteration converts items the same way. The underlying list is held by
 * reference, so changes show through in both directions. Mutating members check the read-only flag
 * and throw NotSupportedException; reads and lookups do not.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.Design;
using System.Security.Permissions;
using nsoftware.IPWorksSSH;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  public sealed class FirewallList : IList<Firewall>, IList {

    /// <summary>
    /// Shared with the creating code, not copied; Count, IsFixedSize, IsSynchronized and SyncRoot
    /// are all read from it.
    /// </summary>
    private IList m_List = null;
    /// <summary>
    /// Set once by the constructor; only this flag, not the underlying list's own state, gates
    /// mutation and is what IsReadOnly reports.
    /// </summary>
    private bool readOnly = false;

    internal FirewallList(IList list, bool readOnly) {
      this.m_List = list;
      this.readOnly = readOnly;
    }


    #region IList Members

    public void Add(Firewall value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }


    public bool Contains(Firewall value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(Firewall value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, Firewall value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    public bool Remove(Firewall value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      // Presence is checked first because IList.Remove returns nothing; true means a matching
      // unwrapped item existed before the call, and only the first match is removed.
      bool b = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return b;
    }


    public void CopyTo(Firewall[] array, int index) {
      System.Collections.IEnumerator en = this.GetEnumerator();
      // Stops quietly when the source ends or the array fills: 4 items into a 3-slot array at
      // index 0 fill slots 0 to 2 and skip the fourth. Items from GetEnumerator are already
      // Firewall objects, so WrapHelper returns them unchanged.
      while (en.MoveNext() && index < array.Length)
        array.SetValue(WrapHelper(en.Current), index++);
    }

    public IEnumerator<Firewall> GetEnumerator() {
      return new FirewallEnumerator(m_List.GetEnumerator(), Wrap);
    }

    #endregion

    #region IList Members

    public int Add(object value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }

    public bool Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, object value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    object IList.this[int index] {
      get {
        return WrapHelper(m_List[index]);
      }
      set {
        if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    public void Remove(object value) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }


    /// <summary>
    /// Enumerates the underlying list directly and wraps each item, with the same stop-when-full
    /// rule as the generic overload.
    /// </summary>
    public void CopyTo(Array array, int index) {
      System.Collections.IEnumerator en = m_List.GetEnumerator();
      while (en.MoveNext() && index < array.Length)
        array.SetValue(WrapHelper(en.Current), index++);
    }


    /// <summary>
    /// A Firewall is returned as is; any other item gets a new Firewall around it, so each read of
    /// a raw item gives a fresh wrapper. An item of another type fails the cast with
    /// InvalidCastException.
    /// </summary>
    static object Wrap(object o) {
      if (o is Firewall) return o;
      else return new Firewall((iph80b1)o);
    }

    /// <summary>
    /// Inverse of Wrap, so Contains, IndexOf and Remove compare stored forms rather than wrapper
    /// instances.
    /// </summary>
    static object Unwrap(object o) {
      if (o is iph80b1) return o;
      else return ((Firewall)o).Unwrap();
    }

    /// <summary>
    /// Null bypasses Wrap here and Unwrap below, so null entries round-trip as null.
    /// </summary>
    private object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o == null ? null : Unwrap(o);
    }


    public int Count {
      get {
        return m_List.Count;
      }
    }

    public bool IsSynchronized {
      get {
        return m_List.IsSynchronized;
      }
    }

    public object SyncRoot {
      get {
        return m_List.SyncRoot;
      }
    }

    #endregion

    #region ICollection<Firewall> Members

    /// <summary>
    /// Adds a clone of each source item, so the two lists share no Firewall objects. On a read-only
    /// target the first Add throws before anything is added; an empty source does nothing.
    /// </summary>
    public void AddRange(FirewallList coll) {
      foreach (Firewall item in coll)
        this.Add((Firewall)item.Clone());
    }

    public void Clear() {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    public bool IsFixedSize {
      get {
        return m_List.IsFixedSize;
      }
    }

    public bool IsReadOnly {
      get {
        return this.readOnly;
      }
    }

    #endregion

    #region IList<Firewall> Members


    public void RemoveAt(int index) {
      if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

    /// <summary>
    /// Get wraps on every read, so the object returned need not be the instance that was assigned
    /// through set.
    /// </summary>
    public Firewall this[int index] {
      get {
        return (Firewall)WrapHelper(m_List[index]);
      }
      set {
        if (this.readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Uses the same Wrap conversion as the generic GetEnumerator, so either interface yields
    /// converted items.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
      return new iph80cf(m_List.GetEnumerator(), Wrap);
    }

    #endregion
  }

  /// <summary>
  /// Converts the underlying item on every read of Current; MoveNext and Reset pass straight
  /// through, so order follows the underlying list.
  /// </summary>
  public class FirewallEnumerator : IEnumerator<Firewall> {

    private iph80aq Wrap;

    private IEnumerator m_Enumerator = null;

    internal FirewallEnumerator(IEnumerator enumerator, iph80aq wrap) {
      this.m_Enumerator = enumerator;
      this.Wrap = wrap;
    }

    /// <summary>
    /// Reading Current twice at one position calls Wrap twice, which for a raw item gives two
    /// distinct Firewall objects.
    /// </summary>
    protected object WrapHelper(object o) {
      return o == null ? null : Wrap(o);
    }

    #region IEnumerator<Firewall> Members

    public Firewall Current {
      get {
        return (Firewall)WrapHelper(m_Enumerator.Current);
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
}
