/*
 * Declares two records built from public fields with no methods, so nothing keeps their totals,
 * states or times consistent.
 */
namespace Z_Model
{
    using System;

    public class Shop
    {
        public string PassWord;
        public string Way;
        public string UserName;
        public System.DateTime AddTime;
        public double Total;
        public string Tel;
        public string StateUserName;
        public string StateContent;
        public System.DateTime StateTime;
        public string Phone;
        public string Other;
        public int State;
        public string ZIP;
        public string IP;
        public string Email;
        public string Address;
    }

    public class ShopCar
    {
        public int CarID;
        public int PID;
        public int PNumber;
        /// <summary>
        /// Total is not derived from the other fields: with PNumber 3 and PPrice 2.5, it keeps
        /// whatever was assigned until a caller sets it to 7.5.
        /// </summary>
        public double Total;
        public string PName;
        public double PPrice;
    }
}
