/*
 * Holds one currency's id, name and rate as an XML-serializable record, with the id and name
 * written as attributes.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// Single Currency Rates
/// </summary>
public class CurrencyRate
{
    private int _currencyId;
    private String _currencyName;
    /// <summary>
    /// A public field with no attribute, so XmlSerializer writes it as a child element.
    /// </summary>
    public float Rate;

    [XmlAttribute]
    public int CurrencyId
    {
        get { return _currencyId; }
        set { _currencyId = value; }
    }

    [XmlAttribute]
    public String CurrencyName
    {
        get { return _currencyName; }
        set { _currencyName = value; }
    }
}
