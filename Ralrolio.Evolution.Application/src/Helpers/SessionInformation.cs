/*
 * Holds one service session: the session token, the user it belongs to and, optionally, the
 * service URL it was opened for. SessionsInformation keeps these objects in its shared list and
 * matches them on token and URL.
 */
using System;
using Ralrolio.Evolution.Application.Dto.Security;

namespace Ralrolio.Evolution.Application.Helpers
{
    public class SessionInformation
    {

        #region Properties
        private Guid sessionToken;
        public Guid SessionToken
        {
            get
            {
                return sessionToken;
            }
            set
            {
                sessionToken = value;
            }
        }

        private string url;

        public string Url
        {
            get { return url; }
            set { url = value; }
        }


        private RalrolioUserDto user;
        public RalrolioUserDto User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This overload leaves Url null, and the URL-aware checks in SessionsInformation compare
        /// against that null.
        /// </summary>
        public SessionInformation(Guid session, RalrolioUserDto userDto)
        {
            SessionToken = session;
            User = userDto;
        }

        public SessionInformation(Guid session, RalrolioUserDto userDto, string urlService)
        {
            SessionToken = session;
            User = userDto;
            Url = urlService;
        }
        #endregion
        
        internal Guid GetSessionToken()
        {
            return sessionToken; 
        }

        /// <summary>
        /// Returns the user only when the supplied token equals the stored one and null otherwise,
        /// so a caller with a wrong token gets nothing back.
        /// </summary>
        internal RalrolioUserDto GetUser(Guid token)
        {
            if (token == sessionToken)
                return user;
            return null;
        }
    }
}
