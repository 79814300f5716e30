/*
 * Runs SQL against an OLE DB connection supplied by an AccessConnManager, and offers row-count,
 * DataTable, single-value and existence queries plus inserts built by reflection. Every data
 * method first calls GetConn, so the Conn field holds whatever connection the manager currently
 * returns. The reader and non-query paths attach the manager's open transaction to their command,
 * so those calls made between BeginTransaction and CommitTransaction or RollBackTransaction run
 * inside it. CheckSQL and the GetColumnObject overloads close the connection through the manager
 * once their reader is done, while ExcuteSQL and SelectDataBase leave the connection as it is. The
 * AddObject overloads begin, finish and clear their own transaction.
 */
using System;
using System.Data .OleDb ;
using System.Data ;
using System.Windows .Forms ;

namespace Check_Barcode
{
    public class DBAccessOperater
    {
        /// <summary>
        /// Shared holder of the connection and the current transaction; all transaction and close
        /// calls below forward to it.
        /// </summary>
        private AccessConnManager accessConnManager;
        /// <summary>
        /// Overwritten by every GetConn call; methods read it only after calling GetConn.
        /// </summary>
        private OleDbConnection Conn;
        private string M_ConnStr;
        /// <summary>
        /// Command timeout in seconds (120 * 3 = 360), applied to each command and adapter created
        /// here.
        /// </summary>
        private int _TimeOut = 120 * 3;
         
        /// <summary>
        /// 构造函数1
        /// </summary>
        /// <param name="M_ConnStr">连接字符串</param>
        public DBAccessOperater(string M_ConnStr)
        {
            this.M_ConnStr = M_ConnStr;
            accessConnManager = new AccessConnManager(M_ConnStr);
        }

        /// <summary> 
        ///  测试连接
        /// </summary> 
        public bool isConncted()
        {
            // Reports connected when the manager returns a non-null connection; an exception
            // thrown by the manager propagates instead of giving false.
            if (null == GetConn())
            {
                return false;
            }
            else
                return true;
        }

        /// <summary> 
        /// 根据 连接字符串 返回数据库链接 
        /// </summary> 
        private OleDbConnection GetConn()
        {
            Conn = accessConnManager.GetCon();
            return Conn;
        }

        /// <summary> 
        /// 获取全局事务处理
        /// </summary> 
        private OleDbTransaction GetTransaction()
        {
            // Null when no transaction is open, which is why the query paths attach it only when
            // it is non-null.
            return accessConnManager.transaction;
        }

        /// <summary> 
        /// 调用全局事务，进行事务 回滚
        /// </summary> 
        public void RollBackTransaction()
        {
            accessConnManager.RollBackTransaction();
        }

        /// <summary> 
        /// 调用全局事务，进行事务 开始
        /// </summary> 
        public void BeginTransaction()
        {
            accessConnManager.BeginTransaction();
        }

        /// <summary> 
        /// 调用全局事务，进行事务 提交
        /// </summary> 
        public void CommitTransaction()
        {
            accessConnManager.CommitTransaction();
        }

        /// <summary> 
        /// 调用全局事务，进行事务 关闭
        /// </summary> 
        public void CloseConnection()
        {
            accessConnManager.CloseConnection();
        }

        /// <summary>
        /// 返回 数据集
        /// </summary>
        /// <param></param>
        /// <returns>System.Data.OleDb.OleDbDataReader </returns>
        private OleDbDataReader GetTableData(string sql)
        {
            // Refreshes Conn before CreateCommand; without this call Conn could still be null or
            // hold an earlier connection.
            GetConn();
            OleDbTransaction transaction = GetTransaction();
            OleDbCommand dbcmd = Conn.CreateCommand();

            if (transaction != null)
            {
                dbcmd.Transaction = transaction;
            }

            dbcmd.CommandTimeout = _TimeOut;
            dbcmd.CommandText = sql;
            // The reader is returned open; the caller must close it and the connection, as
            // CheckSQL and GetColumnObject do in their finally blocks.
            OleDbDataReader dbread = dbcmd.ExecuteReader();
            return dbread;
        }

        /// <summary> 
        /// 执行sql语句
        /// 返回 影响行数 
        /// </summary> 
        public int ExcuteSQL(string sql)
        {
            GetConn();
            OleDbCommand dbcmd = new OleDbCommand(sql, Conn);
            OleDbTransaction transaction = GetTransaction();

            if (transaction != null)
            {
                dbcmd.Transaction = transaction;
            }

            dbcmd.CommandTimeout = _TimeOut;
            // Rows affected by the statement; OLE DB reports -1 for statements that have no row
            // count.
            int count = dbcmd.ExecuteNonQuery();
            dbcmd.Dispose();

            return count;
        }

        /// <summary> 
        /// 执行sql语句返回结果集
        /// 返回 DataTable   
        /// </summary> 
        public DataTable SelectDataBase(string sql)
        {
            GetConn();
            DataSet ds = new DataSet();
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, Conn);
            adapter.SelectCommand.CommandTimeout = _TimeOut;
            adapter.Fill(ds);

            // Only the first result table is returned; Tables[0] throws if the statement produced
            // no result set.
            return ds.Tables[0];
        }

        /// <summary>
        /// True when the query yields at least one row. An OleDbException raised while reading is
        /// shown in a message box and gives false, but errors from executing the statement occur in
        /// GetTableData before the try and propagate.
        /// </summary>
        public bool CheckSQL(string sql)
        {
            OleDbDataReader dr = GetTableData(sql);
            try
            {
                if (dr.Read())
                {
                    return true;
                }
            }
            catch (OleDbException oe)
            {
                MessageBox.Show(oe.Message);
            }
            finally
            {
                // Runs on the early return as well, so the reader and connection are closed
                // whether or not a row was found.
                dr.Close();
                dr.Dispose();
                CloseConnection();
            }
            return false;
        }

        public object GetColumnObject(string sql)
        {
            // Uses index 0, so it returns the first column of the first row.
            return GetColumnObject(sql, 0);
        }

        /// <summary> 
        /// 返回指定的数据对象
        /// 在数据表里按 参数对列排序进行索引
        /// 返回对象 的 列名与传进来的第二个参数相同 
        /// </summary> 
        public object GetColumnObject(string sql, string ColumnName)
        {
            OleDbDataReader dr = GetTableData(sql);
            try
            {
                if (dr.Read())
                {
                    // Only the first row is read; no rows gives null, while a NULL cell gives
                    // DBNull.Value. A column name not in the result throws.
                    return dr[ColumnName];
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                dr.Close();
                dr.Dispose();
                CloseConnection();
            }
            return null;
        }

        /// <summary> 
        /// 返回指定的数据对象
        /// 在数据表里按 参数排序  顺序 进行索引
        /// 返回对象 的列为 数据结果集的第（index+1）列  基0索引
        /// </summary> 
        public object GetColumnObject(string sql, int ColIndex)
        {
            OleDbDataReader dr = GetTableData(sql);
            try
            {
                if (dr.Read())
                {
                    // Zero-based, so index 2 reads the third column; an index outside the field
                    // count throws.
                    return dr[ColIndex];
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                dr.Close();
                dr.Dispose();
                CloseConnection();
            }
            return null;
        }


        /// <summary> 
        /// 按照 此对象 ， 存的字段名 ++ 此字段的值 生成一条insert into语句
        /// 往数据库 插入一条记录
        /// </summary> 
        /// 
        public bool AddObject(object obj)
        {
            // A null object inserts nothing and gives false; success gives true, and any failure
            // is rethrown after rollback.
            if (null == obj)
                return false;
            GetConn();
            // Each call opens its own transaction on the shared manager, then commits or rolls it
            // back; finally clears it from the manager and closes the connection.
            BeginTransaction();
            OleDbTransaction transaction = GetTransaction();
            OleDbCommand dbcmd = Conn.CreateCommand();
            dbcmd.Transaction = transaction;
            dbcmd.CommandTimeout = _TimeOut;
            try
            {
                Type type = obj.GetType();
                // Each public readable property becomes a column, and the type's short name
                // becomes the table name.
                System.Reflection.PropertyInfo[] props = type.GetProperties();//获取拥有公共get方法 的 属性
                string listTemp = "";
                string valueTemp = "";
                foreach (System.Reflection.PropertyInfo prop in props)
                {
                    string colname = prop.Name;
                    listTemp += colname + ",";  //如 storeid  ，
                    valueTemp += "@" + colname + "," ;//  @storeid，
                }
                // Substring drops the trailing comma. For a class Item with properties Code and
                // Qty this gives "insert into Item ( Code,Qty ) values (@Code,@Qty ) ". A type
                // with no public properties leaves listTemp empty, so Substring(0, -1) throws and
                // the transaction is rolled back.
                string cmdstr = "insert into " + type.Name + " ( " + listTemp.Substring(0, listTemp.Length - 1) + " ) values (" + valueTemp.Substring(0, valueTemp.Length - 1) + " ) ";
                dbcmd.CommandText = cmdstr;

                foreach (System.Reflection.PropertyInfo prop in props)
                {
                    // OLE DB binds parameters by position, not by name, so adding them in the same
                    // property order as the placeholders is what pairs each value with its column.
                    dbcmd.Parameters.AddWithValue("@" + prop.Name, prop.GetValue(obj, null));
                }
                dbcmd.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                try
                {
                    transaction.Rollback();
                }
                catch (Exception)
                {
                    throw;
                }
                // The insert's own exception is rethrown after a successful rollback; if the
                // rollback itself fails, that exception propagates instead.
                throw ex;
            }
            finally
            {
                transaction.Dispose();
                dbcmd.Dispose();
                accessConnManager.transaction = null;//事务已结束，不再留给后续命令
                // Runs after every attempt, success or failure, so the connection is closed
                // through the manager.
                CloseConnection();
            }
            return true;
        }

        /// <summary> 
        /// 往数据库 插入一条记录
        /// 按照 此对象 ， 存的字段名 ++ 此字段的值 生成一条insert into语句
        /// 剔除 传入的字段列表中 的字段，不插入
        /// </summary> 
        public bool AddObject(object obj, string[] _PryKeys)
        {
            // Same contract as the single-argument overload: a null object gives false, and
            // failures are rethrown after rollback.
            if (null == obj)
                return false;
            GetConn();
            BeginTransaction();
            OleDbTransaction transaction = GetTransaction();
            OleDbCommand dbcmd = Conn.CreateCommand();
            dbcmd.Transaction = transaction;
            dbcmd.CommandTimeout = _TimeOut;
            try
            {
                Type type = obj.GetType();
                System.Reflection.PropertyInfo[] props = type.GetProperties();//获取公共属性
                string listTemp = "";
                string valueTemp = "";
                foreach (System.Reflection.PropertyInfo prop in props)
                {
                    string colname = prop.Name;

                    #region 几种情况
                    bool jump_flag = false;
                    // Names in _PryKeys are compared case-insensitively, so "ID" excludes a
                    // property named Id. A null _PryKeys throws inside the try and ends in
                    // rollback.
                    foreach (string KeyName in _PryKeys)
                    {
                        if (colname.ToUpper() == KeyName.ToUpper())
                        {
                            jump_flag = true;
                            break;
                        }
                    }
                    if (jump_flag)
                        continue;
                    #endregion

                    listTemp += colname + ",";  //如 storeid  ，
                    valueTemp += "@" + colname + ",";//  @storeid，

                }
                // If every property is excluded, listTemp is empty and Substring throws, leading
                // to rollback.
                string cmdstr = "insert into " + type.Name + " ( " + listTemp.Substring(0, listTemp.Length - 1) + " ) values (" + valueTemp.Substring(0, valueTemp.Length - 1) + " ) ";
                dbcmd.CommandText = cmdstr;

                // The same exclusion is repeated so the parameters match the placeholders one for
                // one and in order; skipping it here would shift each later value into the wrong
                // column.
                foreach (System.Reflection.PropertyInfo prop in props)
                {
                    bool skip_flag = false;
                    foreach (string KeyName in _PryKeys)
                    {
                        if (prop.Name.ToUpper() == KeyName.ToUpper())
                        {
                            skip_flag = true;
                            break;
                        }
                    }
                    if (skip_flag)
                        continue;
                    dbcmd.Parameters.AddWithValue("@" + prop.Name, prop.GetValue(obj, null));
                }
                dbcmd.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                try
                {
                    transaction.Rollback();
                }
                catch (Exception)
                {
                    throw;
                }
                throw ex;
            }
            finally
            {
                transaction.Dispose();
                dbcmd.Dispose();
                accessConnManager.transaction = null;//事务已结束，不再留给后续命令
                CloseConnection();
            }
            // Reached only after the commit succeeded and the finally block has closed the
            // connection.
            return true;
        }
    }
}
