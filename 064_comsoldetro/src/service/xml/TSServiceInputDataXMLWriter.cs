/*
 * Serializes a TSServiceInputData as a serviceInput element. The element holds a type attribute
 * with the identifier, an optional defaults block of non-deprecated option defaults grouped by
 * type, and one option element per value that differs from its default. A constraints element
 * follows when a non-empty constraint manager is among the values. populateDOMElement drives the
 * write: it calls writeDefaults, then writeOption for each name-sorted value, and finally hands
 * the constraints to a nested TSConstraintManagerXMLWriter. The input data must be set, directly
 * or through setObjectToWrite, before populateDOMElement runs.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.common;
using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using Object = java.lang.Object;
using String = java.lang.String;

namespace com.soldetro.service.xml
{
	[SourceFile(null)]
	public class TSServiceInputDataXMLWriter : TSTopLevelXMLWriter
	{
		/// <summary>
		/// Source of the values, and of the service name that supplies descriptions, converters and
		/// the constraint writer.
		/// </summary>
		internal TSServiceInputData serviceInputData;
		/// <summary>
		/// Written as the type attribute. While it is null, setServiceInputData fills it from the
		/// service name.
		/// </summary>
		internal string identifier;
		/// <summary>
		/// Every constructor sets this to true; false skips the defaults block.
		/// </summary>
		internal bool writingDefaults;

        /// <summary>
        /// Orders TSItemWrapper items by name with Java string compareTo. The order is therefore
        /// case-sensitive by character code, so "B" sorts before "a".
        /// </summary>
        private sealed class NameComparator : Object, Comparator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameComparator()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int compare(object first, object second)
            {
                TSItemWrapper firstItem = (TSItemWrapper)first;
                TSItemWrapper secondItem = (TSItemWrapper)second;
                return String.instancehelper_compareTo(firstItem.getName(), secondItem.getName());
            }

            bool Comparator.equals(object other)
            {
                return Object.instancehelper_equals(this, other);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string valueToString(object value, TSConstrainedOptionItemDescription description)
        {
            string text = null;
            if (value != null && description != null)
            {
                TSOrderedHashtable enumsTable = description.getEnumsTable();
                if (enumsTable != null)
                {
                    text = description.convertValueToString(value);
                }
                else
                {
                    string type = description.getType();
                    TSServiceName serviceName = this.getServiceInputData().getServiceName();
                    if (serviceName != null)
                    {
                        text = serviceName.convertValueToString(type, value, this);
                    }
                    else
                    {
                        text = value.ToString();
                    }
                }
            }
            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init(string id)
        {
            this.identifier = id;
            this.setTagName("serviceInput");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeDefaults(Element parent)
        {
            if (this.getServiceInputData().getServiceName() != null)
            {
                TSOptionItemDescriptionManager inputDescription = this.getServiceInputData().getServiceName().getServiceDescription().getInputDescription();
                Collection items = inputDescription.getItems();
                Iterator iterator = items.iterator();
                SerializableHashtable hashtable = new SerializableHashtable();
                while (iterator.hasNext())
                {
                    TSConstrainedOptionItemDescription tsconstrainedOptionItemDescription = (TSConstrainedOptionItemDescription)iterator.next();
                    string s = this.getTypeName(tsconstrainedOptionItemDescription.getName());
                    if (tsconstrainedOptionItemDescription.getDefault() != null && !tsconstrainedOptionItemDescription.isDeprecated())
                    {
                        // The first description of a type creates that type's list; later ones
                        // append to it, so description order is kept within a type.
                        List list = (List)((Map)hashtable).get(s);
                        if (list == null)
                        {
                            list = new ObjectLinkedList();
                            ((Map)hashtable).put(s, list);
                        }
                        list.add(tsconstrainedOptionItemDescription);
                    }
                }
                Element element = TSXMLUtilities.createElement("defaults", parent);
                Iterator iterator2 = ((Map)hashtable).entrySet().iterator();
                while (iterator2.hasNext())
                {
                    Map.Entry entry = (Map.Entry)iterator2.next();
                    Element element2 = TSXMLUtilities.createElement("optionDefaults", element);
                    TSXMLUtilities.writeStringAttribute("type", entry.getKey().ToString(), element2);
                    List descriptions = (List)entry.getValue();
                    Iterator iterator3 = descriptions.iterator();
                    while (iterator3.hasNext())
                    {
                        TSConstrainedOptionItemDescription description = (TSConstrainedOptionItemDescription)iterator3.next();
                        string text = this.valueToString(description.getDefault(), description);
                        if (text != null)
                        {
                            Element element3 = TSXMLUtilities.createElement("optionDefault", element2);
                            TSXMLUtilities.writeStringAttribute("name", description.getName(), element3);
                            TSXMLUtilities.writeStringAttribute("value", text, element3);
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getTypeName(string name)
        {
            int num = String.instancehelper_lastIndexOf(name, 58);
            string text = String.instancehelper_substring(name, 0, num);
            num = String.instancehelper_lastIndexOf(text, 58);
            return text.Substring(num + 1);
        }

        public virtual string getIdentifier()
        {
            return this.identifier;
        }

        public virtual TSServiceInputData getServiceInputData()
        {
            return this.serviceInputData;
        }

        public virtual bool isWritingDefaults()
        {
            return this.writingDefaults;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setServiceInputData(TSServiceInputData tssid)
        {
            this.serviceInputData = tssid;
            if (this.identifier == null)
            {
                TSServiceName serviceName = this.serviceInputData.getServiceName();
                if (serviceName != null)
                {
                    this.identifier = serviceName.getDefaultName();
                }
                else
                {
                    this.identifier = "serviceInput";
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeOption(Element parent, TSItemWrapper item)
        {
            string name = item.getName();
            TSServiceName serviceName = this.getServiceInputData().getServiceName();
            TSConstrainedOptionItemDescription tsconstrainedOptionItemDescription = (serviceName != null) ? (TSConstrainedOptionItemDescription)serviceName.getServiceDescription().getInputDescription().getItem(name) : null;
            string text = this.valueToString(item.getValue(), tsconstrainedOptionItemDescription);
            if (tsconstrainedOptionItemDescription != null && text != null && !TSSystem.equals(tsconstrainedOptionItemDescription.getDefault(), item.getValue()))
            {
                Element element = TSXMLUtilities.createElement("option", parent);
                TSXMLUtilities.writeStringAttribute("name", name, element);
                TSXMLUtilities.writeStringAttribute("value", text, element);
                object value = item.getContext();
                string stringAttr;
                if (value != null)
                {
                    stringAttr = this.getID(value);
                }
                else
                {
                    stringAttr = "none";
                }
                TSXMLUtilities.writeStringAttribute("context", stringAttr, element);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter()
        {
            this.writingDefaults = true;
            this.init(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter(string str)
        {
            this.writingDefaults = true;
            this.init(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter(java.io.Writer w, string str) : base(w)
        {
            this.writingDefaults = true;
            this.init(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter(java.io.Writer w) : base(w)
        {
            this.writingDefaults = true;
            this.init(null);
        }

        [Throws(new string[]
        {
            "java.io.FileNotFoundException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter(java.io.File f, string str) : base(f)
        {
            this.writingDefaults = true;
            this.init(str);
        }

        [Throws(new string[]
        {
            "java.io.FileNotFoundException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter(java.io.File f) : base(f)
        {
            this.writingDefaults = true;
            this.init(null);
        }

        [Throws(new string[]
        {
            "java.io.FileNotFoundException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSServiceInputDataXMLWriter(string fileName, string id) : base(fileName)
        {
            this.writingDefaults = true;
            this.init(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void populateDOMElement(Element e)
        {
            TSXMLUtilities.writeStringAttribute("type", this.getIdentifier(), e);
            if (this.isWritingDefaults())
            {
                this.writeDefaults(e);
            }
            List allValueList = this.getServiceInputData().getAllValueList();
            TSSort.sort(allValueList, new NameComparator());
            Iterator iterator = allValueList.iterator();
            TSConstraintManager tsconstraintManager = null;
            object obj = null;
            while (iterator.hasNext())
            {
                TSItemWrapper tsitemWrapper = (TSItemWrapper)iterator.next();
                // A value whose name ends with "constraintManager" is kept aside instead of being
                // written. If several match, the last one in sorted order is used.
                if (!String.instancehelper_endsWith(tsitemWrapper.getName(), "constraintManager"))
                {
                    // Values ending in "graphManager" or "graph" are still written as options but
                    // are also remembered. The last such value supplies the constraints element's
                    // parent ID.
                    if (String.instancehelper_endsWith(tsitemWrapper.getName(), "graphManager") || String.instancehelper_endsWith(tsitemWrapper.getName(), "graph"))
                    {
                        obj = tsitemWrapper.getValue();
                    }
                    this.writeOption(e, tsitemWrapper);
                }
                else
                {
                    tsconstraintManager = (TSConstraintManager)tsitemWrapper.getValue();
                }
            }
            // No constraints element is written when no constraint manager was found or when it
            // holds no constraints.
            if (tsconstraintManager != null && !tsconstraintManager.getConstraints().isEmpty())
            {
                Element element = TSXMLUtilities.createElement("constraints", e);
                TSXMLUtilities.writeStringAttribute("parent", this.getID(obj), element);
                // A fresh writer is made for each call, parented to this writer and given the
                // service name's constraint writer. This path needs a non-null service name.
                TSConstraintManagerXMLWriter tsconstraintManagerXMLWriter = new TSConstraintManagerXMLWriter();
                tsconstraintManagerXMLWriter.setParent(this);
                tsconstraintManagerXMLWriter.setConstraintWriter(this.getServiceInputData().getServiceName().getConstraintWriter());
                tsconstraintManagerXMLWriter.setConstraintManager(tsconstraintManager);
                tsconstraintManagerXMLWriter.populateDOMElement(element);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void setObjectToWrite(object obj)
        {
            // Objects of any other type are ignored and leave the current input data unchanged.
            if (obj is TSServiceInputData)
            {
                this.setServiceInputData((TSServiceInputData)obj);
            }
        }

        public virtual void setIdentifier(string str)
        {
            this.identifier = str;
        }

        public virtual void setWritingDefaults(bool b)
        {
            this.writingDefaults = b;
        }
    }
}
