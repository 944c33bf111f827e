/*
 * Device checked during configuration validation, adding status, last validation date, drawing
 * path and selection as dependency properties. It can be built from explicit values, copied from
 * another ValidateDevice, or converted from any BaseDevice; only the first two paths go through
 * Initalize, which also resets the collapsed flag and creates an empty ConsolidateObjIds list.
 */
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace Solbetia.WpfControls.Model.ValidateConfiguration
{
    public class ValidateDevice : BaseDevice
    {
        public ValidateDevice() { }
        /// <summary>
        /// The single partNumber fills both PartNumber and CatalogNum; quantity defaults to 1 and
        /// status to Valid.
        /// </summary>
        public ValidateDevice(string partNumber, int instanceId, int productId, int gObjId, string name = null, string vendor = null,
            int quatity = 1, string drawingPath = null, ValidationStatus status = ValidationStatus.Valid, string lastValidateDate = null)
        {
            Initalize(partNumber, partNumber, instanceId, productId, gObjId, name, vendor, quatity, drawingPath, status, lastValidateDate);
        }

        /// <summary>
        /// Copies status and last date too, but ConsolidateObjIds becomes a new empty list rather
        /// than the source's list, and IsModeCollapsed is reset to false.
        /// </summary>
        public ValidateDevice(ValidateDevice dev)
        {
            Initalize(dev.PartNumber, dev.CatalogNum, dev.ProductInstanceID, dev.ProductID, dev.GraphicsID, dev.Name, dev.Vendor, dev.Quantity, dev.DrawingPath,
                dev.Status, dev.LastValidationDate);
        }

        /// <summary>
        /// Location is carried over as DrawingPath; since Initalize is not called,
        /// ConsolidateObjIds stays null and Status keeps the enum's zero value.
        /// </summary>
        public ValidateDevice(BaseDevice  dev)
        {
            PartNumber = dev.PartNumber;
            CatalogNum = dev.CatalogNum;
            Name = dev.Name;
            ProductInstanceID = dev.ProductInstanceID;
            ProductID = dev.ProductID;
            DrawingPath = dev.Location;
            GraphicsID = dev.GraphicsID;
            VendorId = dev.VendorId;
            Vendor = dev.Vendor;
            Quantity = dev.Quantity;
        }

        /// <summary>
        /// Null or empty strings leave the current value, so on a new object e.g. name "" leaves
        /// Name null; DrawingPath and the numeric fields are assigned even when null or zero.
        /// </summary>
        protected void Initalize(string partNumber, string catalogNum, int instanceId, int productId, int gobjId, string name, string vendor,
            int quatity, string drawingPath, ValidationStatus status, string lastValidateDate)
        {
            if (!string.IsNullOrEmpty(partNumber))
                PartNumber = partNumber;
            if (!string.IsNullOrEmpty(catalogNum))
                CatalogNum = catalogNum;
            ProductInstanceID = instanceId;
            ProductID = productId;
            GraphicsID = gobjId;
            if (!string.IsNullOrEmpty(name))
                Name = name;
            if (!string.IsNullOrEmpty(vendor))
                Vendor = vendor;
            Quantity = quatity;
            DrawingPath = drawingPath;
            Status = status;
            if (!string.IsNullOrEmpty(lastValidateDate))
                LastValidationDate = lastValidateDate;
            IsModeCollapsed = false;
            ConsolidateObjIds = new List<int>();
        }

        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(ValidationStatus), typeof(ValidateDevice));
        public static readonly DependencyProperty LastValidationDateProperty = DependencyProperty.Register("LastValidationDate", typeof(string), typeof(ValidateDevice));
        public static readonly DependencyProperty DrawingPathProperty = DependencyProperty.Register("DrawingPath", typeof(string), typeof(ValidateDevice));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ValidateDevice));

        [Accessibility(AccessibilityEnum.USER)]
        [DataMember]
        public ValidationStatus Status
        {
            get { return (ValidationStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        [DataMember]
        public string LastValidationDate
        {
            get { return (string)GetValue(LastValidationDateProperty); }
            set { SetValue(LastValidationDateProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        [DataMember]
        public string DrawingPath
        {
            get { return (string)GetValue(DrawingPathProperty); }
            set { SetValue(DrawingPathProperty, value); }
        }

        [Accessibility(AccessibilityEnum.USER)]
        [DataMember]
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool IsModeCollapsed { get; set; }
        public List<int> ConsolidateObjIds { get; set; }
        /// <summary>
        /// Only Valid maps to the valid resource text; every other status value gets the not-valid
        /// text.
        /// </summary>
        public string GetStatusString() => Status.Equals(ValidationStatus.Valid) ? Resource.IDS_VALIDATE_STATUS_VALID : Resource.IDS_VALIDATE_STATUS_NOT_VALID;
    }
}
