/*
 * Models device components read from a private MIB as a tree of INode objects, and turns that tree
 * into output Child records. Generate builds a root node from the device's name and SKU, but only
 * when the state helper returns at least one node. The public constructor builds the nodes below
 * the root. CreateChildNode walks the tree recursively and records each Child it produces against
 * its source node in an optional map. The address, sync-key and instance-id members return null or
 * empty, because these nodes carry no network identity.
 */
using NDEngine.General.Managers;
using NDEngine.General.PrivateMIBMapping;
using NDEngine.Output;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General
{
    class PrivateMIBINode : INode
    {
        private bool isRoot;
        public string InstanceId { get { return string.Empty; } }

        private string sku;
        private string category;
        private string description;
        private string serialNumber;
        private List<INode> children;

        public bool IsRoot => this.isRoot;
        public IList<INode> Children => this.children;

        /// <summary>
        /// Falls back to the SKU when there is no description, so description "" with sku "X1"
        /// gives "X1". DisplayName and InstanceName both return this value.
        /// </summary>
        public string DisplayNameEx
        {
            get
            {
                if (string.IsNullOrEmpty(description))
                    return sku;
                else
                    return description;
            }
        }

        public string DisplayName => DisplayNameEx;

        public string ModelName => sku;

        public string InstanceName => DisplayNameEx;

        public string SerialNumber => serialNumber;

        public string Description => description;

        private int PositionInParent;
        /// <summary>
        /// A position of zero or below gives an empty string, so both 0 and -3 produce "".
        /// </summary>
        public string Position
        {
            get
            {
                if (PositionInParent <= 0)
                    return string.Empty;
                return PositionInParent.ToString();
            }
        }
        public bool IsCompound => false;

        /// <summary>
        /// Only Generate uses this constructor, setting the private fields through an object
        /// initializer. Nodes made by the public constructor keep children null.
        /// </summary>
        private PrivateMIBINode() { }

        public PrivateMIBINode(string sku, string category, string description, string serialNumber, int positionInParent)
        {
            this.sku = sku;
            this.category = category;
            this.description = description;
            this.serialNumber = serialNumber;
            this.isRoot =false;
            this.PositionInParent = positionInParent;
        }
        public static PrivateMIBINode Generate(Device device)
        {
            // When the helper returns null or an empty list, the result is null, so callers must
            // handle a device with no tree.
            List<INode> nodes = PrivateMIBStateHelper.GetINodes(device);
            if (nodes != null && nodes.Any())
            {
                return new PrivateMIBINode()
                {
                    isRoot = true,
                    sku = device.SKU,
                    description = device.Name,
                    children = nodes
                };
            }
            return null;
        }

        public NDEngine.Output.Child CreateChildNode(Dictionary<Child, INode> toSourceMap, Device root)
        {
            // Position becomes null only when it is exactly 0. A negative position is still
            // written out as text here.
            Child child = new Child
            {
                serialNumber = this.serialNumber,
                productModel = this.sku,
                position = (this.PositionInParent == 0) ? null : this.PositionInParent.ToString(),
                name = this.DisplayName,
            };

            // Only children that are PrivateMIBINode are converted. Any other INode in the list is dropped
            // from the output tree.
            IEnumerable<Child> children = this.Children?.Select(cur => cur as PrivateMIBINode).Where(cur => cur != null).Select(cur => cur.CreateChildNode(toSourceMap, root));

            // The children array is set only when at least one child was converted, so leaf nodes
            // keep it null.
            if (children?.Any() == true)
                child.children = children?.ToArray();

            // Each Child is added after its descendants, so they are in the map before their
            // parent. Dictionary.Add throws if an equal key is already present.
            toSourceMap?.Add(child, this);
            return child;
        }

        public Dictionary<string, string> GetDisplayAttributes()
        {
            return new Dictionary<string, string>() 
            {
                {"SNMP Model Name", this.sku },
            };
        }
        public IEnumerable<string> GetIPAddresses()
        {
            return null;
        }
        public IEnumerable<string> GetMACAddresses(bool bTrimAndMakeLow)
        {
            return null;
        }
        public string GetSyncKey()
        {
            return null;
        }
        /// <summary>
        /// The category passed to the constructor is the node type. The root built by Generate has
        /// no category, so it returns null here.
        /// </summary>
        public string GetNodeType()
        {
            return this.category;
        }

        public Dictionary<string, string> GetInternalAttributes()
        {
            return GetDisplayAttributes();
        }
    }
}
