/*
 * Turns AFI DTOs into AFI entities and removes each AFI's worker-row data before an AFI is
 * deleted. EntityFromDto starts from a new or stored AFI, copies the DTO's values onto it, and
 * then treats each child reference the same way: null when the DTO child is null, a new instance
 * when the child IsNew, otherwise the stored instance loaded by Id, with the DTO's values then
 * copied onto it. Worker rows go through the base EntitiesFromDtos, which calls
 * FillDatosTrabajador to apply the same pattern to each row's sub-records. BeforeDelete walks the
 * same eleven sub-record references to delete them by Id, then deletes the rows. ListadoService is
 * resolved from the container the first time it is read.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System.Windows;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, IMovimientoAfiliacionService
    {
        /// <summary>
        /// Backing field for ListadoService; it stays null until the property is first read.
        /// </summary>
        private IListadoService listadoService;
        public IListadoService ListadoService
        {
            get
            {
                // Only a read that finds the field null calls Resolve, so every later read returns
                // the same cached instance.
                if (listadoService == null)
                    listadoService = ContainerBootstrapper.Resolve<IListadoService>();
                return listadoService;
            }
        }

        /// <summary>
        /// All dependencies go to BaseService unchanged; this class adds no state of its own beyond
        /// the lazily resolved listing service.
        /// </summary>
        public MovimientoAfiliacionService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        #region Overridings

        /// <summary>
        /// Deletes every sub-record referenced by each worker row of the AFI with this entityId,
        /// then the worker rows themselves.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            var affi = GetEntityById(entityId);
            // If GetEntityById gives back null, nothing is deleted.
            if (affi != null)
            {
                // Only worker-row data is removed here; the AFI's own references such as
                // IdentificadorEmpresa or RazonSocial are left alone by this method.
                if (affi.DatosTrabajadores != null)
                {
                    // Each of the eleven sub-records is deleted by its Id only when the row
                    // references it. A row holding just Trabajador and Domicilio causes two
                    // deletes.
                    foreach (var datosTrabajador in affi.DatosTrabajadores)
                    {
                        if (datosTrabajador.Trabajador != null)
                            RepositoryFactory.Delete<TRA>(datosTrabajador.Trabajador.Id);
                        if (datosTrabajador.ApellidosNombre != null)
                            RepositoryFactory.Delete<AYN>(datosTrabajador.ApellidosNombre.Id);
                        if (datosTrabajador.Domicilio != null)
                            RepositoryFactory.Delete<DOM>(datosTrabajador.Domicilio.Id);
                        if (datosTrabajador.LocalidadDomicilio != null)
                            RepositoryFactory.Delete<LDD>(datosTrabajador.LocalidadDomicilio.Id);
                        if (datosTrabajador.FechasAltaBaja != null)
                            RepositoryFactory.Delete<FAB>(datosTrabajador.FechasAltaBaja.Id);
                        if (datosTrabajador.DatosAsociadosMovimiento != null)
                            RepositoryFactory.Delete<DAM>(datosTrabajador.DatosAsociadosMovimiento.Id);
                        if (datosTrabajador.OtrosDatos != null)
                            RepositoryFactory.Delete<OTD>(datosTrabajador.OtrosDatos.Id);
                        if (datosTrabajador.DatosBasesAdicionales != null)
                            RepositoryFactory.Delete<DBA>(datosTrabajador.DatosBasesAdicionales.Id);
                        if (datosTrabajador.DatosSubcontratacionCesion != null)
                            RepositoryFactory.Delete<DSC>(datosTrabajador.DatosSubcontratacionCesion.Id);
                        if (datosTrabajador.DatosRegimenEspecialAgrario != null)
                            RepositoryFactory.Delete<DRA>(datosTrabajador.DatosRegimenEspecialAgrario.Id);
                        if (datosTrabajador.FechasControlTrabajadores != null)
                            RepositoryFactory.Delete<FCT>(datosTrabajador.FechasControlTrabajadores.Id);
                    }
                    // Runs after the loop, so each row's references have been read before the rows
                    // themselves are deleted in one range call.
                    RepositoryFactory.DeleteRange<DatosTrabajadorAFI>(affi.DatosTrabajadores);
                }
            }
        }

        /// <summary>
        /// Starts from a fresh AFI for a new DTO, or from the stored AFI with dto.Id otherwise, so
        /// an update changes the stored entity.
        /// </summary>
        public override AFI EntityFromDto(AFIDto dto)
        {
            AFI entity
                = dto.IsNew
                        ? new AFI()
                        : RepositoryFactory.GetById<AFI>(dto.Id);

            // The replicator's return value is assigned back, so whatever it returns is the entity
            // the following steps fill in.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            // A null DTO child makes the reference null. An IsNew child gets a new EMP. Otherwise
            // the stored EMP is loaded, e.g. IsNew false with Id 7 loads EMP 7.
            entity.IdentificadorEmpresa
                           = dto.IdentificadorEmpresa != null
                                    ? (dto.IdentificadorEmpresa.IsNew
                                        ? new EMP()
                                        : RepositoryFactory.GetById<EMP>(dto.IdentificadorEmpresa.Id))
                                           : null;



            // The copy runs after the reference is chosen, so DTO values land on either the new or
            // the loaded EMP. When the reference was set to null, the DTO child passed here is
            // null as well.
            entity.IdentificadorEmpresa = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.IdentificadorEmpresa, dto.IdentificadorEmpresa);
            
            // Same null, new or load-by-Id choice as for IdentificadorEmpresa, applied to the RZS
            // reference.
            entity.RazonSocial=
                                    dto.RazonSocial != null
                                            ? (dto.RazonSocial.IsNew
                                                ? new RZS()
                                                : RepositoryFactory.GetById<RZS>(dto.RazonSocial.Id))
                                                   : null;


            
            entity.RazonSocial = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.RazonSocial, dto.RazonSocial);

            // Same choice for the EXC reference, followed by a copy of its DTO values.
            entity.ExplotacionClaves =
                                    dto.ExplotacionClaves != null
                                            ? (dto.ExplotacionClaves.IsNew
                                                ? new EXC()
                                                : RepositoryFactory.GetById<EXC>(dto.ExplotacionClaves.Id))
                                                   : null;

            
            entity.ExplotacionClaves = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.ExplotacionClaves, dto.ExplotacionClaves);

            // Same choice for the FCE reference.
            entity.FechasControlEmpresa =
                                    dto.FechasControlEmpresa != null
                                            ? (dto.FechasControlEmpresa.IsNew
                                                ? new FCE()
                                                : RepositoryFactory.GetById<FCE>(dto.FechasControlEmpresa.Id))
                                                   : null;
            
            entity.FechasControlEmpresa = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.FechasControlEmpresa, dto.FechasControlEmpresa);

            // Same choice for the PES reference; it is the last AFI-level reference before the
            // worker rows.
            entity.PeculiaridadesSolicitadas =
                                    dto.PeculiaridadesSolicitadas != null
                                            ? (dto.PeculiaridadesSolicitadas.IsNew
                                                ? new PES()
                                                : RepositoryFactory.GetById<PES>(dto.PeculiaridadesSolicitadas.Id))
                                                   : null;

            
            entity.PeculiaridadesSolicitadas = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.PeculiaridadesSolicitadas, dto.PeculiaridadesSolicitadas);
           
            // Worker rows are synchronised only when the DTO holds at least one. A null or empty
            // list leaves entity.DatosTrabajadores as it was, so it never clears existing rows.
            if (dto.DatosTrabajadores != null && dto.DatosTrabajadores.Count > 0)
            {
                // Hands the existing rows and the DTO rows to the base helper, with
                // TrabajadorFactory.CreateDatosTrabajadorAFI for creating rows, a lambda that
                // attaches a row through AddDatosTrabajador, and FillDatosTrabajador for filling
                // each row's references.
                EntitiesFromDtos<DatosTrabajadorAFI, DatosTrabajadorAFIDto, AFI>(
                                   entity.DatosTrabajadores,
                                   dto.DatosTrabajadores,
                                   TrabajadorFactory.CreateDatosTrabajadorAFI, f => entity.AddDatosTrabajador(f),
                                   null, true, FillDatosTrabajador, true);
            }

            // Returned with its references resolved; nothing in this method saves the entity.
            return entity;
        }

        #endregion

        #region EntityFromDto Helpers

        /// <summary>
        /// Fills one worker row's eleven sub-record references, each with the null, new or
        /// load-by-Id choice followed by a value copy. The order matches the order in which
        /// BeforeDelete deletes them.
        /// </summary>
        void FillDatosTrabajador(DatosTrabajadorAFI entity, DatosTrabajadorAFIDto dto)
        {

            // A null Trabajador in the DTO clears the row's reference; the previously referenced
            // TRA is not deleted here.
            entity.Trabajador
                           = dto.Trabajador != null
                                    ? (dto.Trabajador.IsNew
                                        ? new TRA()
                                        : RepositoryFactory.GetById<TRA>(dto.Trabajador.Id))
                                           : null;


            // Copying after the assignment means a loaded TRA keeps its Id and only takes the
            // DTO's values.
            entity.Trabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.Trabajador, dto.Trabajador);

            // Same pattern for AYN. A non-new DTO child with an Id that is not stored yields
            // whatever GetById returns for it.
            entity.ApellidosNombre
                = dto.ApellidosNombre != null
                         ? (dto.ApellidosNombre.IsNew
                             ? new AYN()
                             : RepositoryFactory.GetById<AYN>(dto.ApellidosNombre.Id))
                                : null;



            entity.ApellidosNombre = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.ApellidosNombre, dto.ApellidosNombre);

            entity.Domicilio
                = dto.Domicilio != null
                         ? (dto.Domicilio.IsNew
                             ? new DOM()
                             : RepositoryFactory.GetById<DOM>(dto.Domicilio.Id))
                                : null;


            // Values copy onto the DOM chosen just above.
            entity.Domicilio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.Domicilio, dto.Domicilio);

            entity.LocalidadDomicilio
               = dto.LocalidadDomicilio != null
                        ? (dto.LocalidadDomicilio.IsNew
                            ? new LDD()
                            : RepositoryFactory.GetById<LDD>(dto.LocalidadDomicilio.Id))
                               : null;


            // Values copy onto the LDD chosen just above.
            entity.LocalidadDomicilio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.LocalidadDomicilio, dto.LocalidadDomicilio);

            entity.FechasAltaBaja
               = dto.FechasAltaBaja != null
                        ? (dto.FechasAltaBaja.IsNew
                            ? new FAB()
                            : RepositoryFactory.GetById<FAB>(dto.FechasAltaBaja.Id))
                               : null;


            // Values copy onto the FAB chosen just above.
            entity.FechasAltaBaja = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.FechasAltaBaja, dto.FechasAltaBaja);

            // Same pattern for DAM.
            entity.DatosAsociadosMovimiento
               = dto.DatosAsociadosMovimiento != null
                        ? (dto.DatosAsociadosMovimiento.IsNew
                            ? new DAM()
                            : RepositoryFactory.GetById<DAM>(dto.DatosAsociadosMovimiento.Id))
                               : null;


            entity.DatosAsociadosMovimiento = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosAsociadosMovimiento, dto.DatosAsociadosMovimiento);

            // Same pattern for OTD.
            entity.OtrosDatos
                = dto.OtrosDatos != null
                         ? (dto.OtrosDatos.IsNew
                             ? new OTD()
                             : RepositoryFactory.GetById<OTD>(dto.OtrosDatos.Id))
                                : null;


            entity.OtrosDatos = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.OtrosDatos, dto.OtrosDatos);
            
            // Same pattern for DBA.
            entity.DatosBasesAdicionales
               = dto.DatosBasesAdicionales != null
                        ? (dto.DatosBasesAdicionales.IsNew
                            ? new DBA()
                            : RepositoryFactory.GetById<DBA>(dto.DatosBasesAdicionales.Id))
                               : null;


            entity.DatosBasesAdicionales = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosBasesAdicionales, dto.DatosBasesAdicionales);

            // Same pattern for DSC.
            entity.DatosSubcontratacionCesion
              = dto.DatosSubcontratacionCesion != null
                       ? (dto.DatosSubcontratacionCesion.IsNew
                           ? new DSC()
                           : RepositoryFactory.GetById<DSC>(dto.DatosSubcontratacionCesion.Id))
                              : null;


            entity.DatosSubcontratacionCesion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosSubcontratacionCesion, dto.DatosSubcontratacionCesion);

            // Same pattern for DRA.
            entity.DatosRegimenEspecialAgrario
              = dto.DatosRegimenEspecialAgrario != null
                       ? (dto.DatosRegimenEspecialAgrario.IsNew
                           ? new DRA()
                           : RepositoryFactory.GetById<DRA>(dto.DatosRegimenEspecialAgrario.Id))
                              : null;


            entity.DatosRegimenEspecialAgrario = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosRegimenEspecialAgrario, dto.DatosRegimenEspecialAgrario);

            entity.FechasControlTrabajadores
              = dto.FechasControlTrabajadores != null
                       ? (dto.FechasControlTrabajadores.IsNew
                           ? new FCT()
                           : RepositoryFactory.GetById<FCT>(dto.FechasControlTrabajadores.Id))
                              : null;


            // Last of the eleven references. Any sub-record added to the row needs the same two
            // steps here and a matching delete in BeforeDelete.
            entity.FechasControlTrabajadores = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.FechasControlTrabajadores, dto.FechasControlTrabajadores);

        }


        #endregion
    }
}
