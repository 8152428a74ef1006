/*
 * Runs one test for each job the data layer offers, calling the business classes the way the web
 * application does. Before each test the SiteTest base constructor rebuilds both SQLite databases
 * from their scripts and runs ConfigHandler.InitConfig, so every test starts from the seeded
 * state. Labels come from NewLabel. The tests check stored results through the same business
 * classes, or directly through Scalar and Sql when no reader exists. Codes and values with single
 * quotes appear throughout to check that such text is stored and read back unchanged.
 */
using System;
using System.IO;
using System.Linq;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;
using Galvitix.LabelManagement.DL.SQLite.DataLogic;
using Galvitix.LabelManagement.Service;
using Galvitix.LabelManagement.Util;
using Xunit;

namespace Galvitix.LabelManagement.Tests
{
    /// <summary>
    /// 数据层提供的每项作业一个测试，按网站应用的调用方式。
    /// </summary>
    public class JobTests : SiteTest
    {
        /// <summary>
        /// The expected values come from the Web.config copied into Root by the static constructor.
        /// InitConfig, run in the base constructor, must both read those settings and create the
        /// LabelFile folder.
        /// </summary>
        [Fact]
        public void StartReadsWebConfigAndCreatesLabelFileFolder()
        {
            Assert.Equal("LabelFile/", SQLHelper.FilePath);
            Assert.Equal("0", SQLHelper.UseShareFilePath);
            Assert.True(SQLHelper.IsLocalFilePath);
            Assert.True(Directory.Exists(Root + "LabelFile"));
            // The expected download name is the relative FilePath followed by the file name.
            Assert.Equal("LabelFile/a.btw", Service.Utility.GetDownLoadFileName("a.btw"));
        }

        [Fact]
        public void ListsSeededLabelTypes()
        {
            var types = new SysLabelTypeMtrBll().GetSysLabelType();
            // The seeded types are expected in this order, with ids 1, 2 and 5.
            Assert.Equal(new[] { "1 普通标签", "2 序列标签", "5 序列扩展标签" }, types.Select(t => t.Id + " " + t.Name));
        }

        [Fact]
        public void ManagesCategories()
        {
            CategoryBll bll = new CategoryBll();
            bll.AddCategory(new Category { Name = "成品" });
            Category added = bll.GetCategoryByName("成品");
            bll.EditCategory(new Category { Id = added.Id, Name = "半成品" });
            Assert.Equal("半成品", bll.GetCategoryByID(added.Id).Name);
            // Editing replaces the name on the existing row, so a lookup by the old name finds
            // nothing afterwards.
            Assert.Null(bll.GetCategoryByName("成品"));
            Assert.Single(bll.GetCategory());
            bll.DeleteCategory(added);
            // The database is rebuilt for each test, so the category added here is the only one,
            // and deleting it leaves the list empty.
            Assert.Empty(bll.GetCategory());
        }

        [Fact]
        public void CreatesLabelWithAccessoryColumnsAndSequenceSpec()
        {
            Label added = NewLabel("L'5", 5);
            added.SequenceItem.OriginSequenceNo = "A'01";
            new LabelBll().AddLabel(added, "admin");
            // A command left undisposed keeps the file handle after its connection closes. Zero
            // handles shows that AddLabel released everything it opened.
            Assert.Equal(0, OpenDataBaseHandles());

            Label label = new LabelBll().GetLabelByLabelCode("L'5").Single();
            Assert.Equal("标签L'5", label.Name);
            Assert.Equal("admin", label.EntryAccount);
            Assert.Equal(50.5m, label.LabelAccessoryItem.LabelWidth);
            Assert.Equal("A'01", label.SequenceItem.OriginSequenceNo);
            // Type 5 stores the columns in the order they appear in ColumnList.
            Assert.Equal(new[] { "SN", "PN" }, new GeneralSpecBll().GetGeneralSpecByLabelCode("L'5").Select(c => c.Code));
        }

        [Fact]
        public void FindsLabels()
        {
            // The first category added is expected to be the one that NewLabel's default
            // categoryId 1 refers to, because filtering by its name must find both labels.
            new CategoryBll().AddCategory(new Category { Name = "成品" });
            LabelBll bll = new LabelBll();
            bll.AddLabel(NewLabel("G1", 1), "admin");
            bll.AddLabel(NewLabel("S'2", 2), "admin");

            // Type 0 selects labels of every type.
            Assert.Equal(new[] { "G1", "S'2" }, bll.GetLabelByCondition(0, "成品", null, null, null, null, null).Select(l => l.Code));
            // The partial code "S" matches "S'2" but not "G1".
            Assert.Equal(new[] { "S'2" }, bll.GetSequenceLabelByCondition(null, "S", null, null, null, null).Select(l => l.Code));
            Assert.Equal(new[] { "G1" }, bll.GetGeneralLabelByCondition(null, null, "G1", null, null, null).Select(l => l.Code));
            Assert.Equal("成品", bll.GetLabelByLabelCode("G1").Single().Category.Name);
            Assert.Equal("S'2.btw", bll.GetFileNameByLabelCode("S'2"));
            Assert.Equal("PET", new LabelAccessoryDal().GetLabelAccessoryByLabelCode("S'2").Material);
        }

        [Fact]
        public void EditsLabelWithRemark()
        {
            LabelBll bll = new LabelBll();
            bll.AddLabel(NewLabel("L'3", 3), "admin");
            Label label = NewLabel("L'3", 3);
            label.Name = "新名称";
            label.LabelAccessoryItem.Color = "红";
            // After the first column (SN) is removed, the edit must leave only PN stored. Editing
            // therefore replaces the label's column list instead of merging into it.
            label.ColumnList.RemoveAt(0);
            label.SequenceItem.OriginSequenceNo = "B'10";
            // The remark is written to the label log as a "修改" entry together with the editor's
            // account.
            bll.EditLabelWithRemark(label, "editor", "改'版");
            Assert.Equal(0, OpenDataBaseHandles());

            Label edited = bll.GetLabelByLabelCode("L'3").Single();
            Assert.Equal("新名称", edited.Name);
            Assert.Equal("红", edited.LabelAccessoryItem.Color);
            Assert.Equal("B'10", edited.SequenceItem.OriginSequenceNo);
            Assert.Equal(new[] { "PN" }, new GeneralSpecBll().GetGeneralSpecByLabelCode("L'3").Select(c => c.Code));
            LabelLog log = new LabelLogBll().GetLabelLogByConditions("L'3").Single();
            Assert.Equal("修改 改'版 editor", log.Status + " " + log.Remark + " " + log.EntryAccount);
        }

        [Fact]
        public void SwitchesLabelOnAndOff()
        {
            LabelBll bll = new LabelBll();
            bll.AddLabel(NewLabel("G'1", 1), "admin");
            bll.UpdateLabelState("G'1", false);
            Assert.Empty(bll.GetLabelByCondition(1, null, null, null, null, null, null, "", null, true));
            Assert.Single(bll.GetLabelByCondition(1, null, null, null, null, null, null, "", null, false));
            bll.UpdateLabelState("G'1", true);
            Assert.True(bll.GetLabelByLabelCode("G'1").Single().Effectiveness);
        }

        [Fact]
        public void DeletesLabelItsRowsAndTemplateFile()
        {
            LabelBll bll = new LabelBll();
            bll.AddLabel(NewLabel("L'5", 5), "admin");
            // A log entry, a serial-number row and a template file are created first, so the
            // delete below has to remove every kind of data tied to the label.
            new LabelLogBll().AddLabelLog("L'5", "新建", "admin", "新增");
            new LabelBll().GetLabelNextNo(NewLabel("L'5", 5), 2);
            string file = Server.MapPath("~/LabelFile/L'5.btw");
            File.WriteAllText(file, "btw");

            Assert.True(bll.DeleteLabelByCode("L'5"));

            Assert.False(File.Exists(file));
            Assert.Empty(bll.GetLabelByLabelCode("L'5"));
            Assert.Empty(new LabelLogBll().GetLabelLogByConditions("L'5"));
            Assert.Empty(new GeneralSpecBll().GetGeneralSpecByLabelCode("L'5"));
            // These tables have no reader in the business layer, so their rows are counted
            // directly on the main database.
            foreach (string table in new[] { "LabelAccessory", "SequenceSpec", "LabelSequenceNo" })
            {
                Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM " + table));
            }
        }

        [Fact]
        public void TakesConsecutiveSerialRanges()
        {
            LabelBll bll = new LabelBll();
            bll.AddLabel(NewLabel("S'2", 2), "admin");

            // Ranges must continue from the previous request: 10 numbers give 1-10, then 5 more
            // give 11-15.
            SequenceSpec first = bll.GetLabelNextNo(NewLabel("S'2", 2), 10).SequenceItem;
            SequenceSpec second = bll.GetLabelNextNo(NewLabel("S'2", 2), 5).SequenceItem;

            Assert.Equal("1-10 11-15", first.StartNo + "-" + first.EndNo + " " + second.StartNo + "-" + second.EndNo);
            // The stored NextNo is 15, the last number handed out, not 16.
            Assert.Equal("15", bll.GetLabelByLabelCode("S'2").Single().SequenceItem.NextNo);
        }

        [Fact]
        public void WritesAndReadsLabelLog()
        {
            new LabelBll().AddLabel(NewLabel("G'1", 1), "admin");
            LabelLogBll bll = new LabelLogBll();
            bll.AddLabelLog("G'1", "首'次", "u1", "新增");
            // This overload uses the caller's transaction. The entry is visible afterwards only
            // because the caller commits before disposing the connection.
            using (var conn = SQLiteHelper.GetConnection())
            {
                conn.Open();
                var trans = conn.BeginTransaction();
                bll.AddLabelLog("G'1", "再次", "u2", "修改", trans);
                trans.Commit();
            }

            var logs = bll.GetLabelLogByConditions("G'1");
            // Entries come back in insertion order, and each carries the label's name taken from
            // the Label table.
            Assert.Equal(new[] { "新增 首'次 u1 标签G'1", "修改 再次 u2 标签G'1" }, logs.Select(l => l.Status + " " + l.Remark + " " + l.EntryAccount + " " + l.LabelName));

            using (var conn = SQLiteHelper.GetConnection())
            {
                conn.Open();
                var trans = conn.BeginTransaction();
                bll.DeleteLabelLog("G'1", trans);
                trans.Commit();
            }
            Assert.Empty(bll.GetLabelLogByConditions("G'1"));
        }

        [Fact]
        public void ReadsAndDeletesLabelColumns()
        {
            new LabelBll().AddLabel(NewLabel("G'1", 1), "admin");
            GeneralSpecBll bll = new GeneralSpecBll();
            var columns = bll.GetGeneralSpecByLabelCode("G'1");
            // Columns are read back in insertion order, including the default value that holds a
            // quote.
            Assert.Equal(new[] { "SN 序列号 0001", "PN 料号 A'1" }, columns.Select(c => c.Code + " " + c.Name + " " + c.DefaultValue));

            // Only the column passed in is deleted; PN stays.
            Assert.True(bll.DeleteGeneralSpec(columns[0]));
            Assert.Equal(new[] { "PN" }, bll.GetGeneralSpecByLabelCode("G'1").Select(c => c.Code));
        }

        [Fact]
        public void RecordsAndReportsPrinting()
        {
            new CategoryBll().AddCategory(new Category { Name = "成品" });
            new LabelBll().AddLabel(NewLabel("G1", 1), "admin");
            PrintLogBll bll = new PrintLogBll();
            Assert.True(bll.AddPrintLog(new PrintLog { LabelCode = "G1", EntryAccount = "u1", Remark = "特采", Qty = 3 }));
            bll.AddPrintLog(new PrintLog { LabelCode = "G1", EntryAccount = "u2", Qty = 4 });
            bll.AddPrintLog(new PrintLog { LabelCode = "G1", EntryAccount = "u1", Qty = 5 });

            // The last argument is "u1", yet all three rows come back, entries by u2 included.
            // This list is not limited to that account.
            var all = bll.GetPrintLogByConditions(null, null, "成品", null, null, null, null, "u1");
            Assert.Equal(new[] { "G1 标签G1 成品 普通标签 u1 3 50.5", "G1 标签G1 成品 普通标签 u2 4 50.5", "G1 标签G1 成品 普通标签 u1 5 50.5" },
                all.Select(p => p.LabelCode + " " + p.Name + " " + p.Category + " " + p.LabelTypeName + " " + p.EntryAccount + " " + p.Qty + " " + p.LabelModel.LabelAccessoryItem.LabelWidth));
            // The "my" list keeps only the rows entered by the account given as the last argument,
            // here 3 and 5.
            Assert.Equal(new[] { 3, 5 }, bll.GetMyPrintLogByConditions(null, null, null, null, null, null, null, "u1").Select(p => p.Qty));
            // The report sums quantities per account: u1 prints 3 + 5 = 8 and u2 prints 4.
            Assert.Equal(new[] { "u1 8", "u2 4" }, bll.GetPrintLogReportByConditions(null, null, null, null, null, null, null, "u1").Select(p => p.EntryAccount + " " + p.Qty));

            // Print records live in LabelData.db, so this update goes through Sql with printData
            // set to true. It moves one row back to 2020.
            Sql("UPDATE PrintLog SET EntryTime = '2020-01-01 08:00:00' WHERE Qty = 3", true);
            Assert.Equal("特采", bll.GetRemarkByLabelCodeandEntryTime("G1", new DateTime(2020, 1, 1, 8, 0, 0)));
            // Only the backdated row falls before 2021-01-01. Rows 4 and 5 must survive.
            bll.DeletePrintLog(new DateTime(2021, 1, 1));
            Assert.Equal(new[] { 4, 5 }, bll.GetPrintLogByConditions(null, null, null, null, null, null, null, "u1").Select(p => p.Qty));
        }

        [Fact]
        public void BacksUpAndRestoresDatabase()
        {
            BackupBll bll = new BackupBll();
            new CategoryBll().AddCategory(new Category { Name = "备份前" });
            // The backup is taken between two inserts, so restoring it must bring back only the
            // category added before it.
            bll.Backup("每日", "admin");
            new CategoryBll().AddCategory(new Category { Name = "备份后" });

            DataBaseItem item = bll.GetDataBaseBackupList().ItemList.Single();
            Assert.Equal("每日 admin", item.Description + " " + item.BackupAccount);
            Assert.True(File.Exists(Path.Combine(SQLiteStaticInfo.BackupPath, item.FileName)));
            bll.RestoreBackup("admin", item);

            Assert.Equal(new[] { "备份前" }, new CategoryBll().GetCategory().Select(c => c.Name));
            // Each restore is expected to append a line ending in the backup file name, a comma
            // and the restoring account.
            Assert.EndsWith(item.FileName + ",admin", File.ReadAllLines(SQLiteStaticInfo.RestoreLogFileName).Last());
        }

        [Fact]
        public void RunsSqlScript()
        {
            // The script mixes raw values, "X'1" and "C'1", which the extension methods must quote
            // themselves, with a value list that the caller has already escaped as 'O''Neil'.
            string script = "CREATE TABLE Code_Table (Code TEXT);"
                + new[] { "X'1", "X2" }.ToStringListColumnString("Code_Table")
                + new[] { "NULL, 'O''Neil'" }.ToColumnStringByFormatString("Category")
                + "CREATE TABLE Spec_Table (Code TEXT, Name TEXT, DefaultValue TEXT);"
                + new[] { new GeneralSpec { Code = "C'1", Name = "N", DefaultValue = "D" } }.ToGeneralSpecColumnString("Spec_Table");
            // The script is placed as test.txt in the application's base directory, and then the
            // parameterless ExecuteNonQuery runs. The assertions check that the script's
            // statements took effect.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.txt"), script);

            SQLiteHelper.ExecuteNonQuery();

            Assert.Equal("X'1,X2", Scalar("SELECT group_concat(Code) FROM Code_Table"));
            Assert.NotNull(new CategoryBll().GetCategoryByName("O'Neil"));
            Assert.Equal("C'1 N D", Scalar("SELECT Code || ' ' || Name || ' ' || DefaultValue FROM Spec_Table"));
        }
    }
}
