using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the HIB/SSF Live Claim Post page (form 262): the claim list that
    /// api/InsuranceClaimCode/TEMP_INSURANCE_CLAIM_POST builds before the claims are read back by
    /// user. DropProc must run first, because CREATE PROCEDURE fails while a procedure of that name
    /// exists.
    /// </summary>
    public class InsuranceLiveClaimPostModify
    {
        public void DropProc()
        {
            InstallProcedures.Drop("sp_SSFPatientSalesList1");
        }

        /// <summary>
        /// Rebuilds the calling user's rows of temp_insurance_claim (created on first use): one row
        /// per claim code issued between @init and @final that matches the filters of
        /// TEMP_INSURANCE_CLAIM_POST_dt, with the claim's service bills (opdbill) and pharmacy
        /// bills (sales) counted and their net summed. An empty @policyid or @claim_code means any;
        /// @posted selects claims by ssf_claim_post; @search matches the name or the policy id.
        /// </summary>
        public void InsuranceClaimPost()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_SSFPatientSalesList1 (@init datetime, @final datetime, @policyid varchar(30), @ipd bit, @ssf bit, ");
            sb.Append(" @posted bit, @claim_code varchar(30), @search varchar(50), @userid int) ");
            sb.Append(" as begin ");
            sb.Append(InstallProcedures.InTransaction(@" if not exists (select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'temp_insurance_claim') 
 create table temp_insurance_claim ( 
  claim_code bigint, hospid int, pname varchar(50), address varchar(50), policyid varchar(30), ipdno int, ssf bit, 
  ddate datetime, min_date datetime, max_date datetime, service_bill int, pharmacy_bill int, net numeric(16,2), 
  scheme_id int, scheme_product_id int, icdcode varchar(10), ssf_claim_code varchar(100), ssf_claim_id varchar(100), 
  ssf_post bit, ssf_claim_post bit, outcome varchar(100), userid int ) 
 
 delete from temp_insurance_claim where userid=@userid 
 
 insert into temp_insurance_claim (claim_code, hospid, pname, address, policyid, ipdno, ssf, ddate, min_date, max_date, 
  service_bill, pharmacy_bill, net, scheme_id, scheme_product_id, icdcode, ssf_claim_code, ssf_claim_id, ssf_post, 
  ssf_claim_post, outcome, userid) 
 select c.claim_code, c.hospid, m.pname, m.address, m.policyid, s.ipdno, c.ssf, c.ddate, s.min_date, s.max_date, 
  s.service_bill, p.pharmacy_bill, isnull(s.net,0)+isnull(p.net,0), c.scheme_id, c.scheme_product_id, c.icdcode, 
  c.ssf_claim_code, c.ssf_claim_id, c.ssf_post, c.ssf_claim_post, c.outcome, @userid 
  from InsuranceClaimCode c left join member m on c.hospid=m.hospid 
  outer apply (select count(*) as service_bill, sum(amount-discount+vat-isnull(roundoff,0)) as net, 
   min(ddate) as min_date, max(ddate) as max_date, max(ipdno) as ipdno 
   from opdbill where claim_code=c.claim_code and isnull(canceled,0)=0) s 
  outer apply (select count(*) as pharmacy_bill, sum(amount-discount) as net 
   from sales where claim_code=cast(c.claim_code as varchar(30))) p 
  where c.ddate>=@init and c.ddate<=@final 
  and isnull(c.ipd,0)=@ipd and isnull(c.ssf,0)=@ssf and isnull(c.ssf_claim_post,0)=@posted 
  and isnull(m.policyid,'') = case when @policyid='' then isnull(m.policyid,'') else @policyid end 
  and cast(c.claim_code as varchar(30)) = case when @claim_code='' then cast(c.claim_code as varchar(30)) else @claim_code end 
  and (m.pname like '%'+@search+'%' or m.policyid like '%'+@search+'%') "));
            sb.Append(" end ");
            InstallProcedures.Create("sp_SSFPatientSalesList1", sb, "api/InsuranceClaimCode/TEMP_INSURANCE_CLAIM_POST", 262);
        }
    }
}
