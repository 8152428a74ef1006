/*
 * Holds one department record as four strings, each a plain get/set property over a private field
 * with no checks, so any value, null included, is stored and read back unchanged. PrintJob carries
 * one of these as its issuing department.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///Department类用于封装部门信息。
    ///</summary>
    public class Department
    {
        #region private members
        private string _id;
        private string _code;
        private string _name;
        /// <summary>
        /// Kept as a string like the department ID, and nothing here checks it against any user
        /// record.
        /// </summary>
        private string _userID;
        #endregion

        #region public members
        ///<summary>
        ///部门表.部门UUID 
        ///</summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        ///<summary>
        ///部门表.部门代码 
        ///</summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        ///<summary>
        ///部门表.部门名称 
        ///</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        ///<summary>
        ///部门表.部门负责人ID 
        ///</summary>
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        #endregion
    }

}
