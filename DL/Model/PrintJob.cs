/*
 * Represents the header of a reprint or supplementary-print order: its number and status, the
 * issuing department, the job, model and line it covers, the planned and printed quantities, and
 * the printer and template to use. Status is held twice, as an ID and a display name, and nothing
 * derives one from the other, so both must be set together. Balance is a stored Int32, not
 * computed from PlanningQty and PrintedQty, so a caller that changes PrintedQty must also update
 * Balance. Department and template are object references that stay null until assigned.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///PrintJob类用于封装补印或重印单表头数据（补印单，重印单）。
    ///</summary>
    public class PrintJob
    {
        #region private members
        /// <summary>
        /// ID and PrintJobNo are distinct strings, and this class generates neither of them.
        /// </summary>
        private string _id;
        private string _printJobNo;
        private string _statusID;
        private string _statusName;
        /// <summary>
        /// A Department object rather than an ID string, so its code and name come with it; null
        /// until assigned.
        /// </summary>
        private Department _currentDepartment;
        /// <summary>
        /// Free text; the model does not limit it to the reprint and supplementary kinds.
        /// </summary>
        private string _printJobType;
        private string _job;
        private string _model;
        private string _console;
        private string _line;
        /// <summary>
        /// Production date, separate from CreatedTime; both default to DateTime.MinValue.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// Reference job number, kept separate from Job; both are plain strings.
        /// </summary>
        private string _refJob;
        /// <summary>
        /// Example of the three counts: a plan of 100 with 40 printed would be expected to show a
        /// balance of 60, but the class stores whatever value it is given, negatives included.
        /// </summary>
        private Int32 _planningQty;
        private Int32 _printedQty;
        private Int32 _balance;
        /// <summary>
        /// Printer chosen for this order, held apart from any label or category default printer.
        /// </summary>
        private string _printer;
        /// <summary>
        /// Template as a LabelFormat, which carries the code, folder path and file name but not the
        /// template bytes.
        /// </summary>
        private LabelFormat _template;
        private DateTime _createdTime;
        private string _operatorAccount;
        private string _operatorName;
        /// <summary>
        /// Source order number as text; no link to another PrintJob object is kept.
        /// </summary>
        private string _source;
        #endregion

        #region public members
        ///<summary>
        ///补打印单表头.补打印单号 
        ///</summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        ///<summary>
        ///补打印单表头.编码 
        ///</summary>
        public string PrintJobNo
        {
            get { return _printJobNo; }
            set { _printJobNo = value; }
        }
        ///<summary>
        ///补打印单表头.单据状态 
        ///</summary>
        public string StatusID
        {
            get { return _statusID; }
            set { _statusID = value; }
        }
        public string StatusName
        {
            get { return _statusName; }
            set { _statusName = value; }
        }
        ///<summary>
        ///补打印单表头.制单部门 
        ///</summary>
        public Department CurrentDepartment
        {
            get { return _currentDepartment; }
            set { _currentDepartment = value; }
        }
        ///<summary>
        ///补打印单表头.单据类型 
        ///</summary>
        public string PrintJobType
        {
            get { return _printJobType; }
            set { _printJobType = value; }
        }
        ///<summary>
        ///补打印单表头.工令号 
        ///</summary>
        public string Job
        {
            get { return _job; }
            set { _job = value; }
        }
        ///<summary>
        ///补打印单表头.型号 
        ///</summary>
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }
        ///<summary>
        ///补打印单表头.机种 
        ///</summary>
        public string Console
        {
            get { return _console; }
            set { _console = value; }
        }
        ///<summary>
        ///补打印单表头.线别 
        ///</summary>
        public string Line
        {
            get { return _line; }
            set { _line = value; }
        }
        ///<summary>
        ///补打印单表头.生产日期 
        ///</summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
        ///<summary>
        ///补打印单表头.参考工令号 
        ///</summary>
        public string RefJob
        {
            get { return _refJob; }
            set { _refJob = value; }
        }
        ///<summary>
        ///补打印单表头.补打数量 
        ///</summary>
        public Int32 PlanningQty
        {
            get { return _planningQty; }
            set { _planningQty = value; }
        }
        ///<summary>
        ///补打印单表头.已打数量 
        ///</summary>
        public Int32 PrintedQty
        {
            get { return _printedQty; }
            set { _printedQty = value; }
        }
        ///<summary>
        ///补打印单表头.欠打数量 
        ///</summary>
        public Int32 Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
        ///<summary>
        ///补打印单表头.打印机 
        ///</summary>
        public string Printer
        {
            get { return _printer; }
            set { _printer = value; }
        }
        ///<summary>
        ///打印标签模板
        ///</summary>
        public LabelFormat Template
        {
            get { return _template; }
            set { _template = value; }
        }
        ///<summary>
        ///补打印单表头.输入时间 
        ///</summary>
        public DateTime CreatedTime
        {
            get { return _createdTime; }
            set { _createdTime = value; }
        }
        ///<summary>
        ///补打印单表头.制单工号 
        ///</summary>
        public string OperatorAccount
        {
            get { return _operatorAccount; }
            set { _operatorAccount = value; }
        }
        ///<summary>
        ///补打印单表头.制单工号对应姓名 
        ///</summary>
        public string OperatorName
        {
            get { return _operatorName; }
            set { _operatorName = value; }
        }
        ///<summary>
        ///补打印单表头.源单号 
        ///</summary>
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
        #endregion
    }

}
