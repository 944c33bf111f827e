/*
 * Shared device record holding identity, naming, vendor, quantity, location and price fields as
 * WPF dependency properties, so any binding to a device updates when a value is set. A few members
 * (SystemSelected, NetPrice) are plain properties instead, and IsComponent is computed from
 * GraphicsID rather than stored. Properties carrying the Accessibility(USER) attribute form a
 * marked subset of the data. AlternativeDevice, DeviceData, DeviceDataHistory and ValidateDevice
 * all derive from this type and reuse these properties.
 */
using Solbetia.WpfControls.Resources;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model
{
    /// <summary>
    /// Extending DependencyObject ties each instance to the thread that created it, so property
    /// reads and writes through GetValue and SetValue must happen on that thread.
    /// </summary>
    public class BaseDevice : DependencyObject , IBaseDevice
    {
        /// <summary>
        /// None of these registrations supplies metadata, so unset values read as the type's
        /// default: 0 for the ints, 0L for VendorId, 0.0 for the doubles and null for the strings.
        /// </summary>
        public static readonly DependencyProperty ProductInstanceIDProperty = DependencyProperty.Register("ProductInstanceID", typeof(int), typeof(BaseDevice));
        public static readonly DependencyProperty ProductIDProperty = DependencyProperty.Register("ID", typeof(int), typeof(BaseDevice));
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(BaseDevice));
        public static readonly DependencyProperty CatalogNumProperty = DependencyProperty.Register("CatalogNum", typeof(string), typeof(BaseDevice));
        public static readonly DependencyProperty PartNumberProperty = DependencyProperty.Register("PartNumber", typeof(string), typeof(BaseDevice));
        public static readonly DependencyProperty VendorProperty = DependencyProperty.Register("Vendor", typeof(string), typeof(BaseDevice));
        public static readonly DependencyProperty DrawingNameProperty = DependencyProperty.Register("DrawingName", typeof(string), typeof(BaseDevice));
        public static readonly DependencyProperty VendorIdProperty = DependencyProperty.Register("VendorId", typeof(long), typeof(BaseDevice));
        public static readonly DependencyProperty QuantityProperty = DependencyProperty.Register("Quantity", typeof(int), typeof(BaseDevice));
        public static readonly DependencyProperty LocationProperty = DependencyProperty.Register("Location", typeof(string), typeof(BaseDevice));
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register("Price", typeof(double), typeof(BaseDevice));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(BaseDevice));        
        public static readonly DependencyProperty GraphicsIDProperty = DependencyProperty.Register("GraphicsID", typeof(int), typeof(BaseDevice));
        public static readonly DependencyProperty RebateProperty = DependencyProperty.Register("Rebate", typeof(double), typeof(BaseDevice));
        public static readonly DependencyProperty DapProperty = DependencyProperty.Register("Dap", typeof(double), typeof(BaseDevice));

        public int ProductInstanceID
        {
            get { return (int)GetValue(ProductInstanceIDProperty); }
            set { SetValue(ProductInstanceIDProperty, value); }
        }

        public int ProductID
        {
            get { return (int)GetValue(ProductIDProperty); }
            set { SetValue(ProductIDProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public string CatalogNum
        {
            get { return (string)GetValue(CatalogNumProperty); }
            set { SetValue(CatalogNumProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public string PartNumber
        {
            get { return (string)GetValue(PartNumberProperty); }
            set { SetValue(PartNumberProperty, value); }
        }

        public string Vendor
        {
            get { return (string)GetValue(VendorProperty); }
            set { SetValue(VendorProperty, value); }
        }

        public string DrawingName
        {
            get { return (string)GetValue(DrawingNameProperty); }
            set { SetValue(DrawingNameProperty, value); }
        }

        /// <summary>
        /// SetValue requires a value of exactly the registered type; the typed wrappers guarantee
        /// this, e.g. assigning an int to VendorId converts it to long before it is stored, so the
        /// long cast in the getter holds.
        /// </summary>
        public long VendorId
        {
            get { return (long)GetValue(VendorIdProperty); }
            set { SetValue(VendorIdProperty, value); }
        }

        public int Quantity
        {
            get { return (int)GetValue(QuantityProperty); }
            set { SetValue(QuantityProperty, value); }
        }

        /// <summary>
        /// Plain auto-properties like this and NetPrice are not dependency properties, so setting
        /// them raises no change notification to bound views.
        /// </summary>
        public bool SystemSelected { get; set; }

        [Accessibility(AccessibilityEnum.USER)]
        public string Location
        {
            get { return (string)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        public double NetPrice { get; set; }

        [Accessibility(AccessibilityEnum.USER)]
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public int GraphicsID
        {
            get { return (int)GetValue(GraphicsIDProperty); }
            set { SetValue(GraphicsIDProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public double Rebate
        {
            get { return (double)GetValue(RebateProperty); }
            set { SetValue(RebateProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public double Dap
        {
            get { return (double)GetValue(DapProperty); }
            set { SetValue(DapProperty, value); }
        }

        /// <summary>
        /// True exactly when GraphicsID is 0, which is also the unset default, e.g. a device whose
        /// GraphicsID was never assigned counts as a component, while GraphicsID 17 does not.
        /// </summary>
        public bool IsComponent
        {
            get
            {
                return GraphicsID == 0;
            }
        }
             
    }
}
