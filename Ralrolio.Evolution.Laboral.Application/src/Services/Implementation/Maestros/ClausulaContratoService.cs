/*
 * Manages master contract clauses and spreads them to contracts, to each workplace's copy of a
 * contract and to workers' latest records. Standard create, edit, list and delete go through the
 * base service, with overrides that mark every saved clause as master and block deletion while
 * workplace or worker rows still point at it. Bulk assignment loads the selected clauses and
 * workplaces once, then, for each contract, updates the contract's own clause links and mutates
 * the same in-memory workplace objects. All workplaces are saved after every contract is
 * processed, and worker records are updated last, only when requested. New clause rows are
 * numbered after the current highest order number in their list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using AutoMapper;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain.Entities;

using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>
    /// Service for master clause entities and their DTOs; the generic base supplies repository,
    /// mapping, authorization and duplicate checking, and this class overrides the entity-specific
    /// steps and adds the bulk assignment methods.
    /// </summary>
    public class ClausulaContratoService : BaseService<ClausulaContrato, ClausulaContratoDto>, IClausulaContratoService
    {
        public ClausulaContratoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        { }

        /// <summary>
        /// Builds a DTO for a copy of an existing clause without saving anything. It loads the
        /// clause by id, creates a fresh instance through the factory with number 0, passes both to
        /// the property replicator and keeps what it returns. The copy is only projected to a DTO,
        /// so it exists nowhere until the caller saves it.
        /// </summary>
        public override ClausulaContratoDto Clone(int entityId)
        {
            ClausulaContrato claClausulacontrato = RepositoryFactory.GetById<ClausulaContrato>(entityId);
            ClausulaContrato clausu = ContratoFactory.CreateClausulaContrato(0, claClausulacontrato.Descripcion, claClausulacontrato.Descripcion);
            clausu = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clausu, claClausulacontrato, true);
            return clausu.ProjectedAs<ClausulaContratoDto>(TypeAdapter);
        }

        /// <summary>
        /// Deletes a master clause only when nothing refers to it. Both workplace clause rows and
        /// worker clause rows are searched by master id; rows with no master are skipped by the
        /// null check. Either match throws ReferenceConstraintException with the same translated
        /// label, so the caller cannot tell which kind of reference blocked the delete.
        /// </summary>
        public override void Delete(int entityId)
        {
            ClausulaContrato clausulaContrato = RepositoryFactory.GetById<ClausulaContrato>(entityId);

            //Delete Principal
            var clausulasCentros = RepositoryFactory.GetAll<ClausulaContratoCentro>().Where(x => x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == clausulaContrato.Id);
            if (clausulasCentros.Any())
            {
                throw new ReferenceConstraintException(ResourceProviderFactory.TranslateLabel("DeseaEliminarLaClausula"));
            }

            var clausulasTrabajador = RepositoryFactory.GetAll<ClausulaContratoTrabajador>().Where(x => x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == clausulaContrato.Id);
            if (clausulasTrabajador.Any())
            {
                throw new ReferenceConstraintException(ResourceProviderFactory.TranslateLabel("DeseaEliminarLaClausula"));
            }

            // Reached only after both reference checks found nothing; the generic delete then
            // removes the clause.
            base.Delete(clausulaContrato.Id);
        }

        /// <summary>
        /// Turns a DTO into an entity ready to validate and save. New DTOs get a factory-built
        /// entity from number, title and description. Existing ones are reloaded by id and only
        /// those three fields are overwritten, so any other stored field keeps its saved value.
        /// </summary>
        public override ClausulaContrato EntityFromDto(ClausulaContratoDto dto)
        {
            ClausulaContrato clausulaContrato;
            if (dto.IsNew)
            {
                clausulaContrato = ContratoFactory.CreateClausulaContrato(dto.Numero, dto.Titulo, dto.Descripcion);
            }
            else
            {
                clausulaContrato = RepositoryFactory.GetById<ClausulaContrato>(dto.Id);
                clausulaContrato.Numero = dto.Numero;
                clausulaContrato.Titulo = dto.Titulo;
                clausulaContrato.Descripcion = dto.Descripcion;
            }

            // Every clause that passes through here is flagged as master, which is the flag GetAll
            // and GetAllList filter on, so a saved clause always shows in those listings.
            clausulaContrato.EsMaestra = true;

            return clausulaContrato;
        }

        /// <summary>
        /// Empty DTO for the create screen, built from the factory's default clause so its initial
        /// values match those of real entities.
        /// </summary>
        public override ClausulaContratoDto NewDto()
        {
            return ContratoFactory.CreateClausulaContrato().ProjectedAs<ClausulaContratoDto>(TypeAdapter);
        }

        /// <summary>
        /// Reports failure by throwing ValidationException with all entity errors joined into one
        /// string, not by returning false, so a normal return always yields true.
        /// </summary>
        protected override bool Validate(ClausulaContrato entity)
        {
            InternalValidationResult res = entity.Validate();
            if (!res.IsValid)
                throw new ValidationException(res.GetErrorsAsString());

            return true;
        }

        /// <summary>
        /// Lists only master clauses; clause rows that are not flagged as master are left out.
        /// </summary>
        public override IList<ClausulaContratoDto> GetAll()
        {
            var listaMaestros = RepositoryFactory.GetAll<ClausulaContrato>().Where(c => c.EsMaestra).ToList();
            IList<ClausulaContratoDto> list = listaMaestros.ProjectedAsCollection<ClausulaContrato, ClausulaContratoDto>(TypeAdapter);
            return list;
        }

        /// <summary>
        /// Returns every workplace clause row, with no filter by contract or workplace, each
        /// projected to its DTO one by one.
        /// </summary>
        public IList<ClausulaContratoCentroDto> GetAllClausulasCentros()
        {
            var listaMaestros = RepositoryFactory.GetAll<ClausulaContratoCentro>().ToList();
            IList<ClausulaContratoCentroDto> list = listaMaestros.Select(x => x.ProjectedAs<ClausulaContratoCentroDto>(TypeAdapter)).ToList();
            return list;
        }

        /// <summary>
        /// Returns every worker clause row in the store, unfiltered, projected one at a time.
        /// </summary>
        public IList<ClausulaContratoTrabajadorDto> GetAllClausulasTrabajadores()
        {
            var listaMaestros = RepositoryFactory.GetAll<ClausulaContratoTrabajador>().ToList();
            IList<ClausulaContratoTrabajadorDto> list = listaMaestros.Select(x => x.ProjectedAs<ClausulaContratoTrabajadorDto>(TypeAdapter)).ToList();
            return list;
        }

        /// <summary>
        /// Returns every clause-to-contract link row, unfiltered; these are the rows
        /// AsignarClausulasAlContratoMaestro creates.
        /// </summary>
        public IList<ClausulaAsignadaContratoDto> GetAllClausulasAsignadasContratoes()
        {
            var listaMaestros = RepositoryFactory.GetAll<ClausulaAsignadaContrato>().ToList();
            IList<ClausulaAsignadaContratoDto> list = listaMaestros.Select(x => x.ProjectedAs<ClausulaAsignadaContratoDto>(TypeAdapter)).ToList();
            return list;
        }

        /// <summary>
        /// Plain constructor-built DTO with no factory defaults, unlike NewDto.
        /// </summary>
        public ClausulaContratoCentroDto NewClausulaContratoCentro()
        {
            ClausulaContratoCentroDto cccDto = new ClausulaContratoCentroDto();
            return cccDto;
        }

        /// <summary>
        /// Same master-only filter as GetAll, projected to the lighter list DTO used by the bulk
        /// assignment input.
        /// </summary>
        public IList<ClausulaContratoListDto> GetAllList()
        {
            var listaMaestros = RepositoryFactory.GetAll<ClausulaContrato>().Where(c => c.EsMaestra).ToList();
            IList<ClausulaContratoListDto> list = listaMaestros.ProjectedAsCollection<ClausulaContrato, ClausulaContratoListDto>(TypeAdapter);
            return list;
        }

        /// <summary>
        /// Delegates unchanged to the base save; the override adds no behaviour of its own.
        /// </summary>
        public override ClausulaContratoDto SaveOrUpdate(ClausulaContratoDto dtoObject)
        {
            return base.SaveOrUpdate(dtoObject);
        }

        /// <summary>
        /// Permission name needed for create, update and delete, taken from the enum member's name.
        /// </summary>
        protected override string CrudPermission
        {
            get { return PermisosMaestros.CrudClausulas.ToString(); }
        }

        /// <summary>
        /// Permission name needed for read access, taken from the enum member's name.
        /// </summary>
        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoClausulas.ToString(); }
        }

        /// <summary>
        /// Builds unsaved worker clause DTOs from the clauses of one workplace contract. The
        /// workplace is loaded by id and its first contract whose master has the given code is
        /// projected. Each associated workplace clause yields a worker DTO carrying the same
        /// master, applied flag and order number. Example: workplace clauses ordered 1 and 2 give
        /// two worker DTOs ordered 1 and 2, without ids.
        /// </summary>
        public ObservableCollection<ClausulaContratoTrabajadorDto> GetClausulasContratoCentro(int codigoContrato, int idCentro)
        {
            var clausulasEsquelo = new ObservableCollection<ClausulaContratoTrabajadorDto>();
            var centro = RepositoryFactory.GetById<Centro>(idCentro);
            var contratoCentroDto = centro.Contratos.Where(x => x.ContratoMaestro.Codigo == codigoContrato).FirstOrDefault().ProjectedAs<ContratoCentroDto>(TypeAdapter);
            // A missing contract DTO or a null clause list leaves the result as an empty
            // collection instead of failing.
            if (contratoCentroDto != null && contratoCentroDto.ClausulasAsociadas != null)
            {
                foreach (ClausulaContratoCentroDto claCentro in contratoCentroDto.ClausulasAsociadas)
                {
                    ClausulaContratoTrabajadorDto clausulaTrabajador = new ClausulaContratoTrabajadorDto();
                    clausulaTrabajador.ClausulaContratoMaestro = claCentro.ClausulaContratoMaestro;
                    clausulaTrabajador.IsApplied = claCentro.IsApplied;
                    clausulaTrabajador.NumeroOrden = claCentro.NumeroOrden;
                    clausulasEsquelo.Add(clausulaTrabajador);
                }
            }
            return clausulasEsquelo;
        }

        /// <summary>
        /// Bulk assignment entry point. Clause and workplace entities are loaded once by the
        /// selected ids, the workplaces together with their contracts. For each selected contract,
        /// the master step runs first; it always returns the loaded contract and only changes it
        /// when NoModificarClausulasMaestras is false. The workplace step follows only when
        /// workplaces were selected. ConservarClausulasEspecificasCentros decides whether existing
        /// workplace clauses are left as they are or reactivated and renumbered, and
        /// ActualizarClausulasTrabajadores enables the final pass over workers.
        /// </summary>
        public void AsignarClausulasMasivas(IList<CentroListadoDto> centros, IList<ContratoListDto> contratos, IList<ClausulaContratoListDto> clausulas, bool ConservarClausulasEspecificasCentros, bool ActualizarClausulasTrabajadores, bool NoModificarClausulasMaestras)
        {
            //Ids de clausulas
            List<int> idsClausulasMaestras = clausulas.Select(x => x.Id).ToList();

            //Clausulas
            var todasClausulas = RepositoryFactory.GetAll<ClausulaContrato>().Where(x => idsClausulasMaestras.Contains(x.Id)).ToList();

            
            //Ids de centros
            List<int> idsCentrosMaestros = centros.Select(x => x.Id).ToList();

            //Centros
            var todosCentros = RepositoryFactory.GetAll<Centro>(x => x.Contratos).Where(x => idsCentrosMaestros.Contains(x.Id)).ToList();

            //Por cada contrato seleccionados
            foreach (ContratoListDto contratoDto in contratos)
            {

                //Asignar claúsula a maestro si es necesario
                var contrato = AsignarClausulasAlContratoMaestro(contratoDto, clausulas, NoModificarClausulasMaestras);

                //Asignar claúsulas en centros si es necesario
                if (contrato != null)
                {
                    //Asignar clausulas en centros si es necesario
                    if (centros != null && centros.Count > 0)
                    {
                        //Cada centro que hay que asignar la clausulas
                        foreach (Centro centro in todosCentros)
                        {
                            // Local copy of the loop variable passed to the assignment; the object
                            // is the same loaded workplace.
                            var centroA = centro;
                            // The same workplace objects are changed for each contract in turn, so
                            // clauses for several contracts build up in memory before the single
                            // save below. The loaded clause entities are passed instead of the
                            // DTOs, so no lookup per clause is needed here.
                            AsignarClausulasAlContratoCentro(contratoDto.Id, centroA, todasClausulas, ConservarClausulasEspecificasCentros, contrato);

                        }
                    }
                }
            }

            //Guadar centros siempre
            foreach (Centro centroGuardar in todosCentros)
            {
                // Local copy of the loop variable; it refers to the same loaded workplace.
                var centroS = centroGuardar;
                // Every loaded workplace is saved, whether or not any contract changed it, and
                // only after all contracts have been handled, so a failure in the contract loop
                // leaves workplace changes unsaved.
                GuardarCentro(centroS);
            }

            // The query keeps workers with any record matching a selected contract and workplace,
            // but the loop below only looks at the latest record by Numero. Example: record 1 with
            // contract 5 at workplace 2 and record 2 with contract 7; selecting contract 5 and
            // workplace 2 includes the worker in the query, yet nothing is added because record 2
            // fails the check. Each qualifying record is saved once, after all its missing clauses
            // are appended.
            if (ActualizarClausulasTrabajadores)
            {

                //Ids de contratos
                var idsContratos = contratos.Select(x => x.Id).ToList();

                //Buscamos todos los trabajadores a actualizar
                var todosTrabajadoresLaborales = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Fichas.Count() > 0 //Filtra por ultima ficha
                        && x.Fichas.Any(f => 
                            idsContratos.Contains(f.DatosContrato.Contrato.Id) && //El contrato esta en los contratos seleccionados
                            idsCentrosMaestros.Contains(f.DatosIdentificacion.CentroTrabajo.Id)) //El centro esta en los centros selecciondos
                    ).ToList();

                //Recorremos cad ficha de cada trabajador
                foreach (Trabajador tra in todosTrabajadoresLaborales)
                {
                    //ObtenemosUltimaFicha
                    Ficha fichaTrabajador = tra.Fichas.OrderBy(x => x.Numero).LastOrDefault();

                    //Comprobamos que existe ficha, que tenga contrato y que el contrato este entre los contratos seleccionados y que el centro este entre los centros seleccionados
                    if (fichaTrabajador != null
                        && fichaTrabajador.DatosContrato.Contrato != null
                        && idsContratos.Contains(fichaTrabajador.DatosContrato.Contrato.Id)
                        && fichaTrabajador.DatosIdentificacion.CentroTrabajo != null
                        && idsCentrosMaestros.Contains(fichaTrabajador.DatosIdentificacion.CentroTrabajo.Id))
                    {
                        //Recorremos todas las clausulas seleccionadas 
                        foreach (ClausulaContrato cla in todasClausulas)
                        {
                            //Si la clausula no esta incluida, la añadimos
                            if (!fichaTrabajador.DatosContrato.ClausulasTrabajador.Any(x => x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == cla.Id))
                            {
                                //Creamos la nueva clausula de la ficha
                                ClausulaContratoTrabajador ccn = new ClausulaContratoTrabajador();
                                // New worker clause linked to the master entity loaded at the
                                // start; it is added only when no existing row already points to
                                // this master id.
                                ccn.ClausulaContratoMaestro = cla;
                                // Clauses added by bulk assignment start out applied.
                                ccn.IsApplied = true; ;
                                // Order continues after the current maximum, or starts at 1 for an
                                // empty list. Because each new row is added before the next clause
                                // is checked, numbers climb: existing orders 1 and 3 give 4, then
                                // 5 for the next missing clause.
                                ccn.NumeroOrden = fichaTrabajador.DatosContrato.ClausulasTrabajador.Count > 0 ? fichaTrabajador.DatosContrato.ClausulasTrabajador.DefaultIfEmpty().Max(x => x.NumeroOrden) + 1 : 1;

                                //Añadimops la clausula a la ficha 
                                fichaTrabajador.DatosContrato.ClausulasTrabajador.Add(ccn);
                            }
                        }

                        //Guardamos la ficha
                        RepositoryFactory.SaveOrUpdate<Ficha>(fichaTrabajador);
                    }
                }
            }
        }

        /// <summary>
        /// Thin wrapper that persists a workplace together with whatever contract and clause
        /// changes it holds.
        /// </summary>
        private void GuardarCentro(Centro centro)
        {
            RepositoryFactory.SaveOrUpdate<Centro>(centro);
        }

        /// <summary>
        /// Workplace assignment that works from ids and DTOs: it loads the workplace itself, looks
        /// up each clause by id and saves the workplace at the end. The ordering and reactivation
        /// rules follow the same branches as AsignarClausulasAlContratoCentro.
        /// </summary>
        private void AsignarClausulasAlContratoCentroOld(int contratoId, int centroId, IList<ClausulaContratoListDto> clausulas, bool ConservarClausulasEspecificasCentros, bool ConservarClausulasEspecificasTrabajadores, Contrato contratoMaestro)
        {
            //Obtenemos centro
            Centro centro = RepositoryFactory.GetById<Centro>(centroId);

            // A missing workplace or contract collection skips all changes.
            if (centro != null && centro.Contratos != null)
            {
                //Existe el contrato?
                if (!centro.Contratos.Any(x => x.ContratoMaestro.Id == contratoMaestro.Id))
                {
                    // When the workplace lacks this contract, a new workplace contract is built
                    // from scratch. The contract's own assigned clauses come first in collection
                    // order, then selected clauses not already present. Example: contract clauses
                    // A and B, selection B and C, giving A, B and C.
                    int numeroOrden = 1;

                    ContratoCentro nuevoContratoCentro = new ContratoCentro();

                    //Añadimos maestras existentes
                    foreach (ClausulaAsignadaContrato clausulaAsignadaContrato in contratoMaestro.Clausulas)
                    {
                        ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                        nuevaClausula.ClausulaContratoMaestro = clausulaAsignadaContrato.ClausulaAsignada;
                        nuevaClausula.NumeroOrden = numeroOrden;
                        numeroOrden++;

                        nuevoContratoCentro.ClausulasAsociadas.Add(nuevaClausula);
                    }

                    foreach (ClausulaContratoListDto claDto in clausulas)
                    {
                        //Añadir solo maestras existentes
                        if (!nuevoContratoCentro.ClausulasAsociadas.Any(x => x.ClausulaContratoMaestro.Id == claDto.Id))
                        {
                            ClausulaContrato cla = RepositoryFactory.GetById<ClausulaContrato>(claDto.Id);

                            ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                            nuevaClausula.ClausulaContratoMaestro = cla;
                            nuevaClausula.ClausulaContratoMaestro.Numero = numeroOrden;
                            numeroOrden++;

                            nuevoContratoCentro.ClausulasAsociadas.Add(nuevaClausula);
                        }
                    }

                    nuevoContratoCentro.ContratoMaestro = contratoMaestro;

                    // The workplace contract is attached to the workplace only when a master
                    // contract is set.
                    if (nuevoContratoCentro.ContratoMaestro != null)
                        centro.Contratos.Add(nuevoContratoCentro);
                }
                else
                {
                    // Existe, sólo tenemos que añadir las clausulas
                    foreach (ClausulaContratoListDto claDto in clausulas)
                    {
                        // The next order number is recomputed for every selected clause, so each
                        // addition sees the ones before it: existing orders 1 to 4 give 5, then 6.
                        int maxNumeroOrden = 0;

                        //Obtener maximo numero orden, por si no hay clausulas existentes aunque eso no puede pasar
                        if (centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Count > 0)
                        {
                            maxNumeroOrden = centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Select(x => x.NumeroOrden).Max() + 1;
                        }
                        else
                            maxNumeroOrden = 1;

                        //Añadir clausulas si no existen manteniendo las especificas
                        if (ConservarClausulasEspecificasCentros)
                        {
                            //Añadir solo maestras existentes (quitamos también anteriormente hemos añadido las maestras actuales al contrato)
                            if (!centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Any(x => x.ClausulaContratoMaestro.Id == claDto.Id))
                            {
                                // Clause loaded by id only when it is missing from this workplace
                                // contract.
                                ClausulaContrato cla = RepositoryFactory.GetById<ClausulaContrato>(claDto.Id);

                                ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                                nuevaClausula.ClausulaContratoMaestro = cla;
                                nuevaClausula.NumeroOrden = maxNumeroOrden;
                                maxNumeroOrden++;

                                centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Add(nuevaClausula);
                            }
                        }
                        else //Añadir clausulas o existente pero estén desactivadas
                        {
                            //Añadir solo maestras existentes
                            if (!centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Any(x => x.ClausulaContratoMaestro.Id == claDto.Id))
                            {
                                ClausulaContrato cla = RepositoryFactory.GetById<ClausulaContrato>(claDto.Id);

                                ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                                nuevaClausula.ClausulaContratoMaestro = cla;
                                nuevaClausula.NumeroOrden = maxNumeroOrden;
                                maxNumeroOrden++;

                                centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Add(nuevaClausula);
                            }
                            else
                            {
                                //Existe, activamos y ponemos el max numero orden
                                ClausulaContratoCentro clausulaExiste = centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Where(x => x.ClausulaContratoMaestro.Id == claDto.Id).FirstOrDefault();

                                //Si la hemos encontrado, se actualiza
                                if (clausulaExiste != null)
                                {
                                    clausulaExiste.IsApplied = true;
                                    clausulaExiste.NumeroOrden = maxNumeroOrden;
                                    maxNumeroOrden++;

                                    // The reactivated workplace clause is saved directly as well
                                    // as through the workplace save at the end.
                                    RepositoryFactory.SaveOrUpdate<ClausulaContratoCentro>(clausulaExiste);
                                }

                            }
                        }
                    }
                }
            }

            // This variant persists the workplace itself, while the variant used by bulk
            // assignment leaves saving to its caller.
            RepositoryFactory.SaveOrUpdate<Centro>(centro);
        }

        /// <summary>
        /// Adds selected clauses to one workplace's copy of a contract, changing only the in-memory
        /// workplace; AsignarClausulasMasivas saves it later. A workplace that lacks this contract
        /// gets a new copy. If the copy already exists, missing clauses are appended after the
        /// current maximum order number, and existing ones are either left alone or reactivated and
        /// moved to the end, depending on ConservarClausulasEspecificasCentros.
        /// </summary>
        private void AsignarClausulasAlContratoCentro(int contratoId, Centro centro, IList<ClausulaContrato> clausulas, bool ConservarClausulasEspecificasCentros, Contrato contratoMaestro)
        {
            //Comprobamos que el centro no es nulo y el centro tiene contratos
            if (centro != null && centro.Contratos != null)
            {
                //Si no existe el contrato
                if (!centro.Contratos.Any(x => x.ContratoMaestro.Id == contratoMaestro.Id))
                {
                    // Numbering of a new workplace contract starts at 1 and runs across both
                    // loops, so the selected clauses follow the contract's own.
                    int numeroOrden = 1;

                    // Fresh workplace contract; it becomes part of the workplace only through the
                    // Add below and is persisted with the workplace.
                    ContratoCentro nuevoContratoCentro = new ContratoCentro();

                    //Añadimos maestras existentes
                    foreach (var clausula in contratoMaestro.Clausulas)
                    {
                        ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                        // The contract's current clause links, including any the master step just
                        // added, are copied into the workplace contract first.
                        nuevaClausula.ClausulaContratoMaestro = clausula.ClausulaAsignada;
                        nuevaClausula.NumeroOrden = numeroOrden;
                        numeroOrden++;

                        nuevoContratoCentro.ClausulasAsociadas.Add(nuevaClausula);
                    }

                    //Por cada clausula añadida
                    foreach (ClausulaContrato clausula in clausulas)
                    {
                        //Añadir solo maestras existentes
                        if (!nuevoContratoCentro.ClausulasAsociadas.Any(x => x.ClausulaContratoMaestro.Id == clausula.Id))
                        {
                            // The lookup runs on the same list being looped over, so it returns
                            // the current clause entity itself.
                            ClausulaContrato cla = clausulas.Where(x => x.Id == clausula.Id).FirstOrDefault();

                            ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                            nuevaClausula.ClausulaContratoMaestro = cla;
                            nuevaClausula.NumeroOrden = numeroOrden;
                            numeroOrden++;

                            nuevoContratoCentro.ClausulasAsociadas.Add(nuevaClausula);
                        }
                    }

                    //Establecemos el contrato al que se le asignaran
                    nuevoContratoCentro.ContratoMaestro = contratoMaestro;

                    // Attachment is guarded by the master contract being set, assigned just above
                    // from the caller's contract.
                    if (nuevoContratoCentro.ContratoMaestro != null)
                        centro.Contratos.Add(nuevoContratoCentro);
                }
                else
                {
                    //Existe, sólo tenemos que añadir las clausulas
                    foreach (ClausulaContrato clausula in clausulas)
                    {
                        // Recomputed for each clause because earlier iterations may have added
                        // rows; an empty clause list restarts numbering at 1.
                        int maxNumeroOrden = 0;

                        //Obtener maximo numero orden, por si no hay clausulas existentes aunque eso no puede pasar
                        if (centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Count > 0)
                        {
                            // Example: workplace clauses ordered 1, 2 and 5 give 6 for the first
                            // clause added in this pass.
                            maxNumeroOrden = centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Select(x => x.NumeroOrden).Max() + 1;
                        }
                        else
                            maxNumeroOrden = 1;

                        //Añadir clausulas si no existen manteniendo las especificas
                        if (ConservarClausulasEspecificasCentros)
                        {
                            //Añadir solo maestras existentes (quitamos también anteriormente hemos añadido las maestras actuales al contrato)
                            if (!centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Any(x => x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == clausula.Id))
                            {
                                // Keep-specific mode only appends clauses that are missing;
                                // existing rows, active or not, keep their flag and position.
                                ClausulaContrato cla = clausulas.Where(x => x.Id == clausula.Id).FirstOrDefault();

                                ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                                nuevaClausula.ClausulaContratoMaestro = cla;
                                nuevaClausula.NumeroOrden = maxNumeroOrden;
                                maxNumeroOrden++;

                                centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Add(nuevaClausula);
                            }
                        }
                        else //Añadir clausulas o existente pero estén desactivadas
                        {
                            //Añadir solo maestras existentes
                            if (!centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Any(x => x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == clausula.Id))
                            {
                                // Clause not yet on the workplace contract: appended at the end,
                                // as in keep-specific mode.
                                ClausulaContrato cla = clausulas.Where(x => x.Id == clausula.Id).FirstOrDefault();

                                ClausulaContratoCentro nuevaClausula = new ClausulaContratoCentro();
                                nuevaClausula.ClausulaContratoMaestro = cla;
                                nuevaClausula.NumeroOrden = maxNumeroOrden;
                                maxNumeroOrden++;

                                centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Add(nuevaClausula);
                            }
                            else
                            {
                                //Existe, activamos y ponemos el max numero orden
                                ClausulaContratoCentro clausulaExiste = centro.Contratos.Where(x => x.ContratoMaestro.Id == contratoMaestro.Id).FirstOrDefault().ClausulasAsociadas.Where(x => x.ClausulaContratoMaestro != null && x.ClausulaContratoMaestro.Id == clausula.Id).FirstOrDefault();

                                //Si la hemos encontrado, se actualiza
                                if (clausulaExiste != null)
                                {
                                    // The clause already exists, so it is switched back on and
                                    // moved to the end. Example: orders 1 to 3 with the clause
                                    // inactive at 2 give applied and order 4, leaving 2 unused.
                                    clausulaExiste.IsApplied = true;
                                    clausulaExiste.NumeroOrden = maxNumeroOrden;
                                    maxNumeroOrden++;

                                    // Existing clause rows are saved at once, while new rows wait
                                    // for the workplace save.
                                    RepositoryFactory.SaveOrUpdate<ClausulaContratoCentro>(clausulaExiste);
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always loads and returns the contract, so the workplace step gets it even when master
        /// clauses are left untouched. When changes are allowed, each selected clause is loaded by
        /// id and linked only if the contract has no link to that id yet, then the contract is
        /// saved once.
        /// </summary>
        private Contrato AsignarClausulasAlContratoMaestro(ContratoListDto contrato, IList<ClausulaContratoListDto> clausulas, bool NoModificarClausulasMaestras)
        {
            //Obtenemos el contrato
            Contrato con = RepositoryFactory.GetById<Contrato>(contrato.Id);


            //Indicar que quiere modificar claúsulas de contratos
            if (!NoModificarClausulasMaestras)
            {
                //Por cada claúsula añadir las que no existen 
                foreach (ClausulaContratoListDto cla in clausulas)
                {
                    // Loaded per selected clause so the new link refers to the stored entity, not
                    // the list DTO.
                    ClausulaContrato newClausula = RepositoryFactory.GetById<ClausulaContrato>(cla.Id);

                    //A añadir clausula si no tiene ya asignada
                    if (!con.Clausulas.Any(x => x.ClausulaAsignada.Id == newClausula.Id))
                    {
                        // The link row carries only the clause; no order number is set on it here.
                        ClausulaAsignadaContrato cus = new ClausulaAsignadaContrato();
                        cus.ClausulaAsignada = newClausula;

                        // Appended to the contract's collection and persisted by the contract save
                        // after the loop.
                        con.Clausulas.Add(cus);
                    }
                }

                //Guardamos contrato con las nuevas asignadas
                RepositoryFactory.SaveOrUpdate<Contrato>(con);
            }
            
            //Devolvemos el contrato
            return con;
        }


        /// <summary>
        /// Deletes the given worker clauses, workplace clauses and contract links by id, in that
        /// order, skipping any null list. Master clauses themselves stay; removing the worker and
        /// workplace rows clears the kinds of reference that Delete checks for.
        /// </summary>
        public void BorrarClausulasAsociadas(IList<ClausulaContratoTrabajadorDto> clausulasTrabajador, IList<ClausulaContratoCentroDto> clausulasCentro, IList<ClausulaAsignadaContratoDto> maestrasAsignadasAContratos)
        {
            if (clausulasTrabajador != null)
            {
                foreach (ClausulaContratoTrabajadorDto clausulaTrabajador in clausulasTrabajador)
                {
                    RepositoryFactory.Delete<ClausulaContratoTrabajador>(clausulaTrabajador.Id);
                }
            }

            if (clausulasCentro != null)
            {
                foreach (ClausulaContratoCentroDto clausulaCentro in clausulasCentro)
                {
                    RepositoryFactory.Delete<ClausulaContratoCentro>(clausulaCentro.Id);
                }
            }

            if (maestrasAsignadasAContratos != null)
            {
                foreach (ClausulaAsignadaContratoDto clausulaContrato in maestrasAsignadasAContratos)
                {
                    RepositoryFactory.Delete<ClausulaAsignadaContrato>(clausulaContrato.Id);
                }
            }
        }

        /// <summary>
        /// Projects all contracts of one workplace, with no filtering, into an observable
        /// collection.
        /// </summary>
        public ObservableCollection<ContratoCentroDto> getContratos(int idCentro)
        {
            var centro = RepositoryFactory.GetById<Centro>(idCentro);
            var contratos = new ObservableCollection<ContratoCentroDto>(centro.Contratos.ProjectedAsCollection<ContratoCentro, ContratoCentroDto>(TypeAdapter).ToList());
            return contratos;
        }

        /// <summary>
        /// Same result as getContratos; delegates with the workplace id unchanged.
        /// </summary>
        public ObservableCollection<ContratoCentroDto> GetContratos(int x)
        {
            return getContratos(x);
        }
    }
}
