/*
 * Plain data holders for configuration and quoting results: version source, messages, flags, date
 * ranges, discounts, allowances, prices, line numbers and XaaS terms. XAASTerms and XAASInfoType
 * are marked for DataContract serialization.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace BeldeTia
{
	public class VersionInfoType
	{
		public InfoSourceEnum InfoSource { get; set; }
		public string Version { get; set; }

		public VersionInfoType()
		{
			// A new instance reports its source as unknown until a caller sets it.
			InfoSource = InfoSourceEnum.UNKNOWN;
		}
	}

	public class ConfigMessage
	{
		public MessageType MsgType { get; set; }
		public MessageCause Cause { get; set; }
		public string Message { get; set; }
	}

	public class SpecialFlags
	{
		public bool HasRedundancy { get; set; }
		public bool Redundant { get; set; }
		public bool Defaulted { get; set; }
	}

	public class DateRangeInfo
	{
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public bool EndDateSupported { get; set; }
	}

	public class DiscountInfoType
	{
		public string Name { get; set; }
		public string Value { get; set; }

		public decimal DecimalValue
		{
			get
			{
				try
				{
					// Parsing uses the en-US culture, so "12.5" reads as 12.5 whatever the machine
					// culture is. A null Value gives zero, and text that fails to parse, such as
					// "abc", also gives zero instead of throwing.
					return Convert.ToDecimal(Value, new CultureInfo("en-US"));
				}
				catch
				{
					return decimal.Zero;
				}
			}
		}
	}

	public class AllowanceInfoType
	{
		public string Name { get; set; }
		public decimal Value { get; set; }
		public string Currency { get; set; }
	}

	public class QuotingInfoType
	{
		public List<DiscountInfoType> Discounts { get; set; }
		public List<AllowanceInfoType> Allowances { get; set; }
		public string NetPrice { get; set; }
		public decimal? TotalPrice { get; set; }
		public decimal? UnitPrice { get; set; }
		public decimal? ExtendedPrice { get; set; }
		public PriceListInfo PLInfo { get; set; }
	}

	public class CCWLineNumberType
	{
		public enum SourceType
		{
			/// <summary>
			/// The explicit values 0 and 1 keep the numeric form of each member fixed.
			/// </summary>
			ESTIMATE_TYPE = 0,
			QUOTE_TYPE = 1,
		}

		public string Value { get; set; }
		public SourceType Source { get; set; }
	}

	/// <summary>
	/// Only properties marked DataMember are serialized, so a new property without the attribute is
	/// left out of the contract.
	/// </summary>
	[DataContract]
	public class XAASTerms
	{
		[DataMember]
		public decimal PrePay { get; set; }
		[DataMember]
		public decimal InitialTerm { get; set; }
		[DataMember]
		public int AutoRenewalTerm { get; set; }
		[DataMember]
		public string BillingModel { get; set; }
		[DataMember]
		public DateTime? RequestedStartDate { get; set; }
		[DataMember]
		public DateTime? RequestedEndDate { get; set; }
		[DataMember]
		public string TransactionReferenceId { get; set; }
	}

	[DataContract]
	public class XAASInfoType
	{
		/// <summary>
		/// Terms nests an XAASTerms object, which is serialized as part of this contract.
		/// </summary>
		[DataMember]
		public XAASTerms Terms { get; set; }
		[DataMember]
		public string AdditionalItemInfo { get; set; }
		[DataMember]
		public string MagicKey { get; set; }
		[DataMember]
		public string ChargeType { get; set; }
		[DataMember]
		public string UnitOfMeasurement { get; set; }
		[DataMember]
		public int UsageQuantity { get; set; }
		[DataMember]
		public string ServiceToCountry { get; set; }
		[DataMember]
		public string ServDuration { get; set; }
		[DataMember]
		public string ServStartDate { get; set; }
		[DataMember]
		public string ActionTag { get; set; }
		[DataMember]
		public bool IsQuestion { get; set; }
		[DataMember]
		public bool IsExpanded { get; set; }
		[DataMember]
		public bool IsDefaulted { get; set; }
	}
}
