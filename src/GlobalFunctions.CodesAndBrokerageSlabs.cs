/*
 * Reads code translations from the KYC_CODES table and seeds a client's default brokerage slabs in
 * three slab tables: SLABMAST, FOBROKSLAB and CURR.CUBROKSLAB. Every method builds a command with
 * CreateCommand, binds values with AddParameter and runs it through GetDataTable or
 * ExecuteNonQuery, all shared helpers of this partial class. The three slab writers follow one
 * pattern. Each counts the client's existing rows, and only when there are none it inserts a fixed
 * set of rows built from one UNION ALL over DUAL, so a single statement writes every segment at
 * once. The lookups return an empty string when no row matches.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Forms;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Returns NEWCODE for a type '11' KYC_CODES row whose CODE equals scode. Any exception is
        /// caught and shown in a message box, after which the empty string is returned, so a caller
        /// gets the same result for a failed query as for an unknown code.
        /// </summary>
        public static string getStateMSTCode(string scode)
        {
            string sRet = string.Empty;
            IDbCommand cmd = null;
            try
            {
                cmd = CreateCommand();
                cmd.CommandText = "SELECT NEWCODE FROM KYC_CODES WHERE CODE=:PNCODE AND TYPE='11'";
                AddParameter(cmd, "PNCODE", scode);
                DataTable dt = GetDataTable(cmd);
                // Only the first row is read. If several type '11' rows share the code, which
                // NEWCODE wins depends on the row order the database returns.
                if (dt.Rows.Count > 0)
                {
                    sRet = dt.Rows[0]["NEWCODE"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return sRet;
        }
        /// <summary>
        /// Runs the same query as getStateMSTCode but returns CODE itself, which the WHERE clause
        /// forces to equal scode. The result is therefore scode when a type '11' row exists and an
        /// empty string otherwise, which makes this an existence test. Errors are likewise shown in
        /// a message box and swallowed.
        /// </summary>
        public static string getStateMSTNCode(string scode)
        {
            string sRet = string.Empty;
            IDbCommand cmd = null;
            try
            {
                cmd = CreateCommand();
                cmd.CommandText = "SELECT CODE FROM KYC_CODES WHERE CODE=:PNCODE AND TYPE='11'";
                AddParameter(cmd, "PNCODE", scode);
                DataTable dt = GetDataTable(cmd);
                if (dt.Rows.Count > 0)
                {
                    sRet = dt.Rows[0]["CODE"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return sRet;
        }
        /// <summary>
        /// Unlike the state lookups, nothing is caught here. No matching row, or a NULL DES, comes
        /// back as an empty string.
        /// </summary>
        public static string GetValueByCode(string Type, string Code)
        {
            string sRet = "";
            DataTable Myrst = null;
            string sqlStr = string.Empty;
            IDbCommand cmd = CreateCommand();

            cmd = CreateCommand();
            cmd.CommandText = "select des from KYC_CODES where CODE = :PCODE AND TYPE=:PTYPE ";
            // The signature takes Type before Code, so callers must pass the type as the first
            // argument even though Code is bound first here.
            AddParameter(cmd, "PCODE", Code);
            AddParameter(cmd, "PTYPE", Type);
            Myrst = GetDataTable(cmd);
            if (Myrst.Rows.Count > 0)
                sRet = Myrst.Rows[0]["DES"].ToString();
            return sRet;
        }
        //function for update equity brokrage for individual client from rms software
        public static void updateEquityBrokrage(string ccode,
                                                double DELVFIX,
                                                double DELVMIN,
                                                double SQRFIX,
                                                double SQRMIN)
        {
            DataTable Myexch = null;
            string strSql = string.Empty;
            // Save brokrage details --->
            IDbCommand cmd = CreateCommand();
            cmd = CreateCommand();
            // count(*) always returns exactly one row, so Rows[0][0] can be read even for a client
            // with no slabs.
            cmd.CommandText = "select count(*) from SLABMAST where SLB_CLIENTCD = :PCODE ";
            AddParameter(cmd, "PCODE", ccode);
            Myexch = GetDataTable(cmd);
            // When the client already has any SLABMAST row, the method ends without writing. It
            // therefore only seeds slabs for a client that has none and never changes existing
            // ones.
            if (Convert.ToInt32(Myexch.Rows[0][0]) == 0)
            {
                cmd = null;
                cmd = CreateCommand();
                // The statement inserts 22 rows for eleven station codes: NN, NA, NW, NZ, BR, BO,
                // BW, BZ, MN, MA and MW. Each station gets a 'DL' row carrying DELVFIX and DELVMIN
                // and an 'NN' row carrying SQRFIX and SQRMIN. All rows share one validity range
                // and zero SHARERATE, FIXBROK_NEW and FIXMIN_NEW.
                strSql = "INSERT INTO SLABMAST\r\n ";
                strSql += " (SLB_STN,SLB_CLIENTCD,SLB_BROKTYPE,SLB_FIXEDBRK,SLB_MINBROK,DATEFR,DATETO,SHARERATE,FIXBROK_NEW,FIXMIN_NEW)\r\n ";
                // Each SELECT from DUAL yields one literal row, and UNION ALL keeps every one of
                // them. The whole set goes in as one INSERT ... SELECT statement, so the rows are
                // written together or the statement fails as a whole.
                strSql += " SELECT 'NN',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NN',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NA',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NA',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NW',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NW',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NZ',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'NZ',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BR',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BR',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BO',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BO',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BW',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BW',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BZ',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'BZ',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'MN',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'MN',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'MA',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'MA',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'MW',:PCODE,'DL',:PDELVFIX,:PDELVMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";
                strSql += " UNION ALL\r\n ";
                strSql += " SELECT 'MW',:PCODE,'NN',:PSQRFIX,:PSQRMIN,'01APR2000','31DEC2050',0,0,0 FROM DUAL\r\n ";

                cmd.CommandText = strSql;
                // Each placeholder name is added once, although :PCODE and the value placeholders
                // appear in many of the SELECTs.
                AddParameter(cmd, "PCODE", ccode);
                AddParameter(cmd, "PDELVMIN", DELVMIN, DbType.Double);
                AddParameter(cmd, "PDELVFIX", DELVFIX, DbType.Double);
                AddParameter(cmd, "PSQRFIX", SQRFIX, DbType.Double);
                AddParameter(cmd, "PSQRMIN", SQRMIN, DbType.Double);
                // Exceptions from the count or the insert are not caught here and reach the
                // caller.
                ExecuteNonQuery(cmd);
            }
        }
        //function for save equity derivative brokrage for individual client from rms software
        public static void updateEquityDerivativeBrokrage(string ccode, double FUTFIX, double FUTMIN, double FUTLOT, double OPTFIX, double OPTMIN, double OPTLOT, double FUTFIXNB, double FUTMINNB, double FUTLOTNB, double OPTFIXNB, double OPTMINNB, double OPTLOTNB)
        {
            DataTable Myexch = null;
            string strSql = string.Empty;
            IDbCommand cmd = CreateCommand();
             cmd = CreateCommand();
             // Applies the same gate as the equity writer, on FOBROKSLAB. Any existing row for the
             // client means nothing is inserted.
             cmd.CommandText = "select count(*) from FOBROKSLAB where SLB_CLIENTCD = :PCODE ";
             AddParameter(cmd, "PCODE", ccode);
             Myexch = GetDataTable(cmd);
             // count(*) returns one row, so reading Rows[0][0] holds even when the client is
             // unknown.
             if (Convert.ToInt32(Myexch.Rows[0][0]) == 0)
             {
                 cmd = null;
                 cmd = CreateCommand();
                 // Inserts 15 rows. NFO, BFO and MFO get three rows each built from the FUT* and
                 // OPT* values, and NCOM and BCOM get three rows each built from the values with
                 // the NB suffix. Every exchange receives an 'All Type' futures row plus OPTIDX
                 // and OPTSTK option rows, all with SLB_BROKTYPE 'NN'.
                 strSql = " INSERT INTO FOBROKSLAB\r\n ";
                 strSql += " (SLB_CLIENTCD,SLB_CONTRACT,SLB_BROKTYPE,FIXEDBROK,SLB_MINBROK,FIXMIN,BROKTYPE,SLBFROM,SLBTO,EXCHANGE,OPTIONEXPIRY,SHARERATE,FIXBROK_NEW,FIXMIN_NEW)\r\n ";
                 // Futures rows always get BROKTYPE 'Value'. FUTMIN fills both SLB_MINBROK and
                 // FIXMIN, and FUTFIX fills both FIXEDBROK and OPTIONEXPIRY.
                 strSql += " SELECT :PCODE,'All Type','NN',:PFUTFIX,:PFUTMIN,:PFUTMIN,'Value','01apr2000','31dec2050','NFO',:PFUTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 // Option rows choose BROKTYPE from the lot value. SIGN gives 0 only when POPTLOT
                 // is zero, so OPTLOT=0 yields 'Value', while OPTLOT=25 or any negative value
                 // yields 'Unit'. FIXMIN receives the lot value itself, and OPTIONEXPIRY repeats
                 // the fixed value.
                 strSql += " SELECT :PCODE,'OPTIDX','NN',:POPTFIX,:POPTMIN,:POPTLOT,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','NFO',:POPTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTSTK','NN',:POPTFIX,:POPTMIN,:POPTLOT,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','NFO',:POPTFIX,0,0,0 FROM DUAL \r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'All Type','NN',:PFUTFIX,:PFUTMIN,:PFUTMIN,'Value','01apr2000','31dec2050','BFO',:PFUTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTIDX','NN',:POPTFIX,:POPTMIN,:POPTLOT,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','BFO',:POPTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTSTK','NN',:POPTFIX,:POPTMIN,:POPTLOT,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','BFO',:POPTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'All Type','NN',:PFUTFIX,:PFUTMIN,:PFUTMIN,'Value','01apr2000','31dec2050','MFO',:PFUTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTIDX','NN',:POPTFIX,:POPTMIN,:POPTLOT,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','MFO',:POPTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTSTK','NN',:POPTFIX,:POPTMIN,:POPTLOT,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','MFO',:POPTFIX,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 // The NCOM and BCOM rows have the same shapes as the rows above but take their
                 // values from FUTFIXNB, FUTMINNB, OPTFIXNB, OPTMINNB and OPTLOTNB.
                 strSql += " SELECT :PCODE,'All Type','NN',:PFUTFIXNB,:PFUTMINNB,:PFUTMINNB,'Value','01apr2000','31dec2050','NCOM',:PFUTFIXNB,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTIDX','NN',:POPTFIXNB,:POPTMINNB,:POPTLOTNB,DECODE(SIGN(:POPTLOTNB),0,'Value','Unit'),'01apr2000','31dec2050','NCOM',:POPTFIXNB,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTSTK','NN',:POPTFIXNB,:POPTMINNB,:POPTLOTNB,DECODE(SIGN(:POPTLOTNB),0,'Value','Unit'),'01apr2000','31dec2050','NCOM',:POPTFIXNB,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'All Type','NN',:PFUTFIXNB,:PFUTMINNB,:PFUTMINNB,'Value','01apr2000','31dec2050','BCOM',:PFUTFIXNB,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTIDX','NN',:POPTFIXNB,:POPTMINNB,:POPTLOTNB,DECODE(SIGN(:POPTLOTNB),0,'Value','Unit'),'01apr2000','31dec2050','BCOM',:POPTFIXNB,0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTSTK','NN',:POPTFIXNB,:POPTMINNB,:POPTLOTNB,DECODE(SIGN(:POPTLOTNB),0,'Value','Unit'),'01apr2000','31dec2050','BCOM',:POPTFIXNB,0,0,0 FROM DUAL\r\n ";

                 cmd.CommandText = strSql;
                 // Each name is bound once and serves every SELECT that uses it. The futures lot
                 // arguments have no placeholder in the SQL, so they are not bound.
                 AddParameter(cmd, "PCODE", ccode);
                 AddParameter(cmd, "PFUTFIX", FUTFIX, DbType.Double);
                 AddParameter(cmd, "PFUTMIN", FUTMIN, DbType.Double);
                 AddParameter(cmd, "POPTFIX", OPTFIX, DbType.Double);
                 AddParameter(cmd, "POPTMIN", OPTMIN, DbType.Double);
                 AddParameter(cmd, "POPTLOT", OPTLOT, DbType.Double);
                 AddParameter(cmd, "PFUTFIXNB", FUTFIXNB, DbType.Double);
                 AddParameter(cmd, "PFUTMINNB", FUTMINNB, DbType.Double);
                 AddParameter(cmd, "POPTFIXNB", OPTFIXNB, DbType.Double);
                 AddParameter(cmd, "POPTMINNB", OPTMINNB, DbType.Double);
                 AddParameter(cmd, "POPTLOTNB", OPTLOTNB, DbType.Double);
                 // As in the equity writer, failures propagate to the caller rather than being
                 // shown here.
                 ExecuteNonQuery(cmd);
             }

        }

        //function for save currency brokrage for individual client from rms software
        public static void updateCurrencyBrokrage(string ccode, double NFIX, double NMIN, double NLOT, double OFIX, double OMIN, double OLOT)
        {
            DataTable Myexch = null;
            string strSql = string.Empty;
            IDbCommand cmd = CreateCommand();
             cmd = CreateCommand();
             // The currency slabs live in the CURR schema. The same count gate leaves clients that
             // already have rows untouched.
             cmd.CommandText = "select count(*) from CURR.CUBROKSLAB where SLB_CLIENTCD = :PCODE ";
             AddParameter(cmd, "PCODE", ccode);
             Myexch = GetDataTable(cmd);
             if (Convert.ToInt32(Myexch.Rows[0][0]) == 0)
             {
                 cmd = null;
                 cmd = CreateCommand();
                 // Inserts four rows: an 'AllTyp' row built from the N* values and an 'OPTCUR' row
                 // built from the O* values, each written once for NSE and once for BSE.
                 strSql = " INSERT INTO CURR.CUBROKSLAB\r\n ";
                 strSql += " (SLB_CLIENTCD,SLB_INSTRUMENT,SLB_BROKTYPE,FIXEDBROK,FIXMIN,OPTIONEXPIRY,BROKTYPE,SLBFROM,SLBTO,EXCHANGE,SHARERATE,FIXBROK_NEW,FIXMIN_NEW)\r\n ";
                 // The inner DECODE picks 'Value' when NLOT is zero and 'Unit' otherwise, and the
                 // outer DECODE uses that choice to fill FIXMIN. With NMIN=20 and NLOT=0 the row
                 // gets FIXMIN 20 and BROKTYPE 'Value'. With NLOT=5 it gets FIXMIN 5 and 'Unit'.
                 strSql += " SELECT :PCODE,'AllTyp','NN',:PNFIXBROK,DECODE(DECODE(SIGN(:PNLOT),0,'Value','Unit'),'Value',:PNMINBROK,:PNLOT),:PNOPTIONEXPIRY,DECODE(SIGN(:PNLOT),0,'Value','Unit'),'01apr2000','31dec2050','NSE',0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'AllTyp','NN',:PNFIXBROK,DECODE(DECODE(SIGN(:PNLOT),0,'Value','Unit'),'Value',:PNMINBROK,:PNLOT),:PNOPTIONEXPIRY,DECODE(SIGN(:PNLOT),0,'Value','Unit'),'01apr2000','31dec2050','BSE',0,0,0 FROM DUAL\r\n ";
                 strSql += "UNION ALL\r\n ";
                 // The OPTCUR rows apply the same lot rule with POLOT and POMINBROK. For example,
                 // OLOT=0 with OMIN=15 stores FIXMIN 15 as 'Value'.
                 strSql += "SELECT :PCODE,'OPTCUR','NN',:POFIXBROK,DECODE(DECODE(SIGN(:POLOT),0,'Value','Unit'),'Value',:POMINBROK,:POLOT),:POOPTIONEXPIRY,DECODE(SIGN(:POLOT),0,'Value','Unit'),'01apr2000','31dec2050','NSE',0,0,0 FROM DUAL\r\n ";
                 strSql += " UNION ALL\r\n ";
                 strSql += " SELECT :PCODE,'OPTCUR','NN',:POFIXBROK,DECODE(DECODE(SIGN(:POLOT),0,'Value','Unit'),'Value',:POMINBROK,:POLOT),:POOPTIONEXPIRY,DECODE(SIGN(:POLOT),0,'Value','Unit'),'01apr2000','31dec2050','BSE',0,0,0 FROM DUAL \r\n ";

                 cmd.CommandText = strSql;
                 AddParameter(cmd, "PCODE", ccode);
                 AddParameter(cmd, "PNFIXBROK", NFIX, DbType.Double);
                 AddParameter(cmd, "PNMINBROK", NMIN, DbType.Double);
                 // OPTIONEXPIRY is bound to NFIX, the same value as PNFIXBROK, so both columns
                 // carry the fixed brokerage. POOPTIONEXPIRY likewise repeats OFIX.
                 AddParameter(cmd, "PNOPTIONEXPIRY", NFIX, DbType.Double);
                 AddParameter(cmd, "PNLOT", NLOT, DbType.Double);
                 AddParameter(cmd, "POFIXBROK", OFIX, DbType.Double);
                 AddParameter(cmd, "POMINBROK", OMIN, DbType.Double);
                 AddParameter(cmd, "POOPTIONEXPIRY", OFIX, DbType.Double);
                 AddParameter(cmd, "POLOT", OLOT, DbType.Double);
                 // Database errors from either statement are not caught and reach the caller.
                 ExecuteNonQuery(cmd);
             }
        }      
    }

}
