namespace Utility
{
    partial class HoldingReport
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

        private void InitializeComponent()
        {
            this.datagrdReport = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.datagrdReport)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // datagrdReport
            // 
            this.datagrdReport.AllowUserToAddRows = false;
            this.datagrdReport.AllowUserToDeleteRows = false;
            this.datagrdReport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagrdReport.Location = new System.Drawing.Point(23, 22);
            this.datagrdReport.Name = "datagrdReport";
            this.datagrdReport.ReadOnly = true;
            this.datagrdReport.Size = new System.Drawing.Size(990, 523);
            this.datagrdReport.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightCyan;
            this.panel1.Controls.Add(this.datagrdReport);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1029, 560);
            this.panel1.TabIndex = 1;
            // 
            // HoldingReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1061, 588);
            this.Controls.Add(this.panel1);
            this.Name = "HoldingReport";
            this.Text = "HoldingReport";
            ((System.ComponentModel.ISupportInitialize)(this.datagrdReport)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView datagrdReport;
        private System.Windows.Forms.Panel panel1;
    }
}
