/*
 * Builds SQL filter text for print log queries from optional search values and hands it to
 * PrintLogDal, which runs the query; the remaining methods forward straight to the DAL. Each
 * filter is added only when its value is non-empty, and text values have single quotes doubled
 * before being placed inside quotes. The department ID is accepted only as a number. Name, code
 * and account use LIKE with % on both sides, so they match substrings, while category must match
 * exactly. The report query uses a different date helper and a leading WHERE 1=1, while the two
 * list queries pass fragments joined with AND.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;
using Galvitix.LabelManagement.Util;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    public class PrintLogBll
    {
        /// <summary>
        /// 写入Printlog
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool AddPrintLog(PrintLog item)
        {
            // A new DAL is created on each call, and no state is kept between calls.
            PrintLogDal dal = new PrintLogDal();
            return dal.AddPrintLog(item);
        }


        /// <summary>
        /// 根据条件，从数据库中读取打印记录
        /// </summary>
        /// <param name="startTime">打印的开始时间</param>
        /// <param name="endTime">打印的结束时间</param>
        /// <param name="category">标签类型</param>
        /// <param name="name">品名</param>
        /// <param name="code">料号</param>
        /// <param name="account">打印人</param>
        /// <param name="departmentID">部门ID</param>
        /// <param name="loginAccount">当前登录人账号</param>
        /// <returns>打印记录</returns>
        public List<PrintLog> GetPrintLogByConditions(DateTime? startTime, DateTime? endTime, string category, string name, string code, string account, string departmentID,string loginAccount)
        {
            PrintLogDal dal = new PrintLogDal();
            // The date range fragment from the helper comes first, and each AND fragment is
            // appended after it. With every other filter empty, only the date fragment is passed.
            StringBuilder where = new StringBuilder();
           

            where.AppendLine(Utility.GetConditionByDateFromToInSQLite("AND", "p.EntryTime", startTime, endTime));
            if (!string.IsNullOrEmpty(category))
            {
                where.AppendFormat(" and c.Name='{0}'", EscapeSql(category));
            }
            if (!string.IsNullOrEmpty(name))
            {
                where.AppendFormat(" and l.Name like '%{0}%'", EscapeSql(name));
            }
            if (!string.IsNullOrEmpty(account))
            {
                where.AppendFormat(" AND p.EntryAccount like '%{0}%'", EscapeSql(account));
            }
            if (!string.IsNullOrEmpty(code))
            {
                where.AppendFormat(" AND l.Code like '%{0}%'", EscapeSql(code));
            }
            
            if (!string.IsNullOrEmpty(departmentID))
            {
                where.Append(DepartmentCondition(departmentID));
            }
       
            // loginAccount is passed to the DAL separately from the filter text, not inside it.
            return dal.GetPrintLogByConditions(where.ToString(), loginAccount);
        }


        /// <summary>
        /// 根据条件，从数据库中读取打印记录
        /// </summary>
        /// <param name="startTime">打印的开始时间</param>
        /// <param name="endTime">打印的结束时间</param>
        /// <param name="category">标签类型</param>
        /// <param name="name">品名</param>
        /// <param name="code">料号</param>
        /// <param name="account">打印人</param>
        /// <param name="departmentID">部门ID</param>
        /// <param name="loginAccount">当前登录人账号</param>
        /// <returns>打印记录</returns>
        public List<PrintLog> GetMyPrintLogByConditions(DateTime? startTime, DateTime? endTime, string category, string name, string code, string account, string departmentID, string loginAccount)
        {
            // Builds the same filter as GetPrintLogByConditions; the only difference is that it
            // calls the DAL's GetMyPrintLogByConditions.
            PrintLogDal dal = new PrintLogDal();
            StringBuilder where = new StringBuilder();


            where.AppendLine(Utility.GetConditionByDateFromToInSQLite("AND", "p.EntryTime", startTime, endTime));
            if (!string.IsNullOrEmpty(category))
            {
                where.AppendFormat(" and c.Name='{0}'", EscapeSql(category));
            }
            if (!string.IsNullOrEmpty(name))
            {
                where.AppendFormat(" and l.Name like '%{0}%'", EscapeSql(name));
            }
            if (!string.IsNullOrEmpty(account))
            {
                where.AppendFormat(" AND p.EntryAccount like '%{0}%'", EscapeSql(account));
            }
            if (!string.IsNullOrEmpty(code))
            {
                where.AppendFormat(" AND l.Code like '%{0}%'", EscapeSql(code));
            }

            if (!string.IsNullOrEmpty(departmentID))
            {
                where.Append(DepartmentCondition(departmentID));
            }

            return dal.GetMyPrintLogByConditions(where.ToString(), loginAccount);
        }
        /// <summary>
        /// 获取统计报表
        /// </summary>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="category">标签类型</param>
        /// <param name="labelname">标签名称</param>
        /// <param name="labelcode">标签编码</param>
        /// <param name="account">打印人</param>
        /// <param name="departmentID">部门ID</param>
        /// <param name="loginAccount">报表制作人</param>
        /// <returns>统计报表</returns>
        public List<PrintLog> GetPrintLogReportByConditions(DateTime? startTime, DateTime? endTime, string category, string labelname, string labelcode, string account, string departmentID,string loginAccount)
        {
            string where = string.Empty;
            // The date condition is requested only when at least one bound is given.
            if (startTime.HasValue || endTime.HasValue)
            {
                where += Utility.GetConditionByDateFromTo(" AND", "p.EntryTime", startTime, endTime);
            }
            if (!string.IsNullOrEmpty(category))
            {
                where += string.Format(" AND c.Name='{0}'", EscapeSql(category));
            }
            if (!string.IsNullOrEmpty(labelname))
            {
                where += string.Format(" AND l.Name like '%{0}%'", EscapeSql(labelname));
            }
            if (!string.IsNullOrEmpty(account))
            {
                where += string.Format(" AND p.EntryAccount like '%{0}%'", EscapeSql(account));
            }
            if (!string.IsNullOrEmpty(labelcode))
            {
                where += string.Format(" AND l.Code like '%{0}%'", EscapeSql(labelcode));
            }
            if (!string.IsNullOrEmpty(departmentID))
            {
                where += DepartmentCondition(departmentID);
            }
            // The appended fragments begin with AND, so a neutral WHERE 1=1 is put in front to
            // form a valid clause. With no filters the result is just " WHERE 1=1 ", which matches
            // every row.
            if (!where.StartsWith("WHERE"))
            {
                where = " WHERE 1=1 " + where;
            }
            PrintLogDal dal = new PrintLogDal();
            return dal.GetPrintLogReportByConditions(where,loginAccount);
        }


        /// <summary>
        /// 根据标签编码和录入时间查询标签备注
        /// </summary>
        /// <param name="labelCode">标签编码</param>
        /// <param name="entryTime">录入时间</param>
        /// <returns>备注</returns>
        public string GetRemarkByLabelCodeandEntryTime(string labelCode, DateTime entryTime)
        {
            PrintLogDal dal = new PrintLogDal();
            return dal.GetRemarkByLabelCodeandEntryTime(labelCode, entryTime);
        }

        /// <summary>
        /// 删除回收站内生成打印记录的标签记录
        /// </summary>
        /// <param name="date">截止时间</param>
        public void DeletePrintLog(DateTime date)
        {
            PrintLogDal dal = new PrintLogDal();
            dal.DeletePrintLog(date);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling quotes lets the value sit inside a quoted SQL literal; for example, a'b
            // becomes a''b. Callers pass only non-empty strings, so value is never null here.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 生成部门ID条件,只接受数字
        /// </summary>
        private static string DepartmentCondition(string departmentID)
        {
            long departmentNo;
            // For example, "12" gives " AND d.ID=12", while "abc" gives " AND 1=0", which matches
            // no rows instead of dropping the filter.
            if (long.TryParse(departmentID, out departmentNo))
            {
                return string.Format(" AND d.ID={0}", departmentNo);
            }
            return " AND 1=0";
        }
    }
}
