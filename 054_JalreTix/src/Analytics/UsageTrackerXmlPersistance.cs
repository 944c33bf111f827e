/*
 * Converts a session's tracked items to and from XML by reflection. CreateXmlSession writes the
 * session attributes on the root and one child element per item. Each child carries every public
 * field and writable property of the item that isn't null, formatted with the invariant culture.
 * ParseXmlSessionFile reverses this: it maps each element name to a type nested in
 * UsageTrackerStructs, creates an instance without running a constructor and sets each member
 * whose attribute is present. Both directions list members through the same Members helper, so
 * what is written can be read back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using JalreTix.Analytics.interfaces;

namespace JalreTix.Analytics
{
    /// <summary>
    /// A session file: &lt;Session id start end isPublic applicationId&gt; holding one element per
    /// item, named after its UsageTrackerStructs class, with its fields as attributes.
    /// </summary>
    public class UsageTrackerXmlPersistance : IUsageTrackerXmlPersistance
    {
        public XmlDocument CreateXmlSession(string sessionId, int startSessionTime, int endSessionTimeStamp,
            List<object> events, bool isPublic, string applicationId)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Session");
            root.SetAttribute("id", sessionId);
            // Invariant formatting matches the invariant int.Parse used when the file is read.
            root.SetAttribute("start", startSessionTime.ToString(CultureInfo.InvariantCulture));
            root.SetAttribute("end", endSessionTimeStamp.ToString(CultureInfo.InvariantCulture));
            // bool.ToString gives True or False, which bool.Parse accepts back.
            root.SetAttribute("isPublic", isPublic.ToString());
            root.SetAttribute("applicationId", applicationId);
            doc.AppendChild(root);
            foreach (object item in events)
            {
                // Only the short type name is written, so on reading the type is found only if it
                // is nested in UsageTrackerStructs.
                XmlElement element = doc.CreateElement(item.GetType().Name);
                foreach (MemberInfo member in Members(item.GetType()))
                {
                    object value = member is FieldInfo field ? field.GetValue(item) : ((PropertyInfo)member).GetValue(item);
                    // Null members are left out; on reading, a missing attribute leaves that
                    // member at its zero or null value.
                    if (value != null)
                        element.SetAttribute(member.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                root.AppendChild(element);
            }
            return doc;
        }

        public void ParseXmlSessionFile(string file, ref string sessionId, ref int startTime, ref int endTime,
            ref List<object> listOfEvents, ref bool isPublic, ref string applicationId)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlElement root = doc.DocumentElement;
            sessionId = root.GetAttribute("id");
            startTime = int.Parse(root.GetAttribute("start"), CultureInfo.InvariantCulture);
            endTime = int.Parse(root.GetAttribute("end"), CultureInfo.InvariantCulture);
            // A missing or malformed start, end or isPublic throws here, so the whole file fails
            // to parse.
            isPublic = bool.Parse(root.GetAttribute("isPublic"));
            applicationId = root.GetAttribute("applicationId");
            listOfEvents = new List<object>();
            foreach (XmlElement element in root.ChildNodes.OfType<XmlElement>())
            {
                Type type = typeof(UsageTrackerStructs).GetNestedType(element.Name);
                // An element that names no nested type is skipped, and the remaining items are
                // still read.
                if (type == null)
                    continue;
                // No constructor or field initializer runs, so a member without an attribute stays
                // zero or null.
                object item = FormatterServices.GetUninitializedObject(type);
                foreach (MemberInfo member in Members(type))
                {
                    XmlAttribute attribute = element.Attributes[member.Name];
                    if (attribute != null)
                        SetValue(member, item, attribute.Value);
                }
                listOfEvents.Add(item);
            }
        }

        private static IEnumerable<MemberInfo> Members(Type type)
        {
            // Public fields plus public properties with a setter; read-only properties are left
            // out, since they could not be set back.
            return type.GetFields().Cast<MemberInfo>().Concat(type.GetProperties().Where(p => p.CanWrite));
        }

        private static void SetValue(MemberInfo member, object item, string text)
        {
            Type type = member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
            // Enums are parsed by name, matching what Convert.ToString wrote; other types go
            // through Convert.ChangeType, e.g. "12" becomes the int 12 and "True" the bool true.
            object value = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            if (member is FieldInfo)
                ((FieldInfo)member).SetValue(item, value);
            else
                ((PropertyInfo)member).SetValue(item, value);
        }
    }
}
