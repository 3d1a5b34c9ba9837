/*
 * Drives the window as a user would, through its named controls: selecting tree nodes, focusing
 * grid rows, typing into editors, and clicking buttons and the context menu. Each test then checks
 * the grid's DataTable, the editors and the SystemVariable cache. Each test starts a new window
 * with Harness.Start and routes every control action through Harness, so it runs on the UI thread.
 * A system node is selected before its rows are focused. Edits made in the editors are expected to
 * reach the row when the focus moves or Enter is pressed.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using PublicVariable;
using SystemVariable;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The window jobs, driven through the controls InitializeComponent names.
    /// </summary>
    public class WindowTests
    {
        static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        static string Shown(GridControl grid, string blmc, string column)
        {
            // First throws when no row has the name; FormattedValue is the text the grid displays,
            // not the stored value.
            DataGridViewRow vRow = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["blmc"].Value.ToString() == blmc);
            return vRow.Cells[column].FormattedValue.ToString();
        }

        [Fact]
        public void OpenListsTheServersSystemsBetweenTheRoots()
        {
            MainForm vForm = Start();
            TreeList vTree = Find<TreeList>(vForm, "treeList_SystemVariable");
            // Two roots, with the server's systems under the first one in the server's order.
            Assert.Equal(new[] { "公用参数", "全局变量" }, Texts(vTree.Nodes));
            Assert.Equal(new[] { "测试系统一", "测试系统二", "离线系统" }, Texts(vTree.Nodes[0].Nodes));
        }

        [Fact]
        public void SelectSystemShowsUserGroupsAndVariables()
        {
            MainForm vForm = Start();
            // Selecting a system fills the user label, the group combo and the title, and binds
            // the grid to that system's variables in stored order.
            Select(vForm, "测试系统一");
            Assert.Equal("测试员", Find<LabelControl>(vForm, "labelControl_yhmch").Text);
            Assert.Equal(new[] { "admin", "ops" }, Find<ComboBoxEdit>(vForm, "comboBoxEdit_YHZ").Properties.Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal("管理员组", Find<LabelControl>(vForm, "labelControl_Title").Text);
            DataTable vTable = Grid(vForm);
            Assert.Equal(new[] { "HOST", "LOGINUSER", "ALIAS", "MIDDLE", "GHOST", "REGION", "FLAGS" }, vTable.Rows.Cast<DataRow>().Select(r => r["blmc"].ToString()));
            GridControl vGrid = Find<GridControl>(vForm, "gridControl_SystemVariable");
            Assert.Equal("变量名", vGrid.Columns["blmc"].HeaderText);
            // Shown compares displayed text, so these lines check the formatting that turns stored
            // codes into words.
            Assert.Equal("是", Shown(vGrid, "HOST", "sfxs"));
            Assert.Equal("否", Shown(vGrid, "HOST", "cdbt"));
            Assert.Equal("公用", Shown(vGrid, "HOST", "lx"));
            Assert.Equal("下拉框", Shown(vGrid, "REGION", "xsms"));
            // The second visit shows the cached table.
            Select(vForm, "全局变量");
            Select(vForm, "测试系统一");
            // Assert.Same requires the very same DataTable object to be bound again, not a
            // reloaded copy.
            Assert.Same(vTable, Grid(vForm));
        }

        [Fact]
        public void GlobalNodeListsTheHostsPropertiesReadOnly()
        {
            MainForm vForm = Start();
            Select(vForm, "全局变量");
            GridControl vGrid = Find<GridControl>(vForm, "gridControl_PublicVariable");
            // The global properties are shown read-only, and Add and Delete are disabled on this
            // node.
            Assert.True(vGrid.Visible);
            Assert.Equal(User, ((DataTable)vGrid.DataSource).Rows.Find("USERNAME")["value"]);
            Assert.Equal("属性名", vGrid.Columns["key"].HeaderText);
            Assert.True(vGrid.Columns["value"].ReadOnly);
            Assert.False(Find<SimpleButton>(vForm, "simpleButton_Add").Enabled);
            Assert.False(Find<SimpleButton>(vForm, "simpleButton_Delete").Enabled);
        }

        [Fact]
        public void SelectRowFillsTheEditorsAndLocksAPublicRow()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            // Focusing a row copies its fields into the editors; ALIAS's value shows as the stored
            // $MIDDLE, not the resolved text.
            Focus(vForm, "ALIAS");
            Assert.Equal("ALIAS", Find<TextEdit>(vForm, "textEdit_blmc").Text);
            Assert.Equal("主机别名", Find<TextEdit>(vForm, "textEdit_blbt").Text);
            Assert.Equal("VARCHAR", Find<ComboBoxEdit>(vForm, "comboBoxEdit_DataType").Text);
            Assert.True(Find<CheckEdit>(vForm, "checkEdit_xs").Checked);
            Assert.False(Find<CheckEdit>(vForm, "checkEdit_Menu").Checked);
            Assert.False(Find<CheckEdit>(vForm, "checkEdit_FormTitle").Checked);
            Assert.Equal("$MIDDLE", Find<ComboBoxEdit>(vForm, "comboBoxEdit_VALUE").Text);
            Assert.Equal("一般手工录入", Find<ComboBoxEdit>(vForm, "comboBoxEdit_XSMS").Text);
            Focus(vForm, "HOST");
            // HOST is a public row: its default is shown, and the name editor and Delete are
            // disabled, so it cannot be renamed or removed.
            Assert.Equal("localhost", Find<ComboBoxEdit>(vForm, "comboBoxEdit_MRZ").Text);
            Assert.False(Find<TextEdit>(vForm, "textEdit_blmc").Enabled);
            Assert.False(Find<SimpleButton>(vForm, "simpleButton_Delete").Enabled);
        }

        [Fact]
        public void AddAppendsAndFocusesAPrivateRow()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            // Add appends a row with lx 0, a 32-character name and default title and type, focuses
            // it, and enables the name editor and Delete.
            Click(vForm, "simpleButton_Add");
            DataTable vTable = Grid(vForm);
            DataRow vNew = vTable.Rows[vTable.Rows.Count - 1];
            Assert.Equal(32, vNew["blmc"].ToString().Length);
            Assert.Equal("变量标题", vNew["blbt"]);
            Assert.Equal("VARCHAR", vNew["sjlx"]);
            Assert.Equal("0", vNew["lx"]);
            Assert.Equal(vTable.Rows.Count - 1, ((GridView)Find<GridControl>(vForm, "gridControl_SystemVariable").MainView).FocusedRowHandle);
            Assert.Equal(vNew["blmc"], Find<TextEdit>(vForm, "textEdit_blmc").Text);
            Assert.True(Find<TextEdit>(vForm, "textEdit_blmc").Enabled);
            Assert.True(Find<SimpleButton>(vForm, "simpleButton_Delete").Enabled);
        }

        [Fact]
        public void EditedPrivateRowIsWrittenWhenFocusMoves()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            Click(vForm, "simpleButton_Add");
            Ui(delegate
            {
                // These edits change only the editors; moving the focus to HOST afterwards is what
                // is expected to write them to the row and to the cache.
                Find<TextEdit>(vForm, "textEdit_blmc").Text = "NEWVAR";
                Find<TextEdit>(vForm, "textEdit_blbt").Text = "新变量";
                Find<ComboBoxEdit>(vForm, "comboBoxEdit_DataType").Text = "NUMBER";
                Find<CheckEdit>(vForm, "checkEdit_Menu").Checked = false;
                Find<CheckEdit>(vForm, "checkEdit_xs").Checked = false;
            });
            Focus(vForm, "HOST");
            DataRow vRow = Row(vForm, "NEWVAR");
            Assert.Equal("新变量", vRow["blbt"]);
            Assert.Equal("NUMBER", vRow["sjlx"]);
            // The flags are stored as the strings 0 and 1, and jmbtxs comes out as 1 although its
            // box was not touched.
            Assert.Equal("0", vRow["cdbt"]);
            Assert.Equal("0", vRow["sfxs"]);
            Assert.Equal("1", vRow["jmbtxs"]);
            // FindRow reads the SystemVariable cache, so the edit has to reach beyond the grid's
            // table.
            Assert.Equal("新变量", SystemVariable.SystemVariable.GetIntance().FindRow("1", "NEWVAR", "T1")["blbt"]);
        }

        [Fact]
        public void ValueAndDefaultAreStoredOnEnter()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            Click(vForm, "simpleButton_Add");
            DataTable vTable = Grid(vForm);
            DataRow vNew = vTable.Rows[vTable.Rows.Count - 1];
            // The MRZ box stores its text as the row's value; an empty value falls back to it.
            Enter(vForm, "comboBoxEdit_MRZ", "d1");
            Assert.Equal("d1", vNew["value"]);
            Enter(vForm, "comboBoxEdit_VALUE", "v1");
            Assert.Equal("v1", vNew["value"]);
            // Trace: the default is d1; typing v1 sets the value to v1, and pressing Enter on an
            // empty value box sets it back to d1.
            Enter(vForm, "comboBoxEdit_VALUE", "");
            Assert.Equal("d1", vNew["value"]);
        }

        [Fact]
        public void ListModeFillsTheValuesFromTheDataObject()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            // REGION is in list mode: its data object's name fills the QZBDS box, the object's
            // values fill the value list, and the first value is picked and stored.
            Focus(vForm, "REGION");
            ComboBoxEdit vValue = Find<ComboBoxEdit>(vForm, "comboBoxEdit_VALUE");
            Assert.Equal("RegionList", Find<ComboBoxEdit>(vForm, "comboBoxEdit_QZBDS").Text);
            Assert.Equal(new[] { "华东", "华北" }, vValue.Properties.Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal("华东", vValue.Text);
            Assert.Equal("华东", Row(vForm, "REGION")["value"]);
            // Index 2 of the mode box is stored as the string 2, and changing the mode leaves the
            // stored value as it was.
            Ui(delegate { Find<ComboBoxEdit>(vForm, "comboBoxEdit_XSMS").SelectedIndex = 2; });
            Assert.Equal("2", Row(vForm, "REGION")["xsms"]);
            Assert.Equal("华东", Row(vForm, "REGION")["value"]);
            // Picks the second value, 华北, which is stored and must survive the next two focus
            // changes.
            Ui(delegate { vValue.SelectedIndex = 1; });
            // A typed row reached from a list-mode row shows and keeps its value.
            Focus(vForm, "MIDDLE");
            Assert.Equal("$HOST", vValue.Text);
            // Moving on writes MIDDLE back; its value must still be $HOST, not a list item left
            // over in the shared value box.
            Focus(vForm, "HOST");
            Assert.Equal("$HOST", Row(vForm, "MIDDLE")["value"]);
            // Coming back, the list shows the row's own pick, not the first value.
            Focus(vForm, "REGION");
            Assert.Equal("华北", vValue.Text);
            Assert.Equal("华北", Row(vForm, "REGION")["value"]);
        }

        [Fact]
        public void DeleteRemovesThePrivateRowFromGridAndCache()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            Click(vForm, "simpleButton_Add");
            DataTable vTable = Grid(vForm);
            // The added row is in the cache at once, under system 1 and key T1; Delete must remove
            // it from both the grid's table and the cache.
            string vName = vTable.Rows[vTable.Rows.Count - 1]["blmc"].ToString();
            Assert.NotNull(SystemVariable.SystemVariable.GetIntance().FindRow("1", vName, "T1"));
            Click(vForm, "simpleButton_Delete");
            Assert.Null(Row(vForm, vName));
            Assert.Null(SystemVariable.SystemVariable.GetIntance().FindRow("1", vName, "T1"));
        }

        [Fact]
        public void SaveWritesTheFileThatTheNextStartReads()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            Focus(vForm, "HOST");
            // Enter stores the value in the row, and the hidden Save button writes the file.
            Enter(vForm, "comboBoxEdit_VALUE", "saved");
            Click(vForm, "simpleButton_Save");
            // A name only the local file holds shows that the next start does not ask the server.
            File.WriteAllText(UserFile, File.ReadAllText(UserFile).Replace("<XTMC>测试系统二</XTMC>", "<XTMC>本地系统</XTMC>"));
            // Start(true) keeps the edited file. The second system now shows the local name, and
            // HOST reads back saved through both the API and the grid.
            vForm = Start(true);
            Assert.Equal(new[] { "测试系统一", "本地系统", "离线系统" }, Texts(Find<TreeList>(vForm, "treeList_SystemVariable").Nodes[0].Nodes));
            Assert.Equal("saved", vForm.getValueByName("HOST", "1", "T1"));
            Select(vForm, "测试系统一");
            Assert.Equal("saved", Row(vForm, "HOST")["value"]);
        }

        [Fact]
        public void CloseSavesAndHides()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            // Cancel is expected to save and hide the window. Close after Show must save again and
            // leave the form undisposed, so closing only hides it.
            Click(vForm, "simpleButton_Cancel");
            Assert.False(vForm.Visible);
            Assert.Contains("HOST", File.ReadAllText(UserFile));
            File.Delete(UserFile);
            Ui(delegate
            {
                vForm.Show();
                vForm.Close();
            });
            Assert.False(vForm.Visible);
            Assert.False(vForm.IsDisposed);
            Assert.Contains("HOST", File.ReadAllText(UserFile));
        }

        [Fact]
        public void PickingAnotherGroupStoresItForTheSystem()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            // Picking index 1, the group ops, writes the group name and title into the system row,
            // the title label and the global YHZMC property.
            Ui(delegate { Find<ComboBoxEdit>(vForm, "comboBoxEdit_YHZ").SelectedIndex = 1; });
            DataRow vSystem = SystemVariable.SystemVariable.GetIntance().FindSystemTableRow("T1");
            Assert.Equal("ops", vSystem["yhzname"]);
            Assert.Equal("运维组", vSystem["yhzbt"]);
            Assert.Equal("运维组", Find<LabelControl>(vForm, "labelControl_Title").Text);
            Assert.Equal("ops", GlobalProperty.GetInstance().GetPropertyValue("YHZMC"));
        }

        [Fact]
        public void RefreshReloadsFromTheServer()
        {
            MainForm vForm = Start();
            // With the 公用参数 root selected, Refresh rebuilds the system list. With a system
            // selected, it brings back a row removed from the grid's table.
            Select(vForm, "公用参数");
            Refresh(vForm);
            Assert.Equal(new[] { "测试系统一", "测试系统二", "离线系统" }, Texts(Find<TreeList>(vForm, "treeList_SystemVariable").Nodes[0].Nodes));
            Select(vForm, "测试系统一");
            Grid(vForm).Rows.Remove(Row(vForm, "HOST"));
            Refresh(vForm);
            Assert.NotNull(Row(vForm, "HOST"));
        }
    }
}
