/*
 * Pairs a column code with its display name for the product fields on a label; both are plain
 * strings with no validation.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///ProductColumn类用于封装标签中产品信息。
    ///</summary>
    public class ProductColumn
    {
        #region private members
        /// <summary>
        /// Code and Name are set independently of each other.
        /// </summary>
        private string _code;
        private string _name;
        #endregion

        #region public members
        ///<summary>
        ///标签产品信息表.栏位代码 
        ///</summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        ///<summary>
        ///标签产品信息表.栏位名称 
        ///</summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion
    }

}
