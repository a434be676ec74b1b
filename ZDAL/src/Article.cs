/*
 * Data access for the Article table, where each row carries a ChannelID, a ClassID and a
 * soft-delete flag isDel. The listing methods return only rows whose isDel fits the view (live
 * list or recycle bin), newest ArticleID first. recycleNews and ReNews flip isDel for a comma list
 * of ids. delnews, delClass and delChannel remove rows outright, whatever their isDel value. Every
 * statement is assembled as text and run through DBFun, which reports true only when at least one
 * row was affected.
 */
using System;
using System.Data;
using System.Web;
using Z_Model;

namespace Z_DAL
{
    /// <summary>
    /// 新闻表操作
    /// </summary>
    public class Article
    {
        /// <summary>
        /// Per-thread statement text, as in the other table classes, so concurrent threads keep
        /// separate copies.
        /// </summary>
        [ThreadStatic]
        private static string sSql;
        /// <summary>
        /// 添加新闻
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool insert(Z_Model.Article a)
        {
            // insert writes channelid and leaves editor unset, while modify writes editor but not
            // channelid, so an article's channel is fixed once inserted. The model's metakey is
            // stored in the articlekey column.
            sSql = "insert into [Article]([CLassID],[Title],[subTitle],[author],[CopyFrom],[AddTime],[isChecked],[OnTop],[Elite],[isIndex],[Content],[DefaultPicUrl],[Intro],[channelid],[articlekey])";
            // ischecked, ontop, elite and isindex are placed unquoted, so their string form must
            // already be a literal the database accepts.
            sSql += "values('" + DBFun.SqlText(a.classid) + "','" + DBFun.SqlText(a.title) + "','" + DBFun.SqlText(a.subtitle) + "','" + DBFun.SqlText(a.author) + "','" + DBFun.SqlText(a.copyfrom) + "','"
                + DBFun.SqlText(a.addtime) + "'," + a.ischecked + "," + a.ontop + "," + a.elite + "," + a.isindex + ",'" + DBFun.SqlText(a.content) + "','" + DBFun.SqlText(a.defaultpicurl) + "','"
                + DBFun.SqlText(a.intro) + "','"+DBFun.SqlText(a.channelid)+"','"+DBFun.SqlText(a.metakey)+"')";
            return DBFun.ExecuteUpdate(sSql);
        }
        /// <summary>
        /// 修改新闻
        /// </summary>
        /// <param name="a"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool modify(Z_Model.Article a, int id)
        {
            // Every listed column is overwritten, so the caller must fill all fields of a, not
            // only the changed ones; an id with no row makes this return false.
            sSql = "update [Article] set [ClassID]='" + DBFun.SqlText(a.classid) + "',[Title]='" + DBFun.SqlText(a.title) + "',[subtitle]='" + DBFun.SqlText(a.subtitle) + "',[author]='" + DBFun.SqlText(a.author)
                + "',[copyfrom]='" + DBFun.SqlText(a.copyfrom) + "',[AddTime]='" + DBFun.SqlText(a.addtime) + "',[ischecked]=" + a.ischecked + ",[ontop]=" + a.ontop + ",[elite]="
                + a.elite + ",[isindex]=" + a.isindex + ",[content]='" + DBFun.SqlText(a.content) + "',[defaultpicurl]='" + DBFun.SqlText(a.defaultpicurl) + "',[intro]='"
                + DBFun.SqlText(a.intro) + "',[editor]='"+DBFun.SqlText(a.editor)+"',[articlekey]='"+DBFun.SqlText(a.metakey)+"' where [ArticleID]=" + id + " ";
            return DBFun.ExecuteUpdate(sSql);
        }
        /// <summary>
        /// 全部新闻
        /// </summary>
        /// <returns></returns>
        public static DataTable allNews(int channelid)
        {
            sSql = "Select * From [Article] where isDel=False and Channelid=" + channelid + " order by ArticleID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 某几个栏目的新闻
        /// </summary>
        /// <returns></returns>
        public static DataTable ClassNews(string classid)
        {
            // classid is a comma list; for example "2,5" gives in(2,5). Unlike allNews, this does
            // not filter by channel.
            sSql = "Select * From [Article] where isDel=False and [ClassID] in(" + DBFun.SqlIdList(classid) + ") order by ArticleID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 回收站
        /// </summary>
        /// <returns></returns>
        public static DataTable recycleList(int channelid)
        {
            sSql = "Select * From [Article] where isDel=True  and Channelid=" + channelid + "  order by ArticleID desc";
            return DBFun.dataTable(sSql);
        }
        public static bool recycleNews(string newsid)
        {
            // Moves the listed articles to the recycle bin by setting isDel; recycleList shows
            // them and ReNews reverses the change.
            sSql = "update [Article] set [isdel]=True where [ArticleID] in (" + DBFun.SqlIdList(newsid) + ")";
            if(DBFun.ExecuteUpdate(sSql))return true;
            else return false;
        }
        /// <summary>
        /// 还原新闻
        /// </summary>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static bool ReNews(string newsid)
        {
            sSql = "update [Article] set [isdel]=False where [ArticleID] in (" + DBFun.SqlIdList(newsid) + ")";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 删除新闻
        /// </summary>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static bool delnews(string newsid)
        {
            // Removes rows for good, whether or not they sit in the recycle bin.
            sSql = "Delete from [Article] where [ArticleID] in(" + DBFun.SqlIdList(newsid) + ")";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false; 
        }
        /// <summary>
        /// 管理新闻内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataRow oneNews(int id)
        {
            sSql = "select * from [Article] where Articleid=" + id + " ";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool ischecked(string id)
        {
            // Marks the listed articles as checked; nochecked below clears the same flag for its
            // list.
            sSql = "update [Article] set [isChecked]=True where [ArticleID] in (" + DBFun.SqlIdList(id) + ")";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 取消审核
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool nochecked(string id)
        {
            sSql = "update [Article] set [isChecked]=False where [ArticleID] in (" + DBFun.SqlIdList(id) + ")";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
         /// <summary>
        /// 更新新闻点击
        /// </summary>
        /// <param name="id"></param>
        public static void updateHits(int id)
        {
            // The increment happens inside the SQL, so this code does no read-then-write round
            // trip; the affected-row result is ignored.
            sSql = "update [Article] set [Hits]=[Hits]+1 where [ArticleID]=" + id;
            DBFun.ExecuteUpdate(sSql);
        }
        /// <summary>
        /// 删除对应栏目的新闻
        /// </summary>
        /// <param name="classid"></param>
        /// <returns></returns>
        public static bool delClass(string classid)
        {
            // Deletes articles in the listed classes, recycled ones included; returns false when
            // none existed.
            sSql = "Delete from [Article] where [ClassID] in (" + DBFun.SqlIdList(classid) + ") ";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 删除对应频道的新闻
        /// </summary>
        /// <param name="channelid"></param>
        /// <returns></returns>
        public static bool delChannel(int channelid)
        {
            sSql="Delete from [Article] where [ChannelID] =" + channelid + " ";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
    }
}
