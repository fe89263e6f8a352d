using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.Data.Services
{
    /// <summary>
    /// The offline cache: one table per T in the SQLite file at the given path. A T that has nested
    /// objects (Customer) is kept as one JSON text column per row. Without a key column, the single row
    /// written after DeleteAll is rowid 1, which Get(1, ...) reads.
    /// </summary>
    public class SQLDatabase<T> where T : new()
    {
        internal readonly SQLiteConnection Connection;
        private readonly bool asJson;

        private class JsonRow
        {
            public string Json { get; set; }
        }

        public SQLDatabase(string dbPath)
        {
            Connection = new SQLiteConnection(dbPath);
            try
            {
                Connection.CreateTable<T>();
            }
            catch (NotSupportedException)
            {
                asJson = true;
                Connection.Execute($"CREATE TABLE IF NOT EXISTS \"{typeof(T).Name}\" (Json TEXT)");
            }
        }

        public void Add(T item)
        {
            if (asJson)
                Connection.Execute($"INSERT INTO \"{typeof(T).Name}\" (Json) VALUES (?)", JsonConvert.SerializeObject(item));
            else
                Connection.Insert(item);
        }

        public void AddList(List<T> items) => Connection.RunInTransaction(() => items.ForEach(Add));

        public void DeleteAll(string tableName) => Connection.Execute($"DELETE FROM \"{tableName}\"");

        public List<T> GetAll(string tableName) => Read($"SELECT * FROM \"{tableName}\"");

        public T Get(int key, string tableName) => Read($"SELECT * FROM \"{tableName}\" WHERE rowid = ?", key).FirstOrDefault();

        private List<T> Read(string sql, params object[] args) =>
            asJson ? Connection.Query<JsonRow>(sql, args).Select(r => JsonConvert.DeserializeObject<T>(r.Json)).ToList() : Connection.Query<T>(sql, args);
    }

    public static class OfflineDatabaseFactory
    {
        public static SQLDatabase<T> Create<T>(string dbPath) where T : new() => new SQLDatabase<T>(dbPath);
    }

    /// <summary>
    /// Table-specific calls. A local notification's Id is its appointment id; it is old once the
    /// appointment has started.
    /// </summary>
    public static class SQLDatabaseExtensions
    {
        public static void DeleteOrderByID(this SQLDatabase<SLOrder> db, int orderId) => db.Connection.Execute("DELETE FROM SLOrder WHERE OrderId = ?", orderId);

        public static SLOrder GetOrderByID(this SQLDatabase<SLOrder> db, int orderId) => db.Connection.Query<SLOrder>("SELECT * FROM SLOrder WHERE OrderId = ?", orderId).FirstOrDefault();

        public static void DeleteLocalNotificationByID(this SQLDatabase<LocalNotification> db, string id) => db.Connection.Execute("DELETE FROM LocalNotification WHERE Id = ?", id);

        public static void DeleteOldLocalNotification(this SQLDatabase<LocalNotification> db) => db.Connection.Execute("DELETE FROM LocalNotification WHERE AppointmentStartTime < ?", DateTime.Now);
    }
}
