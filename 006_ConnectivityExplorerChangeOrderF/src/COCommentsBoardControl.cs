using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes.Operations;
using Autodesk.DataManagement.Client.Framework.MVC.Models;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Services.ChangeOrder;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{    
    /// <summary>
    /// Explorer control that shows a change order's message board as a reply tree of
    /// MessageExplorerObject nodes. The selection set always holds at most the one focused message,
    /// and SelectedRowMessage passes that message on for preview.
    /// </summary>
    public class COCommentsBoardControl : System.Windows.Forms.UserControl, IExplorerControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public COCommentsBoardControl()
        {
            InitializeComponent();

            // Set before the design-time check so the selection set has its default type in the
            // designer as well. Past the check, the driver is never created at design time, which
            // is why HasNodes, Customizer and SelectionMessage test m_treeListDriver for null.
            m_commentsSelectionSet.DefaultType = typeof(MessageExplorerObject);
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) { return; }

            m_treeListDriver = new TreeListDriver(this.m_treeList, "Message Board Tree");
            m_treeListDriver.SelectionSet = m_commentsSelectionSet;
            m_treeListDriver.EnableExplorerObjectMenus = false;
            m_treeListDriver.ExecuteDefaultCommandOnDblClk = false;
            m_treeListDriver.PopulateComplete += new EventHandler(m_treeListDriver_PopulateComplete);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        /// <param name="disposing">The disposing</param>
        protected override void Dispose(bool disposing)
        {            
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COCommentsBoardControl));
            this.m_treeList = new DevExpress.XtraTreeList.TreeList();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // m_treeList
            // 
            resources.ApplyResources(this.m_treeList, "m_treeList");
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_treeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.m_treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_treeList_FocusedNodeChanged);
            //
            this.Controls.Add(this.m_treeList);
            this.Name = "COCommentsBoardControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Populate the Change Order comments
        /// </summary>
        public void Populate()
        {
            // Read the focused message before the tree is cleared, because the nodes and their
            // objects are gone afterwards.
            MessageExplorerObject prevMessageExplorerObject = m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
            try
            {
                // Any exception while clearing is swallowed, so the rebuild below always runs.
                this.SelectionSet.Objects.Clear();
                this.m_treeListDriver.ClearObjects();
            }
            catch (System.Exception e)
            {
            }

            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(MessageExplorerObject));
            // The context must be set before BuildTree adds objects and before Apply.
            m_treeListDriver.SetContext(provider, null, true);

            this.BuildTree();
            // Called once, after every AddObject, so the control sees the whole tree in one pass.
            m_treeListDriver.Apply();

            if (prevMessageExplorerObject != null)
            {
                // Try to restore the previous selection 
                foreach (TreeListNode node in this.m_treeList.Nodes)
                {
                    // Matched by MessageID, not by reference, because every rebuild wraps each
                    // message in a new MessageExplorerObject.
                    if (SelectMessageFromNode(prevMessageExplorerObject.Message, node))
                        break;
                }
            }

            // Only when no message was chosen does this fall back to the node the driver focused
            // during Apply. An empty board leaves it null, and no preview is raised.
            if (m_selectionMessage == null)
            {
                //set initial selection due to no selection after m_treeListDriver.Apply()
                m_selectionMessage = this.m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
                if (m_selectionMessage != null)
                    this.SelectionSet.Objects.Add(m_selectionMessage);
            }

            if (SelectedRowMessage != null && m_selectionMessage != null)
                SelectedRowMessage(m_selectionMessage.Message); //show the message in the preview area
        }
        /// <summary>
        /// Recursive function to select the node that has to be the current row
        /// </summary>
        /// <param name="selection">
        /// The selection.
        /// </param>
        /// <param name="node">
        /// The node.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SelectMessageFromNode(Message selection, TreeListNode node)
        {
            // Depth-first, parent before children, and stops at the first match. Every node must
            // carry a MessageExplorerObject, since the result is dereferenced without a null
            // check.
            MessageExplorerObject explorerObject =
                TreeListDriver.GetExplorerObjectFromNode(node) as MessageExplorerObject;

            if (explorerObject.Message.MessageID == selection.MessageID)
            {
                this.SelectionSet.Objects.Clear();
                m_selectionMessage = explorerObject;                
                m_treeListDriver.SetFocus(node);
                
                this.SelectionSet.Objects.Add(m_selectionMessage);

                return true;
            }
            if (node.HasChildren == true)
            {
                foreach (TreeListNode childnode in node.Nodes)
                {
                    if (SelectMessageFromNode(selection, childnode))
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Allows to enable/disable the ability to edit the comments
        /// </summary>
        /// <param name="bEnable">Flag which determines if the edit can be enable or not</param>
        public void EnableCommentsEdit(bool bEnable)
        {
            // The explorer-object menus are off after construction and are switched on by any call
            // here, whether bEnable is true or false.
            m_bEnableCommentsEdit = bEnable;
            m_treeListDriver.EnableExplorerObjectMenus = true;            
        }
        /// <summary>
        /// Build the tree with the comments
        /// </summary>
        private void BuildTree()
        {
            //Because the Search is by order by Replydate. Some of the messages are not being added because
            //the parent was not found. The order by reply date also destroys the structure of the replies
            Dictionary<long, long> TreeNodes = new Dictionary<long, long>();
            // Maps MessageID to the node ID returned by the driver; -1 adds the node at top level.
            // For example, if root 10 gets node 0, its reply 11 with ParentID 10 is added under
            // node 0. A MessageID that appears twice makes Dictionary.Add throw.
            long lParentNode = -1;

            foreach (Message rootMsg in m_messageBoard.RootMessages)
            {
                // A root whose ParentID was already placed is nested under that node instead of
                // being added at top level.
                if (TreeNodes.ContainsKey(rootMsg.ParentID))
                {
                    lParentNode = TreeNodes[rootMsg.ParentID];
                }
                else
                {
                    lParentNode = -1;
                }

                MessageExplorerObject messageObject = new MessageExplorerObject(rootMsg);
                long lNodeID = m_treeListDriver.AddObject(messageObject, lParentNode, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.Message));

                // Registered before recursing, so this message's replies can find their parent
                // node.
                TreeNodes.Add(rootMsg.MessageID, lNodeID);

                this.AddTreeNode(rootMsg, TreeNodes);
            }
        }
        /// <summary>
        /// Recursion to build the tree
        /// </summary>
        /// <param name="parentMsg">
        /// The parent Msg.
        /// </param>
        /// <param name="treeNodeHashtable">
        /// The tree node hashtable.
        /// </param>
        private void AddTreeNode(Message parentMsg, Dictionary<long,long> treeNodeHashtable)
        {
            foreach (Message childMsg in parentMsg.ChildMessages)
            {
                long lParentNode;
                // A reply whose parent is not in the map is added at top level rather than
                // dropped.
                if (treeNodeHashtable.ContainsKey(childMsg.ParentID))
                {
                    lParentNode = treeNodeHashtable[childMsg.ParentID];
                }
                else
                {
                    lParentNode = -1;
                }

                MessageExplorerObject messageObject = new MessageExplorerObject(childMsg);
                long lNodeID = m_treeListDriver.AddObject(messageObject, lParentNode, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.Msgreply));

                treeNodeHashtable.Add(childMsg.MessageID, lNodeID);
                this.AddTreeNode(childMsg, treeNodeHashtable);
            }
            
        }
        /// <summary>
        /// Set the currente node focused in the tree
        /// </summary>
        private void SetFocusNode()
        {
            // Requires m_selectionMessage to be set. Top-level nodes are checked first, then each
            // one's subtree, and the first match wins.
            foreach (TreeListNode rootNode in this.m_treeList.Nodes)
            {
                MessageExplorerObject explorerObject = TreeListDriver.GetExplorerObjectFromNode(rootNode) as MessageExplorerObject;
                if (explorerObject.Message.MessageID == m_selectionMessage.Message.MessageID)
                {
                    m_treeListDriver.SetFocus(rootNode);
                    return;
                }
                else if (SetFocusNode(rootNode))
                    return;
            }
        }
        /// <summary>
        /// Recursion to find the node to OnFocus
        /// </summary>
        /// <param name="rootNode">
        /// The root Node.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SetFocusNode(TreeListNode rootNode)
        {
            // Each child's own subtree is visited before the child itself is compared. The method
            // returns true only when a direct child of rootNode matches.
            foreach (TreeListNode node in rootNode.Nodes)
            {
                SetFocusNode(node);
                MessageExplorerObject explorerObject = TreeListDriver.GetExplorerObjectFromNode(node) as MessageExplorerObject;
                if (explorerObject.Message.MessageID == m_selectionMessage.Message.MessageID)
                {
                    m_treeListDriver.SetFocus(node);
                    return true;
                }
            }

            return false;
        }

        void m_treeListDriver_PopulateComplete(object sender, EventArgs e)
        {
            // Adds the focused node to the selection, so the highlighted row matches the focus
            // left by Populate.
            if (this.m_treeList.FocusedNode != null)
            {
                m_treeList.Selection.Add(this.m_treeList.FocusedNode);
            }
        }
        #region Data Members
        /// <summary>
        /// TreeList control member 
        /// </summary>
        private DevExpress.XtraTreeList.TreeList m_treeList;
        /// <summary>
        /// Explorer Selection Set represent the object that the user currently has selected
        /// </summary>
        public ExplorerSelectionSet SelectionSet { get { return m_commentsSelectionSet; } }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private TreeListDriver m_treeListDriver;

        private MessageBoard m_messageBoard;
        private MessageExplorerObject m_selectionMessage = null;
        private ExplorerSelectionContainer m_commentsSelectionSet = new ExplorerSelectionContainer();

        /// <summary>
        /// Constant variable with the service name
        /// </summary>
        private const string SERVICE_NAME = "ChangeOrderComment";

        /// <summary>
        /// Flag that knows if the object from this page can allow the edit
        /// </summary>
        private bool m_bEnableCommentsEdit;

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from the property grid and IntelliSense. The owning control sets the board in
        /// code before calling Populate.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public MessageBoard MsgBoard
        {
            get { return m_messageBoard; }
            set { m_messageBoard = value; }
        }

        /// <summary>
        /// Knows if the tree has nodes
        /// </summary>
        public bool HasNodes
        {
            get
            {
                if (m_treeListDriver != null)
                {
                    return m_treeListDriver.HasNodes();
                }
                else
                {
                    return false;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public Message SelectionMessage 
        {
            get
            {
                if (m_selectionMessage == null) { return null; }
                return m_selectionMessage.Message;
            }
            set
            {
                // A non-null value is wrapped; null clears the stored message. The matching node is focused
                // only when the driver exists, so at design time the message is just stored.
                m_selectionMessage = value == null ? null : new MessageExplorerObject(value);
                if (m_treeListDriver != null)
                {
                    if (m_selectionMessage != null)
                    {
                        SetFocusNode();
                    }
                    else 
                    {
                        if (m_treeListDriver.HasNodes() == true)
                        {
                            m_selectionMessage = m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
                        }
                    }

                    if (SelectedRowMessage != null && m_selectionMessage != null)
                        SelectedRowMessage(m_selectionMessage.Message);   
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Signature of SelectedRowMessage; it receives the message of the newly selected row.
        /// </summary>
        public delegate void GetObjecteByIDDelegate(Message msg);

        /// <summary>
        /// Occur when the selection in the tree is changed
        /// </summary>
        public event GetObjecteByIDDelegate SelectedRowMessage;
        /// <summary>
        /// Occur when the user changes the focused node in the tree
        /// </summary>
        private void m_treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // A null focused object, for example when the tree is empty, returns early and leaves
            // the selection set unchanged.
            m_selectionMessage = this.m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
            if (m_selectionMessage == null) { return; }

            this.SelectionSet.Objects.Clear();
            this.SelectionSet.Objects.Add(m_selectionMessage);
            if (SelectedRowMessage != null)
                SelectedRowMessage(m_selectionMessage.Message);
        }
        /// <summary>
        /// Occur when the filter is changed by the user
        /// </summary>
        /// <param name="sender">The sender id the customized that has the selection</param>
        private void Customizer_ServerFilterChanged(GridState sender)
        {
            // Any server filter change rebuilds the whole tree through Populate.
            Populate();
        }

        #endregion

        #region IExplorer

        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Set Explorer selection
        /// </summary>
        /// <param name="selection">
        /// The selection.
        /// </param>
        /// <param name="callback">
        /// The callback.
        /// </param>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            // we don't do anything here because we don't want the selection 
            // to change just because of double click
            if (selection != null)
            {
                // Reports that the selection was not taken. A null selection does not invoke the
                // callback at all.
                callback(false);
            }
        }

        public void Deactivate()
        {
            // Removing a new delegate instance still works, because delegates compare equal by
            // target and method. Each Activate adds a handler, so skipping this makes later filter
            // changes run Populate more than once.
            m_treeListDriver.Customizer.ServerFilterChanged -= new GridState.ServerFilterChangedEventHandler(Customizer_ServerFilterChanged);
            m_commentsSelectionSet.Clear();
        }

        public ISelectionProvider SelectionProvider
        {
            get
            {
                return m_commentsSelectionSet;
            }
        }

        public void Activate(IExplorerObject activatedObject)
        {
            // Anything other than a MessageBoard leaves MsgBoard null.
            MessageBoard msgBoard = activatedObject as MessageBoard;
            this.MsgBoard = msgBoard;

            this.Populate();
            // Subscribed after the first Populate, so activation itself builds the tree only once.
            m_treeListDriver.Customizer.ServerFilterChanged += new GridState.ServerFilterChangedEventHandler(Customizer_ServerFilterChanged);
        }

        public override void Refresh()
        {
            Populate();
        }

        public ICustomizer Customizer
        {
            get
            {
                if (m_treeListDriver != null)
                {
                    return m_treeListDriver.Customizer;
                }
                return null;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                return m_treeListDriver.DefaultProviderSet;
            }
        }

        #endregion
    }
}
