/*
 * Builds RalrolioUser objects and the "AccesoEmpresas" permissions that give a user access to
 * companies. The overload taking only a role sets the defaults every user built from it gets
 * (theme "DXStyle", language "es-ES"); the admin, company-list and copy overloads build on it. The
 * other overloads set fields explicitly and leave theme and language null unless given. Permission
 * helpers skip companies the user already covers and give each added permission its own fresh
 * object.
 */
using System.Linq;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Authentication
{
    public static class RalrolioUserFactory
    {
        /// <summary>
        /// Role is optional; with null the user is returned with no role assigned.
        /// </summary>
        public static RalrolioUser CreateUser(RalrolioRole role = null)
        {
            var user = new RalrolioUser
            {
                Tema = "DXStyle",
                Idioma = "es-ES"
            };

            if (role != null) user.AssignRole(role);

            return user;
        }

        /// <summary>
        /// Built through the chaining setters rather than an initializer; no theme or language is
        /// set, and the result is returned as IUser.
        /// </summary>
        public static IUser CreateUser(string login, string name, string surname, string hashedPassword)
        {
            return new RalrolioUser()
                .WithHashedPassword(hashedPassword)
                .WithName(name)
                .WithSurname(surname)
                .WithUserName(login);
        }

        public static RalrolioUser CreateUser(string login, string name, string surname, string hashedPassword, string tema, string idioma)
        {
            return new RalrolioUser
            {
                UserName = login,
                Name = name,
                Surname = surname,
                HashedPassword = hashedPassword,
                Tema = tema,
                Idioma = idioma
			};
        }

        /// <summary>
        /// AssignRole is called whatever role is passed, including null.
        /// </summary>
        public static RalrolioUser CreateUser(string userName, string name, string surname, string hashedPassword, RalrolioRole role)
        {
            var user = new RalrolioUser
            {
                UserName = userName,
                Name = name,
                Surname = surname,
                HashedPassword = hashedPassword
            };
            user.AssignRole(role);
            return user;
        }

		/// <summary>
		/// Starts from the role-only overload so the default theme and language are kept, then
		/// overwrites credentials and names with fixed values, marks the user admin and turns the
		/// dashboard on.
		/// </summary>
		public static RalrolioUser CreateUserAdminDefault(RalrolioRole role)
		{
		    var temp = CreateUser(role);
            temp.HashedPassword = "<DEFAULT_ADMIN_PASSWORD_HASH>";
            temp.Name = "useradmin";
            temp.UserName = "useradmin";
            temp.Surname = "useradmin";
            temp.IsAdmin = true;
            temp.MostrarCuadroMandos = true;

            return temp;
        }

        /// <summary>
        /// Gives a fresh user with the given role one company-access permission per listed Empresa.
        /// </summary>
        public static RalrolioUser CreateUser(RalrolioRole role, System.Collections.Generic.IList<Empresa> empresas)
        {
            var user = CreateUser(role);
            AddPermissions(empresas, user);
            return user;
        }

        /// <summary>
        /// Copies only the role and permissions of the given user; name, credentials, theme and
        /// other fields are not carried over.
        /// </summary>
        public static RalrolioUser CreateUser(RalrolioUser user)
        {
            var temp = CreateUser(user.Role);
            AddPermissions(user.Permissions, temp);

            return temp;
        }

        private static void AddPermissions(System.Collections.Generic.IList<RalrolioPermission> empresas, RalrolioUser usuario)
        {
            var uniquePermissions = empresas.Where(x => usuario.Permissions == null || !usuario.Permissions.Any(y => y.Ambit.Id == x.Id)).ToList();

            foreach (var ambit in uniquePermissions)
            {
                var clone = ClonePermission(ambit);
                usuario.AddPermission(clone);
            }
        }

        /// <summary>
        /// Copies every listed field onto a new base permission, so the clone is a separate object
        /// while its Ambit still refers to the same Empresa.
        /// </summary>
        private static RalrolioPermission ClonePermission(RalrolioPermission empresa)
        {
            var clone = CreatePermission();
            clone.Name = empresa.Name;
            clone.Module = empresa.Module;
            clone.Group = empresa.Group;
            clone.Section = empresa.Section;
            clone.Identifier = empresa.Identifier;
            clone.Ambit = empresa.Ambit;
            clone.AppliesAmbitSecurity = empresa.AppliesAmbitSecurity;
            return clone;
        }

        public static void AddPermissions(System.Collections.Generic.IList<Empresa> empresas, RalrolioUser usuario)
        {
            // The filter runs once and ToList fixes the result before any permission is added.
            // With companies Id 1 and Id 2 and an existing permission for Id 1, only Id 2 is
            // added; if Id 2 appears twice in the input, both copies pass and two permissions are
            // added.
            var uniquePermissions = empresas.Where(x => usuario.Permissions == null || !usuario.Permissions.Any(y => y.Ambit.Id == x.Id)).ToList();

            foreach (var ambit in uniquePermissions)
            {
                var acces = CreatePermission(ambit);
                usuario.AddPermission(acces);
            }
        }

        /// <summary>
        /// AppliesAmbitSecurity defaults to true when apply is omitted.
        /// </summary>
        public static RalrolioPermission CreatePermission(Empresa ambit, bool apply = true)
        {
            var acces = CreatePermission();
            acces.Ambit = ambit;
            acces.AppliesAmbitSecurity = apply;
            return acces;
        }

        /// <summary>
        /// Every call returns a new permission with the same fixed name, identifier and module; the
        /// callers above then add Ambit and the other fields.
        /// </summary>
        public static RalrolioPermission CreatePermission()
        {
            return new RalrolioPermission()
            {
                Name = "AccesoEmpresas",
                Identifier = "AccesoEmpresas",
                Module = "iEvolution"
            };
        }

        public static Certificado CreateCertificado()
        {
            return new Certificado();
        }
    }
}
