// Stand-in for the suite's sign-in: no sign-in screen is in any file and the seeded password
// hashes are placeholders, so the start signs in the administrator the seed writes
// (RalrolioUserFactory.CreateUserAdminDefault) without a password. Nothing else calls it.
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public partial class RalrolioAuthenticationProvider
    {
        /// <summary>
        /// Puts the seeded administrator into the thread's principal as a password sign-in would:
        /// its role's and its own permissions and the companies they open. Null when the seed has
        /// written no such user.
        /// </summary>
        public RalrolioUserDto SignInSeededAdministrator()
        {
            RalrolioUser seeded = RalrolioUserFactory.CreateUserAdminDefault(null);
            RalrolioUser user = RepositoryFactory.GetAll<RalrolioUser>()
                .Where(u => u.UserName == seeded.UserName && u.IsAdmin).OrderBy(u => u.Id).FirstOrDefault();
            if (user == null) return null;
            RalrolioUserDto dto = user.ProjectedAs<RalrolioUserDto>();
            SetPrincipal(user, dto, false);
            return dto;
        }
    }
}
