/*
 * Keeps a Windows Forms tree view in step with the script groups, script lists, script items and
 * filters that each interpreter session's services hold, and lets the user edit them from the
 * tree. Each session is a root node, with group nodes (plus "(ungrouped)" and "(filters)") below
 * it, then list or filter-type nodes, then ScriptNode or FilterNode leaves. Interpreter events,
 * service-manager changes and several user actions only set listChanged. A one-second timer then
 * rebuilds every session's subtree. Mouse handlers supply tooltips, property dialogs,
 * drag-and-drop between groups and sessions, and a context menu; label edits rename groups, and
 * key presses are re-raised through KeyPress.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Crownwood.Magic.Menus;
using Iterators;
using System.Drawing;

namespace ScriptEngine
{
    public class VisualScripts : ICSharpCode.Core.Services.AbstractService
    {
        System.Windows.Forms.TreeView treeView;
        /// <summary>
        /// Dirty flag read by the timer; setting it is how most changes ask for a rebuild instead
        /// of rebuilding at once.
        /// </summary>
        bool listChanged;
        /// <summary>
        /// Maps group node text to that node's Index under the session node currently being
        /// rebuilt. One table serves every session, so RebuildTreeView refills it for a session
        /// before BuildLists reads it through AddListItem.
        /// </summary>
        Hashtable groupIndex;
        ToolTip toolTip;
        IViewManager viewManager;
        /// <summary>
        /// The last pointer position from MouseMove, kept because DoubleClick receives no
        /// coordinates.
        /// </summary>
        int mouseX;
        int mouseY;
        /// <summary>
        /// Ticks trigger TimerEventProcessor; it is configured and started in the Initialize
        /// handler, not here.
        /// </summary>
        System.Windows.Forms.Timer rebuildTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Drag state: set by a left press on a ScriptNode, cleared by the left release or by a
        /// double-click.
        /// </summary>
        bool dragDrop;
        TreeNode dragNode;
        /// <summary>
        /// Text of the root node the drag started in, compared on drop to tell a move inside a
        /// session from a copy into another session.
        /// </summary>
        string dragSession;

		/// <summary>
		/// Builds the tree hidden and sorted and forwards its key presses; everything that needs
		/// other services waits for the Initialize event. Because the tree is sorted, a node's
		/// Index depends on its siblings' text, so the code looks up indices again after adding
		/// nodes instead of keeping them.
		/// </summary>
		public VisualScripts()
		{
            base.Initialize += new EventHandler(VisualScripts_Initialize);

            treeView = new TreeView();
            treeView.Sorted = true;
            listChanged = false;
            dragDrop = false;

            treeView.Visible = false;
            treeView.VisibleChanged += new EventHandler(treeView_VisibleChanged);
            treeView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(treeView_KeyPress);
		}

        /// <summary>
        /// Runs once the service is initialized: it fetches an IViewManager under the empty session
        /// name, wires the timer, mouse and label-edit handlers, and finally sets listChanged so
        /// the first tick builds the whole tree.
        /// </summary>
        void VisualScripts_Initialize (object sender, EventArgs e)
        {
            viewManager = (IViewManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(IViewManager), ""); 

            rebuildTimer.Tick += new EventHandler(TimerEventProcessor);
            // 1000 ms, so any burst of changes results in at most one rebuild per second.
            rebuildTimer.Interval=1000;
            rebuildTimer.Start();


            treeView.MouseMove += new MouseEventHandler(treeView_MouseMove);
            treeView.MouseDown += new MouseEventHandler(treeView_MouseDown);
            treeView.MouseUp += new MouseEventHandler(treeView_MouseUp);
            treeView.DoubleClick += new EventHandler(treeView_DoubleClick);

            treeView.LabelEdit = true;
            treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(treeView_BeforeLabelEdit);
            treeView.AfterLabelEdit += new NodeLabelEditEventHandler(treeView_AfterLabelEdit);

            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;

            // Hearing service changes lets session nodes be dropped when their interpreter goes
            // away and lets new sessions appear on the next tick.
            ICSharpCode.Core.Services.ServiceManager.Services.ServiceChanged += new ICSharpCode.Core.Services.ServiceManager.ServiceChangedEventHandler(Services_ListChanged);
            listChanged = true;
       }

        public void OptionalDisplayWindow()
        {
            ICSharpCode.Core.Services.PropertyService propertyService = 
                (ICSharpCode.Core.Services.PropertyService) GetSessionService(typeof(ICSharpCode.Core.Services.PropertyService));

            // The property defaults to true and is kept current by treeView_VisibleChanged, so the
            // explorer reopens when it was last shown.
            if (propertyService.GetProperty("VisualScripts.DisplayWindow", true))
                StartScriptExplorer();
        }

        /// <summary>
        /// Linear search by node text that returns the first match's Index, or -1. Several callers
        /// use the result as an indexer directly, so they require the name to be present.
        /// </summary>
        private int FindItemInNodeCollection(TreeNodeCollection nodes, string itemName)
        {
            foreach (TreeNode node in nodes)
                if (node.Text == itemName)
                    return node.Index;
            return -1;
        }

        /// <summary>
        /// Matches by reference to the item, not by name, and skips any node that is not a
        /// ScriptNode.
        /// </summary>
        private int FindScriptItemInNodeCollection(TreeNodeCollection nodes, AbstractScriptItem item)
        {
            foreach (TreeNode node in nodes)
                if (node is ScriptNode && ((ScriptNode) node).item == item)
                    return node.Index;
            return -1;
        }

        /// <summary>
        /// Places one item at session, group, list, item. The list node is created when missing. An
        /// item already present by reference is left alone. Otherwise any node of the same name
        /// (one holding an older item object) is removed before the new ScriptNode is added, so a
        /// name appears once per list. The session node must exist and group must be a key of
        /// groupIndex; callers pass "(ungrouped)" for an empty Group.
        /// </summary>
        private void AddListItem(string listName, string group, string itemName, AbstractScriptItem item, string session)
        {
            TreeNode sessionNode = treeView.Nodes[FindItemInNodeCollection(treeView.Nodes, session)];

            int nodeIndex = (int) groupIndex[group];
            int listIndex = FindItemInNodeCollection(sessionNode.Nodes[nodeIndex].Nodes, listName);
            if (listIndex < 0)
            {
                // The index is read from the returned node because sorted insertion decides where
                // it lands.
                TreeNode node = sessionNode.Nodes[nodeIndex].Nodes.Add(listName);
                listIndex = node.Index;
            }

            int itemIndex = FindScriptItemInNodeCollection(sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes, item);
            if (itemIndex < 0) 
            {
                if ((itemIndex = FindItemInNodeCollection(
                    sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes, itemName)) >= 0)
                    sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes.RemoveAt(itemIndex);
                sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes.Add(new ScriptNode(itemName, item)); 
            }
        }

        /// <summary>
        /// Syncs one list across every group of a session, first pruning and then adding. A child
        /// is pruned when its name is gone from elements, or when its item's Group no longer
        /// matches the group it sits under ("(ungrouped)" matches an empty Group). Example: item
        /// "x" moved from group "a" to "b" is removed under "a" here and re-added under "b" by the
        /// loop below. List nodes left empty are not removed.
        /// </summary>
        private void BuildListItems(string listName, Hashtable elements, string session)
        {
            TreeNode sessionNode = treeView.Nodes[FindItemInNodeCollection(treeView.Nodes, session)];
            
            foreach (TreeNode node in sessionNode.Nodes)
            {
                foreach (TreeNode listNode in node.Nodes) 
                    if (listNode.Text == listName)
                    {
                        // Iterates through IterIsolate because children are removed from this same
                        // collection inside the loop.
                        foreach (TreeNode child in new IterIsolate(listNode.Nodes))
                            if (elements[child.Text]==null ||
                                ((node.Text=="(ungrouped)" && ((AbstractScriptItem) elements[child.Text]).Group!="") || 
                                  (node.Text!="(ungrouped)" && ((AbstractScriptItem) elements[child.Text]).Group!=node.Text)))
                                listNode.Nodes.RemoveAt(child.Index);
                    }
            }
            foreach (DictionaryEntry entry in elements)
            {
                AbstractScriptItem item = (AbstractScriptItem) entry.Value;
                AddListItem(listName, item.Group=="" ? "(ungrouped)" : item.Group, (string) entry.Key, item, session);
            }
        }

        /// <summary>
        /// For every script list registered with the session's ScriptListManager, takes its
        /// name-to-item table and syncs that list's nodes.
        /// </summary>
        private void BuildLists(string session)
        {
            Hashtable elements;

            ScriptListManager scriptListManager = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), session);
            foreach (ScriptListNode listNode in scriptListManager.ScriptLists)
            {
                elements = listNode.list.GetElements();
                BuildListItems(listNode.listName, elements, session);
            }
        }

        /// <summary>
        /// Struck-out text marks a disabled group; "(ungrouped)" and "(filters)" are never
        /// restyled.
        /// </summary>
        private void SetGroupEnabledStatus(string session)
        {
            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);
            TreeNode sessionNode = treeView.Nodes[FindItemInNodeCollection(treeView.Nodes, session)];

            foreach (TreeNode child in new IterIsolate(sessionNode.Nodes))
            {
                if (child.Text != "(ungrouped)" && child.Text != "(filters)")
                    if (groupManager.IsGroupEnabled(child.Text))
                        child.NodeFont = treeView.Font;
                    else if (child.NodeFont == null || !child.NodeFont.Strikeout)
                        child.NodeFont = new Font(treeView.Font, treeView.Font.Style | FontStyle.Strikeout);
            }
        }

        /// <summary>
        /// filterType acts as a prototype: it supplies the type node's title and is cloned for each
        /// entry. filters maps an entry name to its filter text. With no entries the type node is
        /// removed. Otherwise the type node is created if missing, entries no longer in filters are
        /// removed, and clones are added for new names. Requires the session node and its
        /// "(filters)" child to exist, which RebuildTreeView ensures.
        /// </summary>
        private void AddFilterEntries(Filter filterType, Hashtable filters, string session)
        {
            TreeNode sessionNode = treeView.Nodes[FindItemInNodeCollection(treeView.Nodes, session)];
            TreeNode child = sessionNode.Nodes[FindItemInNodeCollection(sessionNode.Nodes, "(filters)")];
            int typeIndex = FindItemInNodeCollection(child.Nodes, filterType.TypeName());

            if (filters.Count == 0)
            {
                if (typeIndex >= 0) child.Nodes.RemoveAt(typeIndex);
            }
            else
            {
                if (typeIndex < 0)
                {
                    filterType.title = filterType.TypeName();
                    child.Nodes.Add(new FilterNode(filterType));
                    // Looked up again because the sorted tree may have placed the new node
                    // anywhere.
                    typeIndex = FindItemInNodeCollection(child.Nodes, filterType.TypeName());
                }

                child = child.Nodes[typeIndex];

                foreach (TreeNode node in new IterIsolate(child.Nodes))
                    if (filters[node.Text]==null)
                        // filter has been removed
                        child.Nodes.Remove(node);

                foreach (DictionaryEntry entry in filters)
                {
                    if (FindItemInNodeCollection(child.Nodes, (string)entry.Key)<0)
                        child.Nodes.Add(new FilterNode(filterType.Clone((string) entry.Key, (string) entry.Value)));
                }
            }
        }

        /// <summary>
        /// Brings one session's subtree in line with its services. The order matters: refresh the
        /// group list, find or create the session node, prune group nodes the GroupManager no
        /// longer has, add missing groups and "(ungrouped)", refill groupIndex for the final set of
        /// group nodes, then sync lists, group fonts and filters.
        /// </summary>
        public void RebuildTreeView(String session)
        {
            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);

            groupIndex = new Hashtable();
            groupManager.RefreshGroupList();

            int sessionIndex = FindItemInNodeCollection(treeView.Nodes, session);
            TreeNode sessionNode;

            if (sessionIndex == -1)
            {
                // The interpreter subscription happens only when the session node is first
                // created, so each session node gets one subscription.
                Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), session);
                interpreter.ListChanged += new Interpreter.ListChangedEventHandler(interpreter_ListChanged);

                sessionNode = new TreeNode(session);
                treeView.Nodes.Add(sessionNode);
            }
            else
                sessionNode = treeView.Nodes[sessionIndex];

            // The special nodes are kept even though they are not groups in the GroupManager.
            foreach (TreeNode node in new IterIsolate(sessionNode.Nodes)) 
                if (!groupManager.Contains(node.Text) && node.Text!="(ungrouped)" && node.Text!="(filters)")
                    sessionNode.Nodes.RemoveAt(node.Index);
            foreach (string group in groupManager.GroupList)
                if (FindItemInNodeCollection(sessionNode.Nodes, group) < 0)
                    sessionNode.Nodes.Add(group);
            if (FindItemInNodeCollection(sessionNode.Nodes, "(ungrouped)") < 0)
                sessionNode.Nodes.Add("(ungrouped)");

            groupIndex.Clear();
            
            // Filled only after every group node is in place, since each sorted insertion can
            // shift sibling indices. "(filters)" is added after this point on the first build;
            // items never name it as their group.
            foreach (TreeNode node in new IterIsolate(sessionNode.Nodes)) 
                groupIndex.Add(node.Text, node.Index);
            BuildLists(session);
            SetGroupEnabledStatus(session);

            // Add Filters
            if (FindItemInNodeCollection(sessionNode.Nodes, "(filters)") < 0)
                sessionNode.Nodes.Add("(filters)");

            // Popups and windows are two filter types, each with its own node under "(filters)".
            AddFilterEntries(new FilterPopup(""), viewManager.GetFilterPopups(), session);
            AddFilterEntries(new FilterWin(""), viewManager.GetFilterWindows(), session);

            treeView.Refresh();
        }

        /// <summary>
        /// Acts as a three-way toggle: it creates the pad with white-on-black colours when none
        /// exists, brings it to the front when it exists but is hidden, and deletes it when it is
        /// visible.
        /// </summary>
        public void StartScriptExplorer()
        {
            IViewManager viewManager = (IViewManager) GetSessionService(typeof(IViewManager)); 

            if (!viewManager.PadExists("Script Explorer"))
            {
                viewManager.NewPad(treeView, "Script Explorer");
                treeView.BackColor = Color.Black;
                treeView.ForeColor = Color.White;
            }
            else if (!viewManager.PadVisible("Script Explorer"))
                viewManager.BringPadToFront("Script Explorer");
            else
                viewManager.DeletePad("Script Explorer");
        }

        /// <summary>
        /// Stores the tree's visibility so OptionalDisplayWindow restores it next time.
        /// </summary>
        private void treeView_VisibleChanged(object sender, EventArgs e)
        {
            ICSharpCode.Core.Services.PropertyService propertyService = 
                (ICSharpCode.Core.Services.PropertyService) GetSessionService(typeof(ICSharpCode.Core.Services.PropertyService));

            bool hide = treeView==null || !treeView.Visible;
            propertyService.SetProperty("VisualScripts.DisplayWindow", !hide);
        }

        /// <summary>
        /// Only marks the tree stale; the timer does the rebuild.
        /// </summary>
        void interpreter_ListChanged(object sender, EventArgs e)
        {
            listChanged = true;
        }

        /// <summary>
        /// On a removal, each root node whose session no longer yields an Interpreter is deleted.
        /// Every change, added or removed, requests a rebuild so new sessions get nodes.
        /// </summary>
        void Services_ListChanged(object sender, ICSharpCode.Core.Services.ServiceManager.ServiceChangedArgs e)
        {
            if (e.Added == false)
            {
                // remove session nodes pertaining to removed interpreters

                foreach (TreeNode child in new IterIsolate(treeView.Nodes))
                {
                    Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), child.Text);

                    if (interpreter == null)
                        treeView.Nodes.RemoveAt(child.Index);
                }
            }
            listChanged = true;
        }

        private void TimerEventProcessor(Object sender, EventArgs e)
        {
            if (listChanged)
            {
                // The flag is cleared before the rebuild, so a change raised during the rebuild
                // itself brings another rebuild on the next tick.
                listChanged = false;
                // Every session the service manager reports is rebuilt, not only the one that
                // changed.
                foreach (string session in ICSharpCode.Core.Services.ServiceManager.Services.GetSessions())
                    RebuildTreeView(session);
            }
        }

        /// <summary>
        /// Only group nodes (direct children of a session node) can be renamed, and never
        /// "(ungrouped)" or "(filters)"; session nodes and deeper nodes are refused.
        /// </summary>
        void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Parent==null || e.Node.Parent.Parent != null || e.Node.Text=="(ungrouped)" || e.Node.Text=="(filters)")
                e.CancelEdit=true;

            // For an edit that goes ahead, the keyboard override is switched on so typed keys go to
            // the label editor; AfterLabelEdit switches it off again.
            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            if (!e.CancelEdit)
                keyboardHook.SetOverride(true);
        }

        /// <summary>
        /// Only group nodes reach here, so the parent's text is the session name. The keyboard
        /// override is released first, whatever the outcome.
        /// </summary>
        void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string session = e.Node.Parent.Text;

            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            keyboardHook.SetOverride(false);

            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);

            // A rename is accepted only for a non-empty new label that no group already uses; a
            // null label (no change made) or a duplicate cancels the edit, so the old text stays.
            // The group is renamed only if the old text is a registered group.
            if (e.Label != "" && e.Label != null && !groupManager.Contains(e.Label))
            {
                if (groupManager.Contains(e.Node.Text))
                    groupManager.RenameGroup(e.Node.Text, e.Label);
            } 
            else
                e.CancelEdit = true;

            // The rebuild on the next tick brings the tree back in line with the GroupManager
            // either way.
            listChanged = true;
            e.Node.EndEdit(false);
        }

        /// <summary>
        /// Tries "Untitled", then "Untitled1", "Untitled2" and so on, returning the first unused
        /// name; with "Untitled" and "Untitled1" taken it returns "Untitled2".
        /// </summary>
        private string NewGroupName(GroupManager groupManager)
        {
            int i=0;
            while (true)
            {
                string newName;

                if (i != 0)
                    newName = "Untitled" + i;
                else
                    newName = "Untitled";

                if (!groupManager.Contains(newName))
                    return newName;
                i++;
            }
        }

        /// <summary>
        /// Climbs to the ancestor whose parent is a session node, i.e. the group-level node. The
        /// node must not itself be a session node, since node.Parent.Parent is read first. A
        /// ScriptNode at session/groupA/list/item gives "groupA"; anything under "(ungrouped)" or
        /// "(filters)" gives "".
        /// </summary>
        private string GetGroupName(TreeNode node)
        {
            while (node.Parent.Parent != null)
                node = node.Parent;
            if (node.Text == "(ungrouped)" || node.Text == "(filters)")
                return "";
            return node.Text;
        }

        /// <summary>
        /// Records the pointer for DoubleClick, updates the drag cursor and auto-scroll, and sets
        /// the tooltip for the leaf under the pointer.
        /// </summary>
        void treeView_MouseMove(object sender, MouseEventArgs e)
        {
            mouseX = e.X;
            mouseY = e.Y;
            TreeNode node = treeView.GetNodeAt(e.X, e.Y);
            toolTip.Active = true;

            if (dragDrop)
            {
                if (node == null)
                    treeView.Cursor = Cursors.No;
                else
                    treeView.Cursor = Cursors.UpArrow;

                if (node != null)
                {
                    // Auto-scroll while dragging: with a height of 200 and Y = 150, distFromBottom
                    // is 50, below half, so the next node is scrolled into view; with Y = 40 it is
                    // 160, above half, so the previous node is scrolled into view.
                    int distFromBottom = treeView.Height - e.Y;
                    if (distFromBottom < treeView.Height / 2
                        && distFromBottom > 0)
                    {
                        if (node.NextVisibleNode != null) node.NextVisibleNode.EnsureVisible();
                    }
                    else if (distFromBottom > treeView.Height / 2
                        && distFromBottom < treeView.Height)
                        if (node.PrevVisibleNode != null) node.PrevVisibleNode.EnsureVisible();
                }
           }

            // Tooltips apply only to leaves, three levels below a session node: a script shows its
            // payload and a filter its filter text.
            if (node == null || node.Parent == null || (node.Parent.Parent == null) || node.Parent.Parent.Parent == null)
                toolTip.Active = false;
            else if (node is ScriptNode)
            {
                toolTip.Active = true;
                toolTip.SetToolTip(this.treeView, ((ScriptNode) node).item.Payload);
            }
            else if (node is FilterNode)
            {
                toolTip.Active = true;
                toolTip.SetToolTip(this.treeView, ((FilterNode) node).filter.GetFilter());
            }
        }

        /// <summary>
        /// Opens the properties of the leaf under the last recorded pointer position. Session and
        /// group nodes are ignored.
        /// </summary>
        void treeView_DoubleClick(object sender, EventArgs e)
        {
            // Cancels any drag that the press of this double-click started, so the release is not
            // taken as a drop.
            dragDrop = false;

            TreeNode node = treeView.GetNodeAt(mouseX, mouseY);
            if (node== null || node.Parent == null || (node.Parent.Parent == null))
                return;

            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            // Keeps the keyboard override on while the modal dialog has focus; it is turned off
            // after the dialog.
            keyboardHook.SetOverride(true);

            string session = FindSession(node);
            Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), session);

            if (node is ScriptNode)
            {
                AbstractScriptItem item = ((ScriptNode) node).item;

                item.Parent.PropertyDialog(item);
                // Rebuilt at once so an edited name or group shows without waiting for the timer;
                // a filter edit instead calls the interpreter's OnListChanged on OK.
                RebuildTreeView(session);
            }
            else if (node is FilterNode)
            {
                FilterProperties properties = new FilterProperties(((FilterNode) node).filter);
                if (properties.ShowDialog() == DialogResult.OK)
                    interpreter.OnListChanged();
            }

            keyboardHook.SetOverride(false);
        }

        void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                treeView_RightMouseDown(sender, e);
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                treeView_LeftMouseDown(sender, e);
        }

        void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                treeView_LeftMouseUp(sender, e);
        }

        /// <summary>
        /// A drag can start only from a ScriptNode at leaf depth. The node and the text of its root
        /// session node are kept for the drop.
        /// </summary>
        void treeView_LeftMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeView.GetNodeAt(e.X,e.Y);
            if (node != null && (node.Parent != null) && (node.Parent.Parent != null) 
                && (node.Parent.Parent.Parent != null) && (node is ScriptNode))
            {
                dragDrop = true;
                dragNode = node;
                TreeNode sessionNode = node;
                
                while (sessionNode.Parent != null)
                    sessionNode = sessionNode.Parent;
                dragSession = sessionNode.Text;
                treeView.Cursor = Cursors.Arrow;
            }
            else
                dragDrop = false;
        }

        /// <summary>
        /// Works out the target group from the node under the pointer: a script gives its group, a
        /// group node its own text, a list node its parent group. Session nodes, other leaves,
        /// filter nodes and empty space end the drop with nothing changed.
        /// </summary>
        void treeView_LeftMouseUp(object sender, MouseEventArgs e)
        {
            if (dragDrop)
            {
                dragDrop = false;
                treeView.Cursor = Cursors.Default;

                AbstractScriptItem item = ((ScriptNode) dragNode).item;

                TreeNode node = treeView.GetNodeAt(e.X,e.Y);
                if (node == null)
                    return;

                TreeNode parentNode = node;
                while (parentNode.Parent != null)
                    parentNode = parentNode.Parent;

                string dropGroup = "";

                // Determine Drop Group and Session

                if (node is ScriptNode)
                    dropGroup = GetGroupName(node);
                else if (node.Parent == null)
                    return;
                else if (node.Parent.Parent == null)
                    dropGroup = node.Text;
                else if (node.Parent.Parent.Parent == null)
                        dropGroup = node.Parent.Text;
                else
                    return;

                if (dropGroup == "(filters)")
                    return;

                if (dropGroup == "(ungrouped)")
                    dropGroup = "";

                // Within one session the item only changes group; the next rebuild's pruning moves
                // its node.
                if (parentNode.Text == dragSession)
                    // if drag within same session, just set new group
                    item.Group = dropGroup;
                else
                { 
                    // if drag into new session

                    ScriptListManager srcScriptListManager = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), dragSession);
                    ScriptListManager dstScriptListManager = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), parentNode.Text);

                    // from list name, find list of same name specific to current session

                    AbstractScriptList list = (AbstractScriptList) dstScriptListManager.ListFromName(srcScriptListManager.NameFromList(item.Parent));

                    list.AddItem(
                        list.NewItem(),
                        item.Trigger,
                        item.Payload,
                        dropGroup
                    );
                }
                // Rebuilds the session that received the drop.
                RebuildTreeView(FindSession(node));
            }
        }

        /// <summary>
        /// Shows a context menu whose commands depend on the node's depth. A named group gets the
        /// full group menu, "(ungrouped)" gets only New Item and New Group, and "(filters)" gets no
        /// commands. Depth-two nodes (lists or filter types) get "New...", and leaves get
        /// Properties and Delete. The keyboard override stays on from here until the end.
        /// </summary>
        void treeView_RightMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeView.GetNodeAt(e.X,e.Y);
            toolTip.Active = true;
            if (node == null || (node.Parent == null))
                return;

            string session = FindSession(node);
            Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), session);
            ScriptListManager scriptListManager = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), session);
            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);

            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            keyboardHook.SetOverride(true);
            Control control = sender as Control;

            PopupMenu popup = new PopupMenu();
            MenuCommand menuNew = new MenuCommand("New...");
            MenuCommand menuProp = new MenuCommand("Properties...");
            MenuCommand menuDelete = new MenuCommand("Delete");
            MenuCommand menuNewItem = new MenuCommand("New Item...");
            MenuCommand menuShowNotes = new MenuCommand("Show Notes");
            MenuCommand menuEditNotes = new MenuCommand("Edit Notes");
            MenuCommand menuEnableGroup = new MenuCommand("Enable Group");
            MenuCommand menuDisableGroup = new MenuCommand("Disable Group");
            MenuCommand menuNewGroup = new MenuCommand("New Group");
            MenuCommand menuSaveGroup = new MenuCommand("Save Group");
            MenuCommand menuDeleteGroup = new MenuCommand("Delete Group");
            
            // The "New Item..." submenu has one entry per script list in the session; a choice is
            // recognised below by membership in this submenu.
            foreach (ScriptListNode listNode in scriptListManager.ScriptLists)
                menuNewItem.MenuCommands.Add(new MenuCommand(listNode.listName));
            
            if (node.Parent.Parent == null)
            {
                if (node.Text != "(ungrouped)" && node.Text != "(filters)")
                    popup.MenuCommands.AddRange(new MenuCommand[] {menuNewItem,menuNewGroup,
                        menuShowNotes,menuEditNotes,menuEnableGroup,menuDisableGroup,menuSaveGroup,menuDeleteGroup});
                else if (node.Text == "(ungrouped)")
                    popup.MenuCommands.AddRange(new MenuCommand[] {menuNewItem,menuNewGroup});
            }
            else if (node.Parent.Parent.Parent == null)
                popup.MenuCommands.AddRange(new MenuCommand[]{menuNew}); // Filters
            else
                popup.MenuCommands.AddRange(new MenuCommand[] {menuProp,menuDelete});

            // TrackPopup returns null when the menu is dismissed, in which case nothing runs.
            MenuCommand item = popup.TrackPopup(control.PointToScreen(new Point(e.X, e.Y)));

            if (item != null)
                if (item == menuNew) 
                    if (node is FilterNode)
                    {
                        // On a filter-type node, the prototype filter is cloned with an empty name
                        // and text, the dialog fills them, and AddFilter registers the entry in
                        // this session.
                        Filter filter = ((FilterNode) node).filter.Clone("", "");
                        FilterProperties properties = new FilterProperties(filter);

                        if (properties.ShowDialog() == DialogResult.OK)
                        {
                            filter.AddFilter(properties.titleText, properties.filterText, session);
                            interpreter.OnListChanged();
                        }

                    }
                    else
                    {
                        // On a list node, the node text names the script list and the new default
                        // item takes the node's group.
                        IScriptList scriptList = scriptListManager.ListFromName(node.Text);
                        scriptList.AddNewWithDefaults(GetGroupName(node));
                    }
                else if (item == menuProp)
                {
                    if (node is ScriptNode)
                    {
                        AbstractScriptItem scriptItem = ((ScriptNode) node).item;

                        scriptItem.Parent.PropertyDialog(scriptItem);
                        RebuildTreeView(session);
                    }
                    else if (node is FilterNode)
                    {
                        FilterProperties properties = new FilterProperties(((FilterNode) node).filter);
                        if (properties.ShowDialog() == DialogResult.OK)
                            interpreter.OnListChanged();
                    }
                }
                else if (item == menuDelete)
                {
                    if (node is ScriptNode)
                        ((ScriptNode) node).item.Parent.UnaddCommand("{" + ((ScriptNode) node).item.Trigger + "}", "");
                    else if (node is FilterNode)
                        ((FilterNode) node).filter.DeleteFilter(node.Text);
                }
                else if (menuNewItem.MenuCommands.Contains(item))
                {
                    IScriptList scriptList = scriptListManager.ListFromName(item.Text);
                    scriptList.AddNewWithDefaults(GetGroupName(node));
                }
                else if (item == menuShowNotes)
                {
                    IViewManager viewManager = (IViewManager) GetSessionService(typeof(IViewManager));
                    viewManager.ShowScriptHelp(node.Text, false);
                }
                else if (item == menuEditNotes)
                {
                    IViewManager viewManager = (IViewManager) GetSessionService(typeof(IViewManager));
                    viewManager.ShowScriptHelp(node.Text, true);
                }
                else if (item == menuEnableGroup)
                    groupManager.EnableGroup(node.Text, true);
                else if (item == menuDisableGroup)
                    groupManager.EnableGroup(node.Text, false);
                else if (item == menuNewGroup)
                {
                    // The empty group gets an unused "Untitled" name and appears on the next tick,
                    // where it can be renamed by label edit.
                    groupManager.RegisterEmptyGroup(NewGroupName(groupManager));
                    listChanged = true;
                }
                else if (item == menuSaveGroup)
                    SaveGroup(node.Text, session);
                else if (item == menuDeleteGroup)
                    if(MessageBox.Show("Delete group '" + node.Text + "' ?", "Confirm Delete", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK) 
                    {
                        groupManager.DeleteGroup(node.Text, "");
                        treeView.Nodes.Remove(node);
                        listChanged = true;
                    }
            keyboardHook.SetOverride(false);
        }

        /// <summary>
        /// The root node's text is the session name used as the key for session services.
        /// </summary>
        private string FindSession(TreeNode node)
        {
            TreeNode session = node;
            while (session.Parent != null)
                session = session.Parent;
            return session.Text;
        }

        /// <summary>
        /// Asks for a file and, unless the dialog is cancelled, writes a "#defgroup" header naming
        /// the group, followed by a blank line, and then lets the session's ScriptListManager write
        /// that group's scripts.
        /// </summary>
        private void SaveGroup(string groupName, string session)
        {
            System.IO.StreamWriter stream;
            SaveFileDialog fileDialog = new SaveFileDialog();

            fileDialog.Filter = "script files (*.ws)|*.ws|All files (*.*)|*.*";
            fileDialog.FilterIndex = 1 ;
            fileDialog.RestoreDirectory = true ;

            if(fileDialog.ShowDialog() == DialogResult.OK) 
                if ((stream = new System.IO.StreamWriter(fileDialog.OpenFile())) != null)
                {
                    ScriptListManager list = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), session);

                    stream.WriteLine("#defgroup " + groupName + "\r\n"); // header
                    list.SaveScripts(groupName, stream);
                    stream.Close();
                }
        }

        /// <summary>
        /// Forwards the key press to KeyPress subscribers and marks it handled, so the tree does
        /// not process the key itself.
        /// </summary>
        void treeView_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            OnKeyPress(e);
            e.Handled=true;
        }

        public delegate void KeyPressEventHandler(object  sender, System.Windows.Forms.KeyPressEventArgs k);

        public event KeyPressEventHandler KeyPress;

        /// <summary>
        /// Raises KeyPress with this object as sender; without subscribers it does nothing.
        /// </summary>
        public void OnKeyPress(System.Windows.Forms.KeyPressEventArgs k) 
        {
            if (KeyPress != null) 
                KeyPress(this, k);
        }

    }
}
