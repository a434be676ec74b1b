/*
 * Describes one channel entry as ten private fields behind get/set properties that store and
 * return values as given. No property validates its input or derives one value from another, so
 * the defaults stay zero, false and null until a caller assigns them.
 */
namespace Z_Model
{
    public class Channel
    {
        private bool _display;
        private string _intro;
        private string _itemname;
        private string _metakey;
        /// <summary>
        /// orderid is a plain int; any sorting by it happens in the code that reads these objects,
        /// and duplicate values are allowed.
        /// </summary>
        private int _orderid;
        private bool _showclass;
        /// <summary>
        /// type is an unconstrained int, so any number, negatives included, can be stored.
        /// </summary>
        private int _type;
        private string _channelname;
        private string _channelurl;
        private string _target;

        public string channelname
        {
            get { return this._channelname; }
            set { this._channelname = value; }
        }

        public string channelurl
        {
            get { return this._channelurl; }
            set { this._channelurl = value; }
        }

        public bool display
        {
            get { return this._display; }
            set { this._display = value; }
        }

        public string intro
        {
            get { return this._intro; }
            set { this._intro = value; }
        }

        public string itemname
        {
            get { return this._itemname; }
            set { this._itemname = value; }
        }

        public string metakey
        {
            get { return this._metakey; }
            set { this._metakey = value; }
        }

        public int orderid
        {
            get { return this._orderid; }
            set { this._orderid = value; }
        }

        public bool showclass
        {
            get { return this._showclass; }
            set { this._showclass = value; }
        }

        public string target
        {
            get { return this._target; }
            set { this._target = value; }
        }

        public int type
        {
            get { return this._type; }
            set { this._type = value; }
        }
    }
}
