/*
 * Defines plain data shapes with lower-case member names for a login exchange: a username/password
 * request, a refresh-token request, and token and client responses. The token and client responses
 * derive from ResponseNetContrata, so each one also carries error and detail strings.
 */
namespace Ralrolio.Evolution.Domain.Entities.Authentication.XML
{
    public class ClientNetContrata : ResponseNetContrata
    {
        public string pk { get; set; }
        public string username { get; set; }
        public string email { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string password { get; set; }
        /// <summary>
        /// created and modified are nullable, so a missing value stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime? created { get; set; }
        public System.DateTime? modified { get; set; }
        public bool active { get; set; }
    }

    public class LoginNetContrata
    {
        public string username { get; set; }
        public string password { get; set; }
    }
    public class RefreshToken
    {
        public string refresh { get; set; }
    }

    public class AccessNetContrata : ResponseNetContrata
    {
        /// <summary>
        /// refresh is the value a caller can send back later inside a RefreshToken to ask for a new
        /// access value.
        /// </summary>
        public string refresh { set; get; }
        public string access { set; get; }
    }

    public class ResponseNetContrata
    {
        public string error { set; get; }
        public string detail { set; get; }
    }
}
