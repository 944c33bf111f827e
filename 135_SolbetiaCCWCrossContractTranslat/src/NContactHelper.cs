/*
 * Converts NContact collections to and from JSON through the ToJson and Deserialise extension
 * methods, treating empty input as absent.
 */
using BeldeTia.Contract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.CCWCrossContractTranslator
{
    public class NContactHelper
    {
        public static string ToJSON(IEnumerable<NContact> collection)
        {
            // A null or empty collection yields null rather than an empty JSON array.
            if (collection == null || !collection.Any())
                return null;

            return collection.ToJson();
        }

        public static IEnumerable<NContact> FromJSON(string json)
        {
            // Null or empty text yields null, not an empty collection.
            if (string.IsNullOrEmpty(json))
                return null;

            return json.Deserialise<IEnumerable<NContact>>();
        }
    }
}
