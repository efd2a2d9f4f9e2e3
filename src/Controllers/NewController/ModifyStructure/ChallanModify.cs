namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure
{
    /// <summary>
    /// Installs the challan (goods sent to a party before billing): its table and procedures
    /// (form 787, as the challan's stock procedure sp_StbalSelectByMdCode is logged).
    /// </summary>
    public class ChallanModify
    {
        /// <summary>The parties a challan may go to.</summary>
        public void challanParty() => Create("sp_ChallanParty", @"
 create procedure sp_ChallanParty @search varchar(50)
 as
 select ac_code, particular, address from ac_code where particular like '%'+@search+'%' order by particular ");

        public void ChallanMdCodeSelect() => Create("sp_ChallanMdCodeSelect", @"
 create procedure sp_ChallanMdCodeSelect @search varchar(50)
 as
 select md_code, particular from drug where particular like '%'+@search+'%' order by particular ");

        /// <summary>
        /// The quantity of a product that may be sent (challanGet_dt): the text that
        /// StockAdjustmentXcessModify.StbalSelectByMdcode installs under the same name.
        /// </summary>
        public void StbalSelectByMdcode() => Create("sp_StbalSelectByMdCode", @"
 create procedure sp_StbalSelectByMdCode @md_code int
 as
 declare @stop_exp_value int
 select @stop_exp_value = value from config where item='STOPEXPAIRY'
 SELECT sum(qty-ncommitted) as quantity FROM STBAL with (nolock) WHERE locked=0 and (qty-ncommitted)>0 and md_code=@md_code
 and CONVERT(INT,exp_date)-convert(int,GETDATE())>= @stop_exp_value
 and purdate<=GETDATE() ");

        /// <summary>The stock of each product bought by a date.</summary>
        public void StbalSelectByDate() => Create("sp_StbalSelectByDate", @"
 create procedure sp_StbalSelectByDate @ddate datetime
 as
 select a.md_code, b.particular, sum(a.qty-a.ncommitted) as quantity from stbal a left join drug b on a.md_code=b.md_code
 where a.locked=0 and a.purdate<=@ddate group by a.md_code, b.particular order by b.particular ");

        /// <summary>The challan table, and a line of a challan.</summary>
        public void ChallanInsert()
        {
            InstallProcedures.Execute(@"
 if not exists (select name from sys.tables where name = 'challan')
 create table challan (sn int identity primary key, inv_no varchar(11), ddate datetime, pt_code int, md_code int,
 qty int, rate numeric(12,2), userid int) ");
            Create("sp_ChallanInsert", @"
 create procedure sp_ChallanInsert @inv_no varchar(11), @ddate datetime, @pt_code int, @md_code int, @qty int,
 @rate numeric(12,2), @userid int
 as
 insert into challan (inv_no, ddate, pt_code, md_code, qty, rate, userid) values (@inv_no, @ddate, @pt_code, @md_code, @qty, @rate, @userid) ");
        }

        public void ChallanSelectByDate() => Create("sp_ChallanSelectByDate", @"
 create procedure sp_ChallanSelectByDate @init datetime, @final datetime
 as
 select a.*, b.particular as party, c.particular from challan a left join ac_code b on a.pt_code=b.ac_code
 left join drug c on a.md_code=c.md_code where a.ddate>=@init and a.ddate<=@final order by a.ddate, a.inv_no ");

        public void ChallanSelectByInvno() => Create("sp_ChallanSelectByInvno", @"
 create procedure sp_ChallanSelectByInvno @inv_no varchar(11)
 as
 select a.*, b.particular as party, c.particular from challan a left join ac_code b on a.pt_code=b.ac_code
 left join drug c on a.md_code=c.md_code where a.inv_no=@inv_no order by a.sn ");

        /// <summary>Drops the procedure (nothing else does for the challan) and creates it again.</summary>
        private static void Create(string procedure, string sql)
        {
            InstallProcedures.Drop(procedure);
            InstallProcedures.Create(procedure, sql, 787);
        }
    }
}
