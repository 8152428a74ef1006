/*
 * Carries one entry of a label change log: which label, what kind of status change, a remark, and
 * who made the change and when. The label's code and name are held as plain strings, not as a
 * Label reference, so an entry can be read without loading the label.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///LabelLog类用于封装标签LOG。
    ///</summary>
    public class LabelLog
    {
        #region private members
        private string _labelCode;
        /// <summary>
        /// Free text; the model does not limit it to any set of change types.
        /// </summary>
        private string _status;
        private string _labelName;
        private string _remark;
        /// <summary>
        /// Account and user name are two unrelated strings, and nothing here checks that they
        /// describe the same person.
        /// </summary>
        private string _entryAccount;
        private string _userName;
        /// <summary>
        /// DateTime.MinValue until set, because DateTime is a value type and the field has no
        /// initializer.
        /// </summary>
        private DateTime _entryTime;
        #endregion

        #region public members
        ///<summary>
        ///标签记录表.标签编码 
        ///</summary>
        public string LabelCode
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签记录表.状态变更类型 
        ///</summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        ///<summary>
        ///标签记录表.标签名称 
        ///</summary>
        public string LabelName
        {
            get { return _labelName; }
            set { _labelName = value; }
        }
        ///<summary>
        ///标签记录表.备注 
        ///</summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        ///<summary>
        ///标签记录表.输入工号 
        ///</summary>
        public string EntryAccount
        {
            get { return _entryAccount; }
            set { _entryAccount = value; }
        }
        ///<summary>
        ///标签记录表.输入姓名 
        ///</summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        ///<summary>
        ///标签记录表.输入时间 
        ///</summary>
        public DateTime EntryTime
        {
            get { return _entryTime; }
            set { _entryTime = value; }
        }
        #endregion
    }

}
