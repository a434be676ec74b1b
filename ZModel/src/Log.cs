/*
 * Records one log entry in five private fields behind get/set properties that store values without
 * checks or formatting. logtime and logtype hold their defaults until they are set.
 */
namespace Z_Model
{
    using System;

    public class Log
    {
        private string _content;
        private string _logip;
        /// <summary>
        /// logtime is a struct, so an unset entry carries DateTime's default rather than null.
        /// </summary>
        private System.DateTime _logtime;
        private int _logtype;
        private string _username;

        public string content
        {
            get { return this._content; }
            set { this._content = value; }
        }

        public string logip
        {
            get { return this._logip; }
            set { this._logip = value; }
        }

        public System.DateTime logtime
        {
            get { return this._logtime; }
            set { this._logtime = value; }
        }

        public int logtype
        {
            get { return this._logtype; }
            set { this._logtype = value; }
        }

        public string username
        {
            get { return this._username; }
            set { this._username = value; }
        }
    }
}
