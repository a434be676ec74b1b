/*
 * Holds one item's four string values behind get/set properties that pass them through unchanged.
 * Every field, pid included, is a string, so no numeric parsing or validation happens here, and
 * all four start as null.
 */
namespace Z_Model
{
    public class PPT
    {
        private string _pid;
        private string _pimgurl;
        private string _purl;
        private string _title;

        public string pid
        {
            get { return this._pid; }
            set { this._pid = value; }
        }

        public string pimgurl
        {
            get { return this._pimgurl; }
            set { this._pimgurl = value; }
        }

        public string purl
        {
            get { return this._purl; }
            set { this._purl = value; }
        }

        public string title
        {
            get { return this._title; }
            set { this._title = value; }
        }
    }
}
