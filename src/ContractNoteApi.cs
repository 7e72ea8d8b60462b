/*
 * Builds a contract-note data set for one party and one trading day, then shows one chosen table
 * from it in a grid. The constructor checks the database before the form is used. The Submit
 * handler passes the three text boxes to GetDataAPIContractNote and binds whatever comes back.
 * That method runs sixty-five Oracle queries in a fixed order, each through
 * GlobalFunctions.CreateCommand and GlobalFunctions.GetDataTable, and appends every result to one
 * DataSet, so a table's position in the set is its only identity. Only after every query has run
 * does it read the table number and return that single table, or show a message and return null
 * when the number is out of range.
 */
using System;
using System.Data;
using System.Windows.Forms;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Utility
{
    public partial class ContractNoteApi : Form
    {
        /// <summary>
        /// Creates the controls first, so the form is fully built before the database is probed. If
        /// GlobalFunctions.IsDatabaseActive returns false, the user is told and the application is
        /// asked to close.
        /// </summary>
        public ContractNoteApi()
        {
            InitializeComponent();
            // The check runs once, at construction. Later clicks of Submit query without checking
            // again, so a database that goes down afterwards surfaces only through the query calls
            // themselves.
            if (!GlobalFunctions.IsDatabaseActive())
            {
                MessageBox.Show("Database Not Running");

                // Application.Exit signals the message loops to close rather than throwing.
                // Control therefore comes back here, and the constructor still finishes and hands
                // a form object to its caller; the return only ends the constructor early.
                Application.Exit();
                return;
            }
        }

        #region Private variables

        /// <summary>
        /// Controls created and placed by InitializeComponent. txtcode holds the party code,
        /// txtdate holds the trade date as DD-MM-YYYY text, txtTable holds the zero-based index of
        /// the result table to show, and datagrdReport displays that table.
        /// </summary>
        private Label Code;
        private TextBox txtcode;
        private Label label2;
        private TextBox txtdate;
        private Label label3;
        private TextBox txtTable;
        private Button btnSubmit;
        private DataGridView datagrdReport;

        #endregion
        /// <summary>
        /// Runs on every Submit click. All sixty-five queries are executed each time, whatever
        /// table number is entered, and the chosen table replaces whatever the grid showed before.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Raw text is passed in unchanged. The method itself turns nulls into empty text,
            // escapes quotes in the code and date, and validates the table number, so the result
            // can be null.
            DataTable dt1 = GetDataAPIContractNote(txtcode.Text, txtdate.Text, txtTable.Text);
            // When the table number was rejected, the result is null and assigning it clears the
            // grid's binding, so the grid is left empty after the message box closes.
            datagrdReport.DataSource = dt1;
        }

        /// <summary>
        /// Runs every query for the party code and day, collects the results in call order, then
        /// returns the one table whose index is tableNo. Code and date are joined straight into the
        /// SQL text as Oracle string literals, while tableNo never reaches SQL. The work and the
        /// database round trips are the same whichever table is asked for, because tableNo is
        /// checked only after the last query.
        /// </summary>
        public DataTable GetDataAPIContractNote(string Code,string date,string tableNo)
        {
            // Doubling each single quote keeps the value inside its quoted SQL literal: a code of
            // AB'C becomes AB''C, which Oracle reads back as AB'C. A null argument becomes an
            // empty string first, so Replace always has a string to act on.
            Code = (Code ?? "").Replace("'", "''");
            // The date must be day-month-year text with dashes and a four-digit year, because
            // every query that uses it wraps it in TO_DATE with that mask. Oracle raises an error
            // for text that does not fit the mask, so a bad date fails at the first query, the
            // count.
            date = (date ?? "").Replace("'", "''");

            #region Declarations
            // cmd and masterlst1 are reused by every region below. Each region gets a fresh
            // command from GlobalFunctions.CreateCommand, sets its text, turns it into a DataTable
            // through GlobalFunctions.GetDataTable, and appends that table to masterDs.
            IDbCommand cmd;
            DataTable masterlst1;
            // Tables are appended in call order, and that order is the contract with callers.
            // Regions #1 to #62 land at their number minus one, so region #4 is index 3. The two
            // unnumbered regions land at 62 and 63, and region #64 lands at 64. Inserting,
            // removing or reordering any region shifts every later index.
            DataSet masterDs = new DataSet();
            cmd = null;
            #endregion

            #region logic Building



            #region ObtainRecords  #1 Count(*) FROM
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 0. It always returns exactly one row holding one number: the count of contract
            // rows in PARTYCONT_NEW for the party and day. The count is 0 when there are none.
            cmd.CommandText = "SELECT COUNT(*) FROM SYSADM.PARTYCONT_NEW WHERE PDATE=TO_DATE('" + date + "','DD-MM-YYYY')  AND PARTY_CD = '" + Code + "' ";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion

            #region ObtainRecords #2 PARTYCONT_NEW
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 1. These are the contract numbers for the same party and day, with PARTY_CD
            // renamed PAR_CODE. The filter matches the count above, so this table's row count
            // equals the number at index 0, and it is empty when that number is 0.
            cmd.CommandText = "SELECT PARTY_CD PAR_CODE,CONTNO FROM SYSADM.PARTYCONT_NEW WHERE PDATE = TO_DATE('" + date + "','DD-MM-YYYY')  AND PARTY_CD = '" + Code + "' ";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            cmd = null;
            #endregion

            #region ObtainRecords #3  select b.add1,b.add2,b.add3,b.add4,b.phnos,b.fax
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 2, the branch letterhead. The branch is the party's branchind from partymst,
            // or HO when that column is null. If the code is not in partymst, the subquery yields
            // no row, nothing matches, and the table is empty. statemst is outer-joined, so a
            // branch with no state still returns, with GSTIN falling back to PARAMETERS.GSTIN.
            // PARAMETERS is cross-joined, giving one row per PARAMETERS row.
            cmd.CommandText = "select b.add1,b.add2,b.add3,b.add4,b.phnos,b.fax,NVL(STATE_GSTIN,P.GSTIN) STGSTIN,p.CORPORATE_OFFICE from SYSADM.branchmst b, SYSADM.statemst s, SYSADM.PARAMETERS P where b.stcode = s.STATEID(+) and b.code = (select NVL(branchind, 'HO') from SYSADM.partymst where par_code = '" + Code + "' )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #4   SELECT EXC,orderno,order_time
            // Index 3, the trade lines. The outer SELECT reads a UNION ALL of three branches: cash
            // trades from SYSADM.TRNMAST, FO trades, and currency trades, the last two read over
            // the database link. Each branch must give the same twenty-five columns in the same
            // order. For that reason the FO and currency branches fill ISINCD, MTFFLAG, setttyp,
            // nsesettno and settno with '' and the pay dates with to_date(null). A new column has
            // to be added to every branch. The outer SELECT adds BUYSALE_NEW as INITCAP(BUYSALE),
            // so SELL becomes Sell.
            cmd = null;
            // In the cash branch, EXC comes from the settlement number's first letter: M gives
            // 'MCX CM', and any other letter L gives L followed by 'SE CM', so N gives 'NSE CM'.
            // BUYSALE is SELL for a negative quantity and BUY otherwise, zero included. TOTAL is
            // 0-(qty*rate), so 10 at 100 gives -1000. Rows appear only when partycont_NEW has a
            // row for the party and trade date and settfile has the settlement. Type C trades, the
            // three listed settlements and the listed second letters are left out.
            cmd = GlobalFunctions.CreateCommand();
            // The FO query runs twice: once for statuses 11, 12, AS, CL and EX with the real trade
            // time, and once for BF and CF with TRADESTATUS in the trade_time column. Futures
            // SECNAME is the symbol plus the expiry as DDMONYYYY; options also append strike and
            // option type. FO TOTAL is 0-qty*price*multiplier, with a missing multiplier taken as
            // 1. Currency prices and TOTAL are scaled by ref_price (missing taken as 1) and
            // rounded to four places, and a missing MULTIPLIER makes TOTAL 0. In FO and currency
            // rows, zero quantity reads SELL.
            cmd.CommandText = $" SELECT EXC,orderno,order_time,tradeno, trade_time,CONTNO,gstbillno, SECNAME,  BUYSALE,TRN_QTY,TRADEPRICE,TOTAL,TRN_BROK,CLOSPRICE,USERID,CTCLID,ISINCD,  MTFFLAG,INITCAP(BUYSALE) BUYSALE_NEW,setttyp,nsesettno,payindate,payoutdate,  settno,NETPRICE,BROKROUND  FROM ( SELECT EXC,ORDERNO,order_time,tradeno,   trade_time,CONTNO,gstbillno, SECNAME,BUYSALE,TO_NUMBER(TRN_QTY) TRN_QTY,  TRADEPRICE,TOTAL,TRN_BROK,0 CLOSPRICE,USERID,CTCLID,ISINCODE ISINCD,MTFFLAG,  setttyp,nsesettno,payindate,payoutdate,settno,NETPRICE,BROKROUND  FROM ( SELECT  DECODE(substr(TRN_SETTNO,1,1),'M',substr(TRN_SETTNO,1,1)||'CX CM',  substr(TRN_SETTNO,1,1)||'SE CM') EXC,billno, contno,pt.gstbillno, pdate,   par_code,   TRN_SETTNO,  to_char(trn_trdno) tradeno, SUBSTR(trn_ordno,1,20)   orderno,trn_ordtime order_time, trn_time trade_time,   INITCAP(S.SH_NAME)||'-'||'('||S.ISINCODE||')' secname, decode(sign(TRN_QTY),-1,  'SELL','BUY') AS buysale,DECODE(NVL(TRN_BROKTYPE,'NN'),'NN','J','D') AS TYPE,   T.TRN_QTY AS trn_QTY,TRN_MKTRATE AS tradeprice,0-(TRN_QTY*TRN_MKTRATE) total,  TRN_BROK,TRN_USERID USERID,TRN_CTCLID CTCLID,s.ISINCODE  ,DECODE(NVL(FUND_FLAG,  'N'),'Y','M',DECODE(NVL(TRN_BROKTYPE,'NN'),'NN','','D')) AS MTFFLAG,st.SETTDES   setttyp,sf.nsesettno,sf.payindate,sf.payoutdate,t.TRN_SETTNO settno,TRN_NETRATE   NETPRICE,BROKROUND FROM  SYSADM.TRNMAST t,SYSADM.SHAREMST s, SYSADM.partymst,   SYSADM.delv100 d, SYSADM.partycont_NEW pt,SYSADM.SETTLETYPE st,SYSADM.SETTfile   sf WHERE T.TRN_SETTNO=D.SETTNO(+) AND  par_code = t.trn_clientcd And   t.TRN_SCRIP = s.SH_CODE And pt.party_cd = trn_clientcd and pdate=trn_date and   d.clientcd(+)= t.trn_clientcd and trn_trntype != 'C'  and sf.settno =   t.TRN_SETTNO    and st.station(+) = substr(t.TRN_SETTNO,1,1) and st.setttype(+)   = substr(t.TRN_SETTNO,2,1) and sf.settno = t.TRN_SETTNO  AND   TRN_DATE=to_date('" + date + "','dd-mm-yyyy') and par_code='" + Code + "' and   T.TRN_SETTNO NOT IN ('NNRIHT','NNSPLT','NNBONS') AND  substr(t.TRN_SETTNO,2,1)   NOT IN ('J','F','I','C','V','L','Z')  ) union all  SELECT EXC,orderno,  order_time,tradeno, trade_time,CONTNO,gstbillno, SECNAME,BUYSALE,  TO_NUMBER(TRN_QTY) TRN_QTY,TRADEPRICE,TOTAL,TRN_BROK,CLOSPRICE,USERID,CTCLID,''   ISINCD,'' MTFFLAG,''setttyp,'' nsesettno,to_date(null) payindate,to_date(null)   payoutdate,'' settno,NETPRICE,BROKROUND  FROM ( select DECODE(F.EXCHANGE,'BCOM',  'BSECOMM','NCOM','NSECOMM','MCXCO','MCX','NCDEX','NCDEX','ICEX','ICEX',  DECODE(SUBSTR(NVL(F.EXCHANGE,'N'),1,1),'M',SUBSTR(NVL(F.EXCHANGE,'N'),1,  1)||'CX FO',SUBSTR(NVL(F.EXCHANGE,'N'),1,1)||'SE FO')) EXC,SUBSTR(orderno,1,  20) orderno,order_time,to_char(tradeno) tradeno, trade_time,CONTNO,fp.gstbillno,    DECODE(SUBSTR(INSTRUMENT_TYPE,1,3),'FUT',F.SYMBOL||TO_CHAR(F.EXPIRYDATE,  'DDMONYYYY'),F.SYMBOL||TO_CHAR(F.EXPIRYDATE,  'DDMONYYYY')||F.STRIKEPRICE||F.OPTIONTYPE) SECNAME,  decode(sign(trn_qty),1,  'BUY','SELL') as BUYSALE,TRN_QTY,TRADEPRICE,  0-TRN_QTY*TRADEPRICE*nvl(FMULTIPLIER,1) TOTAL,TRN_BROK,NVL(CLOSPRICE,0)   CLOSPRICE,F.USERID,TRN_CTCLID CTCLID,NETPRICE,BROKROUND FROM    SYSADM.FOTRNMAST@SISLDATA  f,  SYSADM.partymst@SISLDATA  p,    SYSADM.partycont_NEW FP, SYSADM.FODAILYPRICE@SISLDATA  F1 where   f.clientcode=p.par_code  and pdate=trade_date and pdate=to_date('" + date + "',  'dd-mm-yyyy') AND  F1.WDATE(+)=to_date('" + date + "','dd-mm-yyyy') AND   F1.CONTNAME(+)=F.SECURITYNAME AND nvl(F1.STRIKEPRICE(+),0)=nvl(F.STRIKEPRICE,0)     and decode(substr(instrument_type,1,3),'FUT','FX',  f.optiontype)=decode(substr(instrument_type,1,3),'FUT','FX',F1.optiontype(+))    AND NVL(F1.EXCHANGE(+),'NFO')=NVL(F.EXCHANGE,'NFO') AND par_code=party_cd AND   TRADESTATUS IN ('11','12','AS','CL','EX') and par_code = '" + Code + "'    union all   select  DECODE(F.EXCHANGE,'BCOM','BSECOMM','NCOM','NSECOMM','MCXCO','MCX',  'NCDEX','NCDEX','ICEX','ICEX',DECODE(SUBSTR(NVL(F.EXCHANGE,'N'),1,1),'M',  substr(NVL(F.EXCHANGE,'N'),1,1)||'SEI FO',SUBSTR(NVL(F.EXCHANGE,'N'),1,  1)||'SE FO')) EXC,SUBSTR(orderno,1,20) orderno,order_time,to_char(tradeno)  tradeno, TRADESTATUS,CONTNO,fp.gstbillno,  DECODE(SUBSTR(INSTRUMENT_TYPE,1,3),  'FUT',F.SYMBOL||TO_CHAR(F.EXPIRYDATE,'DDMONYYYY'),  F.SYMBOL||TO_CHAR(F.EXPIRYDATE,'DDMONYYYY')||F.STRIKEPRICE||F.OPTIONTYPE)   SECNAME,  decode(sign(trn_qty),1,'BUY','SELL') as BUYSALE,TRN_QTY,TRADEPRICE,  0-TRN_QTY*TRADEPRICE*nvl(FMULTIPLIER,1) TOTAL,TRN_BROK,NVL(CLOSPRICE,0)   CLOSPRICE,F.USERID,TRN_CTCLID CTCLID,NETPRICE,BROKROUND FROM    SYSADM.FOTRNMAST@SISLDATA  f, SYSADM.partymst@SISLDATA  p,SYSADM.partycont_NEW   FP, SYSADM.FODAILYPRICE@SISLDATA F1 where f.clientcode=p.par_code  and   pdate=trade_date and pdate=to_date('" + date + "','dd-mm-yyyy') AND    F1.WDATE(+)=to_date('" + date + "','dd-mm-yyyy') AND   F1.CONTNAME(+)=F.SECURITYNAME AND nvl(F1.STRIKEPRICE(+),0)=nvl(F.STRIKEPRICE,0)     and decode(substr(instrument_type,1,3),'FUT','FX',  f.optiontype)=decode(substr(instrument_type,1,3),'FUT','FX',F1.optiontype(+))    AND NVL(F1.EXCHANGE(+),'NFO')=NVL(F.EXCHANGE,'NFO') AND par_code=party_cd AND   TRADESTATUS IN ('BF','CF') and par_code = '" + Code + "'    )  union all  SELECT EXC,  orderno,order_time,tradeno, trade_time,CONTNO,gstbillno, SECNAME,BUYSALE,  TRN_QTY,TRADEPRICE,TOTAL,TRN_BROK,CLOSPRICE,USERID ,CTCLID,'' ISINCD,'' MTFFLAG,  ''setttyp,'' nsesettno,to_date(null) payindate,to_date(null) payoutdate,''   settno,NETPRICE,BROKROUND FROM (select DECODE(SUBSTR(NVL(F.EXCHANGE,'N'),1,1),  'M',substr(NVL(F.EXCHANGE,'N'),1,1)||'SEI CD',SUBSTR(NVL(F.EXCHANGE,'N'),1,  1)||'SE CD') EXC,SUBSTR(orderno,1,20) orderno,order_time,to_char(tradeno)   tradeno, trade_time,CONTNO,fp.gstbillno, DECODE(SUBSTR(INSTRUMENT_TYPE,1,3),  'FUT',F.SYMBOL||TO_CHAR(F.EXPIRYDATE,'DDMONYYYY'),  F.SYMBOL||TO_CHAR(F.EXPIRYDATE,'DDMONYYYY')||F.STRIKEPRICE||F.OPTIONTYPE)   SECNAME, decode(sign(trn_qty),1,'BUY','SELL') as BUYSALE,TRN_QTY,  round(TRADEPRICE*nvl(ref_price,1),4) TRADEPRICE,  0-round(TRN_QTY*TRADEPRICE*nvl(MULTIPLIER,0)*nvl(ref_price,1),4) TOTAL,TRN_BROK,  round(NVL(CLOSPRICE,0)*nvl(ref_price,1),4) CLOSPRICE,F.USERID,ctclid,NETPRICE,  BROKROUND  FROM CURR.cutrnmast@SISLDATA f,CURR.cupartymst@SISLDATA p,  SYSADM.partycont_NEW FP , CURR.CUDAILYPRICE@SISLDATA F1 where   f.clientcode=p.par_code  and pdate=trade_date and pdate=to_date('" + date + "',  'dd-mm-yyyy') AND   F1.WDATE(+)=to_date('" + date + "','dd-mm-yyyy') AND   F1.CONTNAME(+)=F.SECURITYNAME AND nvl(F1.STRIKEPRICE(+),0)=nvl(F.STRIKEPRICE,0)     and decode(substr(instrument_type,1,3),'FUT','FX',  f.optiontype)=decode(substr(instrument_type,1,3),'FUT','FX',F1.optiontype(+))    AND F1.EXCHANGE(+)=F.EXCHANGE AND par_code=party_cd AND TRADESTATUS NOT IN   ('BF','CF') and par_code = '" + Code + "'    union all select   DECODE(SUBSTR(NVL(F.EXCHANGE,'N'),1,1),'M',substr(NVL(F.EXCHANGE,'N'),1,  1)||'SEI CD',SUBSTR(NVL(F.EXCHANGE,'N'),1,1)||'SE CD') EXC,SUBSTR(orderno,1,20)   orderno,order_time,to_char(tradeno) tradeno, TRADESTATUS,CONTNO,fp.gstbillno,    DECODE(SUBSTR(INSTRUMENT_TYPE,1,3),'FUT',F.SYMBOL||TO_CHAR(F.EXPIRYDATE,  'DDMONYYYY'),F.SYMBOL||TO_CHAR(F.EXPIRYDATE,  'DDMONYYYY')||F.STRIKEPRICE||F.OPTIONTYPE) SECNAME,  decode(sign(trn_qty),1,  'BUY','SELL') as BUYSALE,TRN_QTY,round(TRADEPRICE*nvl(ref_price,1),4)   TRADEPRICE,0-round(TRN_QTY*TRADEPRICE*nvl(MULTIPLIER,0)*nvl(ref_price,1),4)   TOTAL,TRN_BROK,NVL(CLOSPRICE,0) CLOSPRICE,F.USERID,ctclid,NETPRICE,BROKROUND    FROM CURR.cutrnmast@SISLDATA f,CURR.cupartymst@SISLDATA p,SYSADM.partycont_NEW   FP,CURR.CUDAILYPRICE@SISLDATA F1 where f.clientcode=p.par_code  and   pdate=trade_date and pdate=to_date('" + date + "','dd-mm-yyyy') AND     F1.WDATE(+)=to_date('" + date + "','dd-mm-yyyy') AND   F1.CONTNAME(+)=F.SECURITYNAME AND nvl(F1.STRIKEPRICE(+),0)=nvl(F.STRIKEPRICE,0)     and decode(substr(instrument_type,1,3),'FUT','FX',  f.optiontype)=decode(substr(instrument_type,1,3),'FUT','FX',F1.optiontype(+))    AND F1.EXCHANGE(+)=F.EXCHANGE AND par_code=party_cd AND TRADESTATUS IN ('BF',  'CF') and par_code = '" + Code + "'     ) ) ORDER BY EXC,settno,SECNAME,  decode(trade_time,'BF','000BF',TRADE_TIME) ";
            // Closing price comes from the day's price row, matched on contract, strike (null as
            // 0), exchange, and option type. For futures both sides compare as FX, so option type
            // is ignored. CLOSPRICE is 0 when nothing matches. The ORDER BY sorts by EXC, then
            // settno, where non-cash rows carry null and so sort last, then SECNAME. Within that,
            // a trade_time of BF becomes 000BF so those rows sort ahead of ordinary times, while
            // CF is left as it is.
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #5  select * from SYSADM.para
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 4 holds the whole para table, unfiltered. The same query runs again at index
            // 62, so both positions hold the same rows.
            cmd.CommandText = $"select * from SYSADM.para";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #6  SELECT * FROM SYSADM.STNMAST
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 5 holds the STNMAST rows whose stn_code is 'M'. It is empty if that code is
            // missing.
            cmd.CommandText = $"SELECT * FROM SYSADM.STNMAST where stn_code = 'M'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #7  SELECT * FROM SYSADM.PARA_FIXES@SISLDATA WHERE EXCHANGE='BFO'
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 6 holds PARA_FIXES rows for exchange 'BFO', read over the database link. The
            // next two regions read the local PARA_FIXES for other exchanges.
            cmd.CommandText = $"SELECT * FROM SYSADM.PARA_FIXES@SISLDATA WHERE EXCHANGE='BFO'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #8  SELECT * FROM SYSADM.PARA_FIXES WHERE EXCHANGE='NCOM'
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 7 holds the local PARA_FIXES rows for exchange 'NCOM'.
            cmd.CommandText = $"SELECT * FROM SYSADM.PARA_FIXES WHERE EXCHANGE='NCOM'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #9  SELECT * FROM SYSADM.PARA_FIXES
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 8 holds the local PARA_FIXES rows for exchange 'BCOM'.
            cmd.CommandText = $"SELECT * FROM SYSADM.PARA_FIXES WHERE EXCHANGE='BCOM'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #10  SELECT * FROM SYSADM.STNMAST
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 9 holds the STNMAST rows whose stn_code is 'B'.
            cmd.CommandText = $"SELECT * FROM SYSADM.STNMAST where stn_code = 'B'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #11  SELECT * FROM SYSADM.STNMAST
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 10 holds the STNMAST rows whose stn_code is 'N'. Indexes 5, 9 and 10 differ
            // only in this code.
            cmd.CommandText = $"SELECT * FROM SYSADM.STNMAST where stn_code = 'N'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #12 select * from SYSADM.settfile where periodfrom=to_date('" + date + "','dd-mm-yyyy')
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 11 holds local settfile rows whose period starts exactly on the given day and
            // whose settlement number begins NN. It is not filtered by party, so it lists every
            // such settlement.
            cmd.CommandText = "select * from SYSADM.settfile where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'NN%'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #13   select * from SYSADM.settfile@SISLDATA 
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 12 holds settfile rows read over the link, with the period starting on the day
            // and the settlement number beginning BR.
            cmd.CommandText = "select * from SYSADM.settfile@SISLDATA where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'BR%'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #14 select * from SYSADM.settfile@SISLDATA where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'BR%'";
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 13 runs the same query as index 12 and gives an identical second table.
            // Removing either one would shift every later index down by one.
            cmd.CommandText = "select * from SYSADM.settfile@SISLDATA where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'BR%'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #15   select * from SYSADM.settfile where periodfrom=to_date('" + date + "','dd-mm-yyyy')
            cmd = null; 
            cmd = GlobalFunctions.CreateCommand();
            // Index 14 holds local settfile rows for the day whose settlement number begins MN.
            cmd.CommandText = "select * from SYSADM.settfile where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'MN%'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #16 select TO_CHAR(BILLDATE,'DD-MM-YYYY') BILLDATE
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 15 holds the BILLDATE of every FOBILL row billed on the day, formatted back to
            // DD-MM-YYYY text. There is no party filter, so there is one row per bill of any
            // client.
            cmd.CommandText = "select TO_CHAR(BILLDATE,'DD-MM-YYYY') BILLDATE from SYSADM.FOBILL@SISLDATA where BDATE = to_date('"+date+"','dd-mm-yyyy')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #17   select * from SYSADM.settfile where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'NG%'";
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 16 holds local settfile rows for the day whose settlement number begins NG.
            cmd.CommandText = "select * from SYSADM.settfile where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'NG%'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #18   select * from SYSADM.settfile@SISLDATA 
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 17 holds settfile rows read over the link for the day whose settlement number
            // begins BG.
            cmd.CommandText = "select * from SYSADM.settfile@SISLDATA where periodfrom=to_date('" + date + "','dd-mm-yyyy') and settno like 'BG%'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #19    SELECT par_name,par_add1,par_add2,par_add3,par_add4,city,state,itaxno
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 18 holds the party master details: name, address lines, city, state, tax and
            // registration numbers, PIN code and mobile numbers. It has one row when the code
            // exists and none otherwise.
            cmd.CommandText = "SELECT par_name,par_add1,par_add2,par_add3,par_add4,city,state,itaxno,par_code,shortnm,gststatecode,GSTREGNO,pINCode,MAPIN,MOBILENOS FROM SYSADM.PARTYMST WHERE PAR_CODE = '"+ Code + "'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #20  SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='NSE'
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 19 holds COSEBIREGNNO and NSETRDID from CUPARA for exchange 'NSE'. Indexes 19
            // to 22 repeat this query for 'NSE', 'BSE', 'MCX' and 'USE' in that order.
            cmd.CommandText = "SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='NSE'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #21  SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='BSE'
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 20 is the CUPARA row for 'BSE'.
            cmd.CommandText = "SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='BSE'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #22  SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='MCX'
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 21 is the CUPARA row for 'MCX'.
            cmd.CommandText = "SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='MCX'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #23  SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='USE'
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 22 is the CUPARA row for 'USE'.
            cmd.CommandText = "SELECT COSEBIREGNNO,NSETRDID FROM CURR.CUPARA@SISLDATA WHERE EXCHANGE='USE'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #24  SELECT a.name||'/'||a.code FROM SYSADM.gststatemst a,SYSADM.para b
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 23 returns gststatemst name and code joined by a slash. para is cross-joined
            // without a join condition, so the matching state row appears once per para row.
            cmd.CommandText = "SELECT a.name||'/'||a.code  FROM SYSADM.gststatemst a,SYSADM.para b  WHERE a.code  = NVL('08',b.def_stcode)";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #25 select TO_DATE('" + date + "','DD-MM-YYYY')-TO_DATE(CLEARING_STARTDATE)
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 24. The first column is the given date minus CLEARING_STARTDATE in days, so a
            // start ten days earlier gives 10, a later start gives a negative number, and a null
            // start gives null. It has no alias, so read it by position. Clearing house and
            // parameter default to 'NSE' and 'Parameter2' when null.
            cmd.CommandText = "select TO_DATE('" + date + "','DD-MM-YYYY')-TO_DATE(CLEARING_STARTDATE) ,NVL(CLEARING_HOUSE,'NSE') CL_HOUSE,NVL(CLEARING_PARAMETER,'Parameter2') CL_parameter from SYSADM.PARAMETERS";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #26 select TO_DATE('" + date + "','DD-MM-YYYY')-TO_DATE(CLEARING_STARTDATE)
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 25 runs the same query as index 24 and yields a duplicate table. Callers must
            // count it when locating later tables.
            cmd.CommandText = "select TO_DATE('" + date + "','DD-MM-YYYY')-TO_DATE(CLEARING_STARTDATE) ,NVL(CLEARING_HOUSE,'NSE') CL_HOUSE,NVL(CLEARING_PARAMETER,'Parameter2') CL_parameter from SYSADM.PARAMETERS";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #27  SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 from SYSADM.trnmast
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 26, the cash N summary. SALEV and PURV are negated sell and buy values. For
            // example, sell 10 at 100 with brokerage 5 and buy 4 at 50 with brokerage 2 give SALEV
            // -1000, PURV -200, VAL 0-((-1000+5)-(-200-2)) = 793, and VAL1 1000-200 = 800. There
            // is always one row. With no trades VAL is 0 and VAL1 is null.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM ( SELECT SUM(DECODE(SIGN(TRN_QTY),-1,(0-(ABS(TRN_QTY)*TRN_MKTRATE)),0)) SALEV,SUM(DECODE(SIGN(TRN_QTY),1,(0-(ABS(TRN_QTY)*TRN_MKTRATE)),0)) PURV, SUM(DECODE(SIGN(TRN_QTY),-1,(TRN_BROK),0)) SALEBROK ,SUM(DECODE(SIGN(TRN_QTY),1,(TRN_BROK),0)) PURBROK  from  SYSADM.trnmast where trn_clientcd='" + Code + "' and trn_date=TO_DATE('" + date + "','DD-MM-YYYY')  and TRN_SETTNO like 'N%'  AND NVL(TRN_TRNTYPE,'X') !='C' and TRN_SETTNO NOT IN ('NNRIHT','NNSPLT','NNBONS') AND substr(TRN_SETTNO,2,1) NOT IN ('J','F','I','C','V','L')    and SUBSTR(TRN_SETTNO,1,2)<>'NZ' and SUBSTR(TRN_SETTNO,1,2)<>'NE' )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #28 SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 27 makes the same calculation over the link's trnmast for settlements
            // beginning B. It excludes second letter Z and the BE prefix as well as the usual
            // list.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM ( SELECT SUM(DECODE(SIGN(TRN_QTY),-1,(0-(ABS(TRN_QTY)*TRN_MKTRATE)),0)) SALEV,SUM(DECODE(SIGN(TRN_QTY),1,(0-(ABS(TRN_QTY)*TRN_MKTRATE)),0)) PURV, SUM(DECODE(SIGN(TRN_QTY),-1,(TRN_BROK),0)) SALEBROK ,SUM(DECODE(SIGN(TRN_QTY),1,(TRN_BROK),0)) PURBROK  from  SYSADM.trnmast@SISLDATA where trn_clientcd='" + Code + "' and trn_date=TO_DATE('" + date + "','DD-MM-YYYY')  and TRN_SETTNO like 'B%' AND NVL(TRN_TRNTYPE,'X') !='C' and TRN_SETTNO NOT IN ('NNRIHT','NNSPLT','NNBONS') AND substr(TRN_SETTNO,2,1) NOT IN ('J','F','I','C','V','L')   and substr(TRN_SETTNO,2,1)<>'Z' and SUBSTR(TRN_SETTNO,1,2)<>'BE' )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #29  SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 28 makes the same calculation over local trnmast for settlements beginning M,
            // leaving out the ME prefix.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRN_MKTRATE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRN_MKTRATE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.trnmast where trn_clientcd = '" + Code + "' and trn_date = TO_DATE('"+date+"', 'DD-MM-YYYY')  and TRN_SETTNO like 'M%'  AND NVL(TRN_TRNTYPE, 'X') != 'C' and TRN_SETTNO NOT IN('NNRIHT', 'NNSPLT', 'NNBONS') AND substr(TRN_SETTNO, 2, 1) NOT IN('J', 'F', 'I', 'C', 'V', 'L')    and SUBSTR(TRN_SETTNO, 1, 2) <> 'NZ' and SUBSTR(TRN_SETTNO, 1, 2) <> 'ME' )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #30
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 29 applies the same VAL and VAL1 formula to FOTRNMAST over the link, using
            // TRADEPRICE and counting a null exchange as NFO. Indexes 29 to 39 differ only in the
            // exchange: NFO, BFO, MFO, NCOM, MCXCO, NCDEX, ICEX, NSE, MCX, USE, BSE. Every trade
            // status is included, and each returns exactly one row.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'NFO')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #31
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 30 is for 'BFO'. A trade with a null exchange is never counted here, because
            // nvl turns it into 'NFO'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'BFO')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #32
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 31 holds the same sums for trades whose exchange is 'MFO'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'MFO')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #33
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 32 holds the same sums for trades whose exchange is 'NCOM'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'NCOM')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #34
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 33 holds the same sums for trades whose exchange is 'MCXCO'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'MCXCO')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #35
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 34 holds the same sums for trades whose exchange is 'NCDEX'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'NCDEX')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #36
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 35 holds the same sums for trades whose exchange is 'ICEX'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'ICEX')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #37
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 36 holds the same sums for FOTRNMAST rows whose exchange is 'NSE'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'NSE')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #38
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 37 holds the same sums for FOTRNMAST rows whose exchange is 'MCX'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'MCX')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #39
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 38 holds the same sums for FOTRNMAST rows whose exchange is 'USE'.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'USE')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #40
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 39 holds the same sums for FOTRNMAST rows whose exchange is 'BSE'. It is the
            // last of the one-row exchange summaries.
            cmd.CommandText = "SELECT 0-NVL(((SALEV+SALEBROK)-(PURV-PURBROK)),0) VAL,(ABS(SALEV)-ABS(PURV)) VAL1 FROM (SELECT SUM(DECODE(SIGN(TRN_QTY), -1, (0 - (ABS(TRN_QTY) * TRADEPRICE)),0)) SALEV, SUM(DECODE(SIGN(TRN_QTY), 1, (0 - (ABS(TRN_QTY) * TRADEPRICE)), 0)) PURV,SUM(DECODE(SIGN(TRN_QTY), -1, (TRN_BROK), 0)) SALEBROK, SUM(DECODE(SIGN(TRN_QTY), 1,(TRN_BROK), 0)) PURBROK  from SYSADM.FOTRNMAST @SISLDATA where clientcOdE = '" + Code + "' and trADE_date = TO_DATE('" + date + "', 'DD-MM-YYYY')  and nvl(exchange, 'NFO') = 'BSE')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #41
            // Index 40, the cash bill summary for settlements beginning N that start on the day,
            // taken from delv100 and grouped by the settlement's first letter. It returns one row,
            // or none when the party has no delv100 rows in those settlements. Charges are negated
            // sums, OTH_LEV is the negated total of NSETAX, stamp duty and STAX_NSETAX, and
            // NET_TAXABLE adds TOTAL_CHRG to the four GST columns.
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // When the summed STTAMT is zero, STT is replaced by -TOTALSTT from the STT files, and
            // NET subtracts that TOTALSTT from BALANCE. A negative NET is written as its absolute
            // value in parentheses. For example, BALANCE -500 with TOTALSTT 20 gives (520), while
            // BALANCE 300 with STTAMT 12 gives NET 300 and STT -12. The first DECODE result is
            // text, so NET comes back as text in both cases.
            cmd.CommandText = " SELECT EXC,DECODE(SIGN(BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0)),-1,  '('||ABS(BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0))||')',  (BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0))) NET, STAX,BROK,NSETAX,  STAMP,GROSS,DECODE(SIGN(NVL(STT,0)),0,0-NVL(TOTALSTT,0),NVL(STT,0)) STT,TAX1,  TAX2,TAX3,TAX4,TOTMINBROK,OTH_LEV,OTH_VAL,SBC_STAX,KKC_STAX,DEMATcHrG,CGST,SGST,  IGST,UTT,TOTAL_CHRG,(TOTAL_CHRG+CGST+SGST+IGST+UTT) NET_TAXABLE FROM (SELECT   substr(d.settno,1,1) exc,SUM(BALANCE) BALANCE, 0-NVL(SUM(STAX),0) stax,  0-NVL(SUM(DBROK),0) BROK, 0-NVL(SUM(NSETAX),0) NSETAX,0-NVL(SUM(STAMPDUTY),0)  STAMP, 0-SUM(BILLGROSS) GROSS,0-SUM(NVL(STTAMT,0)) STT,0-NVL(SUM(TAX1),0) TAX1,  0-NVL(SUM(TAX2),0) TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4,0-NVL(SUM(TOTMINBROK),0)   TOTMINBROK,   0-(NVL(SUM(NSETAX),0)+NVL(SUM(STAMPduTY),0)+NVL(SUM(STAX_NSETAX),  0)) OTH_LEV,0-NVL(SUM(0),0) OTH_VAL, 0-SUM(NVL(SBC_STAX,0)) SBC_STAX,  0-SUM(NVL(KKC_STAX,0)) KKC_STAX,0-SUM(NVL(DEMATCHRG,0)) DEMATcHRG,  ( SELECT   SUM(TOTALSTT) FROM ((SELECT SUM(TOTALSTT) TOTALSTT FROM SYSADM.sttfilecap st    WHERE STTDATE=TO_DATE('" + date + "','DD-MM-YYYY')  AND CLIENTCODE='" + Code + "' AND   RECORDTYPE='20' AND TYPE='E' AND SETTNO LIKE 'N%' )  union all (SELECT   SUM(TOTALSTT) TOTALSTT FROM SYSADM.sttfilefo_phy st  WHERE   STTDATE=TO_DATE('" + date + "','DD-MM-YYYY')  AND CLIENTCODE='" + Code + "' AND   RECORDTYPE='20' AND TYPE='E'  AND FILE_FLAG='3' AND NVL(EXCHANGE,  'NFO')='NFO'))) TOTALSTT, 0-NVL(SUM(D.CGST),0) CGST,0-NVL(SUM(D.SGST),0) SGST,  0-NVL(SUM(D.IGST),0) IGST,0-NVL(SUM(D.UTT),0) UTT,0-NVL(SUM(D.TOTAL_CHRG),0)   TOTAL_CHRG from  SYSADM.delv100 d  where clientcd='" + Code + "' and d.settno in   (select settno from SYSADM.settfile where periodfrom=TO_DATE('" + date + "',  'DD-MM-YYYY') AND SETTNO LIKE 'N%'  AND SUBSTR(SETTNO,2,1) NOT IN ('J','F','I',  'C','V','L') ) group by substr(d.settno,1,1) ) ";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #42
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 41 builds the same bill summary for settlements beginning B, using delv100,
            // settfile and sttfilebse over the link. TOTALSTT comes from a single STT file instead
            // of a union of two.
            cmd.CommandText = @"SELECT EXC,DECODE(SIGN(BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0)),-1,
            '(' || ABS(BALANCE - DECODE(SIGN(NVL(STT, 0)), 0, NVL(TOTALSTT, 0), 0)) || ')',
            (BALANCE - DECODE(SIGN(NVL(STT, 0)), 0, NVL(TOTALSTT, 0), 0))) NET, STAX,BROK,NSETAX,
            STAMP,GROSS,DECODE(SIGN(NVL(STT, 0)), 0, 0 - NVL(TOTALSTT, 0), NVL(STT, 0)) STT,TAX1,
            TAX2,TAX3,TAX4,TOTMINBROK,OTH_LEV,OTH_VAL,SBC_STAX,kkc_STAX,DEMATcHRG,CGST,SGST,
            IGST,UTT,TOTAL_CHRG,(TOTAL_CHRG + CGST + SGST + IGST + UTT) NET_TAXABLE FROM (SELECT
                    substr(d.settno, 1, 1) exc, SUM(BALANCE) BALANCE, 0 - NVL(SUM(STAX), 0) stax,
                    0 - NVL(SUM(DBROK), 0) BROK, 0 - NVL(SUM(NSETAX), 0) NSETAX, 0 - NVL(SUM(STAMPDUTY), 0)
                    STAMP, 0 - SUM(BILLGROSS) GROSS, 0 - SUM(NVL(STTAMT, 0)) STT, 0 - NVL(SUM(TAX1), 0) TAX1,
                    0 - NVL(SUM(TAX2), 0) TAX2, 0 - NVL(SUM(TAX3), 0) TAX3, 0 TAX4, 0 - NVL(SUM(TOTMINBROK), 0)
                    TOTMINBROK, 0 - (NVL(SUM(NSETAX), 0) + NVL(SUM(STAMPduTY), 0) + NVL(SUM(STAX_NSETAX),
                    0)) OTH_LEV, 0 - NVL(SUM(0), 0) OTH_VAL, 0 - SUM(NVL(SBC_STAX, 0)) SBC_STAX,
                    0 - SUM(NVL(KKC_STAX, 0)) KKC_STAX, 0 - SUM(NVL(DEMATCHRG, 0)) DEMATcHRG, (SELECT
                    SUM(TOTALSTT) TOTALSTT FROM SYSADM.sttfilebse@SISLDATA st   WHERE
                    STTDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND CLIENTCODE = '" + Code + @"' AND   RECORDTYPE = '20' AND TYPE = 'E' AND SETTNO LIKE 'B%' ) TOTALSTT,   0 - NVL(SUM(D.CGST), 0) CGST,0 - NVL(SUM(D.SGST), 0) SGST,0 - NVL(SUM(D.IGST), 0) IGST, 0 - NVL(SUM(D.UTT), 0) UTT,0 - NVL(SUM(D.TOTAL_CHRG), 0) TOTAL_CHRG from SYSADM.delv100 @SISLDATA d where  clientcd = '" + Code + @"'   and d.settno in (select settno from SYSADM.settfile @SISLDATA where periodfrom = TO_DATE('" + date + @"',  'DD-MM-YYYY') AND SETTNO LIKE 'B%'  AND SUBSTR(SETTNO,2, 1) NOT IN ('J', 'F', 'I',  'C', 'V', 'L')) group by substr(d.settno, 1, 1) )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #43
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 42 runs the same query as index 41 and yields an identical table at the next
            // position.
            cmd.CommandText = @"SELECT EXC,DECODE(SIGN(BALANCE - DECODE(SIGN(NVL(STT, 0)), 0, NVL(TOTALSTT, 0), 0)), -1,
        '(' || ABS(BALANCE - DECODE(SIGN(NVL(STT, 0)), 0, NVL(TOTALSTT, 0), 0)) || ')',
        (BALANCE - DECODE(SIGN(NVL(STT, 0)), 0, NVL(TOTALSTT, 0), 0))) NET, STAX,BROK,NSETAX,
        STAMP,GROSS,DECODE(SIGN(NVL(STT, 0)), 0, 0 - NVL(TOTALSTT, 0), NVL(STT, 0)) STT,TAX1,
        TAX2,TAX3,TAX4,TOTMINBROK,OTH_LEV,OTH_VAL,SBC_STAX,kkc_STAX,DEMATcHRG,CGST,SGST,
        IGST,UTT,TOTAL_CHRG,(TOTAL_CHRG + CGST + SGST + IGST + UTT) NET_TAXABLE FROM (SELECT
        substr(d.settno, 1, 1) exc, SUM(BALANCE) BALANCE, 0 - NVL(SUM(STAX), 0) stax,
        0 - NVL(SUM(DBROK), 0) BROK, 0 - NVL(SUM(NSETAX), 0) NSETAX, 0 - NVL(SUM(STAMPDUTY), 0)
        STAMP, 0 - SUM(BILLGROSS) GROSS, 0 - SUM(NVL(STTAMT, 0)) STT, 0 - NVL(SUM(TAX1), 0) TAX1,
        0 - NVL(SUM(TAX2), 0) TAX2, 0 - NVL(SUM(TAX3), 0) TAX3, 0 TAX4, 0 - NVL(SUM(TOTMINBROK), 0)
        TOTMINBROK, 0 - (NVL(SUM(NSETAX), 0) + NVL(SUM(STAMPduTY), 0) + NVL(SUM(STAX_NSETAX),
        0)) OTH_LEV, 0 - NVL(SUM(0), 0) OTH_VAL, 0 - SUM(NVL(SBC_STAX, 0)) SBC_STAX,
        0 - SUM(NVL(KKC_STAX, 0)) KKC_STAX, 0 - SUM(NVL(DEMATCHRG, 0)) DEMATcHRG, (SELECT
        SUM(TOTALSTT) TOTALSTT FROM SYSADM.sttfilebse@SISLDATA st   WHERE
        STTDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND CLIENTCODE = '" + Code + @"' AND RECORDTYPE = '20' AND TYPE = 'E' AND SETTNO LIKE 'B%' ) TOTALSTT,   0 - NVL(SUM(D.CGST), 0) CGST,0 - NVL(SUM(D.SGST), 0) SGST,0 - NVL(SUM(D.IGST), 0) IGST, 0 - NVL(SUM(D.UTT), 0) UTT,0 - NVL(SUM(D.TOTAL_CHRG), 0) TOTAL_CHRG from  SYSADM.delv100 @SISLDATA d where  clientcd = '" + Code + @"'   and d.settno in (select settno from SYSADM.settfile @SISLDATA where periodfrom = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND SETTNO LIKE 'B%'  AND SUBSTR(SETTNO,2, 1) NOT IN ('J', 'F', 'I',  'C', 'V', 'L')) group by substr(d.settno, 1, 1) )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #44
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 43 builds the same bill summary for local settlements beginning M, taking
            // TOTALSTT from sttfilecap rows whose settlement begins M.
            cmd.CommandText = @"SELECT EXC,DECODE(SIGN(BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0)),-1,
            '('||ABS(BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0))||')',
            (BALANCE-DECODE(SIGN(NVL(STT,0)),0,NVL(TOTALSTT,0),0))) NET, STAX,BROK,NSETAX,
            STAMP,GROSS,DECODE(SIGN(NVL(STT,0)),0,0-NVL(TOTALSTT,0),NVL(STT,0)) STT,TAX1,
            TAX2,TAX3,TAX4,TOTMINBROK,OTH_LEV,OTH_VAL,SBC_STAX,KKC_STAX,DEMATcHRG,CGST,SGST,
            IGST,UTT,TOTAL_CHRG,(TOTAL_CHRG+CGST+SGST+IGST+UTT) NET_TAXABLE FROM (SELECT 
            substr(d.settno,1,1) exc,SUM(BALANCE) BALANCE, 0-NVL(SUM(STAX),0) stax,
            0-NVL(SUM(DBROK),0) BROK, 0-NVL(SUM(NSETAX),0) NSETAX,0-NVL(SUM(STAMPDUTY),0) 
            STAMP, 0-SUM(BILLGROSS) GROSS,0-SUM(NVL(STTAMT,0)) STT,0-NVL(SUM(TAX1),0) TAX1,
            0-NVL(SUM(TAX2),0) TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4,0-NVL(SUM(TOTMINBROK),0) 
            TOTMINBROK,   0-(NVL(SUM(NSETAX),0)+NVL(SUM(STAMPduTY),0)+NVL(SUM(STAX_NSETAX),
            0)) OTH_LEV,0-NVL(SUM(0),0) OTH_VAL, 0-SUM(NVL(SBC_STAX,0)) SBC_STAX,
            0-SUM(NVL(KKC_STAX,0)) KKC_STAX,0-SUM(NVL(DEMATCHRG,0)) DEMATcHRG, (SELECT 
            SUM(TOTALSTT) TOTALSTT FROM SYSADM.sttfilecap st  WHERE 
            STTDATE=TO_DATE('" + date + @"','DD-MM-YYYY') AND CLIENTCODE='" + Code + @"' AND RECORDTYPE = '20' AND TYPE = 'E' AND SETTNO LIKE 'M%' ) TOTALSTT,  0 - NVL(SUM(D.CGST), 0) CGST,0 - NVL(SUM(D.SGST), 0) SGST,0 - NVL(SUM(D.IGST), 0) IGST, 0 - NVL(SUM(D.UTT), 0) UTT,0 - NVL(SUM(D.TOTAL_CHRG), 0) TOTAL_CHRG from  SYSADM.delv100 d  where clientcd = '" + Code + @"' and d.settno in (select settno from SYSADM.settfile where periodfrom = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND SETTNO  LIKE 'M%'  AND SUBSTR(SETTNO,2, 1) NOT IN ('J', 'F', 'I', 'C', 'V', 'L')) group by substr(d.settno, 1, 1) )";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #45
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 44, the NFO bill summary, summed per exchange over two parts. The first part
            // is FOBILL with file_flag 1 STT rows outer-joined; null flags count as 1. The second
            // part is only -sum(TOTALSTT) of file_flag 3 rows, taken when the party has an NFO
            // bill that day. NET is numeric here, with no parentheses. For example, NETAMT 1000,
            // STTAMT 0, largest matched TOTALSTT 30 and flag-3 total 12 give NET 970 and STT -42.
            cmd.CommandText = @"SELECT EXC,SUM(NET) NET,SUM(STAX) STAX,SUM(BROK) BROK,SUM(NSETAX) NSETAX,
            SUM(STAMP) STAMP,SUM(STT) STT,SUM(TAX1) TAX1,SUM(TAX2) TAX2,SUM(TAX3) TAX3, 
            SUM(TAX4) TAX4 ,SUM(TOTMINBROK) TOTMINBROK,SUM(OTH_LEV) OTH_LEV,SUM(OTH_VAL) 
            OTH_VAL,SUM(SBC_STAX) SBC_STAX,SUM(KKC_STAX) KKC_STAX,  SUM(DEMATcHRG) 
            DEMATcHRG,SUM(CGST) CGST,SUM(SGST) SGST,SUM(IGST) IGST,SUM(UTT) UTT,
            SUM(TOTAL_CHRG) TOTAL_CHRG,SUM(NET_TAXABLE) NET_TAXABLE  FROM ( SELECT 
            nvl(F.exchange,'NFO') EXC,
            TO_NUMBER(DECoDE((SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,
            MAX(nvl(ST.TOTALSTT,0)),0)),-1,(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,
            MAX(nvl(ST.TOTALSTT,0)),0)),(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,
            MAX(nvl(ST.TOTALSTT,0)),0)))) NET, 0-NVL(SUM(STAX),0) Stax,0-NVL(SUM(BROK),0) 
            BROK,0-NVL(SUM(NSETAX),0) NSETAX,0-NVL(SUM(STAMP),0) STAMP, 
            0-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,MAX(nvl(ST.TOTALSTT,0)),SUM(STTAMT)) STT,
            0-NVL(SUM(TAX1),0) TAX1,0-NVL(SUM(TAX2),0) TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4, 
            0-NVL(SUM(TOTMINBROK),0) TOTMINBROK,  0-(NVL(SUM(NSETAX),0)+NVL(SUM(STAMP),
            0)+NVL(SUM(STAX_NSETAX),0)) OTH_LEV,0-NVL(SUM(0),0) OTH_VAL, 0-SUM(NVL(SBC_STAX,
            0)) SBC_STAX,0-SUM(NVL(KKC_STAX,0)) KKC_STAX,0 DEMATcHRG,0-SUM(NVL(F.CGST,0)) 
            CGST,0-SUM(NVL(F.SGST,0)) SGST,0-SUM(NVL(F.IGST,0)) IGST,0-SUM(NVL(F.UTT,0)) 
            UTT,0-NVL(SUM(F.TOTAL_CHRG),0) TOTAL_CHRG  ,0-(SUM(NVL(F.CGST,
            0))+SUM(NVL(F.SGST,0))+SUM(NVL(F.IGST,0))+SUM(NVL(F.UTT,
            0))+NVL(SUM(F.TOTAL_CHRG),0)) NET_TAXABLE,0 PSTT from SYSADM.FOBILL@SISLDATA F,
            SYSADM.STTFILEFO@SISLDATA ST WHERE BDATE=TO_DATE('" + date + @"','DD-MM-YYYY') AND nvl(F.exchange, 'NFO') = 'NFO'  AND CLIENTid = '" + Code + @"' AND STTDATE(+) =  TO_DATE('" + date + @"', 'DD-MM-YYYY') AND ST.CLIENTCODE(+) = CLIENTID  AND  RECORDTYPE(+) = '20' and nvl(file_flag(+), 1) = '1' AND NVL(ST.EXCHANGE(+),  'NFO') = NVL(F.EXCHANGE, 'NFO') GROUP BY nvl(F.exchange, 'NFO') UNION ALL SELECT  nvl(ST.exchange, 'NFO') EXC, 0 NET, 0 Stax, 0 BROK, 0 NSETAX, 0 STAMP,  0 - SUM(nvl(ST.TOTALSTT, 0)) STT, 0 TAX1, 0 TAX2, 0 TAX3, 0 TAX4, 0 TOTMINBROK, 0  OTH_LEV, 0 OTH_VAL, 0 SBC_STAX, 0 KKC_STAX, 0 DEMATcHRG, 0 CGST, 0 SGST, 0 IGST, 0 UTT,  0 TOTAL_CHRG, 0 NET_TAXABLE, SUM(nvl(ST.TOTALSTT, 0)) PSTT from  SYSADM.STTFILEFO @SISLDATA ST WHERE nvl(ST.exchange, 'NFO') = 'NFO'  AND CLIENTCODE  = '" + Code + @"' AND STTDATE(+) = TO_DATE('" + date + @"', 'DD-MM-YYYY')  AND  ST.CLIENTCODE IN(SELECT DISTINCT CLIENTID FROM SYSADM.FOBILL@SISLDATA F WHERE  CLIENTid = '" + Code + @"' AND BDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY')    AND  nvl(F.exchange, 'NFO') = 'NFO')   AND RECORDTYPE(+) = '20' and nvl(file_flag(+),  1) = '3' GROUP BY nvl(ST.exchange, 'NFO') ) GROUP BY EXC ";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #46
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 45 holds insp_para rows for the 'Include Trnx Tax In Other Charges' setting
            // with hide set to 'Y'. The table is empty when that setting is not hidden. The same
            // query is repeated at indexes 47, 49, 52 and 55.
            cmd.CommandText = "select * from SYSADM.insp_para where columnlist='Include Trnx Tax In Other Charges' and hide='Y'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #47
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 46, the FO bill summary for 'BFO'. STT rows are outer-joined on date, client,
            // record type 20 and exchange, with no file flag filter. When the bill STTAMT sums to
            // zero, TOTALSTT is used for STT and taken off NET. Grouping includes TOTALSTT, so
            // there is one row per distinct matched total and none when the party has no BFO bill.
            cmd.CommandText = @"SELECT nvl(F.exchange,'NFO') EXC,DECoDE((SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,
            0))),0,nvl(ST.TOTALSTT, 0),0)),-1,
            '(' || ABS(SUM(NETAMT) - DECODE(SIGN(SUM(nvl(STTAMT, 0))), 0, nvl(ST.TOTALSTT, 0),
            0)) || ')',(SUM(NETAMT) - DECODE(SIGN(SUM(nvl(STTAMT, 0))), 0, nvl(ST.TOTALSTT, 0), 0))) 
            NET, 0 - NVL(SUM(STAX), 0) Stax,0 - NVL(SUM(BROK), 0) BROK,0 - NVL(SUM(NSETAX), 0)
            NSETAX,0 - NVL(SUM(STAMP), 0) STAMP, 0 - DECODE(SIGN(SUM(nvl(STTAMT, 0))), 0,
               nvl(ST.TOTALSTT, 0), SUM(STTAMT)) STT,0 - NVL(SUM(TAX1), 0) TAX1,0 - NVL(SUM(TAX2), 0)
            TAX2,0 - NVL(SUM(TAX3), 0) TAX3,0 TAX4,0 - NVL(SUM(TOTMINBROK), 0) TOTMINBROK, 
            0 - (NVL(SUM(NSETAX), 0) + NVL(SUM(STAMP), 0) + NVL(SUM(STAX_NSETAX), 0)) OTH_LEV,
            0 - NVL(SUM(0), 0) OTH_VAL, 0 - SUM(NVL(SBC_STAX, 0)) SBC_STAX,0 - SUM(NVL(KKC_STAX, 0))
            KKC_STAX,0 DEMATcHRG,0 - SUM(NVL(F.CGST, 0)) CGST,0 - SUM(NVL(F.SGST, 0)) SGST,
            0 - SUM(NVL(F.IGST, 0)) IGST,0 - SUM(NVL(F.UTT, 0)) UTT,0 - NVL(SUM(F.TOTAL_CHRG), 0)
            TOTAL_CHRG  ,0 - (SUM(NVL(F.CGST, 0)) + SUM(NVL(F.SGST, 0)) + SUM(NVL(F.IGST,
            0)) + SUM(NVL(F.UTT, 0)) + NVL(SUM(F.TOTAL_CHRG), 0)) NET_TAXABLE from
            SYSADM.FOBILL @SISLDATA F,SYSADM.STTFILEFO @SISLDATA ST WHERE
            BDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND nvl(F.exchange, 'NFO')= 'BFO'  AND  CLIENTid = '" + Code + @"' AND STTDATE(+) = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND  ST.CLIENTCODE(+) = CLIENTID   AND RECORDTYPE(+) = '20' AND NVL(ST.EXCHANGE(+), 'NFO') = NVL(F.EXCHANGE, 'NFO') GROUP BY nvl(F.exchange, 'NFO'), nvl(ST.TOTALSTT, 0) ";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #48
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 47 repeats the insp_para query.
            cmd.CommandText = "select * from SYSADM.insp_para where columnlist = 'Include Trnx Tax In Other Charges' and hide = 'Y'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #49
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 48 is the same FO bill summary as index 46 for exchange 'MFO'.
            cmd.CommandText = @"SELECT nvl(F.exchange,'NFO') EXC,DECoDE((SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,
                0))),0,nvl(ST.TOTALSTT, 0),0)),-1,
                '(' || ABS(SUM(NETAMT) - DECODE(SIGN(SUM(nvl(STTAMT, 0))), 0, nvl(ST.TOTALSTT, 0),
                0)) || ')',(SUM(NETAMT) - DECODE(SIGN(SUM(nvl(STTAMT, 0))), 0, nvl(ST.TOTALSTT, 0), 0))) 
                NET, 0 - NVL(SUM(STAX), 0) Stax,0 - NVL(SUM(BROK), 0) BROK,0 - NVL(SUM(NSETAX), 0)
                NSETAX,0 - NVL(SUM(STAMP), 0) STAMP, 0 - DECODE(SIGN(SUM(nvl(STTAMT, 0))), 0,
                   nvl(ST.TOTALSTT, 0), SUM(STTAMT)) STT,0 - NVL(SUM(TAX1), 0) TAX1,0 - NVL(SUM(TAX2), 0)
                TAX2,0 - NVL(SUM(TAX3), 0) TAX3,0 TAX4,0 - NVL(SUM(TOTMINBROK), 0) TOTMINBROK,  
                0 - (NVL(SUM(NSETAX), 0) + NVL(SUM(STAMP), 0) + NVL(SUM(STAX_NSETAX), 0)) OTH_LEV,
                0 - NVL(SUM(0), 0) OTH_VAL, 0 - SUM(NVL(SBC_STAX, 0)) SBC_STAX,0 - SUM(NVL(KKC_STAX, 0))
                KKC_STAX,0 DEMATcHRG,0 - SUM(NVL(F.CGST, 0)) CGST,0 - SUM(NVL(F.SGST, 0)) SGST,
                0 - SUM(NVL(F.IGST, 0)) IGST,0 - SUM(NVL(F.UTT, 0)) UTT,0 - NVL(SUM(F.TOTAL_CHRG), 0)
                TOTAL_CHRG  ,0 - (SUM(NVL(F.CGST, 0)) + SUM(NVL(F.SGST, 0)) + SUM(NVL(F.IGST,
                0)) + SUM(NVL(F.UTT, 0)) + NVL(SUM(F.TOTAL_CHRG), 0)) NET_TAXABLE from
                SYSADM.FOBILL @SISLDATA F,SYSADM.STTFILEFO @SISLDATA ST WHERE
                BDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND nvl(F.exchange, 'NFO')= 'MFO'  AND   CLIENTid = '" + Code + @"' AND STTDATE(+) = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND    ST.CLIENTCODE(+) = CLIENTID  AND RECORDTYPE(+) = '20' AND NVL(ST.EXCHANGE(+), 'NFO') = NVL(F.EXCHANGE, 'NFO') GROUP BY nvl(F.exchange, 'NFO'), nvl(ST.TOTALSTT, 0)";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #50
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 49 repeats the insp_para query. The line break inside the verbatim string only
            // adds whitespace to the SQL.
            cmd.CommandText = @"select * from SYSADM.insp_para where 
columnlist='Include Trnx Tax In Other Charges' and hide='Y'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #51
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 50 is the same FO bill summary for exchange 'NCOM'.
            cmd.CommandText = @"SELECT nvl(F.exchange,'NFO') EXC,DECoDE((SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,
        0))),0,nvl(ST.TOTALSTT,0),0)),-1,
        '('||ABS(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,nvl(ST.TOTALSTT,0),
        0))||')',(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,nvl(ST.TOTALSTT,0),0))) 
        NET, 0-NVL(SUM(STAX),0) Stax,0-NVL(SUM(BROK),0) BROK,0-NVL(SUM(NSETAX),0) 
        NSETAX,0-NVL(SUM(STAMP),0) STAMP, 0-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,
        nvl(ST.TOTALSTT,0),SUM(STTAMT)) STT,0-NVL(SUM(TAX1),0) TAX1,0-NVL(SUM(TAX2),0) 
        TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4, 0-NVL(SUM(TOTMINBROK),0) TOTMINBROK,  
        0-(NVL(SUM(NSETAX),0)+NVL(SUM(STAMP),0)+NVL(SUM(STAX_NSETAX),0)) OTH_LEV,
        0-NVL(SUM(0),0) OTH_VAL, 0-SUM(NVL(SBC_STAX,0)) SBC_STAX,0-SUM(NVL(KKC_STAX,0)) 
        KKC_STAX,0 DEMATcHRG,0-SUM(NVL(F.CGST,0)) CGST,0-SUM(NVL(F.SGST,0)) SGST,
        0-SUM(NVL(F.IGST,0)) IGST,0-SUM(NVL(F.UTT,0)) UTT,0-NVL(SUM(F.TOTAL_CHRG),0) 
        TOTAL_CHRG  ,0-(SUM(NVL(F.CGST,0))+SUM(NVL(F.SGST,0))+SUM(NVL(F.IGST,
        0))+SUM(NVL(F.UTT,0))+NVL(SUM(F.TOTAL_CHRG),0)) NET_TAXABLE from 
        SYSADM.FOBILL@SISLDATA F,SYSADM.STTFILEFO@SISLDATA ST WHERE 
        BDATE=TO_DATE('" + date + @"','DD-MM-YYYY') AND nvl(F.exchange,'NFO')='NCOM'  AND CLIENTid = '" + Code + @"' AND STTDATE(+) = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND ST.CLIENTCODE(+) = CLIENTID  AND RECORDTYPE(+) = '20' AND NVL(ST.EXCHANGE(+), 'NFO') = NVL(F.EXCHANGE, 'NFO') GROUP BY nvl(F.exchange, 'NFO'), nvl(ST.TOTALSTT, 0)";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #52
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 51 is the same FO bill summary for exchange 'BCOM'. Because it follows index
            // 50 directly, there is no insp_para table between the two.
            cmd.CommandText = @"SELECT nvl(F.exchange,'NFO') EXC,DECoDE((SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,
            0))),0,nvl(ST.TOTALSTT,0),0)),-1,
            '('||ABS(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,nvl(ST.TOTALSTT,0),
            0))||')',(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,nvl(ST.TOTALSTT,0),0))) 
            NET, 0-NVL(SUM(STAX),0) Stax,0-NVL(SUM(BROK),0) BROK,0-NVL(SUM(NSETAX),0) 
            NSETAX,0-NVL(SUM(STAMP),0) STAMP, 0-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,
            nvl(ST.TOTALSTT,0),SUM(STTAMT)) STT,0-NVL(SUM(TAX1),0) TAX1,0-NVL(SUM(TAX2),0) 
            TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4, 0-NVL(SUM(TOTMINBROK),0) TOTMINBROK,  
            0-(NVL(SUM(NSETAX),0)+NVL(SUM(STAMP),0)+NVL(SUM(STAX_NSETAX),0)) OTH_LEV,
            0-NVL(SUM(0),0) OTH_VAL, 0-SUM(NVL(SBC_STAX,0)) SBC_STAX,0-SUM(NVL(KKC_STAX,0)) 
            KKC_STAX,0 DEMATcHRG,0-SUM(NVL(F.CGST,0)) CGST,0-SUM(NVL(F.SGST,0)) SGST,
            0-SUM(NVL(F.IGST,0)) IGST,0-SUM(NVL(F.UTT,0)) UTT,0-NVL(SUM(F.TOTAL_CHRG),0) 
            TOTAL_CHRG  ,0-(SUM(NVL(F.CGST,0))+SUM(NVL(F.SGST,0))+SUM(NVL(F.IGST,
            0))+SUM(NVL(F.UTT,0))+NVL(SUM(F.TOTAL_CHRG),0)) NET_TAXABLE from 
            SYSADM.FOBILL@SISLDATA F,SYSADM.STTFILEFO@SISLDATA ST WHERE 
            BDATE=TO_DATE('" + date + @"','DD-MM-YYYY') AND nvl(F.exchange,'NFO')='BCOM'  AND CLIENTid = '" + Code + @"' AND STTDATE(+) = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND ST.CLIENTCODE(+) = CLIENTID  AND RECORDTYPE(+) = '20' AND NVL(ST.EXCHANGE(+), 'NFO') = NVL(F.EXCHANGE, 'NFO') GROUP BY nvl(F.exchange, 'NFO'), nvl(ST.TOTALSTT, 0)";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #53
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 52 repeats the insp_para query.
            cmd.CommandText = @"select * from SYSADM.insp_para where 
columnlist='Include Trnx Tax In Other Charges' and hide='Y'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #54
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 53 is the same FO bill summary for exchange 'NCDEX'.
            cmd.CommandText = @"SELECT nvl(F.exchange,'NFO') EXC,DECoDE((SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,
                0))),0,nvl(ST.TOTALSTT,0),0)),-1,
                '('||ABS(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,nvl(ST.TOTALSTT,0),
                0))||')',(SUM(NETAMT)-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,nvl(ST.TOTALSTT,0),0))) 
                NET, 0-NVL(SUM(STAX),0) Stax,0-NVL(SUM(BROK),0) BROK,0-NVL(SUM(NSETAX),0) 
                NSETAX,0-NVL(SUM(STAMP),0) STAMP, 0-DECODE(SIGN(SUM(nvl(STTAMT,0))),0,
                nvl(ST.TOTALSTT,0),SUM(STTAMT)) STT,0-NVL(SUM(TAX1),0) TAX1,0-NVL(SUM(TAX2),0) 
                TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4, 0-NVL(SUM(TOTMINBROK),0) TOTMINBROK,  
                0-(NVL(SUM(NSETAX),0)+NVL(SUM(STAMP),0)+NVL(SUM(STAX_NSETAX),0)) OTH_LEV,
                0-NVL(SUM(0),0) OTH_VAL, 0-SUM(NVL(SBC_STAX,0)) SBC_STAX,0-SUM(NVL(KKC_STAX,0)) 
                KKC_STAX,0 DEMATcHRG,0-SUM(NVL(F.CGST,0)) CGST,0-SUM(NVL(F.SGST,0)) SGST,
                0-SUM(NVL(F.IGST,0)) IGST,0-SUM(NVL(F.UTT,0)) UTT,0-NVL(SUM(F.TOTAL_CHRG),0) 
                TOTAL_CHRG  ,0-(SUM(NVL(F.CGST,0))+SUM(NVL(F.SGST,0))+SUM(NVL(F.IGST,
                0))+SUM(NVL(F.UTT,0))+NVL(SUM(F.TOTAL_CHRG),0)) NET_TAXABLE  from 
                SYSADM.FOBILL@SISLDATA F,SYSADM.STTFILEFO@SISLDATA ST  WHERE 
                BDATE=TO_DATE('" + date + @"','DD-MM-YYYY') AND nvl(F.exchange,'NFO')='NCDEX'  AND CLIENTid = '" + Code + @"' AND STTDATE(+) = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND ST.CLIENTCODE(+) = CLIENTID  AND RECORDTYPE(+) = '20' AND NVL(ST.EXCHANGE(+), 'NFO') = NVL(F.EXCHANGE, 'NFO') GROUP BY nvl(F.exchange, 'NFO'), nvl(ST.TOTALSTT, 0)";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #55
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 54 holds FOSTAMPONBILLEFFECTDATE from PARA, read over the link, with one row
            // per PARA row.
            cmd.CommandText = "SELECT FOSTAMPONBILLEFFECTDATE FROM SYSADM.PARA@SISLDATA";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #56
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 55 repeats the insp_para query a fifth time.
            cmd.CommandText = "select * from SYSADM.insp_para where columnlist='Include Trnx Tax In Other Charges' and hide='Y'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #57
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 56 holds the negated total stamp duty on the party's NFO bills for the day,
            // counting a null exchange as NFO. Bills with stamps 15 and 5 give -20. With no GROUP
            // BY it always returns one row, and the value is 0 when there are no bills.
            cmd.CommandText = "SELECT  0-NVL(SUM(STAMP),0) STAMP FROM SYSADM.FOBILL@SISLDATA WHERE CLIENTID='" + Code + "' AND BDATE=TO_DATE('" + date + "','DD-MM-YYYY') AND NVL(EXCHANGE, 'NFO')= 'NFO'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #58
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 57 holds FOSTAMPONBILLEFFECTDATE from PARA_FIXES over the link, for rows whose
            // exchange is 'BFO' or null.
            cmd.CommandText = "SELECT FOSTAMPONBILLEFFECTDATE FROM SYSADM.PARA_FIXES@SISLDATA WHERE  NVL(EXCHANGE,'BFO')='BFO'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #59
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 58, the currency bill summary for 'NSE' from CUBILL. Stax is the negated sum
            // of six service-tax parts, and STT is always 0. NET is the summed NETAMT, with a
            // negative total written in parentheses, so -250 gives (250). Because of GROUP BY,
            // there is no row when the party has no NSE currency bill that day.
            cmd.CommandText = @"SELECT EXchange EXC,DECODE(SIGN(SUM(NETAMT)),-1,'('||ABS(SUM(NETAMT))||')',
                        NVL(SUM(NETAMT),0)) NET, 0-(NVL(SUM(STAX),0)+NVL(SUM(STAX_STAMP),
                        0)+NVL(SUM(STAX_TAX1),0)+NVL(SUM(STAX_TAX2),0)+NVL(SUM(STAX_TAX3),
                        0)+NVL(SUM(STAX_TURN),0)) Stax,0-NVL(SUM(BROK),0) BROK, 0-NVL(SUM(NSETAX),0) 
                        NSETAX,0-NVL(SUM(STAMP),0) STAMP,0 STT,0-NVL(SUM(TAX1),0) TAX1,0-NVL(SUM(TAX2),
                        0) TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4,0 TOTMINBROK,0-(NVL(SUM(NSETAX),
                        0)+NVL(SUM(STAMP),0)+NVL(SUM(STAX_TURN),0)) OTH_LEV ,0-NVL(SUM(0),0) OTH_VAL,
                        0-SUM(NVL(SBC_STAX,0)) SBC_STAX,0-SUM(NVL(KKC_STAX,0)) KKC_STAX,0 DEMATcHRG,
                        0-SUM(NVL(C.CGST,0)) CGST,0-SUM(NVL(C.SGST,0)) SGST,0-SUM(NVL(C.IGST,0)) IGST,
                        0-SUM(NVL(C.UTT,0)) UTT,0-NVL(SUM(C.TOTAL_CHRG),0) TOTAL_CHRG ,
                        0-(SUM(NVL(C.CGST,0))+SUM(NVL(C.SGST,0))+SUM(NVL(C.IGST,0))+SUM(NVL(C.UTT,
                        0))+NVL(SUM(C.TOTAL_CHRG),0)) NET_TAXABLE from  CURR.CUBILL@SISLDATA C WHERE 
                        BDATE=TO_DATE('" + date + "','DD-MM-YYYY')  AND CLIENTid = '" + Code + @"' AND EXCHANGE = 'NSE' GROUP BY exchange";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #60
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 59 builds the same currency bill summary for exchange 'USE'. The leading line
            // break in the verbatim string is only whitespace to Oracle.
            cmd.CommandText = @"
                SELECT EXchange EXC,DECODE(SIGN(SUM(NETAMT)),-1,'('||ABS(SUM(NETAMT))||')',
                NVL(SUM(NETAMT),0)) NET, 0-(NVL(SUM(STAX),0)+NVL(SUM(STAX_STAMP),
                0)+NVL(SUM(STAX_TAX1),0)+NVL(SUM(STAX_TAX2),0)+NVL(SUM(STAX_TAX3),
                0)+NVL(SUM(STAX_TURN),0)) Stax,0-NVL(SUM(BROK),0) BROK, 0-NVL(SUM(NSETAX),0) 
                NSETAX,0-NVL(SUM(STAMP),0) STAMP,0 STT,0-NVL(SUM(TAX1),0) TAX1,0-NVL(SUM(TAX2),
                0) TAX2,0-NVL(SUM(TAX3),0) TAX3,0 TAX4,0 TOTMINBROK,0-(NVL(SUM(NSETAX),
                0)+NVL(SUM(STAMP),0)+NVL(SUM(STAX_TURN),0)) OTH_LEV   ,0-NVL(SUM(0),0) OTH_VAL,
                0-SUM(NVL(SBC_STAX,0)) SBC_STAX,0-SUM(NVL(KKC_STAX,0)) KKC_STAX,0 DEMATcHRG,
                0-SUM(NVL(C.CGST,0)) CGST,0-SUM(NVL(C.SGST,0)) SGST,0-SUM(NVL(C.IGST,0)) IGST,
                0-SUM(NVL(C.UTT,0)) UTT,0-NVL(SUM(C.TOTAL_CHRG),0) TOTAL_CHRG  ,
                0-(SUM(NVL(C.CGST,0))+SUM(NVL(C.SGST,0))+SUM(NVL(C.IGST,0))+SUM(NVL(C.UTT,
                0))+NVL(SUM(C.TOTAL_CHRG),0)) NET_TAXABLE from  CURR.CUBILL@SISLDATA C WHERE 
                BDATE=TO_DATE('" + date + "','DD-MM-YYYY') AND CLIENTid = '" + Code + @"' AND EXCHANGE = 'USE' GROUP BY exchange ";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #61
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 60 holds the stamp-duty narration from the party's state, or '**Stamp Duty'
            // when no state matches, because statemst is outer-joined. para is cross-joined, so
            // the row repeats once per para row. It is empty when the code is not in partymst.
            cmd.CommandText = @"select nvl(s.stampduty_narr,'**Stamp Duty') from SYSADM.statemst s,
SYSADM.partymst p,SYSADM.para pa where s.code(+)=p.statecode  and p.par_code='" + Code + @"'";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #62
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 61 subtracts the given date from itself, so it is one row from dual holding 0
            // for any date Oracle accepts.
            cmd.CommandText = @"select to_date('" + date + @"','dd-mm-yyyy')- to_date('" + date + @"','dd-mm-yyyy') from dual";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords 
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 62 holds the whole para table again, the same query as index 4.
            cmd.CommandText = @"select * from SYSADM.para";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords 
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 63 holds every PARAMETERS row and column, unfiltered.
            cmd.CommandText = @"SELECT * FROM SYSADM.PARAMETERS";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion
            #region ObtainRecords #64
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Index 64, the STT detail. Record type 30 rows come from three cash STT files, and FO
            // rows from the linked and local FO STT files. Average prices divide value by
            // quantity, with DECODE giving 0 for zero quantity, so 50 shares worth 5000 show 100.
            // FO rows are named symbol(type-strike-expiry) and sum options STT or futures STT by
            // instrument. SHAREMST is outer-joined on SCD, so SNAME falls back to SYM.
            cmd.CommandText = @"SELECT SYM,DT,BQTY,BVAL,PUR_PRICE,STT_PURVALUE,SQTY,SVAL,SELL_PRICE,
                                STT_SELLVALUE,OSQTY,OSVAL,OTHER_PRICE,STT_OTH,TSTT,SCD,NVL(B.SH_NAME,SYM) SNAME 
                                FROM ( SELECT SYMBOL SYM,'' DT,DELVPURQTY BQTY,DELVPURVALUE BVAL,
                                DECODE(SIGN(DELVPURQTY),0,0,(DELVPURVALUE/DELVPURQTY)) AS PUR_PRICE,
                                STT_PURVALUE,DELVSELLQTY SQTY,DELVSELLVALUE SVAL, DECODE(SIGN(DELVSELLQTY),0,0,
                                (DELVSELLVALUE/DELVSELLQTY)) AS SELL_PRICE,STT_SELLVALUE , SELLQTYOTHER OSQTY,
                                SELLVALUEOTHER OSVAL,DECODE(SIGN(SELLQTYOTHER),0,0,
                                (SELLVALUEOTHER/SELLQTYOTHER)) AS OTHER_PRICE,STT_SELLOTHER STT_OTH, TOTALSTT 
                                 TSTT,SCRIPCD SCD   From SYSADM.STTFILECAP WHERE CLIENTCODE = '" + Code + @"'  AND  STTDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND RECORDTYPE = '30'  AND    TYPE = 'E'   UNION All SELECT SCRIPCODE SYM,'' DT,BUYQTY BQTY, BUYVALUE BVAL, DECODE(SIGN(BUYQTY), 0, 0, (BUYVALUE / BUYQTY)) AS PUR_PRICE, STT_PURVALUE, SELLQTY  SQTY,SELLVALUE SVAL, DECODE(SIGN(SELLQTY), 0, 0, (SELLVALUE / SELLQTY)) AS SELL_PRICE, STT_SELLVALUE, NONDELVQTY OSQTY, NONDELVVALUE OSVAL,       DECODE(SIGN(NONDELVqty), 0, 0, (NONDELVVALUE / NONDELVqty)) AS OTHER_PRICE,            STT_NONDELV STT_OTH, TOTALSTT TSTT, SCRIPCODE SCD From  SYSADM.STTFILEBSE @SISLDATA WHERE CLIENTCODE = '" + Code + @"'  AND STTDATE =   TO_DATE('" + date + @"', 'DD-MM-YYYY') AND RECORDTYPE = '30'  AND TYPE = 'E'   UNION      All SELECT SYMBOL SYM,'' DT,DELVPURQTY BQTY, DELVPURVALUE BVAL,  DECODE(SIGN(DELVPURQTY), 0, 0, (DELVPURVALUE / DELVPURQTY)) AS PUR_PRICE,       STT_PURVALUE, DELVSELLQTY SQTY,DELVSELLVALUE SVAL, DECODE(SIGN(DELVSELLQTY), 0, 0,        (DELVSELLVALUE / DELVSELLQTY)) AS SELL_PRICE, STT_SELLVALUE, SELLQTYOTHER OSQTY, SELLVALUEOTHER OSVAL, DECODE(SIGN(SELLQTYOTHER), 0, 0,  (SELLVALUEOTHER / SELLQTYOTHER)) AS OTHER_PRICE, STT_SELLOTHER STT_OTH, TOTALSTT   TSTT, SCRIPCD SCD From SYSADM.STTFILEMCX WHERE CLIENTCODE = '" + Code + @"'  AND  STTDATE = TO_DATE('" + date + @"', 'DD-MM-YYYY') AND RECORDTYPE = '30' AND TYPE = 'E'  UNION All SELECT   SYMBOL || '(' || INSTRUMENT_TYPE || '-' || STRIKEPRICE || '-' || TO_CHAR(EXPIRYDATE,  'DD-MM-YYYY') || ')' SYM,TO_CHAR(EXPIRYDATE, 'DD-MM-YYYY') DT,0 BQTY,0 BVAL,0   PUR_PRICE,0 STT_PURVALUE,SUM(SELL_QTY) SQTY,SUM(NVL(SELL_VALUE, 0)) AS SVAL,0   SELL_PRICE,DECODE(SUBSTR(INSTRUMENT_TYPE, 1, 3), 'OPT', SUM(NVL(STT_OPTION, 0)),  SUM(NVL(STT_FUTURES, 0))) AS STT_SELLVALUE, 0 OSQTY,0 OSVAL,0 OTHER_PRICE,0   STT_OTH,SUM(NVL(TOTALSTT, 0)) AS TSTT,    SYMBOL || '(' || INSTRUMENT_TYPE || '-' || STRIKEPRICE || '-' || TO_CHAR(EXPIRYDATE,   'DD-MM-YYYY') || ')' SCD FROM SYSADM.STTFILEFO @SISLDATA WHERE RECORDTYPE in ('30',  '40') AND TYPE = 'E' AND CLIENTCODE = '" + Code + @"' AND STTDATE =   TO_DATE('" + date + @"', 'DD-MM-YYYY')  GROUP BY SYMBOL,EXPIRYDATE,INSTRUMENT_TYPE,  STRIKEPRICE UNION All SELECT  SYMBOL || '(' || INSTRUMENT_TYPE || '-' || STRIKEPRICE || '-' || TO_CHAR(EXPIRYDATE,  'DD-MM-YYYY') || ')' SYM,TO_CHAR(EXPIRYDATE, 'DD-MM-YYYY') DT,0 BQTY,0 BVAL,0  PUR_PRICE,0 STT_PURVALUE,SUM(SELL_QTY) SQTY,SUM(NVL(SELL_VALUE, 0)) AS SVAL,0  SELL_PRICE,DECODE(SUBSTR(INSTRUMENT_TYPE, 1, 3), 'OPT', SUM(NVL(STT_OPTION, 0)),  SUM(NVL(STT_FUTURES, 0))) AS STT_SELLVALUE, 0 OSQTY,0 OSVAL,0 OTHER_PRICE,0  STT_OTH,SUM(NVL(TOTALSTT, 0)) AS TSTT,   SYMBOL || '(' || INSTRUMENT_TYPE || '-' || STRIKEPRICE || '-' || TO_CHAR(EXPIRYDATE,   'DD-MM-YYYY') || ')' SCD FROM SYSADM.STTFILEFO_PHY WHERE RECORDTYPE in ('30',  '40') AND TYPE = 'E' AND CLIENTCODE = '" + Code + @"' AND STTDATE =   TO_DATE('" + date + @"', 'DD-MM-YYYY')  GROUP BY SYMBOL,EXPIRYDATE,INSTRUMENT_TYPE,  STRIKEPRICE )A, SYSADM.SHAREMST B WHERE B.SH_CODE(+) = nvl(A.SCD, 'A')";
            masterlst1 = GlobalFunctions.GetDataTable(cmd);
            masterDs.Tables.Add(masterlst1);
            masterlst1 = null;
            cmd = null;
            #endregion

            #endregion
            // Validation happens only here, after all sixty-five tables exist. int.TryParse
            // accepts surrounding spaces and a sign, so " 3 " selects index 3, the trade lines.
            int no;
            // Valid indexes run from 0 to Tables.Count-1, which is 0 to 64 here. Text such as
            // "abc", "-1" or "65" fails this test.
            if (!int.TryParse(tableNo, out no) || no < 0 || no >= masterDs.Tables.Count)
            {
                // The message takes its upper bound from the actual count, so it stays correct if
                // regions are added or removed.
                MessageBox.Show("Table No must be a number from 0 to " + (masterDs.Tables.Count - 1));
                // Null tells btnSubmit_Click to clear the grid. Every query has already run and is
                // discarded.
                return null;
            }
            // Returns the table still owned by masterDs. Binding it to the grid does not copy it.
            return masterDs.Tables[no];
        }
    }
}
