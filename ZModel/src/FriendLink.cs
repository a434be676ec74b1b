/*
 * Holds one link entry as ten private fields, each wrapped by a get/set property that passes its
 * value through unchanged. The class does no checking, so the URL, name and logo strings can be
 * null or empty, and both flags start as false.
 */
namespace Z_Model
{
    using System;

    public class FriendLink
    {
        private string _addusername;
        /// <summary>
        /// addtime is a struct with no initializer, so it holds DateTime's default value until it
        /// is set.
        /// </summary>
        private System.DateTime _addtime;
        private bool _display;
        /// <summary>
        /// display and isindex are independent bools; nothing keeps isindex false when display is
        /// false.
        /// </summary>
        private bool _isindex;
        private string _linkLOGO;
        private string _linkintro;
        private string _linkname;
        private string _linkurl;
        /// <summary>
        /// linktype and orderid are bare ints with no range limits.
        /// </summary>
        private int _linktype;
        private int _orderid;

        public string addusername
        {
            get { return this._addusername; }
            set { this._addusername = value; }
        }

        public System.DateTime addtime
        {
            get { return this._addtime; }
            set { this._addtime = value; }
        }

        public bool display
        {
            get { return this._display; }
            set { this._display = value; }
        }

        public bool isindex
        {
            get { return this._isindex; }
            set { this._isindex = value; }
        }

        public string linkLOGO
        {
            get { return this._linkLOGO; }
            set { this._linkLOGO = value; }
        }

        public string linkintro
        {
            get { return this._linkintro; }
            set { this._linkintro = value; }
        }

        public string linkname
        {
            get { return this._linkname; }
            set { this._linkname = value; }
        }

        public string linkurl
        {
            get { return this._linkurl; }
            set { this._linkurl = value; }
        }

        public int linktype
        {
            get { return this._linktype; }
            set { this._linktype = value; }
        }

        public int orderid
        {
            get { return this._orderid; }
            set { this._orderid = value; }
        }
    }
}
