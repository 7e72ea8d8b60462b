using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using RestSharp;

namespace Utility
{
    public class Allocation_of_collateral : Form
    {
        public Dictionary<string, string> dicAll { get; set; }
        public int timerCount { get; set; }
        public int messageCount { get; set; }
        public int seqNo { get; set; }
        public int tradeCount { get; set; }
        public int fileTradeCount { get; set; }
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string scope { get; set; }
        public int expires_in { get; set; }
        public DateTime tokenExpiry { get; set; }


        public Allocation_of_collateral()
        {
            InitializeComponent();
            if (!GlobalFunctions.IsDatabaseActive())
            {
                MessageBox.Show("Database Not Running");
                Application.Exit();
                return;
            }
            GetNoRecord(); 
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog filedialog = new OpenFileDialog();
            filedialog.ShowDialog();
            string fileName = filedialog.FileName;
            txtFilePath.Text = fileName;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            string strFileName = txtFilePath.Text;
            Loader.FileAllocationLoading(strFileName);
            GetNoRecord();
        }

        public void GetNoRecord()
        {           
            IDbCommand cmd = null;         
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*) TOTAL from CmiAllocation ";
            DataTable dt1 = GlobalFunctions.GetDataTable(cmd);
            if (dt1.Rows.Count != 0)
            {
                lblTotalHolding.Text = dt1.Rows[0]["TOTAL"].ToString();
            }
            else
            {
                lblTotalHolding.Text = "0";
            }
        }

        private void btnAPIHolding_Click(object sender, EventArgs e)
        {
            getToken();
            // Sent only with a token that was given and has not expired.
            if (tokenExpiry > DateTime.Now) getCmiAllocation();
        }
        #region API

        public void getCmiAllocationdata()
        {
            CmiHeader cmiHeader = new CmiHeader();
            string sData = string.Empty;
            string sReq = "";
            string seqNo = "";
            CmiAllocation cmiAlocation = new CmiAllocation();
            IDbCommand cmd = null;

            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from CmiAllocation WHERE [Action]<> 'Del' and [IS_DATA_SENT] is null";
            DataTable dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count != 0)
            {
                cmiHeader.version = "1.0";
                cmiHeader.data = seqNo;
                cmiHeader.msgId = dt.Rows[0][""].ToString() + DateTime.Now.ToString("yyyyMMdd") + "0000001";
                cmiHeader.requestType = dt.Rows[0][""].ToString();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    cmiAlocation.CurrentDate = dt.Rows[i]["CurrentDate"].ToString();
                    cmiAlocation.Segment = dt.Rows[i]["Segment"].ToString();
                    cmiAlocation.CMCode = dt.Rows[i]["CMCode"].ToString();
                    cmiAlocation.TMCode = dt.Rows[i]["TMCode"].ToString();
                    cmiAlocation.CPCode = "";
                    cmiAlocation.CliCode = dt.Rows[i]["CliCode"].ToString();
                    cmiAlocation.AccountType = dt.Rows[i]["AccountType"].ToString();
                    cmiAlocation.Amount = dt.Rows[i]["Amount"].ToString();
                    cmiAlocation.Filler1 = "";
                    cmiAlocation.Filler2 = "";
                    cmiAlocation.Filler3 = "";
                    cmiAlocation.Filler4 = "";
                    cmiAlocation.Filler5 = "";
                    cmiAlocation.Filler6 = "";
                    cmiAlocation.Action = dt.Rows[i]["Action"].ToString();
                    sReq = sReq + ","+JsonConvert.SerializeObject(cmiAlocation);
                }
                string sAll = "{" + sReq + " }";
            }
        }

        public void getCmiAllocation()
        {
            string sData = string.Empty;
            string sReq1 = "";
            string seqNo = "";
            CmiAllocation cmiAlocation = new CmiAllocation();
            IDbCommand cmd = null;

            string allocationRequest = string.Empty;

            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from CmiAllocation WHERE [Action]<> 'Del' and [IS_DATA_SENT] is null";

            allocationRequest = "{" +
                    "\"version\": \"1.0\", " +
                    "\"data\": { " +
                                        "\"msgId\": \"" + "22222202110140000001" + "\", " +
                                        "\"requestType\": \"" + "I" + "\", " +
                                        "\"allocationRequest\": [ " ;
               DataTable dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    cmiAlocation.CurrentDate = dt.Rows[i]["CurrentDate"].ToString();
                    cmiAlocation.Segment = dt.Rows[i]["Segment"].ToString();
                    cmiAlocation.CMCode = dt.Rows[i]["CMCode"].ToString();
                    cmiAlocation.TMCode = dt.Rows[i]["TMCode"].ToString();
                    cmiAlocation.CPCode = "";
                    cmiAlocation.CliCode = dt.Rows[i]["CliCode"].ToString();
                    cmiAlocation.AccountType = dt.Rows[i]["AccountType"].ToString();
                    cmiAlocation.Amount = dt.Rows[i]["Amount"].ToString();
                    cmiAlocation.Filler1 = "";
                    cmiAlocation.Filler2 = "";
                    cmiAlocation.Filler3 = "";
                    cmiAlocation.Filler4 = "";
                    cmiAlocation.Filler5 = "";
                    cmiAlocation.Filler6 = "";
                    cmiAlocation.Action = dt.Rows[i]["Action"].ToString();
                    sReq1 = sReq1 + ","+JsonConvert.SerializeObject(cmiAlocation);
                }
                allocationRequest = allocationRequest + sReq1.TrimStart(',');
                allocationRequest = allocationRequest + " ] } }";

                var client = new RestClient(ConfigurationManager.AppSettings["NscclAllocation"]);
                var request = new RestRequest(Method.POST);
                request.AddHeader("authorization", "Bearer " + access_token);
                request.AddHeader("accept", "application/json");
                request.AddParameter("application/json", allocationRequest, ParameterType.RequestBody);
                IRestResponse response = client.Execute(request);
                addLog(response.Content, "getCmiAllocation");
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The rows this request carried: the same filter as the select above.
                    cmd = GlobalFunctions.CreateCommand();
                    cmd.CommandText = "UPDATE CmiAllocation SET IS_DATA_SENT = :PSENT WHERE Action <> :PACTION and IS_DATA_SENT is null";
                    GlobalFunctions.AddParameter(cmd, "PSENT", "Y");
                    GlobalFunctions.AddParameter(cmd, "PACTION", "Del");
                    GlobalFunctions.ExecuteNonQuery(cmd);
                }
            }
        }
        private string getNounce()
        {
            return Base64Encode(DateTime.Now.ToString("ddMMyyyyHHmmssfff") + ":" + "120457");
        }

        public string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        public void addLog(string str, string func)
        {
            try
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + func + ": " + str);
            }
            catch (Exception)
            {
            }
        }

        private  void getToken()
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var client = new RestClient(ConfigurationManager.AppSettings["Nsccl"] + "/coll-token");
                var request = new RestRequest(Method.POST);
                request.AddHeader("postman-token", "<POSTMAN_TOKEN>");
                request.AddHeader("cache-control", "no-cache");
                request.AddHeader("authorization", "Basic " + ConfigurationManager.AppSettings["NscclClientCredentials"]);
                request.AddHeader("accept", "application/json");
                request.AddHeader("nonce", getNounce());
                request.AddHeader("content-type", "application/x-www-form-urlencoded");
                request.AddParameter("application/x-www-form-urlencoded", "grant_type=client_credentials", ParameterType.RequestBody);
                IRestResponse response = client.Execute(request);
                var content = response.Content;
                var dicAll = JsonConvert.DeserializeObject<Dictionary<string, string>>(content);

                expires_in = int.Parse(dicAll["expires_in"]);
                access_token = dicAll["access_token"];
                token_type = dicAll["token_type"];
                scope = dicAll["scope"];
                tokenExpiry = DateTime.Now.AddSeconds((expires_in - 10));
                addLog("Token Generated.", "getToken");
            }
            catch (Exception ex)
            {
                addLog(ex.Message, "getToken");
            }
        }
        #endregion API
        #region InutilityForm
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblTotalHolding = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAPIHolding = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Silver;
            this.groupBox1.Controls.Add(this.btnUpload);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Controls.Add(this.lblTotalHolding);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnAPIHolding);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(7, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(510, 339);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Allocation of collateral";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(359, 81);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(89, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(278, 81);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(115, 81);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(156, 20);
            this.txtFilePath.TabIndex = 2;
            // 
            // lblTotalHolding
            // 
            this.lblTotalHolding.AutoSize = true;
            this.lblTotalHolding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalHolding.ForeColor = System.Drawing.Color.Red;
            this.lblTotalHolding.Location = new System.Drawing.Point(442, 25);
            this.lblTotalHolding.Name = "lblTotalHolding";
            this.lblTotalHolding.Size = new System.Drawing.Size(11, 13);
            this.lblTotalHolding.TabIndex = 1;
            this.lblTotalHolding.Text = ".";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DarkGreen;
            this.label2.Location = new System.Drawing.Point(355, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Total Record";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select File";
            // 
            // btnAPIHolding
            // 
            this.btnAPIHolding.Location = new System.Drawing.Point(359, 142);
            this.btnAPIHolding.Name = "btnAPIHolding";
            this.btnAPIHolding.Size = new System.Drawing.Size(95, 30);
            this.btnAPIHolding.TabIndex = 0;
            this.btnAPIHolding.Text = "Submit API";
            this.btnAPIHolding.UseVisualStyleBackColor = true;
            this.btnAPIHolding.Click += new System.EventHandler(this.btnAPIHolding_Click);
            // 
            // Allocation_of_collateral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(533, 362);
            this.Controls.Add(this.groupBox1);
            this.Name = "Allocation_of_collateral";
            this.Text = "Allocation_of_collateral";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion



        private GroupBox groupBox1;
        private Button btnUpload;
        private Button btnBrowse;
        private TextBox txtFilePath;
        private Label lblTotalHolding;
        private Label label2;
        private Label label1;
        private Button btnAPIHolding;
        #endregion InutilityForm

    }
}
