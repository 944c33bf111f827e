/*
 * Carries an upload's outcome: the response, the device index lists and the spare map. The
 * constructors create only the uploaded and failed lists, so ReplacedDevicesNreIndexes, SpareMap
 * and Context stay null until assigned.
 */
using System.Collections.Generic;
using BeldeTia;

namespace CCWMediator
{
	public class UploadServiceOutputParam
	{
		public ConfigSetResponseParam ResponseParam { get; set; }

		public List<int> UploadedDevicesNreIndexes { get; set; }

		public List<int> ReplacedDevicesNreIndexes { get; set; }

		public List<int> FailedDevicesNreIndexes { get; set; }

		public Dictionary<int, string> SpareMap { get; set; }

		public UploadResultContext Context { get; set; }

		public UploadServiceOutputParam()
		{
			UploadedDevicesNreIndexes = new List<int>();
			FailedDevicesNreIndexes = new List<int>();
		}

		public UploadServiceOutputParam(ConfigSetResponseParam responseParam)
			: this()
		{
			ResponseParam = responseParam;
		}
	}
}
