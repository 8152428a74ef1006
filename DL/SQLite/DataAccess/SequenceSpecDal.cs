/*
 * Writes sequence-number settings for a code inside a transaction supplied by the caller,
 * inserting through the cSequenceSpec template or updating through uSequenceSpec. Both methods
 * format the same seven values into their template and run it on the transaction's connection.
 * Commit, rollback and the connection's lifetime are left to the caller.
 */
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.Base;
using Galvitix.LabelManagement.Util;
using System;
using System.Data.SQLite;

namespace Galvitix.LabelManagement.DL.SQLite.DataAccess
{
    /// <summary>
    /// 序列号设置
    /// </summary>
    public class SequenceSpecDal
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 添加序列设置
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public bool AddSequenceSpec(string Code,SequenceSpec spec,SQLiteTransaction tr,string account)
        {
            // The command is created from tr.Connection and disposed at the end of this block,
            // while the connection itself stays open for the caller's later steps.
            using (SQLiteCommand command = tr.Connection.CreateCommand())
            {
                string storageProcedureName = "cSequenceSpec";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, tr.Connection, true);
                // Placeholders in order are {0} code, {1} origin sequence number, {2} start index
                // and {3} end index. {4} is the time type from Utility.GetEnglishTimeType, {5} the
                // account, and {6} the UseSysSequenceNo flag from Utility.GetOracleNumberByBool.
                // Only the three strings are escaped.
                string sql = string.Format(storageProcedure.CommandText, 
                EscapeSqlText(Code),
                EscapeSqlText(spec.OriginSequenceNo),
                spec.StartIndex,
                spec.EndIndex,
                Utility.GetEnglishTimeType(spec.TimeType),
                EscapeSqlText(account),
                Util.Utility.GetOracleNumberByBool(spec.UseSysSequenceNo,1));
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            // true comes back whenever the statement runs; errors propagate as exceptions.
            return true;
        }
        /// <summary>
        /// 编辑序列设置
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public bool EditSequenceSpec(string Code, SequenceSpec spec, SQLiteTransaction tr, string account)
        {
            using (SQLiteCommand command = tr.Connection.CreateCommand())
            {
                string storageProcedureName = "uSequenceSpec";
                StorageProcedure storageProcedure = SQLiteHelper.GetStorageProcedure(storageProcedureName, tr.Connection, true);
                // Same seven arguments in the same order as AddSequenceSpec, so both templates
                // must share that placeholder layout.
                string sql = string.Format(storageProcedure.CommandText, 
                EscapeSqlText(Code),
                EscapeSqlText(spec.OriginSequenceNo),
                spec.StartIndex,
                spec.EndIndex,
                Utility.GetEnglishTimeType(spec.TimeType),
                EscapeSqlText(account),
                Util.Utility.GetOracleNumberByBool(spec.UseSysSequenceNo,1));
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            return true;
        }
    }
}
