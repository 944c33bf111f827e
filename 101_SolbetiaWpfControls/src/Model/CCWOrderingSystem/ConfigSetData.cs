/*
 * A configuration-set record for bound grids, paired with the devices it contains. ConfigSetData
 * keeps its descriptive fields as WPF dependency properties and its devices in a plain list:
 * AddDevice creates that list on first use, Keep narrows it with a caller's filter and IsEmpty
 * reports on it. Each ConfigSetDevice carries its own catalog number, drawing, upload and access
 * fields, and nothing in these classes copies values between a set and its devices. Both types
 * derive from DependencyObject, so their dependency properties must be read and written on the
 * thread that created the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
namespace Solbetia.WpfControls.Model.CCWOrderingSystem
{
    using System.Windows.Media;

    public class ConfigSetData : DependencyObject
    {
        /// <summary>
        /// Null until the first AddDevice call. The private setter means only AddDevice and Keep
        /// replace the list, but anyone holding the list can still change its contents.
        /// </summary>
        public List<ConfigSetDevice> DeviceList { get; private set; }

        /// <summary>
        /// Ignores a null device and accepts duplicates, since it appends without looking at what
        /// the list already holds.
        /// </summary>
        public void AddDevice(ConfigSetDevice dev)
        {
            if (dev == null) return;
            if (DeviceList == null) DeviceList = new List<ConfigSetDevice>();
            DeviceList.Add(dev);
        }

        /// <summary>
        /// Calls the filter once per device, in list order, and swaps in a new list of the devices
        /// it returns true for; a list reference taken before the call still holds every old entry.
        /// A null filter or a null list leaves things unchanged. For example, three devices of
        /// which one matches leave DeviceList with one.
        /// </summary>
        public void Keep(Func<ConfigSetDevice, bool> predictMethod)
        {
            if (DeviceList == null || predictMethod == null) return;
            DeviceList = DeviceList.Where(cur => predictMethod(cur)).ToList();
        }

        /// <summary>
        /// Treats a list never created and a list filtered down to nothing the same way, so callers
        /// need no null check before asking.
        /// </summary>
        public bool IsEmpty()
        {
            if (DeviceList == null) return true;
            return DeviceList.Count == 0;
        }

        [Accessibility(AccessibilityEnum.Accessible)]
        public string UploadName
        {
            get { return (string)GetValue(UploadNameProperty); }
            set { SetValue(UploadNameProperty, value); }
        }
        public static readonly DependencyProperty UploadNameProperty = DependencyProperty.Register("UploadName", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string DrawingName
        {
            get { return (string)GetValue(DrawingNameProperty); }
            set { SetValue(DrawingNameProperty, value); }
        }
        public static readonly DependencyProperty DrawingNameProperty = DependencyProperty.Register("DrawingName", typeof(string), typeof(ConfigSetData));

        /// <summary>
        /// This and the three following properties are plain auto-properties, not dependency
        /// properties, so setting them raises no change notification to bound controls.
        /// </summary>
        [Accessibility(AccessibilityEnum.Accessible)]
        public string drawingNameList { get; set; }

        [Accessibility(AccessibilityEnum.Accessible)]
        public string devicesNameList { get; set; }

        [Accessibility(AccessibilityEnum.Accessible)]
        public string catalogNumList { get; set; }

        [Accessibility(AccessibilityEnum.Accessible)]
        public string descriptionList { get; set; }

        [Accessibility(AccessibilityEnum.Accessible)]
        public string DeviceName
        {
            get { return (string)GetValue(DeviceNameProperty); }
            set { SetValue(DeviceNameProperty, value); }
        }
        public static readonly DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string CatalogNum
        {
            get { return (string)GetValue(CatalogNumProperty); }
            set { SetValue(CatalogNumProperty, value); }
        }
        public static readonly DependencyProperty CatalogNumProperty = DependencyProperty.Register("CatalogNum", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string OrderingSystem
        {
            get { return (string)GetValue(OrderingSystemProperty); }
            set { SetValue(OrderingSystemProperty, value); }
        }
        public static readonly DependencyProperty OrderingSystemProperty = DependencyProperty.Register("OrderingSystem", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string UploadID
        {
            get { return (string)GetValue(UploadIDProperty); }
            set { SetValue(UploadIDProperty, value); }
        }
        public static readonly DependencyProperty UploadIDProperty = DependencyProperty.Register("UploadID", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public OrderType UploadType
        {
            get { return (OrderType)GetValue(UploadTypeProperty); }
            set { SetValue(UploadTypeProperty, value); }
        }
        public static readonly DependencyProperty UploadTypeProperty = DependencyProperty.Register("UploadType", typeof(OrderType), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string AccessKey
        {
            get { return (string)GetValue(AccessKeyProperty); }
            set { SetValue(AccessKeyProperty, value); }
        }
        public static readonly DependencyProperty AccessKeyProperty = DependencyProperty.Register("AccessKey", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public VerifyStatusType VerifyStatus
        {
            get { return (VerifyStatusType)GetValue(VerifyStatusProperty); }
            set { SetValue(VerifyStatusProperty, value); }
        }
        public static readonly DependencyProperty VerifyStatusProperty = DependencyProperty.Register("VerifyStatus", typeof(VerifyStatusType), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string VerifyToolTip
        {
            get { return (string)GetValue(VerifyToolTipProperty); }
            set { SetValue(VerifyToolTipProperty, value); }
        }

        /// <summary>
        /// Worked out on each read: a null or empty VerifyToolTip gives false and any other text
        /// gives true. It is a plain property, so it raises no change notification of its own when
        /// VerifyToolTip changes.
        /// </summary>
        public bool VerifyToolTipEabled
        {
            get { return string.IsNullOrEmpty(VerifyToolTip) == false; }
        }
        /// <summary>
        /// Declared after the property that reads it, but still initialised before any instance
        /// exists, since static field initializers run before the type is first used.
        /// </summary>
        public static readonly DependencyProperty VerifyToolTipProperty = DependencyProperty.Register("VerifyToolTip", typeof(string), typeof(ConfigSetData));

        [Accessibility(AccessibilityEnum.Accessible)]
        public ImageSource VerifyImageSource
        {
            get { return (ImageSource)GetValue(VerifyImageSourceProperty); }
            set { SetValue(VerifyImageSourceProperty, value); }
        }
        public static readonly DependencyProperty VerifyImageSourceProperty = DependencyProperty.Register("VerifyImageSource", typeof(ImageSource), typeof(ConfigSetData));

        /// <summary>
        /// Joins eight fields with single spaces, and string.Join writes null entries as empty
        /// text, so unset fields leave runs of spaces. For example, UploadName "A" and UploadID "7"
        /// with the rest unset give "A 7" followed by six spaces.
        /// </summary>
        public override string ToString()
        {
            var strListOfAttributes = new List<string>() { UploadName, UploadID, CatalogNum, DrawingName, DeviceName, Description, OrderingSystem, AccessKey };
            return string.Join(" ", strListOfAttributes);
        }
    }

    /// <summary>
    /// One device inside a configuration set, held as dependency properties so grid rows bound to
    /// it update when a value is set.
    /// </summary>
    public class ConfigSetDevice : DependencyObject
    {
        [Accessibility(AccessibilityEnum.Accessible)]
        public int ProductInstanceID
        {
            get { return (int)GetValue(ProductInstanceIDProperty); }
            set { SetValue(ProductInstanceIDProperty, value); }
        }
        /// <summary>
        /// Unset integer properties such as this one read as 0, the default WPF gives a value type
        /// registered without metadata.
        /// </summary>
        public static readonly DependencyProperty ProductInstanceIDProperty = DependencyProperty.Register("ProductInstanceID", typeof(int), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public int RootInstanceID
        {
            get { return (int)GetValue(RootInstanceIDProperty); }
            set { SetValue(RootInstanceIDProperty, value); }
        }
        public static readonly DependencyProperty RootInstanceIDProperty = DependencyProperty.Register("RootInstanceID", typeof(int), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public int ProductID
        {
            get { return (int)GetValue(ProductIDProperty); }
            set { SetValue(ProductIDProperty, value); }
        }
        /// <summary>
        /// Registered under the name "ID" instead of "ProductID", so anything that finds the
        /// property by its registered name must use "ID". Registration names must be unique per
        /// owner type, so no other ConfigSetDevice property can take that name.
        /// </summary>
        public static readonly DependencyProperty ProductIDProperty = DependencyProperty.Register("ID", typeof(int), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string CatalogNum
        {
            get { return (string)GetValue(CatalogNumProperty); }
            set { SetValue(CatalogNumProperty, value); }
        }
        public static readonly DependencyProperty CatalogNumProperty = DependencyProperty.Register("CatalogNum", typeof(string), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public long DrawingID
        {
            get { return (long)GetValue(DrawingIDProperty); }
            set { SetValue(DrawingIDProperty, value); }
        }
        /// <summary>
        /// Typed long, so a direct SetValue call must pass a boxed long. A boxed int fails WPF's
        /// type check and throws ArgumentException.
        /// </summary>
        public static readonly DependencyProperty DrawingIDProperty = DependencyProperty.Register("DrawingID", typeof(long), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string DrawingName
        {
            get { return (string)GetValue(DrawingNameProperty); }
            set { SetValue(DrawingNameProperty, value); }
        }
        public static readonly DependencyProperty DrawingNameProperty = DependencyProperty.Register("DrawingName", typeof(string), typeof(ConfigSetDevice));
        [Accessibility(AccessibilityEnum.Accessible)]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ConfigSetDevice));

        /// <summary>
        /// Unlike its neighbours, this property carries no Accessibility attribute.
        /// </summary>
        public int GraphicsID
        {
            get { return (int)GetValue(GraphicsIDProperty); }
            set { SetValue(GraphicsIDProperty, value); }
        }
        public static readonly DependencyProperty GraphicsIDProperty = DependencyProperty.Register("GraphicsID", typeof(int), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string UploadID
        {
            get { return (string)GetValue(UploadIDProperty); }
            set { SetValue(UploadIDProperty, value); }
        }
        /// <summary>
        /// Uses the same registered name "UploadID" as ConfigSetData; names only need to be unique
        /// per owner type, so the two registrations do not clash.
        /// </summary>
        public static readonly DependencyProperty UploadIDProperty = DependencyProperty.Register("UploadID", typeof(string), typeof(ConfigSetDevice));

        [Accessibility(AccessibilityEnum.Accessible)]
        public string AccessKey
        {
            get { return (string)GetValue(AccessKeyProperty); }
            set { SetValue(AccessKeyProperty, value); }
        }
        public static readonly DependencyProperty AccessKeyProperty = DependencyProperty.Register("AccessKey", typeof(string), typeof(ConfigSetDevice));
    }
}
