/*
 * Shows every row of EODBALANCE_UPLOAD_REPORT in a read-only grid, loaded as soon as the form is
 * constructed.
 */
using System.Linq;
using System.Windows.Forms;

namespace Utility
{
    public partial class BankReport : Form
    {
        public BankReport()
        {
            InitializeComponent();
            getReport();
        }
        /// <summary>
        /// An empty result leaves the grid unbound and shows a message instead.
        /// </summary>
        public void getReport()
        {
            var cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from EODBALANCE_UPLOAD_REPORT";

            var datatable = GlobalFunctions.GetDataTable(cmd);

            if (datatable.Rows.Count != 0)
            {
                datagrdReport.DataSource = datatable;
            }
            else
            {
                MessageBox.Show("No Record Found");
            }

        }
    }
}
