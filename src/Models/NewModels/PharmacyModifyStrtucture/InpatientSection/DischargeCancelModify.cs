/*
 * Installs the sp_DischargeCancel stored procedure on the database. DropProc removes any existing
 * procedure whose name contains that text. DischargeCancel then sends the CREATE PROC batch, so
 * DropProc has to run first or the create fails because the procedure already exists. The
 * installed procedure marks a discharge canceled and clears the discharge flag on the linked
 * inpatient row inside one transaction. Only the create step reports its outcome through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.InpatientSection
{
    public class DischargeCancelModify
    {
        /// <summary>
        /// Builds a guarded DROP that runs only when sys.procedures holds a matching name, so
        /// calling it on a database without the procedure does nothing.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DischargeCancel%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DischargeCancel   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                // Failures are written to the console and swallowed, so the caller gets no
                // exception and no modify log entry from the drop step.
                Console.Write("Error info:" + ex.Message);
            }
        }


        public void DischargeCancel()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_DischargeCancel @dischargeno varchar(11) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try  ");
            sb.Append(" begin transaction ");
            // An unknown discharge number raises a severity 16 error, which jumps into the catch
            // block, so no row is changed.
            sb.Append(" if exists (select * from discharge where dischargeno = @dischargeno) ");
            sb.Append(" begin ");
            sb.Append(" update discharge set canceled=1 where dischargeno=@dischargeno ");
            // The ipdno is read through the discharge row, so the subquery must yield at most one
            // row or the update raises an error and the catch block rolls back the cancel as well.
            sb.Append(" update inpatient set discharge=0 where ipdno=(select ipdno from discharge where dischargeno=@dischargeno) ");
            sb.Append(" end ");
            sb.Append(" else ");
            sb.Append(" begin ");
            sb.Append(" RAISERROR('Discharge number does not exist', 16, 1) WITH NOWAIT; ");
            sb.Append(" end ");
            sb.Append(" commit transaction ");
            sb.Append(" end try  ");
            sb.Append(" begin catch  ");
            sb.Append("     declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append("     select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append("         rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DischargeCancel", 1, "Success", "api/DischargeCancel", 870);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                // A failed create is logged with status 0 and the exception message instead of
                // being rethrown.
                SharedModify.PostModifyLog("sp_DischargeCancel", 0, ex.Message, "api/DischargeCancel", 870);
            }
        }
    }
}
