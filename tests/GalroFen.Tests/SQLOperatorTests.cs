/*
 * Drives the SQLOperator base class through a small notes table. NotesDB sets the file path before
 * Init, supplies CreateTable, and issues each statement through ExecuteSQLRequest. The tests check
 * a round trip of non-ASCII text. They check that a request which throws part-way is rolled back
 * and wrapped in SQLiteException, and that later requests still run. They also check that a
 * database path that cannot be created fails within a time limit instead of blocking.
 */
using System;
using System.Data.SQLite;
using System.IO;
using GalroFen.DAO;
using GalroFen.DataStructure;
using Xunit;

namespace GalroFen.Tests
{
    public class SQLOperatorTests : Sandbox
    {
        /// A DAO singleton as the programs make them.
        private class NotesDB : SQLOperator
        {
            public NotesDB(string file)
            {
                // The path is assigned before Init runs, because Init is the first call that works
                // with the database.
                dataBaseFilePath = file;
                Init("");
            }

            public override void CreateTable()
            {
                ExecuteSQLRequest<object>(cmd =>
                {
                    cmd.CommandText = "create table if not exists notes (id integer primary key, text varchar(100))";
                    cmd.ExecuteNonQuery();
                    return null;
                }, false);
            }

            public void Insert(string text)
            {
                ExecuteSQLRequest<object>(cmd =>
                {
                    cmd.CommandText = "insert into notes (text) values (@text)";
                    // The text goes in as a bound parameter, so quotes or non-ASCII characters in
                    // it need no escaping.
                    cmd.Parameters.AddWithValue("@text", text);
                    cmd.ExecuteNonQuery();
                    return null;
                });
            }

            public long Count()
            {
                return ExecuteSQLRequest(cmd =>
                {
                    cmd.CommandText = "select count(*) from notes";
                    // SQLite returns count(*) as a 64-bit integer, which is why it is cast to
                    // long.
                    return (long)cmd.ExecuteScalar();
                }, false);
            }
        }

        private static NotesDB NewDB()
        {
            // A fresh GUID-named file under the sandbox root keeps each test's database apart from
            // the others.
            NotesDB db = new NotesDB(Path.Combine(Root, Guid.NewGuid() + ".db"));
            db.OverwriteDatabase();
            db.SetJournalMode(SQLOperator.JournalMode.Wal);
            return db;
        }

        [Fact]
        public void RowsWrittenAreReadBack()
        {
            NotesDB db = NewDB();
            db.Insert("你好");
            string text = db.ExecuteSQLRequest(cmd =>
            {
                cmd.CommandText = "select text from notes";
                return (string)cmd.ExecuteScalar();
            });
            Assert.Equal("你好", text);
        }

        [Fact]
        public void AFailedRequestRollsBackAndTheExecutorGoesOn()
        {
            NotesDB db = NewDB();
            // The callback inserts a row and then throws. The caller is expected to see a
            // SQLiteException whose InnerException is the original exception.
            var e = Assert.Throws<SQLiteException>(() => db.ExecuteSQLRequest<object>(cmd =>
            {
                cmd.CommandText = "insert into notes (text) values ('lost')";
                cmd.ExecuteNonQuery();
                throw new InvalidOperationException("boom");
            }, false));
            Assert.IsType<InvalidOperationException>(e.InnerException);
            // a request made from inside a request would wait for itself
            e = Assert.Throws<SQLiteException>(() => db.ExecuteSQLRequest<long>(cmd => db.Count(), false));
            // The nested call is reported as a FatalException inside SQLiteException instead of
            // deadlocking the executor.
            Assert.IsType<FatalException>(e.InnerException);
            // Zero rows shows that the failed request's insert was rolled back, and that Count
            // still works after both failures.
            Assert.Equal(0, db.Count());
        }

        [Fact]
        public void ADatabaseFileThatCannotBeMadeFailsInsteadOfHanging()
        {
            string notAFolder = Path.Combine(Root, Guid.NewGuid() + ".txt");
            // A plain file sits where the database's folder should be, so the database file under
            // it cannot be created.
            File.WriteAllText(notAFolder, "");
            NotesDB db = new NotesDB(Path.Combine(notAFolder, "notes.db"));
            // OverwriteDatabase runs on a task so that a hang shows up as a 10-second timeout
            // instead of blocking the run.
            var overwrite = System.Threading.Tasks.Task.Run(() => db.OverwriteDatabase());
            // WaitAny returns 0 when the task finished in time and -1 when the wait timed out.
            Assert.True(System.Threading.Tasks.Task.WaitAny(new[] { overwrite }, 10000) == 0, "OverwriteDatabase still waits");
            // Task.Exception is an AggregateException, and its InnerException is the error that
            // OverwriteDatabase threw.
            Assert.IsType<SQLiteException>(overwrite.Exception.InnerException);
        }
    }
}
