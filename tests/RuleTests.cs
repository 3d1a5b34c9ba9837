/*
 * Checks the lower-level rules through MainForm and the SystemVariable instance: how login
 * constants are matched, how server rows are filled in and merged with the local cache on reload,
 * and how the system list is merged. It also covers how an unreadable local file and an
 * unreachable system are handled. Cache reads SystemVariable's private variable table by
 * reflection, so tests can plant rows as if an earlier session had cached them. Systems lists the
 * captions under the tree's first root. Every test begins with Harness.Start, so planted rows do
 * not carry over.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataCommunications;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using SystemVariable;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The rules, branches and error paths the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        static DataTable Cache()
        {
            // The private instance field holds rows of several systems, told apart by their number
            // and key arguments, such as 1/T1 and 7/TX below.
            return (DataTable)typeof(SystemVariable.SystemVariable).GetField("v_AllSystemVariableTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SystemVariable.SystemVariable.GetIntance());
        }

        static string[] Systems(MainForm form)
        {
            return Find<TreeList>(form, "treeList_SystemVariable").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void LoginConstantsIgnoreCaseAndSpacesAndUnknownReferencesStayAsWritten()
        {
            MainForm vForm = Start();
            // The StaticAttrible fields hold the values behind the $ constants; setting them lets
            // each constant be checked against a known value.
            StaticAttrible.YHMM = "pw";
            StaticAttrible.YHMQC = "全称";
            StaticAttrible.YHZBT = "组标题";
            StaticAttrible.YHZMC = "组名";
            StaticAttrible.XTSJ = "2026-12-13";
            // Names match regardless of case and surrounding spaces, and some constants answer to
            // two names: $yhm and $UserName both give the user, and $yhmm and $USERPASS both give
            // the password.
            Assert.Equal(User, Const_MRZ.GetConstValue(" $yhm "));
            Assert.Equal(User, Const_MRZ.GetConstValue("$UserName"));
            Assert.Equal("pw", Const_MRZ.GetConstValue("$yhmm"));
            Assert.Equal("pw", Const_MRZ.GetConstValue("$USERPASS"));
            Assert.Equal("全称", Const_MRZ.GetConstValue("$YHMQC"));
            Assert.Equal("组标题", Const_MRZ.GetConstValue("$YHZBT"));
            Assert.Equal("组名", Const_MRZ.GetConstValue("$YHZMC"));
            Assert.Equal("2026-12-13", Const_MRZ.GetConstValue("$xtsj"));
            Assert.True(Const_MRZ.Containing(" $xtsj "));
            Assert.False(Const_MRZ.Containing("$OTHER"));
            // An unknown $ name is returned exactly as passed, spaces included, and Containing
            // gives false for it.
            Assert.Equal(" $other ", Const_MRZ.GetConstValue(" $other "));
            // The expected answer $NOSUCH shows that a reference that resolves to nothing is
            // returned as written.
            Assert.Equal("$NOSUCH", vForm.getValueByName("GHOST", "1", "127.0.0.1", "svc", Port, "TA"));
        }

        [Fact]
        public void ServerRowsAreNormalisedAndLocalValuesWinOnReload()
        {
            MainForm vForm = Start();
            Select(vForm, "测试系统一");
            // The flag columns are expected as the strings 1 and 0.
            DataRow vFlags = Row(vForm, "FLAGS");
            Assert.Equal("1", vFlags["sfxs"]);
            Assert.Equal("1", vFlags["cdbt"]);
            Assert.Equal("0", vFlags["jmbtxs"]);
            Assert.Equal("0", vFlags["xsms"]);
            Assert.Equal("1", vFlags["lx"]);
            SystemVariable.SystemVariable vSystemVariable = SystemVariable.SystemVariable.GetIntance();
            // HOST is changed locally before the reload; after Refresh the local value must win
            // over the server's value.
            vForm.setValueByName("HOST", "local", "1", "T1");
            // A cached public variable the server no longer defines goes; a private one stays.
            vSystemVariable.SystemVariable_AddRow(Cache(), "OLD", "", "1", "1", "VARCHAR", "", "1", "1", "0", "", "", "1", "T1", "g-old", "");
            // The planted rows differ only in the fourth argument, 1 for OLD and 0 for MINE, and
            // that argument decides which one the reload drops.
            vSystemVariable.SystemVariable_AddRow(Cache(), "MINE", "", "1", "0", "VARCHAR", "", "1", "1", "0", "", "", "1", "T1", "g-mine", "");
            Refresh(vForm);
            Assert.Equal("local", Row(vForm, "HOST")["value"]);
            Assert.Null(vSystemVariable.FindRow("1", "OLD", "T1"));
            Assert.Null(Row(vForm, "OLD"));
            Assert.NotNull(Row(vForm, "MINE"));
        }

        [Fact]
        public void MergingTheServerListDropsGoneSystemsAndKeepsLocalGroups()
        {
            MainForm vForm = Start();
            SystemVariable.SystemVariable vSystemVariable = SystemVariable.SystemVariable.GetIntance();
            // Plants system TX, which the server does not list, together with a variable for it,
            // and gives T1 a local group before the server list is merged.
            vSystemVariable.Km_E05_AddDataRow("TX", "7", "127.0.0.1", "svc", Port, "", "", "", "", "旧系统", "旧系统", "TRUE", "TX");
            vSystemVariable.SystemVariable_AddRow(Cache(), "V", "", "1", "0", "VARCHAR", "", "1", "1", "0", "", "", "7", "TX", "g-v", "");
            vSystemVariable.Km_E05_UpdateDataRow("T1", "ops", "测试员", "运维组", "", "TRUE");
            // Run through Ui because the merge rebuilds the tree, whose nodes belong to the UI
            // thread.
            Ui(delegate { vSystemVariable.InitSystemTable(DataCommunication.GetInstance().getIntegrationSystems(0)); });
            Assert.Null(vSystemVariable.FindSystemTableRow("TX"));
            Assert.Null(vSystemVariable.FindSystemVaribleDataTable("TX"));
            Assert.Equal("ops", vSystemVariable.FindSystemTableRow("T1")["yhzname"]);
            // TX and its variable table are gone, T1 keeps the ops group set locally, and the tree
            // shows the server's three systems.
            Assert.Equal(new[] { "测试系统一", "测试系统二", "离线系统" }, Systems(vForm));
            // Blank or broken XML keeps the local list in the tree.
            vSystemVariable.Km_E05_AddDataRow("TY", "8", "127.0.0.1", "svc", Port, "", "", "", "", "本地系统", "本地系统", "TRUE", "TY");
            Ui(delegate { vSystemVariable.InitSystemTable(""); });
            Assert.Contains("本地系统", Systems(vForm));
            // After the broken XML, the list still has the three merged server systems followed by
            // the local TY system.
            Ui(delegate { vSystemVariable.InitSystemTable("<NewDataSet><KM_E05>"); });
            Assert.Equal(new[] { "测试系统一", "测试系统二", "离线系统", "本地系统" }, Systems(vForm));
        }

        [Fact]
        public void AnUnreadableLocalFileGivesEmptyTables()
        {
            Start();
            // The first Start creates the user's folder. The file is then overwritten with text
            // that is not XML, and Start(true) keeps it so that it is loaded.
            File.WriteAllText(UserFile, "not xml");
            MainForm vForm = Start(true);
            // No table is cached for T1 from the bad file, and the system list still comes from
            // the server.
            Assert.Null(SystemVariable.SystemVariable.GetIntance().FindSystemVaribleDataTable("T1"));
            Assert.Equal(new[] { "测试系统一", "测试系统二", "离线系统" }, Systems(vForm));
        }

        [Fact]
        public void ASystemWithoutServerGivesAnEmptyTableAndKeepsTheGlobalProperties()
        {
            MainForm vForm = Start();
            // Selecting 离线系统 is expected to show exactly one message box, which the Harness timer
            // closes, and to leave the grid and the group list empty.
            int vBoxes = MessageBoxes;
            Select(vForm, "离线系统");
            Assert.Equal(0, Grid(vForm).Rows.Count);
            Assert.Equal(0, Find<ComboBoxEdit>(vForm, "comboBoxEdit_YHZ").Properties.Items.Count);
            Assert.Equal(vBoxes + 1, MessageBoxes);
            // The global node still lists USERNAME from the login, while YHZMC is empty.
            Select(vForm, "全局变量");
            DataTable vGlobal = (DataTable)Find<GridControl>(vForm, "gridControl_PublicVariable").DataSource;
            Assert.Equal(User, vGlobal.Rows.Find("USERNAME")["value"]);
            Assert.Equal("", vGlobal.Rows.Find("YHZMC")["value"]);
        }
    }
}
