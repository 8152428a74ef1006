/*
 * Turns raw field values read from a DataRow into typed results, so that a database NULL (DBNull)
 * becomes false, 0 or an empty string instead of failing in Convert.
 */
using System;

namespace Galvitix.LabelManagement.Util.DataAccess
{
    /// <summary>
    /// 读取DataRow中字段值的公共方法，DBNull返回默认值。
    /// </summary>
    public static class CommonDal
    {
        /// <summary>
        /// 读取布尔值，DBNull为false。
        /// </summary>
        public static bool ReadBoolean(object value)
        {
            // Any other value goes through Convert. So a stored 1 or the text "True" reads as
            // true, while the text "1" throws a FormatException.
            return value == DBNull.Value ? false : Convert.ToBoolean(value);
        }

        /// <summary>
        /// 读取数值，DBNull为0。
        /// </summary>
        public static decimal ReadDecimal(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToDecimal(value);
        }

        /// <summary>
        /// 读取字符串，DBNull为空字符串。
        /// </summary>
        public static string ReadString(object value)
        {
            return value == DBNull.Value ? string.Empty : value.ToString();
        }

        /// <summary>
        /// 读取整数，DBNull为0。
        /// </summary>
        public static int ReadInt(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }
    }
}
