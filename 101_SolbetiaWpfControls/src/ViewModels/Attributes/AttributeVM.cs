/*
 * Represents one name and value attribute row. It derives its edit mode, icon, tooltips and
 * template key from its own IsRO flag and from its container's. Value edits go through the
 * container's ModifyAttributeEvent when one is set, so the stored value is whatever that callback
 * approves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.WpfControls.ViewModels.Attributes
{
    public class AttributeVM : ViewModelBase
    {
        private string _attrName;
        private string _attrValue;
        public bool DoubleClickSupport;
        
        public string AttrName {

            get
            {
                return _attrName;
            }
            set
            {
                if (value != _attrName)
                {
                    _attrName = value;
                }
                // Raises a change even when the name is unchanged.
                RaisePropertyChanged(() => AttrName);
            }
        }
        public string AttrValue
        {
            get
            {
                return _attrValue;
            }
            set
            {
                if (value != _attrValue)
                {
                    // With no container or no callback, the new value is stored as given.
                    if (Container?.ModifyAttributeEvent == null)
                    {
                        _attrValue = value;
                        RaisePropertyChanged(() => AttrValue);
                    }
                    else
                    {
                        var status = Container?.ModifyAttributeEvent(this, value);
                        if (status != null && status.Status)
                        {
                            // The approved NewValue is stored, not the requested value, so the
                            // callback can return an adjusted value.
                            _attrValue = status.NewValue;
                            RaisePropertyChanged(() => AttrValue);
                        }
                        else
                        {
                            // On rejection the old value stays and no change is raised. The error
                            // is shown only when a handler exists and the message is non-empty.
                            if (Container?.ShowErrorEvent != null && status != null && !string.IsNullOrEmpty(status.ErrorMessage))
                            {
                                Container?.ShowErrorEvent(status.ErrorMessage);
                            }
                        }
                    }
                }
            }
        }

        #region Properties

        public IntPtr CppObject { get; set; }

        public bool IsRO { get; set; }

        /// <summary>
        /// The text is read-only if either this attribute or its whole list is.
        /// </summary>
        public bool IsTextRO { get { return IsRO || (Container != null && Container.IsRO); } }

        public string EditButtonPath
        {
            get
            {
                var imageName = IsTextRO ? "view2.png" : "edit2.png";
                return "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/" + imageName;
            }
        }

        public string EditButtonTooltip { get { return IsTextRO ? "View..." : "Edit..."; } }

        /// <summary>
        /// The button is hidden only when the list is read-only and the value is empty.
        /// </summary>
        public bool IsValueBottonVisible { get { return !(Container != null && Container.IsRO) || !string.IsNullOrEmpty(AttrValue); } }

        public IEnumerable<string> OptionList { get; set; }

        public AttributeListVM Container { get; internal set; }

        public string AttrValueType
        {
            get
            {
                // Example: IsRO false, two options and a read-only list give "StringAttrValueRO";
                // the same with an editable list gives "ComboAttrValue"; no options give
                // "StringAttrValue".
                if (IsRO) return "StringAttrValueRO";
                else if (OptionList != null && OptionList.Any())
                {
                    if (IsTextRO) return "StringAttrValueRO";
                    else return "ComboAttrValue";
                }
                else return "StringAttrValue";
            }
        }

        public string EditControlToolTip { get { return IsTextRO ? "Double-click here to view" : "Double-click here to edit"; } }

        #endregion 
    }
}
