using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.Tuberculosis.LaboratoryRequestReportForm
{
    /// <summary>
    /// Request and result of a tuberculosis laboratory test for one patient, keyed by hospid. Check
    /// boxes map to bool, drop-down selections map to strings or month numbers, and dates that may
    /// be absent are nullable.
    /// </summary>
    public class LabRequest_dt
    {
        /// <summary>
        /// HospID argument for patient hospital id
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// cmd_TreatmentHistory argument as treatment history  
        /// </summary>
        public string treatment_history { get; set; }
        /// <summary>
        /// This is cmd_CurrentTreatment used to get text of current treatment
        ///  was selected by user
        /// </summary>
        public string current_treatment { get; set; }
        /// <summary>
        /// This argument will be txt_Retrovirus used to get hiving virus
        /// </summary>
        public string retrovirus { get; set; }
        /// <summary>
        /// This is cmd_SpecimenType as specimen type
        /// </summary>
        public string specimen_type { get; set; }
        /// <summary>
        /// This is txt_OtherSpecimen is other specimin taken
        /// </summary>
        public string other_specimen { get; set; }
        /// <summary>
        /// This is chk_MicroScopy as microscopy 
        /// argument 
        /// 
        /// to check wheather microscopy is yes or not
        /// </summary>
        public bool microscopy { get; set; }
        /// <summary>
        /// This is chk_MicroscopyType as microscopy type
        /// </summary>
        public bool microscopy_type { get; set; }
        /// <summary>
        /// This is cmd_MicroscopyMonth as month of microscopy 
        /// </summary>
        public int microscopy_month { get; set; }
        /// <summary>
        /// This is chk_XpertMTB as xpert mtb check
        /// </summary>
        public bool xpert_mtb_rif { get; set; }
        /// <summary>
        /// This is chk_XpertMTBDiagnosis as xpert mtb rif diagnosis
        /// </summary>
        public bool xpert_mtb_rif_diagnosis { get; set; }
        /// <summary>
        /// This is chk_XpertMTBRR as xpert mtb rif
        /// </summary>
        public bool xpert_mtb_rif_rr { get; set; }
        /// <summary>
        /// This is chk_XpertMTXDR as xpert mtb xdr 
        /// </summary>
        public bool xpert_mtb_xdr { get; set; }
        /// <summary>
        /// This is chk_XpertMTBXDRDST as xpert mtb xdr dst
        /// </summary>
        public bool xpert_mtb_xdr_dst { get; set; }
        /// <summary>
        /// This is chk_XpertMTBXDRINH as xpert mtb xdr inh 
        /// </summary>
        public bool xpert_mtb_xdr_inh { get; set; }
        /// <summary>
        /// This is chk_LPA as lpa 
        /// </summary>
        public bool lpa { get; set; }
        /// <summary>
        /// This is chk_LPADST as lpa dst 
        /// </summary>
        public bool lpa_dst { get; set; }
        /// <summary>
        /// This is chk_LPAINH as lpa inh
        /// </summary>
        public bool lpa_inh { get; set; }
        /// <summary>
        /// This is chk_Culture_Drug as culture dst 
        /// </summary>
        public bool culture_dst { get; set; }
        /// <summary>
        /// This is cmd_CultureDrug as culture dst type 
        /// </summary>
        public string culture_dst_type { get; set; }
        /// <summary>
        /// cmd_CultureDrug  as culture dst month 
        /// </summary>
        public int culture_dst_month { get; set; }
        /// <summary>
        /// This is chk_HIVPCR as hiv test 
        /// </summary>
        public bool hiv_test { get; set; }
        /// <summary>
        /// txt_RequestedBy as request by
        /// </summary>
        public string req_by { get; set; }
        /// <summary>
        /// dt_SampleDate as sample collected 
        /// </summary>
        public DateTime? sample_date { get; set; }
        /// <summary>
        /// txt_LabName is used as name of lab 
        /// </summary>
        public string lab_name { get; set; }
        /// <summary>
        /// text_LabNo as number of lab 
        /// </summary>
        public string lab_no { get; set; }
        /// <summary>
        /// chk_Sputum as test sample 
        /// </summary>
        public string test_sample { get; set; }
        /// <summary>
        /// txt_Blood as blood stained sample
        /// </summary>
        public bool blood_stained { get; set; }
        /// <summary>
        /// txt_Mucopurulent as mucopurulent sample
        /// </summary>  
        public bool mucopurulent { get; set; }
        /// <summary>
        /// txt_Saliva as saliva sample
        /// </summary>
        public bool saliva { get; set; }
        /// <summary>
        /// txt_Results as result of lab
        /// </summary>
        public string result { get; set; }
        /// <summary>
        /// This is medical staff name who view these result
        /// </summary>
        public string examineer_name { get; set; }
        /// <summary>
        /// This is NHPC no of doctor or staff who view these results
        /// </summary>
        public string nhpc_no { get; set; }
        /// <summary>
        /// This is examined date
        /// </summary>
        public DateTime? examined_date { get; set; }
        /// <summary>
        /// This is checkbox value of hiv determine test
        /// </summary>
        public bool hiv_determine_test { get; set; }
        /// <summary>
        /// This is checkbox value of determin test result
        /// </summary>
        public bool determine_test_result { get; set; }
        /// <summary>
        /// This is checkbox value of hiv unigold test
        /// </summary>
        public bool hiv_unigold_test { get; set; }
        /// <summary>
        /// This is checkbox value of test result
        /// </summary>
        public bool unigold_test_result { get; set; }
        /// <summary>
        /// This is checkbox value of hiv statpack test
        /// </summary>
        public bool hiv_statpack_test { get; set; }
        /// <summary>
        /// This is checkbox value of hiv statpack test result
        /// </summary>
        public bool statpack_test_result { get; set; }
    }
}
