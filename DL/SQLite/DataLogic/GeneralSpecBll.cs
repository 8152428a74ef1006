/*
 * Thin logic layer over GeneralSpecDal: each call creates a new Dal and forwards to it, either
 * deleting a spec by its Code and LabelCode or listing the specs for one label code.
 */
using System.Collections.Generic;
using Galvitix.LabelManagement.DL.Model;
using Galvitix.LabelManagement.DL.SQLite.DataAccess;

namespace Galvitix.LabelManagement.DL.SQLite.DataLogic
{
    /// <summary>
    /// 原标规格
    /// </summary>
    public class GeneralSpecBll
    {
        /// <summary>
        /// 删除一般规格设置
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public bool DeleteGeneralSpec(GeneralSpec spec)
        {
            GeneralSpecDal dal = new GeneralSpecDal();
            // Only Code and LabelCode of spec are passed on; a null spec throws
            // NullReferenceException here.
            return dal.DeleteGeneralSpec(spec.Code,spec.LabelCode);
        }
        public List<GeneralSpec> GetGeneralSpecByLabelCode(string labelCode)
        {
            GeneralSpecDal dal = new GeneralSpecDal();
            return dal.GetGeneralSpecByLabelCode(labelCode);
        }
    }
}
