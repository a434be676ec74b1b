/*
 * PPT records are listed, added and edited through Z_DAL.PPT. Deleting hands the record's picture
 * path to Z_Common.Inc.DelPicUrl first and then deletes the row.
 */
using System.Data;
using Z_Model;
using Z_DAL;
using Z_Common;
using System.Web.UI.WebControls;

namespace Z_BLL
{
    public class PPT
    {
        public static DataTable PPTlist()
        {
            return Z_DAL.PPT.PPTlist();
        }

        public static void insertPPT(Z_Model.PPT p)
        {
            Z_DAL.PPT.insert(p);
        }

        public static void DelPPT(string PID)
        {
            string strPic = "";
            DataTable dt = PPTlist();
            // The row is found within the full list by PID, and its third column is taken as the
            // picture path. When no row matches, or the list is null, an empty path is passed on.
            DataRow[] rows = dt == null ? new DataRow[0] : dt.Select("PID='" + PID + "'");
            if (rows.Length > 0)
                strPic = rows[0].ItemArray[2].ToString();
            Z_Common.Inc.DelPicUrl(strPic);
            Z_DAL.PPT.delPPT(PID);
        }

        public static void modifyPPT(Z_Model.PPT p,string PID)
        {
            Z_DAL.PPT.modifyPPT(p, PID);
        }
    }
}
