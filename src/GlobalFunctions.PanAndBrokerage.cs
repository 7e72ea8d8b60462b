/*
 * Looks up a PAN by registration number and passes brokerage strings through after a numeric
 * check; both helpers return an empty string for empty input.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using Newtonsoft.Json.Linq;
using System.Web;


namespace Utility
{
    public partial class GlobalFunctions
    {

       
        public static string GetPan(string RegNo, string TYPE)
        {
            string Pann = "";
            if (RegNo != "")
            {
                IDbCommand NewDBCommand = CreateCommand();
                // Only the exact value "KYC" reads KYC_MASTER; any other TYPE falls through to
                // KDC_MASTER.
                if (TYPE == "KYC")
                {
                    NewDBCommand.CommandText = "SELECT PAN FROM KYC_MASTER WHERE REG_NO=:PREG_NO";
                }
                else
                {
                    NewDBCommand.CommandText = "SELECT PAN FROM KDC_MASTER WHERE REG_NO=:PREG_NO";
                }
                AddParameter(NewDBCommand, "PREG_NO", RegNo);
                // With a null table or no matching row the result stays empty; with several rows
                // only the first PAN is used.
                DataTable dtresult = GetDataTable(NewDBCommand);
                if (dtresult != null && dtresult.Rows.Count > 0)
                {
                    Pann = dtresult.Rows[0]["PAN"].ToString();
                }

            }
            return Pann;

        }
        public static string getConvertBrok(string data)
        {
            string res = "";
            if (data != "")
            {
                // Non-numeric text throws a FormatException here.
                double databroK = Convert.ToDouble(data);
                string str = databroK.ToString();
                string[] data1 = str.Split('.');
                int i = 0;
                // Split always yields at least one element, so the first pass returns the input
                // unchanged, e.g. "12.50" comes back as "12.50".
                foreach (var item in data1)
                {
                    i += 1;
                    if (i == 1)
                    {
                        res = data;
                        return res;
                    }

                }
            }
            return res;
        }
    }
}
