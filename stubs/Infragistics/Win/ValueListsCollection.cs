// Stand-in for Infragistics.Win.ValueListsCollection (Infragistics Windows Forms): the value lists of a layout,
// by key.
using System.Collections.Generic;

namespace Infragistics.Win
{
    public class ValueListsCollection
    {
        private readonly Dictionary<string, ValueList> lists = new Dictionary<string, ValueList>();

        public ValueList Add(string key)
        {
            ValueList list = new ValueList(key);
            lists[key] = list;
            return list;
        }

        public ValueList this[string key]
        {
            get { return lists[key]; }
        }

        public bool Exists(string key)
        {
            return lists.ContainsKey(key);
        }
    }
}
