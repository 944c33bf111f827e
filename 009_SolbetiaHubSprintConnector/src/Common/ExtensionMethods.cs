using DxAPI;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using JalreTix;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Solbetia.Hub.Sprint.Connector.Common
{
    #region Class ExtensionMethods

    /// <summary>
    /// Each conversion logs its failure and returns null or a default value instead of throwing, so
    /// callers must check the result.
    /// </summary>
    public static class ExtensionMethods
    {

        /// <summary>
        /// This method converts a string containing a valid Xml content into XmlNode.
        /// </summary>
        /// <param name="xmlContent">Input that should be convert to XmlNode.</param>
        /// <returns>Returns an XmlNode if the conversion succeeded,Otherwise Null.</returns>
        public static XmlNode AsXmlNode(this string xmlContent)
        {
            // Empty input is rejected before XmlDocument is created, because LoadXml would throw
            // on it.
            if (string.IsNullOrEmpty(xmlContent))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("AsXmlNode, xmlContent argument cannot be null or empty");
                return null;
            }
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlContent);
                // Only the root element is returned; an XML declaration or any comments outside
                // the root are dropped.
                return xmldoc.DocumentElement;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("AsXmlNode Method failed with exception." + ex?.ToString());
                return null;
            }
        }

        /// <summary>
        /// This method converts a C# DataTable object into serialized data table object widh schema and diffrences in b64.
        /// </summary>
        /// <param name="dataTable">DataTable to be serilized into b64 tables to save semntic of the Hub response.</param>
        /// <returns>Returns a SerializedDataTable object having schema and diffrences in b64.Returns Null if serialization failed.</returns>
        public static SerializedDataTable AsXmlTable(this DataTable dataTable)
        {
            // A null table is logged and returned as null, matching the catch path below.
            if (dataTable == null)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("AsXmlTable, dataTable argument cannot be null");
                return null;
            }
            try
            {
                string dataSetB64;
                string diffgramB64;

                using (StringWriter datasetWriter = new StringWriter())
                {
                    // The schema is written separately so the receiver can rebuild column types
                    // before it reads the rows.
                    dataTable.WriteXmlSchema(datasetWriter);
                    dataSetB64 = datasetWriter.ToString();
                }

                using (StringWriter diffgramWriter = new StringWriter())
                {
                    // DiffGram mode keeps each row's state and original values, not just the
                    // current data.
                    dataTable.WriteXml(diffgramWriter, XmlWriteMode.DiffGram);
                    diffgramB64 = diffgramWriter.ToString();
                }

                // Both strings are encoded as UTF-32 before Base64, so AsDataTable must decode
                // with UTF-32 as well; any other encoding would garble the text.
                return new SerializedDataTable
                {
                    SchemaB64 = Convert.ToBase64String(Encoding.UTF32.GetBytes(dataSetB64)),
                    DiffB64 = Convert.ToBase64String(Encoding.UTF32.GetBytes(diffgramB64))
                };
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("AsXmlTable Method failed with exception." + ex?.ToString());
            }
            return null;
        }

        /// <summary>
        /// This method converts a serialized data table containing a DataSet schema in B64 form and diffgram in B64 into a C# DataTable object.
        /// </summary>
        /// <param name="tplDatasetAndDiff">Input serialized data table, that should be convert to DataTable.</param>
        /// <returns>Returns a DataTable if the conversion succeeded,Otherwise Null.</returns>
        public static DataTable AsDataTable(this SerializedDataTable tplDatasetAndDiff)
        {
            try
            {
                // A missing half of the pair gives null instead of a table with no schema or no
                // rows.
                if (tplDatasetAndDiff == null || tplDatasetAndDiff.DiffB64 == null || tplDatasetAndDiff.SchemaB64 == null)
                {
                  return null;
                }
                string dataSet = Encoding.UTF32.GetString(Convert.FromBase64String(tplDatasetAndDiff.SchemaB64));
                string diffGram = Encoding.UTF32.GetString(Convert.FromBase64String(tplDatasetAndDiff.DiffB64));

                DataSet tplDataSet = new DataSet();

                using (StringReader datasetReader = new StringReader(dataSet))
                {
                    // The schema must be loaded before the diffgram, because a DiffGram read needs
                    // the tables to already exist to match rows to them.
                    tplDataSet.ReadXmlSchema(datasetReader);
                }

                using (StringReader diffgramReder = new StringReader(diffGram))
                {
                    tplDataSet.ReadXml(diffgramReder, XmlReadMode.DiffGram);
                }

                // Only the first table is returned; any other tables in the dataset are dropped. A
                // schema with no tables yields null.
                if (tplDataSet.Tables.Count > 0)
                {
                    return tplDataSet.Tables[0];
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("AsDataTable Method failed with exception." + ex?.ToString());
            }
            return null;
        }

        /// <summary>
        /// This method converts a C# int to a GUID.
        /// For Legacy purpose.
        /// </summary>
        /// <param name="num">int, that should be convert to GUID.</param>
        /// <returns>Returns a Guid.</returns>
        public static Guid ConvertIntToGuid(this int num)
        {
            return Application.ConvertIntToGUID(num);
        }

        /// <summary>
        /// This method converts a string to a reference value.
        /// </summary>
        /// <param name="input">Input string, that should be convert to a reference value.</param>
        /// <returns>Returns a reference value if the conversion succeeded,Otherwise Default.</returns>
        internal static T ParseToReferenceType<T>(this string input, T defaultValue = default(T)) where T:class
        {
            // Null or empty input returns defaultValue without calling the converter.
            if (string.IsNullOrEmpty(input))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ParseToReferenceType, input argument cannot be null or empty.");
                return defaultValue;
            }
            try
            {
                // A converter result that is not of type T makes this cast throw, and the catch
                // then returns defaultValue.
                T ret = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(input);
                if (ret == null)
                {
                    ret = defaultValue;
                }
                return ret;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ParseToReferenceType<T> Method failed with exception." + ex?.ToString());
            }
            return defaultValue;
        }

        /// <summary>
        /// This method converts a string to a value.
        /// </summary>
        /// <param name="input">Input string, that should be convert to a value.</param>
        /// <returns>Returns a value if the conversion succeeded,Otherwise Default.</returns>
        internal static T ParseToValueType<T>(this string input, T defaultValue = default(T)) where T : struct
        {
            if (string.IsNullOrEmpty(input))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ParseToValueType, input argument cannot be null or empty.");
                return defaultValue;
            }
            try
            {
                // The result is boxed as object so the null check can happen before unboxing to
                // the value type T.
                object ret = TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(input);
                if (ret != null)
                {
                    return (T)ret;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ParseToValueType<T> Method failed with exception." + ex?.ToString());
            }
            return defaultValue;
        }
    }
    #endregion
}
