/*
 * Reads and writes the log entries kept for labels. Every method loads its SQL text by name
 * through SQLiteHelper.GetStorageProcedure. The read method and the first AddLabelLog overload
 * open and close their own connection. The other AddLabelLog overload and DeleteLabelLog run on
 * the connection of a transaction the caller owns and leave commit and closing to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.Util;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    public class LabelLogDal
    {
        /// <summary>
        /// Takes only a label code and returns every row the rLabelLogByLabelCode text yields for
        /// it, in the order the query gives them. With no rows it returns an empty list.
        /// </summary>
        public List<LabelLog> GetLabelLogByConditions(string labelCode)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "rLabelLogByLabelCode";
                StorageProcedure rLabelLogByLabelCode = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                List<LabelLog> items = new List<LabelLog>();

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@LabelCode", labelCode);
                cmd.CommandText = rLabelLogByLabelCode.CommandText;

                DataSet ds = new DataSet();
                SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                sda.Fill(ds);

                if (ds != null && ds.Tables.Count > 0)
                {
                    LabelLog item;
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        item = new LabelLog();
                        item.LabelCode = row["LabelCode"].ToString();
                        item.LabelName = row["LabelName"].ToString();
                        item.Remark = row["Remark"].ToString();
                        item.Status = row["Status"].ToString();
                        item.EntryAccount = row["EntryAccount"].ToString();
                        // EntryTime is converted directly from the column object, so a NULL throws
                        // an InvalidCastException. The string fields go through ToString, where a
                        // NULL becomes an empty string.
                        item.EntryTime = Convert.ToDateTime(row["EntryTime"]);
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
        /// Writes the entry on its own connection, apart from any transaction the caller may hold.
        /// The overload below ties the entry to one.
        /// </summary>
        public void AddLabelLog(LabelLog item)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "cLabelLog";
                StorageProcedure cLabelLog = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                // Only LabelCode, Remark, EntryAccount and Status are bound; the LabelName and
                // EntryTime of the LabelLog are not passed to the SQL text.
                cmd.Parameters.AddWithValue("@LabelCode", item.LabelCode);
                cmd.Parameters.AddWithValue("@Remark", item.Remark);
                cmd.Parameters.AddWithValue("@EntryAccount", item.EntryAccount);
                cmd.Parameters.AddWithValue("@Status", item.Status);
                cmd.CommandText = cLabelLog.CommandText;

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

        /// <summary>
        /// Binds the same four parameters as the overload above, but runs on the transaction's
        /// connection and leaves that connection open.
        /// </summary>
        public void AddLabelLog(LabelLog item, SQLiteTransaction tr)
        {
            using (SQLiteCommand cmd = tr.Connection.CreateCommand())
            {
                string strSpName = "cLabelLog";
                StorageProcedure cLabelLog = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

                cmd.Parameters.AddWithValue("@LabelCode", item.LabelCode);
                cmd.Parameters.AddWithValue("@Remark", item.Remark);
                cmd.Parameters.AddWithValue("@EntryAccount", item.EntryAccount);
                cmd.Parameters.AddWithValue("@Status", item.Status);
                cmd.CommandText = cLabelLog.CommandText;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Takes only the label code; which log rows are removed is decided by the dLabelLog text.
        /// </summary>
        public void DeleteLabelLog(string labelCode, SQLiteTransaction tr)
        {
            SQLiteCommand cmd = tr.Connection.CreateCommand();

            string strSpName = "dLabelLog";
            StorageProcedure dLabelLog = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            cmd.Parameters.AddWithValue("@LabelCode", labelCode);
            cmd.CommandText = dLabelLog.CommandText;

            cmd.ExecuteNonQuery();
        }
    }
}
