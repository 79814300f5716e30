/*
 * Tests DBAccessOperater against an Access database of its own for each test. NewConnectionString
 * makes a new temp folder, copies the program's DB/Location.sql schema script into it and returns
 * a Jet connection string for a Location.mdb in that folder. No two tests share a folder, so rows
 * seeded in one never show up in another, and nothing is deleted afterwards.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Check_Barcode.Tests
{
    /// <summary>DBAccessOperater's rules, on a database made from the program's schema.</summary>
    public class DatabaseTests
    {
        private static DBAccessOperater NewDatabase()
        {
            return new DBAccessOperater(NewConnectionString());
        }

        private static string NewConnectionString()
        {
            // A Guid folder name keeps each call's database apart from every other call's.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // The script comes from the DB folder beside the test binaries, and File.Copy throws
            // if it is absent.
            File.Copy(Path.Combine(Application.StartupPath, "DB", "Location.sql"), Path.Combine(dir, "Location.sql"));
            return "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + dir + "\\Location.mdb";
        }

        private static Entity.input_data_item Item(string id)
        {
            // Only four properties are set, so the other six columns of the stored row come back
            // null.
            return new Entity.input_data_item { ID = id, BILL_NO = "B1", SN = "S" + id, REMARK = "r" };
        }

        [Fact]
        public void AddObject_writes_every_property_but_the_skipped_keys()
        {
            DBAccessOperater db = NewDatabase();
            Assert.True(db.AddObject(Item("1")));
            // The skip list names remark in lower case, yet row 2 still gets a null REMARK, so the
            // keys match regardless of case; SN is left out too.
            Assert.True(db.AddObject(Item("2"), new[] { "remark", "SN" }));
            Assert.True(db.CheckSQL("select * from input_data_item where ID='2'"));
            // A null object gives false instead of an exception.
            Assert.False(db.AddObject(null));
            DataTable rows = db.SelectDataBase("select * from input_data_item order by ID");
            Assert.Equal(new object[] { "1", "B1", "S1", null, null, null, null, null, null, "r" }, Values(rows.Rows[0]));
            Assert.Equal(new object[] { "2", "B1", null, null, null, null, null, null, null, null }, Values(rows.Rows[1]));
        }

        private static object[] Values(DataRow row)
        {
            // DBNull becomes null so that rows compare with plain arrays.
            return row.ItemArray.Select(v => v == DBNull.Value ? null : v).ToArray();
        }

        [Fact]
        public void GetColumnObject_reads_the_first_row_by_name_or_index()
        {
            DBAccessOperater db = NewDatabase();
            db.ExcuteSQL("insert into SYS_BILLNO (BILLNO,TYPE) values ('X1','T')");
            db.ExcuteSQL("insert into SYS_BILLNO (BILLNO) values ('X2')");
            Assert.Equal("X1", db.GetColumnObject("select * from SYS_BILLNO order by BILLNO"));
            Assert.Equal("T", db.GetColumnObject("select * from SYS_BILLNO order by BILLNO", "TYPE"));
            // Index 1 is TYPE, which the X2 insert left out: an empty cell comes back as
            // DBNull.Value, while no row at all (next line) gives null.
            Assert.Equal(DBNull.Value, db.GetColumnObject("select * from SYS_BILLNO where BILLNO='X2'", 1));
            Assert.Null(db.GetColumnObject("select * from SYS_BILLNO where BILLNO='X3'"));
        }

        /// <summary>
        /// No table has this class's name, so inserting it fails and the name shows up in the
        /// error.
        /// </summary>
        public class nosuchtable
        {
            public string A { get; set; }
        }

        [Fact]
        public void A_failing_AddObject_rolls_back_and_rethrows()
        {
            DBAccessOperater db = NewDatabase();
            Exception e = Assert.ThrowsAny<Exception>(() => db.AddObject(new nosuchtable { A = "a" }));
            Assert.Equal("OleDbException", e.GetType().Name);
            Assert.Contains("nosuchtable", e.Message);
            // A later insert still succeeds and can be read back, so the failed one left no open
            // transaction behind.
            Assert.True(db.AddObject(Item("1")));
            Assert.True(db.CheckSQL("select * from input_data_item"));
        }

        [Fact]
        public void CheckSQL_tells_whether_a_row_comes_back()
        {
            DBAccessOperater db = NewDatabase();
            db.ExcuteSQL("insert into SYS_BILLNO (BILLNO) values ('X1')");
            Assert.True(db.CheckSQL("select * from SYS_BILLNO where BILLNO='X1'"));
            Assert.False(db.CheckSQL("select * from SYS_BILLNO where BILLNO='X2'"));
            Assert.Equal(1, db.SelectDataBase("select * from SYS_BILLNO").Rows.Count);
        }

        [Fact]
        public void Connection_checks_on_a_good_and_a_missing_database()
        {
            string good = NewConnectionString();
            Assert.True(new DBAccessOperater(good).isConncted());
            // TestConn reports 1 for a database it can open and 0 otherwise.
            Assert.Equal(1, new AccessConnManager(good).TestConn());
            // The none folder doesn't exist, so neither check can open the file.
            string missing = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + Path.GetTempPath() + "none\\Missing.mdb";
            Assert.False(new DBAccessOperater(missing).isConncted());
            Assert.Equal(0, new AccessConnManager(missing).TestConn());
        }
    }
}
