/*
 * Holds one print log entry: the label printed, its type, how many copies, the first serial number
 * used, and who printed it and when. The label's name and type are copied in as plain values, and
 * the full Label object can also come along through LabelModel, which starts as null. Nothing
 * keeps the copied values and LabelModel in agreement.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///PrintLog类用于封装打印日志表数据（打印日志单，重印单，其他相关业务操作过程的日志记录）。
    ///</summary>
    public class PrintLog
    {
        #region private members
        private string _labelCode;
        private string _entryAccount;
        /// <summary>
        /// A string here, unlike Label.Category, which is a Category object.
        /// </summary>
        private string _category;
        private string _remark;
        /// <summary>
        /// Copy count as an int; 0 when unset.
        /// </summary>
        private int _qty;
        private string _entryName;
        private string _name;
        /// <summary>
        /// Type ID and type name are independent fields, so setting the ID does not fill in the
        /// name.
        /// </summary>
        private int _labelTypeID;
        private string _labelTypeName;
        private DateTime _entryTime;
        /// <summary>
        /// First serial number of the run, kept as a string like SequenceSpec.NextNo so its format
        /// is preserved.
        /// </summary>
        private string _nextNo;
        /// <summary>
        /// Explicitly null, and only callers attach a Label, so readers must check it before use.
        /// </summary>
        private Model.Label _LabelModel = null;
        #endregion

        #region public members
        ///<summary>
        ///标签打印日志表.标签编码 
        ///</summary>
        public string LabelCode
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签打印日志表.输入工号 
        ///</summary>
        public string EntryAccount
        {
            get { return _entryAccount; }
            set { _entryAccount = value; }
        }
        ///<summary>
        ///标签打印日志表.分类 
        ///</summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        ///<summary>
        ///标签打印日志表.备注 
        ///</summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        ///<summary>
        ///标签打印日志表.打印数量 
        ///</summary>
        public int Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        ///<summary>
        ///标签打印日志表.输入姓名 
        ///</summary>
        public string EntryName
        {
            get { return _entryName; }
            set { _entryName = value; }
        }
        ///<summary>
        ///标签打印日志表.标签名称 
        ///</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        ///<summary>
        ///标签打印日志表.标签类别 
        ///</summary>
        public int LabelTypeID
        {
            get { return _labelTypeID; }
            set { _labelTypeID = value; }
        }
        ///<summary>
        ///标签打印日志表.标签类别名称
        ///</summary>
        public string LabelTypeName
        {
            get { return _labelTypeName; }
            set { _labelTypeName = value; }
        }
        ///<summary>
        ///标签打印日志表.输入时间 
        ///</summary>
        public DateTime EntryTime
        {
            get { return _entryTime; }
            set { _entryTime = value; }
        }
        ///<summary>
        ///标签打印日志表.首号 
        ///</summary>
        public string NextNo
        {
            get { return _nextNo; }
            set { _nextNo = value; }
        }
        ///<summary>
        ///标签模型
        ///</summary>
        public Model.Label LabelModel
        {
            get { return _LabelModel; }
            set { _LabelModel = value; }
        }
        #endregion
    }

}
