/*
 * Defines the shape of the pricelist settings XML for XmlSerializer. The PricelistSettings root,
 * in the Vendor-Pricelist namespace, holds the main currency, the rate source and one
 * VendorPricelist element per array entry. Each entry writes its vendor name and id as XML
 * attributes and its other values as child elements. The names in these attributes repeat the
 * strings in LogicConsts.PricelistSettingsXml.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using JalreTix;



[System.Xml.Serialization.XmlTypeAttribute(Namespace = "Vendor-Pricelist")]
[System.Xml.Serialization.XmlRootAttribute("PricelistSettings", Namespace = "Vendor-Pricelist", IsNullable = false)]
public class PLSettings {
    [System.Xml.Serialization.XmlElementAttribute("MainCurrency")]
    public string MainCurrency;

    [System.Xml.Serialization.XmlElementAttribute("RateSource")]
    public string RateSource;

    /// <summary>
    /// XmlElement on an array makes each entry a repeated VendorPricelist element directly under
    /// the root, with no wrapper element; if there are none, the field is left null on reading.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("VendorPricelist")]
    public VendorPricelist [] VendorPricelists;
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace = "Vendor-Pricelist")]
public  class VendorPricelist {
    
	/// <summary>
	/// Backing fields keep the type defaults when an element or attribute is absent: null for
	/// strings, 0 for ints, false for the bool.
	/// </summary>
	private string _vendorName;
    private int _vendorId;
    private int _currencyId;
    private string _currencyName;
    private int _pricelistId;
    private string _pricelistDescription;
    private bool _pricelistUserSelected;
    private int _onlinePricelist;
    private int _pricelistDiscount;
	private string _lastUpdate;

	/// <summary>
	/// With no name given, the attribute is written under the property name, VendorName.
	/// </summary>
	[System.Xml.Serialization.XmlAttribute]
    public string VendorName {
        get {
            return this._vendorName;
        }
        set {
            this._vendorName = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute("VendorId")]
    public int VendorId {
        get {
            return this._vendorId;
        }
        set {
            this._vendorId = value;
        }
    }    
   
    /// <summary>
    /// Properties with no serializer attribute become child elements named after the property and
    /// inherit the type's namespace.
    /// </summary>
    public int CurrencyId {
        get {
            return this._currencyId;
        }
        set {
            this._currencyId = value;
        }
    }
    
    public string CurrencyName {
        get {
            return this._currencyName;
        }
        set {
            this._currencyName = value;
        }
    }
    
    public int PricelistId {
        get {
            return this._pricelistId;
        }
        set {
            this._pricelistId = value;
        }
    }    

    public string PricelistDescription {
        get {
            return this._pricelistDescription;
        }
        set {
            this._pricelistDescription = value;
        }
    }  
   
    /// <summary>
    /// Written as the XML boolean text "true" or "false".
    /// </summary>
    public bool PricelistUserSelected {
        get {
            return this._pricelistUserSelected;
        }
        set {
            this._pricelistUserSelected = value;
        }
    }     

    public int OnlinePricelist {
        get {
            return this._onlinePricelist;
        }
        set {
            this._onlinePricelist = value;
        }
    }
    
    public int PricelistDiscount {
        get {
            return this._pricelistDiscount;
        }
        set {
            this._pricelistDiscount = value;
        }
    }    
   	
    /// <summary>
    /// Kept as a plain string, so the serializer does not check or parse it as a date.
    /// </summary>
    public string LastUpdate {
        get {
            return this._lastUpdate;
        }
        set {
            this._lastUpdate = value;
        }
    }    
}
