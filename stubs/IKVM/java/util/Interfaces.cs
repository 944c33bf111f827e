// Stand-in for the java.util collection interfaces as IKVM shows them (each sub-interface repeats the Java
// declarations, so explicit implementations like "int java.util.List.size()" bind), plus foreach support.
using System.Collections;

namespace java.util
{
    public interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
    }

    public interface ListIterator : Iterator
    {
        new bool hasNext();
        new object next();
        bool hasPrevious();
        object previous();
        int nextIndex();
        int previousIndex();
        new void remove();
        void set(object o);
        void add(object o);
    }

    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public interface Comparator
    {
        int compare(object a, object b);
        bool equals(object o);
    }

    public interface RandomAccess { }

    public interface EventListener { }

    public interface Collection : java.lang.Iterable
    {
        int size();
        bool isEmpty();
        bool contains(object o);
        new Iterator iterator();
        object[] toArray();
        object[] toArray(object[] a);
        bool add(object o);
        bool remove(object o);
        bool containsAll(Collection c);
        bool addAll(Collection c);
        bool removeAll(Collection c);
        bool retainAll(Collection c);
        void clear();
        bool equals(object o);
        int hashCode();
    }

    public interface List : Collection
    {
        new int size();
        new bool isEmpty();
        new bool contains(object o);
        new Iterator iterator();
        new object[] toArray();
        new object[] toArray(object[] a);
        new bool add(object o);
        new bool remove(object o);
        new bool containsAll(Collection c);
        new bool addAll(Collection c);
        bool addAll(int index, Collection c);
        new bool removeAll(Collection c);
        new bool retainAll(Collection c);
        new void clear();
        new bool equals(object o);
        new int hashCode();
        object get(int index);
        object set(int index, object o);
        void add(int index, object o);
        object remove(int index);
        int indexOf(object o);
        int lastIndexOf(object o);
        ListIterator listIterator();
        ListIterator listIterator(int index);
        List subList(int from, int to);
    }

    public interface Set : Collection
    {
        new int size();
        new bool isEmpty();
        new bool contains(object o);
        new Iterator iterator();
        new object[] toArray();
        new object[] toArray(object[] a);
        new bool add(object o);
        new bool remove(object o);
        new bool containsAll(Collection c);
        new bool addAll(Collection c);
        new bool retainAll(Collection c);
        new bool removeAll(Collection c);
        new void clear();
        new bool equals(object o);
        new int hashCode();
    }

    public interface SortedSet : Set
    {
        Comparator comparator();
        SortedSet subSet(object from, object to);
        SortedSet headSet(object to);
        SortedSet tailSet(object from);
        object first();
        object last();
    }

    public interface Queue : Collection
    {
        new bool add(object o);
        bool offer(object o);
        object remove();
        object poll();
        object element();
        object peek();
    }

    public interface Map
    {
        int size();
        bool isEmpty();
        bool containsKey(object key);
        bool containsValue(object value);
        object get(object key);
        object put(object key, object value);
        object remove(object key);
        void putAll(Map m);
        void clear();
        Set keySet();
        Collection values();
        Set entrySet();
        bool equals(object o);
        int hashCode();

        public interface Entry
        {
            object getKey();
            object getValue();
            object setValue(object value);
            bool equals(object o);
            int hashCode();
        }
    }

    public interface SortedMap : Map
    {
        Comparator comparator();
        SortedMap subMap(object from, object to);
        SortedMap headMap(object to);
        SortedMap tailMap(object from);
        object firstKey();
        object lastKey();
    }
}

/// <summary>Lets C# foreach walk any Java Iterable (a List, a Set, a node list) through its iterator.</summary>
public static class JavaIterableForeach
{
    public static IEnumerator GetEnumerator(this java.lang.Iterable iterable) => new ikvm.lang.IterableEnumerator(iterable);
}
