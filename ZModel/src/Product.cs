/*
 * Carries one product record as twenty private fields, each exposed by a get/set property that
 * stores and returns the value without conversion or checks. No member computes anything. Every
 * int starts at zero, every bool at false, every string at null and addtime at DateTime's default
 * until a caller assigns it.
 */
namespace Z_Model
{
    using System;

    public class Product
    {
        private int _channelid;
        private int _classid;
        private string _content;
        /// <summary>
        /// db1, db2 and db3 are three unrelated strings; nothing here gives them a shared format or
        /// requires any of them to be set.
        /// </summary>
        private string _db1;
        private string _db2;
        private string _db3;
        private string _defaultpicurl;
        /// <summary>
        /// elite, isindex, ischecked and ontop are separate flags with no rule linking them.
        /// </summary>
        private bool _elite;
        private int _hits;
        private string _intro;
        private bool _isindex;
        private bool _ischecked;
        private string _keywords;
        private bool _ontop;
        /// <summary>
        /// price is an int and holds whole numbers only, so a value such as 19.99 cannot be stored
        /// here. Assigning price to a double such as ShopCar.PPrice widens it implicitly without
        /// loss.
        /// </summary>
        private int _price;
        private string _productname;
        /// <summary>
        /// productno is a string, so leading zeros and letters are kept exactly as assigned.
        /// </summary>
        private string _productno;
        private string _units;
        private string _username;
        /// <summary>
        /// addtime is a value type, so an unset product reports the default DateTime rather than
        /// null.
        /// </summary>
        private System.DateTime _addtime;

        public int channelid
        {
            get { return this._channelid; }
            set { this._channelid = value; }
        }

        public int classid
        {
            get { return this._classid; }
            set { this._classid = value; }
        }

        public string content
        {
            get { return this._content; }
            set { this._content = value; }
        }

        public string db1
        {
            get { return this._db1; }
            set { this._db1 = value; }
        }

        public string db2
        {
            get { return this._db2; }
            set { this._db2 = value; }
        }

        public string db3
        {
            get { return this._db3; }
            set { this._db3 = value; }
        }

        public string defaultpicurl
        {
            get { return this._defaultpicurl; }
            set { this._defaultpicurl = value; }
        }

        public bool elite
        {
            get { return this._elite; }
            set { this._elite = value; }
        }

        public int hits
        {
            get { return this._hits; }
            set { this._hits = value; }
        }

        public string intro
        {
            get { return this._intro; }
            set { this._intro = value; }
        }

        public bool isindex
        {
            get { return this._isindex; }
            set { this._isindex = value; }
        }

        public bool ischecked
        {
            get { return this._ischecked; }
            set { this._ischecked = value; }
        }

        public string keywords
        {
            get { return this._keywords; }
            set { this._keywords = value; }
        }

        public bool ontop
        {
            get { return this._ontop; }
            set { this._ontop = value; }
        }

        public int price
        {
            get { return this._price; }
            set { this._price = value; }
        }

        public string productname
        {
            get { return this._productname; }
            set { this._productname = value; }
        }

        public string productno
        {
            get { return this._productno; }
            set { this._productno = value; }
        }

        public string units
        {
            get { return this._units; }
            set { this._units = value; }
        }

        public string username
        {
            get { return this._username; }
            set { this._username = value; }
        }

        public System.DateTime addtime
        {
            get { return this._addtime; }
            set { this._addtime = value; }
        }
    }
}
