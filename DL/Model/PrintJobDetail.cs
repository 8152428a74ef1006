/*
 * Links one order item to one product serial number, both as strings; an order with many serial
 * numbers needs one instance per number.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///实体类PrintJobDetail 。(属性说明自动提取数据库字段的描述信息)
    ///</summary>
    public class PrintJobDetail
    {
        #region private members
        private string _orderItemID;
        /// <summary>
        /// Serial number as text, so any format is kept unchanged.
        /// </summary>
        private string _sN;
        #endregion

        #region public members
        /// <summary>
        /// 标签补打印单详细表.订单项目ID
        /// </summary>		
        public string OrderItemID
        {
            get { return _orderItemID; }
            set { _orderItemID = value; }
        }
        /// <summary>
        /// 标签补打印单详细表.产品序列号
        /// </summary>		
        public string SN
        {
            get { return _sN; }
            set { _sN = value; }
        }
        #endregion
    }

}
