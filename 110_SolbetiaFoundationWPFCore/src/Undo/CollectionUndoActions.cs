using System;
using System.Collections;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Undoes items added to a list: removes them again; redo puts them back where they were added.
    /// </summary>
    public class ItemAddedUndoAction : IUndoAction
    {
        private readonly IList _list;
        private readonly IList _items;
        private readonly int _index;

        public ItemAddedUndoAction(IList list, IList newItems, int newStartingIndex)
        {
            if (list == null) throw new ArgumentNullException("list");
            _list = list;
            _items = CollectionUndo.Copy(newItems);
            _index = newStartingIndex;
        }

        public void Undo() { CollectionUndo.Remove(_list, _items, _index); }

        public void Redo() { CollectionUndo.Insert(_list, _items, _index); }
    }

    /// <summary>
    /// Undoes items removed from a list: inserts them back at their old place; redo removes them again.
    /// </summary>
    public class ItemRemovedUndoAction : IUndoAction
    {
        private readonly IList _list;
        private readonly IList _items;
        private readonly int _index;

        public ItemRemovedUndoAction(IList list, IList oldItems, int oldStartingIndex)
        {
            if (list == null) throw new ArgumentNullException("list");
            _list = list;
            _items = CollectionUndo.Copy(oldItems);
            _index = oldStartingIndex;
        }

        public void Undo() { CollectionUndo.Insert(_list, _items, _index); }

        public void Redo() { CollectionUndo.Remove(_list, _items, _index); }
    }

    /// <summary>
    /// Undoes items moved within a list: moves them from the new index back to the old one; redo moves them again.
    /// </summary>
    public class ItemMovedUndoAction : IUndoAction
    {
        private readonly IList _list;
        private readonly IList _items;
        private readonly int _oldIndex;
        private readonly int _newIndex;

        public ItemMovedUndoAction(IList list, IList items, int oldStartingIndex, int newStartingIndex)
        {
            if (list == null) throw new ArgumentNullException("list");
            _list = list;
            _items = CollectionUndo.Copy(items);
            _oldIndex = oldStartingIndex;
            _newIndex = newStartingIndex;
        }

        public void Undo()
        {
            CollectionUndo.Remove(_list, _items, _newIndex);
            CollectionUndo.Insert(_list, _items, _oldIndex);
        }

        public void Redo()
        {
            CollectionUndo.Remove(_list, _items, _oldIndex);
            CollectionUndo.Insert(_list, _items, _newIndex);
        }
    }

    /// <summary>
    /// Undoes items replaced in a list: puts the old items back at the index; redo puts the new ones again.
    /// </summary>
    public class ItemReplacedUndoAction : IUndoAction
    {
        private readonly IList _list;
        private readonly IList _oldItems;
        private readonly IList _newItems;
        private readonly int _index;

        public ItemReplacedUndoAction(IList list, IList oldItems, IList newItems, int startingIndex)
        {
            if (list == null) throw new ArgumentNullException("list");
            _list = list;
            _oldItems = CollectionUndo.Copy(oldItems);
            _newItems = CollectionUndo.Copy(newItems);
            _index = startingIndex;
        }

        public void Undo() { Replace(_newItems, _oldItems); }

        public void Redo() { Replace(_oldItems, _newItems); }

        private void Replace(IList current, IList wanted)
        {
            for (int i = 0; i < wanted.Count; i++)
            {
                int at = _index >= 0 ? _index + i : _list.IndexOf(current[i]);
                _list[at] = wanted[i];
            }
        }
    }

    /// <summary>
    /// Index-based list edits the collection undo actions share; an index of -1 (unknown) falls back to
    /// adding at the end or removing by item.
    /// </summary>
    internal static class CollectionUndo
    {
        internal static IList Copy(IList items)
        {
            return items == null ? new ArrayList() : new ArrayList(items);
        }

        internal static void Insert(IList list, IList items, int index)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (index >= 0)
                    list.Insert(index + i, items[i]);
                else
                    list.Add(items[i]);
            }
        }

        internal static void Remove(IList list, IList items, int index)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (index >= 0)
                    list.RemoveAt(index + i);
                else
                    list.Remove(items[i]);
            }
        }
    }
}
