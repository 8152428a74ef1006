/*
 * Passes backup, restore and backup-list requests straight through to a BackupDal, creating a new
 * one for each call. Nothing is kept between calls, and no exception is caught here.
 */
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    public class BackupBll
    {
        /// <summary>
        /// 备份数据
        /// </summary>
        public void Backup(string description, string account)
        {
            BackupDal backupDal = new BackupDal();
            backupDal.Backup(description,account);
        }

        /// <summary>
        /// 还原数据
        /// </summary>
        /// <param name="account"></param>
        public void RestoreBackup(string account, DataBaseItem item)
        {
            BackupDal backupDal = new BackupDal();
            // The account and the chosen DataBaseItem are handed on unchanged.
            backupDal.RestoreBackup(account, item);
        }

        /// <summary>
        /// 获取备份列表
        /// </summary>
        /// <returns></returns>
        public SQLiteDataBaseBackup GetDataBaseBackupList()
        {
            BackupDal backupDal = new BackupDal();
            return backupDal.GetDataBaseBackupList();
        }
    }
}
