/*
 * Plain holder for one label file, with its URL, its local path and its length in a long, each
 * kept in a private field with no checks; FileLen is 0 until set.
 */
namespace Galvitix.LabelManagement.Service
{
    public class LabelFileInfo
    {
        private string _url;
        /// <summary>
        /// 路径
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        private string _localUrl;
        public string LocalUrl
        {
            get { return _localUrl; }
            set { _localUrl = value; }
        }
        private long _FileLen;

        public long FileLen
        {
            get { return _FileLen; }
            set { _FileLen = value; }
        }

            
    }
}
