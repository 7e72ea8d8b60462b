/*
 * Copies client data from staging tables into live client tables, each method running its own
 * queries through CreateCommand, AddParameter, GetDataTable and ExecuteNonQuery. CloseRMDetails
 * re-inserts a client's exchange detail row with a fixed RM code and a start date of tomorrow.
 * UpdateBankPriCapital copies the client's SLNO '1' bank row into partymst. UpdateToCurrency reads
 * one KDC_MASTER row and uses its CHK* flags to pick which party, nominee, bank and Aadhaar data
 * it writes into the CURR tables. The nominee, bank and Aadhaar writes run at once, and the party
 * UPDATE runs last.
 */
using System.Data;
using System.Windows.Forms;
using System;
using Ionic.Zip;

namespace Utility
{
	public partial class GlobalFunctions
	{
		#region Update RM Details in Fresh Mode
		/// <summary>
		/// Looks up the client's row for one exchange and inserts a new CLIENTDETAIL row built from
		/// it. The new row takes RMCODE 'WWWW' and ISTRANSFER 'Y', so no rows are updated or
		/// deleted. If no row matches, nothing is written.
		/// </summary>
		public void CloseRMDetails(string Code, string Exch)
		{
			string SQuery = string.Empty;
			IDbCommand ObjCmd = null;

			DataTable ObjDR = null;

			IDbCommand ObjComd;

			ObjComd = CreateCommand();
			// The query has no ORDER BY, so when a client has several rows for the exchange, the
			// database's return order decides which one is copied.
			SQuery = "SELECT * FROM CLIENTDETAIL WHERE CLIENTCODE=:PCLIENTCODE AND EXCHANGE=:PEXCHANGE";
			ObjComd.CommandText = SQuery;
			AddParameter(ObjComd, "PEXCHANGE", Exch);
			AddParameter(ObjComd, "PCLIENTCODE", Code);

            DataTable resultDT = GetDataTable(ObjComd);

            if (resultDT.Rows.Count != 0)
            {
                DataRow ObjRow = resultDT.Rows[0];
                SQuery = null;

                ObjCmd = null;
                ObjCmd = CreateCommand();

                // CONTROLNO comes from SYSDBSEQUENCE.NEXTVAL. ACTDATE and STARTDATE are both the
                // server's date plus one day, truncated, so the new row takes effect from
                // tomorrow.
                SQuery = "INSERT INTO  CLIENTDETAIL ( CONTROLNO,TRCODE,CLIENTCODE,CLIENTNAME,EXCHANGE,ACTDATE,RMCODE,RMSHARE,INTRODCODE,INTRODSHARE,IPADDRESS,CUSER,ISTRANSFER ,STARTDATE,ENDDATE)\r\n ";
                SQuery = SQuery + "VALUES ( SYSDBSEQUENCE.NEXTVAL,:PTRCODE,:PCLIENTCODE,:PCLIENTNAME,:PEXCHANGE,TO_DATE(TRUNC(SYSDATE+1),'DD-MM-YYYY'),:PRMCODE,:PRMSHARE,:PINTRODCODE,:PINTRODSHARE,:PIPADDRESS,:PCUSER,:PISTRANSFER ,TO_DATE(TRUNC(SYSDATE+1),'DD-MM-YYYY'),TO_DATE(:PENDDATE,'DD-MM-YYYY'))\r\n ";

                ObjCmd.CommandText = SQuery;
                // Most columns are copied from the source row through GetDatabaseValue, with a
                // per-column number. EXCHANGE is copied as raw text.
                AddParameter(ObjCmd, "PTRCODE", GetDatabaseValue(ObjRow["TRCODE"], 20));
                AddParameter(ObjCmd, "PCLIENTCODE", GetDatabaseValue(ObjRow["CLIENTCODE"], 20));
                AddParameter(ObjCmd, "PCLIENTNAME", GetDatabaseValue(ObjRow["CLIENTNAME"], 100));
                AddParameter(ObjCmd, "PEXCHANGE", ObjRow["EXCHANGE"].ToString());
                AddParameter(ObjCmd, "PRMCODE", "WWWW");
                AddParameter(ObjCmd, "PRMSHARE", GetDatabaseValue(ObjRow["RMSHARE"], 20));
                AddParameter(ObjCmd, "PINTRODCODE", GetDatabaseValue(ObjRow["INTRODCODE"], 20));
                AddParameter(ObjCmd, "PINTRODSHARE", GetDatabaseValue(ObjRow["INTRODSHARE"], 20));
                // The IP address and user come from GlobalVariable, so they describe the session
                // making the call, not the source row.
                AddParameter(ObjCmd, "PIPADDRESS", GlobalVariable.IPAddress);
                AddParameter(ObjCmd, "PCUSER", GlobalVariable.LoginUserID);
                AddParameter(ObjCmd, "PISTRANSFER", "Y");
                // The open end date 31-12-2999 is formatted with GlobalVariable.DateFormat, then
                // parsed by TO_DATE with 'DD-MM-YYYY'. The two formats must match or the insert
                // will fail or store the wrong date.
                AddParameter(ObjCmd, "PENDDATE", GetDatabaseValue(new DateTime(2999, 12, 31), GlobalVariable.DateFormat));
                ExecuteNonQuery(ObjCmd);
            }
        }
		#endregion

		#region Update Bank Primary Capital

		/// <summary>
		/// Copies the client's primary bank row, the one with SLNO '1' in BANKDETAILS, into the
		/// bank columns of partymst for the same code. If the client has no such row, partymst is
		/// left unchanged.
		/// </summary>
		public static void UpdateBankPriCapital(string Ccode)
		{
			string strSQL = string.Empty;
			IDbCommand ObjCmd = null;

			string Name = string.Empty;

			DataTable tbl = null;
			ObjCmd = CreateCommand();
			ObjCmd.CommandText = "SELECT * FROM BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND SLNO='1'";
			AddParameter(ObjCmd, "PCLIENTCODE", Ccode);
			tbl = GetDataTable(ObjCmd);
			if (tbl.Rows.Count != 0)
			{
				DataRow ObjRow = tbl.Rows[0];
				ObjCmd = null;
				ObjCmd = CreateCommand();
				// The source column IFCCODE feeds partymst.IFSCCODE, and BANKADD1/BANKADD2 feed
				// BANKADD11/BANKADD12. Only the first primary row is used.
				ObjCmd.CommandText = "update partymst set BANKNAME1=:PBANKNAME1,BANKADD11=:PBANKADD11,BANKADD12=:PBANKADD12,BANKACNO1=:PBANKACNO1,MICRNO=:PMICRNO,IFSCCODE=:PIFSCCODE where PAR_CODE=:PPAR_CODE";
				AddParameter(ObjCmd, "PBANKADD11", GetDatabaseValue(ObjRow["BANKADD1"], 70));
				AddParameter(ObjCmd, "PBANKADD12", GetDatabaseValue(ObjRow["BANKADD2"], 70));
				AddParameter(ObjCmd, "PBANKACNO1", GetDatabaseValue(ObjRow["BANKACNO"], 26));
				AddParameter(ObjCmd, "PMICRNO", GetDatabaseValue(ObjRow["MICRNO"], 10));
				AddParameter(ObjCmd, "PIFSCCODE", GetDatabaseValue(ObjRow["IFCCODE"], 12));
				AddParameter(ObjCmd, "PBANKNAME1", GetDatabaseValue(ObjRow["BANKNAME"], 70));
				AddParameter(ObjCmd, "PPAR_CODE", Ccode);
				ExecuteNonQuery(ObjCmd);
			}
		}
		#endregion

		#region Update Client Master in Currency System

		/// <summary>
		/// Returns false only when no KDC_MASTER row matches client, segment and registration
		/// number, after showing a message box. Returns true both when no CURR.CUPARTYMST row
		/// exists, with nothing written, and when the writes ran. Exceptions from the database
		/// calls are not caught here.
		/// </summary>
		public static bool UpdateToCurrency(string ClientCode, string scode, string RegNo)
		{
			bool FUpdate = false;
			IDbCommand ObjCmd = null;


			ObjCmd = CreateCommand();

			ObjCmd.CommandText = "SELECT * FROM KDC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE AND REG_NO=:PREG_NO";
			AddParameter(ObjCmd, "PCLIENTCODE", ClientCode);
			AddParameter(ObjCmd, "STYPE", scode);
			AddParameter(ObjCmd, "PREG_NO", RegNo);
			DataTable objDR = GetDataTable(ObjCmd);
			string NomDob = string.Empty;
			// A message box is shown, so this path assumes it runs on a UI thread with a user
			// present.
			if (!(objDR.Rows.Count > 0))
			{
				System.Windows.Forms.MessageBox.Show("Client Code " + ClientCode + " Not Found in KDC Master");
				return false;
			}

			DataRow ObjRow = objDR.Rows[0];

			ObjCmd = null;
			ObjCmd = CreateCommand();
			// Whether CURR.CUPARTYMST already holds the client decides everything else: the
			// currency side is only updated, never created.
			ObjCmd.CommandText = "SELECT * FROM CURR.CUPARTYMST WHERE PAR_CODE = :PPAR_CODE ";
			AddParameter(ObjCmd, "PPAR_CODE", ClientCode);
			DataTable objRs = GetDataTable(ObjCmd);
			string strSql = string.Empty;
			string Name = string.Empty;
			if (objRs.Rows.Count > 0)
			{
				FUpdate = true;
				// PAR_NAME=PAR_NAME is a no-op assignment. It keeps the SET list from ever being
				// empty and lets each optional clause below start with a comma.
				strSql = "UPDATE CURR.CUPARTYMST  SET PAR_NAME=PAR_NAME";

				// Each flag counts only when its text is exactly "Y". A DBNull flag turns into ""
				// through ToString and is skipped.
				if (ObjRow["CHKACTIVE"].ToString() == "Y")
				{
					strSql += ",ACSTATUS=:PACSTATUS";
				}
				if (ObjRow["CHKEXCHANGE"].ToString() == "Y")
				{
				}
				if (ObjRow["CHKDP"].ToString() == "Y")
				{
					strSql += ",DPACCOUNTNO=:PDPACCOUNTNO,DPCODE=:PDPCODE";
				}
				if (ObjRow["CHKFATCA"].ToString() == "Y")
				{
					strSql += ",FATCA_FLAG=:PFATCA_FLAG";
				}
				// The address clause adds twelve placeholders: four current-address lines, city,
				// PIN, state, country and four more address lines, all bound later from the CADD*
				// and PADD* columns.
				if (ObjRow["CHKADDRESS"].ToString() == "Y")
				{
					strSql += ",PAR_ADD1=:PPAR_ADD1,PAR_ADD2=:PPAR_ADD2,PAR_ADD3=:PPAR_ADD3,PAR_ADD4=:PPAR_ADD4,CITY=:PCITY,PINCODE=:PPINCODE,STATE=:PSTATE,COUNTRY=:PCOUNTRY,PAR_ADD11=:PPAR_ADD11,PAR_ADD21=:PPAR_ADD21,PAR_ADD31=:PPAR_ADD31,PAR_ADD41=:PPAR_ADD41";
				}
				if (ObjRow["CHKEMAIL"].ToString() == "Y")
				{
					strSql += ",EMAILNO=:PEMAILNO";
				}
				if (ObjRow["CHKMOBILE"].ToString() == "Y")
				{
					strSql += ",MOBILENO=:PMOBILENO,MOBILENOS=:PMOBILENOS,STDCODE=:PSTDCODE,PHNOS=:PPHNOS";
				}

				strSql += "  WHERE PAR_CODE = :PPAR_CODE ";
			}
			else
			{
				// With no party row, nothing is written: no nominee, bank or Aadhaar updates
				// either.
				return true;
			}

			// objCmd1 gets its SQL text now, but its parameters are added further down and it runs
			// last. Each flag that appended placeholders above must bind the same names below, or
			// the statement will fail.
			IDbCommand objCmd1 = CreateCommand();

			objCmd1.CommandText = strSql;

			// Nominee data is written directly to CURR.NOMINEE_DETAIL. It adds nothing to the
			// party UPDATE.
			if (ObjRow["CHKNOMINEE"].ToString() == "Y")
			{
				ObjCmd = null;
				ObjCmd = CreateCommand();
				// The nominee is looked up by registration number alone. Only the first row
				// returned is used.
				ObjCmd.CommandText = "SELECT * FROM SYSADM.KDC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
				AddParameter(ObjCmd, "PREG_NO", RegNo);
				DataTable objDR1 = GetDataTable(ObjCmd);
				if (objDR1.Rows.Count > 0)
				{
					ObjCmd = null;
					ObjCmd = CreateCommand();
					ObjCmd.CommandText = "SELECT * FROM CURR.NOMINEE_DETAIL WHERE CODE=:PCODE";
					AddParameter(ObjCmd, "PCODE", ClientCode);
					DataTable objNomRs = GetDataTable(ObjCmd);
					// An existing NOMINEE_DETAIL row for the client code gets an update; otherwise
					// a new row is inserted. Both paths fill the same columns.
					if (objNomRs.Rows.Count == 0)
					{
						string objNSql = string.Empty;

						IDbCommand objCmdNom = CreateCommand();
						objNSql = "INSERT INTO CURR.NOMINEE_DETAIL (CODE,NOM_FNAME,NOM_MNAME,NOM_LNAME,NOM_RELATIONSHIP,NOM_PANNO,NOM_DOB,NOM_ADD1,NOM_ADD2,NOM_ADD3,NOM_CITY,NOM_STATE,NOM_COUNTRY, \r\n";
						objNSql += "NOM_PINCODE,NOM_PHNOS,NOM_GUR_FNAME,NOM_GUR_MNAME,NOM_GUR_LNAME,NOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP,NOM_GUR_PANNO, \r\n";
						objNSql += "NOM_GUR_ADD1,NOM_GUR_ADD2,NOM_GUR_ADD3,NOM_GUR_CITY,NOM_GUR_STATE,NOM_GUR_COUNTRY,NOM_GUR_PINCODE,NOM_GUR_PHNOS) VALUES \r\n";
						objNSql += "(:PCODE,:PNOM_FNAME,:PNOM_MNAME,:PNOM_LNAME,:PNOM_RELATIONSHIP,:PNOM_PANNO,TO_DATE(:PNOM_DOB,'DD-MM-YYYY'),:PNOM_ADD1,:PNOM_ADD2,:PNOM_ADD3,:PNOM_CITY,:PNOM_STATE,:PNOM_COUNTRY, \r\n";
						objNSql += ":PNOM_PINCODE,:PNOM_PHNOS,:PNOM_GUR_FNAME,:PNOM_GUR_MNAME,:PNOM_GUR_LNAME,:PNOM_GUR_FHNAME,:PNOM_GUR_RELATIONSHIP,:PNOM_GUR_PANNO, \r\n";
						objNSql += ":PNOM_GUR_ADD1,:PNOM_GUR_ADD2,:PNOM_GUR_ADD3,:PNOM_GUR_CITY,:PNOM_GUR_STATE,:PNOM_GUR_COUNTRY,:PNOM_GUR_PINCODE,:PNOM_GUR_PHNOS) \r\n";

						objCmdNom.CommandText = objNSql;

						string NFName = "";
						string NMName = "";
						string NLName = "";
						Name = objDR1.Rows[0]["NOM_NAME"].ToString().Trim();
						// Splits the name on single spaces: the first word goes to first name and
						// the rest, in order, to last name, because when i is 2 the middle name is
						// moved into NLName and then cleared. Example: "A B" gives F="A", M="",
						// L="B". "A B C D" gives F="A", M="", L="B C D". Repeated spaces produce
						// empty words, which shift these positions.
						string[] NomArrName = Name.Split(' ');
						int i = 0;
						foreach (var strName in NomArrName)
						{
							i = i + 1;
							if (i == 1)
							{
								NFName = strName;
							}
							if (i == 2)
							{
								NMName = strName;
							}
							if (i > 2)
							{
								NLName = NLName + " " + strName;
							}
							else
							{
								NLName = NMName;
								NMName = "";
							}
						}

						string GFName = "";
						string GMName = "";
						string GLName = "";
						// The guardian name goes through the same split, so GMName is always empty
						// and all words after the first go to GLName.
						Name = objDR1.Rows[0]["GRDN_NAME"].ToString().Trim();
						string[] GArrName = Name.Split(' ');
						int j = 0;
						foreach (var strName in GArrName)
						{
							j = 1 + j;
							if (j == 1)
							{
								GFName = strName;
							}
							if (j == 2)
							{
								GMName = strName;
							}
							if (j > 2)
							{
								GLName = GLName + " " + strName;
							}
							else
							{
								GLName = GMName;
								GMName = "";
							}
						}

						string NAdd11 = "";
						string NAdd21 = "";
						string NAdd31 = "";
						string NAdd41 = "";
						string NState1 = "";

						Name = objDR1.Rows[0]["NOM_ADDRESS"].ToString().Trim();
						// The address is split on commas into at most five used parts: parts 1 to
						// 3 go to ADD1 to ADD3, part 4 to CITY and part 5 to STATE, and any
						// further parts are dropped. The parts are not trimmed: "12 Road, Area,
						// Town" gives "12 Road", " Area", " Town".
						string[] NomArrName1 = Name.Split(',');
						int k = 0;
						foreach (var strName1 in NomArrName1)
						{
							k = 1 + k;
							if (k == 1)
							{
								NAdd11 = strName1;
							}
							if (k == 2)
							{
								NAdd21 = strName1;
							}
							if (k == 3)
							{
								NAdd31 = strName1;
							}
							if (k == 4)
							{
								NAdd41 = strName1;
							}
							if (k == 5)
							{
								NState1 = strName1;
							}
						}

						// CODE comes from the KDC row's CLIENT_CODE, not the ClientCode argument,
						// though the earlier lookup makes them match.
						AddParameter(objCmdNom, "PCODE", GetDatabaseValue(ObjRow["CLIENT_CODE"], 13));
						AddParameter(objCmdNom, "PNOM_FNAME", NFName);
						AddParameter(objCmdNom, "PNOM_MNAME", NMName);
						AddParameter(objCmdNom, "PNOM_LNAME", NLName);
						AddParameter(objCmdNom, "PNOM_RELATIONSHIP", GetDatabaseValue(objDR1.Rows[0]["NOM_RELATIONS"], 21));
						AddParameter(objCmdNom, "PNOM_PANNO", GetDatabaseValue(objDR1.Rows[0]["NOM_PAN"], 21));
						NomDob = null;
						// The date of birth is formatted with GlobalVariable.DateFormat and parsed
						// by TO_DATE with 'DD-MM-YYYY'. A null or empty result is bound as
						// string.Empty, so the parameter is never null.
						NomDob = GetDatabaseValue(objDR1.Rows[0]["NOM_DOB"], GlobalVariable.DateFormat);
						if (string.IsNullOrEmpty(NomDob))
						{
							NomDob = string.Empty;
						}
						AddParameter(objCmdNom, "PNOM_DOB", NomDob);
						AddParameter(objCmdNom, "PNOM_ADD1", NAdd11);
						AddParameter(objCmdNom, "PNOM_ADD2", NAdd21);
						AddParameter(objCmdNom, "PNOM_ADD3", NAdd31);
						AddParameter(objCmdNom, "PNOM_CITY", NAdd41);
						AddParameter(objCmdNom, "PNOM_STATE", NState1);
						// Country is always bound as the literal "India" for both nominee and
						// guardian, whatever the address says.
						AddParameter(objCmdNom, "PNOM_COUNTRY", "India");
						AddParameter(objCmdNom, "PNOM_PINCODE", GetDatabaseValue(objDR1.Rows[0]["NOM_PIN"], 21));
						AddParameter(objCmdNom, "PNOM_PHNOS", GetDatabaseValue(objDR1.Rows[0]["NOM_MOBILE"], 21));


						AddParameter(objCmdNom, "PNOM_GUR_FNAME", GFName);
						AddParameter(objCmdNom, "PNOM_GUR_MNAME", GMName);
						AddParameter(objCmdNom, "PNOM_GUR_LNAME", GLName);
						// There is no source column for the guardian's father or husband name, so
						// it is stored empty.
						AddParameter(objCmdNom, "PNOM_GUR_FHNAME", "");
						AddParameter(objCmdNom, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(objDR1.Rows[0]["GRDN_RELATION"], 21));
						AddParameter(objCmdNom, "PNOM_GUR_PANNO", GetDatabaseValue(objDR1.Rows[0]["NOM_PANGRD"], 21));

						string GAdd11 = "";
						string GAdd21 = "";
						string GAdd31 = "";
						string GAdd41 = "";
						string GState1 = "";

						Name = objDR1.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
						string[] GArrName1 = Name.Split(',');
						int l = 0;
						foreach (var strName1 in GArrName1)
						{
							l = 1 + l;
							if (l == 1)
							{
								GAdd11 = strName1;
							}
							if (l == 2)
							{
								GAdd21 = strName1;
							}
							if (l == 3)
							{
								GAdd31 = strName1;
							}
							if (l == 4)
							{
								GAdd41 = strName1;
							}
							if (l == 5)
							{
								GState1 = strName1;
							}
						}

						AddParameter(objCmdNom, "PNOM_GUR_ADD1", GAdd11);
						AddParameter(objCmdNom, "PNOM_GUR_ADD2", GAdd21);
						AddParameter(objCmdNom, "PNOM_GUR_ADD3", GAdd31);
						AddParameter(objCmdNom, "PNOM_GUR_CITY", GAdd41);
						AddParameter(objCmdNom, "PNOM_GUR_STATE", GState1);
						AddParameter(objCmdNom, "PNOM_GUR_COUNTRY", "India");
						AddParameter(objCmdNom, "PNOM_GUR_PINCODE", GetDatabaseValue(objDR1.Rows[0]["GRDN_PIN"], 21));
						AddParameter(objCmdNom, "PNOM_GUR_PHNOS", GetDatabaseValue(objDR1.Rows[0]["GRDN_MOBILE"], 21));

						ExecuteNonQuery(objCmdNom);
					}
					else
					{
						string objNSql = string.Empty;

						IDbCommand objCmdNom = CreateCommand();
						// The update path matches on CODE, so every NOMINEE_DETAIL row with this
						// client code gets the same values.
						objNSql = "UPDATE CURR.NOMINEE_DETAIL SET NOM_FNAME=:PNOM_FNAME,NOM_MNAME=:PNOM_MNAME,NOM_LNAME=:PNOM_LNAME,NOM_RELATIONSHIP=:PNOM_RELATIONSHIP,NOM_PANNO=:PNOM_PANNO,NOM_DOB=:PNOM_DOB,NOM_ADD1=:PNOM_ADD1,NOM_ADD2=:PNOM_ADD2,NOM_ADD3=:PNOM_ADD3,NOM_CITY=:PNOM_CITY,NOM_STATE=:PNOM_STATE,NOM_COUNTRY=:PNOM_COUNTRY, \r\n";
						objNSql += "NOM_PINCODE=:PNOM_PINCODE,NOM_PHNOS=:PNOM_PHNOS,NOM_GUR_FNAME=:PNOM_GUR_FNAME,NOM_GUR_MNAME=:PNOM_GUR_MNAME,NOM_GUR_LNAME=:PNOM_GUR_LNAME,NOM_GUR_FHNAME=:PNOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP=:PNOM_GUR_RELATIONSHIP,NOM_GUR_PANNO=:PNOM_GUR_PANNO, \r\n";
						objNSql += "NOM_GUR_ADD1=:PNOM_GUR_ADD1,NOM_GUR_ADD2=:PNOM_GUR_ADD2,NOM_GUR_ADD3=:PNOM_GUR_ADD3,NOM_GUR_CITY=:PNOM_GUR_CITY,NOM_GUR_STATE=:PNOM_GUR_STATE,NOM_GUR_COUNTRY=:PNOM_GUR_COUNTRY,NOM_GUR_PINCODE=:PNOM_GUR_PINCODE,NOM_GUR_PHNOS=:PNOM_GUR_PHNOS WHERE CODE=:PCODE \r\n";

						objCmdNom.CommandText = objNSql;

						string NFName = "";
						string NMName = "";
						string NLName = "";
						// Names and addresses are split exactly as in the insert path above. A
						// change to one path should be mirrored in the other.
						Name = objDR1.Rows[0]["NOM_NAME"].ToString().Trim();
						string[] NomArrName = Name.Split(' ');
						int i = 0;
						foreach (var strName in NomArrName)
						{
							i = i + 1;
							if (i == 1)
							{
								NFName = strName;
							}
							if (i == 2)
							{
								NMName = strName;
							}
							if (i > 2)
							{
								NLName = NLName + " " + strName;
							}
							else
							{
								NLName = NMName;
								NMName = "";
							}
						}

						string GFName = "";
						string GMName = "";
						string GLName = "";
						Name = objDR1.Rows[0]["GRDN_NAME"].ToString().Trim();
						string[] GArrName = Name.Split(' ');
						int j = 0;
						foreach (var strName in GArrName)
						{
							j = 1 + j;
							if (j == 1)
							{
								GFName = strName;
							}
							if (j == 2)
							{
								GMName = strName;
							}
							if (j > 2)
							{
								GLName = GLName + " " + strName;
							}
							else
							{
								GLName = GMName;
								GMName = "";
							}
						}

						string NAdd11 = "";
						string NAdd21 = "";
						string NAdd31 = "";
						string NAdd41 = "";
						string NState1 = "";

						Name = objDR1.Rows[0]["NOM_ADDRESS"].ToString().Trim();
						string[] NomArrName1 = Name.Split(',');
						int k = 0;
						foreach (var strName1 in NomArrName1)
						{
							k = 1 + k;
							if (k == 1)
							{
								NAdd11 = strName1;
							}
							if (k == 2)
							{
								NAdd21 = strName1;
							}
							if (k == 3)
							{
								NAdd31 = strName1;
							}
							if (k == 4)
							{
								NAdd41 = strName1;
							}
							if (k == 5)
							{
								NState1 = strName1;
							}
						}

						AddParameter(objCmdNom, "PCODE", GetDatabaseValue(ObjRow["CLIENT_CODE"], 13));
						AddParameter(objCmdNom, "PNOM_FNAME", NFName);
						AddParameter(objCmdNom, "PNOM_MNAME", NMName);
						AddParameter(objCmdNom, "PNOM_LNAME", NLName);
						AddParameter(objCmdNom, "PNOM_RELATIONSHIP", GetDatabaseValue(objDR1.Rows[0]["NOM_RELATIONS"], 21));
						AddParameter(objCmdNom, "PNOM_PANNO", GetDatabaseValue(objDR1.Rows[0]["NOM_PAN"], 21));
						NomDob = null;
						// Unlike the insert path, the date of birth is read without a format
						// argument and bound straight to NOM_DOB, with no TO_DATE. The date
						// conversion is left to the driver and the database.
						NomDob = GetDatabaseValue(objDR1.Rows[0]["NOM_DOB"]);
						if (string.IsNullOrEmpty(NomDob))
						{
							NomDob = string.Empty;
						}
						AddParameter(objCmdNom, "PNOM_DOB", NomDob);
						AddParameter(objCmdNom, "PNOM_ADD1", NAdd11);
						AddParameter(objCmdNom, "PNOM_ADD2", NAdd21);
						AddParameter(objCmdNom, "PNOM_ADD3", NAdd31);
						AddParameter(objCmdNom, "PNOM_CITY", NAdd41);
						AddParameter(objCmdNom, "PNOM_STATE", NState1);
						AddParameter(objCmdNom, "PNOM_COUNTRY", "India");
						AddParameter(objCmdNom, "PNOM_PINCODE", GetDatabaseValue(objDR1.Rows[0]["NOM_PIN"], 21));
						AddParameter(objCmdNom, "PNOM_PHNOS", GetDatabaseValue(objDR1.Rows[0]["NOM_MOBILE"], 21));


						AddParameter(objCmdNom, "PNOM_GUR_FNAME", GFName);
						AddParameter(objCmdNom, "PNOM_GUR_MNAME", GMName);
						AddParameter(objCmdNom, "PNOM_GUR_LNAME", GLName);
						AddParameter(objCmdNom, "PNOM_GUR_FHNAME", "");
						AddParameter(objCmdNom, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(objDR1.Rows[0]["GRDN_RELATION"], 21));
						AddParameter(objCmdNom, "PNOM_GUR_PANNO", GetDatabaseValue(objDR1.Rows[0]["NOM_PANGRD"], 21));

						string GAdd11 = "";
						string GAdd21 = "";
						string GAdd31 = "";
						string GAdd41 = "";
						string GState1 = "";

						Name = objDR1.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
						string[] GArrName1 = Name.Split(',');
						int l = 0;
						foreach (var strName1 in GArrName1)
						{
							l = 1 + l;
							if (l == 1)
							{
								GAdd11 = strName1;
							}
							if (l == 2)
							{
								GAdd21 = strName1;
							}
							if (l == 3)
							{
								GAdd31 = strName1;
							}
							if (l == 4)
							{
								GAdd41 = strName1;
							}
							if (l == 5)
							{
								GState1 = strName1;
							}
						}

						AddParameter(objCmdNom, "PNOM_GUR_ADD1", GAdd11);
						AddParameter(objCmdNom, "PNOM_GUR_ADD2", GAdd21);
						AddParameter(objCmdNom, "PNOM_GUR_ADD3", GAdd31);
						AddParameter(objCmdNom, "PNOM_GUR_CITY", GAdd41);
						AddParameter(objCmdNom, "PNOM_GUR_STATE", GState1);
						AddParameter(objCmdNom, "PNOM_GUR_COUNTRY", "India");
						AddParameter(objCmdNom, "PNOM_GUR_PINCODE", GetDatabaseValue(objDR1.Rows[0]["GRDN_PIN"], 21));
						AddParameter(objCmdNom, "PNOM_GUR_PHNOS", GetDatabaseValue(objDR1.Rows[0]["GRDN_MOBILE"], 21));

						ExecuteNonQuery(objCmdNom);
					}
				}
			}

			if (ObjRow["CHKBROKRAGE"].ToString() == "Y")
			{
			}

			if (ObjRow["CHKACTIVE"].ToString() == "Y")
			{
				// AC_STATUS fills the ACSTATUS placeholder added when CHKACTIVE was "Y".
				AddParameter(objCmd1, "PACSTATUS", GetDatabaseValue(ObjRow["AC_STATUS"], 15));
			}
			if (ObjRow["CHKEXCHANGE"].ToString() == "Y")
			{
			}
			if (ObjRow["CHKDP"].ToString() == "Y")
			{
				AddParameter(objCmd1, "PDPACCOUNTNO", GetDatabaseValue(ObjRow["DP_BEN_ID1"], 9));
				AddParameter(objCmd1, "PDPCODE", GetDatabaseValue(ObjRow["DPID1"], 9));
			}
			// Bank rows are always inserted, never updated, so running this twice for the same
			// client adds duplicate CURR.BANKDETAILS rows.
			if (ObjRow["CHKBANK"].ToString() == "Y")
			{
				IDbCommand objCmdBk1 = null;
				// Account 1 is inserted only when BANK_ACNO1 is not DBNull. An empty string still
				// counts as present.
				if (!(ObjRow["BANK_ACNO1"] == DBNull.Value))
				{
					strSql = "INSERT INTO CURR.BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,IFSC)VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PIFCCODE)";
					objCmdBk1 = CreateCommand();
					objCmdBk1.CommandText = strSql;
					AddParameter(objCmdBk1, "PCLIENTCODE", ClientCode);
					AddParameter(objCmdBk1, "PBANKACNO", GetDatabaseValue(ObjRow["BANK_ACNO1"], 51));
					AddParameter(objCmdBk1, "PBANKNAME", GetDatabaseValue(ObjRow["BANK_NAME1"], 51));
					Name = GetDatabaseValue(ObjRow["BANK_ADDRESS1"]);
					// BANK_ADDRESS1 is spread across BANKADD1 to BANKADD3 by Mid at starts 0, 20
					// and 40, each with length 20.
					AddParameter(objCmdBk1, "PBANKADD1", Mid(Name, 0, 20));
					AddParameter(objCmdBk1, "PBANKADD2", Mid(Name, 20, 20));
					AddParameter(objCmdBk1, "PBANKADD3", Mid(Name, 40, 20));
					// When account 1 is primary, every existing bank row of the client has its
					// SLNO cleared first. The new row alone then carries SLNO '1'. Example: with
					// BANKPRI "1", account 1 gets '1' and account 2 gets ''. With any other
					// BANKPRI, account 1 gets ''.
					if (ObjRow["BANKPRI"].ToString() == "1")
					{
						ObjCmd = null;
						ObjCmd = CreateCommand();
						ObjCmd.CommandText = "UPDATE CURR.BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
						AddParameter(ObjCmd, "PCLIENTCODE", ClientCode);
						ExecuteNonQuery(ObjCmd);

						AddParameter(objCmdBk1, "PSLNO", "1");
					}
					else
					{
						AddParameter(objCmdBk1, "PSLNO", string.Empty);
					}

					// The account type text is mapped through getcodeName with "19" before it is
					// stored.
					AddParameter(objCmdBk1, "PAC_TYPE", getcodeName("19", ObjRow["BANK_ACTYPE1"].ToString()));
					AddParameter(objCmdBk1, "PMICRNO", GetDatabaseValue(ObjRow["BANK_MICR1"], 51));
					AddParameter(objCmdBk1, "PIFCCODE", GetDatabaseValue(ObjRow["BANK_IFSC1"], 51));
					ExecuteNonQuery(objCmdBk1);
				}

				// Account 2 is inserted after account 1. With BANKPRI "2", the clearing below also
				// blanks the SLNO of the account 1 row just inserted, which was already empty in
				// that case.
				if (!(ObjRow["BANK_ACNO2"] == DBNull.Value))
				{
					strSql = "INSERT INTO CURR.BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,IFSC)VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PIFCCODE)";
					objCmdBk1 = CreateCommand();
					objCmdBk1.CommandText = strSql;
					AddParameter(objCmdBk1, "PCLIENTCODE", ClientCode);
					AddParameter(objCmdBk1, "PBANKACNO", GetDatabaseValue(ObjRow["BANK_ACNO2"], 51));
					AddParameter(objCmdBk1, "PBANKNAME", GetDatabaseValue(ObjRow["BANK_NAME2"], 51));
					Name = GetDatabaseValue(ObjRow["BANK_ADDRESS2"]);
					AddParameter(objCmdBk1, "PBANKADD1", Mid(Name, 0, 20));
					AddParameter(objCmdBk1, "PBANKADD2", Mid(Name, 20, 20));
					AddParameter(objCmdBk1, "PBANKADD3", Mid(Name, 40, 20));
					// When account 2 is marked primary, the client's other rows lose their SLNO first.
					if (ObjRow["BANKPRI"].ToString() == "2")
					{
						ObjCmd = CreateCommand();
						ObjCmd.CommandText = "UPDATE CURR.BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
						AddParameter(ObjCmd, "PCLIENTCODE", ClientCode);
						ExecuteNonQuery(ObjCmd);
					}
					AddParameter(objCmdBk1, "PSLNO", ObjRow["BANKPRI"].ToString() == "2" ? "1" : string.Empty);
					AddParameter(objCmdBk1, "PAC_TYPE", getcodeName("19", ObjRow["BANK_ACTYPE2"].ToString()));
					AddParameter(objCmdBk1, "PMICRNO", GetDatabaseValue(ObjRow["BANK_MICR2"], 51));
					AddParameter(objCmdBk1, "PIFCCODE", GetDatabaseValue(ObjRow["BANK_IFSC2"], 51));
					ExecuteNonQuery(objCmdBk1);
				}

				// Runs after the inserts so that CUPARTYMST picks up the SLNO '1' row.
				UpdateBankPriCurrency(ClientCode);
			}
			// FATKA_DECL fills FATCA_FLAG.
			if (ObjRow["CHKFATCA"].ToString() == "Y")
			{
				AddParameter(objCmd1, "PFATCA_FLAG", GetDatabaseValue(ObjRow["FATKA_DECL"], 2));
			}
			// The address values are bound in a different order from the placeholders in the SET
			// clause. They are matched by placeholder name.
			if (ObjRow["CHKADDRESS"].ToString() == "Y")
			{
				AddParameter(objCmd1, "PPAR_ADD1", GetDatabaseValue(ObjRow["CADD"], 46));
				AddParameter(objCmd1, "PPAR_ADD2", GetDatabaseValue(ObjRow["CADD2"], 46));
				AddParameter(objCmd1, "PPAR_ADD3", GetDatabaseValue(ObjRow["CADD3"], 46));
				AddParameter(objCmd1, "PPAR_ADD4", GetDatabaseValue(ObjRow["CADD4"], 36));
				AddParameter(objCmd1, "PPAR_ADD11", GetDatabaseValue(ObjRow["PADD"], 36));
				AddParameter(objCmd1, "PPAR_ADD21", GetDatabaseValue(ObjRow["PADD2"], 36));
				AddParameter(objCmd1, "PPAR_ADD31", GetDatabaseValue(ObjRow["PADD3"], 36));
				AddParameter(objCmd1, "PPAR_ADD41", GetDatabaseValue(ObjRow["PADD4"], 36));
				AddParameter(objCmd1, "PCITY", GetDatabaseValue(ObjRow["CCITY"], 21));
				AddParameter(objCmd1, "PPINCODE", GetDatabaseValue(ObjRow["CPIN"], 8));
				// State and country are resolved with a StaticDataType argument and upper-cased
				// before they are stored.
				AddParameter(objCmd1, "PSTATE", GetDatabaseValue(ObjRow["CSTATE"], 36, StaticDataType.State).ToUpper());
				AddParameter(objCmd1, "PCOUNTRY", GetDatabaseValue(ObjRow["CCOUNTRY"], 36, StaticDataType.Country).ToUpper());
			}
			// Aadhaar goes to CURR.PERSONAL_DETAIL in its own statement, which runs at once. It
			// does not depend on the party UPDATE succeeding.
			if (ObjRow["CHKAADHAR"].ToString() == "Y")
			{
				IDbCommand objCmd3 = null;
				strSql = "UPDATE CURR.PERSONAL_DETAIL SET AADHARNO = :PAADHARNO WHERE CODE = :PCODE ";
				objCmd3 = CreateCommand();
				objCmd3.CommandText = strSql;
				AddParameter(objCmd3, "PCODE", ClientCode);
				AddParameter(objCmd3, "PAADHARNO", GetDatabaseValue(ObjRow["AADHAR"], 13));
				ExecuteNonQuery(objCmd3);
			}
			if (ObjRow["CHKEMAIL"].ToString() == "Y")
			{
				AddParameter(objCmd1, "PEMAILNO", GetDatabaseValue(ObjRow["EMAIL"], 151));
			}
			if (ObjRow["CHKMOBILE"].ToString() == "Y")
			{
				// MOBILE2 goes to MOBILENO and MOBILE goes to MOBILENOS, so the two source numbers
				// land in swapped-looking columns.
				AddParameter(objCmd1, "PMOBILENO", GetDatabaseValue(ObjRow["MOBILE2"], 21));
				AddParameter(objCmd1, "PMOBILENOS", GetDatabaseValue(ObjRow["MOBILE"], 21));
				AddParameter(objCmd1, "PSTDCODE", GetDatabaseValue(ObjRow["ISDSTD"], 16));
				AddParameter(objCmd1, "PPHNOS", GetDatabaseValue(ObjRow["PHONENO"], 51));
			}

			// PAR_CODE is bound last for the WHERE clause. Then the party UPDATE runs, after any
			// nominee, bank and Aadhaar writes above.
			AddParameter(objCmd1, "PPAR_CODE", ClientCode);
			ExecuteNonQuery(objCmd1);

			return true;
		}
		#endregion

	}
}
