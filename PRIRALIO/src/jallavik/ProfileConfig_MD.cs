/*
 * A user control for editing a meter's load-profile setup: the capture interval and the ordered
 * list of capture objects. A tree lists every object the configured meter type supports, and the
 * grid holds the chosen objects in order. Checking tree nodes adds or removes grid rows, and rows
 * can be dragged into a new order. Read and Write open a DLMS session over the COM port set in
 * sys.cfg and handle two commands in turn: 505100 for the interval, taken from the combo box, and
 * 505000 for the capture objects, taken from the grid. On Read, the objects returned by the meter
 * are loaded back into both the grid and the tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
namespace PRIRALIO.jallavik
{
    public partial class ProfileConfig_MD : UserControl
    {
        /// <summary>
        /// Kept as a plain Form; each log call casts it to Main_jallavik, so the constructor's
        /// argument type is what makes those casts succeed.
        /// </summary>
        Form main;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();
        string MeterKind = "";
        int MeterProtocol = 0;
        FormatData fs = new FormatData();
        string id = "";
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Parallel to minutesList: each entry is the minute value at the same position times 60,
        /// so index 3 means 15 minutes in both lists.
        /// </summary>
        string[] secondList = new string[6] { "60", "300", "600", "900", "1800", "3600" };
        string[] minutesList = new string[6] { "1", "5", "10", "15", "30", "60" };
        /// <summary>
        /// Row index captured on mouse-down for a drag; -1 means no row. DragOver and DragDrop
        /// compare hover and drop rows against it.
        /// </summary>
        int indexOfItemUnderMouseToDrag = -1;
        int indexOfItemUnderMouseToDrop = -1;
        /// <summary>
        /// Row that currently shows the red drop marker, or -1 for none. OnRowDragOver writes it
        /// and RowPostPaint reads it.
        /// </summary>
        int indexOfItemUnderMouseOver = -1;
        /// <summary>
        /// Area of the system drag size centred on the mouse-down point. A drag starts only once
        /// the pointer leaves it, and Empty means no drag is pending.
        /// </summary>
        Rectangle dragBoxFromMouseDown = Rectangle.Empty;	
	
        public ProfileConfig_MD(Main_jallavik m, string cmdid,bool canread, bool canwrite)
        {
            InitializeComponent();
            id = cmdid;
            main = m;
            // Read and Write are turned off here when not permitted. Their click handlers turn
            // them back on in finally, but a disabled button never raises Click.
            btnRead.Enabled = canread;
            btnWrite.Enabled = canwrite;
        }
        /// <summary>
        /// Order matters here: MeterKind must be read before LoadProfileItems builds the tree for
        /// that meter type. The fixed time row goes into the grid before any tree check can call
        /// RefreashGrid.
        /// </summary>
        private void DlmsForm_ProfileItems_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = (Application.StartupPath + "\\sys.cfg");
            MeterKind = f.ReadStrValue("Config", "MeterKind", "");
            FontSettingHelper.FontSettings(f, this);
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            LoadProfileItems();
            AddFixDataItem();
            GetLocalLanguage();
            // Unit 0 lists the interval in minutes. Any other value lists it in seconds, and the
            // label text is switched to match.
            if (CfgFile.iIntervalUnit == 0)
            {
                cbInterval.DataSource = minutesList;
                label1.Text = lang.GetLanguage("Min.");
            }
            else
            {
                cbInterval.DataSource = secondList;
                label1.Text = lang.GetLanguage("Sec.");
            }
            // Index 3 selects "15" from the minute list or "900" from the second list, so the
            // default is 15 minutes either way.
            cbInterval.SelectedIndex = 3;
        }

        #region Loded Date Section
        /// <summary>
        /// Seeds the grid with one fixed row for the time object: class 0008, OBIS 0.0.1.0.0.255,
        /// attribute 02. The tree does not check it, so it sits at the top until a read replaces
        /// the grid.
        /// </summary>
        private void AddFixDataItem()
        {
            gridProfileItems.Rows.Add();
            int i = 0;
            // The code is stored as an int, not a string. RefreashGrid compares codes through
            // ToString, so it still matches a tree tag of "1".
            gridProfileItems.Rows[i].Cells["ProfileItemCode"].Value = 1;
            gridProfileItems.Rows[i].Cells["ItemName"].Value = lang.GetLanguage("Time");
            gridProfileItems.Rows[i].Cells["ClassID"].Value = "0008";            
            gridProfileItems.Rows[i].Cells["OBIS"].Value = "0.0.1.0.0.255";
            gridProfileItems.Rows[i].Cells["Attribute"].Value = "02";
        }
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode tn in nodes)
            {
                tn.Checked = false;
                ClearAllChecked(tn.Nodes);
            }
        }
        /// <summary>
        /// Rebuilds the grid and the tree checks from a 505000 read reply. The grid is cleared
        /// first, so the fixed time row survives only if the meter reports it and ProfileItems
        /// knows it. Reply entries with no ProfileItems match are dropped without any message.
        /// </summary>
        private void ShowChannelItems(string data, TreeView treeAllProfileItems, DataGridView gridProfileItems)
        {
            ClearAllChecked(treeAllProfileItems.Nodes);
            gridProfileItems.Rows.Clear();
            string itemName = "";
            // The first four hex characters are skipped as a header. The rest is read as fixed
            // 36-character entries, and any leftover shorter than 36 characters is ignored by the
            // integer division.
            string d = data.Substring(4, data.Length - 4);
            string[] ret = new string[d.Length / 36];
            for (int j = 0; j < ret.Length; j++)
            {
                string tt = d.Substring(j * 36, 36);              
                // Offsets follow the entry layout built in GetChannelDataString. The OBIS value's
                // 12 hex characters start after "020412" plus the 4-character class and "0906"
                // (6+4+4 = 14). The attribute starts after the OBIS and "0F" (26+2 = 28).
                string attribute = tt.Substring(28, 2);
                tt = tt.Substring(14, 12);
                string sql = "Select * From ProfileItems Where OBIS='{0}' And Attribute='{1}'";
                // The hex OBIS is converted back to dotted form before the lookup. The attribute
                // is compared as the raw two hex characters, so the table must store it the same
                // way.
                sql = string.Format(sql, (fs.StringToOBIS(tt) ?? "").Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {                    
                    string item = dt.Rows[0]["Item"].ToString();
                    gridProfileItems.Rows.Add();
                    // The row is added before SetTreeItemsCheck. The check fires AfterCheck and
                    // then RefreashGrid, which finds the row already present by its code and does
                    // not add a second copy.
                    int g = gridProfileItems.Rows.Count - 1;
                    gridProfileItems.Rows[g].Cells["ProfileItemCode"].Value = item;
                    // Prefers the short-name text resource. If the lookup returns nothing or
                    // returns the key itself, it falls back to the long-name resource for the same
                    // item number.
                    itemName = lang.GetLanguage("proFileItem_Single"+dt.Rows[0]["Item"].ToString());
                    if (string.IsNullOrEmpty(itemName) || itemName.Equals("proFileItem_Single" + dt.Rows[0]["Item"].ToString()))
                        itemName = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    gridProfileItems.Rows[g].Cells["ItemName"].Value = itemName;
                    gridProfileItems.Rows[g].Cells["ClassID"].Value = dt.Rows[0]["ClassID"].ToString();
                    gridProfileItems.Rows[g].Cells["OBIS"].Value = dt.Rows[0]["OBIS"].ToString();
                    gridProfileItems.Rows[g].Cells["Attribute"].Value = dt.Rows[0]["Attribute"].ToString();
                    SetTreeItemsCheck(treeAllProfileItems.Nodes, item);
                }
            }
        }
        /// <summary>
        /// Checks every level-1 node whose Tag equals the given code, not just the first one.
        /// Checks set from code fire AfterCheck with a non-user action, so nothing cascades, but
        /// the grid is resynced each time.
        /// </summary>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1)
                {
                    if (tn.Tag.ToString() == tag)
                    {
                        tn.Checked = true;
                    }
                }
                SetTreeItemsCheck(tn.Nodes, tag);
            }
        }
        /// <summary>
        /// Builds a two-level tree: a single "All" root at level 0 and one level-1 child per
        /// profile item of this meter type, in the view's Index order. Only level-1 nodes carry a
        /// code in Tag, and the check and refresh routines act only on them.
        /// </summary>
        private void LoadProfileItems()
        {
            TreeNode node1 = new TreeNode();
            node1.Text = "All";
            treeAllProfileItems.Nodes.Add(node1);
            string sql = "Select * From View_MeterProfileItems Where MeterType='{0}' Order By [Index]";
            sql = string.Format(sql, (MeterKind ?? "").Replace("'", "''"));
            DataTable dt = database.GetTable(sql);
            string itemName = "";
            foreach (DataRow dr in dt.Rows)
            {
                string kind = dr["Kind"].ToString();                
                string obis = dr["OBIS"].ToString();                
                TreeNode node2 = new TreeNode();
                
                itemName = lang.GetLanguage("proFileItem_Single" + dr["Item"].ToString());
                if (string.IsNullOrEmpty(itemName) || itemName.Equals("proFileItem_Single" + dr["Item"].ToString()))
                    itemName = lang.GetLanguage("proFileItem" + dr["Item"].ToString());
                // The text has the form name[obis]. RefreashGrid recovers the name by splitting on
                // '[', so a '[' inside a translated name would cut the grid name short.
                node2.Text = itemName + "[" + obis + "]";
                node2.Tag = dr["ProfileItemCode"].ToString();
                node1.Nodes.Add(node2);
            }
            treeAllProfileItems.Nodes[0].TreeView.ExpandAll();
        }
        /// <summary>
        /// Encodes each grid row, in display order, as one capture-object structure in hex:
        /// "020412" + class + "0906" + OBIS hex + "0F" + attribute + "120000". For the time row
        /// that is 6+4+4+12+2+2+6 = 36 characters. The loop below then cuts the data back into
        /// 36-character pieces and joins them with '&amp;'. A class that is not exactly 4 hex
        /// characters, or an attribute that is not exactly 2, shifts every later cut. An empty grid
        /// returns an empty string.
        /// </summary>
        public string GetChannelDataString(DataGridView gridProfileItems)
        {
            string data = "";
            data = "";
            foreach (DataGridViewRow dgvr in gridProfileItems.Rows)
            {
                string dt = "020412" + dgvr.Cells["ClassID"].Value.ToString() +
                    "0906" +fs.OBISToString(dgvr.Cells["OBIS"].Value.ToString()) + "0F" +
                    dgvr.Cells["Attribute"].Value.ToString() + "120000";
                data += dt;                
            }
            string ret_data = string.Empty;
            for (int j = 0; j < data.Length / 36; j++)
                ret_data += data.Substring(j * 36, 36) + "&";            
            if (ret_data.Length > 0)
                ret_data = ret_data.Substring(0, ret_data.Length - 1);
            return ret_data;
        }
        #endregion
      

        #region TreeView Section
        /// <summary>
        /// Cascading runs only for mouse clicks and keyboard ticks. Checks set from code raise
        /// this event with another action, so they do not cascade again, but each one still
        /// resyncs the grid.
        /// </summary>
        private void treeAllProfileItems_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Mouse or keyboard checks cascade. Checking a node checks all its descendants.
            // Unchecking one unchecks its descendants and every ancestor. Checking every child
            // does not re-check the parent. Without this action filter, unchecking "All" from code
            // would cascade down and clear every sibling.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                if (e.Node.Checked)
                {
                    setChildNodeCheckedState(e.Node, true);
                }
                else
                {
                    setChildNodeCheckedState(e.Node, false);                                        
                    if (e.Node.Parent != null)
                    {
                        setParentNodeCheckedState(e.Node, false);
                    }
                }
            }
            // Runs on every check change, including those set from code. Checking "All" with N
            // children therefore triggers N+1 refreshes, each a full tree walk.
            RefreashGrid(treeAllProfileItems.Nodes);
        }
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNodeCollection nodes = currNode.Nodes;
            if (nodes.Count > 0)
                foreach (TreeNode tn in nodes)
                {
                    tn.Checked = state;
                    setChildNodeCheckedState(tn, state);
                } 
        }
        /// <summary>
        /// Walks up from the node, setting each ancestor up to the root. The caller only reaches
        /// this when the node has a parent.
        /// </summary>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNode parentNode = currNode.Parent;
            parentNode.Checked = state;
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }
        }
        /// <summary>
        /// Brings the grid in line with the level-1 checks. A checked node whose code has no row
        /// gets one appended at the end, so new rows appear in the order they were checked. An
        /// unchecked node removes the first row with its code. Rows whose code matches no node are
        /// never touched here.
        /// </summary>
        private void RefreashGrid(TreeNodeCollection nodes)
        {            
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1)
                {
                     if(tn.Checked)
                     {
                         bool bAdded = false;
                         foreach (DataGridViewRow dgvr in gridProfileItems.Rows)
                         {
                             if (tn.Tag.ToString() == dgvr.Cells["ProfileItemCode"].Value.ToString())
                             {                                 
                                 bAdded = true;
                                 break;
                             }
                         }
                         if (!bAdded)
                         {
                             gridProfileItems.Rows.Add();
                             int g = gridProfileItems.Rows.Count - 1;
                             gridProfileItems.Rows[g].Cells["ProfileItemCode"].Value = tn.Tag;
                             string[] text = tn.Text.Split(new Char[] { '[' });
                             string itemName = text[0];
                             gridProfileItems.Rows[g].Cells["ItemName"].Value = itemName;
                             string sql = "Select * From ProfileItems Where Item={0}";
                             sql = string.Format(sql, tn.Tag);
                             // Class, OBIS and attribute come from ProfileItems by item number,
                             // with the tag inserted unquoted. Rows[0] assumes the table has a row
                             // for every tag; if it has none, Rows[0] throws after the grid row
                             // has already been added.
                             DataTable dt = database.GetTable(sql);
                             gridProfileItems.Rows[g].Cells["ClassID"].Value = dt.Rows[0]["ClassID"].ToString();
                             gridProfileItems.Rows[g].Cells["OBIS"].Value = dt.Rows[0]["OBIS"].ToString();
                             gridProfileItems.Rows[g].Cells["Attribute"].Value = dt.Rows[0]["Attribute"].ToString();
                         }
                     } 
                     else
                     {
                         // The loop breaks right after Remove, which is what keeps it from going
                         // on over a collection that has just changed.
                         foreach (DataGridViewRow dgvr in gridProfileItems.Rows)
                         {
                             if (tn.Tag.ToString() == dgvr.Cells["ProfileItemCode"].Value.ToString())
                             {
                                 gridProfileItems.Rows.Remove(dgvr);
                                 break;
                             }
                         }
                     }
                }
                RefreashGrid(tn.Nodes);
            }
        }
        #endregion

        #region DataGridView
        /// <summary>
        /// Writes 1-based position numbers into the Index column. It runs on every row add and
        /// remove and after each drop, so the numbers always follow the current display order.
        /// </summary>
        private void ModifyIndex()
        {
            int i = 1;
            foreach (DataGridViewRow dgvr in gridProfileItems.Rows)
            {
                dgvr.Cells["Index"].Value = i.ToString();
                i++;
            }
        }
        #endregion

        #region DataGridView Background
        private void gridProfileItems_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            ModifyIndex();
        }

        private void gridProfileItems_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            ModifyIndex();
        }
        #endregion

        #region DataGridView Drag And Drop
        /// <summary>
        /// A drag can start only from a data cell. Presses on headers or empty space return early
        /// and leave the previous drag box in place.
        /// </summary>
        private void gridProfileItems_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTestInfo = gridProfileItems.HitTest(e.X, e.Y);
            if (hitTestInfo.Type != DataGridViewHitTestType.Cell)
                return;
            indexOfItemUnderMouseToDrag = hitTestInfo.RowIndex;
            if (indexOfItemUnderMouseToDrag > -1)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        private void gridProfileItems_MouseUp(object sender, MouseEventArgs e)
        {
            dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Starts the drag only while the left button is held and the pointer has left the drag
        /// box. DoDragDrop blocks until the drop ends, and then the marker is cleared.
        /// </summary>
        private void gridProfileItems_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;
            if (dragBoxFromMouseDown == Rectangle.Empty || dragBoxFromMouseDown.Contains(e.X, e.Y))
                return;

            if (indexOfItemUnderMouseToDrag < 0)
                return;
            DataGridViewRow rowToMove = gridProfileItems.Rows[indexOfItemUnderMouseToDrag];
            DragDropEffects dragDropEffect = gridProfileItems.DoDragDrop(rowToMove, DragDropEffects.All);
            OnRowDragOver(-1);
        }

        private void gridProfileItems_DragOver(object sender, DragEventArgs e)
        {
            Point cp = gridProfileItems.PointToClient(new Point(e.X, e.Y));
            DataGridView.HitTestInfo hitTestInfo = gridProfileItems.HitTest(cp.X, cp.Y);
            // The target row cannot be the dragged row itself or a non-cell area. The red marker
            // is shown at the top of any other row under the pointer.
            if (hitTestInfo.Type != DataGridViewHitTestType.Cell || hitTestInfo.RowIndex == indexOfItemUnderMouseToDrag)
            {
                e.Effect = DragDropEffects.None;
                OnRowDragOver(-1);
            }
            else
            {
                e.Effect = DragDropEffects.Move;
                OnRowDragOver(hitTestInfo.RowIndex);
            }
        }

        /// <summary>
        /// Moves the dragged row by removing it and inserting it at the target index. With rows
        /// A,B,C: dragging C (2) onto A (0) gives C,A,B. Dragging A (0) onto C (2) gives B,C,A. A
        /// drop on the row just below the dragged one is refused, as is one on a non-cell area.
        /// </summary>
        private void gridProfileItems_DragDrop(object sender, DragEventArgs e)
        {
            Point cp = gridProfileItems.PointToClient(new Point(e.X, e.Y));
            DataGridView.HitTestInfo hitTestInfo = gridProfileItems.HitTest(cp.X, cp.Y);            
            if (hitTestInfo.Type != DataGridViewHitTestType.Cell || hitTestInfo.RowIndex == indexOfItemUnderMouseToDrag + 1)
                return;
            indexOfItemUnderMouseToDrop = hitTestInfo.RowIndex;
            DataGridViewRow rowToMove = gridProfileItems.Rows[indexOfItemUnderMouseToDrag];
            gridProfileItems.Rows.RemoveAt(indexOfItemUnderMouseToDrag);
            gridProfileItems.Rows.Insert(indexOfItemUnderMouseToDrop, rowToMove);
            // Focuses the moved row through column 0, the visible Index column; a hidden column
            // could not be made the current cell.
            gridProfileItems.CurrentCell = gridProfileItems.Rows[indexOfItemUnderMouseToDrop].Cells[0];
            ModifyIndex();
        }
        #endregion

        #region DataGridView Other Section
        private void gridProfileItems_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex == indexOfItemUnderMouseOver)
                e.Graphics.FillRectangle(Brushes.Red, e.RowBounds.X, e.RowBounds.Y, e.RowBounds.Width, 2);
        }

        /// <summary>
        /// Repaints only the row losing the marker and the row gaining it, and does nothing when
        /// the hovered row has not changed. Passing -1 clears the marker.
        /// </summary>
        private void OnRowDragOver(int rowIndex)
        {
            if (indexOfItemUnderMouseOver == rowIndex)
                return;
            int index_old = indexOfItemUnderMouseOver;
            indexOfItemUnderMouseOver = rowIndex;
            if (index_old > -1)
                gridProfileItems.InvalidateRow(index_old);			// invoke RowPostPaint
            if (rowIndex > -1)
                gridProfileItems.InvalidateRow(rowIndex);			// invoke RowPostPaint
        }

        #endregion

       
        private void label2_Click(object sender, EventArgs e)
        {

        }

        #region Local Language
        /// <summary>
        /// Replaces the design-time Chinese texts with text resources for the current language.
        /// Columns that stay hidden (code, class, attribute) keep their design-time headers.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("DlmsCmd505000");
            lbAllObject.Text = lang.GetLanguage("AllObject");
            lbMeterObject.Text = lang.GetLanguage("MeterObject");
            //DataGrid            
            gridProfileItems.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            gridProfileItems.Columns["ItemName"].HeaderText = lang.GetLanguage("MeterObject");
            gridProfileItems.Columns["OBIS"].HeaderText = lang.GetLanguage("OBIS");
            lbInterval.Text = lang.GetLanguage("Interval");
            btnRead.Text = lang.GetLanguage("Read");
            btnWrite.Text = lang.GetLanguage("Write");
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {          
        }
        #region Read Write
        /// <summary>
        /// Opens a session with COM, address and password settings from sys.cfg (COM1, 1200 baud
        /// and primary address 17 if they are missing). It then reads command 505100 into the
        /// interval box and command 505000 into the grid and tree. A failed handshake stops
        /// everything. A missing command row or a failed read skips only that command.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMNum = f.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            Protocol.Protocol pt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pt.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = f.ReadStrValue("Config", "MeterNo", "");
            string MeterPriAddr = f.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = f.ReadStrValue("Config", "MeterAddr", "");
            string PSWord = f.ReadStrValue("Config", "Password", "");
            pt.SetCom(COMNum, BaudRate);
            pt.SetPara(MeterPriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pt.Password = PSWord;
            pt.HLSkey = null;
            pt.SleeppingTime = SleeppingTime;
            pt.WaittingTime = WaittingTime;
            string errString = "";
            FormatData fd = new FormatData();            
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    btnRead.Enabled = false;
                    (main as Main_jallavik).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                    if (pt.ShakingHand(ref errString)==false)
                    {
                        (main as Main_jallavik).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                            "(" + pt.ReturnErrorInfo + ")\r");
                        dlg.ErrorDlg(lang.GetLanguage(errString));
                        return;
                    }
                    (main as Main_jallavik).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");                    
                    string cmd = string.Empty;
                    string meterItemCmd = string.Empty;                    
                    int i = 0;
                    for (i = 0; i < 2; i++)
                    {                        
                        // Lets the form repaint the log between the two commands. The button is
                        // already disabled, so a second click cannot start another read.
                        Application.DoEvents();
                        int g = 0;
                        switch (i)
                        {
                            case 0:
                                g = 505100;
                                (main as Main_jallavik).WriteLogInRichedit(Color.Black, 
                                     lang.GetLanguage("DlmsCmd505100")+ "......");
                                break;
                            case 1:
                                g = 505000;
                                (main as Main_jallavik).WriteLogInRichedit(Color.Black,
                                    lang.GetLanguage("DlmsCmd505000") + "......");
                                break;
                        }
                        cmd = "Select * From Command_DLMS Where CmdID={0}";
                        cmd = string.Format(cmd, g);
                        DataTable dt = database.GetTable(cmd);
                        if (dt.Rows.Count == 0)
                            continue;
                        string Units = "";
                        Int32 scaler = 0;
                        // The dotted OBIS from Command_DLMS is turned into 6 hex bytes, so
                        // "0.0.1.0.0.255" becomes "0000010000FF". Class + OBIS hex + attribute
                        // then forms the request passed to pt.MeterCmd.
                        cmd = dt.Rows[0]["Obis"].ToString();
                        int CmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                        string[] fields = cmd.Split('.');
                        cmd = "";
                        for (int j = 0; j < fields.Length; j++)
                            cmd += Convert.ToByte(fields[j]).ToString("X2");
                        meterItemCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                        scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                        Units = dt.Rows[0]["DataUnits"].ToString();
                        #region Get From Meter
                        string t_ClassID=dt.Rows[0]["ClassID"].ToString();
                        // DLMS classes 3 and 4 keep their scaler and unit in attribute 3. When the
                        // command reads attribute "0200", attribute "0300" is read first and its
                        // "scaler,unit" reply replaces the table's scaler and units.
                        if ((t_ClassID == "0003" || t_ClassID == "0004") &&
                                 dt.Rows[0]["Attribute"].ToString() == "0200")
                        {
                            pt.MeterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + "0300";
                            cmd = pt.Read();
                            if (cmd == "" || cmd == null)
                            {
                                (main as Main_jallavik).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                            "(" + pt.ReturnErrorInfo + ")\r");
                                continue;
                            }
                            cmd = fd.GetDetailData_DLMS(cmd);
                            string[] rr = cmd.Split(',');
                            scaler = Convert.ToInt16(rr[0]);
                            Units = fd.GetDlmsUnit(Convert.ToByte(rr[1]));                                
                        }
                        #endregion
                        pt.MeterCmd = meterItemCmd;                            
                        cmd = pt.Read();
                        if (cmd == "" || cmd == null)
                        {
                            (main as Main_jallavik).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + pt.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        (main as Main_jallavik).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                // The interval reply is scaled, converted to Int16 and looked up
                                // among the combo box strings. A value not in the list gives
                                // IndexOf -1, which clears the selection.
                                Int16 IntervalValue = Convert.ToInt16(
                                         fd.GetDetailDataWithScalerAndUnit(CmdID, cmd,
                                         scaler, ""));
                                
                                cbInterval.SelectedIndex = cbInterval.Items.IndexOf(IntervalValue.ToString());
                                break;
                            case 1:
                                ShowChannelItems(cmd, treeAllProfileItems, gridProfileItems);
                                break;
                        }
                    }
                }
                finally
                {
                    // Runs on every exit path, including the early return after a failed
                    // handshake, so the port is closed and the button and cursor are always
                    // restored.
                    pt.ResetMeter();
                    pt.CloseCom();
                    this.Cursor = Cursors.Default;                    
                    btnRead.Enabled = true;
                }
                
            
        }

        /// <summary>
        /// Writes the selected interval text, then the grid as capture objects, each through the
        /// Command_DLMS row's data type and write mode. More than 24 rows, counting the time row,
        /// is refused before any port is opened. A failed write is logged and the next command
        /// still runs.
        /// </summary>
        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (gridProfileItems.Rows.Count > 24)
            {
                dlg.ErrorDlg(lang.GetLanguage("Max24Channel"));
                return;
            }
            #region 
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMNum = f.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            Protocol.Protocol pt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pt.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = f.ReadStrValue("Config", "MeterNo", "");
            string MeterPriAddr = f.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = f.ReadStrValue("Config", "MeterAddr", "");
            string PSWord = f.ReadStrValue("Config", "Password", "");
            pt.SetCom(COMNum, BaudRate);
            pt.SetPara(MeterPriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pt.Password = PSWord;
            pt.HLSkey = null;
            pt.SleeppingTime = SleeppingTime;
            pt.WaittingTime = WaittingTime;
            string errString = "";
            FormatData fd = new FormatData();
            #endregion
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWrite.Enabled = false;
                (main as Main_jallavik).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (pt.ShakingHand(ref errString) == false)
                {
                    (main as Main_jallavik).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + pt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errString));
                    return;
                }
                (main as Main_jallavik).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string meterItemCmd = string.Empty;
                string data = string.Empty;
                int i = 0;
                for (i = 0; i < 2; i++)
                {
                    Application.DoEvents();
                    int g = 0;
                    switch (i)
                    {
                        case 0:
                            g = 505100;
                            (main as Main_jallavik).WriteLogInRichedit(Color.Black,
                                 lang.GetLanguage("DlmsCmd505100") + "......");
                            // The interval is sent as the combo box text, taken from whichever
                            // list is loaded: minutes or seconds.
                            data = cbInterval.Text;
                            break;
                        case 1:
                            g = 505000;
                            (main as Main_jallavik).WriteLogInRichedit(Color.Black,
                                lang.GetLanguage("DlmsCmd505000") + "......");
                            // The grid order at this moment becomes the capture order written to
                            // the meter, so drag reordering has an effect only through this call.
                            data = GetChannelDataString(gridProfileItems);
                            break;
                    }
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, g);
                    DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0)
                        continue;
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] fields = cmd.Split('.');
                    cmd = "";
                    for (int j = 0; j < fields.Length; j++)
                        cmd += Convert.ToByte(fields[j]).ToString("X2");
                    meterItemCmd = dt.Rows[0]["ClassID"].ToString() + cmd +
                        dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the command row tells the protocol whether to do a set or an
                    // action for this object.
                    pt.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    pt.MeterCmd = meterItemCmd;
                    pt.WriteData = fd.PackDlmsFormatData(data,DataType);
                    Boolean bRet = pt.Write();
                    if (!bRet)
                        (main as Main_jallavik).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                            "(" + pt.ReturnErrorInfo + ")\r");
                    else
                        (main as Main_jallavik).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Same cleanup as in Read: the meter session and the port are closed even when the
                // handshake fails and the method returns early.
                pt.ResetMeter();
                pt.CloseCom();
                this.Cursor = Cursors.Default;                
                btnWrite.Enabled = true;
            }
        }
        #endregion
    }
}
