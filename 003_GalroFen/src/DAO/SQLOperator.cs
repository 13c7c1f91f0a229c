namespace GalroFen.DAO
{
    using Preconditions = GalroFen.Utils.Preconditions;
    using System;
    using System.Data.SQLite;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Threading;
    using log4net;
    using GalroFen.DataStructure;
    using GalroFen.Utils;

    /// <summary>
    /// this class IS thread-safe
    /// </summary>
    public abstract class SQLOperator
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(SQLOperator));
        /// <summary>
        /// Equals 10485760 bytes and is used twice by ShouldVacuum: as a minimum file size and as a
        /// minimum free-list size.
        /// </summary>
        private const long DB_VACUUM_FREELIST_SIZE_THRESHOLD = 10 * 1024 * 1024;    // 10M
        public const string ESCAPE_VALUE = "|";
        public const string PARAM_ESCAPE = "@escape";
        /// <summary>
        /// The escape strings double the escape character and prefix each LIKE wildcard with it.
        /// The escape must be replaced first so the new prefixes are not doubled: "50%_|" becomes
        /// "50||" and then "50|%|_||".
        /// </summary>
        public const string ESCAPE_REPLACE_ESCAPE_VALUE = ESCAPE_VALUE + ESCAPE_VALUE;
        public const string ESCAPE_REPLACE_WILDCARD_ONE = ESCAPE_VALUE + WILDCARD_ONE;
        public const string ESCAPE_REPLACE_WILDCARD_ZERO_OR_MORE = ESCAPE_VALUE + WILDCARD_ZERO_OR_MORE;
        private const int SQLITE_VERSION = 3;
        public const string WILDCARD_ONE = "_";
        public const string WILDCARD_ZERO_OR_MORE = "%";
        protected string connectionString;
        protected string dataBaseFilePath;
        /// <summary>
        /// when invoking ExecuteSQLRequest(), all statements are executed in
        /// 'executor' thread. This task queue is consumed by the 'executor'
        /// thread
        /// </summary>
        private readonly BlockingQueue executeQueue
            = new BlockingQueue(4096);
        /// <summary>
        /// When invoking ExecuteSQLRequest(), all statements are executed in
        /// 'executor' thread
        /// </summary>
        protected Thread executor;
        // sqlite database connection, each thread has an individual connection.
        [ThreadStatic]
        protected SQLiteConnection threadLocalConn;

        #region Pragma related SQLOperator

        public static class JournalMode
        {
            public const string SQL_KEY = "journal_mode"; // PRAGMA journal_mode=mode
            public const string Delete = "DELETE";
            public const string Memory = "MEMORY";
            public const string Persist = "PERSIST";
            public const string Truncate = "TRUNCATE";
            public const string Wal = "WAL";
            public const string Off = "OFF";
        }

        public static class SynchronousMode
        {
            public const string SQL_KEY = "synchronous"; //PRAGMA synchronous=mode
            public const string Full = "full";
            public const string Normal = "normal";
            public const string Off = "off";
        }
        private string synchronousMode;

        private static void CheckPragmaValue(string mode)
        {
            if (!string.IsNullOrEmpty(mode) && !Regex.IsMatch(mode, "^[A-Za-z]+$"))
            {
                throw new ArgumentException("Invalid pragma value: " + mode);
            }
        }

        #endregion

        protected SQLOperator() {}

        private void AddTaskToQ(Runnable task)
        {
            if (Thread.CurrentThread.ManagedThreadId == executor.ManagedThreadId)
            {
                // If executor thread is running this method, it indicate there is a deadlock since the executor
                // try to add a task to the queue and wait for the queue is not full. But the queue is full and 
                // wait for the executor to pop out a task to make a room for the new task. Thus a deadlock is 
                // created. But actually this check can't detect the deadlock made from more than 2 threads;
                throw new FatalException("The db executor is pushing another task to the queue. This may cause deadlock when the exeuctor enters into block wait. Please fix it");
            }
            executeQueue.Enqueue(task);
        }

        public void Close()
        {
            // The executor fills the future and the caller waits on Get, so Close returns only
            // after the connection is disposed. The executor keeps running, and a later request
            // reopens a connection.
            DBFuture<Object> future = new DBFuture<Object>();
            AddTaskToQ(() =>
            {
                CloseThreadLocalConn();
                future.Set(null);
            });
            future.Get();
        }
        private void CloseThreadLocalConn()
        {
            if (threadLocalConn != null)
            {
                threadLocalConn.Dispose();
            }
            threadLocalConn = null;
        }
        public void DeleteDatabase()
        {
            DBFuture<Object> future = new DBFuture<Object>();
            AddTaskToQ(() =>
            {
                try
                {
                    // The connection is closed before the delete so the file is no longer held
                    // open by this operator.
                    CloseThreadLocalConn();
                    if (File.Exists(this.dataBaseFilePath))
                    {
                        File.Delete(this.dataBaseFilePath);
                    }
                    future.Set(null);
                }
                catch (Exception e)
                {
                    future.SetException(e);
                }
            });
            future.Get();
        }
        /// <summary>
        /// Execute the operation. The caller is suspended until the executor completes.
        /// </summary>
        /// <param name="operation">The operation to be executed. It will be carried out by the 'executor' thread.</param>
        /// <param name="autoCommit">Whether to run the operation without an explicit transaction</param>
        public T ExecuteSQLRequest<T>(SqlOperation<T> operation, bool autoCommit)
        {
            DBFuture<T> future = new DBFuture<T>();
            AddTaskToQ(() =>
            {
                try
                {
                    // The connection is created on first use, and again after Close,
                    // DeleteDatabase or OverwriteDBFile set it to null.
                    if (threadLocalConn == null)
                    {
                        SQLiteConnection conn = new SQLiteConnection(connectionString);
                        conn.Open();
                        // Synchronous is a per-connection setting, so it has to be applied each
                        // time a new connection is opened.
                        if (!string.IsNullOrEmpty(this.synchronousMode))
                        {
                            using(SQLiteCommand cmd = conn.CreateCommand())
                            {
                                cmd.CommandText = string.Format("PRAGMA {0} = {1};", SynchronousMode.SQL_KEY, this.synchronousMode);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        this.threadLocalConn = conn;
                    }

                    using (SQLiteCommand cmd = threadLocalConn.CreateCommand())
                    {
                        T result;
                        if (autoCommit)
                        {
                            result = operation(cmd);
                        }
                        else
                        {
                            using (SQLiteTransaction tr = threadLocalConn.BeginTransaction())
                            {
                                // The flag is set only after the operation returns. A thrown
                                // exception therefore rolls the transaction back and then reaches
                                // the outer catch, which hands it to the caller through the
                                // future.
                                bool commit = false;
                                try
                                {
                                    result = operation(cmd);
                                    commit = true;
                                }
                                finally
                                {
                                    if (commit)
                                    {
                                        tr.Commit();
                                    }
                                    else
                                    {
                                        tr.Rollback();
                                    }
                                }
                            }
                        }

                        future.Set(result);
                    }
                }
                catch (Exception e)
                {
                    future.SetException(e);
                }
            });
            // Blocks until the executor finishes. A failure inside the operation comes back from
            // Get wrapped in a SQLiteException.
            return future.Get();
        }

        /// <summary>
        /// Runs the operation in a transaction, as ExecuteSQLRequest(operation, false) does.
        /// </summary>
        public T ExecuteSQLRequest<T>(SqlOperation<T> operation)
        {
            return ExecuteSQLRequest(operation, false);
        }

        public int GetDBFreelistCount()
        {
            int count = 0;
            ExecuteSQLRequest<Object>(((cmd) =>
            {
                cmd.CommandText = string.Format(@"PRAGMA freelist_count");
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        count = rdr.GetInt32(0);
                    }
                }
                return null;
            }), true);
            return count;
        }
        public int GetDBPageCount()
        {
            int count = 0;
            ExecuteSQLRequest<Object>(((cmd) =>
            {
                cmd.CommandText = string.Format(@"PRAGMA page_count");
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        count = rdr.GetInt32(0);
                    }
                }
                return null;
            }), true);
            return count;
        }
        public int GetDBPageSize()
        {
            return ExecuteSQLRequest<int>(((cmd) =>
            {
                cmd.CommandText = string.Format(@"PRAGMA page_size");
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // Unlike the two count methods, a missing row is an error here; the caller
                    // sees it wrapped in a SQLiteException by DBFuture.Get.
                    if (!rdr.Read())
                    {
                        throw new ApplicationException("Can not read page size");
                    }
                    return rdr.GetInt32(0);
                }
            }), true);
        }

        protected void Init()
        {
            Init(null);
        }

        protected void Init(string synchronousMode)
        {
            // Init may run only once per instance, because a second call would start a second
            // executor on the same queue.
            Preconditions.CheckState(executor == null, "can't init twice");
            // guarantee you set this in your subclass's constructor before calling init();
            Preconditions.CheckState(!string.IsNullOrEmpty(this.dataBaseFilePath), "don't have database file path!");
            
            CheckPragmaValue(synchronousMode);
            this.synchronousMode = synchronousMode;
            // see sqlite .net release notes at http://system.data.sqlite.org/index.html/doc/trunk/www/news.wiki
            connectionString = "Data Source=" + dataBaseFilePath + ";Version=" + SQLITE_VERSION;
            executor = new Thread(taskLoop);
            // As a background thread, the executor does not keep the process alive on exit, and
            // the name "SQLOperator<a.db>" identifies it in debuggers and logs.
            executor.IsBackground = true;
            executor.Priority = ThreadPriority.AboveNormal;
            executor.Name = string.Format("SQLOperator<{0}>", Path.GetFileName(dataBaseFilePath));

            executor.Start();
            if (log.IsDebugEnabled)
            {
                log.Debug("DB executor started");
            }
        }
        public virtual void OverwriteDatabase()
        {
            // The file is recreated first, then the subclass builds its schema through a new
            // connection opened by ExecuteSQLRequest.
            OverwriteDBFile();
            CreateTable();
        }
        private void OverwriteDBFile()
        {
            DBFuture<Object> future = new DBFuture<Object>();
            AddTaskToQ(() =>
            {
                try
                {
                    CloseThreadLocalConn();
                    // delete file or create one accordingly
                    DirectoryUtils.PrepareEnvironmentForCreatingFile(this.dataBaseFilePath);
                    // CreateFile makes an empty database file at the path, after the helper has
                    // prepared the location.
                    SQLiteConnection.CreateFile(this.dataBaseFilePath);
                    future.Set(null);
                }
                catch (Exception e)
                {
                    future.SetException(e);
                }
            });
            if (log.IsDebugEnabled)
            {
                log.Debug("Overwrite DB file");
            }
            future.Get();
        }
        public void SetJournalMode(string mode)
        {
            CheckPragmaValue(mode);
            ExecuteSQLRequest<Object>(((cmd) =>
            {
                cmd.CommandText = string.Format("PRAGMA {0}={1}", JournalMode.SQL_KEY, mode);
                cmd.ExecuteNonQuery();
                return null;
            }), true);
        }

        public void SetSyncMode(string mode)
        {
            CheckPragmaValue(mode);
            this.synchronousMode = mode;
            ExecuteSQLRequest<Object>(((cmd) =>
            {
                cmd.CommandText = string.Format("PRAGMA {0}={1}", SynchronousMode.SQL_KEY, mode);
                cmd.ExecuteNonQuery();
                return null;
            }), true);
        }

        public bool ShouldVacuum()
        {
            if (new FileInfo(DataBaseFilePath).Length >= DB_VACUUM_FREELIST_SIZE_THRESHOLD)
            {
                int pageSize = GetDBPageSize();
                int freelistCount = GetDBFreelistCount();
                long freeListSize = pageSize * freelistCount;
                if (freeListSize >= DB_VACUUM_FREELIST_SIZE_THRESHOLD)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.DebugFormat("There are {0} free list pages, and the page size is {1}.", freelistCount, pageSize);
                    }
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Executor thread
        /// </summary>
        protected void taskLoop()
        {
            // Tasks are run one at a time in queue order. Each queued task catches its own errors
            // and reports them through its future, so the loop keeps going.
            while (true)
            {
                Runnable task = null;
                try
                {
                    // no timeout. Free all CPU resources!
                    task = executeQueue.Dequeue() as Runnable;
                }
                catch (ThreadAbortException)
                {
                    // Aborting the thread while it waits on the queue ends the loop, and the
                    // connection is then disposed on this same thread.
                    break;
                }
                task();
            }
            CloseThreadLocalConn();
        }
        public void VacuumDBFile()
        {
            ExecuteSQLRequest<Object>(cmd =>
                {
                    // VACUUM runs with autoCommit true because SQLite cannot vacuum inside an open
                    // transaction.
                    cmd.CommandText = string.Format("VACUUM");
                    cmd.ExecuteNonQuery();
                    return null;
                }, true);
        }

        #region critical section related

        /// <summary>
        /// A one-shot result handoff between the executor and the waiting caller; either Set or
        /// SetException may be called, once.
        /// </summary>
        private class DBFuture<T>
        {
            // entered by worker thread to eliminate race condition on 'done' attribute
            private bool done;
            private Exception exception;
            private T value;

            public T Get()
            {
                lock (this)
                {
                    // The loop guards against waking before done is set. Wait releases the lock,
                    // so Set or SetException can enter and pulse.
                    while (!done)
                    {
                        Preconditions.CheckState(Monitor.Wait(this), "Why ret is not true"); // throws System.Threading.ThreadInterruptedException
                    }

                    if (exception != null)
                    {
                        // The stored error is wrapped rather than rethrown, so callers always get
                        // a SQLiteException whose inner exception is the original.
                        throw new SQLiteException("Get exception while executing db task", exception);
                    }
                    return value;
                }
            }

            public void Set(T value)
            {
                lock (this)
                {
                    Preconditions.CheckState(!done, "The future has been set some value");
                    this.value = value;
                    this.done = true;
                    Monitor.PulseAll(this);
                }
            }

            public void SetException(Exception exception)
            {
                Preconditions.CheckNotNull(exception);
                lock (this)
                {
                    Preconditions.CheckState(!done, "The future has been set some value");
                    this.done = true;
                    this.exception = exception;
                    Monitor.PulseAll(this);
                }
            }
        }
        #endregion

        public string ConnectionString
        {
            get { return this.connectionString; }
        }

        public string DataBaseFilePath
        {
            get { return this.dataBaseFilePath; }
        }

        public abstract void CreateTable();

        public delegate void Runnable();

        public delegate T SqlOperation<T>(SQLiteCommand cmd);
    }
}
