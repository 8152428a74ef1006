namespace Galvitix.LabelManagement.Util
{
    /// <summary>
    /// 标签文件路径设置，由ConfigHandler从站点配置读入，供数据访问层使用。
    /// </summary>
    public static class SQLHelper
    {
        /// <summary>
        /// 共享标签文件路径。
        /// </summary>
        public static string ShareFilePath { get; set; }
        /// <summary>
        /// 标签文件路径（站点下的相对目录，使用共享路径时即为共享路径）。
        /// </summary>
        public static string FilePath { get; set; }
        /// <summary>
        /// 是否使用共享路径，"1"表示使用。
        /// </summary>
        public static string UseShareFilePath { get; set; }
        /// <summary>
        /// 是否为本地文件路径。
        /// </summary>
        public static bool IsLocalFilePath { get; set; }
    }
}
