/*
 * Describes one class entry as eight private fields behind get/set properties that store values as
 * given. It matches Simple in several member names and types, such as channelid, classpath,
 * classsort and parentid. It shares no base type with Simple, so neither class can be used where
 * the other is expected.
 */
namespace Z_Model
{
    public class SystemClass
    {
        private int _channelid;
        private string _classcontent;
        private string _classimg;
        private string _classname;
        private string _classpath;
        private int _classsort;
        /// <summary>
        /// parentid is only an int, so no tree shape is enforced here.
        /// </summary>
        private int _parentid;
        /// <summary>
        /// metaKey differs in case from Simple's metakey, which matters to case-sensitive lookups
        /// such as finding a member by name through reflection.
        /// </summary>
        private string _metaKey;

        public int channelid
        {
            get { return this._channelid; }
            set { this._channelid = value; }
        }

        public string classcontent
        {
            get { return this._classcontent; }
            set { this._classcontent = value; }
        }

        public string classimg
        {
            get { return this._classimg; }
            set { this._classimg = value; }
        }

        public string classname
        {
            get { return this._classname; }
            set { this._classname = value; }
        }

        public string classpath
        {
            get { return this._classpath; }
            set { this._classpath = value; }
        }

        public int classsort
        {
            get { return this._classsort; }
            set { this._classsort = value; }
        }

        public int parentid
        {
            get { return this._parentid; }
            set { this._parentid = value; }
        }

        public string metaKey
        {
            get { return this._metaKey; }
            set { this._metaKey = value; }
        }
    }
}
