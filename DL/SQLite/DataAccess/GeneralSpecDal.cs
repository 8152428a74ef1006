/*
 * Reads and writes the general specification rows attached to a label type, keyed by label code.
 * The add, edit and delete-all methods run on the connection of a caller's transaction, so a
 * caller can group them and commit or roll back together. DeleteGeneralSpec and
 * GetGeneralSpecByLabelCode instead open and close their own connection. Every method takes its
 * SQL text from a named stored template fetched through SQLiteHelper.GetStorageProcedure, and
 * editing is done as a delete of all specs for the label followed by a fresh insert.
 */
using System;
using System.Collections.Generic;
using Galvitix.LabelManagement.DL.Model;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.SQLite.Base;
using System.Data;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    /// <summary>
    /// 存取标签类型-一般规格数据
    /// </summary>
    public class GeneralSpecDal
    {
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="ColumnString"></param>
        /// <param name="tr"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public bool AddGeneralSpec(string Code, string ColumnString, SQLiteTransaction tr, string account)
        {
            // The command is created on tr.Connection, which the caller owns; the transaction is
            // neither committed nor closed here.
            using (SQLiteCommand command = tr.Connection.CreateCommand())
            {
                string storageProcedure = "cGeneralSpec";
                StorageProcedure procedure = SQLiteHelper.GetStorageProcedure(storageProcedure, tr.Connection, true);
                command.Parameters.AddWithValue("@LabelCode", Code);
                command.Parameters.AddWithValue("@EntryAccount", account);
                // The template holds a {0} placeholder that is replaced by ColumnString verbatim,
                // while label code and account go in as parameters. ColumnString must therefore
                // already be SQL text that fits the template.
                string cmdStr = string.Format(procedure.CommandText, ColumnString);
                command.CommandText = cmdStr;
                command.ExecuteNonQuery();
            }
            // Returns true whenever no exception was raised; failures surface as exceptions, never
            // as false.
            return true;
        }


        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="ColumnString"></param>
        /// <param name="tr"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public bool EditGeneralSpec(string Code, string ColumnString, SQLiteTransaction tr, string account)
        {
            // Order matters: deleting first removes every existing spec of this label, so the
            // insert does not add to old rows. Both steps use the same transaction.
            DeleteAllGeneralSpec(Code,tr,account);
            AddGeneralSpec(Code, ColumnString, tr, account);
            return true;
        }



        /// <summary>
        /// 删除所有规格
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="tr"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        public bool DeleteAllGeneralSpec(string Code, SQLiteTransaction tr,string account)
        {
            using (SQLiteCommand command = tr.Connection.CreateCommand())
            {
                string dStorageProcedure = "dAllGeneralSpec";
                StorageProcedure procedure = SQLiteHelper.GetStorageProcedure(dStorageProcedure, tr.Connection, true);
                command.Parameters.AddWithValue("@LabelCode", Code);
                // Unlike AddGeneralSpec, there is no placeholder substitution here; the template
                // is used as stored.
                command.CommandText = procedure.CommandText;
                command.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// 根据标签类型编码和规格编码,删除标签规格信息
        /// </summary>
        /// <param name="code">规格编码</param>
        /// <param name="labelCode">标签类型</param>
        /// <returns>是否成功</returns>
        public bool DeleteGeneralSpec(string code, string labelCode)
        {
            SQLiteConnection cn = null;
            try
            {
                // Unlike the transactional methods, this opens its own connection, so the delete
                // is not part of any caller's transaction and takes effect at once.
                cn = SQLiteHelper.GetConnection();
                cn.Open();

                string dStorageProcedure = "dGeneralSpec";
               StorageProcedure procedure = SQLiteHelper.GetStorageProcedure(dStorageProcedure, cn, true);
                SQLiteCommand command = cn.CreateCommand();
                command.CommandType = CommandType.Text;
                
                command.Parameters.AddWithValue("@Code", code);
                command.Parameters.AddWithValue("@LabelCode", labelCode);
                command.CommandText = procedure.CommandText;
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (cn != null && cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// 根据标签类型，获取标签对应的规格数据
        /// </summary>
        /// <param name="labelCode">标签类型编码</param>
        /// <returns></returns>
        public List<GeneralSpec> GetGeneralSpecByLabelCode(string labelCode)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = SQLiteHelper.GetConnection();
                cn.Open();

                string dStorageProcedure = "rGeneralSpecByLabelCode";
                StorageProcedure procedure = SQLiteHelper.GetStorageProcedure(dStorageProcedure, cn, true);
                List<GeneralSpec> items = new List<GeneralSpec>();

                SQLiteCommand command = cn.CreateCommand();
                command.CommandType = CommandType.Text;

                command.Parameters.AddWithValue("@LabelCode", labelCode);
                command.CommandText = procedure.CommandText;

                DataSet ds = new DataSet();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                adapter.Fill(ds);
                // With no matching rows the loop does not run, and an empty list, not null, is
                // returned.
                if (ds != null && ds.Tables.Count > 0)
                {
                    GeneralSpec item;
                    
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        item = new GeneralSpec();

                        item.Name = row["Name"].ToString();
                        item.Code = row["Code"].ToString();
                        // A database NULL default becomes a C# null, so callers can tell "no
                        // default" from an empty string.
                        object defaultValue = row["DefaultValue"];
                        if (defaultValue == System.DBNull.Value)
                            item.DefaultValue = null;
                        else
                            item.DefaultValue = defaultValue.ToString();

                        // LabelCode is taken from the argument, not from the row.
                        item.LabelCode = labelCode;

                        // OldCode starts equal to Code, which keeps the loaded code alongside any
                        // later edit of Code.
                        item.OldCode = item.Code;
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
                if (cn != null && cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
        }
    }
}
