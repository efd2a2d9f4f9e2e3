using belmedor.api.Belmedor.Helpers;
using System;

namespace belmedor.api.Belmedor.Models.NewModels.LedgerUpdate
{
    /// <summary>
    /// The opening balances' part of the ledger update: creates sp_op_bal_SbledCode_Update, which
    /// sets every null sbled_code in op_bal to 0, as LedgerUpdateSbledCode does for ledger.
    /// </summary>
    public class OpBalUpdate
    {
        public void OpBalUpdateSbledCode()
        {
            string sql = " create proc sp_op_bal_SbledCode_Update as begin " +
                " update op_bal set sbled_code = 0 where sbled_code is null end ";
            try
            {
                DapperHelper.ExecuteSqlStatement(sql, null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
    }
}
