/*
 * Holds one account record as five plain values, two ints and three strings. Each value sits
 * behind a get/set property that stores and returns it unchanged, with no checks.
 */
namespace Z_Model
{
    public class Admin
    {
        private int _multilogin;
        /// <summary>
        /// The two password strings are independent, so setting one never changes or compares with
        /// the other, and both start as null.
        /// </summary>
        private string _password1;
        private string _password2;
        private int _purview;
        private string _username;

        public int multilogin
        {
            get { return this._multilogin; }
            set { this._multilogin = value; }
        }

        public string password1
        {
            get { return this._password1; }
            set { this._password1 = value; }
        }

        public string password2
        {
            get { return this._password2; }
            set { this._password2 = value; }
        }

        public int purview
        {
            get { return this._purview; }
            set { this._purview = value; }
        }

        public string username
        {
            get { return this._username; }
            set { this._username = value; }
        }
    }
}
