/*
 * Installs the extra columns and the procedures behind OPD registration, and logs each procedure
 * created here under form 101. The three ALTER methods go through Execute, which only writes the
 * error once the columns exist, so a full install can be run again. DropProc clears all fourteen
 * procedure names before the create methods recreate them. ReceiptInsert hands the receipt
 * procedure to OpdBillingModify. New hospids and opdrec serial numbers are taken as the current
 * maximum plus one.
 */
namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Installs the columns and procedures of the OPD Registration (form 101): find or register
    /// the patient, pick department, consultant and referer, and save the registration bill.
    /// </summary>
    public class OpdRegistrationModify
    {
        /// <summary>
        /// Includes sp_Receipt_Insert along with this form's own procedures, so the receipt create
        /// reached through ReceiptInsert does not fail on an existing name.
        /// </summary>
        public void DropProc() => InstallProcedures.Drop("sp_ServiceSelect", "sp_OpdRegServiceSelect", "sp_OpdRegHospidGeneralSelect",
            "sp_MemberSearch", "sp_OpdRegMemberSelect", "sp_MemberSelectLatest", "sp_MemberSelectLatestFromIpd", "sp_OpdRegDepartmentSelect",
            "sp_OpdRegConsultantSelect", "sp_OdRegReferedBySelect", "sp_RegistrationInsert", "sp_OpdRecInsert", "sp_Receipt_Insert", "sp_OpdRegInsert");

        /// <summary>
        /// One ALTER adds three columns, and SQL Server applies it whole or not at all. On a member
        /// table that already has them, Execute writes the error and nothing changes.
        /// </summary>
        public void AlterRegistration() => InstallProcedures.Execute(" alter table member add nid varchar(20), patient_source varchar(50), cont_phone varchar(30) ");

        /// <summary>
        /// sp_OpdRegInsert fills reg and regtype, and always sets reg to 1, so registration bills
        /// can be told apart from other opdbill rows.
        /// </summary>
        public void RegistrationAlter() => InstallProcedures.Execute(" alter table opdbill add reg bit, regtype varchar(11), dailynumber int ");

        /// <summary>
        /// These columns decide the consultant and referer lists below. A row that existed before
        /// this ALTER has NULL in both, and it appears in neither list until its status is
        /// 'Active'.
        /// </summary>
        public void RegistrationTableAlter() => InstallProcedures.Execute(" alter table referer add status varchar(10), refering bit ");

        /// <summary>
        /// Matches the search anywhere in the service name and returns the rate used on the bill
        /// line.
        /// </summary>
        public void ServiceSelect() => InstallProcedures.Create("sp_ServiceSelect", @"
 create procedure sp_ServiceSelect @search varchar(50)
 as
 select servid, servname, grpid, rate from service where servname like '%'+@search+'%' order by servname ", 101);

        /// <summary>The registration services of a department.</summary>
        public void OpdRegServiceSelect() => InstallProcedures.Create("sp_OpdRegServiceSelect", @"
 create procedure sp_OpdRegServiceSelect @grpid int
 as
 select servid, servname, grpid, rate from service where grpid=@grpid order by servname ", 101);

        /// <summary>The hospid the next new patient gets.</summary>
        public void OpdRegHospidGeneralSelect() => InstallProcedures.Create("sp_OpdRegHospidGeneralSelect", @"
 create procedure sp_OpdRegHospidGeneralSelect
 as
 select isnull(max(hospid),0)+1 as hospid from member ", 101);

        /// <summary>
        /// Returns at most 100 rows, ordered by name. Name and telephone match anywhere, but hospid
        /// must equal the search as text, so searching 12 finds hospid 12 and not 120.
        /// </summary>
        public void MemberSearch() => InstallProcedures.Create("sp_MemberSearch", @"
 create procedure sp_MemberSearch @search varchar(50)
 as
 select top 100 hospid, pname, address, telephone, sex, dob from member
 where pname like '%'+@search+'%' or telephone like '%'+@search+'%' or cast(hospid as varchar)=@search
 order by pname ", 101);

        /// <summary>
        /// Returns every member column, including nid, patient_source and cont_phone once
        /// AlterRegistration has added them.
        /// </summary>
        public void OpdRegMemberSelect() => InstallProcedures.Create("sp_OpdRegMemberSelect", @"
 create procedure sp_OpdRegMemberSelect @hospid int
 as
 select * from member where hospid=@hospid ", 101);

        /// <summary>The patients registered last.</summary>
        public void MemberSelectLatest() => InstallProcedures.Create("sp_MemberSelectLatest", @"
 create procedure sp_MemberSelectLatest
 as
 select top 50 * from member order by hospid desc ", 101);

        /// <summary>The patients admitted last.</summary>
        public void MemberSelectLatestFromIpd() => InstallProcedures.Create("sp_MemberSelectLatestFromIpd", @"
 create procedure sp_MemberSelectLatestFromIpd
 as
 select top 50 b.*, a.ipdno from inpatient a left join member b on a.hospid=b.hospid order by a.ipdno desc ", 101);

        /// <summary>
        /// The departments are the service groups; the grpid chosen here is what
        /// sp_OpdRegServiceSelect takes.
        /// </summary>
        public void OpdRegDepartmentSelect() => InstallProcedures.Create("sp_OpdRegDepartmentSelect", @"
 create procedure sp_OpdRegDepartmentSelect
 as
 select grpid, groupname from servgroup order by groupname ", 101);

        /// <summary>
        /// Consultants are active rows whose refering is 0 or NULL, since isnull turns NULL into 0.
        /// </summary>
        public void OpdRegConsultantSelect() => InstallProcedures.Create("sp_OpdRegConsultantSelect", @"
 create procedure sp_OpdRegConsultantSelect
 as
 select refid, referer, sp_id from referer where status='Active' and isnull(refering,0)<>1 order by referer ", 101);

        /// <summary>
        /// Referers are only the rows with refering exactly 1, so an active row with NULL refering
        /// shows up as a consultant and never here.
        /// </summary>
        public void OdRegReferedBySelect() => InstallProcedures.Create("sp_OdRegReferedBySelect", @"
 create procedure sp_OdRegReferedBySelect
 as
 select refid, referer from referer where status='Active' and refering=1 order by referer ", 101);

        /// <summary>A new patient under the next hospid, which it returns.</summary>
        public void RegistrationInsert() => InstallProcedures.Create("sp_RegistrationInsert", @"
 create procedure sp_RegistrationInsert @ddate datetime, @pname varchar(100), @address varchar(100), @telephone varchar(30),
 @sex varchar(6), @dob datetime, @email varchar(50)
 as
 declare @hospid int
 select @hospid=isnull(max(hospid),0)+1 from member
 insert into member (hospid, ddate, pname, address, telephone, sex, dob, email) values (@hospid, @ddate, @pname, @address, @telephone, @sex, @dob, @email)
 select @hospid as hospid ", 101);

        /// <summary>A service line of the registration bill.</summary>
        public void OpdRecInsert() => InstallProcedures.Create("sp_OpdRecInsert", @"
 create procedure sp_OpdRecInsert @inv_no varchar(11), @hospid int, @servid int, @firm int, @qty int, @rate numeric(12,2),
 @disc numeric(12,2), @vat numeric(12,2), @ddate datetime
 as
 declare @sn int
 select @sn=isnull(max(sn),0)+1 from opdrec
 insert into opdrec (sn, inv_no, hospid, servid, firm, qty, rate, disc, vat, ddate, done, panel)
 values (@sn, @inv_no, @hospid, @servid, @firm, @qty, @rate, @disc, @vat, @ddate, 0, 0) ", 101);

        /// <summary>The registration's receipt: the same sp_Receipt_Insert that the OPD billing installs.</summary>
        public void ReceiptInsert() => new OpdBillingModify().ReceiptInsert();

        /// <summary>The registration bill.</summary>
        public void OpdRegInsert() => InstallProcedures.Create("sp_OpdRegInsert", @"
 create procedure sp_OpdRegInsert @inv_no varchar(11), @ddate datetime, @hospid int, @refid int, @consid int, @dpid int,
 @firm int, @userid int, @amount numeric(12,2), @discount numeric(12,2), @paid numeric(12,2), @due numeric(12,2),
 @billtime varchar(15), @fy varchar(1), @regtype varchar(11)
 as
 insert into opdbill (inv_no, ddate, hospid, refid, consid, dpid, firm, [user], amount, discount, vat, paid, due, billtime, fy, reg, regtype)
 values (@inv_no, @ddate, @hospid, @refid, @consid, @dpid, @firm, @userid, @amount, @discount, 0, @paid, @due, @billtime, @fy, 1, @regtype) ", 101);
    }
}
