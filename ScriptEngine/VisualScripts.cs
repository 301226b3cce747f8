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
        System.Windows.Forms.TreeView tv;
        bool listChanged;
        Hashtable groupIndex;
        ToolTip toolTip;
        IViewManager viewManager;
        int mouseX;
        int mouseY;
        System.Windows.Forms.Timer rebuildTimer = new System.Windows.Forms.Timer();
        bool dragDrop;
        TreeNode dragNode;
        string dragSession;

		public VisualScripts()
		{
            base.Initialize += new EventHandler(VisualScripts_Initialize);

            tv = new TreeView();
            tv.Sorted = true;
            listChanged = false;
            dragDrop = false;

            tv.Visible = false;
            tv.VisibleChanged += new EventHandler(tv_VisibleChanged);
            tv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(tv_KeyPress);
		}

        void VisualScripts_Initialize (object sender, EventArgs e)
        {
            viewManager = (IViewManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(IViewManager), ""); 

            rebuildTimer.Tick += new EventHandler(TimerEventProcessor);
            rebuildTimer.Interval=1000;
            rebuildTimer.Start();


            tv.MouseMove += new MouseEventHandler(tv_MouseMove);
            tv.MouseDown += new MouseEventHandler(tv_MouseDown);
            tv.MouseUp += new MouseEventHandler(tv_MouseUp);
            tv.DoubleClick += new EventHandler(tv_DoubleClick);

            tv.LabelEdit = true;
            tv.BeforeLabelEdit += new NodeLabelEditEventHandler(tv_BeforeLabelEdit);
            tv.AfterLabelEdit += new NodeLabelEditEventHandler(tv_AfterLabelEdit);

            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;

            ICSharpCode.Core.Services.ServiceManager.Services.ServiceChanged += new ICSharpCode.Core.Services.ServiceManager.ServiceChangedEventHandler(Services_ListChanged);
            listChanged = true;
       }

        public void OptionalDisplayWindow()
        {
            ICSharpCode.Core.Services.PropertyService propertyService = 
                (ICSharpCode.Core.Services.PropertyService) GetSessionService(typeof(ICSharpCode.Core.Services.PropertyService));

            if (propertyService.GetProperty("VisualScripts.DisplayWindow", true))
                StartScriptExplorer();
        }

        private int FindItemInNodeCollection(TreeNodeCollection Nodes, string itemName)
        {
            foreach (TreeNode tn in Nodes)
                if (tn.Text == itemName)
                    return tn.Index;
            return -1;
        }

        private int FindScriptItemInNodeCollection(TreeNodeCollection Nodes, AbstractScriptItem item)
        {
            foreach (TreeNode tn in Nodes)
                if (tn is ScriptNode && ((ScriptNode) tn).item == item)
                    return tn.Index;
            return -1;
        }

        private void AddListItem(string listName, string group, string itemName, AbstractScriptItem item, string session)
        {
            // Throws if the session has no node, so RebuildTreeView must have added the session
            // node before lists are built.
            TreeNode sessionNode = tv.Nodes[FindItemInNodeCollection(tv.Nodes, session)];

            // groupIndex maps each group label under the session node to its index; it is refilled
            // in RebuildTreeView before BuildLists, so every group passed here, including
            // "(ungrouped)", must already have a node.
            int nodeIndex = (int) groupIndex[group];
            int listIndex = FindItemInNodeCollection(sessionNode.Nodes[nodeIndex].Nodes, listName);
            if (listIndex < 0)
            {
                TreeNode tn = sessionNode.Nodes[nodeIndex].Nodes.Add(listName);
                listIndex = tn.Index;
            }

            // Matching is by item reference first, so an unchanged item keeps its node; only a new
            // or replaced item object gets a fresh ScriptNode.
            int itemIndex = FindScriptItemInNodeCollection(sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes, item);
            if (itemIndex < 0) 
            {
                // A node with the same label but a different item object is stale (the item was
                // replaced), so it is dropped before the new node is added, keeping one node per
                // name.
                if ((itemIndex = FindItemInNodeCollection(
                    sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes, itemName)) >= 0)
                    sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes.RemoveAt(itemIndex);
                sessionNode.Nodes[nodeIndex].Nodes[listIndex].Nodes.Add(new ScriptNode(itemName, item)); 
            }
        }

        private void BuildListItems(string listName, Hashtable ht, string session)
        {
            TreeNode sessionNode = tv.Nodes[FindItemInNodeCollection(tv.Nodes, session)];
            
            foreach (TreeNode tn in sessionNode.Nodes)
            {
                foreach (TreeNode listNode in tn.Nodes) 
                    if (listNode.Text == listName)
                    {
                        // IterIsolate is used because nodes are removed while walking the
                        // collection; removal goes by the child's current Index.
                        foreach (TreeNode child in new IterIsolate(listNode.Nodes))
                            if (ht[child.Text]==null ||
                                ((tn.Text=="(ungrouped)" && ((AbstractScriptItem) ht[child.Text]).Group!="") || 
                                  (tn.Text!="(ungrouped)" && ((AbstractScriptItem) ht[child.Text]).Group!=tn.Text)))
                                listNode.Nodes.RemoveAt(child.Index);
                    }
            }
            // Re-adding every element is cheap because AddListItem skips items whose node already
            // holds the same object.
            foreach (DictionaryEntry de in ht)
            {
                AbstractScriptItem item = (AbstractScriptItem) de.Value;
                AddListItem(listName, item.Group=="" ? "(ungrouped)" : item.Group, (string) de.Key, item, session);
            }
        }

        private void BuildLists(string session)
        {
            Hashtable ht;

            ScriptListManager scriptListManager = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), session);
            foreach (ScriptListNode n in scriptListManager.ScriptLists)
            {
                ht = n.list.GetElements();
                BuildListItems(n.listName, ht, session);
            }
        }

        private void SetGroupEnabledStatus(string session)
        {
            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);
            TreeNode sessionNode = tv.Nodes[FindItemInNodeCollection(tv.Nodes, session)];

            foreach (TreeNode child in new IterIsolate(sessionNode.Nodes))
            {
                // The pseudo groups have no enabled state, so their font is left alone; disabled
                // groups are shown struck out.
                if (child.Text != "(ungrouped)" && child.Text != "(filters)")
                    if (groupManager.IsGroupEnabled(child.Text))
                        child.NodeFont = tv.Font;
                    else if (child.NodeFont == null || !child.NodeFont.Strikeout)
                        child.NodeFont = new Font(tv.Font, tv.Font.Style | FontStyle.Strikeout);
            }
        }

        private void AddFilterEntries(Filter filtType, Hashtable ht, string session)
        {
            TreeNode sessionNode = tv.Nodes[FindItemInNodeCollection(tv.Nodes, session)];
            TreeNode child = sessionNode.Nodes[FindItemInNodeCollection(sessionNode.Nodes, "(filters)")];
            int typeIndex = FindItemInNodeCollection(child.Nodes, filtType.TypeName());

            // An empty filter table removes the whole filter type node rather than leaving an
            // empty branch.
            if (ht.Count == 0)
            {
                if (typeIndex >= 0) child.Nodes.RemoveAt(typeIndex);
            }
            else
            {
                if (typeIndex < 0)
                {
                    // The type node's title is set to the type name so it can be found again by
                    // label below.
                    filtType.title = filtType.TypeName();
                    child.Nodes.Add(new FilterNode(filtType));
                    typeIndex = FindItemInNodeCollection(child.Nodes, filtType.TypeName());
                }

                child = child.Nodes[typeIndex];

                // Filters no longer in the table are pruned first; IterIsolate allows removal
                // during the loop.
                foreach (TreeNode tn in new IterIsolate(child.Nodes))
                    if (ht[tn.Text]==null)
                        // filter has been removed
                        child.Nodes.Remove(tn);

                foreach (DictionaryEntry de in ht)
                {
                    // Only missing keys get new nodes, so existing filter nodes keep their
                    // expansion and selection.
                    if (FindItemInNodeCollection(child.Nodes, (string)de.Key)<0)
                        child.Nodes.Add(new FilterNode(filtType.Clone((string) de.Key, (string) de.Value)));
                }
            }
        }

        public void RebuildTreeView(String session)
        {
            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);

            // Group indices are rebuilt from scratch each time because node indices shift when
            // groups are added or removed.
            groupIndex = new Hashtable();
            groupManager.RefreshGroupList();

            int sessionIndex = FindItemInNodeCollection(tv.Nodes, session);
            TreeNode sessionNode;

            // A session seen for the first time gets its node and a ListChanged subscription; this
            // happens only once per session name, so the handler is not attached twice.
            if (sessionIndex == -1)
            {
                Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), session);
                interpreter.ListChanged += new Interpreter.ListChangedEventHandler(interpreter_ListChanged);

                sessionNode = new TreeNode(session);
                tv.Nodes.Add(sessionNode);
            }
            else
                sessionNode = tv.Nodes[sessionIndex];

            // Groups that no longer exist are removed, but the two pseudo groups are always kept.
            foreach (TreeNode tn in new IterIsolate(sessionNode.Nodes)) 
                if (!groupManager.Contains(tn.Text) && tn.Text!="(ungrouped)" && tn.Text!="(filters)")
                    sessionNode.Nodes.RemoveAt(tn.Index);
            foreach (string s in groupManager.GroupList)
                if (FindItemInNodeCollection(sessionNode.Nodes, s) < 0)
                    sessionNode.Nodes.Add(s);
            if (FindItemInNodeCollection(sessionNode.Nodes, "(ungrouped)") < 0)
                sessionNode.Nodes.Add("(ungrouped)");

            // The index map is filled only after all group nodes exist, since BuildLists relies on
            // it for every item's group.
            groupIndex.Clear();
            
            foreach (TreeNode tn in new IterIsolate(sessionNode.Nodes)) 
                groupIndex.Add(tn.Text, tn.Index);
            // Lists are built before the "(filters)" node is ensured; BuildListItems still skips
            // it, as its children match no list name.
            BuildLists(session);
            SetGroupEnabledStatus(session);

            // Add Filters
            if (FindItemInNodeCollection(sessionNode.Nodes, "(filters)") < 0)
                sessionNode.Nodes.Add("(filters)");

            // AddFilterEntries looks up "(filters)" by name and would throw if the node above were
            // not created first.
            AddFilterEntries(new FilterPopup(""), viewManager.GetFilterPopups(), session);
            AddFilterEntries(new FilterWin(""), viewManager.GetFilterWindows(), session);

            tv.Refresh();
        }

        public void StartScriptExplorer()
        {
            IViewManager viewManager = (IViewManager) GetSessionService(typeof(IViewManager)); 

            // The same call toggles the pad: it creates it, brings a hidden pad forward, or
            // deletes a visible one.
            if (!viewManager.PadExists("Script Explorer"))
            {
                viewManager.NewPad(tv, "Script Explorer");
                tv.BackColor = Color.Black;
                tv.ForeColor = Color.White;
            }
            else if (!viewManager.PadVisible("Script Explorer"))
                viewManager.BringPadToFront("Script Explorer");
            else
                viewManager.DeletePad("Script Explorer");
        }

        private void tv_VisibleChanged(object sender, EventArgs e)
        {
            ICSharpCode.Core.Services.PropertyService propertyService = 
                (ICSharpCode.Core.Services.PropertyService) GetSessionService(typeof(ICSharpCode.Core.Services.PropertyService));

            // The visibility is saved so OptionalDisplayWindow can reopen the pad on the next
            // start.
            bool hide = tv==null || !tv.Visible;
            propertyService.SetProperty("VisualScripts.DisplayWindow", !hide);
        }

        void interpreter_ListChanged(object sender, EventArgs e)
        {
            listChanged = true;
        }

        void Services_ListChanged(object sender, ICSharpCode.Core.Services.ServiceManager.ServiceChangedArgs e)
        {
            // Removed services may take an interpreter with them, so session nodes whose
            // interpreter lookup now returns null are dropped.
            if (e.Added == false)
            {
                // remove session nodes pertaining to removed interpreters

                foreach (TreeNode child in new IterIsolate(tv.Nodes))
                {
                    Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), child.Text);

                    if (interpreter == null)
                        tv.Nodes.RemoveAt(child.Index);
                }
            }
            listChanged = true;
        }

        /// <summary>
        /// Changes only set a flag; the one-second timer rebuilds all sessions in one pass, so
        /// bursts of events cause a single rebuild on the UI thread.
        /// </summary>
        private void TimerEventProcessor(Object sender, EventArgs e)
        {
            if (listChanged)
            {
                // The flag is cleared before the rebuild, so a change raised during the rebuild
                // itself brings another rebuild on the next tick.
                listChanged = false;
                foreach (string s in ICSharpCode.Core.Services.ServiceManager.Services.GetSessions())
                    RebuildTreeView(s);
            }
        }

        void tv_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only group nodes (direct children of a session) can be renamed, and never the two
            // pseudo groups.
            if (e.Node.Parent==null || e.Node.Parent.Parent != null || e.Node.Text=="(ungrouped)" || e.Node.Text=="(filters)")
                e.CancelEdit=true;

            // For an edit that goes ahead, the keyboard override is switched on so typed keys go to
            // the label editor; AfterLabelEdit switches it off again.
            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            if (!e.CancelEdit)
                keyboardHook.SetOverride(true);
        }

        void tv_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string session = e.Node.Parent.Text;

            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            keyboardHook.SetOverride(false);

            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);

            // Empty, null or already used names cancel the edit, so no two groups share a name.
            if (e.Label != "" && e.Label != null && !groupManager.Contains(e.Label))
            {
                if (groupManager.Contains(e.Node.Text))
                    groupManager.RenameGroup(e.Node.Text, e.Label);
            } 
            else
                e.CancelEdit = true;

            listChanged = true;
            e.Node.EndEdit(false);
        }

        private string NewGroupName(GroupManager groupManager)
        {
            // Tries "Untitled", then "Untitled1", "Untitled2" and so on until a free name is
            // found.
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

        private string GetGroupName(TreeNode tp)
        {
            // Climbs to the node just below the session, which is the group; the pseudo groups map
            // to the empty group name.
            while (tp.Parent.Parent != null)
                tp = tp.Parent;
            if (tp.Text == "(ungrouped)" || tp.Text == "(filters)")
                return "";
            return tp.Text;
        }

        void tv_MouseMove(object sender, MouseEventArgs e)
        {
            mouseX = e.X;
            mouseY = e.Y;
            TreeNode tp = tv.GetNodeAt(e.X, e.Y);
            toolTip.Active = true;

            if (dragDrop)
            {
                if (tp == null)
                    tv.Cursor = Cursors.No;
                else
                    tv.Cursor = Cursors.UpArrow;

                if (tp != null)
                {
                    // While dragging, the pointer in the lower half scrolls down one node and in
                    // the upper half scrolls up one node, so long trees can be reached.
                    int distFromBottom = tv.Height - e.Y;
                    if (distFromBottom < tv.Height / 2
                        && distFromBottom > 0)
                    {
                        if (tp.NextVisibleNode != null) tp.NextVisibleNode.EnsureVisible();
                    }
                    else if (distFromBottom > tv.Height / 2
                        && distFromBottom < tv.Height)
                        if (tp.PrevVisibleNode != null) tp.PrevVisibleNode.EnsureVisible();
                }
           }

            // Tooltips show only for leaf items (depth four and deeper); sessions, groups and list
            // nodes get none.
            if (tp == null || tp.Parent == null || (tp.Parent.Parent == null) || tp.Parent.Parent.Parent == null)
                toolTip.Active = false;
            else if (tp is ScriptNode)
            {
                toolTip.Active = true;
                toolTip.SetToolTip(this.tv, ((ScriptNode) tp).item.Payload);
            }
            else if (tp is FilterNode)
            {
                toolTip.Active = true;
                toolTip.SetToolTip(this.tv, ((FilterNode) tp).filter.GetFilter());
            }
        }

        void tv_DoubleClick(object sender, EventArgs e)
        {
            dragDrop = false;

            // DoubleClick has no coordinates, so the last position stored by MouseMove is used.
            TreeNode tp = tv.GetNodeAt(mouseX, mouseY);
            if (tp== null || tp.Parent == null || (tp.Parent.Parent == null))
                return;

            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            keyboardHook.SetOverride(true);

            string session = FindSession(tp);
            Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), session);

            if (tp is ScriptNode)
            {
                AbstractScriptItem item = ((ScriptNode) tp).item;

                item.Parent.PropertyDialog(item);
                RebuildTreeView(session);
            }
            else if (tp is FilterNode)
            {
                FilterProperties fprop = new FilterProperties(((FilterNode) tp).filter);
                if (fprop.ShowDialog() == DialogResult.OK)
                    interpreter.OnListChanged();
            }

            keyboardHook.SetOverride(false);
        }

        void tv_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                tv_RightMouseDown(sender, e);
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                tv_LeftMouseDown(sender, e);
        }

        void tv_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                tv_LeftMouseUp(sender, e);
        }

        void tv_LeftMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode tp = tv.GetNodeAt(e.X,e.Y);
            // A drag starts only on a ScriptNode at item depth; the source session is remembered
            // to decide on drop whether to move or copy.
            if (tp != null && (tp.Parent != null) && (tp.Parent.Parent != null) 
                && (tp.Parent.Parent.Parent != null) && (tp is ScriptNode))
            {
                dragDrop = true;
                dragNode = tp;
                TreeNode sessionNode = tp;
                
                while (sessionNode.Parent != null)
                    sessionNode = sessionNode.Parent;
                dragSession = sessionNode.Text;
                tv.Cursor = Cursors.Arrow;
            }
            else
                dragDrop = false;
        }

        void tv_LeftMouseUp(object sender, MouseEventArgs e)
        {
            if (dragDrop)
            {
                dragDrop = false;
                tv.Cursor = Cursors.Default;

                AbstractScriptItem item = ((ScriptNode) dragNode).item;

                TreeNode tp = tv.GetNodeAt(e.X,e.Y);
                if (tp == null)
                    return;

                TreeNode parentNode = tp;
                while (parentNode.Parent != null)
                    parentNode = parentNode.Parent;

                string dropGroup = "";

                // Determine Drop Group and Session

                if (tp is ScriptNode)
                    dropGroup = GetGroupName(tp);
                else if (tp.Parent == null)
                    return;
                else if (tp.Parent.Parent == null)
                    dropGroup = tp.Text;
                else if (tp.Parent.Parent.Parent == null)
                        dropGroup = tp.Parent.Text;
                else
                    return;

                if (dropGroup == "(filters)")
                    return;

                if (dropGroup == "(ungrouped)")
                    dropGroup = "";

                // Within a session only the group changes; across sessions a copy is added to the
                // list of the same name in the target session, and the source item stays.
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
                RebuildTreeView(FindSession(tp));
            }
        }

        void tv_RightMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode tp = tv.GetNodeAt(e.X,e.Y);
            toolTip.Active = true;
            if (tp == null || (tp.Parent == null))
                return;

            string session = FindSession(tp);
            Interpreter interpreter = (Interpreter) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), session);
            ScriptListManager scriptListManager = (ScriptListManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), session);
            GroupManager groupManager = (GroupManager) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(GroupManager), session);

            KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
            keyboardHook.SetOverride(true);
            Control c = sender as Control;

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
            
            foreach (ScriptListNode n in scriptListManager.ScriptLists)
                menuNewItem.MenuCommands.Add(new MenuCommand(n.listName));
            
            if (tp.Parent.Parent == null)
            {
                // Real groups get the full menu, "(ungrouped)" only item and group creation, and
                // "(filters)" no menu at all.
                if (tp.Text != "(ungrouped)" && tp.Text != "(filters)")
                    popup.MenuCommands.AddRange(new MenuCommand[] {menuNewItem,menuNewGroup,
                        menuShowNotes,menuEditNotes,menuEnableGroup,menuDisableGroup,menuSaveGroup,menuDeleteGroup});
                else if (tp.Text == "(ungrouped)")
                    popup.MenuCommands.AddRange(new MenuCommand[] {menuNewItem,menuNewGroup});
            }
            else if (tp.Parent.Parent.Parent == null)
                popup.MenuCommands.AddRange(new MenuCommand[]{menuNew}); // Filters
            else
                popup.MenuCommands.AddRange(new MenuCommand[] {menuProp,menuDelete});

            MenuCommand item = popup.TrackPopup(c.PointToScreen(new Point(e.X, e.Y)));

            if (item != null)
                if (item == menuNew) 
                    if (tp is FilterNode)
                    {
                        Filter filt = ((FilterNode) tp).filter.Clone("", "");
                        FilterProperties fprop = new FilterProperties(filt);

                        if (fprop.ShowDialog() == DialogResult.OK)
                        {
                            filt.AddFilter(fprop.titleText, fprop.filterText, session);
                            interpreter.OnListChanged();
                        }

                    }
                    else
                    {
                        IScriptList scriptList = scriptListManager.ListFromName(tp.Text);
                        scriptList.AddNewWithDefaults(GetGroupName(tp));
                    }
                else if (item == menuProp)
                {
                    if (tp is ScriptNode)
                    {
                        AbstractScriptItem litem = ((ScriptNode) tp).item;

                        litem.Parent.PropertyDialog(litem);
                        RebuildTreeView(session);
                    }
                    else if (tp is FilterNode)
                    {
                        FilterProperties fprop = new FilterProperties(((FilterNode) tp).filter);
                        if (fprop.ShowDialog() == DialogResult.OK)
                            interpreter.OnListChanged();
                    }
                }
                else if (item == menuDelete)
                {
                    if (tp is ScriptNode)
                        ((ScriptNode) tp).item.Parent.UnaddCommand("{" + ((ScriptNode) tp).item.Trigger + "}", "");
                    else if (tp is FilterNode)
                        ((FilterNode) tp).filter.DeleteFilter(tp.Text);
                }
                else if (menuNewItem.MenuCommands.Contains(item))
                {
                    IScriptList scriptList = scriptListManager.ListFromName(item.Text);
                    scriptList.AddNewWithDefaults(GetGroupName(tp));
                }
                else if (item == menuShowNotes)
                {
                    IViewManager viewManager = (IViewManager) GetSessionService(typeof(IViewManager));
                    viewManager.ShowScriptHelp(tp.Text, false);
                }
                else if (item == menuEditNotes)
                {
                    IViewManager viewManager = (IViewManager) GetSessionService(typeof(IViewManager));
                    viewManager.ShowScriptHelp(tp.Text, true);
                }
                else if (item == menuEnableGroup)
                    groupManager.EnableGroup(tp.Text, true);
                else if (item == menuDisableGroup)
                    groupManager.EnableGroup(tp.Text, false);
                else if (item == menuNewGroup)
                {
                    groupManager.RegisterEmptyGroup(NewGroupName(groupManager));
                    listChanged = true;
                }
                else if (item == menuSaveGroup)
                    SaveGroup(tp.Text, session);
                else if (item == menuDeleteGroup)
                    if(MessageBox.Show("Delete group '" + tp.Text + "' ?", "Confirm Delete", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK) 
                    {
                        groupManager.DeleteGroup(tp.Text, "");
                        // The node is removed at once for feedback, and the timer rebuild then
                        // syncs the tree with the group manager.
                        tv.Nodes.Remove(tp);
                        listChanged = true;
                    }
            // Every path ends here, so the override set for the menu is always cleared, whether or
            // not a command was chosen.
            keyboardHook.SetOverride(false);
        }

        private string FindSession(TreeNode tn)
        {
            TreeNode session = tn;
            while (session.Parent != null)
                session = session.Parent;
            return session.Text;
        }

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

                    // The header names the group so loading the file sets the group for the
                    // scripts that follow.
                    stream.WriteLine("#defgroup " + groupName + "\r\n"); // header
                    list.SaveScripts(groupName, stream);
                    stream.Close();
                }
        }

        void tv_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            OnKeyPress(e);
            // Keys are forwarded to KeyPress subscribers and marked handled, so the tree view's
            // own key search is suppressed.
            e.Handled=true;
        }

        public delegate void KeyPressEventHandler(object  sender, System.Windows.Forms.KeyPressEventArgs k);

        public event KeyPressEventHandler KeyPress;

        public void OnKeyPress(System.Windows.Forms.KeyPressEventArgs k) 
        {
            if (KeyPress != null) 
                KeyPress(this, k);
        }

    }
}
