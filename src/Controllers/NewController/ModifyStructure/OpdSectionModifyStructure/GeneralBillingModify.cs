/*
 * Installs the stored procedure sp_OpdbillAllInsertNew in the connected database by running raw
 * T-SQL through DapperHelper. DropProc removes any existing copy and OpdbillAllInsertNew issues
 * the CREATE statement, so they must run in that order: CREATE PROCEDURE fails when a procedure of
 * the same name already exists. The created procedure saves an outpatient bill and its follow-up
 * postings in one transaction by chaining other stored procedures. Only the create step writes a
 * modify log entry, and both methods report errors to the console instead of throwing.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class GeneralBillingModify
    {
        /// <summary>
        /// Drops sp_OpdbillAllInsertNew when present so that OpdbillAllInsertNew can recreate it.
        /// </summary>
        public void DropProc()
        {
            StringBuilder drpProc = new StringBuilder();
            // The existence guard keeps the DROP from raising an error when the procedure is
            // absent, as on a first install.
            drpProc.Append(" if exists (select name from sys.procedures ");
            drpProc.Append(" where (name like '%sp_OpdbillAllInsertNew%' ) ");
            drpProc.Append(" ) ");
            drpProc.Append(" begin ");
            drpProc.Append(" drop proc sp_OpdbillAllInsertNew  ");
            drpProc.Append(" end ");
            // Failures are written to the console and swallowed, so callers see no exception and
            // nothing is logged.
            try
            {
                DapperHelper.ExecuteSqlStatement(drpProc.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// The new procedure's parameter list covers the inputs of every inner procedure it calls,
        /// and each value is forwarded positionally. Adding or reordering a parameter therefore has
        /// to match the signature of the procedure it is passed to.
        /// </summary>
        public void OpdbillAllInsertNew()
        {
            StringBuilder crproc = new StringBuilder();
            // Inside one transaction the procedure inserts the bill with sp_Opdbill_InsertNew and
            // posts it with sp_OPDRecPostAuto. It calls sp_Receipt_Insert only when
            // @receipt_amount is above zero, so 0 or a negative amount skips it. It then runs
            // sp_PanelRecPostAuto, sp_TestReqPostAuto, sp_tmpopdrecDelete for the user and
            // sp_opdbill_infoInsert for the invoice. When the config item OPDPHARMACYSAMENO equals
            // YES it also adds an opdbill_master row with salestype OD. On any error it selects
            // the message, number and state, re-raises the message at severity 16 and rolls the
            // transaction back.
            crproc.Append(@" create procedure sp_OpdbillAllInsertNew   
                          @ddate datetime, @Hospid int, @IPDNO int , @Ac_code int , @Refid int, @Firm int , @Userid int, @Amount numeric(19,2) , @Discount numeric(19,2),  
                          @Vat numeric(19,2), @Paid numeric(19,2), @Advance numeric(19,2), @Tender numeric(19,2), @Due numeric(19,2) , @Ageday float,     
                          @Member bit, @Posted bit, @BillTime varchar(15), @BillMode varchar(10), @P_Type varchar(10), @Remarks varchar(100), @Contact varchar(100),  
                          @Inv_no varchar(11), @Fy varchar(1) , @Canceled bit, @PostLedger bit, @IPD bit, @bedno varchar(15),   
                          @labno varchar(20), @grpid int , @scheme int, @clinical varchar(100), @er bit, @collection_date datetime, @report_date datetime, @technician int ,  
                          @pathologist int, @appointment_id varchar(11), @RegType varchar(11), @MartialStatus varchar(7), @Occupation varchar(25), @reg bit , @email varchar(50),   
                          @consid int, @FOREIGNER bit,@appby varchar(30), @telno varchar(30), @reqby varchar(30), @organization varchar(50),   @dpid int, @xchange numeric(12,2),  
                          @foreign_currenty varchar(3) ,@foreign_amount numeric(12,2),@foreign_discount numeric(12,2) ,@foreign_vat numeric(12,2),  
                          @barcode char(12), @prev_inv_no varchar(11) , @refund bit, @service_type_id int , @freehealth_id int, @salestype char(2),  
                          @roundoff numeric(12,2),@dailynumber int, @pf varchar(50), @speciality varchar(50),  @patienttype varchar(50), @mrlocation varchar(50), @patient_category varchar(50),   
                          @Insurance bit, @night bit , @patient_type varchar(20), @claim_code int, @branch_center varchar(20), @return_id int, @ssf bit, @ssf_scheme_id int,  
                          @ssf_pc numeric(12,2), @insurance_amount numeric(12,2) ,@PRODUCT_DISCOUNT varchar(11),    
                          @etdisc numeric(12,2),@ndisc numeric(12,2),  @nvat numeric(12,2),@sn int,    
                          @IPDBillSave bit,  @x_rate numeric(12,2),    
                          @gTaxOnDiscount varchar(10), @gSampleCollect varchar(11), @gForeingExchange varchar(3),   
                          @R_no varchar(11), @receipt_amount numeric(18,2), @SerialNo int,@rebate numeric(12,2), @minday INT,  @sex varchar(6)   ,
						  @icdcode varchar(10) ,@icdcode2 varchar(10) 
                            
                          as  
                             
                           begin try  
                            begin transaction  
                        
                           exec sp_Opdbill_InsertNew  
                           @ddate , @Hospid , @IPDNO  , @Ac_code  , @Refid , @Firm  , @Userid , @Amount  , @Discount ,  
                          @Vat , @Paid , @Advance , @Tender , @Due  , @Ageday  ,     
                          @Member , @Posted , @BillTime , @BillMode , @P_Type , @Remarks , @Contact ,  
                          @Inv_no , @Fy   , @Canceled , @PostLedger , @IPD , @bedno ,   
                          @labno , @grpid  , @scheme , @clinical , @er , @collection_date , @report_date , @technician  ,  
                          @pathologist , @appointment_id , @RegType , @MartialStatus  , @Occupation  , @reg  , @email ,   
                          @consid , @FOREIGNER ,@appby , @telno , @reqby , @organization ,   @dpid , @xchange ,  
                          @foreign_currenty   ,@foreign_amount ,@foreign_discount  ,@foreign_vat ,  
                          @barcode  , @prev_inv_no  , @refund , @service_type_id  , @freehealth_id , @salestype  ,  
                          @roundoff ,@dailynumber , @pf , @speciality ,  @patienttype , @mrlocation , @patient_category ,   
                          @Insurance , @night  , @patient_type , @claim_code , @branch_center , @return_id , @ssf , @ssf_scheme_id ,  
                          @ssf_pc , @insurance_amount , @icdcode,  @icdcode2
                            
                            
                            
                          exec sp_OPDRecPostAuto @inv_no  ,  @PRODUCT_DISCOUNT  ,  @hospid  ,  @firm  ,  @etdisc  ,  
                          @ndisc ,  @nvat  ,  
                          @sn  ,  @ddate  ,  @IPDBillSave  ,  @x_rate  ,  @refund  , @gTaxOnDiscount  , @gSampleCollect  ,   
                          @gForeingExchange , @userid  
                             
                            
                          if @receipt_amount>0   
                          begin  
                          exec sp_Receipt_Insert  
                          @ddate , @R_no , @Inv_no  , @Fy  , @BIlltime , ''  , @Remarks  , @Hospid  ,   
                          @Userid   , @firm  , @receipt_amount  , @canceled   , @PostLedger   ,  @ipdno  , @ipd  , @SerialNo  ,  
                           @refund  , @rebate    
                          end  
                            
                            
                          exec sp_PanelRecPostAuto @inv_no , @userid   
                            
                            
                          exec sp_TestReqPostAuto  @hospid  , @minday  ,  @inv_no  ,  @ddate   ,  @sex   ,  @labno  , @userid    
                            
                          exec sp_tmpopdrecDelete @userid  
                          exec  sp_opdbill_infoInsert @inv_no,0,1  
                        
                          IF (SELECT value FROM config WHERE item = 'OPDPHARMACYSAMENO') = 'YES' 
                        		BEGIN
                        		insert into opdbill_master (inv_no,fy,firm,salestype) values (@inv_no,@fy,@firm,'OD')
                        		END
                            
                            commit transaction  
                          end try  
                          begin catch  
                            select ERROR_MESSAGE() as err_msg, ERROR_NUMBER() as errnunber,  
                            ERROR_STATE() as errstate  
                          	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)  
                            select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()   
                            raiserror(@err_msg,16,1)  
                            rollback transaction  
                          end catch  
                           ");
            try
            {
                // The whole text is sent as one batch, which CREATE PROCEDURE requires because it
                // must be the first statement of its batch.
                DapperHelper.ExecuteSqlStatement(crproc.ToString());
                // A success is logged with status 1 and the text Success. The catch below logs a
                // failure with status 0 and the exception message.
                SharedModify.PostModifyLog("sp_OpdbillAllInsertNew", 1, "Success", "api/OpdbillAllInsertNew", 101);
            }
            catch (Exception ex)
            {
                // As in DropProc the exception is not rethrown, so the failure shows only in the
                // console output and the modify log.
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_OpdbillAllInsertNew", 0, ex.Message, "api/OpdbillAllInsertNew", 101);
            }
        }
    }
}
