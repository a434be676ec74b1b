/*
 * Holds one entry as thirteen private fields, each behind a get/set property that stores and
 * returns the value without checks. The reply-named members are ordinary fields like the rest. An
 * entry that never has them assigned leaves them null or at their defaults.
 */
namespace Z_Model
{
    using System;

    public class guestBook
    {
        private System.DateTime _addtime;
        private string _content;
        private string _email;
        /// <summary>
        /// isChecked starts false on a new object and changes only when a caller sets it.
        /// </summary>
        private bool _isChecked;
        private string _phone;
        private string _qq;
        /// <summary>
        /// replytime is a struct, so an entry whose reply members were never set still holds a
        /// value, DateTime's default, and cannot be null.
        /// </summary>
        private System.DateTime _replytime;
        /// <summary>
        /// replycontent and replyusername are not tied to replytime, so any of the three can be set
        /// without the others.
        /// </summary>
        private string _replycontent;
        private string _replyusername;
        /// <summary>
        /// sex is a free string, not an enum, so any text is accepted.
        /// </summary>
        private string _sex;
        private string _tel;
        private string _title;
        private string _username;

        public System.DateTime addtime
        {
            get { return this._addtime; }
            set { this._addtime = value; }
        }

        public string content
        {
            get { return this._content; }
            set { this._content = value; }
        }

        public string email
        {
            get { return this._email; }
            set { this._email = value; }
        }

        public bool isChecked
        {
            get { return this._isChecked; }
            set { this._isChecked = value; }
        }

        public string phone
        {
            get { return this._phone; }
            set { this._phone = value; }
        }

        public string qq
        {
            get { return this._qq; }
            set { this._qq = value; }
        }

        public System.DateTime replytime
        {
            get { return this._replytime; }
            set { this._replytime = value; }
        }

        public string replycontent
        {
            get { return this._replycontent; }
            set { this._replycontent = value; }
        }

        public string replyusername
        {
            get { return this._replyusername; }
            set { this._replyusername = value; }
        }

        public string sex
        {
            get { return this._sex; }
            set { this._sex = value; }
        }

        public string tel
        {
            get { return this._tel; }
            set { this._tel = value; }
        }

        public string title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        public string username
        {
            get { return this._username; }
            set { this._username = value; }
        }
    }
}
