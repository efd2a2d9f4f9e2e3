namespace belmedor.api.Belmedor.Models
{
    /// <summary>A token of the queue as sp_tokennumberselect, its extra-call form and sp_tokenNumberSelectById return it.</summary>
    public class TokenNumberRefreshqry
    {
        public int id { get; set; }
        public int tokenNumber { get; set; }
        public string prefix { get; set; }
    }

    /// <summary>A called token with its counter (sp_TokenNumberCalledList).</summary>
    public class TokenNumberRefreshqry1
    {
        public string token { get; set; }
        public string countername { get; set; }
    }

    /// <summary>The last token called at each counter (sp_TokenNumberMaxAllCounter).</summary>
    public class TokenNumberall
    {
        public string counterno { get; set; }
        public int tokenNumber { get; set; }
    }
}

namespace belmedor.api.Belmedor.Models.TokenSystem
{
    /// <summary>The token station: the rows its procedures return.</summary>
    public class TokenStationCenter
    {
        /// <summary>The next token waiting at a window (sp_tokennumberselect1).</summary>
        public class tokenNumbers
        {
            public int tokenid { get; set; }
            public int tokenNumber { get; set; }
            public string tokenwindowno { get; set; }
        }
    }
}
