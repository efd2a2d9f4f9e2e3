/*
 * Static wrappers that each pass their arguments to the stored procedure of the same name through
 * DapperHelper.ExecuteStoredProcedure, alongside plain data shapes for lab and billing rows. Each
 * wrapper builds an anonymous object from its arguments, so the names sent with the values are
 * exactly the argument names, and each drops whatever the helper returns. None catches exceptions,
 * so a database failure reaches the caller. The wrappers share no state, and any ordering between
 * them is left to callers and the procedures.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Web;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class LabFunction
    {


        /// <summary>
        /// Reference-type row shape in which every field except child is a string, including the
        /// numeric-looking MINVALUE, MAXVALUE, MINDAY and MAXDAY, so any numeric comparison needs
        /// parsing first.
        /// </summary>
        public class LabDetail_dt
        {
            public string sn;
            public string servid;
            public string PARTICULAR;
            public string servname;
            public string SEX;
            public string MINVALUE;
            public string MAXVALUE;
            public string UNIT;
            public string DATATYPE;
            public string MINDAY;
            public string MAXDAY;
            public string REMARKS;
            public string AGE;
            public string serial;
            public string LAB_PARAMS_CHECK;
            public string detail;
            public string range;
            public string result;
            public string specialrange;
            public string  inactive ;
            public string ref_code;
            public string minmonth;
            public string minyear;
            public string maxmonth;
            public string maxyear;
            public bool child;

        }


        /// <summary>
        /// Apart from the bool child in sp_LabDetailInsertUpdate, this is the only wrapper with
        /// non-string arguments: hospid and userid are ints and ddate is a DateTime.
        /// </summary>
        public static void sp_patientFileUploadInsert(int hospid,DateTime ddate,int userid,string filenames)
        {

            var result = DapperHelper.ExecuteStoredProcedure("sp_patientFileUploadInsert", new
            {
                hospid,
                ddate,
                userid,
                filenames
            });
        }

        /// <summary>
        /// init and final are passed as strings, so only the procedure checks their format.
        /// </summary>
        public static void sp_Temp_labreportEntryInsert(string init,string final,string userid)
        {

            var result = DapperHelper.ExecuteStoredProcedure("sp_Temp_labreportEntryInsert", new
            {
                init,
                final,
                userid,
                
            });
        }
        /// <summary>
        /// Sends inv_no and servid with userid. sp_opdrecDoneUpdateById takes the same three
        /// arguments for a different procedure, while sp_opdrecDoneAllUpdateById drops servid.
        /// </summary>
        public static void sp_opdrecVerfiedUpdateById(string inv_no, string servid, string userid)
        {

            var result = DapperHelper.ExecuteStoredProcedure("sp_opdrecVerfiedUpdateById", new
            {
                inv_no,
                servid,
                userid
            });
        }

        public static void sp_opdrecDoneUpdateById(string inv_no, string servid,string userid)
        {
            var result = DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneUpdateById", new
            {
                inv_no,
                servid,
                userid
            });
        }
        public static void sp_opdrecDoneAllUpdateById(string inv_no, string userid)
        {
            var result = DapperHelper.ExecuteStoredProcedure("sp_opdrecDoneAllUpdateById", new
            {
                inv_no,
                userid
            });
        }

        /// <summary>
        /// Sends inv_no and servid with the note text, whose name matches the single field of the
        /// tblOpdrec struct.
        /// </summary>
        public static void sp_OpdrecTestNoteUpdate(string inv_no, string servid, string testnote)
        {
            var result = DapperHelper.ExecuteStoredProcedure("sp_OpdrecTestNoteUpdate", new
            {
                inv_no,
                servid,
                testnote
            });
        }
        /// <summary>
        /// fieldname is forwarded as a plain value, and how it is used is decided inside the
        /// procedure.
        /// </summary>
        public static void sp_TestReqRemarksUpdate(string inv_no, string sn, string remarks, string fieldname)
        {
            var result = DapperHelper.ExecuteStoredProcedure("sp_TestReqRemarksUpdate", new
            {
                inv_no,
                sn,
                remarks,
                fieldname
            });
        }


        public static void sp_OpdbillFootNoteUpdate(string inv_no, string footer)
        {
            var result = DapperHelper.ExecuteStoredProcedure("sp_OpdbillFootNoteUpdate", new
            {
                inv_no,
                footer
            });
        }
        public static void sp_OpdrecReportedByUpdate(string inv_no, string userid)
        {
            var result = DapperHelper.ExecuteStoredProcedure("sp_OpdrecReportedByUpdate", new
            {
                inv_no,
                userid
            });
        }

        /// <summary>
        /// Value-type shape with one string field; assigning it copies that field.
        /// </summary>
        public struct tblOpdrec 
        {
            public string testnote;
        };

        /// <summary>
        /// Value-type shape whose fields are all strings, including age, ddate and bs_date, so
        /// dates and numbers travel as text.
        /// </summary>
        public struct tblOpdbillById
        {
            public string hospid;
            public string pname;
            public string address;
            public string telephone;
            public string email;
            public string age;
            public string ageYMD;
            public string labno;
            public string sex;
            public string ddate;
            public string bs_date;
            public string pathologist;
            public string technician;
            public string assistant;
            public string referer;
        };

        /// <summary>
        /// The local is named result1 because result is already an argument. The anonymous object's
        /// result property carries that argument, not the helper's return value.
        /// </summary>
        public static void sp_TestReqQueryUpdate(string result, string inv_no, string sn, string flag, string result_id, string servid,string fieldname)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_TestReqQueryUpdate", new
            {
                result,
                inv_no,
                flag,
                sn,
                result_id,
                servid,
                fieldname
            });
        }

        /// <summary>
        /// Takes inv_no and userid. The sample-collect update and sp_opdrecSampleCollectedUPdate
        /// below also take userid, the latter as its only value.
        /// </summary>
        public static void sp_temp_testreqSampleCollectInsert(string inv_no, string userid)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_temp_testreqSampleCollectInsert", new
            {
                userid,
                inv_no                
            });
        }

        /// <summary>
        /// All six values, including fy and sample_date, are strings forwarded without parsing.
        /// </summary>
        public static void sp_sample_collectionInsert(string fy, string firm, string inv_no,string undostatus,string sample_date,string userid)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_sample_collectionInsert", new
            {
                fy,
                firm,
                inv_no,
                undostatus,
                sample_date,
                userid
            });
        }
        

        /// <summary>
        /// selected is a string rather than a bool, so its encoding is agreed between the caller
        /// and the procedure.
        /// </summary>
        public static void sp_temp_testreqSampleCollectUpdate(string sn, string userid, string selected)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_temp_testreqSampleCollectUpdate", new
            {
                userid,
                sn,
                selected
            });
        }

        /// <summary>
        /// userid is the only value sent, so which rows change is determined entirely inside the
        /// procedure.
        /// </summary>
        public static void sp_opdrecSampleCollectedUPdate(string userid)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_opdrecSampleCollectedUPdate", new
            {
                userid
            });
        }

        public static void sp_opdrecSampleCollectedReverseUPdate(string inv_no, string sn, string tag)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_opdrecSampleCollectedReverseUPdate", new
            {
                inv_no,
                sn,
                tag
            });
        }

        public static void sp_TestReqInsertLabdetailById(string sn, string inv_no, string hospid, string ddate)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_TestReqInsertLabdetailById", new
            {
                sn,
                inv_no,
                hospid,
                ddate
            });
        }

        public static void sp_service_format_testDirectInsertById(string inv_no, string servid, string sn)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_service_format_testDirectInsertById", new
            {
                sn,
                inv_no,
                servid
            });
        }

        public static void sp_ServiceFormatDelete(string servid)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_ServiceFormatDelete", new
            {
                servid
            });
        }

        /// <summary>
        /// Sends the four numbered note fields plus remarks and title, all as strings.
        /// </summary>
        public static void sp_ServiceFormatInsert(string serial, string servid, string note1, string note2, string note3, string note4, string remarks, string title)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_ServiceFormatInsert", new
            {
                serial,
                servid,
                note1,
                note2,
                note3,
                note4,
                remarks,
                title
            });
        }

        /// <summary>
        /// Value-type shape made only of string fields, including barcode and the group and service
        /// names.
        /// </summary>
        public struct tblOpdBillBarcodeSelect
        {
            public string barcode;
            public string inv_no;
            public string hospid;
            public string pname;
            public string sex;
            public string age;
            public string ymd;
            public string groupname;
            public string grpid;
            public string servname;
        };


        /// <summary>
        /// Single-field value type holding firm as a string.
        /// </summary>
        public struct tblCounterControl
        {
            public string firm;
        };


        public struct tbltemp_TestReqReportEntryResultSumCheck
        {
            public string result;
        };


        /// <summary>
        /// Struct counterpart of LabDetail_dt with the same field names in the same order, except
        /// that child is a string here. A value copied between the two types needs converting for
        /// that field.
        /// </summary>
        public struct tblLabDetail//dbtable
        {
            public string sn;
            public string servid;
            public string PARTICULAR;
            public string servname;
            public string SEX;
            public string MINVALUE;
            public string MAXVALUE;
            public string UNIT;
            public string DATATYPE;
            public string MINDAY;
            public string MAXDAY;
            public string REMARKS;
            public string AGE;
            public string serial;
            public string LAB_PARAMS_CHECK;
            public string detail;
            public string range;
            public string result;
            public string specialrange;
            public string inactive;
            public string ref_code;
            public string minmonth;
            public string minyear;
            public string maxmonth;
            public string maxyear;
            public string child;


        };

        public static void sp_LabDetailDelete(string sn)
        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_LabDetailDelete", new
            {
                sn
            });
        }

        /// <summary>
        /// Forwards mode along with the row values, so whether a call inserts or updates depends on
        /// how the procedure reads mode. Of LabDetail_dt's fields, servname, minmonth, minyear,
        /// maxmonth and maxyear are not sent, and child goes as a bool.
        /// </summary>
        public static void sp_LabDetailInsertUpdate(
             string mode,
             string sn,
             string servid,
             string PARTICULAR,
             string SEX,
             string MINVALUE,
             string MAXVALUE,
             string UNIT,
             string DATATYPE,
             string MINDAY,
             string MAXDAY,
             string REMARKS,
             string AGE,
             string serial,
             string LAB_PARAMS_CHECK,
             string detail,
             string range,
             string result,
             string inactive,
             string specialrange,
             string ref_code,
             bool child)

        {
            var result1 = DapperHelper.ExecuteStoredProcedure("sp_LabDetailInsertUpdate", new
            {
                mode,
                sn,
                servid,
                PARTICULAR,
                SEX,
                MINVALUE,
                MAXVALUE,
                UNIT,
                DATATYPE,
                MINDAY,
                MAXDAY,
                REMARKS,
                AGE,
                serial,
                LAB_PARAMS_CHECK,
                detail,
                range,
                result,
                inactive,
                specialrange,
                ref_code,
                child
            });
        }

    }


}
