/*
 * Loads the label-type list from SQLite. It fetches the rSysLabelTypeMtr template text, runs it
 * unchanged as a query, and maps each row of the first result table to a SysLabelType with Name
 * and Id. A connection is opened for each call and closed in the finally block.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    public class SysLabelTypeMtrDal
    {
        /// <summary>
        /// 获得标签类型列表
        /// </summary>
        /// <returns></returns>
        public List<SysLabelType> GetSysLabelType()
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "rSysLabelTypeMtr";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                List<SysLabelType> listResult = new List<SysLabelType>();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // The template takes no arguments, so its text is used as it is, without
                // string.Format.
                command.CommandText = storageProcedure.CommandText;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                if(ds!=null&&ds.Tables.Count>0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        SysLabelType item = new SysLabelType();
                        item.Name = row["Name"].ToString();
                        // Id is parsed from the column text, so a NULL Id becomes an empty string
                        // and throws FormatException.
                        item.Id = System.Convert.ToInt32(row["Id"].ToString());
                        listResult.Add(item);
                    }
                }
                // When the query yields no rows, an empty list comes back, not null.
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
    }
}
