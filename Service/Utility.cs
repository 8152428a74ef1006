/*
 * Builds download paths from the shared configuration.
 */
namespace Galvitix.LabelManagement.Service
{
    public class Utility
    {
        /// <summary>
        /// 获得下载文件名 ( tempDB/fileName )
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetDownLoadFileName(string fileName)
        {
            // Plain concatenation with no separator, so FilePath must end with one: "tempDB/" +
            // "a.lbl" gives "tempDB/a.lbl". This throws if InitConfig has not run, because
            // ConfigSettings is still null.
            return ConfigHandler.ConfigSettings.FilePath + fileName;
        }
    }
}
