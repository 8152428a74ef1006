/*
 * Copies the live SQLite database into a new GUID-named file under the backup folder and records
 * each copy in an XML index. It restores by copying a chosen backup file over the data file and
 * logging the restore, and it reads the index back sorted by time. Backup calls
 * GetDataBaseBackupList to load the existing index, appends one entry and serializes the whole
 * index again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.IO;
using Galvitix.LabelManagement.DL.SQLite.Base;


namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    public class BackupDal
    {
        /// <summary>
        /// 备份数据库
        /// </summary>
        public void Backup(string description,string account)
        {
            SQLiteConnection sourceCon = null;
            SQLiteConnection destCon = null;
            try
            {
                string conStr = "Data Source=" +SQLiteStaticInfo.DataFileName;
                sourceCon = new SQLiteConnection(conStr);
                sourceCon.Open();

                // The GUID name keeps each backup file unique. Only this bare name, not the full
                // path, is stored in the index, and RestoreBackup joins it with BackupPath again.
                string backupFile = Guid.NewGuid().ToString()+".DB";
                if(!Directory.Exists(SQLiteStaticInfo.BackupPath))
                {
                    Directory.CreateDirectory(SQLiteStaticInfo.BackupPath);
                }
                string backupFilename = System.IO.Path.Combine(SQLiteStaticInfo.BackupPath, backupFile);

                destCon = new SQLiteConnection("Data Source=" + backupFilename);
                destCon.Open();
                // Uses the SQLite online backup API from "main" to "main": -1 copies all pages in
                // one step, and 2000 is the retry wait in milliseconds while the source is busy.
                // The index is updated only after this returns, so a failed copy adds no entry.
                sourceCon.BackupDatabase(destCon, "main", "main", -1, null, 2000);

                //在备份文件XML文件中插入一条记录,备份文件XML也必须序列化
                SQLiteDataBaseBackup item=GetDataBaseBackupList();
                // A null result means no index could be read, so a fresh index with an empty list
                // is started.
                if (item == null)
                {
                    item = new SQLiteDataBaseBackup();
                    item.ItemList = new List<DataBaseItem>();
                }

                DataBaseItem uItem = new DataBaseItem();
                uItem.Description = description;
                uItem.BackupAccount = account;
                uItem.BackupTime = DateTime.Now;
                uItem.FileName = backupFile;

                item.ItemList.Add(uItem);
                Serializer<SQLiteDataBaseBackup>.Serialize(SQLiteStaticInfo.BackupXMLFileName, item);
            }
           catch(Exception ex) 
            {
                throw ex; 
            }
           finally
           {

               // Both connections are closed here whether the copy succeeded or threw, and the
               // null checks cover a failure before either connection was created.
               if (sourceCon != null && sourceCon.State != System.Data.ConnectionState.Closed)
               {
                   sourceCon.Close();
               }
               if (destCon != null && destCon.State != System.Data.ConnectionState.Closed)
               {
                   destCon.Close();
               }
           }
        }


        /// <summary>
        /// 根据备份的名称,恢复数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="item"></param>
        public void RestoreBackup(string account, DataBaseItem item)
        {
            // The data file is overwritten in place because the overwrite flag is true. If the
            // copy throws, nothing is logged.
            string filename = System.IO.Path.Combine(SQLiteStaticInfo.BackupPath, item.FileName);
            //用备份文件覆盖数据文件
            File.Copy(filename, SQLiteStaticInfo.DataFileName, true);

            //把恢复信息写入日志
            using (FileStream fs = new FileStream(SQLiteStaticInfo.RestoreLogFileName, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter streamWriter = new StreamWriter(fs, Encoding.Default))
                {
                    // Each restore appends one comma-separated line: local time, backup file name,
                    // account.
                    streamWriter.WriteLine(string.Format("{0},{1},{2}",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),item.FileName,account));
                }
            }
            
        }

        /// <summary>
        /// 读取目录备份的记录
        /// </summary>
        /// <returns></returns>
        public SQLiteDataBaseBackup GetDataBaseBackupList()
        {
           SQLiteDataBaseBackup item= Serializer<SQLiteDataBaseBackup>.Deserialize(SQLiteStaticInfo.BackupXMLFileName);
           if (item != null)
           {
               // Entries come back in ascending BackupTime, oldest first.
               item.ItemList = item.ItemList.OrderBy(p => p.BackupTime).ToList();
           }
           return item;
        }

    }

 }
