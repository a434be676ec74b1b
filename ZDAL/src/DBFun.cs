/*
 * Shared OLE DB helper for a Jet database file whose path comes from the DbPath connection string,
 * mapped through the current HTTP request. Each thread holds one connection and one command. Every
 * query method calls openConnection, points the command at the SQL, runs it, and closes again, so
 * no connection stays open after a call except through dataReader. Failures are rethrown as a
 * plain Exception carrying only the original message. SqlText and SqlIdList prepare values that
 * the table classes splice into SQL text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Text;
using System.Web;
/// <summary>
///DBFun 的摘要说明
/// </summary>
public class DBFun
{
    //每个线程一个连接和命令，同时的请求互不干扰
    [ThreadStatic]
    protected static OleDbConnection conn;
    /// <summary>
    /// conn and comm are created together on a thread's first openConnection and reused by every
    /// later call on that thread, so each call's command text replaces the previous one.
    /// </summary>
    [ThreadStatic]
    protected static OleDbCommand comm;
	public DBFun()
	{
	}
    //打开连接
    public static void openConnection()
    {
        // Lazy creation per thread; a null conn also means comm is null, since both are assigned
        // at the same point.
        if (conn == null)
        {
            conn = new OleDbConnection();
            comm = new OleDbCommand();
        }
        if (conn.State == ConnectionState.Closed)
        {
            // The connection string is set only while the connection is closed, because a
            // connection rejects a new connection string once open. MapPath needs
            // HttpContext.Current, so this runs only during a request.
            conn.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + HttpContext.Current.Server.MapPath(ConfigurationManager.ConnectionStrings["DbPath"].ToString());

            comm.Connection = conn;
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
    //end

    //关闭连接
    public static void closeConnection()
    {
        // Expects openConnection to have run on this thread, since conn and comm are used without
        // a null check.
        if (conn.State == ConnectionState.Open)
            conn.Close();
        conn.Dispose();
        //还可以手动回收
        comm.Dispose();
    }
    //end

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string SqlText(object value)
    {
        return Z_DAL.SqlSafe.Quote(value);
    }

    /// <summary>
    /// ID列表只保留数字、逗号、负号和空白
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    public static string SqlIdList(string ids)
    {
        // For example, "3, 7;x" becomes "3, 7"; null gives an empty string.
        if (ids == null)
            return "";
        StringBuilder sb = new StringBuilder();
        foreach (char c in ids)
        {
            if ((c >= '0' && c <= '9') || c == ',' || c == '-' || char.IsWhiteSpace(c))
                sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 执行没有返回集的SQL
    /// </summary>
    /// <param name="sqlstr"></param>
    public static void ExecuteSql(string sqlstr)
    {
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            // --执行SQL
            comm.CommandText = sqlstr;
            // Same as ExecuteUpdate, but the affected-row count is not reported.
            comm.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
    }


    /// <summary>
    /// 执行没有返回集的SQL
    /// </summary>
    /// <param name="sqlstr"></param>
    public static bool ExecuteUpdate(string sqlstr)
    {
        int result = 0;
        try
        {
            openConnection();

            comm.CommandType = CommandType.Text;
            // --执行SQL
            comm.CommandText = sqlstr;
            result = comm.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
        // True only when at least one row was affected; an update that matches no rows returns
        // false, while a database error throws instead.
        if (result > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 执行插入，返回这条插入在同一连接上得到的自动编号(@@IDENTITY)，没有插入时返回0
    /// </summary>
    /// <param name="sqlstr"></param>
    public static int ExecuteInsert(string sqlstr)
    {
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            comm.CommandText = sqlstr;
            // @@IDENTITY is read before closeConnection runs in finally, because Jet tracks it per
            // connection; a fresh connection would not see this insert's value.
            if (comm.ExecuteNonQuery() == 0)
                return 0;
            comm.CommandText = "SELECT @@IDENTITY";
            return Convert.ToInt32(comm.ExecuteScalar());
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
    }
    public static DataRow GetDataRow(string strSQL)
    {
        try
        {
            openConnection();
            OleDbDataAdapter adapter = new OleDbDataAdapter(strSQL, conn);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            // Only the first row is returned, or null when the query yields none, so callers must
            // check for null.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            return ds.Tables[0].Rows[0];
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
    }

    /// <summary >
    /// 检索数据
    /// </summary >
    /// <param name="strSQL">SQL语句</param >
    /// <returns>数据集DataView</returns >
    public static DataView GetDataView(string strSQL)
    {
        try
        {
            openConnection();
            OleDbDataAdapter adapter = new OleDbDataAdapter(strSQL, conn);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            return ds.Tables[0].DefaultView;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
    }

    /// <summary>
    /// True when the query returns at least one row. CloseConnection makes closing the reader in
    /// finally also close the connection, so closeConnection is not called on success.
    /// </summary>
    public static bool SearchTable(string strSQL)
    {
        OleDbDataReader objDataReader = null;
        try
        {
            openConnection();
            comm.CommandText = strSQL;
            comm.CommandType = CommandType.Text;

            objDataReader = comm.ExecuteReader(CommandBehavior.CloseConnection);
            if (objDataReader.Read())
            {
                return true;
            }
            return false;
        }
        catch (Exception ex)
        {
            // The inner try swallows cleanup errors, for example when the reader was never
            // created, so the original message is the one rethrown.
            try
            {
                objDataReader.Close();
                closeConnection();
            }
            catch
            {
            }
            throw new Exception(ex.Message);
        }
        finally
        {
            if (objDataReader != null)
                objDataReader.Close();
        }
    }

    public static string SearchValue(string strSQL)
    {
        OleDbDataReader objDataReader = null;
        try
        {
            openConnection();
            comm.CommandText = strSQL;
            comm.CommandType = CommandType.Text;

            objDataReader = comm.ExecuteReader(CommandBehavior.CloseConnection);
            if (objDataReader.Read())
            {
                // Returns the first column of the first row as text, or "" when there is no row; a
                // database null also becomes "" through DBNull.ToString.
                return objDataReader[0].ToString();
            }
            return "";
        }
        catch (Exception ex)
        {
            try
            {
                objDataReader.Close();
                closeConnection();
            }
            catch
            {
            }
            throw new Exception(ex.Message);
        }
        finally
        {
            if (objDataReader != null)
                objDataReader.Close();
        }
    }

    /// <summary >
    /// 获取记录集，返回一IDataReader接口对象
    /// </summary >
    /// <returns>数据读取器OleDbDataReader</returns >
    public static OleDbDataReader dataReader(string sqlstr)
    {
        // The reader is returned still open and holds this thread's connection. The caller must
        // close it, for example with closeDataReader, before any other DBFun call on the same
        // thread, because those reuse the same connection and command.
        OleDbDataReader sdr = null;
        try
        {
            openConnection();
            comm.CommandText = sqlstr;
            comm.CommandType = CommandType.Text;//采用SQL语句访问数据
            //采用调用dataReader对象的close方法，conn会自动close
            sdr = comm.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            try
            {
                sdr.Close();
                closeConnection();
            }
            catch { }
            throw new Exception(ex.Message);
        }
        return sdr;
    }

    /// <summary>
    /// Errors while closing, such as a null reader, are swallowed.
    /// </summary>
    public static void closeDataReader(ref OleDbDataReader sdr)
    {
        try
        {
            sdr.Close();
            sdr.Dispose();
        }
        catch (Exception)
        {
        }
    }

    /// <summary >
    /// 获取记录集，将查询结果存储在DataSet中
    /// </summary >
    /// <returns></returns >
    public static DataSet dataSet(string sqlstr)
    {
        DataSet ds = new DataSet();
        OleDbDataAdapter da = new OleDbDataAdapter();
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            comm.CommandText = sqlstr;
            da.SelectCommand = comm;
            da.Fill(ds);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
        return ds;
    }

    /// <summary >
    /// 获取记录集，将查询结果存储在DataSet中
    /// </summary >
    /// <returns></returns >
    public static void dataSet(string sqlstr, ref DataSet ds)
    {
        // Fills the caller's DataSet, adding the result to whatever tables the set already holds.
        OleDbDataAdapter da = new OleDbDataAdapter();
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            comm.CommandText = sqlstr;
            da.SelectCommand = comm;
            da.Fill(ds);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
    }
    //获取数据表

    /// <summary >
    /// 检索数据
    /// </summary >
    /// <param name="sqlstr">SQL 语句</param >
    /// <returns>数据集Table</returns >
    public static DataTable dataTable(string sqlstr)
    {
        OleDbDataAdapter da = new OleDbDataAdapter();
        DataTable dt = new DataTable();
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            comm.CommandText = sqlstr;
            da.SelectCommand = comm;
            da.Fill(dt);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
        return dt;
    }

    //获取枚据视图

    public static DataView dataView(string sqlstr)
    {
        OleDbDataAdapter da = new OleDbDataAdapter();
        DataView dv = new DataView();
        DataSet ds = new DataSet();
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            comm.CommandText = sqlstr;
            da.SelectCommand = comm;
            da.Fill(ds);
            dv = ds.Tables[0].DefaultView;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
        return dv;
    }
    /// <summary >
    /// 检索某个范围的记录
    /// </summary >
    /// <param name="sqlstr">SQL 语句</param >
    /// <returns>数据集DataView</returns >
    public static DataView dataView(string sqlstr, int StartIndex, int pageSize)
    {
        // StartIndex is zero-based: StartIndex 20 with pageSize 10 keeps rows 21 to 30 in a table
        // named pagelist. The adapter still reads through the first 20 rows of the full query.
        OleDbDataAdapter oda = new OleDbDataAdapter();
        DataView dv = new DataView();
        DataSet ds = new DataSet();
        try
        {
            openConnection();
            comm.CommandType = CommandType.Text;
            comm.CommandText = sqlstr;
            oda.SelectCommand = comm;
            oda.Fill(ds, StartIndex, pageSize, "pagelist");
            dv = ds.Tables["pagelist"].DefaultView;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            closeConnection();
        }
        return dv;
    }
}
