/*
 * Reads the app settings at startup into a shared static ConfigSettings and into static fields of
 * SQLHelper, then makes sure the file folder exists on disk. InitConfig must run before anything
 * reads ConfigSettings, which is null until InitConfig or the setter assigns it. When
 * UseShareFilePath is "1", the share path replaces SQLHelper.FilePath; otherwise the folder is
 * mapped under the site root.
 */
using Galvitix.LabelManagement.Util;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;

namespace Galvitix.LabelManagement.Service
{
    public class ConfigHandler
    {
        private static ConfigSettings _ConfigSettings;

        public static ConfigSettings ConfigSettings
        {
            get { return _ConfigSettings; }
            set { _ConfigSettings = value; }
        }

        public static void InitConfig(HttpServerUtility server)
        {
            InitConfigSettings(server);
        }

        private static void InitConfigSettings(HttpServerUtility server)
        {
            ConfigSettings = new ConfigSettings();
            // The AppSettings indexer returns null for a missing key, so a missing FilePath,
            // ShareFilePath or UseShareFilePath key makes ToString throw here or below.
            ConfigSettings.FilePath = ConfigurationManager.AppSettings["FilePath"].ToString();

            SQLHelper.ShareFilePath = ConfigurationManager.AppSettings["ShareFilePath"].ToString();
            SQLHelper.FilePath = ConfigurationManager.AppSettings["FilePath"].ToString();
            SQLHelper.UseShareFilePath = ConfigurationManager.AppSettings["UseShareFilePath"].ToString();

            if (SQLHelper.UseShareFilePath == "1")
            {
                // Only SQLHelper.FilePath is switched to the share; ConfigSettings.FilePath keeps
                // the app-setting value.
                SQLHelper.FilePath = SQLHelper.ShareFilePath;

                string localPath = SQLHelper.FilePath;
                if (!Directory.Exists(localPath))
                {
                    Directory.CreateDirectory(localPath);
                }
            }
            else
            {
                // Maps a site-relative path to disk, for example FilePath "tempDB/" becomes the
                // tempDB folder under the application root.
                string localPath =server.MapPath("~/" + ConfigSettings.FilePath);
                if (!Directory.Exists(localPath))
                {
                    Directory.CreateDirectory(localPath);
                }
            }
            // IsLocalFilePath is optional: when the key is absent, SQLHelper.IsLocalFilePath is
            // left as it was, and any value other than "1" sets false.
            if (ConfigurationManager.AppSettings.AllKeys.FirstOrDefault(p => p == "IsLocalFilePath") != null)
            {
                SQLHelper.IsLocalFilePath = ConfigurationManager.AppSettings["IsLocalFilePath"].ToString() == "1" ? true : false;
            }
        }
    }
}
