namespace Utility
{
    partial class ApiData
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnAPIHolding = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnBankUpload = new System.Windows.Forms.Button();
            this.btnbrws = new System.Windows.Forms.Button();
            this.txtToken1 = new System.Windows.Forms.TextBox();
            this.btnAPIBank = new System.Windows.Forms.Button();
            this.lblBank = new System.Windows.Forms.Label();
            this.txtBankData = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnBankReport = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCashUpload = new System.Windows.Forms.Button();
            this.btnBrwsCash = new System.Windows.Forms.Button();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.btnCashExport = new System.Windows.Forms.Button();
            this.lblCash = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCashEq = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnBrowes = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblTotalHolding = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnToken = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAPIHolding
            // 
            this.btnAPIHolding.Location = new System.Drawing.Point(453, 44);
            this.btnAPIHolding.Name = "btnAPIHolding";
            this.btnAPIHolding.Size = new System.Drawing.Size(95, 30);
            this.btnAPIHolding.TabIndex = 0;
            this.btnAPIHolding.Text = "Submit API";
            this.btnAPIHolding.UseVisualStyleBackColor = true;
            this.btnAPIHolding.Click += new System.EventHandler(this.btnAPIHolding_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(7, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(722, 457);
            this.panel1.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Silver;
            this.groupBox3.Controls.Add(this.btnBankUpload);
            this.groupBox3.Controls.Add(this.btnbrws);
            this.groupBox3.Controls.Add(this.txtToken1);
            this.groupBox3.Controls.Add(this.btnAPIBank);
            this.groupBox3.Controls.Add(this.lblBank);
            this.groupBox3.Controls.Add(this.txtBankData);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.btnBankReport);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(14, 308);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(691, 124);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Trading Eod Balance Upload";
            // 
            // btnBankUpload
            // 
            this.btnBankUpload.Location = new System.Drawing.Point(350, 86);
            this.btnBankUpload.Name = "btnBankUpload";
            this.btnBankUpload.Size = new System.Drawing.Size(89, 23);
            this.btnBankUpload.TabIndex = 3;
            this.btnBankUpload.Text = "Upload";
            this.btnBankUpload.UseVisualStyleBackColor = true;
            this.btnBankUpload.Click += new System.EventHandler(this.btnBankUpload_Click);
            // 
            // btnbrws
            // 
            this.btnbrws.Location = new System.Drawing.Point(269, 86);
            this.btnbrws.Name = "btnbrws";
            this.btnbrws.Size = new System.Drawing.Size(75, 23);
            this.btnbrws.TabIndex = 3;
            this.btnbrws.Text = "Browse";
            this.btnbrws.UseVisualStyleBackColor = true;
            this.btnbrws.Click += new System.EventHandler(this.btnbrws_Click);
            // 
            // txtToken1
            // 
            this.txtToken1.Location = new System.Drawing.Point(106, 54);
            this.txtToken1.Name = "txtToken1";
            this.txtToken1.Size = new System.Drawing.Size(455, 20);
            this.txtToken1.TabIndex = 2;
            // 
            // btnAPIBank
            // 
            this.btnAPIBank.Location = new System.Drawing.Point(448, 84);
            this.btnAPIBank.Name = "btnAPIBank";
            this.btnAPIBank.Size = new System.Drawing.Size(95, 28);
            this.btnAPIBank.TabIndex = 0;
            this.btnAPIBank.Text = "Submit API";
            this.btnAPIBank.UseVisualStyleBackColor = true;
            this.btnAPIBank.Click += new System.EventHandler(this.btnAPIBank_Click);
            // 
            // lblBank
            // 
            this.lblBank.AutoSize = true;
            this.lblBank.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBank.ForeColor = System.Drawing.Color.Red;
            this.lblBank.Location = new System.Drawing.Point(532, 16);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(11, 13);
            this.lblBank.TabIndex = 1;
            this.lblBank.Text = ".";
            // 
            // txtBankData
            // 
            this.txtBankData.Location = new System.Drawing.Point(106, 86);
            this.txtBankData.Name = "txtBankData";
            this.txtBankData.Size = new System.Drawing.Size(156, 20);
            this.txtBankData.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(33, 59);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Token No";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Select File";
            // 
            // btnBankReport
            // 
            this.btnBankReport.Location = new System.Drawing.Point(567, 83);
            this.btnBankReport.Name = "btnBankReport";
            this.btnBankReport.Size = new System.Drawing.Size(114, 30);
            this.btnBankReport.TabIndex = 0;
            this.btnBankReport.Text = "Report";
            this.btnBankReport.UseVisualStyleBackColor = true;
            this.btnBankReport.Click += new System.EventHandler(this.btnBankReport_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.DarkGreen;
            this.label7.Location = new System.Drawing.Point(445, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Total Record";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Coral;
            this.groupBox2.Controls.Add(this.btnCashUpload);
            this.groupBox2.Controls.Add(this.btnBrwsCash);
            this.groupBox2.Controls.Add(this.txtToken);
            this.groupBox2.Controls.Add(this.btnCashExport);
            this.groupBox2.Controls.Add(this.lblCash);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.txtCashEq);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(14, 163);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(691, 124);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Trading Cash And Cash Equivalent Upload";
            // 
            // btnCashUpload
            // 
            this.btnCashUpload.Location = new System.Drawing.Point(386, 77);
            this.btnCashUpload.Name = "btnCashUpload";
            this.btnCashUpload.Size = new System.Drawing.Size(89, 23);
            this.btnCashUpload.TabIndex = 3;
            this.btnCashUpload.Text = "Upload";
            this.btnCashUpload.UseVisualStyleBackColor = true;
            this.btnCashUpload.Click += new System.EventHandler(this.btnCashUpload_Click);
            // 
            // btnBrwsCash
            // 
            this.btnBrwsCash.Location = new System.Drawing.Point(305, 77);
            this.btnBrwsCash.Name = "btnBrwsCash";
            this.btnBrwsCash.Size = new System.Drawing.Size(75, 23);
            this.btnBrwsCash.TabIndex = 3;
            this.btnBrwsCash.Text = "Browse";
            this.btnBrwsCash.UseVisualStyleBackColor = true;
            this.btnBrwsCash.Click += new System.EventHandler(this.btnBrwsCash_Click);
            // 
            // txtToken
            // 
            this.txtToken.Location = new System.Drawing.Point(142, 40);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(455, 20);
            this.txtToken.TabIndex = 2;
            // 
            // btnCashExport
            // 
            this.btnCashExport.Location = new System.Drawing.Point(478, 73);
            this.btnCashExport.Name = "btnCashExport";
            this.btnCashExport.Size = new System.Drawing.Size(95, 30);
            this.btnCashExport.TabIndex = 0;
            this.btnCashExport.Text = "Submit API";
            this.btnCashExport.UseVisualStyleBackColor = true;
            this.btnCashExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblCash
            // 
            this.lblCash.AutoSize = true;
            this.lblCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCash.ForeColor = System.Drawing.Color.Red;
            this.lblCash.Location = new System.Drawing.Point(532, 16);
            this.lblCash.Name = "lblCash";
            this.lblCash.Size = new System.Drawing.Size(11, 13);
            this.lblCash.TabIndex = 1;
            this.lblCash.Text = ".";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(69, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Token No";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(69, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Select File";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.DarkGreen;
            this.label5.Location = new System.Drawing.Point(445, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Total Record";
            // 
            // txtCashEq
            // 
            this.txtCashEq.Location = new System.Drawing.Point(142, 77);
            this.txtCashEq.Name = "txtCashEq";
            this.txtCashEq.Size = new System.Drawing.Size(156, 20);
            this.txtCashEq.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Silver;
            this.groupBox1.Controls.Add(this.btnUpload);
            this.groupBox1.Controls.Add(this.btnBrowes);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Controls.Add(this.lblTotalHolding);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnToken);
            this.groupBox1.Controls.Add(this.btnReport);
            this.groupBox1.Controls.Add(this.btnAPIHolding);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(14, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(691, 124);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Trading Holding Upload";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(358, 48);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(89, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnBrowes
            // 
            this.btnBrowes.Location = new System.Drawing.Point(277, 48);
            this.btnBrowes.Name = "btnBrowes";
            this.btnBrowes.Size = new System.Drawing.Size(75, 23);
            this.btnBrowes.TabIndex = 3;
            this.btnBrowes.Text = "Browse";
            this.btnBrowes.UseVisualStyleBackColor = true;
            this.btnBrowes.Click += new System.EventHandler(this.btnBrowes_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(114, 48);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(156, 20);
            this.txtFilePath.TabIndex = 2;
            // 
            // lblTotalHolding
            // 
            this.lblTotalHolding.AutoSize = true;
            this.lblTotalHolding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalHolding.ForeColor = System.Drawing.Color.Red;
            this.lblTotalHolding.Location = new System.Drawing.Point(515, 16);
            this.lblTotalHolding.Name = "lblTotalHolding";
            this.lblTotalHolding.Size = new System.Drawing.Size(11, 13);
            this.lblTotalHolding.TabIndex = 1;
            this.lblTotalHolding.Text = ".";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DarkGreen;
            this.label2.Location = new System.Drawing.Point(428, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Total Record";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select File";
            // 
            // btnToken
            // 
            this.btnToken.Location = new System.Drawing.Point(429, 88);
            this.btnToken.Name = "btnToken";
            this.btnToken.Size = new System.Drawing.Size(114, 30);
            this.btnToken.TabIndex = 0;
            this.btnToken.Text = "Get Token";
            this.btnToken.UseVisualStyleBackColor = true;
            this.btnToken.Click += new System.EventHandler(this.btnToken_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(571, 88);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(114, 30);
            this.btnReport.TabIndex = 0;
            this.btnReport.Text = "Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // ApiData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 474);
            this.Controls.Add(this.panel1);
            this.Name = "ApiData";
            this.Text = "API Master";
            this.Load += new System.EventHandler(this.ApiData_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnAPIHolding;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnAPIBank;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCashExport;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button btnBrowes;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label lblTotalHolding;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBankUpload;
        private System.Windows.Forms.Button btnbrws;
        private System.Windows.Forms.TextBox txtBankData;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCashUpload;
        private System.Windows.Forms.Button btnBrwsCash;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCashEq;
        private System.Windows.Forms.Label lblBank;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblCash;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Button btnBankReport;
        private System.Windows.Forms.Button btnToken;
        private System.Windows.Forms.TextBox txtToken1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Label label6;
    }
}
