using System;

namespace Galvitix.LabelManagement.DL.SQLite.Base
{
    /// <summary>
    /// 描述数据库数据备份单个文件的数据结构。
    /// </summary>
    public class DataBaseItem
    {
        /// <summary>
        /// 备份的文件名。
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 备份说明。
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 备份人员。
        /// </summary>
        public string BackupAccount { get; set; }
        /// <summary>
        /// 备份时间。
        /// </summary>
        public DateTime BackupTime { get; set; }
    }
}
