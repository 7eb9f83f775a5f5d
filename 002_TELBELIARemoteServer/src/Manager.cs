/*
 * Keeps one lazily opened remote MySQL database next to the local connection from CMN.Adapt.Open,
 * and loads typed record lists from either side. The copy helpers insert remote records that a
 * comparer matches to no local record, stopping at the first failed insert. Open caches the server
 * entry and database in static properties, and LoadRemote calls it first, so the first remote load
 * sets them up. Drivers moves department 4 employees into the remote drivers table inside one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using sql;

using Utils;
using CMN;

using System.Data;

namespace TELBELIA.RemoteServer
{
    public class Manager
    {
        /// <summary>
        /// Cached server entry. If the lookup gives null, it stays null and Open tries the lookup
        /// again on its next call.
        /// </summary>
        private static Environment.DBServerInfo server_ { get; set; }
        /// <summary>
        /// Remote database handle, built once by Open and shared by every remote load and by the
        /// driver import.
        /// </summary>
        private static database db_ { get; set; }

        /// <summary>
        /// Returns false only when no server entry is found. Otherwise it builds the database on
        /// the first call and reuses it after that.
        /// </summary>
        public static bool Open()
        {
            if (server_ == null) server_ = Environment.Servers[Environment.ServerID.REMOTE69_64_72_45];
            if (server_ == null) return false;

            if (db_ == null) db_ = new MySqlDatabase(server_.Machine, server_.Database, server_.User, server_.Password);

            return db_ != null;
        }

        /// <summary>
        /// Returns the filled list, or null when LoadRecords fails, with err set, so callers must
        /// check for null.
        /// </summary>
        private static List<T> LoadLocal<T>(string query, IRecord values, ref string err) where T : IRecord, new()
        {
            var rs = new List<T>();

            var cmd = database.Select(CMN.Adapt.Open, query, values);
            return select.LoadRecords<T>(cmd, rs, ref err) ? rs : null;
        }

        /// <summary>
        /// The return value of Open is ignored here. This method only relies on it having set db_.
        /// </summary>
        public static List<T> LoadRemote<T>(string query, IRecord values, ref string err) where T : IRecord, new()
        {
            Open();

            var rs = new List<T>();

            var cmd = database.Select(db_.Open, query, values);
            return select.LoadRecords<T>(cmd, rs, ref err) ? rs : null;
        }

        /// <summary>
        /// Returns true for an empty remote list. Example: local {A,B} and remote {B,C} inserts
        /// only C.
        /// </summary>
        static bool AppendTableToLocal<T>(List<T> localRecords, List<T> remoteRecords, ref string err, IRecordEqualer<T> comparer) where T : DBItem<T>, new()
        {
            // This Where query is lazy, so Any and the foreach each run it again and call the
            // comparer on every pass.
            var recordsOnRemoteButNotOnLocal = remoteRecords.Where(r => !localRecords.Any(lr => comparer.IsEqual(r, lr))); // If item on remote is not matched with any item on local then it is a record that need to be inserted to local.

            var ok = true;
            if (recordsOnRemoteButNotOnLocal.Any())
            {
                foreach (var record in recordsOnRemoteButNotOnLocal)
                {

                    ok = record.DBCreate(CMN.Adapt.Open, null, ref err);
                    if (!ok) break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Without a comparer, every remote record is inserted. Id is set to 0 before each insert.
        /// </summary>
        static bool ReplaceTableOnLocal<T>(List<T> localRecords, List<T> remoteRecords, ref string err, IRecordEqualer<T> comparer = null) where T : DBItem<T>, new()
        {
            var recordsOnRemoteButNotOnLocal = comparer != null ?
                remoteRecords.Where(r => !localRecords.Any(lr => comparer.IsEqual(r, lr))) : // If item on remote is not matched with any item on local then it is a new record that need to be inserted to local.
                remoteRecords.ToList(); // If no comparer is specified then entire table is going to be replicated from remote.

            var ok = true;
            if (recordsOnRemoteButNotOnLocal.Any())
            {
                foreach (var record in recordsOnRemoteButNotOnLocal)
                {
                    record.Id = 0;
                    ok = record.DBCreate(CMN.Adapt.Open, null, ref err);
                    if (!ok) break;
                }
            }
            return ok;
        }

        // This is a reusable proc
        static bool AppendTableToLocal<T>(string remoteQuery, IRecord remoteQueryValues, string localQuery, IRecord localQueryValues
            , ref string err
            , IRecordEqualer<T> comparer = null) where T : IRecord, new()
        {
            // Local records load first and then remote ones. Either load failing returns false
            // with err set.
            var localRecords = LoadLocal<T>(localQuery, localQueryValues, ref err);
            if (localRecords == null) return false;

            var remoteRecords = LoadRemote<T>(remoteQuery, remoteQueryValues, ref err);
            if (remoteRecords == null) return false;
            return true;
        }

        public class Drivers
        {
            /// <summary>
            /// Saves only the employees whose ssn is not already in the remote drivers table, and
            /// commits only if every save succeeds.
            /// </summary>
            public static bool ImportTransportDrivers(ref string error)
            {
                // Rows come back with id 0 and a null is_driver, ordered by last name and then
                // first name.
                var local = LoadLocal<DBRecord.Item>("select 0 as id,null as is_driver, e.ssn,e.firstname,e.lastname from personal.employees e inner join personal.dep_enroll dep on dep.employee = e.id where dep.department=4 order by e.lastname,e.firstname", null, ref error);
                if (local == null) return false;

                var existingDrivers = Manager.LoadRemote<DBRecord.Item>("select * from telbelia_local.drivers", null, ref error);
                if (existingDrivers == null) return false;
                // Example: local ssns {1,2,3} and remote {2} leave {1,3} to save.
                local.RemoveAll(d => existingDrivers.Any(s => s.getString("ssn") == d.getString("ssn")));

                if (local.Any())
                {
                    // db_ was set by the LoadRemote call above.
                    var connection = Manager.db_.Open;
                    var transaction = DB.BeginTransaction(connection);

                    var ok = true;

                    // DBTable is static and shared by every Item. It is cleared after the loop so
                    // that later Item saves are not sent to drivers.
                    DBRecord.Item.DBTable = "telbelia_local.drivers";
                    foreach (var item in local)
                    {
                        ok = item.DBSave(connection, transaction, ref error);
                        if (!ok) break;
                    }
                    DBRecord.Item.DBTable = null;

                    // A failed save ends the loop, and the rollback undoes the saves made before
                    // it.
                    if (ok) transaction.Commit(); else transaction.Rollback();

                    return ok;
                }

                return true;
            }
        }
    }
}
