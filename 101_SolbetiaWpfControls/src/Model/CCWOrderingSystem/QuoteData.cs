/*
 * QuoteData extends CcwData with quote fields held as dependency properties: two decimal amounts,
 * several strings and two DateTime stamps, each tagged ReadOnly through the Accessibility
 * attribute. Every CLR property is only a wrapper over GetValue and SetValue on its registered
 * field. Calling SetValue directly or updating through a binding therefore has the same effect as
 * using the setter.
 */
using System;
using System.Windows;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    public class QuoteData : CcwData
    {
        /// <summary>
        /// Registered without metadata, so a decimal property like this reads 0 until it is set.
        /// SetValue rejects a value that is not a decimal, so a boxed int or double has to be
        /// converted first.
        /// </summary>
        public static readonly DependencyProperty DealConsumptionProperty =
           DependencyProperty.Register("DealConsumption", typeof(decimal), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public decimal DealConsumption
        {
            get { return (decimal)GetValue(DealConsumptionProperty); }
            set { SetValue(DealConsumptionProperty, value); }
        }

        /// <summary>
        /// Register throws if the same name is registered twice for QuoteData, so each new property
        /// needs a distinct registration name.
        /// </summary>
        public static readonly DependencyProperty DealIdProperty =
           DependencyProperty.Register("DealId", typeof(string), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string DealId
        {
            // The string getters here cast the stored value, so reading one before it is set
            // returns null, since a string property registered without metadata defaults to null.
            get { return (string)GetValue(DealIdProperty); }
            set { SetValue(DealIdProperty, value); }
        }

        /// <summary>
        /// DealTotal is stored independently of DealConsumption; nothing in this class derives one
        /// from the other or keeps them in step.
        /// </summary>
        public static readonly DependencyProperty DealTotalProperty =
          DependencyProperty.Register("DealTotal", typeof(decimal), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public decimal DealTotal
        {
            get { return (decimal)GetValue(DealTotalProperty); }
            set { SetValue(DealTotalProperty, value); }
        }

        public static readonly DependencyProperty EndCustomerNameProperty =
          DependencyProperty.Register("EndCustomerName", typeof(string), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string EndCustomerName
        {
            get { return (string)GetValue(EndCustomerNameProperty); }
            set { SetValue(EndCustomerNameProperty, value); }
        }

        public static readonly DependencyProperty IntendedUseProperty =
          DependencyProperty.Register("IntendedUse", typeof(string), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string IntendedUse
        {
            get { return (string)GetValue(IntendedUseProperty); }
            set { SetValue(IntendedUseProperty, value); }
        }


        public static readonly DependencyProperty ShareAccessKeyProperty =
            DependencyProperty.Register("ShareAccessKey", typeof(string), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string ShareAccessKey
        {
            get { return (string)GetValue(ShareAccessKeyProperty); }
            set { SetValue(ShareAccessKeyProperty, value); }
        }

        /// <summary>
        /// A DateTime registered without metadata defaults to DateTime.MinValue. An unset
        /// expiration therefore reads as the earliest possible date rather than as an absent value.
        /// </summary>
        public static readonly DependencyProperty ExpirationDateTimeProperty =
            DependencyProperty.Register("ExpirationDateTime", typeof(DateTime), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public DateTime ExpirationDateTime
        {
            get { return (DateTime)GetValue(ExpirationDateTimeProperty); }
            set { SetValue(ExpirationDateTimeProperty, value); }
        }

        public static readonly DependencyProperty DealTypeProperty =
            DependencyProperty.Register("DealType", typeof(string), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string DealType
        {
            get { return (string)GetValue(DealTypeProperty); }
            set { SetValue(DealTypeProperty, value); }
        }

        /// <summary>
        /// CreateDateTime has the same DateTime.MinValue default as ExpirationDateTime, and the
        /// class never compares the two.
        /// </summary>
        public static readonly DependencyProperty CreateDateTimeProperty =
            DependencyProperty.Register("CreateDateTime", typeof(DateTime), typeof(QuoteData));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public DateTime CreateDateTime
        {
            get { return (DateTime)GetValue(CreateDateTimeProperty); }
            set { SetValue(CreateDateTimeProperty, value); }
        }

    }
}
