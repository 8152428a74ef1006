using System.Collections.Generic;

namespace Galvitix.LabelManagement.DL.SQLite.Base
{
    /// <summary>
    /// 描述SQLite数据库配置参数的数据结构。
    /// </summary>
    public class SQLiteSystemConfiguration
    {
        /// <summary>
        /// 数据库路径。
        /// </summary>
        public string SQLiteDataBasePath { get; set; }
        /// <summary>
        /// 数据库文件名。
        /// </summary>
        public string SQLiteDataBaseFileName { get; set; }
        /// <summary>
        /// 附加数据库文件名（还需添加数据库路径字段）。
        /// SQLiteDataBasePath + SQLiteAttachDataBaseFileName即为附加数据库的完整路径。
        /// </summary>
        public string SQLiteAttachDataBaseFileName { get; set; }
        /// <summary>
        /// 存储过程列表。
        /// </summary>
        public List<StorageProcedure> StorageProcedureList { get; set; }
    }
}
