/*
 * Carries one item's data as nineteen private fields, each exposed by a get/set property that
 * passes values straight through. Nothing is computed, validated or cross-checked. A new instance
 * holds zero for every int, false for every bool, null for every string and the default DateTime
 * for addtime.
 */
namespace Z_Model
{
    using System;

    public class Article
    {
        /// <summary>
        /// channelid and classid are bare ints; nothing here checks that they refer to existing
        /// records or agree with each other.
        /// </summary>
        private int _channelid;
        private int _classid;
        private string _content;
        private string _copyfrom;
        private string _defaultpicurl;
        private bool _elite;
        private string _editor;
        /// <summary>
        /// hits has no increment helper, so changing the count means reading the property, adding
        /// to it and assigning it back.
        /// </summary>
        private int _hits;
        private int _id;
        private string _intro;
        /// <summary>
        /// isdel, isindex, ischecked, elite and ontop are separate bools with no rule tying them
        /// together, so an instance can have isdel and ontop both true at once.
        /// </summary>
        private bool _isdel;
        private bool _isindex;
        private bool _ischecked;
        private string _metakey;
        private bool _ontop;
        private string _subtitle;
        private string _title;
        /// <summary>
        /// addtime is a value type, so an unset instance reports DateTime's default rather than
        /// null, and callers cannot tell "not set" apart from that value.
        /// </summary>
        private System.DateTime _addtime;
        private string _author;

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

        public string copyfrom
        {
            get { return this._copyfrom; }
            set { this._copyfrom = value; }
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

        public string editor
        {
            get { return this._editor; }
            set { this._editor = value; }
        }

        public int hits
        {
            get { return this._hits; }
            set { this._hits = value; }
        }

        /// <summary>
        /// id starts at 0 on a new object, and nothing here assigns or checks it.
        /// </summary>
        public int id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string intro
        {
            get { return this._intro; }
            set { this._intro = value; }
        }

        public bool isdel
        {
            get { return this._isdel; }
            set { this._isdel = value; }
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

        public string metakey
        {
            get { return this._metakey; }
            set { this._metakey = value; }
        }

        public bool ontop
        {
            get { return this._ontop; }
            set { this._ontop = value; }
        }

        public string subtitle
        {
            get { return this._subtitle; }
            set { this._subtitle = value; }
        }

        public string title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        public System.DateTime addtime
        {
            get { return this._addtime; }
            set { this._addtime = value; }
        }

        public string author
        {
            get { return this._author; }
            set { this._author = value; }
        }
    }
}
