// Stand-in for DevExpress XtraTreeList controls (TreeList, TreeListNode, TreeListColumn): a Windows Forms TreeView with only the members MainForm uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A tree of nodes built from value arrays; the first value is the shown text.
    /// FocusedNodeChanged is raised once for each change of the focused node, by the user or by code.
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private BorderStyles vBorderStyle;
        private readonly List<TreeListColumn> vColumns = new List<TreeListColumn>();
        private TreeListNode vLastFocused;

        /// <summary>
        /// Creates a tree that keeps its focused node highlighted.
        /// </summary>
        public TreeList()
        {
            HideSelection = false;
            OptionsSelection = new TreeListOptionsSelection();
            OptionsView = new TreeListOptionsView();
        }

        /// <summary>
        /// The border; NoBorder draws none.
        /// </summary>
        public new BorderStyles BorderStyle
        {
            get
            {
                return vBorderStyle;
            }
            set
            {
                vBorderStyle = value;
                base.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
        }

        /// <summary>
        /// The columns, kept for the designer; the tree shows the first value of each node.
        /// </summary>
        public List<TreeListColumn> Columns
        {
            get
            {
                return vColumns;
            }
        }

        /// <summary>
        /// Selection options, kept for the designer.
        /// </summary>
        public TreeListOptionsSelection OptionsSelection { get; private set; }

        /// <summary>
        /// View options, kept for the designer.
        /// </summary>
        public TreeListOptionsView OptionsView { get; private set; }

        /// <summary>
        /// When editor buttons show, kept for the designer.
        /// </summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>
        /// Raised when another node becomes focused.
        /// </summary>
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        /// <summary>
        /// The focused node, or null.
        /// </summary>
        public TreeListNode FocusedNode
        {
            get
            {
                return SelectedNode as TreeListNode;
            }
            set
            {
                SelectedNode = value;
                RaiseIfChanged(value);
            }
        }

        /// <summary>
        /// Appends a top-level node; only -1 (no parent) is supported as parentNodeId.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            if (parentNodeId != -1)
            {
                throw new ArgumentOutOfRangeException("parentNodeId", "Only -1 (a top-level node) is supported.");
            }
            return AppendNode(nodeData, (TreeListNode)null);
        }

        /// <summary>
        /// Appends a node with the values (an object[]) under the parent, or at the top level for null,
        /// and expands the parent so the node shows.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNode vNode = new TreeListNode(nodeData as object[]);
            if (parentNode == null)
            {
                Nodes.Add(vNode);
            }
            else
            {
                parentNode.Nodes.Add(vNode);
                parentNode.Expand();
            }
            return vNode;
        }

        /// <summary>
        /// Reports the node the user selected.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            RaiseIfChanged(e.Node as TreeListNode);
        }

        private void RaiseIfChanged(TreeListNode node)
        {
            if (ReferenceEquals(node, vLastFocused))
            {
                return;
            }
            vLastFocused = node;
            FocusedNodeChangedEventHandler vHandler = FocusedNodeChanged;
            if (vHandler != null)
            {
                vHandler(this, new FocusedNodeChangedEventArgs(node));
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// When editor buttons show in tree cells.
    /// </summary>
    public enum ShowButtonModeEnum
    {
        /// <summary>Always.</summary>
        ShowAlways
    }

    /// <summary>
    /// The newly focused node.
    /// </summary>
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public FocusedNodeChangedEventArgs(TreeListNode node)
        {
            Node = node;
        }

        /// <summary>
        /// The focused node, or null.
        /// </summary>
        public TreeListNode Node { get; private set; }
    }

    /// <summary>
    /// Handles a focused node change.
    /// </summary>
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>
    /// Selection options, kept for the designer.
    /// </summary>
    public class TreeListOptionsSelection
    {
        /// <summary>
        /// Whether the focused cell is drawn apart.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    /// <summary>
    /// View options, kept for the designer.
    /// </summary>
    public class TreeListOptionsView
    {
        /// <summary>
        /// Whether row lines show.
        /// </summary>
        public bool ShowHorzLines { get; set; }

        /// <summary>
        /// Whether the row indicator shows.
        /// </summary>
        public bool ShowIndicator { get; set; }

        /// <summary>
        /// Whether column lines show.
        /// </summary>
        public bool ShowVertLines { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>
    /// A tree node holding a row of values; its text is the first value.
    /// </summary>
    public class TreeListNode : TreeNode
    {
        private readonly object[] vValues;

        internal TreeListNode(object[] values)
        {
            vValues = values ?? new object[0];
            Text = GetDisplayText(0);
        }

        /// <summary>
        /// The value of the column as text, "" when absent.
        /// </summary>
        public string GetDisplayText(int column)
        {
            if (column < 0 || column >= vValues.Length || vValues[column] == null)
            {
                return "";
            }
            return vValues[column].ToString();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// A tree column, kept for the designer.
    /// </summary>
    public class TreeListColumn
    {
        /// <summary>
        /// Creates a column.
        /// </summary>
        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn();
        }

        /// <summary>
        /// The header text.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// The field shown.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// The column's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Column options.
        /// </summary>
        public TreeListOptionsColumn OptionsColumn { get; private set; }

        /// <summary>
        /// Whether the column shows.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The column's place among the shown columns.
        /// </summary>
        public int VisibleIndex { get; set; }
    }

    /// <summary>
    /// Column options, kept for the designer.
    /// </summary>
    public class TreeListOptionsColumn
    {
        /// <summary>
        /// Whether cells may be edited.
        /// </summary>
        public bool AllowEdit { get; set; }

        /// <summary>
        /// Whether the column may be moved.
        /// </summary>
        public bool AllowMove { get; set; }

        /// <summary>
        /// Whether cells are read-only.
        /// </summary>
        public bool ReadOnly { get; set; }
    }
}
