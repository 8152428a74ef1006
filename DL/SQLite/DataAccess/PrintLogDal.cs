/*
 * Reads and writes print-log records in SQLite. Each method fetches a named SQL template through
 * SQLiteHelper.GetStorageProcedure, fills its placeholders with string.Format, and runs the
 * resulting text. Every public method opens its own connection and closes it in a finally block,
 * so calls share no state and need no particular order. The query methods fill a DataSet and map
 * the rows of its first table onto PrintLog objects, while AddPrintLog and DeletePrintLog run
 * non-queries. String arguments pass through EscapeSqlText before formatting, except the
 * conditions fragment.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.Util;
using Galvitix.LabelManagement.Util.DataAccess;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    public class PrintLogDal
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubling each single quote keeps the value inside a single-quoted SQL literal, for
            // example a'b becomes a''b. A null value passes through as null, and string.Format
            // then renders it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 通过查询条件获取打印列表
        /// </summary>
        /// <param name="conditions"></param>
        /// <param name="loginAccount"></param>
        /// <returns></returns>
        public List<PrintLog> GetPrintLogByConditions(string conditions, string loginAccount)
        {
            // Declared outside the try so the finally block can reach it. It stays null if
            // GetConnection throws, which is why the finally block checks for null.
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "rPrintLogByConditions";
                // The template text is looked up by this name. As the Format call below fills it,
                // {0} receives the conditions fragment and {1} the escaped login account.
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                List<PrintLog> listResult = new List<PrintLog>();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // conditions is inserted verbatim, so callers must pass a fragment that is already
                // valid SQL for this template; only loginAccount is escaped.
                string sql = string.Format(storageProcedure.CommandText, conditions, EscapeSqlText(loginAccount));
                command.CommandText = sql;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                // Fill runs the query and loads each result set into its own table; only Tables[0]
                // is read below.
                da.Fill(ds);
                // If no table is produced the loop is skipped, and the caller gets an empty list
                // rather than null.
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        PrintLog item = new PrintLog();
                        // ToString on a NULL column (DBNull) yields an empty string, so the text
                        // fields are never null.
                        item.LabelCode = row["LabelCode"].ToString();
                        item.Category = row["Category"].ToString();
                        item.Name = row["Name"].ToString();
                        item.EntryAccount = row["EntryAccount"].ToString();
                        // EntryTime and LabelTypeID go straight through Convert, so a NULL in
                        // either column throws InvalidCastException and aborts the whole call,
                        // with no partial list returned.
                        item.EntryTime = System.Convert.ToDateTime(row["EntryTime"]);
                        item.LabelTypeID = System.Convert.ToInt32(row["LabelTypeID"]);
                        item.LabelTypeName = row["LabelTypeName"].ToString();
                        item.Qty = CommonDal.ReadInt(row["Qty"]);
                        // Each log gets a fresh Label whose Code mirrors the log's LabelCode, plus
                        // an accessory record built from the same row.
                        item.LabelModel = new Label();
                        item.LabelModel.Code = item.LabelCode;
                        item.LabelModel.LabelAccessoryItem = new LabelAccessory();
                        item.LabelModel.LabelAccessoryItem.LabelCode = row["LabelCode"].ToString();
                        // Width and height are parsed from the column text under the current
                        // culture. A NULL column becomes an empty string here and throws
                        // FormatException.
                        item.LabelModel.LabelAccessoryItem.LabelWidth = System.Convert.ToDecimal(row["LabelWidth"].ToString());
                        item.LabelModel.LabelAccessoryItem.LabelHeight = System.Convert.ToDecimal(row["LabelHeight"].ToString());
                        item.LabelModel.LabelAccessoryItem.Material = row["Material"].ToString();
                        item.LabelModel.LabelAccessoryItem.Color = row["Color"].ToString();
                        item.LabelModel.LabelAccessoryItem.CustomerNo = row["CustomerNo"].ToString();
                        item.LabelModel.LabelAccessoryItem.CustomerType = row["CustomerType"].ToString();
                        item.LabelModel.LabelAccessoryItem.CustomerRemark = row["CustomerRemark"].ToString();
                        // Every label gets the same path from SQLHelper.ShareFilePath; only
                        // FileName varies from row to row.
                        item.LabelModel.Path = SQLHelper.ShareFilePath;
                        item.LabelModel.FileName = row["FileName"].ToString();
                        listResult.Add(item);
                    }
                }
                return listResult;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs after a return or an exception alike. The state check skips Close when the
                // connection never reached an open state.
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
        }
         /// <summary>
        /// 通过查询条件获取我的打印列表
        /// </summary>
        /// <param name="conditions"></param>
        /// <param name="loginAccount"></param>
        /// <returns></returns>
        public List<PrintLog> GetMyPrintLogByConditions(string conditions, string loginAccount)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                // Same flow and row mapping as GetPrintLogByConditions; only the template name
                // differs. A column change therefore has to be made in both mapping loops.
                string storageProcedureName = "rMyPrintLogByConditions";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                List<PrintLog> listResult = new List<PrintLog>();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // As above, {0} takes the raw conditions fragment and {1} the escaped login
                // account.
                string sql = string.Format(storageProcedure.CommandText, conditions, EscapeSqlText(loginAccount));
                command.CommandText = sql;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        PrintLog item = new PrintLog();
                        item.LabelCode = row["LabelCode"].ToString();
                        item.Category = row["Category"].ToString();
                        item.Name = row["Name"].ToString();
                        item.EntryAccount = row["EntryAccount"].ToString();
                        item.EntryTime = System.Convert.ToDateTime(row["EntryTime"]);
                        item.LabelTypeID = System.Convert.ToInt32(row["LabelTypeID"]);
                        item.LabelTypeName = row["LabelTypeName"].ToString();
                        item.Qty = CommonDal.ReadInt(row["Qty"]);
                        item.LabelModel = new Label();
                        item.LabelModel.Code = item.LabelCode;
                        item.LabelModel.LabelAccessoryItem = new LabelAccessory();
                        item.LabelModel.LabelAccessoryItem.LabelCode = row["LabelCode"].ToString();
                        item.LabelModel.LabelAccessoryItem.LabelWidth = System.Convert.ToDecimal(row["LabelWidth"].ToString());
                        item.LabelModel.LabelAccessoryItem.LabelHeight = System.Convert.ToDecimal(row["LabelHeight"].ToString());
                        item.LabelModel.LabelAccessoryItem.Material = row["Material"].ToString();
                        item.LabelModel.LabelAccessoryItem.Color = row["Color"].ToString();
                        item.LabelModel.LabelAccessoryItem.CustomerNo = row["CustomerNo"].ToString();
                        item.LabelModel.LabelAccessoryItem.CustomerType = row["CustomerType"].ToString();
                        item.LabelModel.LabelAccessoryItem.CustomerRemark = row["CustomerRemark"].ToString();
                        item.LabelModel.Path = SQLHelper.ShareFilePath;
                        item.LabelModel.FileName = row["FileName"].ToString();
                        listResult.Add(item);
                    }
                }
                return listResult;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 通过查询条件获取打印记录报表
        /// </summary>
        /// <param name="conditions"></param>
        /// <param name="loginAccount"></param>
        /// <returns></returns>
        public List<PrintLog> GetPrintLogReportByConditions(string conditions, string loginAccount)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                // The report template's rows are mapped to only code, category, name, account and
                // quantity. EntryTime, the label type fields and LabelModel are left unset on each
                // PrintLog.
                string storageProcedureName = "rPrintLogReportByConditions";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                string sql = string.Format(storageProcedure.CommandText, conditions, EscapeSqlText(loginAccount));
                command.CommandText = sql;
                DataSet ds = new DataSet();
                var da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                List<PrintLog> listResult = new List<PrintLog>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        PrintLog item = new PrintLog();
                        item.LabelCode = row["LabelCode"].ToString();
                        item.Category = row["Category"].ToString();
                        item.Name = row["Name"].ToString();
                        item.EntryAccount = row["EntryAccount"].ToString();
                        // Unlike the two list queries, Qty here goes through Convert.ToInt32, so a
                        // NULL quantity throws InvalidCastException.
                        item.Qty = System.Convert.ToInt32(row["Qty"]);
                        listResult.Add(item);
                    }
                }
                return listResult;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 通过打印条码和登记时间获取打印记录的备注(特采原因)
        /// </summary>
        /// <param name="labelCode"></param>
        /// <param name="entryTime"></param>
        /// <returns></returns>
        public string GetRemarkByLabelCodeandEntryTime(string labelCode, System.DateTime entryTime)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "rRemarkByLabelCodeandEntryTime";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // {0} takes the escaped label code and {1} the entry time as text from
                // Utility.GetSQLiteDataTimeString. The time reaches the SQL only in that text
                // form.
                string sql = string.Format(storageProcedure.CommandText, EscapeSqlText(labelCode),Util.Utility.GetSQLiteDataTimeString( entryTime));
                command.CommandText = sql;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                // Starts empty so that when no record matches, the caller gets an empty string
                // rather than null.
                string result = string.Empty;
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Each row overwrites the result, so with several matches the last row
                        // returned wins. A NULL Remark gives an empty string.
                        result = row["Remark"].ToString();
                    }
                }
                return result;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Inserts one log from item through the cPrintLog template. It fills {0} with the label
        /// code, {1} with the entry account and {2} with the remark, all escaped, and {3} with the
        /// quantity. It returns true whenever the statement runs; any failure surfaces as an
        /// exception, never as false.
        /// </summary>
        public bool AddPrintLog(PrintLog item)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "cPrintLog";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // A null Remark is escaped to null and formatted as an empty string inside the
                // SQL.
                string sql = string.Format(storageProcedure.CommandText, EscapeSqlText(item.LabelCode), EscapeSqlText(item.EntryAccount), EscapeSqlText(item.Remark),item.Qty);
                command.CommandText = sql;
                command.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 删除打印记录
        /// </summary>
        /// <param name="date"></param>
        public void DeletePrintLog(System.DateTime date)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "dPrintLog";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // The date, converted by Utility.GetDateStringInSQLite, is the single argument and
                // fills {0}. Which rows are removed is decided by the comparison inside the
                // dPrintLog template.
                string sql = string.Format(storageProcedure.CommandText, Util.Utility.GetDateStringInSQLite(date,false));
                command.CommandText = sql;
               // The affected-row count is discarded, so callers cannot tell whether anything was
               // deleted.
               command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
            }
        }
   }
}
