/*
 * Builds a throwaway web site that every test class derives from. The static constructor runs once
 * per run: it copies the configuration into a unique temporary Root and points Mono's System.Web
 * at it. Each test's constructor then rebuilds the LabelDB and LabelData databases from the SQL
 * scripts in the build output, clears any HttpContext a test set, and runs InitConfig. Helpers let
 * tests run SQL on either database, read single values, count open database handles and build
 * complete labels.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galvitix.LabelManagement.Tests
{
    /// <summary>
    /// 测试站点：像ApplicationHost那样为本应用程序域设置Mono的System.Web（.appPath、.appVPath），
    /// 站点根目录取生成输出中的Config、Web.config和数据库脚本；每个测试前用脚本重建数据库并调用InitConfig。
    /// </summary>
    public abstract class SiteTest
    {
        /// <summary>
        /// A new Guid makes each run's site unique. The trailing "/" lets paths be built by plain
        /// concatenation.
        /// </summary>
        protected static readonly string Root = Path.Combine(Path.GetTempPath(), "galvitix-site-" + Guid.NewGuid().ToString("N")) + "/";
        protected static readonly HttpServerUtility Server;

        static SiteTest()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Root + "Config");
            File.Copy(Path.Combine(output, "Config/SQLiteSystemConfiguration.xml"), Root + "Config/SQLiteSystemConfiguration.xml");
            File.Copy(Path.Combine(output, "Web.config"), Root + "Web.config");
            AppDomain.CurrentDomain.SetData(".appPath", Root);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            // The HttpServerUtility from a context over an empty request is the one tests use for
            // MapPath and hand to InitConfig.
            Server = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter())).Server;
        }

        protected SiteTest()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            // 先让垃圾回收终结前面测试未释放的命令，关闭其SQLite句柄，再删除数据库文件
            GC.Collect();
            // Finalizers must run before the delete below, or files still held open could stop the
            // directory from being removed.
            GC.WaitForPendingFinalizers();
            if (Directory.Exists(Root + "DataBase"))
            {
                Directory.Delete(Root + "DataBase", true);
            }
            Directory.CreateDirectory(Root + "DataBase");
            foreach (string name in new[] { "LabelDB", "LabelData" })
            {
                // Opening a connection to a missing file creates it, so each script runs on an
                // empty database.
                Execute("Data Source=" + Root + "DataBase/" + name + ".db", File.ReadAllText(Path.Combine(output, "DataBase", name + ".sql")));
            }
            // This clears the context a share-mode test may have set, so InitConfig reads the
            // site's root Web.config again.
            HttpContext.Current = null;
            SQLiteStaticInfo.Server = Server;
            ConfigHandler.InitConfig(Server);
        }

        /// <summary>
        /// 在主数据库（或附加的打印记录数据库）上执行SQL。
        /// </summary>
        protected static void Sql(string sql, bool printData = false)
        {
            // printData chooses LabelData.db, where print records are stored. Otherwise the SQL
            // runs on LabelDB.db.
            Execute("Data Source=" + Root + "DataBase/" + (printData ? "LabelData.db" : "LabelDB.db"), sql);
        }

        /// <summary>
        /// 在主数据库上查询一个值。
        /// </summary>
        protected static object Scalar(string sql)
        {
            // The application's own connection is used, so the queries see the main database the
            // business classes use. COUNT results come back as long, which is why tests compare
            // against 0L.
            using (SQLiteConnection conn = SQLiteHelper.GetConnection())
            {
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// A connection is built from the given string instead of SQLiteHelper. This lets it run
        /// before InitConfig has set anything up.
        /// </summary>
        private static void Execute(string connectionString, string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                conn.Open();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 本进程仍打开着的主数据库文件句柄数（读Linux的/proc/self/fd）：未释放的命令使关闭的连接留着句柄。
        /// </summary>
        protected static int OpenDataBaseHandles()
        {
            int count = 0;
            byte[] target = new byte[4096];
            foreach (string fd in Directory.GetFiles("/proc/self/fd"))
            {
                // readlink does not add a terminator. The returned length marks how much of the
                // buffer is the target path, and a length of zero or less skips the entry.
                int length = readlink(fd, target, target.Length);
                // Only links whose target ends in "/LabelDB.db" are counted. Other open files and
                // LabelData.db are ignored.
                if (length > 0 && Encoding.UTF8.GetString(target, 0, length).EndsWith("/LabelDB.db"))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// This call reads the target of a /proc/self/fd link, which ties the handle count to
        /// Linux.
        /// </summary>
        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// 新建一个标签对象：类型1带栏位，类型2带流水号规则，类型3、5两者都带。
        /// </summary>
        protected static Label NewLabel(string code, int type, int categoryId = 1, string timeType = "")
        {
            Label label = new Label();
            label.Code = code;
            label.Name = "标签" + code;
            label.Category = new Category { Id = categoryId };
            label.LabelTypeID = type;
            label.FileName = code + ".btw";
            label.DefaultPrinter = "P1";
            label.Effectiveness = true;
            label.LabelAccessoryItem = new LabelAccessory { LabelWidth = 50.5m, LabelHeight = 30, Material = "PET", Color = "白", CustomerNo = "C1", CustomerType = "T1", CustomerRemark = "R1" };
            label.ColumnList = new System.Collections.Generic.List<GeneralSpec>
            {
                new GeneralSpec { Code = "SN", Name = "序列号", DefaultValue = "0001" },
                new GeneralSpec { Code = "PN", Name = "料号", DefaultValue = "A'1" }
            };
            // With timeType left empty, the numbers never restart by period. Tests pass "年", "年月"
            // or "年月日" to cover that path.
            label.SequenceItem = new SequenceSpec { OriginSequenceNo = "A001", StartIndex = 2, EndIndex = 4, TimeType = timeType, UseSysSequenceNo = true };
            return label;
        }
    }
}
