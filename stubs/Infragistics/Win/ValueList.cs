// Stand-in for Infragistics.Win.ValueList, ValueListItem and ValueListItemsCollection (Infragistics Windows
// Forms): the values a column's cells may take, each with the text shown for it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win
{
    public class ValueList
    {
        public ValueList(string key)
        {
            Key = key;
            ValueListItems = new ValueListItemsCollection();
        }

        public string Key { get; private set; }

        public ValueListItemsCollection ValueListItems { get; private set; }

        /// <summary>The item shown with the text, or null.</summary>
        internal ValueListItem FindByDisplayText(string text)
        {
            return ValueListItems.Items.FirstOrDefault(i => i.DisplayText == text);
        }
    }

    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        /// <summary>
        /// DataValue and DisplayText are set only by the constructor in this stub; Infragistics
        /// lets callers change both afterwards.
        /// </summary>
        public object DataValue { get; private set; }

        public string DisplayText { get; private set; }
    }

    public class ValueListItemsCollection : IEnumerable
    {
        internal readonly List<ValueListItem> Items = new List<ValueListItem>();

        public int Count
        {
            get { return Items.Count; }
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            Items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
