/*
 * Adds a single base label and a list of labels to the success flag and message from ReturnResult;
 * both start as null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Galvitix.LabelManagement.DL.Model
{
    ///<summary>
    ///ReturnLabel类用于封装操作返回结果
    ///</summary>
    public class ReturnLabel : ReturnResult
    {
        #region private members
        private Label _BaseLabel;
        private List<Model.Label> _LabelList;
        #endregion

        #region public members
        ///<summary>
        ///基础标签,来自于DL_Label返回结果，如果不是LabelList中的对象，则应另外添加
        ///</summary>
        public Label BaseLabel
        {
            get { return _BaseLabel; }
            set { _BaseLabel = value; }
        }
        /// <summary>
        /// BaseLabel may or may not also be in this list; the class neither adds it nor checks for
        /// duplicates.
        /// </summary>
        public List<Label> LabelList
        {
            get { return _LabelList; }
            set { _LabelList = value; }
        }
        #endregion
    }

}
