namespace Utility
{
    partial class NSEApi
    {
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbExch = new System.Windows.Forms.ComboBox();
            this.cmbAPiTyp = new System.Windows.Forms.ComboBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnBrowes = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAPIHolding = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.btnGetToken = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(614, 285);
            this.panel1.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox1.Controls.Add(this.cmbExch);
            this.groupBox1.Controls.Add(this.cmbAPiTyp);
            this.groupBox1.Controls.Add(this.btnGetToken);
            this.groupBox1.Controls.Add(this.btnUpload);
            this.groupBox1.Controls.Add(this.btnBrowes);
            this.groupBox1.Controls.Add(this.txtToken);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnAPIHolding);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(14, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(583, 239);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "NSE/BSE API";
            // 
            // cmbExch
            // 
            this.cmbExch.FormattingEnabled = true;
            this.cmbExch.Items.AddRange(new object[] {
            "NSE"});
            this.cmbExch.Location = new System.Drawing.Point(158, 27);
            this.cmbExch.Name = "cmbExch";
            this.cmbExch.Size = new System.Drawing.Size(333, 21);
            this.cmbExch.TabIndex = 4;
            this.cmbExch.Text = "NSE";
            // 
            // cmbAPiTyp
            // 
            this.cmbAPiTyp.FormattingEnabled = true;
            this.cmbAPiTyp.Items.AddRange(new object[] {
            "Holding",
            "Cash & Cash Equivalent",
            "Eod Balance"});
            this.cmbAPiTyp.Location = new System.Drawing.Point(158, 96);
            this.cmbAPiTyp.Name = "cmbAPiTyp";
            this.cmbAPiTyp.Size = new System.Drawing.Size(333, 21);
            this.cmbAPiTyp.TabIndex = 4;
            this.cmbAPiTyp.Text = "Select API";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(402, 140);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(89, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnBrowes
            // 
            this.btnBrowes.Location = new System.Drawing.Point(321, 140);
            this.btnBrowes.Name = "btnBrowes";
            this.btnBrowes.Size = new System.Drawing.Size(75, 23);
            this.btnBrowes.TabIndex = 3;
            this.btnBrowes.Text = "Browse";
            this.btnBrowes.UseVisualStyleBackColor = true;
            this.btnBrowes.Click += new System.EventHandler(this.btnBrowes_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(158, 140);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(156, 20);
            this.txtFilePath.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Select Exchange";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(69, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Select API";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(69, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select File";
            // 
            // btnAPIHolding
            // 
            this.btnAPIHolding.Location = new System.Drawing.Point(402, 183);
            this.btnAPIHolding.Name = "btnAPIHolding";
            this.btnAPIHolding.Size = new System.Drawing.Size(95, 30);
            this.btnAPIHolding.TabIndex = 0;
            this.btnAPIHolding.Text = "Genrate File";
            this.btnAPIHolding.UseVisualStyleBackColor = true;
            this.btnAPIHolding.Click += new System.EventHandler(this.btnAPIHolding_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(33, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Get Token";
            // 
            // txtToken
            // 
            this.txtToken.Location = new System.Drawing.Point(158, 63);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(255, 20);
            this.txtToken.TabIndex = 2;
            // 
            // btnGetToken
            // 
            this.btnGetToken.Location = new System.Drawing.Point(419, 61);
            this.btnGetToken.Name = "btnGetToken";
            this.btnGetToken.Size = new System.Drawing.Size(72, 23);
            this.btnGetToken.TabIndex = 3;
            this.btnGetToken.Text = "Get";
            this.btnGetToken.UseVisualStyleBackColor = true;
            this.btnGetToken.Click += new System.EventHandler(this.btnGetToken_Click);
            // 
            // NSEApi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 327);
            this.Controls.Add(this.panel1);
            this.Name = "NSEApi";
            this.Text = "NSEApi";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbExch;
        private System.Windows.Forms.ComboBox cmbAPiTyp;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button btnBrowes;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnGetToken;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnAPIHolding;
    }
}
