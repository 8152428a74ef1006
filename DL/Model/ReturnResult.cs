/*
 * Carries an operation outcome as a success flag and a message string. Result defaults to false,
 * so an instance that nobody marks successful reads as a failure.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///ReturnResult类用于封装操作返回结果
    ///</summary>
    public class ReturnResult
    {
        #region private members
        private bool _result;
        /// <summary>
        /// May be null when no text was set.
        /// </summary>
        private string _message;
        #endregion

        #region public members
        ///<summary>
        ///返回状态,成功是True,失败是False
        ///</summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }
        ///<summary>
        ///返回值
        ///</summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        #endregion
    }

}
