/*
 * Brings stored roles and users up to date with the current permission catalogue. It adds missing
 * Laboral and Maestros permissions to every role, then ensures a default admin user exists, then
 * passes every user to the user factory together with all companies. After that it regroups a
 * fixed set of plan-pension and certificate-generation permissions by setting their Section and
 * Group. Each step calls SaveChanges itself, so changes saved by earlier steps remain if a later
 * one throws. Any exception is swallowed, and the status message sent at the start is cleared in
 * the finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Authorization;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Actualización de los permisos de los usuarios. Solo se agregarán los permisos nuevos, 
    /// en caso de querer eliminar un permiso se deberá realizar manualmente.
    /// </summary>
    public class UserPermissionsUpdater : IUpdater
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2025, 5, 12, 12, 00, 00); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            try
            {
                PublisherInicioViewMessage.Send("Actualizando permisos de usuarios...");

                //Agregarlos a los roles
                AggregatePermissionsToRoles(context);

                //Actualizar el usuario admin para que tenga todos los roles posibles
                CreateUserAdminDefault(context);

                //Agregar todos los permisos actualizados a los usuarios
                AggregatePermissionsToUsers(context);

                #region Update permissions -> ADD

                // Names are compared with each constant's ToString, so these permissions are found
                // by the enum member names; a name with no stored row is simply absent from the
                // list.
                var permissions1 = context.Set<RalrolioPermission>()
                    .Where(x => x.Name == RalrolioRoleConstants.AccesoAsignacionPlanPension.ToString() ||
                                x.Name == RalrolioRoleConstants.AccesoListadoG1Geroa.ToString() ||
                                x.Name == RalrolioRoleConstants.AccesoListadoPlanPension.ToString() ||
                                x.Name == RalrolioRoleConstants.AccesoListadoPlanPensionCAIXA.ToString()
                    ).ToList();

                foreach (var permission in permissions1)
                {
                    permission.Section = SectionPermissions.Nominas.ToString();
                    permission.Group = GroupPermissions.PlanPension.ToString();
                }

                context.SaveChanges();

                var permissions2 = context.Set<RalrolioPermission>()
                    .Where(x => x.Name == RalrolioRoleConstants.AccesoGeneracionFicherosOpenBudget.ToString() ||
                                x.Name == RalrolioRoleConstants.AccesoGeneracionRecibosSalariales.ToString()
                    ).ToList();

                foreach (var permission in permissions2)
                {
                    permission.Group = GroupPermissions.CertGeneracion.ToString();
                }

                context.SaveChanges();

                #endregion Update permissions -> ADD
            }
            catch (Exception)
            {
            }
            finally
            {
                // Sending an empty string clears the progress message on both success and failure.
                PublisherInicioViewMessage.Send(string.Empty);
            }
        }

        static void AggregatePermissionsToRoles<TContext>(TContext context) where TContext : DbContext
        {
            var roles = context.Set<RalrolioRole>().ToList();
            if (roles != null)
            {
                var permisos = new List<RalrolioPermission>();

                permisos.AddRange(LaboralPermissions.Permissions);
                permisos.AddRange(MaestrosPermissions.Permissions);

                foreach (var rol in roles)
                {
                    // ToList materializes the missing identifiers before the loop, so adding to
                    // rol.Permissions does not change the sequence being enumerated. An identifier
                    // present in both catalogues is listed, and added, twice.
                    foreach (var indentificador in (permisos.Select(p => p.Identifier).Where(p => !(rol.Permissions.Select(p2 => p2.Identifier).Contains(p)))).ToList())
                    {
                        var permission = permisos.Where(p => p.Identifier.Equals(indentificador)).FirstOrDefault();
                        if (permission != null)
                        {
                            // Los permisos agregados tienen el siguiente módulo
                            var newPermission = RalrolioRoleFactory.CreateAmbitPermission(permission.Identifier, permission.Module, permission.Section, permission.Group);
                            // A new permission is built from the catalogue entry's fields instead
                            // of adding the catalogue instance itself to the role.
                            rol.Permissions.Add(newPermission);
                        }
                    }
                }

                context.SaveChanges();
            }
        }

        static void AggregatePermissionsToUsers<TContext>(TContext context) where TContext : DbContext
        {
            var empresas = context.Set<Empresa>().ToList();
            var users = context.Set<RalrolioUser>().ToList();
            if (users != null)
            {
                foreach (var user in users)
                {
                    // Both branches make the same call, so every user, with or without existing
                    // permissions, goes through AddPermissions with the full company list.
                    if (user.Permissions == null || user.Permissions.Count == 0)
                        RalrolioUserFactory.AddPermissions(empresas, user);
                    else if (user.Permissions != null && user.Permissions.Count > 0)
                        RalrolioUserFactory.AddPermissions(empresas, user);
                }
                context.SaveChanges();
            }
        }

        private static void CreateUserAdminDefault<TContext>(TContext context) where TContext : DbContext
        {
            //Comprobamos que el usuario admin creado por defecto este actualizado. Si no existe, lo creamos.
            // The role name comparison ignores case through ToUpper. If no role is named
            // ADMIN, null is passed to the factory.
            var userAdmin = RalrolioUserFactory.CreateUserAdminDefault(context.Set<RalrolioRole>().Where(x => x.Name.ToUpper() == "ADMIN").FirstOrDefault());
            // The admin counts as present only if a user flagged IsAdmin matches the factory's
            // hashed password, name, user name and surname. If any of these differs in the stored
            // admin, another admin user is added.
            if (!context.Set<RalrolioUser>().Any(admin => admin.HashedPassword == userAdmin.HashedPassword
            && admin.Name == userAdmin.Name && admin.UserName == userAdmin.UserName && admin.Surname == userAdmin.Surname && admin.IsAdmin == true))
            {
                context.Set<RalrolioUser>().Add(userAdmin);
                context.SaveChanges();
            }
        }

    }
}
