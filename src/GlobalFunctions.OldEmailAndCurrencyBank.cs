/*
 * Two static database helpers built on the class's shared CreateCommand, AddParameter,
 * GetDataTable and ExecuteNonQuery calls. One reads a client's previous email address from the
 * master change log, keeping only log rows where the email value actually changed. The other
 * copies the client's bank row numbered 1 from CURR.BANKDETAILS into the bank columns of the
 * matching CURR.CUPARTYMST party row.
 */
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Returns an empty string when no matching log row exists; otherwise it returns the
        /// OLD_VALUE of the last row in the table.
        /// </summary>
        public static string getOldEmailId(string Reg)
        {
            string ret = string.Empty;
            IDbCommand cmdSE = null;
            string Seires = string.Empty;
            DataTable ds = null;

            cmdSE = CreateCommand();
            // The query has no ORDER BY, so which of several changes ends up last is not fixed by
            // the query.
            cmdSE.CommandText = "SELECT B.OLD_VALUE FROM MASTER_LOG A,MASTER_LOG_DETAIL B  WHERE A.LOG_TABLE_NAME ='KYC_MASTER' AND COL_NAME='EMAIL' " +
                                " AND  B.LOG_ID=A.LOG_ID and A.CLIENT_CODE=:PREG AND B.OLD_VALUE !=B.NEW_VALUE";
            AddParameter(cmdSE, "PREG", Reg);
            ds = GetDataTable(cmdSE);

            if (ds.Rows.Count != 0)
            {
                foreach (DataRow dr in ds.Rows)
                {
                    // Each pass overwrites ret, so only the final row's value survives.
                    ret = dr["OLD_VALUE"].ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Does nothing when the client has no bank row with SLNO '1'.
        /// </summary>
        public static void UpdateBankPriCurrency(string Ccode)
        {
            string strIDN_SQL = string.Empty;
            IDbCommand cmdIDN = null;
            string Branch = string.Empty;
            DataTable dsIDN = null;

            //Select BankDetails from CURR.BANKDETAILS where slno=1
            cmdIDN = CreateCommand();
            cmdIDN.CommandText = "SELECT * FROM CURR.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND SLNO='1'";
            AddParameter(cmdIDN, "PCLIENTCODE", Ccode);
            dsIDN = GetDataTable(cmdIDN);
            if (dsIDN.Rows.Count != 0)
            {

                // Only the first returned row is copied.
                DataRow dr = dsIDN.Rows[0];
                //Update CUPARTYMST of Primary Currency Bank Details
                cmdIDN = null;
                cmdIDN = CreateCommand();
                cmdIDN.CommandText = "update CURR.CUPARTYMST set BANKNAME1=:PBANKNAME1,BANKADD11=:PBANKADD11,BANKADD12=:PBANKADD12,BANKACNO1=:PBANKACNO1,MICRNO=:PMICRNO,IFSCCODE=:PIFSCCODE where PAR_CODE=:PPAR_CODE";
                
                AddParameter(cmdIDN, "PBANKADD11", GetDatabaseValue(dr["BANKADD1"], 70));
                AddParameter(cmdIDN, "PBANKADD12", GetDatabaseValue(dr["BANKADD2"], 70));
                AddParameter(cmdIDN, "PBANKACNO1", GetDatabaseValue(dr["BANKACNO"], 26));
                AddParameter(cmdIDN, "PMICRNO", GetDatabaseValue(dr["MICRNO"], 10));
                // The source column is IFSC, but the target column is IFSCCODE.
                AddParameter(cmdIDN, "PIFSCCODE", GetDatabaseValue(dr["IFSC"], 12));
                AddParameter(cmdIDN, "PBANKNAME1", GetDatabaseValue(dr["BANKNAME"], 70));
                // The client code is also the party code, and it links the two tables.
                AddParameter(cmdIDN, "PPAR_CODE", Ccode);

                // The affected-row count is not checked.
                ExecuteNonQuery(cmdIDN);

            }


        }
    }
}
