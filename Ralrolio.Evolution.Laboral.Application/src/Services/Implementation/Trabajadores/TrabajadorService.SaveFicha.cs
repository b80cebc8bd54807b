/*
 * Saves, copies, deletes and recomputes a worker's cards (Ficha) as part of TrabajadorService.
 * SaveFicha loads or creates the Ficha entity and fills it from the DTO, using a worker DTO built
 * from a few columns. It then sets the card's description, validates it and persists it, either on
 * its own or through its worker. A failed validation detaches everything the unit of work tracks
 * before the exception goes up. DuplicateFicha, OnChangeCentro and OnChangeConvenio build cards
 * only in memory and return them as DTOs for the caller to edit. ChangeConvenioOfFichas moves
 * stored cards from one agreement to another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService: 
        BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>,
        ITrabajadorService
    {
        #region Private Methods

        /// <summary>
        /// For each concept in the projected DTO whose associated list is non-empty, rebuilds that
        /// list from the entity concept with the same Id. Concepts whose DTO list is null or empty
        /// are left as they are. If no entity concept matches, the list stays empty after Clear.
        /// </summary>
        private void CopyConceptosSalarialesAsociados(FichaDto result, Ficha newFicha)
        {
            //Añadir agrupables.
            if (newFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null && newFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count > 0)
            {
                foreach (var conceptoDto in result.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                {
                    if (conceptoDto.ConceptosAsociados != null && conceptoDto.ConceptosAsociados.Count > 0)
                    {
                        conceptoDto.ConceptosAsociados.Clear();
                        // Matching is by Id. When several entity concepts share an Id, the first
                        // one wins.
                        ConceptoSalarialTrabajador conceptoFicha = newFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.Id == conceptoDto.Id).FirstOrDefault();
                        if (conceptoFicha != null && conceptoFicha.ConceptosAsociados != null)
                        {
                            foreach (var conceptoTrabajador in conceptoFicha.ConceptosAsociados)
                            {
                                ConceptoSalarialTrabajadorDto conceptoTrabajadorDto = conceptoTrabajador.ProjectedAs<ConceptoSalarialTrabajadorDto>();
                                conceptoDto.ConceptosAsociados.Add(conceptoTrabajadorDto);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The base save runs first. Only a non-null result, with AsesorDeskService present and
        /// ConfigManager.IsTesting() true, leads to the "LAB" check on the company's NifCif and the
        /// push of Entity.
        /// </summary>
        public override TrabajadorDto SaveOrUpdate(TrabajadorDto dtoObject)
        {
            var dto = base.SaveOrUpdate(dtoObject);
            if (AsesorDeskService != null && ConfigManager.IsTesting() && dto != null)
            {
                if (AsesorDeskService.IsActivaEmpresaAsesorDesk(dto.Empresa.Empresa.NifCif,"LAB"))
                    AsesorDeskService.SaveOrUpdateTrabajador(Entity, false);
            }

            return dto;
        }

        public FichaDto SaveFicha(int trabajadorId, FichaDto fichaDto)
        {
            Ficha ficha;

            bool isChangesCalculoTrabajador = false;

            // The flag is set if any of the four sections reports changes including its
            // aggregates. When fichaDto is null it stays false.
            if (fichaDto != null)
                isChangesCalculoTrabajador = fichaDto.DatosIdentificacion.HasChangesWithAggregates || fichaDto.DatosIrpf.HasChangesWithAggregates || fichaDto.DatosContrato.HasChangesWithAggregates || fichaDto.DatosParametros.FormasPago.HasChangesWithAggregates;


            if (fichaDto.IsNew)
            {
                // A new card starts from the factory with number 1 and the default calculation
                // conditions and IRPF key. It counts as a calculation change whatever the DTO
                // says.
                ficha = TrabajadorFactory.CreateFicha(1, GetCondicionesCalculoTrabajador(), GetDefaultClavePercepcionIrpf());
                isChangesCalculoTrabajador = true;
            }
            else
            {
                ficha = RepositoryFactory.GetById<Ficha>(fichaDto.Id);
            }
            var trabajadorDto = new TrabajadorDto();
            // Only the listed worker columns are queried, not the whole aggregate. First throws
            // when no worker has trabajadorId.
            var trabajador = RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.Id == trabajadorId)
                .Select(t => new
                {
                    Empresa = t.Empresa,
                    t.CodigoTrabajador,
                    t.Nombre,
                    t.Apellido,
                    t.SegundoApellido,
                    t.NAF,
                    t.CodigoContable,
                    t.CentroCoste
                 })
                .First();
            trabajadorDto.Empresa = trabajador.Empresa.ProjectedAs<EmpresaLaboralDto>(TypeAdapter);
            trabajadorDto.CodigoTrabajador = trabajador.CodigoTrabajador;
            trabajadorDto.Nombre = trabajador.Nombre;
            trabajadorDto.Apellido = trabajador.Apellido;
            trabajadorDto.SegundoApellido = trabajador.SegundoApellido;
            trabajadorDto.NAF = trabajador.NAF;
            trabajadorDto.CodigoContable = trabajador.CodigoContable;
            trabajadorDto.CentroCoste = trabajador.CentroCoste;

            // Copies the DTO's values onto ficha. From here on, the entity holds changes that have
            // not been saved.
            GetFichaFromFichaDto(ficha, fichaDto, trabajadorDto);

            ActualizarDescripcionFicha(trabajadorDto.ToString(), trabajadorDto.Empresa.Empresa.ToString(), ficha);

            // An existing card is saved by itself. A new card is added to its worker and saved
            // through the worker, so it is stored with its owner.
            if (!fichaDto.IsNew)
            {
                ValidateFicha(ficha);
                RepositoryFactory.SaveOrUpdate(ficha);
            }
            else
            {
                ValidateFicha(ficha);
                Trabajador trabajadorEnt = GetEntityById(trabajadorId);
                trabajadorEnt.AddFicha(ficha);
                // A card that has Numero 1 after AddFicha is the worker's first one, so the worker
                // is saved as new.
                bool isNewTrabajador = ficha.Numero == 1;
                InternalSaveOrUpdate(trabajadorEnt, isNewTrabajador);
            }

            // The worker is reloaded after the save so that the new card is in Fichas. Only a new
            // card, or the card with the highest Numero, is pushed. Example: cards numbered 1, 2
            // and 3 with Ids 10, 11 and 12. Saving changes to Id 11 pushes nothing, while changes
            // to Id 12 push the worker.
            if (isChangesCalculoTrabajador && ConfigManager.IsTesting())
            {
                Trabajador trabajadorEnt = GetEntityById(trabajadorId);
                Int32 lastIdFicha = trabajadorEnt.Fichas.OrderBy(x => x.Numero).LastOrDefault().Id;
                if ((fichaDto.IsNew || fichaDto.Id == lastIdFicha) && AsesorDeskService.IsActivaEmpresaAsesorDesk(trabajadorEnt.Empresa.Empresa.NifCif, "LAB"))
                    AsesorDeskService.SaveOrUpdateTrabajador(trabajadorEnt, false);
            }

            // Returns the stored entity projected through TypeAdapter, not the DTO that came in.
            return ficha.ProjectedAs<FichaDto>(TypeAdapter);
        }

        private void ValidateFicha(Ficha ficha)
        {
            // A null card passes without any check.
            if (ficha != null)
            {
                var validacion = ficha.Validate();
                if (!validacion.IsValid)
                {
                    // A refused save leaves nothing behind: the message is built from the changed
                    // record, then the DTO's values already copied onto the loaded entities are
                    // taken back before the refusal goes up.
                    string mensaje = validacion.GetErrorsAsString();
                    DescartarCambios();
                    throw new ValidationException(mensaje);
                }
            }
        }

        /// <summary>
        /// Lets go of every entity the unit of work holds, so that no change it has not saved is
        /// saved later: what is read next comes from the database again.
        /// </summary>
        private void DescartarCambios()
        {
            // The unit of work is cast to an Entity Framework 6 DbContext. Any other
            // implementation makes this cast throw.
            var contexto = (System.Data.Entity.DbContext)RepositoryFactory.GetRepository<Ficha>().UnitOfWork;
            // Detects changes so the tracker's entries reflect the values just copied onto the
            // entities before they are detached.
            contexto.ChangeTracker.DetectChanges();
            // ToList takes a snapshot, because changing entry states while enumerating the live
            // tracker would alter the collection. Every tracked entity is detached, not only
            // cards.
            foreach (var entrada in contexto.ChangeTracker.Entries().ToList())
                entrada.State = System.Data.Entity.EntityState.Detached;
        }

        /// <summary>
        /// Builds an unsaved copy of the worker's last card and returns it as a DTO. It returns
        /// null when the DTO carries no cards.
        /// </summary>
        public FichaDto DuplicateFicha(TrabajadorDto trabajador)
        {
            FichaDto result = null;

            Trabajador entity = EntityFromDto(trabajador);

            //Comprobar fecha de baja sólo en la última
            ValidarFichasFechaBaja(entity);

            if (trabajador.Fichas != null && trabajador.Fichas.Count > 0)
            {
                // The last card is the one with the highest Numero, whatever order the list comes
                // in.
                Ficha lastFicha = entity.Fichas.OrderByDescending(x => x.Numero).FirstOrDefault();

                Ficha newFicha = CloneFicha(lastFicha, entity, true);

                /*** Se duplican los valores de la ficha anterior en la ficha nueva. ***/
                newFicha.Numero = entity.GetLastFicha();
                // The copy starts the day after the previous card's leave date. For example, a
                // leave on the 31st gives a start on the 1st of the next month. Without a leave
                // date, the cloned start date is kept.
                if (lastFicha.DatosContrato != null && lastFicha.DatosContrato.FechaBaja.HasValue)
                {
                    newFicha.DatosContrato.FechaAlta = lastFicha.DatosContrato.FechaBaja.Value.AddDays(1);
                }
                // The copy is open-ended: its leave date is cleared and it gets fresh leave data
                // from the factory.
                newFicha.DatosContrato.FechaBaja = null;
                newFicha.DatosContrato.DatosBaja = TrabajadorFactory.CreateDatosBaja();
                // The plain projection is followed by a rebuild of the associated concepts from
                // the cloned entity.
                result = newFicha.ProjectedAs<FichaDto>();
                CopyConceptosSalarialesAsociados(result, newFicha);

                /*** FIN.  ***/
            }

            return result;
        }

        public FichaListDto DeleteFicha(TrabajadorDto trabajador, FichaListDto ficha)
        {
            // Refuses only when the DTO lists exactly one card. The check uses the DTO's list, not
            // the stored cards.
            if (trabajador.Fichas.Count == 1)
            {
                throw new ArgumentException($"No se puede borrar la ficha {ficha} ya que es la única del trabajador {trabajador}");
            }

            // A worker that is new in the DTO has no stored entity, so null goes to the entity
            // overload.
            Trabajador entityTrabajador = trabajador.IsNew ? null : RepositoryFactory.GetById<Trabajador>(trabajador.Id);
            Ficha entityFicha = RepositoryFactory.GetById<Ficha>(ficha.Id);
            DeleteFicha(entityTrabajador, entityFicha);
            return ficha;
        }

        public void DeleteFicha(int trabajadorId, int fichaId)
        {
            // Loads both entities by Id and deletes without the single-card check of the DTO
            // overload.
            DeleteFicha(RepositoryFactory.GetById<Trabajador>(trabajadorId), RepositoryFactory.GetById<Ficha>(fichaId));
        }


        public FichaDto OnChangeCentro(FichaDto fichaDto)
        {
            // A throwaway card, filled from the DTO and never saved. It yields recalculated
            // schedule defaults for the chosen work centre.
            Ficha fichaTemp = TrabajadorFactory.CreateFicha(1, GetCondicionesCalculoTrabajador(), GetDefaultClavePercepcionIrpf());
            GetFichaFromFichaDto(fichaTemp, fichaDto);

            Centro centro = fichaTemp.DatosIdentificacion.CentroTrabajo;

            if (fichaTemp.DatosContrato != null)
            {
                // This looks up the centre's calendar for the year the card starts (this year
                // without a start date); a centre holds one calendar per year.
                DatosCalendario dCalendario =
                        centro.DatosCalendarios.Where(
                            item => item.Ejercicio == (fichaTemp.DatosContrato.FechaAlta ?? DateTime.Today).Year).
                            FirstOrDefault();
                if (dCalendario != null || fichaDto.DatosIdentificacion.CategoriaConvenio != null)
                {
                    // The agreement category's values win over the calendar's. The calendar is the
                    // fallback when the category leaves a value null.
                    int diasTrabajo = (fichaDto.DatosIdentificacion.CategoriaConvenio != null && fichaDto.DatosIdentificacion.CategoriaConvenio.DiasTrabajo != null) ? (int)fichaDto.DatosIdentificacion.CategoriaConvenio.DiasTrabajo : dCalendario.DiasTrabajo;
                    decimal horasTrabajo = (fichaDto.DatosIdentificacion.CategoriaConvenio != null && fichaDto.DatosIdentificacion.CategoriaConvenio.HorasTrabajo != null) ? (decimal)fichaDto.DatosIdentificacion.CategoriaConvenio.HorasTrabajo : dCalendario.HorasTrabajo;
                    fichaTemp.DatosContrato.HorasDePresenciaLunes = horasTrabajo;
                    fichaTemp.DatosContrato.HorasDePresenciaMartes = horasTrabajo;
                    fichaTemp.DatosContrato.HorasDePresenciaMiercoles = horasTrabajo;
                    fichaTemp.DatosContrato.HorasDePresenciaJueves = horasTrabajo;
                    fichaTemp.DatosContrato.HorasDePresenciaViernes = horasTrabajo;

                    // Weekdays always get the hours. With diasTrabajo 5 only Monday to Friday are
                    // set, 6 adds Saturday and 7 adds Sunday. Days not set keep the factory
                    // values.
                    if (diasTrabajo >= 6)
                    {
                        fichaTemp.DatosContrato.HorasDePresenciaSabado = horasTrabajo;
                    }
                    
                    if (diasTrabajo >= 7)
                    {
                        fichaTemp.DatosContrato.HorasDePresenciaDomingo = horasTrabajo;
                    }

                    fichaTemp.DatosContrato.DiasDePresenciaLunes = TipoDiaPresencia.Laborables;
                    fichaTemp.DatosContrato.DiasDePresenciaMartes = TipoDiaPresencia.Laborables;
                    fichaTemp.DatosContrato.DiasDePresenciaMiercoles = TipoDiaPresencia.Laborables;
                    fichaTemp.DatosContrato.DiasDePresenciaJueves = TipoDiaPresencia.Laborables;
                    fichaTemp.DatosContrato.DiasDePresenciaViernes = TipoDiaPresencia.Laborables;
                    fichaTemp.DatosContrato.DiasDePresenciaViernes = TipoDiaPresencia.Laborables;
                }

                if (fichaDto.DatosContrato != null)
                {
                    // The tariff is carried over from the DTO unchanged.
                    fichaTemp.DatosContrato.Tarifa = fichaDto.DatosContrato.Tarifa;
                }
            }

            // The calculation conditions are recomputed after the schedule changes and before the
            // projection.
            CalculateCondicionesCalculo(fichaTemp);

            return fichaTemp.ProjectedAs<FichaDto>(TypeAdapter);
        }

        public FichaDto OnChangeConvenio(FichaDto fichaDto)
        {
            Ficha fichaTemp = TrabajadorFactory.CreateFicha(1, GetCondicionesCalculoTrabajador(), GetDefaultClavePercepcionIrpf());
            GetFichaFromFichaDto(fichaTemp, fichaDto);
            // Without an agreement, the incoming DTO is returned as it is.
            if (fichaDto.DatosIdentificacion.ConvenioColectivo == null)
            {
                return fichaDto;
            }
            // Extra pays are replaced by one factory-made pay per pay of the agreement.
            fichaTemp.PagasExtra.Clear();
            foreach (PagaExtra pagaExtraConvenio in fichaTemp.DatosIdentificacion.ConvenioColectivo.PagasExtra)
            {
                fichaTemp.AddPagaExtra(TrabajadorFactory.CreatePagaExtra(fichaTemp, pagaExtraConvenio));
            }
            if (fichaTemp.DatosContrato != null)
            {
                // Annual holiday days are taken from the agreement, but only when contract data
                // exists.
                fichaTemp.DatosContrato.DiasVacacionesAnuales = fichaTemp.DatosIdentificacion.ConvenioColectivo.DiasVacaciones;
            }
            return fichaTemp.ProjectedAs<FichaDto>(TypeAdapter);
        }

        public void ChangeConvenioOfFichas(ConvenioMaestroDto oldConvenio, ConvenioMaestroDto newConvenio)
        {
            // Every card on the old agreement code gets its work centre's agreement with the new
            // code, and each card is saved in turn. First throws when a centre lacks that code,
            // after the earlier cards have already been saved.
            List<Ficha> listFichas = InternalGetFichasByConvenio(oldConvenio.Codigo).ToList();
            foreach (Ficha ficha in listFichas)
            {
                ficha.DatosIdentificacion.ConvenioColectivo = ficha.DatosIdentificacion.CentroTrabajo.Convenios.Where(c => c.Codigo.Equals(newConvenio.Codigo)).First();
                RepositoryFactory.SaveOrUpdate(ficha);
            }
        }
    }
}
