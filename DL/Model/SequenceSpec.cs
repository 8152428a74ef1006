/*
 * Describes how serial numbers are issued for one label: the source number and which character
 * positions hold the serial part, the next number to issue, when the count resets, and the allowed
 * numeric range. Every field is a plain value with no validation, so a StartIndex past EndIndex or
 * a StartNo above EndNo is stored as given. It is marked serializable so it can travel inside a
 * serialized Label.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///流水号规则类
    ///</summary>
    [Serializable]
    public class SequenceSpec
    {
        #region private members
        private string _labelCode;
        private string _originSequenceNo;
        /// <summary>
        /// Start and end positions are ints that default to 0; whether the end is inclusive is left
        /// to the code that slices OriginSequenceNo.
        /// </summary>
        private int _startIndex;
        private int _endIndex;
        private string _nextNo;
        /// <summary>
        /// A one-letter code kept as a string; values other than the three in its summary are
        /// accepted.
        /// </summary>
        private string _timeType;
        private bool _useSysSequenceNo;
        /// <summary>
        /// The range bounds are ints while NextNo is a string, so callers have to convert between
        /// them.
        /// </summary>
        private int _startNo;
        private int _endNo;
        #endregion

        #region public members
        ///<summary>
        ///标签代号-流水号对照表.标签代号 
        ///</summary>
        public string LabelCode
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.使用流水号 
        ///</summary>
        public string OriginSequenceNo
        {
            get { return _originSequenceNo; }
            set { _originSequenceNo = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.起始位数 
        ///</summary>
        public int StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.结束位数 
        ///</summary>
        public int EndIndex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.下一个号码 
        ///</summary>
        public string NextNo
        {
            get { return _nextNo; }
            set { _nextNo = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.包含日期类型（“Y”代表从1月起重置流水号，“M”代表从1日起重置，“D”代表一直连续不重置） 
        ///</summary>
        public string TimeType
        {
            get { return _timeType; }
            set { _timeType = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.是否自动使用产品代号 
        ///</summary>
        public bool UseSysSequenceNo
        {
            get { return _useSysSequenceNo; }
            set { _useSysSequenceNo = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.流水号起始值 
        ///</summary>
        public int StartNo
        {
            get { return _startNo; }
            set { _startNo = value; }
        }
        ///<summary>
        ///标签代号-流水号对照表.结束值 
        ///</summary>
        public int EndNo
        {
            get { return _endNo; }
            set { _endNo = value; }
        }
        #endregion
    }

}
