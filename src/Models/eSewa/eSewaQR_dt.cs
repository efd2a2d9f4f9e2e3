namespace belmedor.api.Belmedor.Models.eSewa
{
    /// <summary>The body posted to Fonepay's thirdPartyDynamicQrDownload.</summary>
    public class eSewaQRPayLoad_dt
    {
        public string amount { get; set; }
        public string remarks1 { get; set; }
        public string remarks2 { get; set; }
        public string prn { get; set; }
        public string merchantCode { get; set; }
        public string dataValidation { get; set; }
        public string username { get; set; }
        public string password { get; set; }
    }

    /// <summary>Fonepay's answer to thirdPartyDynamicQrDownload: the QR text and its web socket.</summary>
    public class eSewaQRCodeResult_dt
    {
        public string qrMessage { get; set; }
        public string thirdpartyQrWebSocketUrl { get; set; }
    }
}
