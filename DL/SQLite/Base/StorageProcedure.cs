namespace Galvitix.LabelManagement.DL.SQLite.Base
{
    /// <summary>
    /// 描述存储过程的数据结构。
    /// </summary>
    public class StorageProcedure
    {
        /// <summary>
        /// 存储过程名。
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 附加数据库名称。
        /// </summary>
        public string AttachDataBaseName { get; set; }
        /// <summary>
        /// 命令的SQL语句块。
        /// </summary>
        public string CommandText { get; set; }
    }


}
