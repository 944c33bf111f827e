/*
 * Helpers for project repository work. OnSaveProjectAs removes the hub identity from a saved-as
 * copy and saves it. PermissionsToJson and BuildParams turn lists into request text and key/value
 * pairs. CreateContacts reads customer and SE contacts from project attributes. The static
 * IsAvailable flag is read by Utils.CheckConnection and set back to true by the progress dialog
 * and the connection check.
 */
using JalreTix;
using DxAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    using Project = DxAPI.Project;

    public class ParamHelper
    {
        /// <summary>
        /// Utils.CheckConnection refuses to proceed while this is false. Volatile makes a write on
        /// one thread visible to readers on others.
        /// </summary>
        public static volatile bool IsAvailable = true;

        public static bool OnSaveProjectAs(
            long oldProjId, string oldProjName, long newProjId,
            string newProjectFilePath, string newGuid, string description, int bNewProj,
            ref string err)
        {
            // A positive bNewProj returns at once and changes nothing.
            if (bNewProj > 0)
            {
                return true;
            }

            Project nu = Project.GetProject((int)newProjId);

            // If the project lookup gives null, the result is null and the method returns below,
            // so nu is non-null after that check.
            string oldProjGuid = nu?.GetAttributeValue(".Hub Proj Guid");
            if (string.IsNullOrEmpty(oldProjGuid))
            {
                return true;
            }
            ElterixLogger.Instance.DefaultLogger.WriteDebug($"OnSaveProjectAs replacing guid {oldProjGuid} by {newGuid}");
            // Removes the hub guid, project name, opportunity and all UIDs, so the copy keeps none
            // of the source project's hub links.
            nu.RemoveAttribute(".Hub Proj Guid");
            nu.RemoveAttribute("Hub Project Name");
            nu.RemoveAttribute(".Hub Opportunity");
            nu.RemoveALLUIDs();
            if (!string.IsNullOrEmpty(newGuid))
            {
                // The comparison ignores case. If the caller passed the source guid, a fresh one
                // is generated so the copy does not reuse it.
                if (newGuid.ToLower().Equals(oldProjGuid.ToLower()))
                {
                    newGuid = System.Guid.NewGuid().ToString();
                    ElterixLogger.Instance.DefaultLogger.WriteDebug($"OnSaveProjectAs duplicated guid, replace {oldProjGuid} by {newGuid}");
                }
                nu.SetAttributeValue("Project Repository", ".Hub Proj Guid", newGuid);
            }

            if (!string.IsNullOrEmpty(description))
            {
                nu.SetAttributeValue("Project Repository", "Project Description", description);
            }
            var oldExternalProjectSource = DxAPI.Application.ExternalProjectSource;
            DxAPI.Application.ExternalProjectSource = false;

            DxAPI.Application.ActiveApplication.SaveProject((int)newProjId);

            DxAPI.Application.ExternalProjectSource = oldExternalProjectSource;

            return true;
        }

        /// <summary>
        /// Builds a JSON-like array with one entry per address. Entries from allermissions get
        /// AccessKind 7, modify gets 3 and read-only gets 1, in that order. Null lists are skipped.
        /// For example, one address in allermissions and one read-only address give
        /// [{...'7'},{...'1'}].
        /// </summary>
        public static string PermissionsToJson(List<string> allermissions, List<string> modifyPermissions, List<string> readonlyPermissions)
        {
            string json = "[";

            allermissions?.ForEach(email =>
            {
                json += "{'UserOrGroupId': '" + email + "','AccessKind' :'7'},";
            });

            modifyPermissions?.ForEach(email =>
            {
                json += "{'UserOrGroupId': '" + email + "','AccessKind' :'3'},";
            });

            readonlyPermissions?.ForEach(email =>
            {
                json += "{'UserOrGroupId': '" + email + "','AccessKind' :'1'},";
            });
            // A length of 1 means only "[" was written and there are no entries, so the result is
            // "[]".
            if (json.Length == 1)
            {
                return json + "]";
            }
            StringBuilder builder = new StringBuilder(json);
            // Every entry ends with a comma, so the last character is overwritten with ']' to
            // close the array.
            builder[json.Length - 1] = ']';
            json = builder.ToString();
            return json;
        }

        /// <summary>
        /// Flattens the arguments into string pairs. A generic enumerable value repeats the key
        /// once per item: ("id", List of 1 and 2) gives ("id","1") and ("id","2"). Other values use
        /// ToString, and a string is not a generic type, so it stays whole. A null value throws at
        /// GetType.
        /// </summary>
        public static List<KeyValuePair<string, string>> BuildParams(params KeyValuePair<string, object>[] paramsArray)
        {
            var parts = new List<KeyValuePair<string, string>>();
            paramsArray.ToList().ForEach(item =>
            {
                var value = item.Value;
                var key = item.Key;
                if (value.GetType().IsGenericType && value is System.Collections.IEnumerable list)
                {
                    parts.AddRange(list.Cast<object>().Select(listItem => new KeyValuePair<string, string>(key, listItem.ToString())));
                    return;
                }
                parts.Add(new KeyValuePair<string, string>(key, value.ToString()));
            });
            return parts;
        }


        /// <summary>
        /// Returns an empty list when every customer field is blank. The SE contact is considered
        /// only after a customer contact has been added.
        /// </summary>
        internal static ICollection<NContact> CreateContacts(Project proj)
        {
            var cusTomerFirstName = string.Empty;
            var cusTomerLastName = string.Empty;
            var cusTomerPhoneNumber = string.Empty;
            var cusTomerFax = string.Empty;
            var cusTomerEmail = string.Empty;

            cusTomerFirstName = proj.GetAttributeValue("CustomerFirstName");
            cusTomerLastName = proj.GetAttributeValue("CustomerLastName");
            cusTomerPhoneNumber = proj.GetAttributeValue("CustomerPhone");
            cusTomerFax = proj.GetAttributeValue("CustomerFax");
            cusTomerEmail = proj.GetAttributeValue("CustomerEmail");
            var salesRepId = proj.GetAttributeValue(".Customer Id");

            var contacts = new List<NContact>();

            if (!string.IsNullOrEmpty(cusTomerFirstName) ||
                !string.IsNullOrEmpty(cusTomerFirstName) ||
                !string.IsNullOrEmpty(cusTomerLastName) ||
                !string.IsNullOrEmpty(cusTomerPhoneNumber) ||
                !string.IsNullOrEmpty(cusTomerFax) ||
                !string.IsNullOrEmpty(cusTomerEmail))
            {
                // The customer Id comes from the .Customer Id attribute when it parses as a Guid.
                // Otherwise a new random Guid is used, so repeated calls on a project without that
                // attribute give different Ids.
                var customer = new NContact()
                {
                    FirstName = cusTomerFirstName,
                    LastName = cusTomerLastName,
                    Phone = cusTomerPhoneNumber,
                    Fax = cusTomerFax,
                    Email = cusTomerEmail,
                    Id = System.Guid.TryParse(salesRepId, out var customerGuid) ? customerGuid : System.Guid.NewGuid(),
                    Role = NContactRole.CUSTOMER,
                };
                contacts.Add(customer);


                var seName = proj.GetAttributeValue("SEName");
                var seEmail = proj.GetAttributeValue("SEEmail");
                var sePhoneNumber = proj.GetAttributeValue("SEPhone");
                var seFax = proj.GetAttributeValue("SEFax");
                var seId = proj.GetAttributeValue(".se Id");

                // A fax number alone does not create an SE contact; a name, email or phone is
                // needed.
                if (!string.IsNullOrEmpty(seName) ||
                    !string.IsNullOrEmpty(seEmail) ||
                    !string.IsNullOrEmpty(sePhoneNumber))
                {
                    var se = new NContact()
                    {
                        FirstName = seName,
                        Phone = sePhoneNumber,
                        Email = seEmail,
                        Fax = seFax,
                        Id = System.Guid.TryParse(seId, out var seGuid) ? seGuid : System.Guid.NewGuid(),
                        Role = NContactRole.SE
                    };
                    contacts.Add(se);
                }
            }
            return contacts;
        }
    }
}
