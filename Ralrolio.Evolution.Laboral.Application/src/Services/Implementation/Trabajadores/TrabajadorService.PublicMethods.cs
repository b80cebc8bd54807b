/*
 * Turns the DTOs a client sends into the domain entities for a worker's contract and affiliation
 * data, as private helpers of the TrabajadorService partial class. Each single entity comes from a
 * factory when its DTO is new, or is loaded by id through RepositoryFactory when it is not. Its
 * values are then copied with CopyPropertyValuesFromDto. References to master entities are
 * resolved again by id from the repository instead of being taken from the DTO. For the clause and
 * bonus collections, any entity whose id has no matching DTO is marked as deleted. The passed
 * DatosContrato is changed in place and its own collection is returned.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Xml.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService
    {
        /// <summary>
        /// Syncs the contract's clause list with the DTO list in three passes: delete, create,
        /// replace. For example, if the entity ids are {3, 5} and the DTO ids are {5, 0}, clause 3
        /// is marked deleted. The Id 0 DTO, if IsNew, is built and added, and clause 5 is removed
        /// and added again from its DTO.
        /// </summary>
        private IList<ClausulaContratoTrabajador> GetClausulasTrabajadorFromClausulasTrabajadorDto(DatosContrato datosContrato, ObservableCollection<ClausulaContratoTrabajadorDto> clausulasDto)
        {
            // The new list is stored on the contract, so the later Select and Add calls and the
            // returned value all use this same instance.
            if (datosContrato.ClausulasTrabajador == null)
                datosContrato.ClausulasTrabajador = new List<ClausulaContratoTrabajador>();

            // The ids are read before any clause is added, so clauses created below are never
            // checked for deletion.
            IList<int> clausulasBorrar =
                datosContrato.ClausulasTrabajador.Select(
                    b => b.Id).ToList();
            
            foreach (int aBorrar in clausulasBorrar)
            {
                // Marking only: the entity stays in ClausulasTrabajador and is part of the
                // returned list.
                if (!clausulasDto.Where(x => x.Id == aBorrar).Any())
                     RepositoryFactory.MarkAsDeleted(datosContrato.ClausulasTrabajador.Where(x => x.Id == aBorrar).FirstOrDefault()); 
            }

            // A DTO with Id 0 whose IsNew is false is neither created here nor handled by the
            // update pass, so it is dropped.
            foreach (var claTrabajadorDto in clausulasDto.Where(x=> x.Id == 0) )
            {
                if (claTrabajadorDto.IsNew)//Es nuevo            
                {
                    ClausulaContratoTrabajador claTrabajador = null;
                    // The master clause is resolved below by the DTO's id, so the entity refers to
                    // the repository's instance rather than to data carried by the DTO.
                    claTrabajador = ContratoFactory.CreateClausulaTrabajador();
                    claTrabajador = claTrabajador.CopyPropertyValuesFromDto(claTrabajadorDto);

                    // Copiar la referencia
                    if (claTrabajadorDto.ClausulaContratoMaestro != null)
                        claTrabajador.ClausulaContratoMaestro = RepositoryFactory.GetById<ClausulaContrato>(claTrabajadorDto.ClausulaContratoMaestro.Id);
                                        
                    
                    datosContrato.ClausulasTrabajador.Add(claTrabajador);
                }
                
            }

            // Each DTO with a nonzero id replaces the entity of the same id, whether or not its
            // values changed.
            var idsClausulaTrabajadorActualizar = clausulasDto.Select(x => x.Id).Where(x => x != 0).ToList();
            foreach (var id in idsClausulaTrabajadorActualizar)
            {
                //Quitar del multiple (necesario quitarlo con remove si no falla el back)
                var aQuitar = datosContrato.ClausulasTrabajador.Where(x => x.Id == id).FirstOrDefault();
                // If no entity has this id, aQuitar is null, nothing is removed, and the DTO is
                // still added below as a new entity.
                datosContrato.ClausulasTrabajador.Remove(aQuitar);

                // Agregar de nuevo con los datos actualizados            
                var claTrabajadorDto  = clausulasDto.Where(x => x.Id == id).FirstOrDefault();
                // The replacement is a fresh factory entity, not the loaded one, so only what the
                // DTO and the master lookup supply ends up on it.
                var claTrabajador = ContratoFactory.CreateClausulaTrabajador();
                claTrabajador = claTrabajador.CopyPropertyValuesFromDto(claTrabajadorDto);
                if (claTrabajador != null && claTrabajadorDto.ClausulaContratoMaestro != null)
                    claTrabajador.ClausulaContratoMaestro = RepositoryFactory.GetById<ClausulaContrato>(claTrabajadorDto.ClausulaContratoMaestro.Id);
                datosContrato.ClausulasTrabajador.Add(claTrabajador);
            }

            // Returns the contract's own list, which still holds the entities marked deleted in
            // the first pass.
            return datosContrato.ClausulasTrabajador;
        }

        /// <summary>
        /// Creates a new extension when the DTO is new, otherwise loads the stored one by id, and
        /// copies the DTO values onto it either way.
        /// </summary>
        private ProrrogaContrato GetProrrogaFromProrrogaDto(ProrrogaContratoDto prorrogaContratoDto)
        {
            ProrrogaContrato prorrogaContrato;
            if (prorrogaContratoDto.IsNew)
            {
                prorrogaContrato = TrabajadorFactory.CreateProrroga();
            }
            else
            {
                prorrogaContrato = RepositoryFactory.GetById<ProrrogaContrato>(prorrogaContratoDto.Id);
            }
            // The copy's return value is kept as the result, for both the created and the loaded
            // entity.
            prorrogaContrato = prorrogaContrato.CopyPropertyValuesFromDto(prorrogaContratoDto);

            return prorrogaContrato;
        }


        /// <summary>
        /// Convertir de datosBonificacionDto a las entidades de dominio
        /// </summary>
        /// <param name="datosContrato">Datos de contrato del trabajador</param>
        /// <param name="bonificacionesDto">Lista de dto bonificaciones del trabajador</param>
        private IList<BonificacionTrabajador> GetBonificacionesFromDatosBonificacionDto(DatosContrato datosContrato, ObservableCollection<BonificacionTrabajadorDto> bonificacionesDto)
        {
            
            // Creating the list here keeps the id snapshot below and the add callback working on a
            // contract that had no bonuses.
            if (datosContrato.Bonificaciones == null)
                datosContrato.Bonificaciones = new List<BonificacionTrabajador>();
            
            // Same deletion rule as for clauses: an existing bonus whose id has no DTO is marked
            // deleted but stays in the collection.
            IList<int> idsBonificacionesBorrar =
                datosContrato.Bonificaciones.Select(
                    b => b.Id).ToList();

            foreach (int aBorrar in idsBonificacionesBorrar)
            {
                if (!bonificacionesDto.Where(x => x.Id == aBorrar).Any())
                    RepositoryFactory.MarkAsDeleted(datosContrato.Bonificaciones.Where(x => x.Id == aBorrar).FirstOrDefault()); 
            }

            // Creation and update are handed to the shared EntitiesFromDtos helper, which gets
            // TrabajadorFactory.CreateBonificacion to build entities, AddBonificacion to attach
            // them and FillBonificacion as an extra copy action. The atCreation and
            // addAllActionsToCopy flags are read inside that helper.
            EntitiesFromDtos(
                datosContrato.Bonificaciones,
                bonificacionesDto,
                TrabajadorFactory.CreateBonificacion,
                datosContrato.AddBonificacion,
                atCreation : true, 
                addCopyActions : FillBonificacion,  addAllActionsToCopy : false);

            // Returns the contract's own collection, after the helper's changes.
            return datosContrato.Bonificaciones;

        }

        /// <summary>
        /// Builds or loads the affiliation entity, copies the DTO's values onto it, then sets each
        /// master reference from the DTO.
        /// </summary>
        private DatosAfiliacion GetDatosAfiliacionFromDatosAfiliacionDto(DatosAfiliacionDto afiliacionDto)
        {
            DatosAfiliacion datosAfiliacion = null;
            if (afiliacionDto.IsNew)
            {
                datosAfiliacion = TrabajadorFactory.CreateDatosAfiliacion();
            }
            else
            {
                datosAfiliacion = RepositoryFactory.GetById<DatosAfiliacion>(afiliacionDto.Id);
            }

            // Values are copied before the references are set, so the repository lookups below
            // decide the final reference values.
            datosAfiliacion = datosAfiliacion.CopyPropertyValuesFromDto(afiliacionDto);
            
            // Each reference follows one pattern: a non-null DTO value is loaded by its id, and a
            // null DTO value clears the entity's reference. The null check on the entity only
            // skips writing a value that is already null.
            if (afiliacionDto.CausaCambioPuestoTrabajo != null)
            {
                datosAfiliacion.CausaCambioPuestoTrabajo =
                RepositoryFactory.GetById<TipoCausaCambioPuestoTrabajo>(
                    afiliacionDto.CausaCambioPuestoTrabajo.Id);                
            }
            else if (datosAfiliacion.CausaCambioPuestoTrabajo != null)
            {
                // A missing value in the DTO means the user cleared it, so the stored reference is
                // removed too.
                datosAfiliacion.CausaCambioPuestoTrabajo = null;
            }

            if (afiliacionDto.TrabajadorExcluidoCotizacionDesempleo != null)
            {
                datosAfiliacion.TrabajadorExcluidoCotizacionDesempleo =
                RepositoryFactory.GetById<TipoTrabajadoresExcluidosCotizacionDesempleo>(
                    afiliacionDto.TrabajadorExcluidoCotizacionDesempleo.Id);
            }
            else if (datosAfiliacion.TrabajadorExcluidoCotizacionDesempleo != null)
            {
                datosAfiliacion.TrabajadorExcluidoCotizacionDesempleo = null;
            }

            if (afiliacionDto.Contrato540 != null)
            {
                datosAfiliacion.Contrato540 =
                RepositoryFactory.GetById<TipoContrato540>(
                afiliacionDto.Contrato540.Id);
            }
            else if (datosAfiliacion.Contrato540 != null)
            {
                datosAfiliacion.Contrato540 = null;
            }

            if (afiliacionDto.MujerReincorporada != null)
            {
                datosAfiliacion.MujerReincorporada =
                RepositoryFactory.GetById<TipoMujerReincorporada>(afiliacionDto.MujerReincorporada.Id);
            }
            else if (datosAfiliacion.MujerReincorporada != null)
            {
                datosAfiliacion.MujerReincorporada = null;
            }

            if (afiliacionDto.RegimenSS != null)
            {
                datosAfiliacion.RegimenSS =
                RepositoryFactory.GetById<Domain.Entities.Maestros.Regimen>(afiliacionDto.RegimenSS.Id);
            }
            else if (datosAfiliacion.RegimenSS != null)
            {
                datosAfiliacion.RegimenSS = null;
            }

            if (afiliacionDto.RelacionParentescoEmpresario != null)
            {
                datosAfiliacion.RelacionParentescoEmpresario =
                RepositoryFactory.GetById<TipoRelacionParentescoEmpresario>(
                    afiliacionDto.RelacionParentescoEmpresario.Id);
            }
            else if (datosAfiliacion.RelacionParentescoEmpresario != null)
            {
                datosAfiliacion.RelacionParentescoEmpresario = null;
            }

            // This reference goes through the generic CopyReference helper, with the property
            // named by a string that a rename of the property would not update.
            datosAfiliacion.SituacionDesempleoContratacionCaracterEspecial =
                    CopyReference<DatosAfiliacion, DatosAfiliacionDto, TipoRelacionLaboralCaracterEspecial>(
                        datosAfiliacion, afiliacionDto, "SituacionDesempleoContratacionCaracterEspecial");

            if (afiliacionDto.TipoDeCotizacionTrabajador != null)
            {
                datosAfiliacion.TipoDeCotizacionTrabajador =
                RepositoryFactory.GetById<TipoCotizacionTrabajador>(
                    afiliacionDto.TipoDeCotizacionTrabajador.Id);
            }
            else if (datosAfiliacion.TipoDeCotizacionTrabajador != null)
            {
                datosAfiliacion.TipoDeCotizacionTrabajador = null;
            }

            if (afiliacionDto.TipoReduccionJornada != null)
            {
                datosAfiliacion.TipoReduccionJornada =
                RepositoryFactory.GetById<TipoReduccionJornada>(
                    afiliacionDto.TipoReduccionJornada.Id);
            }
            else if (datosAfiliacion.TipoReduccionJornada != null)
            {
                datosAfiliacion.TipoReduccionJornada = null;
            }

            if (afiliacionDto.TipoSubcontratacionCesion != null)
            {
                datosAfiliacion.TipoSubcontratacionCesion =
                RepositoryFactory.GetById<TipoSubcontratacion>(
                    afiliacionDto.TipoSubcontratacionCesion.Id);
            }
            else if (datosAfiliacion.TipoSubcontratacionCesion != null)
            {
                datosAfiliacion.TipoSubcontratacionCesion = null;
            }

            if (afiliacionDto.TrabajadorEnSituacionExclusionsocial != null)
            {
                datosAfiliacion.TrabajadorEnSituacionExclusionsocial =
                RepositoryFactory.GetById<TiposituacionExclusionSocial>(
                    afiliacionDto.TrabajadorEnSituacionExclusionsocial.Id);
            }
            else if (datosAfiliacion.TrabajadorEnSituacionExclusionsocial != null)
            {
                datosAfiliacion.TrabajadorEnSituacionExclusionsocial = null;
            }

            if (afiliacionDto.TrabajadoresExtranjerosContingentes != null)
            {
                datosAfiliacion.TrabajadoresExtranjerosContingentes =
                RepositoryFactory.GetById<TipoTrabajadoresExtrangerosContingentes>(
                afiliacionDto.TrabajadoresExtranjerosContingentes.Id);
            }
            else if (datosAfiliacion.TrabajadoresExtranjerosContingentes != null)
            {
                datosAfiliacion.TrabajadoresExtranjerosContingentes = null;
            }

            if (afiliacionDto.TrabajadorExcedenteSectorIndustrial != null)
            {
                datosAfiliacion.TrabajadorExcedenteSectorIndustrial =
                RepositoryFactory.GetById<TipoTrabajadorExcedenteSectorIndustrial>(
                    afiliacionDto.TrabajadorExcedenteSectorIndustrial.Id);
            }
            else if (datosAfiliacion.TrabajadorExcedenteSectorIndustrial != null)
            {
                datosAfiliacion.TrabajadorExcedenteSectorIndustrial = null;
            }

            if (afiliacionDto.OficinaEmpleo != null)
            {
                datosAfiliacion.OficinaEmpleo =
                RepositoryFactory.GetById<AgenciaINEM>(
                    afiliacionDto.OficinaEmpleo.Id);
            }
            else if (datosAfiliacion.OficinaEmpleo != null)
            {
                datosAfiliacion.OficinaEmpleo = null;
            }

            // Returned without saving, with every listed reference now either loaded from the
            // repository or null.
            return datosAfiliacion;
        }

        
    }

          
}
