/*
 * Holds seven values behind get/set properties that pass them through unchanged. The class links
 * to a parent only through the int parentid and computes nothing from classpath or classsort.
 */
namespace Z_Model
{
    public class Simple
    {
        private int _channelid;
        /// <summary>
        /// classsort is a bare int with no range limit, and equal values are allowed.
        /// </summary>
        private int _classsort;
        /// <summary>
        /// classpath is a free string; nothing here checks that it agrees with parentid.
        /// </summary>
        private string _classpath;
        private string _content;
        private string _metakey;
        private int _parentid;
        private string _title;

        public int channelid
        {
            get { return this._channelid; }
            set { this._channelid = value; }
        }

        public int classsort
        {
            get { return this._classsort; }
            set { this._classsort = value; }
        }

        public string classpath
        {
            get { return this._classpath; }
            set { this._classpath = value; }
        }

        public string content
        {
            get { return this._content; }
            set { this._content = value; }
        }

        public string metakey
        {
            get { return this._metakey; }
            set { this._metakey = value; }
        }

        public int parentid
        {
            get { return this._parentid; }
            set { this._parentid = value; }
        }

        public string title
        {
            get { return this._title; }
            set { this._title = value; }
        }
    }
}
