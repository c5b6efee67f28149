using CommonTools;
using PelmeNex.Bean;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace PelmeNex.Utils
{
    /// <summary>
    /// SQLite操作助手
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// Both connections open the same file. The sync one serves the plain methods and the async
        /// one serves the Async methods.
        /// </summary>
        private SQLiteConnection db;
        private SQLiteAsyncConnection dbAsync;
        private string connStr = Path.Combine(CommonTools.COMMON.AppDataDirectory.DataRoot, "configuration", "calibrate", "CalibrateRecord.db");
        public SQLiteHelper()
        {
            // Creates any missing parent folders, because SQLite does not create the directory
            // itself.
            if (!Directory.Exists(Path.GetDirectoryName(connStr)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(connStr));
            }
            // The second argument stores DateTime values as ticks. Both connections must use the
            // same setting, or the dates they write will not read back consistently.
            db = new SQLiteConnection(connStr, true);
            // CreateTable adds a missing table or missing columns. It never drops or changes
            // existing columns.
            dbAsync = new SQLiteAsyncConnection(connStr, true);
            //表不存在或非最新时创建
            db.CreateTable<CalibrateRecord>();
        }

        #region 增删改查

        /// <summary>
        /// 增加
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public int Add<T>(T model)
        {
            // Returns the number of rows inserted.
            return db.Insert(model);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public async Task<int> AddAsync<T>(T model)
        {
            return await dbAsync.InsertAsync(model);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public int Update<T>(T model)
        {
            // Update and Delete find the row by the primary key of T, so the model must carry its
            // key.
            return db.Update(model);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public async Task<int> UpdateAsync<T>(T model)
        {
            return await dbAsync.UpdateAsync(model);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public int Delete<T>(T model)
        {
            return db.Delete(model);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        public async Task<int> DeleteAsync<T>(T model)
        {
            return await dbAsync.DeleteAsync(model);
        }

        /// <summary>
        /// 按照Sql查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <returns></returns>
        public List<T> Query<T>(string sql) where T : new()
        {
            // The SQL text runs exactly as given, with no bound parameters.
            return db.Query<T>(sql);
        }

        /// <summary>
        /// 按照Sql查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <returns></returns>
        public async Task<List<T>> QueryAsync<T>(string sql) where T : new()
        {
            return await dbAsync.QueryAsync<T>(sql);
        }

        /// <summary>
        /// 按照Sql执行
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int Execute(string sql)
        {
            return db.Execute(sql);
        }

        /// <summary>
        /// 按照Sql执行
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public async Task<int> ExecuteAsync(string sql)
        {
            return await dbAsync.ExecuteAsync(sql);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public TableQuery<T> Table<T>() where T : new()
        {
            // The query is lazy and runs against the database only when it is enumerated.
            return db.Table<T>();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public AsyncTableQuery<T> TableAsync<T>() where T : new()
        {
            return dbAsync.Table<T>();
        }
        #endregion
    }
}
