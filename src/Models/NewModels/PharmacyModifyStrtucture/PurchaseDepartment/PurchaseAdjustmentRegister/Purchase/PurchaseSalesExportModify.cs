/*
 * Installs sp_PurchaseSalesReportAmount, which merges purchase and sales VAT report output into
 * one list of parties whose total for the period reaches a threshold. DropProc removes the
 * procedure first, because the CREATE in PurchaseSalesReportAmount fails if the name already
 * exists. The create outcome is logged through SharedModify.PostModifyLog, while drop errors only
 * reach the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class PurchaseSalesExportModify
    {
        /// <summary>
        /// Checks sys.procedures before dropping, so running it on a database without the procedure
        /// does nothing.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append(" if exists (select name from sys.procedures ");
            sql_qry.Append(" where (name like '%sp_PurchaseSalesReportAmount%' ) ");
            sql_qry.Append(" ) ");
            sql_qry.Append(" begin ");
            sql_qry.Append(" drop proc sp_PurchaseSalesReportAmount   ");
            sql_qry.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// The procedure body collects rows from sp_PurchaseVatReport and sp_VatSalesReport into
        /// two temp tables. It returns one union: purchase rows marked 'P' and sales rows marked
        /// 'S', each with PAN, name, taxable amount and exempted amount.
        /// </summary>
        public void PurchaseSalesReportAmount()
        {
            StringBuilder sql_qry = new StringBuilder();
            sql_qry.Append("    ");
            sql_qry.Append("  CREATE procedure sp_PurchaseSalesReportAmount @init datetime, @final datetime, @firm int, @amount numeric(16,2)      ");
            sql_qry.Append("  as      ");
            sql_qry.Append("  create table #temp_purcahses(  type varchar(50), salestype varchar(2), bs_date varchar(20), bill_no varchar(200), inv_no varchar(50),      ");
            sql_qry.Append("  pt_code int, particular varchar(300), reg_no varchar(200), amount numeric(16,2), discount numeric(16,2), totalsales numeric(16,2),      ");
            sql_qry.Append("  nontaxable numeric(16,2),      ");
            sql_qry.Append("  taxable_amount numeric(16,2), vat numeric(16,2), adjust numeric(16,2), net numeric(16,2) , total_purchase numeric(16,2), QTY INT  )      ");
            sql_qry.Append("  create table #temp_salesReport(ptype varchar(10), firm int, stype varchar(10), salestype varchar(10),      ");
            sql_qry.Append("  bs_date varchar(10), inv_no varchar(11), pt_code int, hospid int, particular varchar (250), regno varchar(100),      ");
            sql_qry.Append("  amount numeric(16,2), discount numeric(16,2), totalsales numeric(16,2),      ");
            sql_qry.Append("  NonTaxable numeric(16,2), Taxable_Amount numeric(16,2),      ");
            sql_qry.Append("  Vat numeric(16,2), RoundOff numeric(12,2), Net numeric(16,2), QTY INT  )       ");
            // INSERT ... EXEC requires the called procedure's result set to match the temp table's
            // columns in number and order. Both temp table definitions therefore have to change
            // together with the reports that fill them.
            sql_qry.Append("  insert into #temp_purcahses      ");
            sql_qry.Append("  exec  sp_PurchaseVatReport @init,  @final, @firm, 0      ");
            sql_qry.Append("  insert into #temp_salesReport      ");
            sql_qry.Append("  exec sp_VatSalesReport @init, @final, @firm, 0      ");
            sql_qry.Append("  select a.reg_no as PAN, a.particular as [Name_of_Tax_Payer], 'E' as [Trade_Name_Type], 'P' as [Purchase_Sale],      ");
            sql_qry.Append("  cast( taxable_amount as numeric(12,2)) as [Taxable_Amount],      ");
            sql_qry.Append("  cast( nontaxable as numeric(12,2)) as [Exempted_Amount]      ");
            sql_qry.Append("   from      ");
            sql_qry.Append("  (      ");
            // Purchases are grouped by supplier code, name and registration number. Each row's
            // adjust goes to exempted when that row has a nonzero nontaxable amount, and to
            // taxable otherwise. For example, nontaxable 200 with adjust 5 gives exempted 205,
            // while taxable 1000 with adjust -3 and no nontaxable gives taxable 997.
            sql_qry.Append("  select reg_no, particular, SUM(totalsales) as totalsales, SUM(nontaxable+ case when nontaxable<>0 then adjust else 0 end )as nontaxable, SUM(taxable_amount + case when nontaxable<>0 then 0 else adjust end ) as taxable_amount      ");
            sql_qry.Append("  From #temp_purcahses  a      ");
            sql_qry.Append("  group by pt_code, particular, reg_no      ");
            // @amount is compared against each group's summed totalsales, not against single
            // invoices; the sales side applies the same test.
            sql_qry.Append("  ) a where totalsales>=@amount      ");
            sql_qry.Append("  union all      ");
            sql_qry.Append("  select a.regno as PAN, a.particular as [Name_of_Tax_Payer], 'E' as [Trade_Name_Type], 'S' as [Purchase_Sale],      ");
            sql_qry.Append("  cast( taxable_amount as numeric(12,2)) as [Taxable_Amount],      ");
            sql_qry.Append("  cast( nontaxable as numeric(12,2)) as [Exempted_Amount]      ");
            sql_qry.Append("   from      ");
            sql_qry.Append("  (      ");
            sql_qry.Append("  select regno, particular, SUM(totalsales) as totalsales, SUM(nontaxable)as nontaxable, SUM(taxable_amount) as taxable_amount      ");
            sql_qry.Append("  From #temp_salesReport  a      ");
            // Only sales parties with a registration number are kept, because LEN ignores trailing
            // spaces and a blank or null regno drops out. The purchase side has no such filter.
            sql_qry.Append("  where LEN(regno)>0      ");
            sql_qry.Append("  group by particular, regno      ");
            sql_qry.Append("  ) a where totalsales>=@amount      ");
            // The ordering applies to the whole union, so purchase and sales rows with the same
            // name sit together.
            sql_qry.Append("  order by a.particular      ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_qry.ToString());
                SharedModify.PostModifyLog("sp_PurchaseSalesReportAmount", 1, "Success", "api/PurchaseSalesReportAmount", 802);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseSalesReportAmount", 0, ex.Message, "api/PurchaseSalesReportAmount", 802);
            }
        }
    }
}
