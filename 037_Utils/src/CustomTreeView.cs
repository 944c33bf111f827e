/*
 * Provides a TreeView that swallows left-button double-clicks unless the node last assigned to
 * SelectedTreeNode carries a TreeViewCustomTag whose ErrorMsg is not string.Empty. Callers set
 * SelectedTreeNode, whose setter caches the node's tag, and WndProc reads that cache on every
 * window message. TreeViewCustomTag bundles per-node names, a payload, a return-to-server flag, an
 * error message and two dictionaries.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utils
{
    public class CustomTreeView : TreeView
    {
        /// <summary>
        /// Standard Win32 message IDs for X-button and left-button double-clicks.
        /// </summary>
        private const int WM_XBUTTONDBLCLK = 0x020D;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        private TreeNode _selectedTreeNode;
        /// <summary>
        /// Cached tag of _selectedTreeNode, updated only by the SelectedTreeNode setter, so later
        /// changes to that node's Tag are not seen by WndProc.
        /// </summary>
        private TreeViewCustomTag _customTag;

        /// <summary>
        /// Getter and setter for SelectedTreeNode
        /// </summary>
        public TreeNode SelectedTreeNode
        {
            get { return _selectedTreeNode; }
            set
            {
                _selectedTreeNode = value;
                if (_selectedTreeNode == null)
                {
                    _customTag = null;

                    return;
                }

                // A Tag of any other type yields null, which makes WndProc swallow left
                // double-clicks.
                _customTag = _selectedTreeNode.Tag as TreeViewCustomTag;
            }
        }

        /// <summary>
        /// 去掉双击node后的处理：
        /// 在TreeView没有focus的情况下，双击treeNode后再单击某控件，控件的focus被夺走
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // A null ErrorMsg also differs from string.Empty, so it takes this branch. Example:
            // with ErrorMsg "x", a left double-click reaches base.
            if (m.Msg != WM_XBUTTONDBLCLK && _customTag != null && _customTag.ErrorMsg != string.Empty)
            {
                base.WndProc(ref m);
            }
            else
            {
                // Other messages pass through, so an X-button double-click reaches base in both
                // branches and only left double-clicks depend on the tag.
                if (m.Msg != WM_LBUTTONDBLCLK)
                // 屏蔽左键双击消息
                {
                    base.WndProc(ref m);
                }
            }
        }
    }

    /// <summary>
    /// 自定义TreeNode的Tag
    /// </summary>
    public class TreeViewCustomTag
    {
        private string _className;
        private string _displayName;
        private object _tag;
        private bool _returnToServer;
        private Dictionary<string, List<KeyValuePair<string, string>>> _membersDic;
        private Dictionary<string, string> _retMemberDic;
        private string _errorMsg;

        /// <summary>
        /// Getter and setter for ClassName
        /// </summary>
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        /// <summary>
        /// Getter and setter for DisplayName
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// Getter and setter for Tag
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// 是否需要返回server端
        /// </summary>
        public bool ReturnToServer
        {
            get { return _returnToServer; }
            set { _returnToServer = value; }
        }

        /// <summary>
        /// 存储angent下member的字典（成员ID：成员内容）
        /// </summary>
        public Dictionary<string, List<KeyValuePair<string, string>>> MembersDic
        {
            get { return _membersDic; }
            set { _membersDic = value; }
        }

        /// <summary>
        /// 存储不同产品返回值的字典（产品code：字段code）
        /// </summary>
        public Dictionary<string, string> RetMemberDic {
            get { return _retMemberDic; }
            set { _retMemberDic = value; }
        }
        /// <summary>
        /// Read by CustomTreeView.WndProc, where a value other than string.Empty lets left
        /// double-clicks through.
        /// </summary>
        public string ErrorMsg {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }

        /// <summary>
        /// 构造TreeView节点TAG
        /// </summary>
        /// <param name="className">实例class名称</param>
        /// <param name="displayName">节点显示的名称</param>
        /// <param name="tag">TAG对象（DataRow、list等）</param>
        /// <param name="returnToServer">是否需要返回server端</param>
        public TreeViewCustomTag(string className="", string displayName="", object tag=null, 
            bool returnToServer = false, string errorMsg="")
        {
            _className = className;
            _displayName = displayName;
            _tag = tag;
            _returnToServer = returnToServer;
            _errorMsg = errorMsg;

            // Both dictionaries start empty, so callers can add entries without a null check
            // unless a setter later assigns null.
            _membersDic = new Dictionary<string, List<KeyValuePair<string, string>>>();

            _retMemberDic = new Dictionary<string, string>();
        }
    }
}
