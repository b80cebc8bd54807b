/*
 * Validates a RalrolioUser by requiring a hashed password, but only for users who do not use
 * Windows authentication.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    internal class RalrolioUserValidation : InternalAbstractValidator<RalrolioUser>
    {
        #region Constructor

        public RalrolioUserValidation()
            : base()
        {
            // Must is used instead of NotNull so the rule can see the whole user and skip it when
            // WindowsAuthentication is true.
            RuleFor(x => x.HashedPassword)
                .Must<RalrolioUser, string>(HassedPasswordValidation)
                .WithMessage("HashedPassword is mandatory");
        }

        #endregion

        #region Validation Methods

        /// <summary>
        /// The check passes when the user is null, when the user uses Windows authentication, or
        /// when the hash is any non-null string. Only null fails, so a blank hash passes. For
        /// example, WindowsAuthentication false with a null hash fails with the message above.
        /// </summary>
        private bool HassedPasswordValidation(RalrolioUser ralrolioUser, string hassedPassword)
        {
            bool isValid = true;

            if (ralrolioUser != null &&
                !ralrolioUser.WindowsAuthentication &&
                hassedPassword == null)
            {
                isValid = false;
            }

            return isValid;
        }

        #endregion
    }
}
