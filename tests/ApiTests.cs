/*
 * Drives MainForm's public lookup, write, group and registry methods the way a host would, and
 * checks their answers against the server's data and the locally cached copy. Every test calls
 * Harness.Start first, which by default deletes the user's local folder and clears the singletons,
 * so no test sees another test's cache. The server-addressed overloads (address, service, port,
 * key) load a system. The shorter overloads that take only the system key then read or change that
 * cached copy. The last test turns the module off and expects empty or null answers everywhere.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClassDefine;
using DevExpress.XtraTreeList;
using SystemVariable;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The caller API jobs through MainForm's public members, as a host calls them.
    /// </summary>
    public class ApiTests
    {
        /// <summary>
        /// Address, service and key arguments shared by the server-addressed overloads; Port comes
        /// from Harness, where the server process listens.
        /// </summary>
        const string Ip = "127.0.0.1";
        const string Svc = "svc";

        [Fact]
        public void GetValueByNameResolvesFromServerThenCache()
        {
            MainForm vForm = Start();
            // The first server-addressed call loads system 1. The assertions expect ALIAS to
            // follow its reference chain down to HOST's value, and LOGINUSER and YHZMC to resolve
            // to the logged-in user and the group name.
            Assert.Equal("localhost", vForm.getValueByName("HOST", "1", Ip, Svc, Port, "TA"));
            Assert.Equal("localhost", vForm.getValueByName("ALIAS", "1", Ip, Svc, Port, "TA"));
            Assert.Equal(User, vForm.getValueByName("LOGINUSER", "1", Ip, Svc, Port, "TA"));
            Assert.Equal("admin", vForm.getValueByName("YHZMC", "1", Ip, Svc, Port, "TA"));
            // The short overload returns ALIAS as stored, $MIDDLE, while the server-addressed
            // overload above resolved it to localhost.
            Assert.Equal("$MIDDLE", vForm.getValueByName("ALIAS", "1", "T1"));
            // The change is made in the cache only, yet the next server-addressed read of ALIAS
            // gives cached, so a system already loaded is answered from the cache and not
            // reloaded.
            vForm.setValueByName("HOST", "cached", "1", "T1");
            Assert.Equal("cached", vForm.getValueByName("ALIAS", "1", Ip, Svc, Port, "TA"));
            // A chain that comes back to itself stops at the repeated reference.
            vForm.setValueByName("HOST", "$ALIAS", "1", "T1");
            // Trace: ALIAS gives $MIDDLE, MIDDLE gives $HOST, HOST gives $ALIAS; ALIAS was already
            // visited, so $ALIAS is returned as written.
            Assert.Equal("$ALIAS", vForm.getValueByName("ALIAS", "1", Ip, Svc, Port, "TA"));
        }

        [Fact]
        public void GetValueDataTypeGivesSjlx()
        {
            MainForm vForm = Start();
            // FLAGS is the first read in this test, so this call is the one that loads system 1.
            Assert.Equal("NUMBER", vForm.getValueDataType("FLAGS", "1", Ip, Svc, Port, "TA"));
            // The system is cached now; a variable with a value still gives its type.
            Assert.Equal("VARCHAR", vForm.getValueDataType("HOST", "1", Ip, Svc, Port, "TA"));
            // The short overload answers from the cache that the calls above filled.
            Assert.Equal("NUMBER", vForm.getValueDataType("FLAGS", "1", "T1"));
        }

        [Fact]
        public void SetValueByNameChangesLaterReads()
        {
            MainForm vForm = Start();
            // The read loads system 1 before the server-addressed write.
            vForm.getValueByName("HOST", "1", Ip, Svc, Port, "TA");
            vForm.setValueByName("HOST", "h9", "1", Ip, Svc, Port, "TA");
            Assert.Equal("h9", vForm.getValueByName("HOST", "1", Ip, Svc, Port, "TA"));
            // The short overloads write and read the same cached rows, so the value set here is
            // what the next short read returns.
            vForm.setValueByName("HOST", "h10", "1", "T1");
            Assert.Equal("h10", vForm.getValueByName("HOST", "1", "T1"));
        }

        [Fact]
        public void CreateValueAddsToTheLoadedSystemOnce()
        {
            MainForm vForm = Start();
            // The system's node is selected first so that its table is the grid's source, where
            // Row looks for the new variable.
            Select(vForm, "测试系统一");
            Assert.True(vForm.createValue("1", "NEWONE", "DATE", "2020-01-01", "", false, "T1"));
            Assert.Equal("DATE", Row(vForm, "NEWONE")["sjlx"]);
            Assert.Equal("DATE", vForm.getValueDataType("NEWONE", "1", "T1"));
            // HOST already exists in system 1, so a second create under that name is refused with
            // false.
            Assert.False(vForm.createValue("1", "HOST", "VARCHAR", "x", "", false, "T1"));
        }

        [Fact]
        public void GetSystemVariableGivesResolvedPairsAndTheGroup()
        {
            MainForm vForm = Start();
            // The long overload resolves references in the pairs it returns (ALIAS gives
            // localhost) and includes the group name and title.
            List<SKeyValuePair> vPairs = vForm.getSystemVariable("1", Ip, Svc, Port, "TA");
            Dictionary<string, string> vValues = vPairs.ToDictionary(p => p.Key, p => p.Value);
            Assert.Equal("localhost", vValues["ALIAS"]);
            Assert.Equal("admin", vValues["YHZMC"]);
            Assert.Equal("管理员组", vValues["YHZBT"]);
            Assert.Equal(9, vPairs.Count);
            // A change made in the cache alone shows up in the next list, so the list is built
            // from the cached table.
            vForm.setValueByName("HOST", "h2", "1", "T1");
            vValues = vForm.getSystemVariable("1", Ip, Svc, Port, "TA").ToDictionary(p => p.Key, p => p.Value);
            Assert.Equal("h2", vValues["ALIAS"]);
        }

        [Fact]
        public void UserGroupIsReadStoredAndSaved()
        {
            MainForm vForm = Start();
            // The long overloads give the current group name, the title for a named group, and all
            // group names joined with commas.
            Assert.Equal("admin", vForm.getYHZName("1", Ip, Svc, Port, "TA"));
            Assert.Equal("管理员组", vForm.getYHZBT("1", Ip, Svc, Port, "admin", "TA"));
            Assert.Equal("admin,ops", vForm.getAllYHZName("1", Ip, Svc, Port, "TA"));
            // Setting the group to ops must change the dictionary returned by both overloads, and
            // also reach the local file, which is checked by its YHZBT element.
            vForm.SetYHZNAME("1", Ip, Svc, Port, "ops", "TA");
            Assert.Equal("运维组", vForm.GetUserGroupDictionary(Ip, Svc, Port, "1", "TA")["ops"]);
            Assert.Equal("运维组", vForm.GetUserGroupDictionary("T1")["ops"]);
            Assert.Contains("<YHZBT>运维组</YHZBT>", File.ReadAllText(UserFile));
            // System 9 with key TZ has not been loaded before; SaveKm_E05 is expected to record
            // the group for it and write that group to the file.
            vForm.SaveKm_E05("9", Ip, Svc, Port, "guest", "访客组", "TZ");
            Assert.Equal("访客组", vForm.GetUserGroupDictionary(Ip, Svc, Port, "9", "TZ")["guest"]);
            Assert.Contains("<YHZBT>访客组</YHZBT>", File.ReadAllText(UserFile));
        }

        [Fact]
        public void ReturnFlagAnswersWhatAddDictRecorded()
        {
            MainForm vForm = Start();
            // The entries are keyed by address, service, port and number. A key never added, such
            // as port 8092 or number 2, reads false, the same as one added with false.
            MainForm.AddDict(Ip, Svc, "8090", 1, true);
            MainForm.AddDict(Ip, Svc, "8091", 1, false);
            Assert.True(MainForm.ReturnFlag(Ip, Svc, "8090", 1));
            Assert.False(MainForm.ReturnFlag(Ip, Svc, "8091", 1));
            Assert.False(MainForm.ReturnFlag(Ip, Svc, "8092", 1));
            Assert.False(MainForm.ReturnFlag(Ip, Svc, "8090", 2));
            // Start cleared MyDict before this test, and the count of two matches the two entries
            // added here.
            Assert.Equal(2, vForm.DataSetGetInfo().Count);
        }

        [Fact]
        public void SaveWritesTheLocalFile()
        {
            MainForm vForm = Start();
            // The read fills the cache so that Save has a HOST row to write; deleting the file
            // first shows that Save writes it afresh.
            vForm.getValueByName("HOST", "1", Ip, Svc, Port, "TA");
            File.Delete(UserFile);
            vForm.Save();
            Assert.Contains("<blmc>HOST</blmc>", File.ReadAllText(UserFile));
        }

        [Fact]
        public void DisabledAnswersEmptyAndLoadsNothing()
        {
            // Start(false, false) sets MainForm.IsEnabled to false. The tree stays empty, every
            // lookup gives an empty string or null, createValue refuses, and no system row is
            // cached.
            MainForm vForm = Start(false, false);
            Assert.Empty(Find<TreeList>(vForm, "treeList_SystemVariable").Nodes);
            Assert.Equal("", vForm.getValueByName("HOST", "1", Ip, Svc, Port, "TA"));
            Assert.Equal("", vForm.getValueByName("HOST", "1", "T1"));
            Assert.Equal("", vForm.getValueDataType("HOST", "1", Ip, Svc, Port, "TA"));
            Assert.Null(vForm.getSystemVariable("1", Ip, Svc, Port, "TA"));
            Assert.False(vForm.createValue("1", "NEWONE", "VARCHAR", "", "", false, "T1"));
            Assert.Null(SystemVariable.SystemVariable.GetIntance().FindSystemTableRow("T1"));
        }
    }
}
