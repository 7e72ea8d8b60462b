/*
 * Checks the database layer the forms rely on: session setup by IsDatabaseActive, an outer join,
 * rollback of writes, procedure rows read through an output cursor, and ApiData's count and table
 * creation. The constructor opens the database before each test. Tests that write either roll back
 * a transaction or delete and drop what they added in a finally block.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Utility.Tests
{
    public class DatabaseTests
    {
        public DatabaseTests() { Database.Open(); }

        [Fact]
        public void SessionTakesLinksAndMemberCodesStnmastBeforeCupara()
        {
            // The NSE code here differs from STNMAST's 90001, so the assertion below shows which
            // source wins.
            Database.Execute("INSERT INTO CURR.CUPARA@SISLDATA (EXCHANGE, NSETRDID) VALUES ('NSE', '11111')");
            Database.Execute("INSERT INTO CURR.CUPARA@SISLDATA (EXCHANGE, NSETRDID) VALUES ('MCX', '7001')");
            // Written without a column list, so the values follow the table's column order.
            Database.Execute("INSERT INTO COMM.PARA@COMDATA VALUES ('NCDEX', '8801')");
            // Cleared so that IsDatabaseActive must fill them again rather than keep values set by
            // an earlier test.
            GlobalVariable.NSE_MEMBER_CODE = GlobalVariable.MCX_MEMBER_CODE = null;
            try
            {
                // Also fills the GlobalVariable fields checked below.
                Assert.True(GlobalFunctions.IsDatabaseActive());

                Assert.Equal(new DateTime(2026, 4, 1), GlobalVariable.FinYearFrom);
                Assert.Equal("SISLDATA", GlobalVariable.CurrLink);
                Assert.Equal("CURR", GlobalVariable.CurrUser);
                Assert.Equal("COMDATA", GlobalVariable.ComLink);
                // DBMAST's DP rows are overridden by the fixed links.
                Assert.Equal("DPDATA", GlobalVariable.NsdlLink);
                Assert.Equal("CDSLDATA", GlobalVariable.CdslLink);
                // 90001 comes from STNMAST, not from CUPARA's 11111.
                Assert.Equal("90001", GlobalVariable.NSE_MEMBER_CODE);
                Assert.Equal("6001", GlobalVariable.BSE_MEMBER_CODE);
                // 7001 is the value of the MCX row added to CUPARA.
                Assert.Equal("7001", GlobalVariable.MCX_MEMBER_CODE);
                // Read from COMM.PARA over the COMDATA link.
                Assert.Equal("8801", GlobalVariable.NCDEXCOM_MEMBER_CODE);
                Assert.False(string.IsNullOrEmpty(GlobalVariable.IPAddress));
            }
            finally
            {
                // Both tables are emptied entirely, which also removes any row not added here.
                Database.Execute("DELETE FROM CURR.CUPARA@SISLDATA");
                Database.Execute("DELETE FROM COMM.PARA@COMDATA");
            }
        }

        [Fact]
        public void OuterJoinKeepsTheUnmatchedRow()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                // The row with a null PCODE is the segment; the next two rows are exchanges under
                // it.
                Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, PCODE, DES) VALUES ('01', '01', NULL, 'CASH')");
                Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, PCODE, DES) VALUES ('01', '01', '01', 'NSE')");
                Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, PCODE, DES) VALUES ('01', '02', '01', 'BSE')");
                // Client R1 is active only in segment 01 and exchange 01, so A has the single code
                // 0101.
                Database.Execute("INSERT INTO KYC_CLIENT_SEGMENTS VALUES ('R1', '01', '01', 'Y', SYSDATE)");

                // TransferToCapital's segment query.
                var rows = Database.Query("SELECT B.SEG_CODE,B.SEG_DES,B.EXCH_CODE,B.EXCH_DES,A.ACTIVE_DATE,DECODE(A.ACTIVE_DATE,NULL,0,1) ACTIVE_FLAG FROM   (SELECT SEGMENT||EXCH CODE,ACTIVE_DATE FROM   KYC_CLIENT_SEGMENTS WHERE REG_NO = :PREG_NO AND EXCH_STATUS='Y' ) A,  (SELECT  A.CODE||B.CODE CODE,  A.CODE SEG_CODE,A.DES SEG_DES,  B.CODE EXCH_CODE,B.DES EXCH_DES   FROM KYC_CODES A,KYC_CODES B WHERE   A.TYPE = '01' AND A.PCODE IS NULL  AND A.TYPE=B.TYPE AND A.CODE=B.PCODE) B   WHERE  A.CODE(+) = B.CODE  ORDER BY TO_NUMBER(B.SEG_CODE),TO_NUMBER(B.EXCH_CODE)",
                    "PREG_NO", "R1").Rows;

                // B yields 0101 for one exchange and 0102 for the other; A.CODE(+) keeps 0102 even
                // though A has no match for it.
                Assert.Equal(2, rows.Count);
                Assert.Equal("NSE", rows[0]["EXCH_DES"]);
                Assert.Equal(1m, rows[0]["ACTIVE_FLAG"]);
                Assert.Equal("BSE", rows[1]["EXCH_DES"]);
                // The unmatched side gives DBNull, which DECODE turns into an ACTIVE_FLAG of 0.
                Assert.Equal(DBNull.Value, rows[1]["ACTIVE_DATE"]);
                Assert.Equal(0m, rows[1]["ACTIVE_FLAG"]);
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void RolledBackWritesLeaveNoRow()
        {
            GlobalFunctions.BeginTransaction();
            // Written inside the transaction, so queries in the same transaction see it.
            Database.Execute("INSERT INTO STNMAST (STN_CODE, MEMBERID) VALUES (:PCODE, :PID)", "PCODE", "X", "PID", "123");
            // A name bound twice, as the program does, is one value.
            Assert.Single(Database.Query("SELECT * FROM STNMAST WHERE STN_CODE = :PCODE OR MEMBERID = :PCODE", "PCODE", "X", "PCODE", "X").Rows);
            GlobalFunctions.RollbackTransaction();

            // After the rollback, the row is gone.
            Assert.Empty(Database.Query("SELECT * FROM STNMAST WHERE STN_CODE = :PCODE", "PCODE", "X").Rows);
        }

        [Fact]
        public void ProcedureRowsComeThroughItsOutputCursor()
        {
            // The procedure declares only PSTN; its SELECT rows are read from the extra output
            // parameter PROWS added below.
            Database.Execute("CREATE PROCEDURE MEMBER_OF_STATION(PSTN VARCHAR2) AS BEGIN SELECT MEMBERID FROM STNMAST WHERE STN_CODE = PSTN; END;");
            try
            {
                var cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = "MEMBER_OF_STATION";
                cmd.CommandType = CommandType.StoredProcedure;
                GlobalFunctions.AddParameter(cmd, "PSTN", "N");
                // An output of DbType.Object with no value, named so that GetDataTable can read
                // the rows from it.
                GlobalFunctions.AddParameter(cmd, "PROWS", DbType.Object, ParameterDirection.Output, null);

                var rows = GlobalFunctions.GetDataTable(cmd, "PROWS").Rows;

                // Exactly one row, with station N's member id.
                Assert.Equal("90001", Assert.Single(rows.Cast<DataRow>())["MEMBERID"]);
            }
            finally
            {
                // Dropped in finally so that a later run can create it again.
                Database.Execute("DROP PROCEDURE MEMBER_OF_STATION");
            }
        }

        [Fact]
        public void ApiDataShowsCountsAndCreatesMissingTables()
        {
            Database.Execute("INSERT INTO HOLDING_APIRECORD (RECID, MPAN) VALUES ('1', 'AAAPA1234A')");
            Database.Execute("INSERT INTO HOLDING_APIRECORD (RECID, MPAN) VALUES ('2', 'AAAPA1234A')");
            try
            {
                using (var form = new ApiData())
                {
                    // The two holding records above give the count of 2.
                    Assert.Equal("2", form.Controls.Find("lblTotalHolding", true)[0].Text);

                    Database.Execute("DROP TABLE HOLDING_APIRECORD_REPORT");
                    Database.Execute("DROP TABLE EODBALANCE_UPLOAD_REPORT");
                    // With both reports dropped, CreateTable must create both.
                    form.CreateTable();
                    // A database that has the holding report but not the bank report gets the latter.
                    Database.Execute("DROP TABLE EODBALANCE_UPLOAD_REPORT");
                    // The holding report now exists, so this call must add only the bank report
                    // without failing on the other.
                    form.CreateTable();
                }
                // Each report table exists exactly once.
                Assert.Single(Database.Query("SELECT * FROM DBA_TABLES WHERE TABLE_NAME = 'HOLDING_APIRECORD_REPORT'").Rows);
                Assert.Single(Database.Query("SELECT * FROM DBA_TABLES WHERE TABLE_NAME = 'EODBALANCE_UPLOAD_REPORT'").Rows);
            }
            finally
            {
                // The table is emptied entirely, not only of the two rows added here.
                Database.Execute("DELETE FROM HOLDING_APIRECORD");
            }
        }
    }
}
