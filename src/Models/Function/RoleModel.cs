namespace belmedor.api.Belmedor.Models.Function
{
    /// <summary>A USERROLES row: one role a user holds.</summary>
    public class RoleModel
    {
        public int RoleId { get; set; }
    }
}
