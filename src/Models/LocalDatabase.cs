/*
 * Wraps one SQLite file behind generic helpers for table setup, queries, counts, inserts, updates
 * and deletes. Two connections open the same path: the async one serves nearly every method, and
 * the synchronous one serves only Get. Several methods block on async work through Wait or Result
 * instead of returning a task. CreateTablesAsync must run first so that the Spell and SpellTracker
 * tables exist before anything reads or writes them.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;

using SQLite;
using System.Linq;

namespace CCforPathfinder.Models
{
    public class LocalDatabase
    {
        private SQLiteAsyncConnection database;
        private SQLiteConnection databaseSynchronous;

        /// <summary>
        /// Only these types get tables. DropTablesAsync names the same two types separately, so the
        /// two places must be kept in step.
        /// </summary>
        private Type[] TableTypes = { typeof(Spell), typeof(SpellTracker) };

        public LocalDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath);
            databaseSynchronous = new SQLiteConnection(dbPath);
        }

        public void CreateTablesAsync()
        {
            // Blocks until the tables exist despite its name, because it calls Wait instead of
            // returning the task.
            database.CreateTablesAsync(CreateFlags.None, TableTypes).Wait();
        }


        public async Task DropTablesAsync()
        {
            await database.DropTableAsync<Spell>();
            await database.DropTableAsync<SpellTracker>();

        }

        public Task<T> GetAsync<T>(Expression<Func<T, bool>> expres) where T : new()
        {
            // Returns the first match, or default(T) when no row matches, which is null for class
            // types.
            return database.Table<T>().Where(expres).FirstOrDefaultAsync();
        }

        public Task<T> FindAsync<T>(string key) where T : new()
        {
            return database.FindAsync<T>(key);
        }

        public T Get<T>(Expression<Func<T, bool>> expres) where T : new()
        {
            return databaseSynchronous.Table<T>().Where(expres).FirstOrDefault();
        }

        public List<T> GetAll<T>() where T : new()
        {
            // Synchronous form of GetAllAsync: waits on the async query and returns the finished
            // list.
            return database.Table<T>().ToListAsync().Result;
        }

        public List<T> GetAll<T>(Expression<Func<T, bool>> expres) where T : new()
        {
            return database.Table<T>().Where(expres).ToListAsync().Result;
        }

        public Task<List<T>> GetAllAsync<T>() where T : new()
        {
            return database.Table<T>().ToListAsync();
        }

        public Task<List<T>> GetAllAsync<T>(int skip, int take) where T : new()
        {
            return database.Table<T>().Skip(skip).Take(take).ToListAsync();
        }

        public Task<List<T>> GetAllAsync<T>(Expression<Func<T, bool>> expres) where T : new()
        {
            return database.Table<T>().Where(expres).ToListAsync();
        }

        /// <summary>
        /// Paged filter; for example, skip 40 and take 20 return matches 41 to 60. A call that
        /// passes only an expression binds to the overload above, which does no paging.
        /// </summary>
        public Task<List<T>> GetAllAsync<T>(Expression<Func<T, bool>> expres, int skip = 0, int take = 20) where T : new()
        {
            return database.Table<T>().Where(expres).Skip(skip).Take(take).ToListAsync();
        }

        public Task<int> GetCountAsync<T>() where T : new()
        {
            return database.Table<T>().CountAsync();
        }

        public Task<int> GetCountAsync<T>(Expression<Func<T, bool>> expres) where T : new()
        {
            return database.Table<T>().Where(expres).CountAsync();
        }

        public Task<int> InsertAsync<T>(T item)
        {
            return database.InsertAsync(item);
        }

        public async Task<int> InsertAllAsync<T>(IEnumerable<T> items)
        {
            return await database.InsertAllAsync(items);
        }

        public Task<int> UpdateAsync<T>(T item)
        {
            return database.UpdateAsync(item);
        }

        public Task<int> InsertOrReplaceAsync<T>(T item)
        {
            return database.InsertOrReplaceAsync(item);
        }

        public Task<int> DeleteAsync<T>(T item)
        {
            return database.DeleteAsync(item);
        }

        public async Task<int> DeleteAllAsync<T>(IEnumerable<T> items)
        {
            int res = 0;
            foreach (T item in items)
            {
                // Counts only deletes that removed a row, so 3 items with 1 absent from the table
                // return 2.
                if (await database.DeleteAsync(item) != 0)
                    res++;
            }
            return res;
        }

        public Task<int> ClearTableAsync<T>() where T : new()
        {
            // The table name comes from the type name, which matches the default mapping. Every
            // row is deleted, but the table itself stays.
            return database.ExecuteAsync(string.Format("DELETE FROM {0}", typeof(T).Name));
        }
    }
}
