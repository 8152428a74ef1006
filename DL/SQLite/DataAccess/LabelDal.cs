/*
 * Stores and queries labels in SQLite, including the next-number rows kept per label code and date
 * string. Every method loads its SQL text by name through SQLiteHelper.GetStorageProcedure and
 * binds values with AddWithValue. Methods taking a SQLiteTransaction run on that transaction's
 * connection and leave commit, rollback and closing to the caller. The others open a connection
 * from SQLiteHelper.GetConnection and close it in a finally block. The two list queries build
 * their SQL with string.Format and map each row into a Label with its LabelAccessory, and for
 * sequence labels also a SequenceSpec.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.Util;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    public class LabelDal
    {
        /// <summary>
        /// 创建标签
        /// </summary>
        /// <param name="item"></param>
        /// <param name="tr"></param>
        public void AddLabel(Label item, SQLiteTransaction tr, string account)
        {
            // item.Category must be set, since its Id is read below. The account argument, not
            // item.EntryAccount, is what gets stored as the entry account.
            using (SQLiteCommand cmd = tr.Connection.CreateCommand())
            {
                string strSpName = "cLabel";
                StorageProcedure cLabel = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

                cmd.Parameters.AddWithValue("@CategoryID", item.Category.Id);
                cmd.Parameters.AddWithValue("@Code", item.Code);
                cmd.Parameters.AddWithValue("@Name", item.Name);
                cmd.Parameters.AddWithValue("@LabelTypeID", item.LabelTypeID);
                cmd.Parameters.AddWithValue("@EntryAccount", account);
                cmd.Parameters.AddWithValue("@DefaultPrinter", item.DefaultPrinter);
                cmd.Parameters.AddWithValue("@DepartmentID", item.DepartmentID);
                // Effectiveness is stored as the value Utility.GetOracleNumberByBool returns for
                // the flag with 1 as its second argument. The list queries read it back through
                // CommonDal.ReadBoolean.
                cmd.Parameters.AddWithValue("@Effectiveness", Utility.GetOracleNumberByBool(item.Effectiveness, 1));
                cmd.Parameters.AddWithValue("@FileName", item.FileName);
                cmd.CommandText = cLabel.CommandText;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 编辑标签
        /// </summary>
        /// <param name="item"></param>
        /// <param name="tr"></param>
        public bool EditLabel(Label item, SQLiteTransaction tr, string account)
        {
            bool ret = false;
            using (SQLiteCommand cmd = tr.Connection.CreateCommand())
            {
                string strSpName = "uLabelByLabelCode";
                StorageProcedure uLabel = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

                // Binds the same values as AddLabel except @EntryAccount, so an edit does not pass
                // an entry account to the SQL text.
                cmd.Parameters.AddWithValue("@CategoryID", item.Category.Id);
                cmd.Parameters.AddWithValue("@Code", item.Code);
                cmd.Parameters.AddWithValue("@Name", item.Name);
                cmd.Parameters.AddWithValue("@LabelTypeID", item.LabelTypeID);
                cmd.Parameters.AddWithValue("@DefaultPrinter", item.DefaultPrinter);
                cmd.Parameters.AddWithValue("@DepartmentID", item.DepartmentID);
                cmd.Parameters.AddWithValue("@Effectiveness", Utility.GetOracleNumberByBool(item.Effectiveness, 1));
                cmd.Parameters.AddWithValue("@FileName", item.FileName);
                cmd.CommandText = uLabel.CommandText;
                cmd.ExecuteNonQuery();
            }

            // ret only becomes true after ExecuteNonQuery returns. A failing statement throws
            // instead, so callers never receive false. The affected row count is not checked, so
            // true also comes back when no row changed.
            ret = true;

            return ret;
        }

        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="conditions"></param>
        /// <param name="loginAccount"></param>
        /// <returns></returns>
        public List<Label> GetGeneralLabelByCondition(string conditions, string loginAccount)
        {
            // Opens its own connection for the read and closes it in the finally block whether the
            // mapping succeeds or throws.
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "rGeneralLabelByCondition";
                StorageProcedure rGeneralLabelByCondition = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                List<Label> items = new List<Label>();

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                // The loaded text is used as a format string: conditions fills {0} and
                // loginAccount fills {1} verbatim, with no parameter binding. conditions must
                // therefore already be SQL text in the shape that template expects. Any literal
                // brace in the stored text has to be doubled, or string.Format throws a
                // FormatException.
                string sql = string.Format(rGeneralLabelByCondition.CommandText, conditions, loginAccount);
                cmd.CommandText = sql;

                DataSet ds = new DataSet();
                SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                sda.Fill(ds);

                // With no rows the method returns an empty list, never null.
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Label item = new Label();
                        // A fresh Category is created for every row, so no two labels share a
                        // Category instance.
                        item.Category = new Category();
                        item.Code = row["Code"].ToString();
                        // CategoryID goes through ToString before Convert.ToInt32, so a NULL
                        // becomes an empty string and throws a FormatException. labelTypeID and
                        // EntryTime are converted straight from the column object, where a NULL
                        // throws an InvalidCastException.
                        item.Category.Id = Convert.ToInt32(row["CategoryID"].ToString());
                        item.Category.Name = row["CategoryName"].ToString();
                        item.Name = row["Name"].ToString();
                        item.FileName = row["FileName"].ToString();
                        item.LabelTypeID = Convert.ToInt32(row["labelTypeID"]);
                        item.EntryAccount = row["EntryAccount"].ToString();
                        item.UserName = row["UserName"].ToString();
                        item.EntryTime = Convert.ToDateTime(row["EntryTime"]);
                        item.DefaultPrinter = row["DefaultPrinter"].ToString();
                        // Effectiveness and the accessory columns go through CommonDal readers
                        // rather than Convert, so how they treat NULL is up to those helpers.
                        item.Effectiveness = Util.DataAccess.CommonDal.ReadBoolean(row["Effectiveness"]);
                        item.DepartmentID = row["DepartmentID"].ToString();
                        item.DepartmentCode = row["DepartmentCode"].ToString();
                        item.DepartmentName = row["DepartmentName"].ToString();
                        // Every label receives the same SQLHelper.ShareFilePath value; it is not
                        // read from the row.
                        item.Path = SQLHelper.ShareFilePath;

                        item.LabelAccessoryItem = new LabelAccessory();
                        // The accessory's code is copied from the label rather than read from a
                        // column. Every label in the list therefore carries a LabelAccessory
                        // object, filled from the same joined row.
                        item.LabelAccessoryItem.LabelCode = item.Code;
                        item.LabelAccessoryItem.LabelWidth = Util.DataAccess.CommonDal.ReadDecimal(row["LabelWidth"]);
                        item.LabelAccessoryItem.LabelHeight = Util.DataAccess.CommonDal.ReadDecimal(row["LabelHeight"]);
                        item.LabelAccessoryItem.Material = Util.DataAccess.CommonDal.ReadString(row["Material"]);
                        item.LabelAccessoryItem.Color = Util.DataAccess.CommonDal.ReadString(row["Color"]);
                        item.LabelAccessoryItem.CustomerNo = Util.DataAccess.CommonDal.ReadString(row["CustomerNo"]);
                        item.LabelAccessoryItem.CustomerType = Util.DataAccess.CommonDal.ReadString(row["CustomerType"]);
                        item.LabelAccessoryItem.CustomerRemark = Util.DataAccess.CommonDal.ReadString(row["CustomerRemark"]);

                        items.Add(item);
                    }

                }
                return items;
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
        /// 获取标签
        /// </summary>
        /// <param name="conditions"></param>
        /// <param name="loginAccount"></param>
        /// <returns></returns>
        public List<Label> GetSequenceLabelByCondition(string conditions, string loginAccount)
        {
            // Same flow as GetGeneralLabelByCondition, but using the rSequenceLabelByCondition
            // text and adding a SequenceSpec built from the sequence columns of each row.
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "rSequenceLabelByCondition";
                StorageProcedure rSequenceLabelByCondition = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                List<Label> items = new List<Label>();

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                // The same verbatim {0}/{1} substitution as in the general query applies here,
                // including the rule about doubled braces.
                string sql = string.Format(rSequenceLabelByCondition.CommandText, conditions, loginAccount);
                cmd.CommandText = sql;

                DataSet ds = new DataSet();
                SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                sda.Fill(ds);

                if (ds != null && ds.Tables.Count > 0)

                {
                    // item and objNextno are declared once outside the loop, but item is
                    // reassigned to a new Label on every pass, so each list entry is a separate
                    // object.
                    Label item;
                    object objNextno;
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        item = new Label();
                        item.Category = new Category();
                        item.Code = row["Code"].ToString();
                        item.Category.Id = Convert.ToInt32(row["CategoryID"].ToString());
                        item.Category.Name = row["CategoryName"].ToString();
                        item.Name = row["Name"].ToString();
                        item.FileName = row["FileName"].ToString();
                        item.LabelTypeID = Convert.ToInt32(row["labelTypeID"]);
                        item.EntryAccount = row["EntryAccount"].ToString();
                        item.UserName = row["UserName"].ToString();
                        item.EntryTime = Convert.ToDateTime(row["EntryTime"]);
                        item.DefaultPrinter = row["DefaultPrinter"].ToString();
                        item.Effectiveness = Util.DataAccess.CommonDal.ReadBoolean(row["Effectiveness"]);
                        item.DepartmentID = row["DepartmentID"].ToString();
                        item.DepartmentCode = row["DepartmentCode"].ToString();
                        item.DepartmentName = row["DepartmentName"].ToString();
                        item.Path = SQLHelper.ShareFilePath;

                        item.SequenceItem = new SequenceSpec();
                        // StartIndex and EndIndex are converted straight from the column object,
                        // so a NULL in either throws an InvalidCastException.
                        item.SequenceItem.StartIndex = Convert.ToInt32(row["StartIndex"]);
                        item.SequenceItem.EndIndex = Convert.ToInt32(row["EndIndex"]);
                        item.SequenceItem.OriginSequenceNo = row["OriginSequenceNo"].ToString();
                        // A NULL TimeType becomes an empty string; any other value is passed
                        // through Utility.GetChineseTimeType.
                        item.SequenceItem.TimeType = row["TimeType"] == DBNull.Value ? string.Empty : Utility.GetChineseTimeType(row["TimeType"].ToString());
                        item.SequenceItem.UseSysSequenceNo = Utility.GetBoolByOracleNumber(row["UseSysSequenceNo"], 1);

                        objNextno = row["NextNo"];
                        // NextNo is kept as a string. A NULL column gives "0", and any other value
                        // gives its text, for example 17 becomes "17".
                        if (objNextno != DBNull.Value)
                        {
                            item.SequenceItem.NextNo = objNextno.ToString();
                        }
                        else
                        {
                            item.SequenceItem.NextNo = "0";
                        }

                        item.LabelAccessoryItem = new LabelAccessory();
                        item.LabelAccessoryItem.LabelCode = item.Code;
                        item.LabelAccessoryItem.LabelWidth = Util.DataAccess.CommonDal.ReadDecimal(row["LabelWidth"]);
                        item.LabelAccessoryItem.LabelHeight = Util.DataAccess.CommonDal.ReadDecimal(row["LabelHeight"]);
                        item.LabelAccessoryItem.Material = Util.DataAccess.CommonDal.ReadString(row["Material"]);
                        item.LabelAccessoryItem.Color = Util.DataAccess.CommonDal.ReadString(row["Color"]);
                        item.LabelAccessoryItem.CustomerNo = Util.DataAccess.CommonDal.ReadString(row["CustomerNo"]);
                        item.LabelAccessoryItem.CustomerType = Util.DataAccess.CommonDal.ReadString(row["CustomerType"]);
                        item.LabelAccessoryItem.CustomerRemark = Util.DataAccess.CommonDal.ReadString(row["CustomerRemark"]);

                        items.Add(item);
                    }

                }
                return items;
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
        /// 通过标签编码删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool DeleteLabelByCode(string code)
        {
            // Runs on its own connection outside any caller transaction. It returns true once the
            // statement completes and does not count affected rows. Errors surface as exceptions,
            // so false is never returned.
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "dLabelByLabelCode";
                StorageProcedure dLabelByLabelCode = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@Code", code);
                cmd.CommandText = dLabelByLabelCode.CommandText;

                cmd.ExecuteNonQuery();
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

        public void DeleteLabelByCode(string code, SQLiteTransaction tr)
        {
            SQLiteCommand cmd = tr.Connection.CreateCommand();

            string strSpName = "dLabelByLabelCode";
            StorageProcedure dLabelByLabelCode = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            cmd.Parameters.AddWithValue("@Code", code);
            cmd.CommandText = dLabelByLabelCode.CommandText;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 通过标签编码获取标签
        /// </summary>
        /// <param name="labelCode"></param>
        /// <returns></returns>
        public string GetFileNameByLabelCode(string labelCode)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "rLabelTempletByLabelCode";
                StorageProcedure rLabelTempletByLabelCode = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                string fileName = null;

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@Code", labelCode);
                cmd.CommandText = rLabelTempletByLabelCode.CommandText;

                DataSet ds = new DataSet();
                SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                sda.Fill(ds);

                if (ds != null && ds.Tables.Count > 0)
                {
                    // Only the FileName of the first returned row is used; extra rows are ignored,
                    // and with no rows the method returns null.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow row = ds.Tables[0].Rows[0];
                        fileName = row["FileName"].ToString();
                    }
                }
                return fileName;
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
        /// Reads the next-number row for one label code and date string on the caller's transaction
        /// connection. It returns null when no row comes back and uses only the first row
        /// otherwise.
        /// </summary>
        public LabelSequenceNo GetLabelNextNo(string labelCode, string date, SQLiteTransaction tr)
        {
            SQLiteCommand cmd = tr.Connection.CreateCommand();
            
            string strSpName = "rLabelNextNo";
            StorageProcedure rLabelNextNo = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            cmd.Parameters.AddWithValue("@LabelCode", labelCode);
            cmd.Parameters.AddWithValue("@Date", date);
            cmd.CommandText = rLabelNextNo.CommandText;

            DataSet ds = new DataSet();
            SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
            sda.Fill(ds);

            LabelSequenceNo item = null;
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow row = ds.Tables[0].Rows[0];
                    item = new LabelSequenceNo();
                    item.LabelCode = row["LabelCode"].ToString();
                    item.Date = row["Date"].ToString();
                    item.NextNo = row["NextNo"].ToString();
                    // EntryTime is converted straight from the column object, so a NULL there
                    // throws an InvalidCastException.
                    item.EntryTime = Convert.ToDateTime(row["EntryTime"]);
                }
            }
            return item;
        }

        /// <summary>
        /// Writes the LabelCode, Date and NextNo of newNextNo. EntryTime on the object is not bound
        /// by this call.
        /// </summary>
        public void InsertLabelNextNo(LabelSequenceNo newNextNo, SQLiteTransaction tr)
        {
            SQLiteCommand cmd = tr.Connection.CreateCommand();

            string strSpName = "cLabelNextNo";
            StorageProcedure cLabelNextNo = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            cmd.Parameters.AddWithValue("@LabelCode", newNextNo.LabelCode);
            cmd.Parameters.AddWithValue("@Date", newNextNo.Date);
            cmd.Parameters.AddWithValue("@NextNo", newNextNo.NextNo);
            cmd.CommandText = cLabelNextNo.CommandText;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Binds the same three values as InsertLabelNextNo; which rows change is decided by the
        /// uLabelNextNo text.
        /// </summary>
        public void UpdateLabelNextNo(LabelSequenceNo newNextNo, SQLiteTransaction tr)
        {
            SQLiteCommand cmd = tr.Connection.CreateCommand();

            string strSpName = "uLabelNextNo";
            StorageProcedure uLabelNextNo = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            cmd.Parameters.AddWithValue("@LabelCode", newNextNo.LabelCode);
            cmd.Parameters.AddWithValue("@Date", newNextNo.Date);
            cmd.Parameters.AddWithValue("@NextNo", newNextNo.NextNo);
            cmd.CommandText = uLabelNextNo.CommandText;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 修改标签状态
        /// </summary>
        /// <param name="effectiveness"></param>
        /// <param name="labelCode"></param>
        public void UpdateLabelState(string labelCode, bool effectiveness)
        {
            // Opens its own connection, so the state change runs outside any transaction a caller
            // may hold.
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "uLabelState";
                StorageProcedure uLabelState = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@Code", labelCode);
                // The flag is encoded with Utility.GetOracleNumberByBool and 1, the same way
                // AddLabel and EditLabel encode Effectiveness.
                cmd.Parameters.AddWithValue("@Effectiveness", Utility.GetOracleNumberByBool(effectiveness, 1));
                cmd.CommandText = uLabelState.CommandText;

                cmd.ExecuteNonQuery();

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
    }
}
