/*
 * Works out the backup and data file locations from the web application's root folder. Each
 * property reads the shared Server, which must be assigned before these properties or any
 * SQLiteHelper path method are used.
 */
using System;

using System.Web;
using System.IO;

namespace Galvitix.LabelManagement.DL.SQLite.Base
{
    /// <summary>
    /// SQLite数据库静态公共信息值。
    /// </summary>
    public class SQLiteStaticInfo
    {
        /// <summary>
        /// IIS请求处理程序实例。
        /// </summary>
        public static System.Web.HttpServerUtility Server { get; set; }

        /// <summary>
        /// 数据库备份位置。
        /// </summary>
        public static string BackupPath
        {
            get
            {
                // Trimming the trailing backslash makes GetParent return the folder above the
                // root. For C:\Site\Web\, the backup folder is C:\Site\DataBase\Backup, a fixed
                // location that does not come from the configuration.
                var tempPath = Server.MapPath("~/").TrimEnd('\\');
                DirectoryInfo dir = Directory.GetParent(tempPath);
                return Path.Combine(dir.FullName, @"DataBase\Backup");
            }
        }

        /// <summary>
        /// 备份文件列表描述的XML文件名。
        /// </summary>
        public static string BackupXMLFileName
        {
            get
            {
                // The backup list and the restore log are both stored in BackupPath.
                return Path.Combine(BackupPath, "backup.xml");
            }
        }

        /// <summary>
        /// 备份文件恢复日志文件名。
        /// </summary>
        public static string RestoreLogFileName
        {
            get
            {
                return Path.Combine(BackupPath, "log.txt");
            }
        }

        /// <summary>
        /// 数据文件的完全路径。
        /// </summary>
        public static string DataFileName
        {
            get
            {
                // The path is built the same way as in SQLiteHelper.GetConnection, and the
                // configuration is read again on every access.
                var file = Server.MapPath(SQLiteHelper.ConfigFileName);
                var configuration = Serializer<SQLiteSystemConfiguration>.Deserialize(file);

                var tempPath = Server.MapPath("~/").TrimEnd('\\');
                DirectoryInfo dir = Directory.GetParent(tempPath);
                var path = Path.Combine(dir.FullName, configuration.SQLiteDataBasePath);
                return Path.Combine(path, configuration.SQLiteDataBaseFileName);
            }
        }

    }
}
