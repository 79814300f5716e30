/*
 * Audits the bill named in BILL_NO and shows scan records for a selected serial number. The audit
 * handler reads the bill's STATUS through db1 and stops unless it is "0". After the user confirms,
 * it sets STATUS to '1' with the auditor and time, shows pictureBox3 and reloads the bill's header
 * and detail views. A click or double-click on a dataGridViewX3 row loads the rows of table data
 * whose mac2 equals that row's SN into dataGridViewX4, which paints 1-based row numbers in its
 * header.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using DevComponents.DotNetBar;
using Excel = Microsoft.Office.Interop.Excel;


namespace Check_Barcode
{
    public partial class Input_Excel : Office2007Form
    {
        private void buttonX_audits_Click(object sender, EventArgs e)
        {
            if (BILL_NO.Text == "")
            {
                MessageBoxEx.Show("单据编号不能为空");
            }
            else
            {
                if (!string.IsNullOrEmpty(BILL_NO.Text))
                {
                   // Single quotes are doubled so a quote typed into the bill number stays inside
                   // the SQL string literal.
                   string sqlstr = "SELECT STATUS FROM input_data WHERE BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "'";
                   // Any STATUS other than "0" counts as already audited, so only a "0" bill can
                   // go on to the update.
                   if ((db1.GetColumnObject(sqlstr)).ToString() != "0")
                   {
                       DevComponents.DotNetBar.MessageBoxEx.Show("单据：" + BILL_NO.Text + "已审核！不能重复审核");
                       return;
                   }
                    
                }
                if (MessageBox.Show(this, "确定要审核？", "提示", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                int x = 0;
                string sql;
                // The update matches on BILL_NO alone, so every input_data row for this bill is
                // audited together.
                sql = "UPDATE input_data SET STATUS='1',AUDIT_BY='admin'" +
                    ",AUDIT_DATE='" + DateTime.Now + "' where BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "' " ;

                // Whatever ExcuteSQL returns is added to x and reported as the number of bills
                // audited.
                x = x + db1.ExcuteSQL(sql);
                
                    MessageBoxEx.Show("审核成功！共审核了" + x + "笔单据.");
                    pictureBox3.Visible = true;
                    // Both views are reloaded from the database so the form shows the new status.
                    _填充信息(BILL_NO.Text, false);
                    _填充从表信息(BILL_NO.Text, true);
                

                
            }
        }
        private void dataGridViewX3_CellClick(object sender, DataGridViewCellEventArgs e)
        {

                // i_temp_row starts at -1, which is no row's index, so the query runs on
                // every click.
                int i_temp_row = -1;
                if (dataGridViewX3.CurrentRow == null) { }
                else if (i_temp_row != dataGridViewX3.CurrentRow.Index)
                {
                    i_temp_row = dataGridViewX3.CurrentRow.Index;
                    string _sql = "select *  from data A  where A.mac2 = '" +
                         dataGridViewX3.CurrentRow.Cells["SN"].Value.ToString().Replace("'", "''") + "'";
                    System.Data.DataTable dt1 = db1.SelectDataBase(_sql);
                    dataGridViewX4.DataSource = dt1;
                    i_temp_row = dataGridViewX3.CurrentRow.Index;

                }
            
        }

        private void dataGridViewX3_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The second tab is selected before the query, so the double-click both fills
            // dataGridViewX4 and shows it.
            superTabControl2.SelectedTabIndex = 1;
                int i_temp_row = -1;
                if (dataGridViewX3.CurrentRow == null) { }
                else if (i_temp_row != dataGridViewX3.CurrentRow.Index)
                {
                    i_temp_row = dataGridViewX3.CurrentRow.Index;
                    string _sql = "select *  from data A  where A.mac2 = '" +
                                       dataGridViewX3.CurrentRow.Cells["SN"].Value.ToString().Replace("'", "''") + "'";
                    System.Data.DataTable dt1 = db1.SelectDataBase(_sql);
                    dataGridViewX4.DataSource = dt1;
                    i_temp_row = dataGridViewX3.CurrentRow.Index;

                }
            
        }

        private void dataGridViewX4_RowPostPaint(object obj, DataGridViewRowPostPaintEventArgs e)
        {

            try
            {
                DataGridView dgv = dataGridViewX4;
                // The text box is shifted down by half of the row height minus the font size. For
                // example, a row at Y 100 with height 22 and font size 9 gives 100 + 6.5, which
                // Convert.ToInt32 rounds to 106. With right alignment, the 4-pixel width cut keeps
                // the number off the header's edge.
                Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, Convert.ToInt32(e.RowBounds.Location.Y + (e.RowBounds.Height - (dgv.RowHeadersDefaultCellStyle.Font.Size)) / 2f), dgv.RowHeadersWidth - 4, e.RowBounds.Height);
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.RowHeadersDefaultCellStyle.Font, rectangle, dgv.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right);
            }
            catch (Exception ex)
            {
                // The exception is only written to the console, so a failed paint leaves the
                // header blank but the grid keeps working.
                Console.Write("dgv1_RowPostPaint：" + ex.Message);
            }
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are released, and only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
      
    }
}
