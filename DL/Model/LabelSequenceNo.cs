/*
 * Holds one row of issued serial numbers: the next number for a label on a given day, plus when
 * the row was written.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///LabelSequenceNo类用于封装标签流水号表（存储每次打印标签的流水号，流水号重置后可以重新获取）的数据
    ///</summary>
    public class LabelSequenceNo
    {
        #region private members
        private string _labelCode;
        /// <summary>
        /// Kept as a string in the fixed-width day format its summary names, so sorting by the
        /// string also sorts by day; nothing here parses or validates it.
        /// </summary>
        private string _date;
        /// <summary>
        /// A string rather than an int, so any leading zeros are kept exactly as stored;
        /// incrementing it is left to callers.
        /// </summary>
        private string _nextNo;
        private DateTime _entryTime;
        #endregion

        #region public members
        ///<summary>
        ///标签-代号 
        ///</summary>
        public string LabelCode
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签-使用日期（以'yyyyMMdd'格式存储） 
        ///</summary>
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        ///<summary>
        ///标签-下一个流水号 
        ///</summary>
        public string NextNo
        {
            get { return _nextNo; }
            set { _nextNo = value; }
        }
        ///<summary>
        ///标签-写入时间 
        ///</summary>
        public DateTime EntryTime
        {
            get { return _entryTime; }
            set { _entryTime = value; }
        }
        #endregion
    }

}
