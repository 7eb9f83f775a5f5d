// Replacement for the maker's DBMapper library (not available): the generic facades.
// BaseReadFacade/BaseFacade use the default connection (Connector.Default) and the ambient transaction
// of Transactor.Run; the WC ("with connection") facades take the connection and transaction, null meaning the default.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;

namespace DBMapper
{
    public class BaseReadFacade<T>
    {
        static BaseReadFacade<T> reader_;
        public static BaseReadFacade<T> Reader => reader_ ?? (reader_ = new BaseReadFacade<T>());

        public SQLQuery<T> Query => new SQLQuery<T>();

        public virtual List<T> List(SQLQuery<T> query = null, params Expression<Func<T, object>>[] columns) =>
            Db.List(null, query, columns);
    }

    public class BaseFacade<T> : BaseReadFacade<T>
    {
        static BaseFacade<T> instance_;
        public static BaseFacade<T> Instance => instance_ ?? (instance_ = new BaseFacade<T>());

        public void Save(T item) => Db.Save(null, null, item);
    }

    public class BaseReadFacadeWC<T>
    {
        public SQLQuery<T> Query => new SQLQuery<T>();

        public List<T> List(IDbConnection conn, SQLQuery<T> query = null, params Expression<Func<T, object>>[] columns) =>
            Db.List(conn, query, columns);
    }

    public class BaseFacadeWC<T> : BaseReadFacadeWC<T>
    {
        static BaseFacadeWC<T> instance_;
        public static BaseFacadeWC<T> Instance => instance_ ?? (instance_ = new BaseFacadeWC<T>());

        public void Save(IDbConnection conn, IDbTransaction tran, T item) => Db.Save(conn, tran, item);

        public void Delete(IDbConnection conn, IDbTransaction tran, T item) => Db.Delete(conn, tran, item);

        public void Delete(IDbConnection conn, IDbTransaction tran, SQLQuery<T> query) => Db.Delete(conn, tran, query);

        /// <summary>Writes new and loaded rows in batches (an upsert); new ids are not read back.</summary>
        public void FastSaveWidthoutId(IDbConnection conn, IDbTransaction tran, List<T> items, int batchSize) =>
            Db.Upsert(conn, tran, items, batchSize, null);
    }
}
