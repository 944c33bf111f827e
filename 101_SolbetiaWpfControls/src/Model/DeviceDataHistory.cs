/*
 * Device entry recording a replacement, adding the catalog number it replaced, the replacement
 * date, a VIP program and a revert flag as dependency properties. Its text form lists these fields
 * alongside the inherited name, catalog number and location.
 */
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Solbetia.WpfControls.Model
{
    public class DeviceDataHistory : BaseDevice
    {
        /// <summary>
        /// ReplacedDate is stored as a string, so it is shown and compared as text exactly as
        /// given, not parsed as a date.
        /// </summary>
        public static readonly DependencyProperty ReplacedDeviceCatalogNumProperty = DependencyProperty.Register("ReplacedDeviceCatalogNum", typeof(string), typeof(DeviceDataHistory));
        public static readonly DependencyProperty ReplacedDateProperty = DependencyProperty.Register("ReplacedDate", typeof(string), typeof(DeviceDataHistory));
        public static readonly DependencyProperty VipProgramProperty = DependencyProperty.Register("VipProgram", typeof(string), typeof(DeviceDataHistory));
        public static readonly DependencyProperty RevertProperty = DependencyProperty.Register("Revert", typeof(bool), typeof(DeviceDataHistory));

        [Accessibility(AccessibilityEnum.USER)]
        public string ReplacedDeviceCatalogNum
        {
            get { return (string)GetValue(ReplacedDeviceCatalogNumProperty); }
            set { SetValue(ReplacedDeviceCatalogNumProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public string ReplacedDate
        {
            get { return (string)GetValue(ReplacedDateProperty); }
            set { SetValue(ReplacedDateProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        public string VipProgram
        {
            get { return (string)GetValue(VipProgramProperty); }
            set { SetValue(VipProgramProperty, value); }
        }

        /// <summary>
        /// Unlike the three fields above, Revert carries no Accessibility attribute.
        /// </summary>
        public bool Revert
        {
            get { return (bool)GetValue(RevertProperty); }
            set { SetValue(RevertProperty, value); }
        }

        /// <summary>
        /// Order is name, replaced catalog number, new catalog number, location, program, date,
        /// joined by spaces; null fields become empty items, e.g. a missing VipProgram leaves two
        /// adjacent spaces.
        /// </summary>
        public override string ToString()
        {
            var props = new List<string>
            {
                this.Name,
                this.ReplacedDeviceCatalogNum,
                this.CatalogNum,
                this.Location,
                this.VipProgram,
                this.ReplacedDate
            };

            return string.Join(" ", props);
        }
    }
}
