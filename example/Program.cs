/*
 * Builds a site folder under the program's output folder by copying configuration, SQL scripts,
 * Web.config and binaries into it. It then creates two SQLite databases from those scripts if they
 * are missing and starts an ASP.NET application domain rooted at that folder. In that domain,
 * SiteHost hands an HttpServerUtility to the data layer, makes sure a category exists, adds one
 * label to it and prints the labels found for that category. The steps must run in this order,
 * because each one reads what the step before it wrote.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.DL.SQLite.DataLogic;
using Galvitix.LabelManagement.Service;

namespace Galvitix.LabelManagement.Example
{
    /// <summary>
    /// 示例程序：做宿主的那部分工作——用生成输出建站点根目录，以ASP.NET承载，再调用数据层。
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            string site = Path.Combine(output, "site");
            // CreateApplicationHost loads SiteHost's assembly from the site's bin folder, which is
            // why the output binaries are copied there.
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            Copy(Path.Combine(output, "Config"), Path.Combine(site, "Config"), "*");
            Copy(Path.Combine(output, "DataBase"), Path.Combine(site, "DataBase"), "*.sql");
            File.Copy(Path.Combine(output, "Web.config"), Path.Combine(site, "Web.config"), true);
            foreach (string pattern in new[] { "*.dll", "*.exe", "*.config" })
            {
                Copy(output, Path.Combine(site, "bin"), pattern);
            }
            // This runs after the scripts are copied, because CreateDataBase reads name.sql from
            // the site's DataBase folder.
            CreateDataBase(Path.Combine(site, "DataBase"), "LabelDB");
            CreateDataBase(Path.Combine(site, "DataBase"), "LabelData");

            // The call returns a proxy into the new application domain; SiteHost derives from
            // MarshalByRefObject, so Run executes inside the site.
            SiteHost host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);
            host.Run();
        }

        /// <summary>
        /// 数据库文件不存在时，用随程序发布的脚本创建。
        /// </summary>
        private static void CreateDataBase(string folder, string name)
        {
            string dbFile = Path.Combine(folder, name + ".db");
            // An existing database is left untouched, so later runs keep their data and do not
            // apply the script again.
            if (File.Exists(dbFile))
            {
                return;
            }
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbFile))
            {
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                // The whole script is sent as one command text.
                cmd.CommandText = File.ReadAllText(Path.Combine(folder, name + ".sql"));
                cmd.ExecuteNonQuery();
            }
        }

        private static void Copy(string from, string to, string pattern)
        {
            Directory.CreateDirectory(to);
            // Only the top folder is searched, and a missing source folder throws.
            foreach (string file in Directory.GetFiles(from, pattern))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            }
        }
    }

    /// <summary>
    /// 在站点的应用程序域中运行：取一个请求的HttpServerUtility交给数据层，然后调用BLL。
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        public void Run()
        {
            // The request has an empty page and query; it exists only to reach Server, whose
            // MapPath resolves against the site root.
            HttpServerUtility server = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter())).Server;
            // The data layer and configuration need the server before any BLL call is made.
            SQLiteStaticInfo.Server = server;
            ConfigHandler.InitConfig(server);
            Console.WriteLine("站点: " + server.MapPath("~/"));

            CategoryBll categoryBll = new CategoryBll();
            if (categoryBll.GetCategoryByName("示例类别") == null)
            {
                categoryBll.AddCategory(new Category { Name = "示例类别" });
            }
            // The category is read again so that the stored record is used, not the object built
            // above.
            Category category = categoryBll.GetCategoryByName("示例类别");
            Console.WriteLine("类别: {0} {1}", category.Id, category.Name);

            Label label = new Label();
            // The code has one-second resolution, so two runs within the same second produce the
            // same code.
            label.Code = "EX" + DateTime.Now.ToString("yyyyMMddHHmmss");
            label.Name = "示例标签";
            label.Category = category;
            label.LabelTypeID = 1;
            label.FileName = label.Code + ".btw";
            label.Effectiveness = true;
            label.LabelAccessoryItem = new LabelAccessory { LabelWidth = 50, LabelHeight = 30, Material = "PET" };
            label.ColumnList = new System.Collections.Generic.List<GeneralSpec> { new GeneralSpec { Code = "SN", Name = "序列号", DefaultValue = "0001" } };
            new LabelBll().AddLabel(label, "admin");

            foreach (Label item in new LabelBll().GetLabelByCondition(0, category.Name, null, null, null, null, null))
            {
                Console.WriteLine("标签: {0} {1} 类型{2} {3} {4}x{5}", item.Code, item.Name, item.LabelTypeID, item.Category.Name, item.LabelAccessoryItem.LabelWidth, item.LabelAccessoryItem.LabelHeight);
            }
        }
    }
}
