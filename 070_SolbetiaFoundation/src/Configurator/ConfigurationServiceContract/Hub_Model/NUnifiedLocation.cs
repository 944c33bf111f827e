/*
 * Extends an address with a location type and an ignored flag, and collects such locations in a
 * set object.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ServiceModel;
using System.ComponentModel.DataAnnotations;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Hub_Model
{
	[DataContract]
	public class NUnifiedLocation : NAddress
	{
		[DataMember]
		public NUnifiedLocationType LocationType
		{ get; set; }

		[DataMember]
		public bool IsIgnored
		{ get; set; }

		/// <summary>
		/// Has no DataMember, so this flag is dropped whenever the contract is serialized.
		/// </summary>
		public bool IsInherited
		{ get; set; }
	}

	[DataContract]
	public class NUnifiedLocationSet : NObject
	{
		[DataMember]
		[Required]
		public ICollection<NUnifiedLocation> Locations
		{ get; set; }
	}
}
