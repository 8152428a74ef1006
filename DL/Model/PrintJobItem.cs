/*
 * Records one printing pass against a reprint order: which order it belongs to, its status, when
 * it printed, how many labels, on which printer and by whom. OrderID ties the pass to its order
 * only by a string value, not by an object reference.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///PrintJobItem类用于封装补印订单详细表数据
    ///</summary>
    public class PrintJobItem
    {
        #region private members
        private string _orderID;
        private string _id;
        private string _statusID;
        /// <summary>
        /// Defaults to DateTime.MinValue until a print time is assigned.
        /// </summary>
        private DateTime _printTime;
        /// <summary>
        /// Count for this pass only; summing the passes of an order is left to callers, and
        /// PrintJob.PrintedQty is not updated from here.
        /// </summary>
        private Int32 _printQty;
        private string _printer;
        /// <summary>
        /// Operator account and name are separate strings, kept on each item so every pass records
        /// who ran it.
        /// </summary>
        private string _operatorAccount;
        private string _operatorName;
        #endregion

        #region public members
        ///<summary>
        ///标签补打印订单详细表.补打印单号 
        ///</summary>
        public string OrderID
        {
            get { return _orderID; }
            set { _orderID = value; }
        }
        ///<summary>
        ///标签补打印订单详细表.补打印工号 
        ///</summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        ///<summary>
        ///标签补打印订单详细表.单据状态 
        ///</summary>
        public string StatusID
        {
            get { return _statusID; }
            set { _statusID = value; }
        }
        ///<summary>
        ///标签补打印订单详细表.打印时间 
        ///</summary>
        public DateTime PrintTime
        {
            get { return _printTime; }
            set { _printTime = value; }
        }
        ///<summary>
        ///标签补打印订单详细表.打印数量 
        ///</summary>
        public Int32 PrintQty
        {
            get { return _printQty; }
            set { _printQty = value; }
        }
        ///<summary>
        ///打印机
        ///</summary>
        public string Printer
        {
            get { return _printer; }
            set { _printer = value; }
        }
        ///<summary>
        ///操作员工号
        ///</summary>
        public string OperatorAccount
        {
            get { return _operatorAccount; }
            set { _operatorAccount = value; }
        }
        ///<summary>
        ///操作员姓名
        ///</summary>
        public string OperatorName
        {
            get { return _operatorName; }
            set { _operatorName = value; }
        }
        #endregion
    }

}
