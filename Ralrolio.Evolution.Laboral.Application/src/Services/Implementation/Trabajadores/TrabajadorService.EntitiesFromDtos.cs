/*
 * Converts incoming DTOs for a worker's termination, extra contract data, bonuses, contract
 * clauses, addresses, logo and IRPF tax data into domain entities for TrabajadorService. Most
 * mappers follow the same steps. A DTO flagged IsNew gets a fresh entity from a factory, and any
 * other DTO has its entity loaded by Id through RepositoryFactory. DtoEntityPropertyReplicator
 * then copies the scalar values, and catalog references such as causes, countries, provinces and
 * master clauses are resolved by Id separately. In several places a null reference on the DTO
 * clears the entity's reference, and nested collections are merged into the existing ones rather
 * than replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Trabajador = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Trabajador;
using Ralrolio.Core.Infraestructure.Validation;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Mapping;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService 
    {
        /// <summary>
        /// Returns null for a null DTO so callers can skip the relation; otherwise creates or loads
        /// the termination data, merges the DTO into it, and also handles the optional settlement
        /// and its pending extra payments.
        /// </summary>
        private DatosBaja GetDatosBajaFromDatosBajaDto(DatosBajaDto datosBajaDto)
        {
            if (datosBajaDto == default(DatosBajaDto)) return null;
            DatosBaja datosBaja;
            if (datosBajaDto.IsNew)
            {
                datosBaja = TrabajadorFactory.CreateDatosBaja();
            }
            else
            {
                datosBaja = RepositoryFactory.GetById<DatosBaja>(datosBajaDto.Id);
            }

            // The scalar copy runs before the reference assignments below, so the cause references
            // end up with the values set explicitly afterwards.
            datosBaja = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(datosBaja, datosBajaDto);

            if (datosBajaDto.CodigoBajaCertificadoEmpresa != null)
            {
                datosBaja.CodigoBajaCertificadoEmpresa = RepositoryFactory.GetById<TipoCausaBajaCertEmpresa>(datosBajaDto.CodigoBajaCertificadoEmpresa.Id);
            }
            else
            {
                // When the DTO carries no cause, any existing reference is cleared; the null check
                // only avoids assigning null to an already empty reference.
                if (datosBaja.CodigoBajaCertificadoEmpresa != null)
                {
                    datosBaja.CodigoBajaCertificadoEmpresa = null;
                }
            }

            if (datosBajaDto.CodigoCENDAR != null)
            {
                datosBaja.CodigoCENDAR = RepositoryFactory.GetById<TipoCausaBajaCendar>(datosBajaDto.CodigoCENDAR.Id);
            }
            else
            {
                if (datosBaja.CodigoCENDAR != null)
                {
                    datosBaja.CodigoCENDAR = null;
                }
            }

            // The settlement is only touched when the DTO sends it with changes in it or its
            // children; a null or unchanged settlement DTO leaves the entity's current settlement
            // in place, never removing it.
            if (datosBajaDto.DatosFiniquito != null && datosBajaDto.DatosFiniquito.HasChangesWithAggregates)
            {
                DatosFiniquito datosFiniquito;

                if (datosBajaDto.DatosFiniquito.IsNew)
                {
                    datosFiniquito = TrabajadorFactory.CreateDatosFiniquito();
                }
                else
                {
                    datosFiniquito = RepositoryFactory.GetById<DatosFiniquito>(datosBajaDto.DatosFiniquito.Id);
                }

                datosFiniquito = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(datosFiniquito,datosBajaDto.DatosFiniquito);

                datosBaja.DatosFiniquito = datosFiniquito;

                // The collection must exist before the merge loop below calls Add on it.
                if(datosBaja.DatosFiniquito.PagasExtrasPendientes==null) datosBaja.DatosFiniquito.PagasExtrasPendientes = new List<PagaExtraFiniquito>();

                //Pagas Extras.
                if (datosBajaDto.DatosFiniquito != null && datosBajaDto.DatosFiniquito.PagasExtrasPendientes != null)
                {
                    foreach (var pagaExtraPendienteDto in datosBajaDto.DatosFiniquito.PagasExtrasPendientes)
                    {
                        var pagaExtraToUpdate = datosBaja.DatosFiniquito.PagasExtrasPendientes.FirstOrDefault(x => x.PagaExtra.Id == pagaExtraPendienteDto.PagaExtraId);
                        if (pagaExtraToUpdate != null)
                        {
                            pagaExtraToUpdate.Importe = pagaExtraPendienteDto.Importe;
                            pagaExtraToUpdate.Dias = pagaExtraPendienteDto.Dias;
                        }
                        else
                        {
                            var pagaExtra = RepositoryFactory.GetById<PagaExtra>(pagaExtraPendienteDto.PagaExtraId);
                            if (pagaExtra == null)
                            {//Si no existe, ignoramos este campo, pues ya se encargará del error el validate.
                                continue; //No lo insertamos para q no pete.
                            }
                            var pagaExtraFiniquitoEntity = new PagaExtraFiniquito()
                            {
                                PagaExtra = pagaExtra,
                                Importe = pagaExtraPendienteDto.Importe,
                                Dias = pagaExtraPendienteDto.Dias
                            };
                            datosBaja.DatosFiniquito.PagasExtrasPendientes.Add(pagaExtraFiniquitoEntity);
                        }

                    }
                }

            }
            
            return datosBaja;
        }

        /// <summary>
        /// Same create-or-load-then-copy steps as the termination data, with no references to
        /// resolve; a null DTO gives null.
        /// </summary>
        private DatosContratoAdicional GetDatosContratoAdicionalFromDatosContratoAdicionalDto(DatosContratoAdicionalDto datosContratoAdicionalDto)
        {
            if (datosContratoAdicionalDto == default(DatosContratoAdicionalDto)) return null;
            DatosContratoAdicional datosContratoAdicional;
            if (datosContratoAdicionalDto.IsNew)
            {
                datosContratoAdicional = TrabajadorFactory.CreateDatosContratoAdicional();
            }
            else
            {
                datosContratoAdicional = RepositoryFactory.GetById<DatosContratoAdicional>(datosContratoAdicionalDto.Id);
            }

            datosContratoAdicional = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(datosContratoAdicional, datosContratoAdicionalDto);

            return datosContratoAdicional;
        }

        /// <summary>
        /// Only links the master Bonificacion loaded by the DTO's Id; dto.Bonificacion must be
        /// non-null or the Id access throws.
        /// </summary>
        private void FillBonificacion(BonificacionTrabajador bonificacion, BonificacionTrabajadorDto dto)
        {
            bonificacion.WithBonificacion(RepositoryFactory.GetById<Bonificacion>(dto.Bonificacion.Id));
        }

        private void FillClausula(ClausulaContratoTrabajador clausula, ClausulaContratoTrabajadorDto dto)
        {
            clausula = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clausula, dto);

            // With a master clause on the DTO, the match is searched among all ClausulaContrato
            // rows and an unmatched Id leaves the reference null; without one, the existing
            // reference is left as it is.
            if (dto.ClausulaContratoMaestro != null)
            {
                var claus = RepositoryFactory.GetAll<ClausulaContrato>().FirstOrDefault(x => x.Id == dto.ClausulaContratoMaestro.Id);
                clausula.ClausulaContratoMaestro = claus != null ? claus : null;
            }
            // IsApplied and NumeroOrden are set explicitly after the copy, so they always carry
            // the DTO values.
            clausula.IsApplied = dto.IsApplied;
            clausula.NumeroOrden = dto.NumeroOrden;
        }

        #region Domicilio

        /// <summary>
        /// Chooses between a new and a loaded address using dto.IsNew, so dto must be non-null here
        /// even though FillDomicilio tolerates null.
        /// </summary>
        private Domicilio GetDomicilioFromDomicilioDto(DomicilioDto dto)
        {
            Domicilio entity;

            if (dto.IsNew)
            {
                entity = TrabajadorFactory.CreateDomicilio();
            }
            else
            {
                entity = RepositoryFactory.GetById<Domicilio>(dto.Id);
            }

            entity = FillDomicilio(entity, dto);
            return entity;
        }

        private Domicilio FillDomicilio(Domicilio entity, DomicilioDto dto)
        {
            // A null DTO leaves the entity unchanged.
            if (dto == default(DomicilioDto)) return entity;

            if (dto.DomicilioSocial != null)
            {
                // The address type comes from the string-keyed repository; a null DomicilioSocial
                // leaves the current type in place.
                entity.AssignTipoDomicilio(RepositoryFactoryString.GetById<TipoDomicilio>(dto.DomicilioSocial.Id));
            }

            //TipoVia.
            if (dto.TipoVia != null)
            {
                entity.WithTipoVia(GetEntityFromDto<TipoVia>(dto.TipoVia.Id));
            }
            else if (entity.TipoVia != null) entity.WithTipoVia(null);

            // Only a province that is not flagged new gets linked. A new province is neither
            // assigned nor cleared, and only a null province clears the existing one.
            if (dto.Provincia != null && !dto.Provincia.IsNew)
            {
                entity.WithProvincia(GetEntityFromDto<Provincia>(dto.Provincia != null ? dto.Provincia.Id : 0));
            }else if (dto.Provincia == null && entity.Provincia != null) entity.WithProvincia(null);

            // PoblacionId and PaisId are nullable: null clears the reference, 0 keeps it
            // unchanged, and any other value loads that row, so PoblacionId = 0 on an address with
            // a town keeps the town.
            if (dto.PoblacionId != null && dto.PoblacionId != 0)
            {
                entity.WithPoblacion(GetEntityFromDto<Poblacion>(dto.PoblacionId.Value));
            }
            else if (dto.PoblacionId == null && entity.Poblacion != null) entity.WithPoblacion(null);

            if (dto.PaisId != null && dto.PaisId != 0)
            {
                entity.AssignPais(GetEntityFromDto<Pais>(dto.PaisId.GetValueOrDefault()));
            }else if (dto.PaisId == null && entity.Pais != null) entity.AssignPais(null);

            // Here the scalar copy runs after the references are set, the reverse of the order
            // used by the other mappers.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            return entity;
        }

        #endregion


        /// <summary>
        /// Builds a new File from the DTO's logo data and assigns it; a null DTO or null logo
        /// returns early, so a missing logo never removes an existing one.
        /// </summary>
        private static void FillLogo( DatosIdentificacion entity, DatosIdentificacionDto dto)
        {
            if (dto == default(DatosIdentificacionDto) || dto.Logo == null) return;

            Ralrolio.Core.Domain.Entities.File file;

            // An empty Guid gets a freshly generated one; any other Guid is carried over from the
            // DTO.
            if (dto.Logo.Guid == default(Guid))
            {
                file = new Core.Domain.Entities.File
                {
                    Data = dto.Logo.Data,
                    Guid = Guid.NewGuid(),
                    Nombre = dto.Logo.Nombre
                };
            }
            else
            {
                file = new Core.Domain.Entities.File
                {
                    Data = dto.Logo.Data,
                    Guid = dto.Logo.Guid,
                    Nombre = dto.Logo.Nombre
                };
            }

            entity.Logo = file;
        }

        /// <summary>
        /// Delegates to a new NominaHelper, passing this service's repository factory.
        /// </summary>
        public List<CondicionCalculoTrabajador> GetCondicionesCalculoTrabajador()
        {
            var nominaHelper = new NominaHelper();
            return nominaHelper.GetCondicionesCalculoTrabajador(RepositoryFactory);
        }

        /// <summary>
        /// New IRPF data comes from DatosIrpfFactory seeded with the default perception key and a
        /// true flag; existing data is loaded by Id. In both cases the DTO's scalars, child lists,
        /// countries and keys are then applied in that order.
        /// </summary>
        private DatosIRPF FillDatosIrpf(DatosIRPFDto dto, int idFicha, bool guardarHistoricoIRPFNuevos = true)
        {
            DatosIRPF irpf;

            if (dto.IsNew)
            {
                irpf = DatosIrpfFactory.CreateDatosIrpf(GetDefaultClavePercepcionIrpf(), true);
            }
            else
            {
                irpf = RepositoryFactory.GetById<DatosIRPF>(dto.Id);
            }
 
            irpf = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(irpf, dto);

            #region Listas

            // Each child list goes through the shared EntitiesFromDtos helper, which receives the
            // entity collection, the DTO collection, the factory for new items and the add method
            // that attaches them to the IRPF data.
            EntitiesFromDtos(irpf.Ascendientes, dto.Ascendientes, DatosIrpfFactory.CreateAscendiente, irpf.AddAscendiente);
            EntitiesFromDtos(irpf.Descendientes, dto.Descendientes, DatosIrpfFactory.CreateDescendiente, irpf.AddDescendiente);
            EntitiesFromDtos(irpf.ImportesFijosIrpf, dto.ImportesFijosIrpf, DatosIrpfFactory.CreateImporteFijoIrpf, irpf.AddImporteFijo);
            EntitiesFromDtos(irpf.CausasAAplicar, dto.CausasAAplicar, DatosIrpfFactory.CreateCausaRegularizacion, irpf.AddCausaRegularizacion);
            
            FillPaises(irpf,dto);

            #endregion

            // Perception key and subkey are resolved by property name through CopyReference once
            // the scalar copy and lists are done.
            irpf.WithClavePercepcionIrpf(CopyReference<DatosIRPF,DatosIRPFDto,ClavePercepcionIrpf>(irpf,dto,"ClavePercepcionIrpf"));
            irpf.WithSubClavePercepcionIrpf(CopyReference<DatosIRPF,DatosIRPFDto,SubClavePercepcionIrpf>(irpf,dto,"SubClavePercepcionIrpf"));
            
            return irpf;
        }


        /// <summary>
        /// A country Id of 0 means the value was not sent: the current reference is kept, never
        /// cleared. Any other Id is loaded through GetEntityFromDto.
        /// </summary>
        private void FillPaises(DatosIRPF entity, DatosIRPFDto dto)
        {
            if (dto.PaisResidenciaId != default(int))
            {
                entity.WithPaisResidencia(GetEntityFromDto<Pais>(dto.PaisResidenciaId));
            }

            if (dto.PaisTerritorioResidenciaFiscalId != default(int))
            {
                entity.WithPaisTerritorioResidenciaFiscal(GetEntityFromDto<Pais>(dto.PaisTerritorioResidenciaFiscalId));
            }

            if (dto.PaisNacimientoId != default(int))
            {
                entity.WithPaisNacimiento(GetEntityFromDto<Pais>(dto.PaisNacimientoId));
            }
        }
    }
}
