/*
 * Defines two shapes for a patient information record. The input DTO marks fullname, address and
 * mobile with [Required], so model validation rejects it when any of them is missing. The detail
 * shape adds account and contact fields and has no validation attributes.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.PatientInformation
{
    public class PatientInformationdto
      
    {      
        public int sn { get; set; }
        /// <summary>
        /// Not required, and non-nullable, so a missing value leaves the DateTime default rather
        /// than null.
        /// </summary>
        public DateTime ddate { get; set; }
        [Required]
        public string fullname { get; set; }
        [Required]
        public string address { get; set; }
        [Required]
        public string mobile { get; set; }
        public string msg { get; set; }
        public int userid { get; set; }
    }


    public class PatientInformationDetail

    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public string fullname { get; set; }
        public string address { get; set; }
        public string mobile { get; set; }
        public string msg { get; set; }

        public int userid { get; set; }
        public string username { get; set; }

        public string firstname { get; set; }
        public string lastname { get; set; }

        public string pan { get; set; }
        public string telephone { get; set; }

        public string companyname { get; set; }

        public string email { get; set; }

    }

}
