/*
 * Passes the request for system label types straight to a new SysLabelTypeMtrDal and returns its
 * list unchanged.
 */
using System.Collections.Generic;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    public class SysLabelTypeMtrBll
    {
        /// <summary>
        /// 获取标签数据
        /// </summary>
        /// <returns></returns>
        public List<SysLabelType> GetSysLabelType()
        {
            SysLabelTypeMtrDal dal = new SysLabelTypeMtrDal();
            return dal.GetSysLabelType();
        }
    }
 }
