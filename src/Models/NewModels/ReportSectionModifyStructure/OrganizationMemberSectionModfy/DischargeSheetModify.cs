/*
 * Creates the Discharge Sheet's own tables, adds four columns to discharge_sheet, and registers
 * the sheet page's stored procedures, each through InstallProcedures.Create with its route and
 * this form's id. Medication is entered as draft lines kept per user in
 * tMedicationOnDischargeSheets. sp_DischargeSheetInsert then saves the sheet header and copies
 * that user's drafts under the sheet's inv_no in MedicationOnDischargeSheets, after which the
 * readers fetch a saved sheet by inv_no. Template groups live in dynamic_template_name per
 * form_type, and discharge_sheet_templates rows point to a group's template_group_id. The column
 * methods should run before sp_DischargeSheetInsert and sp_DischargeSheetSelectByInvno are
 * created, because SQL Server rejects a procedure that names a missing column of an existing
 * table.
 */
using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the tables and procedures of the Discharge Sheet page (form 179), whose routes are
    /// in DischargeSheetController. The table and column methods only report failures (a table or
    /// column that already exists) to the console. DropProc must run before the procedure methods,
    /// because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class DischargeSheetModify
    {
        /// <summary>
        /// Passed to every InstallProcedures.Create call below, so each procedure and its route is
        /// registered under form 179.
        /// </summary>
        private const int FormId = 179;

        /// <summary>
        /// Names each of the eighteen procedures this class creates. Tables and added columns are
        /// never dropped, so running the table and column methods again meets objects that already
        /// exist.
        /// </summary>
        public void DropProc()
        {
            InstallProcedures.Drop("sp_tMedicationOnDischargeSheetsDelete", "sp_SelectExistingInpatient",
                "sp_DischargeSheetInpatientSelectByIpdno", "sp_DischargeSheetRefererSelect", "sp_DischargeSheetSelectByInvno",
                "sp_DischargeSheetInsert", "sp_DischargeSheetGetPatient", "sp_DischargeSheetDetailsInsert",
                "sp_DischargeSheetDetailsSelectByInvno", "sp_DischargeSheetTemplatesSelect", "sp_DischargeSheetTemplatesInsert",
                "sp_DischargeSheetTemplatesUpdate", "sp_DynamicTemplateNameInsert", "sp_DynamicTemplateNameUpdate",
                "sp_DynamicTemplateNameSelect", "sp_tMedicationOnDischargeSheetsInsert", "sp_MedicationOnDischargeSheetsSelect",
                "sp_tMedicationOnDischargeSheetsSelect");
        }

        #region Tables and columns

        /// <summary>
        /// The sheet's titled entries (DischargeSheetDetailsInsert_dt / DischargeSheetDetailsSelect_dt).
        /// </summary>
        public void DischargeSheetDetailsCreate()
        {
            // sn, an identity column, gives the insertion order that
            // sp_DischargeSheetDetailsSelectByInvno sorts by. There is no key on inv_no or title,
            // so one sheet can hold several entries with the same title.
            InstallProcedures.Execute(@" CREATE TABLE discharge_sheet_details ( 
  sn int IDENTITY(1,1) NOT NULL, ddate datetime NULL, inv_no varchar(11) NULL, ipdno int NULL, title varchar(200) NULL, 
  result varchar(max) NULL, form_type varchar(50) NULL, form_group varchar(100) NULL, userid int NULL ) ");
        }

        /// <summary>
        /// Template texts of a template group (DischargeSheetTemplatesInsert_dt / Select_dt).
        /// </summary>
        public void DischargeSheetTemplatesCreate()
        {
            // template_group_id holds a dynamic_template_name.template_group_id value, but no
            // foreign key enforces it, so a template can name a group that does not exist.
            InstallProcedures.Execute(@" CREATE TABLE discharge_sheet_templates ( 
  sn int IDENTITY(1,1) NOT NULL, template_group_id int NULL, template_name varchar(max) NULL, field_name varchar(100) NULL ) ");
        }

        /// <summary>
        /// Template groups of a form type (DynamicTemplateName_dt / DynamicTemplateNameSelect_dt).
        /// </summary>
        public void DynamicTemplateNameCreate()
        {
            // The identity value generated here is the template_group_id that
            // discharge_sheet_templates rows store.
            InstallProcedures.Execute(@" CREATE TABLE dynamic_template_name ( 
  template_group_id int IDENTITY(1,1) NOT NULL, form_type varchar(50) NULL, temp_grp_name varchar(100) NULL ) ");
        }

        // The four column additions give discharge_sheet the columns its procedures read beside
        // the sheet's own ones: consultant, medical officer and second consultant, each with the
        // date they signed, and the operation date.
        public void DischargeSheetAlter()
        {
            // consid is joined to referer as consultant, with its regno returned as cons_nmc, by
            // sp_DischargeSheetSelectByInvno. cons_date is stored by sp_DischargeSheetInsert.
            InstallProcedures.Execute(" alter table discharge_sheet add consid int ");
            InstallProcedures.Execute(" alter table discharge_sheet add cons_date datetime ");
        }

        public void AlterDischargeSheet()
        {
            // mediid is joined to referer as medical, with regno as medi_nmc. medi_date is written
            // from @medi_date.
            InstallProcedures.Execute(" alter table discharge_sheet add mediid int ");
            InstallProcedures.Execute(" alter table discharge_sheet add medi_date datetime ");
        }

        public void DischargeSheetTableAlter()
        {
            // consid1 is joined to referer as consultant1, with regno as cons_nmc1. cons_date1 is
            // written from @cons_date1.
            InstallProcedures.Execute(" alter table discharge_sheet add consid1 int ");
            InstallProcedures.Execute(" alter table discharge_sheet add cons_date1 datetime ");
        }

        public void AlterTableDischargeSheet()
        {
            // Filled from @operation_date by sp_DischargeSheetInsert.
            InstallProcedures.Execute(" alter table discharge_sheet add operation_date datetime ");
        }

        /// <summary>
        /// A user's medication lines while the sheet is being written
        /// (tMedicationOnDischargeSheetsInsert_dt / Select_dt).
        /// </summary>
        public void tMedicationOnDischargeSheetsCreate()
        {
            // Draft lines carry userid but no inv_no, so each user has a single draft set. Two
            // sheets written at once by the same user share the same lines.
            InstallProcedures.Execute(@" CREATE TABLE tMedicationOnDischargeSheets ( 
  sn int IDENTITY(1,1) NOT NULL, md_code int NULL, frequency varchar(50) NULL, weeks real NULL, days int NULL, userid int NULL ) ");
        }

        /// <summary>
        /// The medication lines of a saved sheet (MedicationOnDischargeSheetsSelect_dt).
        /// </summary>
        public void MedicationOnDischargeSheetsCreate()
        {
            // Rows arrive only through the copy in sp_DischargeSheetInsert, and inv_no ties them
            // to a discharge_sheet row.
            InstallProcedures.Execute(@" CREATE TABLE MedicationOnDischargeSheets ( 
  sn int IDENTITY(1,1) NOT NULL, inv_no varchar(11) NULL, md_code int NULL, frequency varchar(50) NULL, weeks real NULL, days int NULL ) ");
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Removes one of the user's draft medication lines (tMedicationOnDischargeSheetsDelete_dt).
        /// </summary>
        public void tMedicationOnDischargeSheetsDelete()
        {
            StringBuilder sb = new StringBuilder();
            // Both sn and userid must match, so a user removes only their own draft line. An
            // unknown sn deletes nothing and raises no error.
            sb.Append(@" create procedure sp_tMedicationOnDischargeSheetsDelete (@sn int, @userid int) 
 as 
 begin 
 delete from tMedicationOnDischargeSheets where sn=@sn and userid=@userid 
 end ");
            InstallProcedures.Create("sp_tMedicationOnDischargeSheetsDelete", sb, "api/tMedicationOnDischargeSheetsDelete", FormId);
        }

        /// <summary>
        /// Admissions to write a sheet for; @search matches the name, IPD number or hospital id.
        /// </summary>
        public void InpatientSelect()
        {
            StringBuilder sb = new StringBuilder();
            // ipdno and hospid are compared with LIKE, so a search of '12' matches ipdno 112 and
            // 1203. An empty @search becomes '%%' and lists every admission that has a non-null
            // ipdno. Newest admissions come first.
            sb.Append(@" create procedure sp_SelectExistingInpatient @search varchar(50) 
 as 
 begin 
 select a.ipdno, a.hospid, a.ddate, c.bs_date, b.pname, b.address, b.sex, b.telephone, b.dob, a.ageday, a.bedno, 
  a.discharge, a.refid, d.referer, e.referer as consultant 
  from inpatient a left join member b on a.hospid=b.hospid 
  left join calendar c on a.ddate=c.ad_date 
  left join referer d on a.refid=d.refid 
  left join referer e on a.consid=e.refid 
  where b.pname like '%'+@search+'%' or a.ipdno like '%'+@search+'%' or a.hospid like '%'+@search+'%' 
  order by a.ipdno desc 
 end ");
            InstallProcedures.Create("sp_SelectExistingInpatient", sb, "api/DischargeSheet/SelectExistingInpatient", FormId);
        }

        /// <summary>
        /// One admission with its patient, ward and referers, to fill the sheet's heading.
        /// </summary>
        public void InpatientSelectByIpdno()
        {
            StringBuilder sb = new StringBuilder();
            // Left joins keep the admission even when its bed, ward or referers are missing; those
            // columns then come back null. The ward is reached through the bed's row in bedrack.
            sb.Append(@" create procedure sp_DischargeSheetInpatientSelectByIpdno @ipdno int 
 as 
 begin 
 select a.*, b.pname, b.address, b.sex, b.telephone, b.dob, c.bs_date, g.particular as ward, 
  d.referer, e.referer as consultant 
  from inpatient a left join member b on a.hospid=b.hospid 
  left join calendar c on a.ddate=c.ad_date 
  left join referer d on a.refid=d.refid 
  left join referer e on a.consid=e.refid 
  left join bedrack f on a.bedno=f.bedno 
  left join ward g on f.wardno=g.wardno 
  where a.ipdno=@ipdno 
 end ");
            InstallProcedures.Create("sp_DischargeSheetInpatientSelectByIpdno", sb, "api/DischargeSheet/InpatientSelectByIpdno", FormId);
        }

        /// <summary>
        /// Active referers to sign the sheet as consultant or medical officer; @search matches the
        /// name or the registration number.
        /// </summary>
        public void RefererSelect()
        {
            StringBuilder sb = new StringBuilder();
            // The parentheses make status='Active' apply to both the name match and the
            // registration match. Without them, an inactive referer whose name matches would be
            // listed.
            sb.Append(@" create procedure sp_DischargeSheetRefererSelect @search varchar(50) 
 as 
 begin 
 select a.refid, a.referer, a.regno, b.detail from referer a left join speciality b on a.sp_id=b.sp_id 
  where (a.referer like '%'+@search+'%' or a.regno like '%'+@search+'%') and a.status='Active' 
  order by a.referer 
 end ");
            InstallProcedures.Create("sp_DischargeSheetRefererSelect", sb, "api/DischargeSheet/RefererSelect", FormId);
        }

        /// <summary>
        /// One sheet with its patient and the names of the referers on it, as the discharge sheet
        /// report shows them.
        /// </summary>
        public void DischargeSheetSelect()
        {
            StringBuilder sb = new StringBuilder();
            // referer is joined once per role under separate aliases (m, n, q, plus f for refid),
            // so each signer's name and regno come back in their own columns. consultant here is
            // the sheet's consid, not the admission's.
            sb.Append(@" create procedure sp_DischargeSheetSelectByInvno @inv_no varchar(11) 
 as 
 begin 
 select a.*, c.hospid, c.pname, c.address, c.telephone, c.sex, c.dob, b.bedno, b.ageday, d.bs_date, 
  b.ddate as ad_admit_date, e.bs_date as bs_admit_date, f.referer, g.username, 
  m.referer as consultant, m.regno as cons_nmc, n.referer as medical, n.regno as medi_nmc, 
  q.referer as consultant1, q.regno as cons_nmc1 
  from discharge_sheet a left join inpatient b on a.ipdno=b.ipdno 
  left join member c on b.hospid=c.hospid 
  left join calendar d on a.ddate=d.ad_date 
  left join calendar e on b.ddate=e.ad_date 
  left join referer f on a.refid=f.refid 
  left join userlist g on a.userid=g.userid 
  left join referer m on a.consid=m.refid 
  left join referer n on a.mediid=n.refid 
  left join referer q on a.consid1=q.refid 
  where a.inv_no=@inv_no 
 end ");
            InstallProcedures.Create("sp_DischargeSheetSelectByInvno", sb, "api/DischargeSheet/Select", FormId);
        }

        /// <summary>
        /// Saves the sheet and moves the user's draft medication lines under its inv_no, in one
        /// transaction; the draft lines are then removed.
        /// </summary>
        public void DischargeSheetInsert()
        {
            StringBuilder sb = new StringBuilder();
            // The parameters beyond the base ones match the columns the four column methods add.
            sb.Append(" create procedure sp_DischargeSheetInsert (@inv_no varchar(11), @ddate datetime, @ipdno int, @refid int, @userid int, ");
            sb.Append(" @firm int, @operation_date datetime, @consid int, @cons_date datetime, @mediid int, @medi_date datetime, ");
            sb.Append(" @consid1 int, @cons_date1 datetime) ");
            sb.Append(" as begin ");
            // Order matters: the sheet row goes in first, the drafts are copied, and only then are
            // they deleted. Deleting first would save a sheet with no medication. For example, if
            // user 5 has three drafts, three lines get the new inv_no and user 5's draft set is
            // left empty. A user with no drafts saves a sheet with no medication lines.
            sb.Append(InstallProcedures.InTransaction(@" insert into discharge_sheet (inv_no, ddate, ipdno, refid, userid, firm, operation_date, consid, cons_date, mediid, medi_date, consid1, cons_date1) 
 values (@inv_no, @ddate, @ipdno, @refid, @userid, @firm, @operation_date, @consid, @cons_date, @mediid, @medi_date, @consid1, @cons_date1) 
 insert into MedicationOnDischargeSheets (inv_no, md_code, frequency, weeks, days) 
 select @inv_no, md_code, frequency, weeks, days from tMedicationOnDischargeSheets where userid=@userid 
 delete from tMedicationOnDischargeSheets where userid=@userid "));
            sb.Append(" end ");
            InstallProcedures.Create("sp_DischargeSheetInsert", sb, "api/DischargeSheet/Insert", FormId);
        }

        /// <summary>
        /// The patient's record by hospital id.
        /// </summary>
        public void GetPatient()
        {
            StringBuilder sb = new StringBuilder();
            // Returns every column of member for that hospid.
            sb.Append(@" create procedure sp_DischargeSheetGetPatient @hospid int 
 as 
 begin 
 select * from member where hospid=@hospid 
 end ");
            InstallProcedures.Create("sp_DischargeSheetGetPatient", sb, "api/DischargeSheet/GetPatient", FormId);
        }

        /// <summary>
        /// Writes one titled entry per call, and sn is assigned by the identity. No transaction or
        /// duplicate check is applied.
        /// </summary>
        public void DischargeSheetDetailsInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_DischargeSheetDetailsInsert (@ddate datetime, @inv_no varchar(11), @ipdno int, @title varchar(200), 
 @result varchar(max), @form_type varchar(50), @form_group varchar(100), @userid int) 
 as 
 begin 
 insert into discharge_sheet_details (ddate, inv_no, ipdno, title, result, form_type, form_group, userid) 
 values (@ddate, @inv_no, @ipdno, @title, @result, @form_type, @form_group, @userid) 
 end ");
            InstallProcedures.Create("sp_DischargeSheetDetailsInsert", sb, "api/DischargeSheetDetails/Insert", FormId);
        }

        public void DischargeSheetDetailsSelectByInvno()
        {
            StringBuilder sb = new StringBuilder();
            // Sorting by sn returns the entries in the order they were inserted.
            sb.Append(@" create procedure sp_DischargeSheetDetailsSelectByInvno @inv_no varchar(11) 
 as 
 begin 
 select sn, ddate, inv_no, ipdno, title, result, form_type, form_group, userid 
  from discharge_sheet_details where inv_no=@inv_no order by sn 
 end ");
            InstallProcedures.Create("sp_DischargeSheetDetailsSelectByInvno", sb, "api/DischargeSheetDetails/Select", FormId);
        }

        /// <summary>
        /// The templates of one group, with the group's form type and name.
        /// </summary>
        public void DischargeSheetTemplatesSelect()
        {
            StringBuilder sb = new StringBuilder();
            // The b.form_type test in WHERE drops templates whose group is missing or belongs to
            // another form type. As a result, the left join acts like an inner join.
            sb.Append(@" create procedure sp_DischargeSheetTemplatesSelect (@template_group_id int, @form_type varchar(50)) 
 as 
 begin 
 select a.sn, a.template_group_id, a.template_name, a.field_name, b.form_type, b.temp_grp_name 
  from discharge_sheet_templates a left join dynamic_template_name b on a.template_group_id=b.template_group_id 
  where a.template_group_id=@template_group_id and b.form_type=@form_type 
  order by a.sn 
 end ");
            InstallProcedures.Create("sp_DischargeSheetTemplatesSelect", sb, "api/DischargeSheetTemplatesSelect", FormId);
        }

        public void DischargeSheetTemplatesInsert()
        {
            StringBuilder sb = new StringBuilder();
            // @template_group_id is stored without checking that dynamic_template_name holds that
            // group.
            sb.Append(@" create procedure sp_DischargeSheetTemplatesInsert (@template_group_id int, @template_name varchar(max), @field_name varchar(100)) 
 as 
 begin 
 insert into discharge_sheet_templates (template_group_id, template_name, field_name) 
 values (@template_group_id, @template_name, @field_name) 
 end ");
            InstallProcedures.Create("sp_DischargeSheetTemplatesInsert", sb, "api/DischargeSheetTemplatesInsert", FormId);
        }

        public void DischargeSheetTemplatesUpdate()
        {
            StringBuilder sb = new StringBuilder();
            // Only template_name changes; the group and field_name stay. An unknown sn updates no
            // row.
            sb.Append(@" create procedure sp_DischargeSheetTemplatesUpdate (@sn int, @template_name varchar(max)) 
 as 
 begin 
 update discharge_sheet_templates set template_name=@template_name where sn=@sn 
 end ");
            InstallProcedures.Create("sp_DischargeSheetTemplatesUpdate", sb, "api/DischargeSheetTemplatesUpdate", FormId);
        }

        public void DynamicTemplateNameInsert()
        {
            StringBuilder sb = new StringBuilder();
            // The new group's identity value is not selected back, so the caller learns it only
            // from sp_DynamicTemplateNameSelect.
            sb.Append(@" create procedure sp_DynamicTemplateNameInsert (@form_type varchar(50), @temp_grp_name varchar(100)) 
 as 
 begin 
 insert into dynamic_template_name (form_type, temp_grp_name) values (@form_type, @temp_grp_name) 
 end ");
            InstallProcedures.Create("sp_DynamicTemplateNameInsert", sb, "api/DynamicTemplateNameInsert", FormId);
        }

        public void DynamicTemplateNameUpdate()
        {
            StringBuilder sb = new StringBuilder();
            // Renames the group; its form_type and its templates are unchanged.
            sb.Append(@" create procedure sp_DynamicTemplateNameUpdate (@template_group_id int, @temp_grp_name varchar(100)) 
 as 
 begin 
 update dynamic_template_name set temp_grp_name=@temp_grp_name where template_group_id=@template_group_id 
 end ");
            InstallProcedures.Create("sp_DynamicTemplateNameUpdate", sb, "api/DynamicTemplateNameUpdate", FormId);
        }

        public void DynamicTemplateNameSelect()
        {
            StringBuilder sb = new StringBuilder();
            // Groups of one form type, sorted alphabetically by name.
            sb.Append(@" create procedure sp_DynamicTemplateNameSelect @form_type varchar(50) 
 as 
 begin 
 select form_type, temp_grp_name, template_group_id from dynamic_template_name where form_type=@form_type 
  order by temp_grp_name 
 end ");
            InstallProcedures.Create("sp_DynamicTemplateNameSelect", sb, "api/DynamicTemplateNameSelect", FormId);
        }

        public void tMedicationOnDischargeSheetsInsert()
        {
            StringBuilder sb = new StringBuilder();
            // Each call adds a new draft line, even when the user already has one for the same
            // md_code.
            sb.Append(@" create procedure sp_tMedicationOnDischargeSheetsInsert (@md_code int, @frequency varchar(50), @weeks real, @days int, @userid int) 
 as 
 begin 
 insert into tMedicationOnDischargeSheets (md_code, frequency, weeks, days, userid) values (@md_code, @frequency, @weeks, @days, @userid) 
 end ");
            InstallProcedures.Create("sp_tMedicationOnDischargeSheetsInsert", sb, "api/tMedicationOnDischargeSheetsInsert", FormId);
        }

        /// <summary>
        /// A saved sheet's medication lines with the drug's product and generic names.
        /// </summary>
        public void MedicationOnDischargeSheetsSelect()
        {
            StringBuilder sb = new StringBuilder();
            // Left joins keep a line whose md_code has no drug row, with null prodname and
            // genericname.
            sb.Append(@" create procedure sp_MedicationOnDischargeSheetsSelect @inv_no varchar(11) 
 as 
 begin 
 select a.sn, a.inv_no, a.md_code, a.frequency, a.weeks, a.days, b.prodname, c.genericname 
  from MedicationOnDischargeSheets a left join drug b on a.md_code=b.md_code 
  left join generic c on b.genid=c.genid 
  where a.inv_no=@inv_no order by a.sn 
 end ");
            InstallProcedures.Create("sp_MedicationOnDischargeSheetsSelect", sb, "api/MedicationOnDischargeSheetsSelect", FormId);
        }

        /// <summary>
        /// The user's draft medication lines with the drug's product and generic names.
        /// </summary>
        public void tMedicationOnDischargeSheetsSelect()
        {
            StringBuilder sb = new StringBuilder();
            // Same joins as the saved-sheet list, over the user's drafts in the order they were
            // added.
            sb.Append(@" create procedure sp_tMedicationOnDischargeSheetsSelect @userid int 
 as 
 begin 
 select a.sn, a.md_code, a.frequency, a.weeks, a.days, a.userid, b.prodname, c.genericname 
  from tMedicationOnDischargeSheets a left join drug b on a.md_code=b.md_code 
  left join generic c on b.genid=c.genid 
  where a.userid=@userid order by a.sn 
 end ");
            InstallProcedures.Create("sp_tMedicationOnDischargeSheetsSelect", sb, "api/tMedicationOnDischargeSheetsSelect", FormId);
        }

        #endregion
    }
}
