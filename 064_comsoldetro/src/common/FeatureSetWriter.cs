/*
 * Appends a featureSet element under the given DOM element and sets its name attribute from the
 * feature set's ID. Each feature ID is then handed to one shared FeatureElementWriter, which
 * writes beneath that new element.
 */
using com.soldetro.licensing;

namespace com.soldetro.common
{
    public class FeatureSetWriter : XmlElementBase
    {
        private TSFeatureSet featureSet;

        private FeatureElementWriter featureIdWriter;

        public FeatureSetWriter()
        {
            SetTagName("featureSet");
        }

        public virtual TSFeatureSet FeatureSet()
        {
            return featureSet;
        }

        public virtual void SetFeatureSet(TSFeatureSet tsfs)
        {
            featureSet = tsfs;
        }

        /// <summary>
        /// Both the feature set and the feature ID writer must be set first. The same writer object
        /// is reused for every feature, so its ID and parent are reset before each write.
        /// </summary>
        public override void ReadFromElement(org.w3c.dom.Element parentElement)
        {
            org.w3c.dom.Document document = parentElement.getOwnerDocument();
            org.w3c.dom.Element featureSetElement = document.createElement("featureSet");
            parentElement.appendChild(featureSetElement);
            string name = featureSet.getID().getValue();
            XmlHelper.SetAttribute("name", name, featureSetElement);
            java.util.Iterator iterator = featureSet.getFeatures().iterator();
            while (iterator.hasNext())
            {
                TSFeatureID featureId = (TSFeatureID)iterator.next();
                featureIdWriter.SetFeatureId(featureId);
                featureIdWriter.SetParent(this);
                featureIdWriter.ReadFromElement(featureSetElement);
            }
        }

        public virtual void SetFeatureIdWriter(FeatureElementWriter writer)
        {
            featureIdWriter = writer;
        }
    }
}
