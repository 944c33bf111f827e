/*
 * Root XML document of rates in the Exchange-Rates namespace: one last-update text plus a flat
 * list of currency rates.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// Default set of Rates XML
/// </summary>
[XmlType(Namespace = "Exchange-Rates")]
[XmlRoot("CurrencyExchangeRates", Namespace = "Exchange-Rates", IsNullable = false)]
public class CurrencyRatesXml
{
    [XmlElement("LastUpdate")]
    public String LastUpdate;

    /// <summary>
    /// XmlElement on an array writes each item as a repeated CurrencyRate element directly under
    /// the root, with no wrapping element.
    /// </summary>
    [XmlElement("CurrencyRate")]
    public CurrencyRate[] Currencies;
}
