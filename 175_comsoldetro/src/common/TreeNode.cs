/*
 * A serializable tree node on top of LayoutNode4 with a key, left and right links, a size and a
 * child array. The static constructor runs LayoutNode4.InitializeType before first use, and the
 * serialization constructor passes everything to the base.
 */
namespace com.soldetro.common
{

    using System.Runtime.Serialization;

    [System.Serializable]
    internal class TreeNode : LayoutNode4
    {
        internal double Key;
        internal TreeNode Left;
        internal TreeNode Right;
        internal int Size;
        internal LayoutNode4[] Children2;

        private const long SerialVersionUid = 1L;

        public static void Prepare()
        {
        }

        public TreeNode()
        {
            System.GC.KeepAlive((object)this);
        }

        static TreeNode()
        {
            LayoutNode4.InitializeType();
        }

        protected TreeNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
