/*
 * Pairs a label code and template file name with the folder path the template sits in, filled
 * either property by property or by copying from a Label.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///LabelFormat类用于封装标签基本数据
    ///</summary>
    public class LabelFormat
    {
        #region Constructor
        public LabelFormat()
        {
        }
        /// <summary>
        /// Copies only Code and FileName from the label and takes Path from the argument, so
        /// Label.Path is not used; a null label throws NullReferenceException on the first
        /// assignment.
        /// </summary>
        public LabelFormat(Label label, string path)
        {
            this.Code = label.Code;
            this.FileName = label.FileName;
            this.Path = path;
        }
        #endregion
        #region private members
        private string _labelCode;
        private string _path;
        private string _fileName;
        #endregion

        #region public members
        ///<summary>
        ///标签-代号 
        ///</summary>
        public string Code
        {
            get { return _labelCode; }
            set { _labelCode = value; }
        }
        ///<summary>
        ///标签模板路径
        ///</summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        ///<summary>
        ///标签-BTW文件名(含完整路径)
        ///</summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        #endregion
    }

}
