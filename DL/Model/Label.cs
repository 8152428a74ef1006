/*
 * Defines the label model and the parts it carries. A Label groups its category, its input columns
 * as a GeneralSpec list, its serial-number rule as a SequenceSpec, three department fields and an
 * accessory record with size and customer data. The template travels in two forms, a file name and
 * a raw byte array, and nothing keeps them in step. Every member is a plain get/set over a private
 * field, so references stay null and value fields keep their defaults (0, false,
 * DateTime.MinValue) until a caller sets them. GeneralSpec rows point back to their label through
 * LabelCode, a string copy of Label.Code rather than an object reference.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///Label类用于封装标签基本数据（标签代号，名称等）
    ///</summary>
    [Serializable]
    public class Label
    {
        #region private members
        /// <summary>
        /// Category is its own object with its own DefaultPrinter, which may differ from this
        /// label's DefaultPrinter; the model does not choose between them.
        /// </summary>
        private Category _Category;
        /// <summary>
        /// GeneralSpec.LabelCode, SequenceSpec.LabelCode, LabelAccessory.LabelCode and
        /// LabelFormat.Code all hold string copies of this value, so changing it here does not
        /// update them.
        /// </summary>
        private string _labelCode;
        private string _name;
        /// <summary>
        /// An int that defaults to 0, which is neither of the two values the property summary
        /// lists, so an unset label can be told apart from a typed one.
        /// </summary>
        private int _labelTypeID;
        private string _fileName;
        private string _defaultPrinter;
        /// <summary>
        /// Holds the whole template file in memory, and the getter returns the same array
        /// reference, so a caller that edits the array edits this label's copy.
        /// </summary>
        private byte[] _btwFile;
        private string _entryAccount;
        private string _userName;
        private DateTime _entryTime;
        /// <summary>
        /// Null until assigned, so callers must create the list before adding columns; null and an
        /// empty list are both possible and are not the same state.
        /// </summary>
        private List<GeneralSpec> _columnList;
        private SequenceSpec _sequenceItem;
        /// <summary>
        /// Department ID, code and name are three separate strings rather than a Department object,
        /// so they can disagree if only one is set.
        /// </summary>
        private string _departmentID;
        private string _departmentCode;
        private string _departmentName;
        /// <summary>
        /// A bool that defaults to false, so a newly built Label is not marked effective until a
        /// caller sets it.
        /// </summary>
        private bool _effectiveness;
        /// <summary>
        /// Separate from FileName; LabelFormat's constructor takes its path from a parameter, not
        /// from this field.
        /// </summary>
        private string _path;
        /// <summary>
        /// Optional size, material and customer data; null until set.
        /// </summary>
        private LabelAccessory _LabelAccessoryItem;
        #endregion
        #region public members

        ///<summary>
        ///标签类别
        ///</summary>
        public Category Category
        {
            get { return _Category; }
            set { _Category = value; }
        }
        ///<summary>
        ///标签基本表.标签代号 
        ///</summary>
        public string Code
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签基本表.名称 
        ///</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        ///<summary>
        ///标签类别ID,1--正式标签（进入打印历史，便于查询补印）2--非正式标签(不存储打印记录，便于临时辅助标签的管理) 
        ///</summary>
        public int LabelTypeID
        {
            get { return _labelTypeID; }
            set { _labelTypeID = value; }
        }
        ///<summary>
        ///标签基本表.文件名（含完整路径） 
        ///</summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        ///<summary>
        ///标签基本表.默认打印机 
        ///</summary>
        public string DefaultPrinter
        {
            get { return _defaultPrinter; }
            set { _defaultPrinter = value; }
        }
        ///<summary>
        ///标签基本表.标签btw二进制数流 
        ///</summary>
        public byte[] BTWFile
        {
            get { return _btwFile; }
            set { _btwFile = value; }
        }
        ///<summary>
        ///标签基本表.输入工号 
        ///</summary>
        public string EntryAccount
        {
            get { return _entryAccount; }
            set { _entryAccount = value; }
        }
        ///<summary>
        ///标签基本表.输入姓名 
        ///</summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        ///<summary>
        ///标签基本表.输入时间 
        ///</summary>
        public DateTime EntryTime
        {
            get { return _entryTime; }
            set { _entryTime = value; }
        }
        ///<summary>
        ///标签栏位表
        ///</summary>
        public List<GeneralSpec> ColumnList
        {
            get { return _columnList; }
            set { _columnList = value; }
        }
        //流水号设定
        public SequenceSpec SequenceItem
        {
            get { return _sequenceItem; }
            set { _sequenceItem = value; }
        }
        public string DepartmentID
        {
            get { return _departmentID; }
            set { _departmentID = value; }
        }
        public string DepartmentCode
        {
            get { return _departmentCode; }
            set { _departmentCode = value; }
        }
        public string DepartmentName
        {
            get { return _departmentName; }
            set { _departmentName = value; }
        }
        public bool Effectiveness
        {
            get { return _effectiveness; }
            set { _effectiveness = value; }
        }
        //附加属性
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        public LabelAccessory LabelAccessoryItem
        {
            get { return _LabelAccessoryItem; }
            set { _LabelAccessoryItem = value; }
        }
        #endregion
    }
    ///<summary>
    ///标签信息类.
    ///</summary>
    public class GeneralSpec
    {
        #region private members
        /// <summary>
        /// Names the owning label by code string only; nothing checks that code against an existing
        /// Label.
        /// </summary>
        private string _labelCode;
        private string _code;
        private string _name;
        /// <summary>
        /// Stored independently of Code, so setting one does not change the other.
        /// </summary>
        private string _oldcode;
        /// <summary>
        /// A string, so a default of any kind is held as text; it may be null.
        /// </summary>
        private string _defaultValue;
        #endregion

        #region public members
        ///<summary>
        ///标签栏目表.标签代号对应标签基本表的代号 
        ///</summary>
        public string LabelCode
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签栏目表.栏位代码对应BTW模板中打印栏位的代码 
        ///</summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        ///<summary>
        ///标签栏目表.栏位名称，显示界面打印栏位名称 
        ///</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        ///<summary>
        ///标签栏目表.旧栏位编码 
        ///</summary>
        public string OldCode
        {
            get { return _oldcode; }
            set { _oldcode = value; }
        }
        ///<summary>
        ///标签栏目表.栏位默认值 
        ///</summary>
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        #endregion
    }
    /// <summary>
    /// Marked serializable so it can travel inside a serialized Label. GeneralSpec and
    /// LabelAccessory carry no such mark, so with a formatter such as BinaryFormatter a Label
    /// serializes only while ColumnList and LabelAccessoryItem are null.
    /// </summary>
    [Serializable]
    public class Category
    {
        private int _id;
        private string _name;
        private string _defaultPrinter;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string DefaultPrinter
        {
            get { return _defaultPrinter; }
            set { _defaultPrinter = value; }
        }
    }
    /// <summary>
    /// Extra physical and customer details for one label, tied to it both by the LabelCode string
    /// and by Label.LabelAccessoryItem.
    /// </summary>
    public class LabelAccessory
    {
        #region private members
        private string _labelCode;
        /// <summary>
        /// Width and height are decimals that default to 0, and no unit or range is enforced here.
        /// </summary>
        private decimal _labelWidth;
        private decimal _labelHeight;
        private string _material;
        private string _color;
        private string _customerNo;
        private string _customerType;
        private string _customerRemark;
        #endregion

        #region public members
        ///<summary>
        ///标签栏目表.标签代号对应标签基本表的代号 
        ///</summary>
        public string LabelCode
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签栏目表.标签宽度 
        ///</summary>
        public decimal LabelWidth
        {
            get { return _labelWidth; }
            set { _labelWidth = value; }
        }
        ///<summary>
        ///标签高度 
        ///</summary>
        public decimal LabelHeight
        {
            get { return _labelHeight; }
            set { _labelHeight = value; }
        }
        ///<summary>
        ///材质 
        ///</summary>
        public string Material
        {
            get { return _material; }
            set { _material = value; }
        }
        ///<summary>
        ///颜色 
        ///</summary>
        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }
        ///<summary>
        ///客户编号 
        ///</summary>
        public string CustomerNo
        {
            get { return _customerNo; }
            set { _customerNo = value; }
        }
        ///<summary>
        ///客户类型 
        ///</summary>
        public string CustomerType
        {
            get { return _customerType; }
            set { _customerType = value; }
        }
        public string CustomerRemark
        {
            get { return _customerRemark; }
            set { _customerRemark = value; }
        }
        #endregion
    }

}
