using System.Collections.Generic;

using System.Xml.Serialization;
using System.Web;
using Galvitix.LabelManagement.DL.SQLite.Base;

namespace Galvitix.LabelManagement.DL.SQLite.Base
{
    /// <summary>
    /// 描述数据库数据备份的数据结构。
    /// </summary>
    public class SQLiteDataBaseBackup
    {
        /// <summary>
        /// 备份的文件列表。
        /// </summary>
        public List<DataBaseItem> ItemList { get; set; }
    }
}
