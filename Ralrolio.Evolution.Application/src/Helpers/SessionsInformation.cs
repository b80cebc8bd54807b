/*
 * Keeps a process-wide list of open sessions, shared by all callers through static state. Sessions
 * must be given a list before any AddSession call, because adding goes straight to the backing
 * field. Entries are keyed by token, optionally together with a service URL, and removal drops
 * every entry with that token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Security;

namespace Ralrolio.Evolution.Application.Helpers
{
    public static class SessionsInformation
    {
        private static IList<SessionInformation> sessions;
        public static IList<SessionInformation> Sessions
        {
            get
            {
                return sessions;
            }
            set
            {
                sessions = value;
            }
        }

        /// <summary>
        /// Rejects an empty token or a null user with translated messages; a token already present
        /// under any URL is not added again.
        /// </summary>
        public static void AddSession(Guid session, RalrolioUserDto user)
        {
            if (session == Guid.Empty)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ErrorSesionServicioTokenInvalido"));
            if (user == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ErrorSesionServicioUserNull"));

            if (!sessions.Any(s => s.SessionToken == session))
                sessions.Add(new SessionInformation(session, user));
        }

        /// <summary>
        /// Duplicates are judged on token and URL together, so one token may be registered once per
        /// URL.
        /// </summary>
        public static void AddSession(Guid session, RalrolioUserDto user, string urlService)
        {
            if (session == Guid.Empty)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ErrorSesionServicioTokenInvalido"));
            if (user == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ErrorSesionServicioUserNull"));

            if (!sessions.Any(s => s.SessionToken == session && s.Url == urlService))
                sessions.Add(new SessionInformation(session, user, urlService));
        }

        public static bool IsValidSession(Guid sessionToken)
        {
            return Sessions.Any(x => x.SessionToken == sessionToken);
        }
        /// <summary>
        /// The overload without a URL matches a token registered under any URL, including null.
        /// </summary>
        public static bool IsValidSession(Guid sessionToken, string urlService)
        {
            return Sessions.Any(x => x.SessionToken == sessionToken && x.Url == urlService);
        }

        public static void RemoveSession(Guid sessionToken)
        {
            // ToList takes a snapshot first; removing from the list while the Where query still
            // enumerates it would throw InvalidOperationException.
            foreach (var session in Sessions.Where(x => x.SessionToken == sessionToken).ToList())
                sessions.Remove(session);
        }
    }
}
