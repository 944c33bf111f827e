/*
 * Sorted set on a TSAVLTree, ordered by a Comparator or by natural order. headSet, tailSet and
 * subSet return views that share the same tree and differ only in their bounds: low is inclusive,
 * high is exclusive, and null means unbounded. Queries and updates go through IsInRange, so a view
 * sees and changes only its slice, and changes made through one view show in all the others. size
 * counts by iterating, so it takes time linear in the view's size.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
namespace com.soldetro.util
{
	[SourceFile("TSTreeSet.java")]
	public class TSTreeSet : AbstractCollection
	{
      /// <summary>
      /// Shared with every view made from this set.
      /// </summary>
      protected internal TSAVLTree tree;
      
      /// <summary>
      /// Inclusive lower bound, or null for none.
      /// </summary>
      private object low;
      
      /// <summary>
      /// Exclusive upper bound, or null for none.
      /// </summary>
      private object high;
      
      public TSTreeSet(Comparator c)
         : base()
      {
         this.tree = (TSAVLTree)(new ComparatorTree(this, c));
         this.low = null;
         this.high = null;
      }
      
      /// <summary>
      /// An out-of-range key throws IllegalArgumentException instead of being ignored; otherwise
      /// this returns what the tree's insert reports.
      /// </summary>
      public override bool add(object obj)
      {
         if (this.IsInRange(obj))
         {
            return ((TSAVLTree)this.tree).insert(obj);
         }
         string message = "key out of range";
         throw new IllegalArgumentException(message);
      }
      
      /// <summary>
      /// Returns true if any add changed the set; an out-of-range element throws, and the elements
      /// added before it stay in the set.
      /// </summary>
      public override bool addAll(Collection c)
      {
         int num = 0;
         Iterator iterator_ = c.iterator();
         while (iterator_.hasNext())
         {
            object obj = iterator_.next();
            num |= this.add(obj) ? 1 : 0;
         }
         return num != 0;
      }
      
      public virtual object first()
      {
         TSAVLTreeElement tsavlTreeElement = this.firstElement();
         if (tsavlTreeElement != null)
         {
            return tsavlTreeElement.Value;
         }
         return null;
      }
      
      public override Iterator iterator()
      {
         return (Iterator)(new TreeSetForwardIterator(this));
      }
      
      public override bool remove(object obj)
      {
         if (this.IsInRange(obj))
         {
            return ((TSAVLTree)this.tree).remove(obj);
         }
         string message = "key out of range";
         throw new IllegalArgumentException(message);
      }
      
      public override bool isEmpty()
      {
         // Empty means there is no in-range first element, so this also works for views.
         return ((object)this.firstElement() != null ? 0 : 1) != 0;
      }
      
      /// <summary>
      /// Only the unbounded set can be cleared, by dropping the tree's root, first and last nodes;
      /// a view throws instead.
      /// </summary>
      public override void clear()
      {
         if (this.low == null && this.high == null)
         {
            ((TSAVLTree)this.tree).RootNode = null;
            ((TSAVLTree)this.tree).FirstNode = null;
            ((TSAVLTree)this.tree).LastNode = null;
         }
         else
         {
            string message = "clear not supported on sublists";
            throw new RuntimeException(message);
         }
      }
      
      /// <summary>
      /// Returns the tree's first node when it is in range. Otherwise, with a low bound, it returns
      /// the smallest element at or above low if that element is in range. With no low bound, an
      /// out-of-range first node means every element is at or past high, so the result is null.
      /// </summary>
      protected internal virtual TSAVLTreeElement firstElement()
      {
         if (((TSAVLTree)this.tree).FirstNode == null)
         {
            return null;
         }
         if (this.IsInRange(((TSAVLTree)this.tree).FirstNode.Value))
         {
            return ((TSAVLTree)this.tree).FirstNode;
         }
         if (this.low == null)
         {
            return null;
         }
         TSAVLTreeElement tsavlTreeElement = this.findLargerOrEqual(this.low);
         if (tsavlTreeElement != null && this.IsInRange(tsavlTreeElement.Value))
         {
            return tsavlTreeElement;
         }
         return null;
      }
      
      /// <summary>
      /// Mirror of firstElement: the tree's last node if in range, else the element just before the
      /// smallest one at or above high. Example: with elements 1, 4 and 9 and a view from 2 up to
      /// 8, the search finds 9 for high 8 and steps back to 4.
      /// </summary>
      protected internal virtual TSAVLTreeElement lastElement()
      {
         if (((TSAVLTree)this.tree).LastNode == null)
         {
            return null;
         }
         if (this.IsInRange(((TSAVLTree)this.tree).LastNode.Value))
         {
            return ((TSAVLTree)this.tree).LastNode;
         }
         if (this.high == null)
         {
            return null;
         }
         TSAVLTreeElement tsavlTreeElement = this.findLargerOrEqual(this.high);
         if (tsavlTreeElement != null)
         {
            tsavlTreeElement = tsavlTreeElement.Previous;
            if (tsavlTreeElement != null && this.IsInRange(tsavlTreeElement.Value))
            {
               return tsavlTreeElement;
            }
         }
         return null;
      }
      
      /// <summary>
      /// Walks down from the root and remembers each node larger than obj before turning left, so
      /// the result is the exact match or the smallest larger element. It is null when every
      /// element is smaller. Example: in 2, 5, 8, obj 6 gives 8.
      /// </summary>
      protected internal virtual TSAVLTreeElement findLargerOrEqual(object obj)
      {
         TSAVLTreeElement tsavlTreeElement = ((TSAVLTree)this.tree).RootNode;
         TSAVLTreeElement candidate = null;
         while (tsavlTreeElement != null)
         {
            int num = ((TSAVLTree)this.tree).cmp(obj, tsavlTreeElement.Value);
            if (num == 0)
            {
               candidate = tsavlTreeElement;
               break;
            }
            if (num < 0)
            {
               candidate = tsavlTreeElement;
               tsavlTreeElement = tsavlTreeElement.Left;
            }
            else
            {
               tsavlTreeElement = tsavlTreeElement.Right;
            }
         }
         return candidate;
      }
      
      /// <summary>
      /// View constructor: shares the tree and takes the bounds as given.
      /// </summary>
      internal TSTreeSet(TSAVLTree tree, object low, object high)
         : base()
      {
         this.tree = tree;
         this.low = low;
         this.high = high;
      }
      
      /// <summary>
      /// True unless obj is below low or at or above high; with low 3 and high 7, 3 is in range and
      /// 7 is not.
      /// </summary>
      private bool IsInRange(object obj)
      {
         return (((this.low != null && ((TSAVLTree)this.tree).cmp(obj, this.low) < 0 || this.high != null && ((TSAVLTree)this.tree).cmp(obj, this.high) >= 0 ? 0 : 1) != 0) ? 1 : 0) != 0;
      }
      
      public TSTreeSet()
         : base()
      {
         this.tree = (TSAVLTree)(new NaturalOrderTree(this));
         this.low = null;
         this.high = null;
      }
      
      public override bool removeAll(Collection c)
      {
         int num = 0;
         Iterator iterator_ = c.iterator();
         while (iterator_.hasNext())
         {
            object o = iterator_.next();
            num |= this.remove(o) ? 1 : 0;
         }
         return num != 0;
      }
      
      /// <summary>
      /// Removes, through this set's own iterator, every element that c lacks; returns true if
      /// anything was removed.
      /// </summary>
      public override bool retainAll(Collection c)
      {
         int num = 0;
         Iterator iterator_ = this.iterator();
         while (iterator_.hasNext())
         {
            object o = iterator_.next();
            if (!c.contains(o))
            {
               iterator_.remove();
               num = 1;
            }
         }
         return num != 0;
      }
      
      /// <summary>
      /// Recounted on every call by walking the iterator.
      /// </summary>
      public override int size()
      {
         int num = 0;
         Iterator iterator_ = this.iterator();
         while (iterator_.hasNext())
         {
            iterator_.next();
            num++;
         }
         return num;
      }
      
      /// <summary>
      /// An out-of-range key is reported absent without a search; otherwise the nearest element at
      /// or above obj must compare equal to it.
      /// </summary>
      public override bool contains(object obj)
      {
         if (!this.IsInRange(obj))
         {
            return false;
         }
         TSAVLTreeElement tsavlTreeElement = this.findLargerOrEqual(obj);
         return (((tsavlTreeElement == null || ((TSAVLTree)this.tree).cmp(obj, tsavlTreeElement.Value) != 0 ? 0 : 1) != 0) ? 1 : 0) != 0;
      }
      
      public virtual object last()
      {
         TSAVLTreeElement tsavlTreeElement = this.lastElement();
         if (tsavlTreeElement != null)
         {
            return tsavlTreeElement.Value;
         }
         return null;
      }
      
      public virtual Iterator find(object obj)
      {
         return (Iterator)(new TreeSetFindIterator(this, obj));
      }
      
      public virtual Iterator reverse_find(object obj)
      {
         return (Iterator)(new TreeSetReverseIterator(this, obj));
      }
      
      /// <summary>
      /// An end at or past this view's high is pulled back to high, so the new view never reaches
      /// beyond this one; the low bound carries over.
      /// </summary>
      public virtual TSTreeSet headSet(object obj)
      {
         if (this.high != null && ((TSAVLTree)this.tree).cmp(obj, this.high) >= 0)
         {
            obj = this.high;
         }
         return (TSTreeSet)(new TSTreeSet(this.tree, this.low, obj));
      }
      
      /// <summary>
      /// A start below this view's low is raised to low; the high bound carries over.
      /// </summary>
      public virtual TSTreeSet tailSet(object obj)
      {
         if (this.low != null && ((TSAVLTree)this.tree).cmp(obj, this.low) < 0)
         {
            obj = this.low;
         }
         return (TSTreeSet)(new TSTreeSet(this.tree, obj, this.high));
      }
      
      /// <summary>
      /// Both ends are clamped to this view's bounds in the same way as in headSet and tailSet.
      /// </summary>
      public virtual TSTreeSet subSet(object obj1, object obj2)
      {
         if (this.high != null && ((TSAVLTree)this.tree).cmp(obj2, this.high) >= 0)
         {
            obj2 = this.high;
         }
         if (this.low != null && ((TSAVLTree)this.tree).cmp(obj1, this.low) < 0)
         {
            obj1 = this.low;
         }
         return (TSTreeSet)(new TSTreeSet(this.tree, obj1, obj2));
      }
	}
}
