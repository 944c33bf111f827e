/*
 * Reads a settings element into a feature model and a default-parameter model, using a context
 * object that must be set first. Construction builds four sub-models through overridable factory
 * methods, links each one back to this reader as its parent, and names the node "license". The
 * context comes in through SetContext or LoadFromObject. Load(Element) then wires the context and
 * the helper models into the two loading models again and feeds them the matching child elements.
 * The secondary model and the settings holder are never loaded here; they only reach the loaders
 * as collaborators.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace com.soldetro.common
{
    using _File = java.io.File;
    using _URL = java.net.URL;
    using _Reader = java.io.Reader;
    using _Element = org.w3c.dom.Element;
    using _NodeList = org.w3c.dom.NodeList;
    using _IllegalArgumentException = java.lang.IllegalArgumentException;

    [global::System.Serializable]
    public class ModelDocumentReader : LicenseLoader
    {
        /// <summary>
        /// Receives each "options" element. Before loading, it is linked to the context as its
        /// catalog and to secondaryModel as its feature reader.
        /// </summary>
        private LicenseFeatures primaryModel;

        private FeatureMapReader secondaryModel;

        private PropertyDefaultsReader defaultParameterModel;

        private AttributeMapHolder modelSettings;

        /// <summary>
        /// Shared source handed to both loading models. Load(Element) refuses to run while it is
        /// null.
        /// </summary>
        private StaticFieldLoader context;

        public java.util.HashMap AttributeMap;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetPrimaryModel(LicenseFeatures model)
        {
            primaryModel = model;
            ((XmlSettingsNode)primaryModel).SetParentNode((XmlSettingsNode)this);
            // Passes the context held at this moment. Load(Element) applies the current context
            // again before reading, so a context set after this setter still takes effect.
            primaryModel.SetFeatureCatalog(context);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetSecondaryModel(FeatureMapReader model)
        {
            secondaryModel = model;
            ((XmlSettingsNode)secondaryModel).SetParentNode((XmlSettingsNode)this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetModelSettings(AttributeMapHolder settings)
        {
            modelSettings = settings;
            ((XmlSettingsNode)modelSettings).SetParentNode((XmlSettingsNode)this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetDefaultParameterModel(PropertyDefaultsReader model)
        {
            defaultParameterModel = model;
            ((XmlSettingsNode)defaultParameterModel).SetParentNode((XmlSettingsNode)this);
            // Same rule as for the primary model: the context set now becomes the default store,
            // and Load(Element) sets it again.
            defaultParameterModel.SetDefaultStore(context);
        }

        /// <summary>
        /// Locks this instance, as GetContext and Load() also do, so these calls do not overlap.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void SetContext(StaticFieldLoader value)
        {
            context = value;
        }

        /// <summary>
        /// The factory methods are virtual so a subclass can supply its own model types. Initialize
        /// calls them in this order: primary, secondary, default parameters, settings.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual LicenseFeatures CreatePrimaryModel()
        {
            return new LicenseFeatures();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual FeatureMapReader CreateSecondaryModel()
        {
            return new FeatureMapReader();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual PropertyDefaultsReader CreateDefaultParameterModel()
        {
            return new PropertyDefaultsReader();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual AttributeMapHolder CreateModelSettings()
        {
            return new AttributeMapHolder();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            SetPrimaryModel(CreatePrimaryModel());
            SetSecondaryModel(CreateSecondaryModel());
            SetDefaultParameterModel(CreateDefaultParameterModel());
            SetModelSettings(CreateModelSettings());
            SetNodeName("license");
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelDocumentReader()
        {
            // Every constructor except the deserialization one ends with Initialize, so the four
            // sub-models exist before any Load call.
            Initialize();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelDocumentReader(_Reader reader)
            : base(reader)
        {
            Initialize();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelDocumentReader(_File file)
            : base(file)
        {
            Initialize();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelDocumentReader(string path)
            : base(path)
        {
            Initialize();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModelDocumentReader(_URL url)
            : base(url)
        {
            Initialize();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override bool Load()
        {
            // Delegates to the base loader while holding this instance's lock.
            return base.Load();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void LoadFromObject(object obj)
        {
            // Only a StaticFieldLoader is taken as the context. Any other object is ignored
            // without error.
            if (obj is StaticFieldLoader)
            {
                SetContext((StaticFieldLoader)obj);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual StaticFieldLoader GetContext()
        {
            return context;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Load(_Element element)
        {
            // A missing context is reported as an IllegalArgumentException before anything is
            // read.
            if ((object)context != null)
            {
                // A missing "features" section is skipped silently. So is a missing
                // "defaultParameters" section below.
                _Element section = FindChildElement(element, "features");
                if ((object)section != null)
                {
                    ((XmlSettingsNode)primaryModel).SetParentNode((XmlSettingsNode)this);
                    // The parent link, catalog and feature reader are set again right before
                    // loading, so any change made through the setters since construction is used.
                    primaryModel.SetFeatureCatalog(context);
                    primaryModel.SetFeatureReader(secondaryModel);
                    _NodeList children = ((org.w3c.dom.Node)section).getChildNodes();
                    for (int index = 0; index < children.getLength(); index++)
                    {
                        org.w3c.dom.Node child = children.item(index);
                        // Text, comment and other non-element children are passed over, and so are
                        // elements with any other name. Each "options" element is loaded in
                        // document order, with one Load call per element.
                        if (!(child is _Element) || !java.lang.String.instancehelper_equals(child.getNodeName(), "options"))
                            continue;
                        _Element optionsElement = (_Element)child;
                        primaryModel.Load(optionsElement);
                    }
                }
                section = FindChildElement(element, "defaultParameters");
                if ((object)section != null)
                {
                    ((XmlSettingsNode)defaultParameterModel).SetParentNode((XmlSettingsNode)this);
                    defaultParameterModel.SetDefaultStore(context);
                    // The settings holder becomes this model's context, while the shared context
                    // serves as its default store.
                    defaultParameterModel.SetContext(modelSettings);
                    _NodeList children = ((org.w3c.dom.Node)section).getChildNodes();
                    for (int index = 0; index < children.getLength(); index++)
                    {
                        org.w3c.dom.Node child = children.item(index);
                        // Only direct children named "parameter" count. Each one goes to the
                        // model's Load in document order.
                        if (!(child is _Element) || !java.lang.String.instancehelper_equals(child.getNodeName(), "parameter"))
                            continue;
                        _Element parameterElement = (_Element)child;
                        defaultParameterModel.Load(parameterElement);
                    }
                }
            }
            else
            {
                string message = "No Model object defined for reading.";
                throw new _IllegalArgumentException(message);
            }
        }

        /// <summary>
        /// Unlike the other constructors, this one does not run Initialize.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ModelDocumentReader(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext streamingContext)
            : base(info, streamingContext)
        {
        }
    }
}
