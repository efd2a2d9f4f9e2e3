/*
 * Plain data classes carry account, ledger, journal and report rows between the API and its
 * callers, and none of them has any logic of its own. sbcode is the only nesting: it holds a list
 * of accode rows. The amount types differ by class. GeneralLedger_dto, PLBSReport_dt,
 * ProfitLossReport_dt and TrialBalanceDrCr_dt use decimal, while JbookAll_dt and
 * temp_SubLedgerReport_dto use double. Values copied between these groups must be converted, and
 * the double ones can pick up binary rounding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
namespace belmedor.api.Belmedor.Models.Acc
{
    /// <summary>
    /// Both selected and userid are ints, so selected defaults to 0 and can hold values other than
    /// 0 and 1. Code reading it should compare against an explicit number rather than treat it as a
    /// flag.
    /// </summary>
    public class accode1
    {
        public int ac_code { get; set; }
        public string particular { get; set; }
        public string address { get; set; }
        public int sb_code { get; set; }
        public int userid { get; set; }
        public int selected { get; set; }

    }
    /// <summary>
    /// Balance and fc_balance are stored values like the rest, not computed from debit and credit.
    /// Setting debit or credit leaves them unchanged.
    /// </summary>
    public class GeneralLedger_dto
    {
        public int sn { get; set; }
        public int ac_code { get; set; }
        /// <summary>
        /// ddate defaults to DateTime.MinValue when a producer does not set it. bs_date is a
        /// separate string, and nothing here keeps the two in step.
        /// </summary>
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string vr_no { get; set; }
        public string inv_no { get; set; }
        public string naration { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public bool mark { get; set; }
        public decimal balance { get; set; }
        public decimal fc_debit { get; set; }
        public decimal fc_Credit { get; set; }
        public decimal fc_balance { get; set; }
        public int userid { get; set; }
        public int sbled_code { get; set; }
    }

  

    /// <summary>
    /// Amounts here are Double, not decimal. For example, 0.1 + 0.2 as double gives
    /// 0.30000000000000004, so totals built from these rows may not match decimal ledger totals
    /// exactly.
    /// </summary>
    public class JbookAll_dt
    {
        public int sn { get; set; }
        public int firm { get; set; }
        /// <summary>
        /// ddate1 and ddate are independent DateTime values, each defaulting to DateTime.MinValue.
        /// </summary>
        public DateTime ddate1 { get; set; }
        public DateTime ddate { get; set; }
        public int ac_code { get; set; }
        public string naration { get; set; }
        public Double debit { get; set; }
        public Double credit { get; set; }
        public string vr_type { get; set; }
        public string billtime { get; set; }
        public int user { get; set; }
        public string vr_no { get; set; }
        public string fy { get; set; }
        public int userid { get; set; }
        public int dp_id { get; set; }
        public string vouchertype { get; set; }
        public int voucher_code { get; set; }
        public string naration2 { get; set; }
        public int sbled_code { get; set; }
        public string particular { get; set; }
        public string sbname { get; set; }
        public string bs_date { get; set; }
    }

    /// <summary>
    /// PLBSReport_dt has exactly the same members, names and types as TrialBalanceDrCr_dt, so a
    /// name-by-name copy between the two loses nothing.
    /// </summary>
    public class PLBSReport_dt
    {
        public string ac_type { get; set; }
        public int grsn { get; set; }
        public int gr_code { get; set; }
        public string grname { get; set; }
        public int sbsn { get; set; }
        public int sb_code { get; set; }
        public string sbname { get; set; }
        public int serial { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
        public decimal Opening { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        /// <summary>
        /// Balance and Fc_Balance are capitalised, unlike balance and fc_balance in
        /// GeneralLedger_dto. Any mapping that matches names exactly must use these spellings.
        /// </summary>
        public decimal Balance { get; set; }
        public decimal fc_Opening { get; set; }
        public decimal fc_debit { get; set; }
        public decimal fc_credit { get; set; }
        public decimal Fc_Balance { get; set; }
        public int userid { get; set; }
    }

    /// <summary>
    /// This class has ndebit and ncredit where the other report rows have debit and credit. The
    /// bool details defaults to false.
    /// </summary>
    public class ProfitLossReport_dt
    {
        public string ac_type { get; set; }
        public int gr_code { get; set; }
        public string grname { get; set; }
        public int sb_code { get; set; }
        public string sbname { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
        public int sngr { get; set; }
        public int snsb { get; set; }
        public int snac { get; set; }
        public decimal ndebit { get; set; }
        public decimal ncredit { get; set; }
        public int userid { get; set; }
        public int sbled_code { get; set; }
        public string subledger_particular { get; set; }
        public Boolean details { get; set; }
        public decimal fc_debit { get; set; }
        public decimal fc_credit { get; set; }
    }

    /// <summary>
    /// Groups accode rows under one sb_code. Data is null until it is assigned, so readers must
    /// check it before iterating.
    /// </summary>
    public class sbcode
    {      
        public int sb_code { get; set; }
        public string sbname { get; set; }
        /// <summary>
        /// Each accode also carries its own sb_code. Nothing here forces that value to equal the
        /// parent's sb_code.
        /// </summary>
        public List<accode> Data { get; set; }
    }


    /// <summary>
    /// The party a supplier ledger search adds (sp_temp_PartySearchInsert) or removes
    /// (sp_temp_PartySearchDelete, all of the user's parties when all is set) for the user.
    /// </summary>
    public class PartySearch_dt
    {
        public int ac_code { get; set; }
        public int userid { get; set; }
        public bool all { get; set; }
    }

    public class accode
    {
        public int sb_code { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
    }

    /// <summary>
    /// All amounts are double, and balance and fc_balance are stored rather than derived from
    /// opening, debit and credit.
    /// </summary>
    public class temp_SubLedgerReport_dto
    {
        public int ac_code { get; set; }
        public string particular { get; set; }
        public double opening { get; set; }
        public double debit { get; set; }
        public double credit { get; set; }
        public double balance { get; set; }
        public double fc_opening { get; set; }
        public double fc_debit { get; set; }
        public double fc_credit { get; set; }
        public double fc_balance { get; set; }

        public int userid { get; set; }
    }
    /// <summary>
    /// Member for member this is identical to PLBSReport_dt, down to the capitalised Opening,
    /// Balance and Fc_Balance.
    /// </summary>
    public class TrialBalanceDrCr_dt
    {
        public string ac_type { get; set; }
        public int grsn { get; set; }
        public int gr_code { get; set; }
        public string grname { get; set; }
        public int sbsn { get; set; }
        public int sb_code { get; set; }
        public string sbname { get; set; }
        public int serial { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
        public decimal Opening { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public decimal Balance { get; set; }
        public decimal fc_Opening { get; set; }
        public decimal fc_debit { get; set; }
        public decimal fc_credit { get; set; }
        public decimal Fc_Balance { get; set; }
        public int userid { get; set; }
    }

}
