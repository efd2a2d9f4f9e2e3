namespace belmedor.api.Belmedor.Models.Usersystem.ViewModel
{
    /// <summary>A company of a user with its name and address, as sp_usercmplist returns it.</summary>
    public class usercmplistlist
    {
        public int sn { get; set; }
        public int userid { get; set; }
        public int compcode { get; set; }
        public string compname { get; set; }
        public string address { get; set; }
    }
}
