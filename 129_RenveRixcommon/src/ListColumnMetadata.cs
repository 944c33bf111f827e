/*
 * Describes one column of a list: its internal name, the name shown to users, a DataType, whether
 * it is read-only or required, and an untyped extra object. The constructor fills every field at
 * once. Each property then reads or replaces its field with no checks, so any value, including
 * null, is kept as given.
 */
using System;
using System.Linq;

namespace RenveRix.common
{
    public class ListColumnMetadata
    {
        /// <summary>
        /// Arguments map one-to-one onto the fields; isReadonly backs the Readonly property.
        /// </summary>
        public ListColumnMetadata(string name, string displayName, DataType type, bool isReadonly, object additionalInfo, bool required)
        {
            _name = name;
            _displayName = displayName;
            _type = type;
            _readonly = isReadonly;
            _additionalInfo = additionalInfo;
            _required = required;
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public DataType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool Readonly
        {
            get { return _readonly; }
            set { _readonly = value; }
        }

        public object AdditionalInfo
        {
            get { return _additionalInfo; }
            set { _additionalInfo = value; }
        }

        public bool Required
        {
            get { return _required; }
            set { _required = value; }
        }

        public enum DataType
        {
            None, Text, Number, DateTime, Boolean, Choice, Currency, Lookup, PersonOrGroup, Hyperlink, Calculated, BusinessData            
        }

        public enum MetadataSourceType
        {
            RegularAttribute, CalcAttribute, Static
        }

        private string _name="";
        private string _displayName="";
        private DataType _type=DataType.None;        
        private bool _readonly=false;
        /// <summary>
        /// Typed as object, so readers must cast it themselves; it stays null unless a caller
        /// supplies a value.
        /// </summary>
        private object _additionalInfo=null;
        private bool _required=false;


    }
}
