using System;
using System.Xml.Serialization;

namespace CDSAPI.TransactionService {
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class TransactionsVO {
		private string transactionIdField;

		private string transactionStatusField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string transactionId {
			get {
				return this.transactionIdField;
			}
			set {
				this.transactionIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string transactionStatus {
			get {
				return this.transactionStatusField;
			}
			set {
				this.transactionStatusField = value;
			}
		}
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class TransactionsList {
		private string registrationIdField;

		private TransactionsVO[] transactionsVOField;

		private string userAccessCdField;

		private string userIdField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string registrationId {
			get {
				return this.registrationIdField;
			}
			set {
				this.registrationIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public TransactionsVO[] transactionsVO {
			get {
				return this.transactionsVOField;
			}
			set {
				this.transactionsVOField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userAccessCd {
			get {
				return this.userAccessCdField;
			}
			set {
				this.userAccessCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userId {
			get {
				return this.userIdField;
			}
			set {
				this.userIdField = value;
			}
		}
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class SoftwareSummary {
		private string defectIdField;

		private string featureSetDescrField;

		private string softwareElementNameField;

		private string softwareModeCdField;

		private string softwarePackageTypeCdField;

		private string softwareRoleCdField;

		private string softwareSourceCdField;

		private string softwareStatusCdField;

		private string softwareTypeCdField;

		private string softwareVersionNumField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string defectId {
			get {
				return this.defectIdField;
			}
			set {
				this.defectIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string featureSetDescr {
			get {
				return this.featureSetDescrField;
			}
			set {
				this.featureSetDescrField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareElementName {
			get {
				return this.softwareElementNameField;
			}
			set {
				this.softwareElementNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareModeCd {
			get {
				return this.softwareModeCdField;
			}
			set {
				this.softwareModeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwarePackageTypeCd {
			get {
				return this.softwarePackageTypeCdField;
			}
			set {
				this.softwarePackageTypeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareRoleCd {
			get {
				return this.softwareRoleCdField;
			}
			set {
				this.softwareRoleCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareSourceCd {
			get {
				return this.softwareSourceCdField;
			}
			set {
				this.softwareSourceCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareStatusCd {
			get {
				return this.softwareStatusCdField;
			}
			set {
				this.softwareStatusCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareTypeCd {
			get {
				return this.softwareTypeCdField;
			}
			set {
				this.softwareTypeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareVersionNum {
			get {
				return this.softwareVersionNumField;
			}
			set {
				this.softwareVersionNumField = value;
			}
		}
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class Software {
		private string defectIdField;

		private string featureSetDescrField;

		private string softwareElementNameField;

		private string softwareModeCdField;

		private string softwarePackageTypeCdField;

		private string softwareRoleCdField;

		private string softwareSourceCdField;

		private string softwareStatusCdField;

		private string softwareTypeCdField;

		private string softwareVersionNumField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string defectId {
			get {
				return this.defectIdField;
			}
			set {
				this.defectIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string featureSetDescr {
			get {
				return this.featureSetDescrField;
			}
			set {
				this.featureSetDescrField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareElementName {
			get {
				return this.softwareElementNameField;
			}
			set {
				this.softwareElementNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareModeCd {
			get {
				return this.softwareModeCdField;
			}
			set {
				this.softwareModeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwarePackageTypeCd {
			get {
				return this.softwarePackageTypeCdField;
			}
			set {
				this.softwarePackageTypeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareRoleCd {
			get {
				return this.softwareRoleCdField;
			}
			set {
				this.softwareRoleCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareSourceCd {
			get {
				return this.softwareSourceCdField;
			}
			set {
				this.softwareSourceCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareStatusCd {
			get {
				return this.softwareStatusCdField;
			}
			set {
				this.softwareStatusCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareTypeCd {
			get {
				return this.softwareTypeCdField;
			}
			set {
				this.softwareTypeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string softwareVersionNum {
			get {
				return this.softwareVersionNumField;
			}
			set {
				this.softwareVersionNumField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class Product {
		
		private string productDescrField;
		
		private string productIdField;
		
		private string productNameField;

		private string caveatTextField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productDescr {
			get {
				return this.productDescrField;
			}
			set {
				this.productDescrField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productId {
			get {
				return this.productIdField;
			}
			set {
				this.productIdField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productName {
			get {
				return this.productNameField;
			}
			set {
				this.productNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string caveatText {
			get {
				return this.caveatTextField;
			}
			set {
				this.caveatTextField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class Module {

		private string caveatTextField;

		private Chassis[] chassisField;

		private string contractNumField;

		private string contractStatusDescField;

		private System.Nullable<System.DateTime> covEndDateField;

		private System.Nullable<System.DateTime> covStartDateField;

		private string freePortCntField;

		private string freeSlotCntField;

		private string fruIndField;

		private string hardwareVersionNumField;

		private string installedFlashAmtField;

		private string installedMemoryAmtField;

		private string installedNvramAmtField;

		private ManagedChassis[] managedChassisField;

		private System.Nullable<System.DateTime> mfgDateField;

		private string mfgNameField;

		private Module[] moduleField;

		private string parentPhysicalElementIdField;

		private string partNumField;

		private string partPcbNumField;

		private string partPcbRevisionNumField;

		private string partTanNumField;

		private string partTanRevisionNumField;

		private string physicalElementNameField;

		private string physicalElementStatusCdField;

		private string physicalElementTypeCdField;

		private string processorBoardIdField;

		private string productFamilyNameField;

		private Product[] productIDField;

		private string productTypeNameField;

		private string redundantModeCdField;

		private string serialNoConfidenceLevelField;

		private string serialNumField;

		private string serviceLevelDescField;

		private string shelfNumField;

		private System.Nullable<System.DateTime> shipDateField;

		private string slotNumField;

		private string snmpNameField;

		private string snmpObjectIdField;

		private Software[] softwareField;

		private string totalPortCntField;

		private string totalSlotCntField;

		private string usedNvramAmtField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string caveatText {
			get {
				return this.caveatTextField;
			}
			set {
				this.caveatTextField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Chassis[] chassis {
			get {
				return this.chassisField;
			}
			set {
				this.chassisField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string contractNum {
			get {
				return this.contractNumField;
			}
			set {
				this.contractNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string contractStatusDesc {
			get {
				return this.contractStatusDescField;
			}
			set {
				this.contractStatusDescField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> covEndDate {
			get {
				return this.covEndDateField;
			}
			set {
				this.covEndDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> covStartDate {
			get {
				return this.covStartDateField;
			}
			set {
				this.covStartDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string freePortCnt {
			get {
				return this.freePortCntField;
			}
			set {
				this.freePortCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string freeSlotCnt {
			get {
				return this.freeSlotCntField;
			}
			set {
				this.freeSlotCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string fruInd {
			get {
				return this.fruIndField;
			}
			set {
				this.fruIndField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string hardwareVersionNum {
			get {
				return this.hardwareVersionNumField;
			}
			set {
				this.hardwareVersionNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string installedFlashAmt {
			get {
				return this.installedFlashAmtField;
			}
			set {
				this.installedFlashAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string installedMemoryAmt {
			get {
				return this.installedMemoryAmtField;
			}
			set {
				this.installedMemoryAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string installedNvramAmt {
			get {
				return this.installedNvramAmtField;
			}
			set {
				this.installedNvramAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public ManagedChassis[] managedChassis {
			get {
				return this.managedChassisField;
			}
			set {
				this.managedChassisField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> mfgDate {
			get {
				return this.mfgDateField;
			}
			set {
				this.mfgDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string mfgName {
			get {
				return this.mfgNameField;
			}
			set {
				this.mfgNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Module[] module {
			get {
				return this.moduleField;
			}
			set {
				this.moduleField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string parentPhysicalElementId {
			get {
				return this.parentPhysicalElementIdField;
			}
			set {
				this.parentPhysicalElementIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partNum {
			get {
				return this.partNumField;
			}
			set {
				this.partNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partPcbNum {
			get {
				return this.partPcbNumField;
			}
			set {
				this.partPcbNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partPcbRevisionNum {
			get {
				return this.partPcbRevisionNumField;
			}
			set {
				this.partPcbRevisionNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partTanNum {
			get {
				return this.partTanNumField;
			}
			set {
				this.partTanNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partTanRevisionNum {
			get {
				return this.partTanRevisionNumField;
			}
			set {
				this.partTanRevisionNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string physicalElementName {
			get {
				return this.physicalElementNameField;
			}
			set {
				this.physicalElementNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string physicalElementStatusCd {
			get {
				return this.physicalElementStatusCdField;
			}
			set {
				this.physicalElementStatusCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string physicalElementTypeCd {
			get {
				return this.physicalElementTypeCdField;
			}
			set {
				this.physicalElementTypeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string processorBoardId {
			get {
				return this.processorBoardIdField;
			}
			set {
				this.processorBoardIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productFamilyName {
			get {
				return this.productFamilyNameField;
			}
			set {
				this.productFamilyNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Product[] productID {
			get {
				return this.productIDField;
			}
			set {
				this.productIDField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productTypeName {
			get {
				return this.productTypeNameField;
			}
			set {
				this.productTypeNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string redundantModeCd {
			get {
				return this.redundantModeCdField;
			}
			set {
				this.redundantModeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string serialNoConfidenceLevel {
			get {
				return this.serialNoConfidenceLevelField;
			}
			set {
				this.serialNoConfidenceLevelField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string serialNum {
			get {
				return this.serialNumField;
			}
			set {
				this.serialNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string serviceLevelDesc {
			get {
				return this.serviceLevelDescField;
			}
			set {
				this.serviceLevelDescField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shelfNum {
			get {
				return this.shelfNumField;
			}
			set {
				this.shelfNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> shipDate {
			get {
				return this.shipDateField;
			}
			set {
				this.shipDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string slotNum {
			get {
				return this.slotNumField;
			}
			set {
				this.slotNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string snmpName {
			get {
				return this.snmpNameField;
			}
			set {
				this.snmpNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string snmpObjectId {
			get {
				return this.snmpObjectIdField;
			}
			set {
				this.snmpObjectIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Software[] software {
			get {
				return this.softwareField;
			}
			set {
				this.softwareField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string totalPortCnt {
			get {
				return this.totalPortCntField;
			}
			set {
				this.totalPortCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string totalSlotCnt {
			get {
				return this.totalSlotCntField;
			}
			set {
				this.totalSlotCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string usedNvramAmt {
			get {
				return this.usedNvramAmtField;
			}
			set {
				this.usedNvramAmtField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
	public class Chassis {

		private string caveatTextField;

		private string contractNumField;

		private string contractStatusDescField;

		private System.Nullable<System.DateTime> covEndDateField;

		private System.Nullable<System.DateTime> covStartDateField;

		private string freeFlashAmtField;

		private string freeMemoryAmtField;

		private string freePortCntField;

		private string freeSlotCntField;

		private string fruIndField;

		private string hardwareVersionNumField;

		private string installedFlashAmtField;

		private string installedMemoryAmtField;

		private string installedNvramAmtField;

		private ManagedChassis[] managedChassisField;

		private System.Nullable<System.DateTime> mfgDateField;

		private string mfgNameField;

		private Module[] moduleField;

		private string parentPhysicalElementIdField;

		private string partNumField;

		private string partPcbNumField;

		private string partPcbRevisionNumField;

		private string partTanNumField;

		private string partTanRevisionNumField;

		private string physicalElementNameField;

		private string physicalElementStatusCdField;

		private string physicalElementTypeCdField;

		private string processorBoardIdField;

		private string productFamilyNameField;

		private Product[] productIDField;

		private string productTypeNameField;

		private string redundantModeCdField;

		private string serialNoConfidenceLevelField;

		private string serialNumField;

		private string serviceLevelDescField;

		private string shelfNumField;

		private System.Nullable<System.DateTime> shipDateField;

		private string slotNumField;

		private string snmpNameField;

		private string snmpObjectIdField;

		private Software[] softwareField;

		private string totalPortCntField;

		private string totalSlotCntField;

		private string usedFlashAmtField;

		private string usedMemoryAmtField;

		private string usedNvramAmtField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string caveatText {
			get {
				return this.caveatTextField;
			}
			set {
				this.caveatTextField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string contractNum {
			get {
				return this.contractNumField;
			}
			set {
				this.contractNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string contractStatusDesc {
			get {
				return this.contractStatusDescField;
			}
			set {
				this.contractStatusDescField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> covEndDate {
			get {
				return this.covEndDateField;
			}
			set {
				this.covEndDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> covStartDate {
			get {
				return this.covStartDateField;
			}
			set {
				this.covStartDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string freeFlashAmt {
			get {
				return this.freeFlashAmtField;
			}
			set {
				this.freeFlashAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string freeMemoryAmt {
			get {
				return this.freeMemoryAmtField;
			}
			set {
				this.freeMemoryAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string freePortCnt {
			get {
				return this.freePortCntField;
			}
			set {
				this.freePortCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string freeSlotCnt {
			get {
				return this.freeSlotCntField;
			}
			set {
				this.freeSlotCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string fruInd {
			get {
				return this.fruIndField;
			}
			set {
				this.fruIndField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string hardwareVersionNum {
			get {
				return this.hardwareVersionNumField;
			}
			set {
				this.hardwareVersionNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string installedFlashAmt {
			get {
				return this.installedFlashAmtField;
			}
			set {
				this.installedFlashAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string installedMemoryAmt {
			get {
				return this.installedMemoryAmtField;
			}
			set {
				this.installedMemoryAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string installedNvramAmt {
			get {
				return this.installedNvramAmtField;
			}
			set {
				this.installedNvramAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public ManagedChassis[] managedChassis {
			get {
				return this.managedChassisField;
			}
			set {
				this.managedChassisField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> mfgDate {
			get {
				return this.mfgDateField;
			}
			set {
				this.mfgDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string mfgName {
			get {
				return this.mfgNameField;
			}
			set {
				this.mfgNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Module[] module {
			get {
				return this.moduleField;
			}
			set {
				this.moduleField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string parentPhysicalElementId {
			get {
				return this.parentPhysicalElementIdField;
			}
			set {
				this.parentPhysicalElementIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partNum {
			get {
				return this.partNumField;
			}
			set {
				this.partNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partPcbNum {
			get {
				return this.partPcbNumField;
			}
			set {
				this.partPcbNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partPcbRevisionNum {
			get {
				return this.partPcbRevisionNumField;
			}
			set {
				this.partPcbRevisionNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partTanNum {
			get {
				return this.partTanNumField;
			}
			set {
				this.partTanNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string partTanRevisionNum {
			get {
				return this.partTanRevisionNumField;
			}
			set {
				this.partTanRevisionNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string physicalElementName {
			get {
				return this.physicalElementNameField;
			}
			set {
				this.physicalElementNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string physicalElementStatusCd {
			get {
				return this.physicalElementStatusCdField;
			}
			set {
				this.physicalElementStatusCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string physicalElementTypeCd {
			get {
				return this.physicalElementTypeCdField;
			}
			set {
				this.physicalElementTypeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string processorBoardId {
			get {
				return this.processorBoardIdField;
			}
			set {
				this.processorBoardIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productFamilyName {
			get {
				return this.productFamilyNameField;
			}
			set {
				this.productFamilyNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Product[] productID {
			get {
				return this.productIDField;
			}
			set {
				this.productIDField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string productTypeName {
			get {
				return this.productTypeNameField;
			}
			set {
				this.productTypeNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string redundantModeCd {
			get {
				return this.redundantModeCdField;
			}
			set {
				this.redundantModeCdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string serialNoConfidenceLevel {
			get {
				return this.serialNoConfidenceLevelField;
			}
			set {
				this.serialNoConfidenceLevelField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string serialNum {
			get {
				return this.serialNumField;
			}
			set {
				this.serialNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string serviceLevelDesc {
			get {
				return this.serviceLevelDescField;
			}
			set {
				this.serviceLevelDescField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shelfNum {
			get {
				return this.shelfNumField;
			}
			set {
				this.shelfNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.DateTime> shipDate {
			get {
				return this.shipDateField;
			}
			set {
				this.shipDateField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string slotNum {
			get {
				return this.slotNumField;
			}
			set {
				this.slotNumField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string snmpName {
			get {
				return this.snmpNameField;
			}
			set {
				this.snmpNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string snmpObjectId {
			get {
				return this.snmpObjectIdField;
			}
			set {
				this.snmpObjectIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
		public Software[] software {
			get {
				return this.softwareField;
			}
			set {
				this.softwareField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string totalPortCnt {
			get {
				return this.totalPortCntField;
			}
			set {
				this.totalPortCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string totalSlotCnt {
			get {
				return this.totalSlotCntField;
			}
			set {
				this.totalSlotCntField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string usedFlashAmt {
			get {
				return this.usedFlashAmtField;
			}
			set {
				this.usedFlashAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string usedMemoryAmt {
			get {
				return this.usedMemoryAmtField;
			}
			set {
				this.usedMemoryAmtField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string usedNvramAmt {
			get {
				return this.usedNvramAmtField;
			}
			set {
				this.usedNvramAmtField = value;
			}
		}
	}
}
