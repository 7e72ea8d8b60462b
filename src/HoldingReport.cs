/*
 * Shows every row of HOLDING_APIRECORD_REPORT in a read-only grid, loading it during construction
 * through GlobalFunctions, or shows a message box when the query returns no rows.
 */
using System.Windows.Forms;

namespace Utility
{
    public partial class HoldingReport : Form
    {
        public HoldingReport()
        {
            InitializeComponent();
            // This call has to come after InitializeComponent, because it assigns to
            // datagrdReport, which that call creates.
            getReport();
        }
        public void getReport()
        {
            var cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from HOLDING_APIRECORD_REPORT";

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
