/*
 * Thin layer over LabelLogDal for label change records: it builds a LabelLog from separate values
 * and passes it on, or forwards queries and deletes unchanged.
 */
using System.Collections.Generic;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;
using System.Data.SQLite;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    public class LabelLogBll
    {

        #region 初始化

        /// <summary>
        /// One DAL instance is created per object and reused by every method.
        /// </summary>
        private LabelLogDal dal = null;

        public LabelLogBll()
        {
            dal = new LabelLogDal();
        }
        #endregion

        #region 标签变更记录

        /// <summary>
        /// 根据条件获取标签变更记录
        /// </summary>
        /// <param name="labelCode">标签编码</param>
        /// <returns>标签变更记录</returns>
        public List<LabelLog> GetLabelLogByConditions(string labelCode)
        {
            return dal.GetLabelLogByConditions(labelCode);
        }

        public void AddLabelLog(string labelCode, string remark, string entryAccount,string status)
        {
            LabelLog log = new LabelLog();
               log.LabelCode=labelCode;
               log.EntryAccount = entryAccount;
               log.Remark = remark;
               log.Status = status;

            dal.AddLabelLog(log);
        }

        /// <summary>
        /// Same as the overload above, but it passes the caller's transaction, so the log entry
        /// commits or rolls back with the label change it records.
        /// </summary>
        public void AddLabelLog(string labelCode, string remark, string entryAccount, string status,SQLiteTransaction tr)
        {
            LabelLog log = new LabelLog();
            log.LabelCode = labelCode;
            log.EntryAccount = entryAccount;
            log.Remark = remark;
            log.Status = status;

            dal.AddLabelLog(log,tr);
        }

        public void DeleteLabelLog(string labelCode, SQLiteTransaction tr)
        {
            dal.DeleteLabelLog(labelCode, tr);
        }
        #endregion
    }
}
