/*
 * A bindable record with an identifier, a status, a price list name and a last-modification time.
 * Each value is a WPF dependency property, so bound controls see changes; ToString returns Id, so
 * a list or combo box that shows the object without a template displays that identifier.
 */
using System;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public class CcwData : DependencyObject
    {
        [Accessibility(AccessibilityEnum.Accessible)]
        public string Id
        {
            get { return (string)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(string), typeof(CcwData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(string), typeof(CcwData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string PriceList
        {
            get { return (string)GetValue(PriceListProperty); }
            set { SetValue(PriceListProperty, value); }
        }

        public static readonly DependencyProperty PriceListProperty = DependencyProperty.Register("PriceList", typeof(string), typeof(CcwData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public DateTime LastModification
        {
            get { return (DateTime)GetValue(LastModificationProperty); }
            set { SetValue(LastModificationProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so an unset LastModification reads as default(DateTime),
        /// the minimum date, instead of throwing.
        /// </summary>
        public static readonly DependencyProperty LastModificationProperty = DependencyProperty.Register("LastModification", typeof(DateTime), typeof(CcwData));

        public override string ToString()
        {
            // Returns null while Id is unset, since a string dependency property registered
            // without metadata defaults to null.
            return Id;
        }
    }
}
