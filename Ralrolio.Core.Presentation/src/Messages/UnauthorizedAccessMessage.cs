/*
 * Wraps an UnauthorizedException; WithException stores it and returns this instance for chaining,
 * and Handled is a plain settable flag.
 */
namespace Ralrolio.Core.Presentation.Messages
{
    using Ralrolio.Core.Domain.Exceptions;

    public class UnauthorizedAccessMessage
    {
        public UnauthorizedAccessMessage WithException(UnauthorizedException exception)
        {
            this.Exception = exception;
            return this;
        }

        public UnauthorizedException Exception { get; set; }

        public bool Handled { get; set; }
    }
}
