/*
 * A device row for rack mapping that holds identifiers, a name, a catalog number and three
 * whole-number figures as dependency properties for bound grids. ToString turns the name, catalog
 * number and figures into one space-separated line.
 */
using System.Windows;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Solbetia.WpfControls.Model.RackConfiguration
{
    //using Rack Mapping device data
    using Solbetia.WpfControls.Base.Grids;

    public class RackDeviceData : DependencyObject
    {
        /// <summary>
        /// Like GraphicsID, this property lacks the Accessibility attribute. Unset integer
        /// properties read as 0.
        /// </summary>
        public int ProductID
        {
            get { return (int)GetValue(ProductIDProperty); }
            set { SetValue(ProductIDProperty, value); }
        }
        /// <summary>
        /// ProductID is left out of ToString, so two rows with different products but the same name
        /// and figures print identically.
        /// </summary>
        public static readonly DependencyProperty ProductIDProperty = DependencyProperty.Register("ProductID", typeof(int), typeof(RackDeviceData));
        [Accessibility(AccessibilityEnum.Accessible)]
        public string DeviceName
        {
            get { return (string)GetValue(DeviceNameProperty); }
            set { SetValue(DeviceNameProperty, value); }
        }
        public static readonly DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(RackDeviceData));
        [Accessibility(AccessibilityEnum.Accessible)]
        public string CatalogNum
        {
            get { return (string)GetValue(CatalogNumProperty); }
            set { SetValue(CatalogNumProperty, value); }
        }
        public static readonly DependencyProperty CatalogNumProperty = DependencyProperty.Register("CatalogNum", typeof(string), typeof(RackDeviceData));
        /// <summary>
        /// Typed long here but int on ConfigSetDevice, so values do not move between the two
        /// without a conversion. A direct SetValue call must pass a boxed long, since a boxed int
        /// fails WPF's type check.
        /// </summary>
        public long GraphicsID
        {
            get { return (long)GetValue(GraphicsIDProperty); }
            set { SetValue(GraphicsIDProperty, value); }
        }
        public static readonly DependencyProperty GraphicsIDProperty = DependencyProperty.Register("GraphicsID", typeof(long), typeof(RackDeviceData));
        [Accessibility(AccessibilityEnum.Accessible)]
        public int HeatDissiation
        {
            get { return (int)GetValue(HeatDissiationProperty); }
            set { SetValue(HeatDissiationProperty, value); }
        }
        public static readonly DependencyProperty HeatDissiationProperty = DependencyProperty.Register("HeatDissiation", typeof(int), typeof(RackDeviceData));
        [Accessibility(AccessibilityEnum.Accessible)]
        public int PowerConsumption
        {
            get { return (int)GetValue(PowerConsumptionProperty); }
            set { SetValue(PowerConsumptionProperty, value); }
        }
        public static readonly DependencyProperty PowerConsumptionProperty = DependencyProperty.Register("PowerConsumption", typeof(int), typeof(RackDeviceData));
        [Accessibility(AccessibilityEnum.Accessible)]
        public int NumOfSpaces
        {
            get { return (int)GetValue(NumOfSpacesProperty); }
            set { SetValue(NumOfSpacesProperty, value); }
        }
        public static readonly DependencyProperty NumOfSpacesProperty = DependencyProperty.Register("NumOfSpaces", typeof(int), typeof(RackDeviceData));

        /// <summary>
        /// GraphicsID is not printed either. Null strings become empty text and numbers use default
        /// formatting: DeviceName "X", CatalogNum "Y", 25, 10 and 2 give "X Y 25 10 2", while a
        /// fresh instance gives two spaces followed by "0 0 0".
        /// </summary>
        public override string ToString()
        {
            var strListOfAttributes = new List<string>() { DeviceName, CatalogNum, HeatDissiation.ToString(), PowerConsumption.ToString(), NumOfSpaces.ToString() };
            return string.Join(" ", strListOfAttributes);
        }
    }
}
