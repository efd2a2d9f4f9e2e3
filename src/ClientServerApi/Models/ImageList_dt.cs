using System;

namespace ClientServerApi.Models
{
    /// <summary>
    /// A claim document as sp_SSFBillImagePathList returns it: the invoice, its type (OD, SL, PS
    /// or IM), the file on the server and its name and date.
    /// </summary>
    public class ImageList_dt
    {
        public string inv_no { get; set; }
        public string ty { get; set; }
        public string file_path { get; set; }
        public string filenames { get; set; }
        public DateTime ddate { get; set; }
    }
}
