/*
 * Serializable price-change notice: old and new decimal prices, an IsIncrease flag that nothing
 * here derives from the two prices, a source URL and a date.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Configurator
{
	using System.Runtime.Serialization;
	using System;

	[DataContract]
	public class PriceValue
	{
		[DataMember]
		public decimal Value { get; set; }
	}

	[DataContract]
	public class PriceAlert
	{
		[DataMember]
		public PriceValue OldPrice { get; set; }

		[DataMember]
		public PriceValue NewPrice { get; set; }

		[DataMember]
		public bool IsIncrease { get; set; }

		[DataMember]
		public string SourceUrl { get; set; }

		[DataMember]
		public DateTime AlertDate { get; set; }
	}
}
