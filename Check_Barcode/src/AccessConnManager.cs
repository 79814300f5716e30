/*
 * Keeps one lazily opened OLE DB connection from the stored connection string, reuses it while it
 * is not closed, and wraps it in one transaction at a time. BeginTransaction takes the connection
 * from GetCon. CommitTransaction or RollBackTransaction must come after it, because both use the
 * transaction field and then clear it. CloseConnection disposes the shared connection.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace Check_Barcode
{
    public class AccessConnManager
    {
        string M_ConnStr;
        OleDbConnection Conn=null;
        public OleDbTransaction transaction=null;
        public AccessConnManager(string M_ConnStr)
        {
            this.M_ConnStr = M_ConnStr;
        }
        public OleDbConnection GetCon()
        {
            try
            {
                // Any state other than Closed, including Broken, counts as reusable.
                if (Conn != null && Conn.State != ConnectionState.Closed)
                {
                    return Conn;
                }
                Conn = new OleDbConnection(M_ConnStr);
                Conn.Open();
                return Conn;
            }
            catch (Exception)
            {
                // An exception from creating or opening the connection returns null instead of
                // propagating.
                return null;
            }
        }
        /// <summary>
        /// 回滚事务
        /// </summary>
        public void RollBackTransaction()
        {
            transaction.Rollback();
            transaction = null;
        }
        /// <summary>
        /// 开始事务处理
        /// </summary>
        public void BeginTransaction()
        {
            Conn=GetCon();
            transaction = Conn.BeginTransaction();
        }
        /// <summary>
        /// 提交事务处理
        /// </summary>
        public void CommitTransaction()
        {
            transaction.Commit();
            transaction = null;
        }
        public void CloseConnection()
        {
            if (Conn != null)
            {
                if (transaction == null)
                {
                    Conn.Close();
                }
                Conn.Dispose();
                Conn = null;
            }
        }
        public int TestConn()
        {
            OleDbConnection conn = GetCon();
            try
            {
                // This returns 1 only when the connection opened. The finally block then closes
                // it, so no connection is left open after the test.
                if (conn == null || conn.State == ConnectionState.Closed)
                {
                    return 0;
                }
                return 1;
            }
            finally
            {
                CloseConnection();
            }
        }
    }
}
