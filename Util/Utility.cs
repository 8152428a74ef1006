/*
 * Converts values between the forms the data layer stores and the forms callers use. Booleans map
 * to and from an integer flag. Serial-number period names map between Chinese names and lowercase
 * format codes. Optional date bounds become SQL condition fragments that can be appended to a
 * WHERE clause. Every method is stateless. The two condition builders share the 'yyyy-MM-dd
 * HH:mm:ss' and 'yyyy-MM-dd' text formats through the last two methods.
 */
using System;

namespace Galvitix.LabelManagement.Util
{
    /// <summary>
    /// 数据层公共转换方法。
    /// </summary>
    public static class Utility
    {
        #region 布尔与数值

        /// <summary>
        /// 布尔值转换为数据库中存储的数值：真为trueNumber，假为0。
        /// </summary>
        public static int GetOracleNumberByBool(bool value, int trueNumber)
        {
            return value ? trueNumber : 0;
        }

        /// <summary>
        /// 数据库中存储的数值转换为布尔值：等于trueNumber为真，DBNull为假。
        /// </summary>
        public static bool GetBoolByOracleNumber(object value, int trueNumber)
        {
            // A plain null and DBNull are both treated as false before Convert runs. For example,
            // GetBoolByOracleNumber(2, 1) is false and GetBoolByOracleNumber(1, 1) is true.
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            return Convert.ToInt32(value) == trueNumber;
        }

        #endregion

        #region 流水号时间类型

        /// <summary>
        /// 流水号时间类型的中文名称转换为英文代码（年→yyyy，年月→yyyymm，年月日→yyyymmdd，其他为空）。
        /// </summary>
        public static string GetEnglishTimeType(string chineseTimeType)
        {
            switch (chineseTimeType)
            {
                case "年":
                    return "yyyy";
                case "年月":
                    return "yyyymm";
                case "年月日":
                    return "yyyymmdd";
                default:
                    // An unknown name, and also null, falls through to the empty string. A caller
                    // therefore cannot tell "no period" apart from an unrecognised one.
                    return "";
            }
        }

        /// <summary>
        /// 流水号时间类型的英文代码转换为中文名称，与GetEnglishTimeType互逆。
        /// </summary>
        public static string GetChineseTimeType(string englishTimeType)
        {
            switch (englishTimeType)
            {
                case "yyyy":
                    return "年";
                case "yyyymm":
                    return "年月";
                case "yyyymmdd":
                    return "年月日";
                default:
                    return "";
            }
        }

        #endregion

        #region 日期条件

        /// <summary>
        /// 生成按时间范围查询的条件（时间格式'yyyy-MM-dd HH:mm:ss'），只含给出的边界，均未给出时为空。
        /// </summary>
        /// <param name="conjunction">连接词，如"AND"。</param>
        /// <param name="field">字段名。</param>
        /// <param name="from">开始时间。</param>
        /// <param name="to">结束时间。</param>
        public static string GetConditionByDateFromToInSQLite(string conjunction, string field, DateTime? from, DateTime? to)
        {
            // Each bound adds its own clause with a leading space and the conjunction. With from
            // 2020-01-01 08:00 and no to, the result is " AND EntryTime >= '2020-01-01 08:00:00'".
            // The conjunction must not be null, because Trim is called on it.
            string condition = string.Empty;
            if (from.HasValue)
            {
                condition += string.Format(" {0} {1} >= '{2}'", conjunction.Trim(), field, GetSQLiteDataTimeString(from.Value));
            }
            if (to.HasValue)
            {
                condition += string.Format(" {0} {1} <= '{2}'", conjunction.Trim(), field, GetSQLiteDataTimeString(to.Value));
            }
            return condition;
        }

        /// <summary>
        /// 生成按日期范围查询的条件（按整日比较，起止日均包含），只含给出的边界，均未给出时为空。
        /// </summary>
        /// <param name="conjunction">连接词，如"AND"。</param>
        /// <param name="field">字段名。</param>
        /// <param name="from">开始日期。</param>
        /// <param name="to">结束日期。</param>
        public static string GetConditionByDateFromTo(string conjunction, string field, DateTime? from, DateTime? to)
        {
            string condition = string.Empty;
            if (from.HasValue)
            {
                // Wrapping the field in date() compares whole days. A to of 2020-01-01 12:00
                // becomes date(field) <= '2020-01-01', which keeps rows from later that same day.
                condition += string.Format(" {0} date({1}) >= '{2}'", conjunction.Trim(), field, GetDateStringInSQLite(from.Value, false));
            }
            if (to.HasValue)
            {
                condition += string.Format(" {0} date({1}) <= '{2}'", conjunction.Trim(), field, GetDateStringInSQLite(to.Value, false));
            }
            return condition;
        }

        /// <summary>
        /// 时间转换为SQLite中存储的格式'yyyy-MM-dd HH:mm:ss'。
        /// </summary>
        public static string GetSQLiteDataTimeString(DateTime time)
        {
            // HH gives a 24-hour clock. Because the pattern runs from year down to second with
            // fixed widths, string comparison in SQL orders these values chronologically.
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 日期转换为SQLite中的格式'yyyy-MM-dd'，withTime为真时包含时间。
        /// </summary>
        public static string GetDateStringInSQLite(DateTime time, bool withTime)
        {
            return withTime ? GetSQLiteDataTimeString(time) : time.ToString("yyyy-MM-dd");
        }

        #endregion
    }
}
