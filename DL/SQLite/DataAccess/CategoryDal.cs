using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    /// <summary>
    /// Each method opens its own connection from SQLiteHelper, runs one SQL template looked up by
    /// name, and closes the connection in finally. No connection or transaction spans two calls.
    /// </summary>
    public class CategoryDal
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted literal in the
            // template; for example, a'b becomes a''b. Null stays null, and string.Format then
            // renders it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 获取标签类别列表
        /// </summary>
        /// <returns></returns>
        public List<Category> GetCategory()
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                // This template is used as-is, without string.Format, so it takes no arguments.
                string storageProcedureName = "rCategory";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = storageProcedure.CommandText;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                // An empty result table yields an empty list, never null.
                List<Category> listResult = new List<Category>();
                if(ds!=null&&ds.Tables.Count>0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        Category item = new Category();
                        // A NULL ID makes Convert.ToInt32 throw InvalidCastException, while a NULL
                        // Name becomes an empty string through DBNull.ToString. Renaming either
                        // column in the template breaks these lookups.
                        item.Id = System.Convert.ToInt32(row["ID"]);
                        item.Name =row["Name"].ToString();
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
                // This runs on every path, including when Open or the query throws. The state
                // check skips Close on a connection that never opened.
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
        /// 增加标签类别
        /// </summary>
        /// <param name="item"></param>
        public void AddCategory(Category item)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "cCategory";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // The template goes through string.Format, so Name fills {0}, and any literal
                // brace in the stored SQL must be doubled.
                string sql = string.Format(storageProcedure.CommandText, EscapeSqlText(item.Name));
                command.CommandText = sql;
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
        /// <summary>
        /// 编辑标签类别
        /// </summary>
        /// <param name="item"></param>
        public void EditCategory(Category item)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "uCategory";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                List<Category> listResult = new List<Category>();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // Argument order is fixed by the template: Id fills {0} and the escaped Name fills
                // {1}.
                string sql = string.Format(storageProcedure.CommandText, item.Id, EscapeSqlText(item.Name));
                command.CommandText = sql;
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
        /// <summary>
        /// 删除标签类别
        /// </summary>
        /// <param name="item"></param>
        public void DeleteCategory(Category item)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "dCategory";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // Id is formatted as a plain integer into {0}, the only placeholder this template
                // receives.
                string sql = string.Format(storageProcedure.CommandText, item.Id);
                command.CommandText = sql;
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
        /// <summary>
        /// 通过类别ID获取类别
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Category GetCategoryByID(int id)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "rCategoryByID";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                Category result = null;
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                string sql = string.Format(storageProcedure.CommandText, id);
                command.CommandText = sql;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                if(ds!=null&&ds.Tables.Count>0)
                {
                    // Returns null when no row matches. When several rows match, only the first is
                    // read.
                    if(ds.Tables[0].Rows.Count>0)
                    {
                        DataRow row = ds.Tables[0].Rows[0];
                        result = new Category();
                        result.Id = System.Convert.ToInt32(row["ID"]);
                        result.Name = row["Name"].ToString();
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
        /// 通过类别名获取类别
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public Category GetCategoryByName(string categoryName)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = SQLiteHelper.GetConnection();
                connection.Open();
                string storageProcedureName = "rCategoryByName";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, connection, true);
                Category result = null;
                SQLiteCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                // The name is escaped, so a quote in categoryName is matched as a character rather
                // than ending the string literal.
                string sql = string.Format(storageProcedure.CommandText, EscapeSqlText(categoryName));
                command.CommandText = sql;
                DataSet ds = new DataSet();
                SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow row = ds.Tables[0].Rows[0];
                        result = new Category();
                        result.Id = System.Convert.ToInt32(row["ID"]);
                        result.Name = row["Name"].ToString();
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
    }
}
