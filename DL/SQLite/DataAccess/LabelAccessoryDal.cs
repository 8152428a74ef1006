/*
 * Reads and writes the accessory row of a label (size, material, color and customer fields), keyed
 * by label code. The insert, update and delete methods load their SQL text by name through
 * SQLiteHelper.GetStorageProcedure and run it on the connection of a transaction the caller owns.
 * None of the three opens, commits or closes anything. The read method instead opens its own
 * connection, fills a DataSet, copies the rows onto a LabelAccessory and closes the connection in
 * a finally block.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    public class LabelAccessoryDal
    {
        public void InsertLabelAccessory(string labelCode, LabelAccessory item, SQLiteTransaction tr)
        {
            string strSpName = "cLabelAccessory";
            StorageProcedure cLabelAccessory = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            using (SQLiteCommand cmd = tr.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;

                // The separate labelCode argument, not item.LabelCode, is what gets bound to
                // @LabelCode, so the caller decides which label the accessory row belongs to.
                cmd.Parameters.AddWithValue("@LabelCode", labelCode);
                cmd.Parameters.AddWithValue("@LabelWidth", item.LabelWidth);
                cmd.Parameters.AddWithValue("@LabelHeight", item.LabelHeight);
                cmd.Parameters.AddWithValue("@Material", item.Material);
                cmd.Parameters.AddWithValue("@Color", item.Color);
                cmd.Parameters.AddWithValue("@CustomerNo", item.CustomerNo);
                cmd.Parameters.AddWithValue("@CustomerType", item.CustomerType);
                cmd.Parameters.AddWithValue("@CustomerRemark", item.CustomerRemark);

                cmd.CommandText = cLabelAccessory.CommandText;
                cmd.ExecuteNonQuery();
            }
        }

        public void UpdateLabelAccessory(string labelCode, LabelAccessory item, SQLiteTransaction tr)
        {
            string strSpName = "uLabelAccessory";
            StorageProcedure uLabelAccessory = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            using (SQLiteCommand cmd = tr.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;

                // Binds exactly the same eight parameters as InsertLabelAccessory, so a new
                // accessory column needs a matching AddWithValue in both methods as well as in the
                // SQL text each one loads.
                cmd.Parameters.AddWithValue("@LabelCode", labelCode);
                cmd.Parameters.AddWithValue("@LabelWidth", item.LabelWidth);
                cmd.Parameters.AddWithValue("@LabelHeight", item.LabelHeight);
                cmd.Parameters.AddWithValue("@Material", item.Material);
                cmd.Parameters.AddWithValue("@Color", item.Color);
                cmd.Parameters.AddWithValue("@CustomerNo", item.CustomerNo);
                cmd.Parameters.AddWithValue("@CustomerType", item.CustomerType);
                cmd.Parameters.AddWithValue("@CustomerRemark", item.CustomerRemark);

                cmd.CommandText = uLabelAccessory.CommandText;
                cmd.ExecuteNonQuery();
            }
        }

        public void DeleteLabelAccessory(string labelCode, SQLiteTransaction tr)
        {
            string strSpName = "dLabelAccessory";
            StorageProcedure dLabelAccessory = SQLiteHelper.GetStorageProcedure(strSpName, tr.Connection, true);

            SQLiteCommand cmd = tr.Connection.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;

            cmd.Parameters.AddWithValue("@LabelCode", labelCode);

            cmd.CommandText = dLabelAccessory.CommandText;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Never returns null. With no matching row, the result holds only the requested LabelCode
        /// and default values for the rest. With several rows, each one overwrites the previous
        /// values, so the last row wins.
        /// </summary>
        public LabelAccessory GetLabelAccessoryByLabelCode(string labelCode)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = SQLiteHelper.GetConnection();
                conn.Open();

                string strSpName = "rLabelAccessoryByLabelCode";
                StorageProcedure rLabelAccessoryByLabelCode = SQLiteHelper.GetStorageProcedure(strSpName, conn, true);

                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@LabelCode", labelCode);
                cmd.CommandText = rLabelAccessoryByLabelCode.CommandText;

                DataSet ds = new DataSet();
                SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                sda.Fill(ds);

                LabelAccessory item = new LabelAccessory();
                item.LabelCode = labelCode;

                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        item.LabelCode = row["LabelCode"].ToString();
                        // The value goes through ToString before Convert.ToDecimal, so a NULL
                        // column becomes an empty string and raises a FormatException. Parsing
                        // also follows the current culture's number format.
                        item.LabelWidth = Convert.ToDecimal(row["LabelWidth"].ToString());
                        item.LabelHeight = Convert.ToDecimal(row["LabelHeight"].ToString());
                        item.Material = row["Material"].ToString();
                        item.Color = row["Color"].ToString();
                        item.CustomerNo = row["CustomerNo"].ToString();
                        item.CustomerType = row["CustomerType"].ToString();
                        item.CustomerRemark = row["CustomerRemark"].ToString();
                    }
                }
                return item;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Close is skipped when the connection was never created or is already closed, for
                // example when GetConnection itself threw.
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }
    }
}
