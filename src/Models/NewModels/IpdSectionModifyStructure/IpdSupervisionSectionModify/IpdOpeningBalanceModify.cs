/*
 * Maintains sp_IpdOpeningBalanceOpdbillInsert, a stored procedure that inserts one opdbill row
 * from its parameters inside a transaction. DropProc removes any existing copy, and
 * IpdOpeningBalance builds the CREATE text and runs it through DapperHelper. It then logs success
 * or the error message through SharedModify.PostModifyLog. CREATE PROCEDURE fails on an existing
 * name, so DropProc has to run first.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdSupervisionSectionModify
{
    public class IpdOpeningBalanceModify
    {
        public void DropProc()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append(" if exists (select name from sys.procedures ");
            // The existence test matches names that contain this text, while the drop uses the
            // exact name.
            sql_text.Append(" where (name like '%sp_IpdOpeningBalanceOpdbillInsert%' ) ");
            sql_text.Append(" ) ");
            sql_text.Append(" begin ");
            sql_text.Append(" drop proc sp_IpdOpeningBalanceOpdbillInsert  ");
            sql_text.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
            }
            catch (Exception ex)
            {
                // Errors are only printed, and the method returns normally.
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void IpdOpeningBalance()
        {
            StringBuilder sql_text = new StringBuilder();
            // Each parameter feeds exactly one opdbill column of the same name. Adding a column
            // therefore means editing the parameter list, the column list and the Values list
            // together.
            sql_text.Append(" CREATE procedure sp_IpdOpeningBalanceOpdbillInsert ( @ddate datetime, @Hospid int, @IPDNO int, @Ac_code int, @Refid int, @Firm int, @User int, @Amount float,@Discount float,  ");
            sql_text.Append(" @Vat float, @Paid float, @Advance float, @Tender float, @Due float, @Ageday float,    ");
            sql_text.Append(" @Member bit, @Posted bit, @BillTime varchar(8000), @BillMode varchar(8000), @P_Type varchar(8000), @Remarks varchar(8000), @Contact varchar(8000),  ");
            // @Inv_no and @Fy are the only string parameters with short lengths, 11 and 1. Most of
            // the other strings are declared varchar(8000), and @salestype is varchar(2).
            sql_text.Append(" @Inv_no varchar(11), @Fy varchar(1), @canceled bit, @PostLedger bit, @IPD bit, @bedno  varchar(8000), @labno  varchar(8000), @grpid int, ");
            sql_text.Append(" @scheme int ,@clinical varchar(8000), @er bit, @collection_date datetime, @report_date datetime, @technician int, @pathologist int,  ");
            sql_text.Append(" @appointment_id varchar(8000),@RegType varchar(8000), @MartialStatus varchar(8000), @Occupation varchar(8000),  ");
            sql_text.Append(" @reg bit, @email varchar(8000), @consid int, @FOREIGNER bit, @appby varchar(8000), @telno varchar(8000), @reqby varchar(8000),  ");
            sql_text.Append(" @organization varchar(8000),@dpid int, @xchange float, @foreign_currenty varchar(8000),  ");
            sql_text.Append(" @barcode varchar(8000), @prev_inv_no varchar(8000), @refund bit, @service_type_id int, @freehealth_id int, @salestype varchar(2), @roundoff float , ");
            sql_text.Append(" @dailynumber  int , @pf varchar(8000), @speciality varchar(8000), ");
            sql_text.Append(" @patienttype varchar(8000), @mrlocation varchar(8000), @patient_category varchar(8000), @insurance bit, @night bit, @patient_type varchar(8000), ");
            sql_text.Append(" @claim_code int, @branch_center varchar(8000), @return_id int  ) ");

            sql_text.Append(" as ");
            sql_text.Append(" begin ");
            sql_text.Append(" 	begin try  ");
            // The single insert runs in an explicit transaction so that the catch block has a
            // transaction to roll back.
            sql_text.Append(" 			begin transaction  ");
            sql_text.Append("  ");
            // User is a reserved word in T-SQL, so the column is bracketed. The parameter @User
            // needs no brackets.
            sql_text.Append(" Insert Into opdbill ( ddate, Hospid, IPDNO, Ac_code, Refid, Firm, [User], Amount, Discount, Vat, Paid, Advance, Tender, Due, Ageday,    ");
            sql_text.Append(" Member, Posted, BillTime, BillMode, P_Type, Remarks, Contact, Inv_no, Fy, canceled, PostLedger, IPD, bedno, labno, grpid, scheme , clinical,  ");
            sql_text.Append(" er, collection_date, report_date, technician, pathologist, appointment_id, RegType, MartialStatus, Occupation,  ");
            sql_text.Append(" reg, email, consid, FOREIGNER, appby, telno, reqby, organization, dpid, xchange, foreign_currenty,  ");
            sql_text.Append(" barcode, prev_inv_no, refund, service_type_id, freehealth_id, salestype, roundoff , dailynumber , pf, speciality, patienttype, ");
            sql_text.Append(" mrlocation, patient_category, insurance, night, patient_type, claim_code, branch_center, return_id  ) ");
            // Values are matched to the column list above by position, not by name. Both lists
            // must keep the same order, or values land in the wrong columns.
            sql_text.Append(" Values( @ddate, @Hospid, @IPDNO, @Ac_code, @Refid, @Firm, @User, @Amount,@Discount, @Vat, @Paid, @Advance, @Tender, @Due, @Ageday,    ");
            sql_text.Append(" @Member, @Posted, @BillTime, @BillMode, @P_Type, @Remarks, @Contact, @Inv_no, @Fy, @canceled, @PostLedger, @IPD, @bedno, @labno, @grpid, @scheme , ");
            sql_text.Append(" @clinical, @er, @collection_date, @report_date, @technician, @pathologist, @appointment_id, @RegType, @MartialStatus, @Occupation,  ");
            sql_text.Append(" @reg, @email, @consid, @FOREIGNER, @appby, @telno, @reqby, @organization, @dpid, @xchange, @foreign_currenty,  ");
            sql_text.Append(" @barcode, @prev_inv_no, @refund, @service_type_id, @freehealth_id, @salestype, @roundoff , @dailynumber , @pf, @speciality, ");
            sql_text.Append(" @patienttype, @mrlocation, @patient_category, @insurance, @night, @patient_type, @claim_code, @branch_center, @return_id  ) ");
            sql_text.Append("  commit transaction ");
            sql_text.Append(" 	 end try  ");
            sql_text.Append(" 	begin catch  ");
            sql_text.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            // The error number and state are read, but only the message is passed on.
            sql_text.Append(" 	select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Severity 16 reports the original message to the caller as an error. Execution
            // continues in the catch block, so the rollback still runs and no partial row stays.
            sql_text.Append("     raiserror(@err_msg,16,1) ");
            sql_text.Append(" 	rollback transaction ");
            sql_text.Append(" end catch ");
            sql_text.Append(" end ");

            sql_text.Append("  ");
            sql_text.Append("  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
                // 1 with "Success" or 0 with the exception text is logged under the same name,
                // route and number.
                SharedModify.PostModifyLog("sp_IpdOpeningBalanceOpdbillInsert", 1, "Success", "api/IpdOpeningBalance/Insert", 194);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_IpdOpeningBalanceOpdbillInsert", 0, ex.Message, "api/IpdOpeningBalance/Insert", 194);
            }
        }
    }
}
