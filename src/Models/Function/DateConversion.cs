using System;

namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>A date in both calendars, as sp_ad2bs and sp_bs2ad return it.</summary>
    public class ad2bs_dt
    {
        public DateTime ad_date { get; set; }
        public string bs_date { get; set; }
    }

    /// <summary>The date of birth for an age in years, months and days (sp_year2dob).</summary>
    public class dob2year_dt
    {
        public DateTime dob { get; set; }
    }

    /// <summary>The age in years, months and days for a date of birth (sp_dob2year).</summary>
    public class year2dob_dt
    {
        public int year { get; set; }
        public int month { get; set; }
        public int day { get; set; }
    }

    /// <summary>The next code of a table's field (maxNumController).</summary>
    public class newnum_dt
    {
        public int newcode { get; set; }
    }
}
