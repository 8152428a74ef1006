/*
 * Holds the configured file folder, filled by ConfigHandler at startup; FileExe is not set there
 * and stays null unless assigned elsewhere.
 */
namespace Galvitix.LabelManagement.Service
{
    public class ConfigSettings
    {
        private string _FilePath;
        private string _FileExe;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }


        public string FileExe
        {
            get { return _FileExe; }
            set { _FileExe = value; }
        }
    }
}
