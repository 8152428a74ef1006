/*
 * Tests the rules, branches and error paths behind the data-layer jobs. These cover share-folder
 * mode, missing stored procedures, which parts each label type stores, all-or-nothing label
 * creation, each search condition, serial-number periods and limits, and print-record filters and
 * reports. It uses the same SiteTest base, so each test starts on freshly rebuilt databases and a
 * re-read configuration. Several tests set EntryTime directly through Sql, so that date conditions
 * have a known value to compare against.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.DL.SQLite.DataLogic;
using Galvitix.LabelManagement.Service;
using Galvitix.LabelManagement.Util;
using Xunit;

namespace Galvitix.LabelManagement.Tests
{
    /// <summary>
    /// 作业所依赖的规则、分支和错误路径。
    /// </summary>
    public class RuleTests : SiteTest
    {
        #region 配置与存储过程

        [Fact]
        public void ShareFilePathModeCreatesShareFolderAndDeletesTemplateThere()
        {
            // A unique temporary folder, ending in "/", becomes the share path.
            string share = Path.Combine(Path.GetTempPath(), "galvitix-share-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(Root + "share");
            File.WriteAllText(Root + "share/Web.config", "<configuration><appSettings><add key=\"UseShareFilePath\" value=\"1\" /><add key=\"ShareFilePath\" value=\"" + share + "\" /></appSettings></configuration>");
            // The request points at a page inside the "share" folder, whose own Web.config turns
            // share mode on. InitConfig is then called again under that context.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("share/page.aspx", "", new StringWriter()));
            ConfigHandler.InitConfig(Server);

            // In share mode FilePath is the share path itself, and the folder is created if it is
            // missing.
            Assert.Equal(share, SQLHelper.FilePath);
            Assert.True(Directory.Exists(share));

            new LabelBll().AddLabel(NewLabel("G1", 1), "admin");
            File.WriteAllText(share + "G1.btw", "share");
            // The template exists in both folders. The delete must remove only the copy in the
            // share folder that is in use.
            File.WriteAllText(Root + "LabelFile/G1.btw", "local");
            new LabelBll().DeleteLabelByCode("G1");
            Assert.False(File.Exists(share + "G1.btw"));
            Assert.True(File.Exists(Root + "LabelFile/G1.btw"));
        }

        [Fact]
        public void UnknownProcedureRaisesMissingProcedure()
        {
            Exception ex = Assert.Throws<Exception>(() => SQLiteHelper.GetStorageProcedure("rNoSuchProcedure"));
            // The message is "缺少存储过程。", then a CRLF line break, then the requested name.
            Assert.Equal("缺少存储过程。\r\nrNoSuchProcedure", ex.Message);
        }

        #endregion

        #region 标签

        /// <summary>
        /// NewLabel always supplies both columns and a sequence spec, so the type alone decides
        /// what is stored. Type 1 stores only columns, type 2 stores only the sequence spec, and
        /// type 3 stores both.
        /// </summary>
        [Theory]
        [InlineData(1, 2, false)]
        [InlineData(2, 0, true)]
        [InlineData(3, 2, true)]
        public void LabelTypeDecidesColumnsAndSequenceSpec(int type, int columns, bool sequence)
        {
            new LabelBll().AddLabel(NewLabel("L", type), "admin");

            Label label = new LabelBll().GetLabelByLabelCode("L").Single();
            Assert.Equal(columns, new GeneralSpecBll().GetGeneralSpecByLabelCode("L").Count);
            Assert.Equal(sequence, label.SequenceItem != null);
            Assert.Equal(sequence ? 1L : 0L, Scalar("SELECT COUNT(*) FROM SequenceSpec"));
        }

        [Fact]
        public void FailedAddLabelStoresNothing()
        {
            Label label = NewLabel("S2", 2);
            // A type 2 label without a sequence spec fails during AddLabel.
            label.SequenceItem = null;

            Assert.Throws<NullReferenceException>(() => new LabelBll().AddLabel(label, "admin"));
            // No Label or LabelAccessory row may remain after the failure, so rows written before
            // the failing step must not persist.
            Assert.Equal(0L, Scalar("SELECT (SELECT COUNT(*) FROM Label) + (SELECT COUNT(*) FROM LabelAccessory)"));
        }

        [Fact]
        public void EachConditionNarrowsTheLabels()
        {
            new CategoryBll().AddCategory(new Category { Name = "A" });
            new CategoryBll().AddCategory(new Category { Name = "B" });
            Sql("INSERT INTO Department (ID, Code, Name) VALUES (7, 'D7', '七部')");
            LabelBll bll = new LabelBll();
            Label g1 = NewLabel("G1", 1);
            g1.DepartmentID = "7";
            bll.AddLabel(g1, "alice");
            // The third argument gives G2 category 2, which is expected to be "B", the second
            // category added.
            Label g2 = NewLabel("G2", 1, 2);
            g2.Effectiveness = false;
            bll.AddLabel(g2, "bob");
            bll.AddLabel(NewLabel("S3", 2), "bob");
            // Backdating G2 gives the date conditions a known entry time, while G1 and S3 keep
            // their current time.
            Sql("UPDATE Label SET EntryTime = '2020-01-01 12:00:00' WHERE Code = 'G2'");

            // The fixed "" passed between account and department is left the same in every call.
            // Sorting the codes makes each comparison independent of the order the query returns.
            Func<int, string, string, string, DateTime?, DateTime?, string, string, bool?, string> find = (type, category, code, name, from, to, account, department, effective) =>
                string.Join(",", bll.GetLabelByCondition(type, category, code, name, from, to, account, "", department, effective).Select(l => l.Code).OrderBy(c => c));

            Assert.Equal("G1,G2,S3", find(0, null, null, null, null, null, null, null, null));
            Assert.Equal("G1,G2", find(1, null, null, null, null, null, null, null, null));
            Assert.Equal("S3", find(2, null, null, null, null, null, null, null, null));
            Assert.Equal("G2", find(0, "B", null, null, null, null, null, null, null));
            Assert.Equal("G2", find(0, null, "2", null, null, null, null, null, null));
            Assert.Equal("S3", find(0, null, null, "标签S", null, null, null, null, null));
            // A from of 2021-01-01 drops G2, which was entered in 2020.
            Assert.Equal("G1,S3", find(0, null, null, null, new DateTime(2021, 1, 1), null, null, null, null));
            // The to bound is inclusive. G2, entered at exactly 12:00:00, still matches a to of
            // 2020-01-01 12:00:00.
            Assert.Equal("G2", find(0, null, null, null, new DateTime(2020, 1, 1), new DateTime(2020, 1, 1, 12, 0, 0), null, null, null));
            // The account filter matches part of the text: "ali" finds alice.
            Assert.Equal("G1", find(0, null, null, null, null, null, "ali", null, null));
            Assert.Equal("G1", find(0, null, null, null, null, null, null, "7", null));
            // An unknown department id gives an empty list, not an error.
            Assert.Equal("", find(0, null, null, null, null, null, null, "x", null));
            Assert.Equal("G2", find(0, null, null, null, null, null, null, null, false));
            Assert.Equal("七部", bll.GetLabelByLabelCode("G1").Single().DepartmentName);
        }

        #endregion

        #region 流水号

        [Theory]
        [InlineData("年", "yyyy")]
        [InlineData("年月", "yyyyMM")]
        [InlineData("年月日", "yyyyMMdd")]
        public void SerialNumbersRestartEachPeriod(string timeType, string format)
        {
            DateTime now = DateTime.Now;
            // Goes back one period of the kind being tested: one year, one month or one day before
            // now.
            DateTime previous = format == "yyyy" ? now.AddYears(-1) : format == "yyyyMM" ? now.AddMonths(-1) : now.AddDays(-1);
            new LabelBll().AddLabel(NewLabel("S2", 2, 1, timeType), "admin");
            // A row for the previous period already holds NextNo 50.
            Sql("INSERT INTO LabelSequenceNo (LabelCode, Date, NextNo) VALUES ('S2', '" + previous.ToString(format) + "', 50)");

            SequenceSpec range = new LabelBll().GetLabelNextNo(NewLabel("S2", 2, 1, timeType), 5).SequenceItem;

            // A new period restarts at 1 and ignores the old row. The first request gives 1-5 and
            // stores 5 under the current period's key.
            Assert.Equal("1-5", range.StartNo + "-" + range.EndNo);
            Assert.Equal(5L, Scalar("SELECT NextNo FROM LabelSequenceNo WHERE Date = '" + now.ToString(format) + "'"));
        }

        [Fact]
        public void RangePastTheDigitsRoomOrUnknownLabelLeavesTheNextRequestItsRange()
        {
            LabelBll bll = new LabelBll();
            bll.AddLabel(NewLabel("S2", 2), "admin");

            // An unknown code throws "找不到标签。" and uses no numbers.
            Assert.Equal("找不到标签。", Assert.Throws<Exception>(() => bll.GetLabelNextNo(NewLabel("X9", 2), 1)).Message);
            Assert.Equal(5, bll.GetLabelNextNo(NewLabel("S2", 2), 5).SequenceItem.EndNo);
            // After 1-5, asking for 995 more would end at 1000, past 999. No range is given
            // (SequenceItem is null), and the counter is not advanced.
            Assert.Null(bll.GetLabelNextNo(NewLabel("S2", 2), 995).SequenceItem);
            SequenceSpec range = bll.GetLabelNextNo(NewLabel("S2", 2), 994).SequenceItem;
            // The refused request used nothing, so 994 numbers run exactly from 6 to 999.
            Assert.Equal("6-999", range.StartNo + "-" + range.EndNo);
        }

        #endregion

        #region 打印记录

        [Fact]
        public void PrintRecordConditionsNarrowListsAndReportCountsWholeDays()
        {
            new CategoryBll().AddCategory(new Category { Name = "A" });
            new CategoryBll().AddCategory(new Category { Name = "B" });
            Sql("INSERT INTO Department (ID, Code, Name) VALUES (7, 'D7', '七部')");
            Label g1 = NewLabel("G1", 1);
            g1.DepartmentID = "7";
            new LabelBll().AddLabel(g1, "admin");
            new LabelBll().AddLabel(NewLabel("S2", 2, 2), "admin");
            PrintLogBll bll = new PrintLogBll();
            bll.AddPrintLog(new PrintLog { LabelCode = "G1", EntryAccount = "u1", Qty = 1 });
            bll.AddPrintLog(new PrintLog { LabelCode = "S2", EntryAccount = "u2", Qty = 2 });
            bll.AddPrintLog(new PrintLog { LabelCode = "S2", EntryAccount = "u1", Qty = 4 });
            // The Qty 2 print row lives in LabelData.db and is moved to 2020-01-01 12:00.
            Sql("UPDATE PrintLog SET EntryTime = '2020-01-01 12:00:00' WHERE Qty = 2", true);

            Func<DateTime?, DateTime?, string, string, string, string, string, string> list = (from, to, category, name, code, account, department) =>
                string.Join(",", bll.GetPrintLogByConditions(from, to, category, name, code, account, department, "u1").Select(p => p.Qty));

            // The lambda always passes "u1" last. That does not limit the list, because u2's row
            // (2) appears in other results.
            Assert.Equal("1,4", list(new DateTime(2021, 1, 1), null, null, null, null, null, null));
            Assert.Equal("2", list(null, new DateTime(2020, 12, 31), null, null, null, null, null));
            // Category "B" is S2's category 2, so it selects the two S2 rows.
            Assert.Equal("2,4", list(null, null, "B", null, null, null, null));
            Assert.Equal("1", list(null, null, null, "标签G", null, null, null));
            Assert.Equal("2,4", list(null, null, null, null, "S", null, null));
            Assert.Equal("2", list(null, null, null, null, null, "u2", null));
            Assert.Equal("1", list(null, null, null, null, null, null, "7"));
            Assert.Equal("", list(null, null, null, null, null, null, "x"));
            // The "my" list narrows to u1's S2 entries only, leaving 4.
            Assert.Equal(new[] { 4 }, bll.GetMyPrintLogByConditions(null, null, null, null, "S2", null, null, "u1").Select(p => p.Qty));

            DateTime day = new DateTime(2020, 1, 1);
            // With from and to set to the same day, the report still counts the row entered at
            // 12:00 that day. Its date bounds compare whole days.
            Assert.Equal(new[] { "S2 u2 2" }, bll.GetPrintLogReportByConditions(day, day, null, null, null, null, null, "u1").Select(p => p.LabelCode + " " + p.EntryAccount + " " + p.Qty));
            // All conditions combined leave only u1's print of S2.
            Assert.Equal(new[] { "S2 B u1 4" }, bll.GetPrintLogReportByConditions(null, null, "B", "标签S", "S2", "u1", null, "u1").Select(p => p.LabelCode + " " + p.Category + " " + p.EntryAccount + " " + p.Qty));
            Assert.Equal(new[] { "G1 u1 1" }, bll.GetPrintLogReportByConditions(null, null, null, null, null, null, "7", "u1").Select(p => p.LabelCode + " " + p.EntryAccount + " " + p.Qty));
        }

        #endregion
    }
}
