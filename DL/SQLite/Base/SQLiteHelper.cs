/*
 * Finds the SQLite database files from an XML configuration file, and builds connections, named
 * SQL command blocks and INSERT scripts from it. Each path lookup maps the configuration file
 * through SQLiteStaticInfo.Server, which must already be assigned, and reads it with Serializer.
 * It then joins the configured folder to the parent of the web application's root folder. The
 * GetStorageProcedure overload can also attach the second database file to the caller's connection
 * under the block's alias.
 */
using Galvitix.LabelManagement.DL.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;

namespace Galvitix.LabelManagement.DL.SQLite.Base
{
   /// <summary>
   /// sqlite数据库工具类。
   /// </summary>
   public static class SQLiteHelper
   {
      /// <summary>
      /// 记录激活码的MAC地址列表。
      /// </summary>
      public static Dictionary<string, string> ActiveCode_MAC_List { get; set; }

      /// <summary>
      /// 数据库参数XML文件名。
      /// 该文件记录了数据文件的位置，如果数据库位置发生了改变，则应该修改此文件。
      /// XML文件格式如下：
      /// <SQLiteSystemConfiguration xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
      ///    <SQLiteDataBasePath>..\DataBase\</SQLiteDataBasePath>
      ///    <SQLiteDataBaseFileName>LabelDB.db</SQLiteDataBaseFileName>
      ///    <SQLiteAttachDataBaseFileName>LabelData.db</SQLiteAttachDataBaseFileName>
      /// < /SQLiteSystemConfiguration>
      /// </summary>
      public static string ConfigFileName
      {
         get
         {
            // This path is relative to the application, so callers pass it through Server.MapPath
            // before opening it.
            return "~/Config/SQLiteSystemConfiguration.xml";
         }
      }

      /// <summary>
      /// 得到一个新的数据库连接。
      /// </summary>
      /// <returns></returns>
      public static SQLiteConnection GetConnection()
      {
         // The configuration is read again on every call. If the file is missing, Deserialize
         // gives null and this method returns null without creating a connection.
         var file = SQLiteStaticInfo.Server.MapPath(ConfigFileName);
         var configuration = Serializer<SQLiteSystemConfiguration>.Deserialize(file);
         if (configuration != null)
         {
            // MapPath("~/") ends with a backslash, and trimming it makes GetParent return the
            // folder above the root. For a root of C:\Site\Web\, a folder of ..\DataBase\ and a
            // file of LabelDB.db, the result is C:\Site\..\DataBase\LabelDB.db.
            var tempPath = SQLiteStaticInfo.Server.MapPath("~/").TrimEnd('\\');
            DirectoryInfo dir = Directory.GetParent(tempPath);
            var path = Path.Combine(dir.FullName, configuration.SQLiteDataBasePath);
            var dbPath = Path.Combine(path, configuration.SQLiteDataBaseFileName);
            // The connection is returned unopened.
            return new SQLiteConnection("Data Source=" + dbPath);
         }
         return null;
      }

      /// <summary>
      /// 将指定数据库文件作为附加数据库附加到SQLiteCommand对象中。
      /// </summary>
      /// <param name="cmd">SQLiteCommand对象。</param>
      /// <param name="attachDatabaseFileName">附加数据库文件的路径。</param>
      /// <param name="attachAliasName">附加数据库的别名。</param>
      public static void AttachDatabase(SQLiteCommand cmd, string attachDatabaseFileName, string attachAliasName)
      {
         var file = attachDatabaseFileName;
         // SQLite cannot take the alias as a parameter, so the alias goes in brackets with each ]
         // doubled. The file path is a bound parameter and needs no quoting.
         cmd.CommandText = string.Format("ATTACH DATABASE @attachFile AS [{0}]", EscapeIdentifier(attachAliasName));
         var parameter = cmd.Parameters.AddWithValue("@attachFile", file);
         // The connection must already be open. The attachment lasts as long as the connection, so
         // later commands on it can use the alias, and SQLite reports an error if the same alias
         // is attached twice.
         cmd.ExecuteNonQuery();
         // CommandText still holds the ATTACH statement, so it has to be replaced before the
         // command is reused.
         cmd.Parameters.Remove(parameter);
      }

      /// <summary>
      /// 根据存储过程名称获取对应的配置实体信息对象。
      /// </summary>
      /// <param name="storageProcedureName">存储过程名名称。</param>
      /// <returns>存储过程实体信息。</returns>
      public static StorageProcedure GetStorageProcedure(string storageProcedureName)
      {
         var file1 = SQLiteStaticInfo.Server.MapPath(SQLiteHelper.ConfigFileName);
         var configuration = Serializer<SQLiteSystemConfiguration>.Deserialize(file1);

         // Names must match exactly, including case, and if a name appears twice the first entry
         // in the file is used.
         var storageProcedure = configuration.StorageProcedureList.FirstOrDefault((StorageProcedure p) => { return p.Name == storageProcedureName; });
         if (storageProcedure == null)
         {
            // A missing name throws instead of returning null.
            throw new Exception(string.Format("缺少存储过程。\r\n{0}", storageProcedureName));
         }
         return storageProcedure;
      }

      /// <summary>
      /// 根据存储过程名称获取对应的配置实体信息对象。
      /// </summary>
      /// <param name="storageProcedureName">存储过程名名称。</param>
      /// <param name="conn">SQLiteConnection对象。</param>
      /// <param name="attachDataBase">表示是否需要附加数据库，默认值 = true。</param>
      /// <returns>存储过程实体信息。</returns>
      public static StorageProcedure GetStorageProcedure(string storageProcedureName, SQLiteConnection conn, bool attachDataBase = true)
      {
         var storageProcedure = GetStorageProcedure(storageProcedureName);
         // Pass false when this connection already has the alias attached.
         if (!string.IsNullOrEmpty(storageProcedure.AttachDataBaseName) && attachDataBase)
         {
            SQLiteCommand cmd = conn.CreateCommand();
            var file = SQLiteStaticInfo.Server.MapPath(ConfigFileName);
            var configuration = Serializer<SQLiteSystemConfiguration>.Deserialize(file);

            var tempPath = SQLiteStaticInfo.Server.MapPath("~/").TrimEnd('\\');
            DirectoryInfo dir = Directory.GetParent(tempPath);
            var path = Path.Combine(dir.FullName, configuration.SQLiteDataBasePath);
            // The attached file is found in the same folder as the main database.
            var databasePath = Path.Combine(path, configuration.SQLiteAttachDataBaseFileName);

            AttachDatabase(cmd, databasePath, storageProcedure.AttachDataBaseName);
         }
         return storageProcedure;
      }

      /// <summary>
      /// 将一个泛型集合变成INSERT语句。
      /// 说明：每行插入三个值，依次为编码、名称和默认值。
      /// </summary>
      public static string ToGeneralSpecColumnString(this IEnumerable<GeneralSpec> list, string tableName)
      {
         StringBuilder sb = new StringBuilder();
         foreach (GeneralSpec ch in list)
         {
            // Each value gets its quotes doubled and is wrapped in single quotes, so a'b becomes
            // 'a''b'. A null value becomes '' rather than NULL. Statements are not separated by
            // line breaks, and an empty list gives an empty string.
            sb.AppendFormat("INSERT INTO [{0}] VALUES({1});", EscapeIdentifier(tableName), "'" + EscapeLiteral(ch.Code) + "','" + EscapeLiteral(ch.Name) + "','" + EscapeLiteral(ch.DefaultValue) + "'");
         }
         return sb.ToString();
      }

      /// <summary>
      /// 将一个泛型集合变成INSERT语句。
      /// 说明：参数集合列表结构为字符串，每项作为一行的唯一值。
      /// </summary>
      public static string ToStringListColumnString(this IEnumerable<string> list, string tableName)
      {
         StringBuilder sb = new StringBuilder();
         foreach (var item in list)
         {
            sb.AppendFormat("INSERT INTO [{0}] VALUES({1});\r\n", EscapeIdentifier(tableName), "'" + EscapeLiteral(item) + "'");
         }
         return sb.ToString();
      }

      /// <summary>
      /// 将一个泛型集合变成INSERT语句。
      /// 说明：参数集合列表结构为格式化好的字符串。
      /// </summary>
      public static string ToColumnStringByFormatString(this IEnumerable<string> list, string tableName)
      {
         StringBuilder sb = new StringBuilder();
         foreach (var item in list)
         {
            // The item is inserted exactly as given, so it must already be quoted and escaped.
            // Only the table name is escaped.
            sb.AppendFormat("INSERT INTO [{0}] VALUES({1});\r\n", EscapeIdentifier(tableName), item);
         }
         return sb.ToString();
      }

      public static void ExecuteNonQuery()
      {
         SQLiteConnection conn = null; 
         try
         {
            conn = GetConnection();
            conn.Open();
            var tt = File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.txt"));
            SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = tt;
            cmd.ExecuteNonQuery();
         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            if(conn != null && conn.State != System.Data.ConnectionState.Closed)
            {
               conn.Close();
            }
         }
      }

      /// <summary>
      /// 转义SQL字符串常量中的单引号。
      /// </summary>
      private static string EscapeLiteral(string value)
      {
         return value == null ? null : value.Replace("'", "''");
      }

      /// <summary>
      /// 转义方括号括起的SQL标识符。
      /// </summary>
      private static string EscapeIdentifier(string value)
      {
         // Doubling ] keeps a name such as a]b intact in brackets as [a]]b].
         return value == null ? null : value.Replace("]", "]]");
      }
   }
}
