/*
 * Exposes an untyped inner IList of iph80m objects as a typed list of CertExtension, through both
 * IList<CertExtension> and the non-generic IList. Values going in are unwrapped to their inner
 * iph80m, and values coming out are wrapped in a CertExtension, with null passed through unchanged
 * both ways. Every mutating member first checks the readOnly flag fixed at construction and throws
 * NotSupportedException when it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  public sealed class CertExtensionList : IList<CertExtension>, IList { 
    /// <summary>
    /// Backing store passed in by the caller and kept by reference, not copied; it holds iph80m
    /// objects, so edits made through this list show in the caller's list too.
    /// </summary>
    private IList m_List = null;
    private bool readOnly = false;

    internal CertExtensionList(IList list, bool readOnly) { 
      m_List = list;
      this.readOnly = readOnly;
    }

    public void Add(CertExtension value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }

    public Boolean Contains(CertExtension value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(CertExtension value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, CertExtension value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    /// <summary>
    /// IList.Remove returns nothing, so Contains is checked first to report whether a matching item
    /// existed; both calls compare the unwrapped inner object.
    /// </summary>
    public Boolean Remove(CertExtension value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      bool contains = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return contains;
    }

    /// <summary>
    /// Writes wrapped items into array starting at index and stops silently at the array's end,
    /// dropping the rest without an error. Items from GetEnumerator are already CertExtension, so
    /// WrapHelper returns them as they are.
    /// </summary>
    public void CopyTo(CertExtension[] array, int index) {
      IEnumerator e = GetEnumerator();
      while (e.MoveNext() && index < array.Length) array.SetValue(WrapHelper(e.Current), index++);
    }

    public IEnumerator<CertExtension> GetEnumerator() { 
      return new CertExtensionEnumerator(m_List.GetEnumerator(),new iph80aq(Wrap));
    }

    public int Add(object value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }

    public Boolean Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, object value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Insert(index, UnwrapHelper(value));
    }

    object IList.this[int index] {
      get { return WrapHelper(m_List[index]); }
      set {
        if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    public void Remove(object value) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }

    public void CopyTo(Array array, int index) {
      IEnumerator e = m_List.GetEnumerator();
      while (e.MoveNext() && index < array.Length) array.SetValue(WrapHelper(e.Current), index++);
    }

    private static object Wrap(object o) { 
      if (o is CertExtension) return o;
      else return new CertExtension((iph80m) o);
    }

    /// <summary>
    /// Accepts either an inner iph80m or a CertExtension; any other type fails the cast with
    /// InvalidCastException.
    /// </summary>
    private static object Unwrap(object o) {
      if (o is iph80m) return o;
      else return ((CertExtension)o).Unwrap(); 
    }

    private object WrapHelper(object o) { 
      return o == null ? null : Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o == null ? null : Unwrap(o);
    }

    public Int32 Count { get { return m_List.Count; } }

    public Boolean IsSynchronized { get { return m_List.IsSynchronized; } }

    public Object SyncRoot { get { return m_List.SyncRoot; } }

    /// <summary>
    /// Adds a clone of each item of coll through Add, so the read-only check applies to each one
    /// and the added items are clones, not the originals.
    /// </summary>
    public void AddRange(CertExtensionList coll) {
      foreach (CertExtension item in coll) {
        Add((CertExtension) item.Clone());
      }
    }

    public void Clear() { 
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    public Boolean IsFixedSize { get { return m_List.IsFixedSize; } }

    public bool IsReadOnly { get { return readOnly; } }

    public void RemoveAt(int index) {
      if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

    public CertExtension this[int index] {
      get { return (CertExtension) WrapHelper(m_List[index]); }
      set {
        if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
        m_List[index] = UnwrapHelper(value);
      }
    }

    /// <summary>
    /// The non-generic enumerator uses the iph80cf type but the same Wrap delegate, so both kinds
    /// of enumeration yield CertExtension objects.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
      return new iph80cf(m_List.GetEnumerator(),new iph80aq(Wrap));
    }
  }
}
