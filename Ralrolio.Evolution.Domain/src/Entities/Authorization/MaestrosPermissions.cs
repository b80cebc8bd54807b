/*
 * Holds a fixed, process-wide catalogue of the permissions for the Maestros module. It also
 * defines the concrete permission and role types that work with those entries. Each catalogue
 * entry is built by RalrolioRoleFactory.CreatePermission from four strings, all taken from enum
 * member names: the permission itself, the module, a section and a group. RalrolioPermission binds
 * the generic Permission base to Empresa. RalrolioRole is a UserRole over those permissions that
 * re-declares the base fluent methods, so a chain of calls keeps the RalrolioRole type. The
 * catalogue is built once, the first time the MaestrosPermissions type is initialized, and every
 * reader in the process then shares that single list.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Authorization;

namespace Ralrolio.Evolution.Domain.Entities.Authorization
{
    /// <summary>
    /// Has no instance state: everything it offers is the static Permissions field, which is read
    /// through the type name. Creating an object of this class gives no extra access or data.
    /// </summary>
    public class MaestrosPermissions
    {
        #region Constructors

        /// <summary>
        /// Empty public constructor. Creating an instance neither builds nor copies the catalogue,
        /// because that work belongs to the static initializer below.
        /// </summary>
        public MaestrosPermissions() { }

        #endregion

        #region Public Members

        /// <summary>
        /// The initializer runs once, at type initialization, in the order written. If any
        /// CreatePermission call throws, the type fails to initialize and later uses of
        /// MaestrosPermissions throw TypeInitializationException. Readonly only fixes the
        /// reference, so Add or Remove on this list changes the catalogue for every caller. Names
        /// come from enum ToString(): for example, PermisosMaestros.AccesoBancos gives
        /// "AccesoBancos", so renaming an enum member changes the stored string. Most masters get
        /// an Acceso/Crud pair under section Porcentajes and group PorcentajesCotizacion. The user,
        /// role, certificate and preference entries sit under Configuraciones/Preferencias, and a
        /// few single entries use their own section and group.
        /// </summary>
        public static readonly IList<RalrolioPermission> Permissions = new List<RalrolioPermission>
            {
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoPorcentajesCotizacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudPorcentajesCotizacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoGruposTarifa.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudGruposTarifa.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoBonificacionesSeguridadSocial.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudBonificacionesSeguridadSocial.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoPorcentajesIRPF.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudPorcentajesIRPF.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoCalendariosLaborables.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudCalendariosLaborales.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoContratos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudContratos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoClausulas.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudClausulas.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoTipoAnotacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudTipoAnotacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoAnotacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudAnotacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoConceptosSalariales.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudConceptosSalariales.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoTablaOcupaciones.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudTablaOcupaciones.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoCodigosCNAE.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudCodigosCNAE.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoConceptosPagasGarantias.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudConceptosPagasGarantias.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoMutuasAccidente.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudMutuasAccidente.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoAgenciasINEM.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudAgenciasINEM.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoCodigosCNO.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudCodigosCNO.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoAdministracionesHacienda.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudAdministracionesHacienda.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoEpigrafesLicenciaFiscal.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudEpigrafesLicenciaFiscal.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoBancos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudBancos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoProvincias.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudProvincias.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoPaises.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudPaises.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoPreferencias.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudPreferencias.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoAuditoria.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoActividadUsuarios.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoControlUsuarios.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudControlUsuarios.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoControlRoles.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoControlCertificados.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudControlRoles.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudControlCertificados.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoAutorizadosSistemaRED.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudAutorizadosSistemaRED.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoResultadosTraspaso.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoSoporte.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoVideoTutoriales.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.AyudaOnLine.ToString(),GroupPermissions.VideoTutoriales.ToString()),
                
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoModelosTA.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Consultas.ToString(),GroupPermissions.ModelosTA.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoPlantillaListadoDeCalculos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Informes.ToString(),GroupPermissions.GestionListadosLaboral.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudPlantillaListadoDeCalculos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Informes.ToString(),GroupPermissions.GestionListadosLaboral.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoPlanPension.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudPlanPension.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoAgenciasColocacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudAgenciasColocacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoFormacionComplementaria.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudFormacionComplementaria.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoFormatoNombreDocumentos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.CrudFormatoNombreDocumentos.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Porcentajes.ToString(),GroupPermissions.PorcentajesCotizacion.ToString()),
                RalrolioRoleFactory.CreatePermission(PermisosMaestros.AccesoNotificacion.ToString(),ModulePermissions.Maestros.ToString(),SectionPermissions.Configuraciones.ToString(),GroupPermissions.Preferencias.ToString())           
            };
        #endregion
    }

    /// <summary>
    /// Adds nothing beyond a restricted constructor. It fixes the Permission generic argument to
    /// Empresa, so the catalogue, the factory and RalrolioRole all share one concrete permission
    /// type.
    /// </summary>
    public class RalrolioPermission : Permission<Empresa>
    {
        #region Constructors

        /// <summary>
        /// Protected internal, so instances are created only inside this assembly or by derived
        /// types, for example through RalrolioRoleFactory.CreatePermission, rather than by outside
        /// code.
        /// </summary>
        protected internal RalrolioPermission() { }

        #endregion
    }

    /// <summary>
    /// Role type that groups RalrolioPermission entries for an Empresa and re-exposes the base
    /// chaining methods with the concrete RalrolioRole return type.
    /// </summary>
    public class RalrolioRole : UserRole<RalrolioPermission, Empresa>
    {
        #region Constructors

        /// <summary>
        /// As with RalrolioPermission, outside code cannot construct a role directly. It gets one
        /// from code in this assembly or from a derived type, then sets it up through the chaining
        /// members below, starting from the state the base constructor leaves.
        /// </summary>
        protected internal RalrolioRole() { }

        #endregion

        #region Members
        /// <summary>
        /// Also hides the base member with "new" and only narrows the return type through the cast,
        /// so callers on a RalrolioRole can keep chaining without casting. The cast assumes the base
        /// method returns this same instance; any other object type would throw
        /// InvalidCastException here.
        /// </summary>
        public new RalrolioRole DemandPermission(RalrolioPermission permission)
        {
            // Adds no check of its own. A null permission goes straight to the base method, unlike
            // AddPermission below, which rejects null before touching anything.
            return (RalrolioRole)base.DemandPermission(permission);
        }

        /// <summary>
        /// Same hide-and-narrow pattern as DemandPermission. For example,
        /// role.WithName("a").WithDescription("b") stays typed as RalrolioRole at each step, so the
        /// next RalrolioRole-specific call needs no cast. Through a base-typed reference the base
        /// method runs, which has the same effect here because this version only delegates.
        /// </summary>
        public new RalrolioRole WithName(string name)
        {
            // The name is passed through unchanged. Any check for null or empty names, and where
            // the name is stored, is decided by the base WithName, not here.
            return (RalrolioRole)base.WithName(name);
        }

        /// <summary>
        /// Pure delegation: the description, whether null, empty or long, reaches the base method
        /// as-is. The cast only restores the RalrolioRole type for the next call in the chain.
        /// </summary>
        public new RalrolioRole WithDescription(string description)
        {
            // Relies on the same assumption as the other wrappers: the base returns this same role
            // object, otherwise the cast fails at run time.
            return (RalrolioRole)base.WithDescription(description);
        }

        /// <summary>
        /// Forwards the flag to the base class and returns the role for chaining. This method
        /// stores nothing itself, so what the flag changes is defined entirely by UserRole.
        /// </summary>
        public new RalrolioRole AppliesAmbitSecurity(bool applies)
        {
            // Calling this twice, with true and then false, forwards both values in order. The
            // final effect follows whatever the base does with repeated calls.
            return (RalrolioRole)base.AppliesAmbitSecurity(applies);
        }

        /// <summary>
        /// Hides the base AddPermission with "new", so a call only reaches this version when the
        /// variable is typed as RalrolioRole; through a UserRole&lt;RalrolioPermission, Empresa&gt;
        /// reference the base method runs instead. It returns the same instance, so calls can be
        /// chained, e.g. role.AddPermission(a).AddPermission(b) leaves both a and b in Permissions.
        /// </summary>
        public new RalrolioRole AddPermission(RalrolioPermission permission)
        {
            // Checked before the collection is created or touched. A null argument therefore
            // throws ArgumentNullException with parameter name "permission" and leaves Permissions
            // exactly as it was, still null if it had never been set.
            if (permission == null) throw new System.ArgumentNullException("permission");

            // Permissions may be null on a role whose base state never assigned it. Creating the
            // collection here lets the first AddPermission work on such a role instead of failing
            // with a NullReferenceException on Add.
            if (Permissions == null)
            {
                // The lazily made collection is a List, so it keeps insertion order and allows
                // duplicates. Assigning it here is possible only because Permissions has a setter
                // visible to this class.
                Permissions = new List<RalrolioPermission>();
            }

            // No duplicate check happens in this method. On the List created above,
            // role.AddPermission(p).AddPermission(p) leaves p in the collection twice. If the base
            // had already set Permissions to another collection, that collection's own Add rules
            // apply.
            Permissions.Add(permission);

            // Returns the role itself, already of type RalrolioRole, so no cast is needed here,
            // unlike the wrappers that forward to base methods.
            return this;
        }

        #endregion
    }
}
