/*
 * Manages labels stored in SQLite: creating, editing, querying, deleting them and reserving serial
 * numbers for printing. Each write method opens its own connection, begins one transaction, passes
 * it to the data-access objects in a fixed order, commits, and closes the connection in its
 * finally block. Query methods build a SQL WHERE fragment from whichever filters are given,
 * escaping quotes and coercing numbers, and pass it to LabelDal. GetLabelNextNo keeps a counter of
 * numbers already handed out and returns the next block. DeleteLabelByCode also removes the
 * label's stored file after the database commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.Util;
using System.IO;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    /// <summary>
    /// Stateless service. Every method creates its own data-access objects and connection, so
    /// instances can be created freely and nothing is shared between calls.
    /// </summary>
    public class LabelBll
    {
        #region 方法

        /// <summary>
        ///添加标签。
        /// </summary>
        /// <param name="label">要添加的标签对象</param>
        /// <param name="account">操作人</param>
        public void AddLabel(Label label, string account)
        {
            // Receives each spec insert's result but never reads it; a failing insert takes effect
            // only by throwing.
            bool bResult;
            SQLiteConnection conn=null;
            SQLiteTransaction trans=null;
            try
            {                
                // The same transaction is passed to every data-access call below, so the label
                // row, its accessories and its spec rows are committed together.
                conn = SQLiteHelper.GetConnection();
                conn.Open();
                trans = conn.BeginTransaction();

                // The label row is written first, before the rows keyed by label.Code.
                LabelDal labelDal = new LabelDal();
                //添加标签
                labelDal.AddLabel(label, trans, account);

                //添加标签配件
                LabelAccessoryDal labelAccessoryDal = new LabelAccessoryDal();
                // Accessory rows are keyed by the label code and written for every label type.
                labelAccessoryDal.InsertLabelAccessory(label.Code, label.LabelAccessoryItem, trans);
                
                //一般格式标签
                if (label.LabelTypeID == (int)SysLabelTypeEnum.GeneralLabel)
                {
                    // A general label stores its ColumnList as one string, built by SQLiteHelper
                    // with the "Label_Table" argument and saved under the label code.
                    GeneralSpecDal generalSpecDal = new GeneralSpecDal();

                    string strColumns = string.Empty;
                    //转换一般模板中的扩展项中数据为字符串 
                    strColumns = SQLiteHelper.ToGeneralSpecColumnString(label.ColumnList, "Label_Table");
                    bResult = generalSpecDal.AddGeneralSpec(label.Code, strColumns, trans, account);
                }
                //序列号格式标签
                else if (label.LabelTypeID == (int)SysLabelTypeEnum.SequenceLabel)
                {
                    SequenceSpecDal sequenceSpecDal = new SequenceSpecDal();
                    // A sequence label stores its SequenceItem settings instead of column data.
                    bResult = sequenceSpecDal.AddSequenceSpec(label.Code, label.SequenceItem, trans, account);
                }
                //一般格式标签+序列号格式标签
                else if ((label.LabelTypeID == 3) || (label.LabelTypeID == (int)SysLabelTypeEnum.SequenceExtendedLabel))
                {
                    #region 一般格式标签

                    // Type 3 and the extended sequence type get both a general spec and a sequence
                    // spec, in that order, in the same transaction. A type matching none of the
                    // branches gets only the label and accessory rows.
                    GeneralSpecDal generalSpecDal = new GeneralSpecDal();

                    string strColumns = string.Empty;
                    //转换一般模板中的扩展项中数据为字符串 
                    strColumns = SQLiteHelper.ToGeneralSpecColumnString(label.ColumnList, "Label_Table");
                    bResult = generalSpecDal.AddGeneralSpec(label.Code, strColumns, trans, account);  

                    #endregion

                    #region 序列号格式标签

                    SequenceSpecDal sequenceSpecDal = new SequenceSpecDal();
                    bResult = sequenceSpecDal.AddSequenceSpec(label.Code, label.SequenceItem, trans, account);  

                    #endregion                
                }                

                //提交事务
                trans.Commit();

            }
            catch (Exception ex)
            {
                // Any failure is rethrown before Commit is reached; the finally block still closes
                // the connection.
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike, so the connection opened above is closed on
                // every path.
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        ///修改标签以及标签规格参数。
        /// </summary>
        /// <param name="label">要编辑的标签</param>
        /// <param name="account">操作人</param>
        /// <param name="remark">修改原因</param>
        public void EditLabelWithRemark(Label label, string account, string remark)
        {
            SQLiteConnection conn = null;
            SQLiteTransaction trans = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();
                trans = conn.BeginTransaction();

                // Same order as AddLabel: label row, accessories, then the type-specific spec, all
                // inside one transaction.
                LabelDal labelDal = new LabelDal();
                //修改标签
                labelDal.EditLabel(label, trans, account);

                //修改标签配件
                LabelAccessoryDal labelAccessoryDal = new LabelAccessoryDal();
                labelAccessoryDal.UpdateLabelAccessory(label.Code, label.LabelAccessoryItem, trans);

                //一般格式标签
                if (label.LabelTypeID == (int)SysLabelTypeEnum.GeneralLabel)
                {
                    #region 一般模板项

                    GeneralSpecDal generalSpecDal = new GeneralSpecDal();

                    string strColumns = string.Empty;

                    // When ColumnList is null the general spec is left as stored rather than
                    // cleared; a non-null empty list is still converted and written.
                    if (label.ColumnList != null)
                    {
                        //转换一般模板中的扩展项中数据为字符串 
                        strColumns = SQLiteHelper.ToGeneralSpecColumnString(label.ColumnList, "Label_Table");

                        generalSpecDal.EditGeneralSpec(label.Code, strColumns, trans, account);
                    }

                    #endregion
                }
                else if (label.LabelTypeID == (int)SysLabelTypeEnum.SequenceLabel)
                {
                    #region 序列号格式项

                    SequenceSpecDal sequenceSpecDal = new SequenceSpecDal();
                    // The sequence spec is always rewritten from label.SequenceItem, with no null
                    // check of its own.
                    sequenceSpecDal.EditSequenceSpec(label.Code, label.SequenceItem, trans, account);

                    #endregion
                }
                else if (label.LabelTypeID == 3 || label.LabelTypeID == (int)SysLabelTypeEnum.SequenceExtendedLabel)
                {
                    #region 一般模板项

                    GeneralSpecDal generalSpecDal = new GeneralSpecDal();

                    string strColumns = string.Empty;

                    if (label.ColumnList != null)
                    {
                        //转换一般模板中的扩展项中数据为字符串 
                        strColumns = SQLiteHelper.ToGeneralSpecColumnString(label.ColumnList, "Label_Table");

                        generalSpecDal.EditGeneralSpec(label.Code, strColumns, trans, account);
                    }

                    #endregion

                    #region 序列号格式项

                    SequenceSpecDal sequenceSpecDal = new SequenceSpecDal();
                    sequenceSpecDal.EditSequenceSpec(label.Code, label.SequenceItem, trans, account);  

                    #endregion
                }

                //添加一笔记录到LabelLog
                LabelLogBll labelLogBll = new LabelLogBll();
                // Editing, unlike adding, also writes a log row with the given remark and the
                // fixed action text "修改". It shares the transaction, so the edit and its log entry
                // are committed together.
                labelLogBll.AddLabelLog(label.Code, remark, account, "修改", trans);

                //提交事务
                trans.Commit();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 根据条件查询。
        /// </summary>
        /// <param name="labelTypeID">标签类型ID</param>
        /// <param name="category">类别</param>
        /// <param name="code">编码</param>
        /// <param name="name">名称</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="account">创建人</param>
        /// <param name="loginAccount">登录帐号</param>
        /// <returns></returns>
        public List<Label> GetLabelByCondition(int labelTypeID, string category, string code, string name, DateTime? startTime, 
            DateTime? endTime, string account, string loginAccount = "", string departmentID = null, bool? Effectiveness = null)
        {
            // labelTypeID 0 means all types and concatenates general results followed by sequence
            // results. Any id not matched below returns an empty list.
            List<Label> labelList = new List<Label>();
            //全部类型
            if (labelTypeID==0)
            {
                //添加一般格式标签符合条件的结果
                labelList.AddRange(GetGeneralLabelByCondition(category, code, name, startTime, endTime, account, loginAccount, departmentID, Effectiveness));
                
                //添加序列格式标签符合条件的结果
                labelList.AddRange(GetSequenceLabelByCondition(category, code, name, startTime, endTime, account, loginAccount, departmentID, Effectiveness));      
            }
            else if (labelTypeID == (int)SysLabelTypeEnum.GeneralLabel)
            {
                //添加一般格式标签符合条件的结果
                labelList.AddRange(GetGeneralLabelByCondition(category, code, name, startTime, endTime, account, loginAccount, departmentID, Effectiveness));  
            }
            else if (labelTypeID == (int)SysLabelTypeEnum.SequenceLabel || labelTypeID == 3 || labelTypeID == (int)SysLabelTypeEnum.SequenceExtendedLabel)
            {
                //添加序列格式标签符合条件的结果
                labelList.AddRange(GetSequenceLabelByCondition(category, code, name, startTime, endTime, account, loginAccount, departmentID, Effectiveness));      
            }

            // For any of the sequence-related ids the same query runs. Its condition selects types
            // 2, 3 and 5 together, so passing type 2 also returns labels of types 3 and 5.
            return labelList;
        }

        /// <summary>
        /// 根据LabelCode查询
        /// </summary>
        /// <param name="code">LabelCode</param>
        /// <returns>List</returns>
        public List<Label> GetLabelByLabelCode(string code)
        {
            // Looks up a label by its exact code in both the general and the sequence queries and
            // concatenates the results. GetLabelNextNo relies on this and takes the first entry.
            List<Label> labelList = new List<Label>();
            LabelDal labelDal = new LabelDal();
            //Condition
            string strCondition = String.Empty;
            if (!String.IsNullOrEmpty(code))
            {
                // Exact equality, unlike the substring match on code in the condition searches.
                // When code is null or empty the condition stays an empty string.
                strCondition += " l.Code='" + EscapeSqlValue(code) + "'";
            }

            // The empty second argument is the loginAccount value; the condition searches pass
            // their own loginAccount here.
            labelList.AddRange(labelDal.GetGeneralLabelByCondition(strCondition, ""));
            labelList.AddRange(labelDal.GetSequenceLabelByCondition(strCondition, ""));
            return labelList;
        }

        /// <summary>
        /// 根据条件查询一般格式类型的标签
        /// </summary>
        /// <param name="category"></param>
        /// <param name="code"></param>
        /// <param name="name"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public List<Label> GetGeneralLabelByCondition(string category, string code, string name, DateTime? startTime, 
                DateTime? endTime, string account,string loginAccount = "", string departmentID = null,bool? Effectiveness = null)
        {
            LabelDal labelDal = new LabelDal();
            //Condition
            string strCondition = " l.LabelTypeID=1 ";
            // The condition starts with the type filter, so each optional clause can begin with
            // "and". The aliases l, c and d refer to tables in the query built by LabelDal.
            // Category is matched exactly.
            if (!String.IsNullOrEmpty(category))
            {
                strCondition += " and c.Name='" + EscapeSqlValue(category) + "'";
            }
            if (!String.IsNullOrEmpty(name))
            {
                // Name, account and code are matched as substrings: name "box" becomes l.Name like
                // '%box%'.
                strCondition += " and l.Name like '%" + EscapeSqlValue(name) + "%'";
            }

            // The date clause is added only when at least one bound is given. The helper receives
            // the " AND" connector and the l.EntryTime column.
            if (startTime != null || endTime != null)
            {
                strCondition += Utility.GetConditionByDateFromToInSQLite(" AND", "l.EntryTime", startTime, endTime);
            }
            if (!String.IsNullOrEmpty(account))
            {
                strCondition += " AND l.EntryAccount like '%" + EscapeSqlValue(account) + "%'";
            }
            if (!String.IsNullOrEmpty(code))
            {
                strCondition += " and l.Code like '%" + EscapeSqlValue(code) + "%'";
            }
            // A department id that is not an integer becomes NULL, giving "d.ID=NULL", which
            // matches no row, so the result is empty rather than unfiltered.
            if (!String.IsNullOrEmpty(departmentID))
            {
                strCondition += " and d.ID=" + ToSqlNumber(departmentID);
            }

            // A null Effectiveness leaves the filter off, so both states are returned. True or
            // false adds an equality on l.Effectiveness with the number produced by the Utility
            // helper.
            if (Effectiveness != null)
            {
                strCondition += " and l.Effectiveness=" + Utility.GetOracleNumberByBool(Effectiveness.Value, 1);
            }
            // loginAccount is passed on to LabelDal unchanged; an empty string is the default.
            return labelDal.GetGeneralLabelByCondition(strCondition, loginAccount);
        }

        /// <summary>
        /// 根据条件查询序列格式类型的标签
        /// </summary>
        /// <param name="category"></param>
        /// <param name="code"></param>
        /// <param name="name"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public List<Label> GetSequenceLabelByCondition(string category,string code, string name, DateTime? startTime, 
                DateTime? endTime, string account, string loginAccount = "", string departmentID = null, bool? Effectiveness = null)
        {
            LabelDal labelDal = new LabelDal();
            //Condition
            string strCondition = " (l.LabelTypeID=3 or l.LabelTypeID=2 or l.LabelTypeID=5) ";
            // Same filter rules as the general search, starting from the type filter for types 3,
            // 2 and 5.
            if (!String.IsNullOrEmpty(category))
            {
                strCondition += " and c.Name='" + EscapeSqlValue(category) + "'";
            }
            if (!String.IsNullOrEmpty(name))
            {
                strCondition += " and l.Name like '%" + EscapeSqlValue(name) + "%'";
            }

            // The date, account and code clauses match the general search, so both halves of a
            // type-0 search apply identical filters.
            if (startTime != null || endTime != null)
            {
                strCondition += Utility.GetConditionByDateFromToInSQLite(" AND", "l.EntryTime", startTime, endTime);
            }
            if (!String.IsNullOrEmpty(account))
            {
                strCondition += " AND l.EntryAccount like '%" + EscapeSqlValue(account) + "%'";
            }
            if (!String.IsNullOrEmpty(code))
            {
                strCondition += " and l.Code like '%" + EscapeSqlValue(code) + "%'";
            }
            if (!String.IsNullOrEmpty(departmentID))
            {
                strCondition += " and d.ID=" + ToSqlNumber(departmentID);
            }

            if (Effectiveness != null)
            {
                strCondition += " and l.Effectiveness=" + Utility.GetOracleNumberByBool(Effectiveness.Value, 1);
            }

            // Returned without merging, so GetLabelByCondition appends these after any general
            // results.
            return labelDal.GetSequenceLabelByCondition(strCondition, loginAccount);
        }

        /// <summary>
        /// 根据标签编码删除标签。
        /// </summary>
        /// <param name="code">标签编码</param>
        /// <returns></returns>
        public bool DeleteLabelByCode(string code)
        {
            // Returns true when it finishes; every failure surfaces as a thrown exception, never
            // as false.
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();
                SQLiteTransaction trans = conn.BeginTransaction();
                LabelDal labelDal = new LabelDal();
                // The file name is read before the label row is deleted, because that row is
                // needed to find it.
                string fileName = labelDal.GetFileNameByLabelCode(code);

                //数据库删除标签
                labelDal.DeleteLabelByCode(code, trans);

                //数据库删除标签日志
                LabelLogDal labelLogDal = new LabelLogDal();
                labelLogDal.DeleteLabelLog(code, trans);

                //删除标签配件
                LabelAccessoryDal labelAccessoryDal = new LabelAccessoryDal();
                labelAccessoryDal.DeleteLabelAccessory(code, trans);
     
                // The database rows for the label, its log and its accessories are committed
                // before the file is touched. A failure while deleting rows therefore leaves the
                // file on disk.
                trans.Commit();

                //删除文件
                string serverPath = string.Empty;
                // When UseShareFilePath is "1", the share path is copied into the static
                // SQLHelper.FilePath. Later readers of FilePath then see the share path.
                if (SQLHelper.UseShareFilePath == "1")
                {
                    //共享
                    SQLHelper.FilePath = SQLHelper.ShareFilePath;
                    serverPath = SQLHelper.FilePath;
                }
                else
                {
                    // Otherwise FilePath is treated as relative to the application root and mapped
                    // to a physical folder.
                    serverPath = SQLiteStaticInfo.Server.MapPath("~/" + SQLHelper.FilePath);
                }
                // A missing file is skipped silently, so deleting a label whose file is already
                // gone still succeeds.
                String path = Path.Combine(serverPath, fileName);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                

                // Reached only after both the commit and the file step have finished.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            
        }

        /// <summary>
        /// 根据标签编码获取控件名称
        /// </summary>
        /// <param name="labelCode">标签编码</param>
        /// <returns>string</returns>
        public string GetFileNameByLabelCode(string labelCode)
        {
            LabelDal labelDal = new LabelDal();
            // Runs without a transaction on LabelDal's own access path.
            return labelDal.GetFileNameByLabelCode(labelCode);
        }


        /// <summary>
        /// 获取下一批流水码
        /// </summary>
        /// <param name="label">Label对象</param>
        /// <param name="printQty">打印数量</param>
        /// <returns></returns>
        public Label GetLabelNextNo(Label label,int printQty)
        {
            LabelDal labelDal = new LabelDal();
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();
                SQLiteTransaction trans = conn.BeginTransaction();

                // The period string comes from the label's TimeType: "yyyy", "yyyymm" or
                // "yyyymmdd" produce four, six or eight digits of the current time. Any other type
                // gives an empty string, so the label has a single counter that never resets by
                // period.
                string date = String.Empty;
                DateTime time = DateTime.Now;
                switch (Utility.GetEnglishTimeType(label.SequenceItem.TimeType))
                {
                    case "yyyy":
                        date = time.ToString("yyyy");
                        break;
                    case "yyyymm":
                        date = time.ToString("yyyyMM");
                        break;
                    case "yyyymmdd":
                        date = time.ToString("yyyyMMdd");
                        break;
                    default:
                        date = "";
                        break;
                }

                // startIndex and endIndex are 1-based inclusive positions of the serial digits
                // inside OriginSequenceNo.
                int startIndex = 0;
                int endIndex = 0;
                string nextNo = "";
                string originSequenceNo = "";


                //查询该标签的LabelSequenceNo
                LabelSequenceNo labelSequenceNo = labelDal.GetLabelNextNo(label.Code,date,trans);
                //获取hex流水码开始位置和结束位置
                List<Label> labelList = GetLabelByLabelCode(label.Code);
                // Returns the first match from the general and sequence queries. If no label has
                // this code, the transaction is rolled back and an exception is thrown.
                Label labelTemp = labelList.FirstOrDefault();
                if (labelTemp == null)
                {
                    trans.Rollback();
                    throw new Exception("找不到标签。");
                }
                // The digits are cut out and parsed as a decimal integer. Example:
                // OriginSequenceNo "A00007B" with startIndex 2 and endIndex 6 gives Substring(1,
                // 5) = "00007", so the value is 7 and the field is 5 digits wide.
                startIndex = labelTemp.SequenceItem.StartIndex;
                endIndex = labelTemp.SequenceItem.EndIndex;
                originSequenceNo = labelTemp.SequenceItem.OriginSequenceNo;
                //获取流水码HEX（int类型）
                Int32 originSequenceNoInt = Convert.ToInt32(originSequenceNo.Substring(startIndex - 1, endIndex - startIndex + 1));

                //opNextNo有qty的HEX
                if (labelSequenceNo != null)
                {
                    nextNo = labelSequenceNo.NextNo;
                }
                //opNextNo没有qty的HEX（int类型）
                Int32 oldNextNoInt = 0;
                // NextNo is stored as text and holds how many numbers have already been handed out
                // for this code and period. A missing row or empty text counts as 0.
                if (!String.IsNullOrEmpty(nextNo))
                {
                    oldNextNoInt = Convert.ToInt32(nextNo);
                }


                // Returned empty when the block does not fit. Callers detect exhaustion by
                // SequenceItem being unset.
                Label labelReturn = new Label();
                // The last number of the block must fit in the field width. Example: origin 7, 10
                // used, printQty 5 gives 7+10+5-1 = 21, compared against 10^5-1 = 99999 for a
                // 5-digit field. A block ending past 99999 is refused and nothing is stored.
                if ((originSequenceNoInt + oldNextNoInt + printQty - 1) > (Math.Pow(10, endIndex - startIndex + 1) - 1))
                {
                    trans.Rollback();
                    return labelReturn;
                }

                

                // A positive counter means a row already exists for this code and period, so it is
                // updated. Otherwise a row is inserted.
                if (oldNextNoInt > 0)
                {
                    //oldNextNoInt大于0，则更新
                    labelSequenceNo.NextNo = (oldNextNoInt + printQty).ToString();
                    // The stored count grows by printQty. Example: 10 used plus 5 printed stores
                    // "15", so the next call starts at origin + 15.
                    labelDal.UpdateLabelNextNo(labelSequenceNo, trans);

                    labelReturn.SequenceItem = new SequenceSpec();
                    // The block is inclusive: origin 7 with 10 used and printQty 5 returns StartNo
                    // 17 and EndNo 21.
                    labelReturn.SequenceItem.StartNo = originSequenceNoInt + oldNextNoInt;
                    labelReturn.SequenceItem.EndNo = originSequenceNoInt + oldNextNoInt + printQty - 1;
                }
                else
                {
                    //oldNextNoInt小于等于0，则插入
                    if (labelSequenceNo == null)
                    {
                        // A first request in a new period builds a fresh row with the label code
                        // and period string. A fetched row whose NextNo is empty or zero is
                        // inserted as fetched.
                        labelSequenceNo = new LabelSequenceNo();
                        labelSequenceNo.LabelCode = label.Code;
                        labelSequenceNo.Date = date;
                    }
                    // With oldNextNoInt at 0 the stored count is just printQty, and the block
                    // starts at the origin value itself: origin 7 and printQty 5 give 7 to 11,
                    // stored "5".
                    labelSequenceNo.NextNo = (oldNextNoInt + printQty).ToString();
                    labelDal.InsertLabelNextNo(labelSequenceNo, trans);

                    labelReturn.SequenceItem = new SequenceSpec();
                    labelReturn.SequenceItem.StartNo = originSequenceNoInt + oldNextNoInt;
                    labelReturn.SequenceItem.EndNo = originSequenceNoInt + oldNextNoInt + printQty - 1;
                }

                // The read, the range check and the counter write all run in this one transaction,
                // so a failure before this point stores no counter change.
                trans.Commit();

                return labelReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closes the connection on every path, including the early return after the range
                // check.
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        #endregion 方法

        /// <summary>
        /// 更改生效失效状态
        /// </summary>
        /// <param name="labelCode">Label编码</param>
        /// <param name="effectiveness">生效失效状态</param>
        public void UpdateLabelState(string labelCode, bool effectiveness)
        {
            LabelDal labelDal = new LabelDal();
            // Runs outside any transaction in this class and writes only the effectiveness flag of
            // the label row.
            labelDal.UpdateLabelState(labelCode, effectiveness);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so a value such as "it's" becomes 'it''s' inside the
            // quoted literal. Null is returned unchanged, though every caller checks for null or
            // empty first.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 转换为SQL数值，非数值时返回不匹配任何记录的条件值
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            long number;
            // Parses as a 64-bit integer and re-renders it, so " 12" becomes "12" and "abc"
            // becomes "NULL".
            if (long.TryParse(value, out number))
            {
                return number.ToString();
            }
            // Used after "=", NULL makes the comparison never true, so a non-numeric department id
            // filters out every row.
            return "NULL";
        }
    }
}
