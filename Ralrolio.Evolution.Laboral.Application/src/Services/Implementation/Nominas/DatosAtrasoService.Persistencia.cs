/*
 * Maps a DatosAtrasoDto onto its persisted DatosAtraso entity and removes such entities again.
 * EntityFromDto loads or creates the entity and resolves its Empresa, Centro, Trabajador and Ficha
 * from the repository. It rebuilds the Atrasos list from the dto and deep-copies the calculation
 * of each new or changed entry: concepts, bonuses with their lines, DatosCalculoNomina and tramos.
 * It then passes those entries to ActualizarAcumuladoIRPF. Delete and EliminarDatosAtrasos both go
 * through EliminarAtrasos, which calls ActualizarAcumuladoIRPF with true before deleting each
 * entry's dependents and then the entry itself.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Concepto = Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Concepto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        /// <summary>
        /// Existing entities are loaded by dto.Id and their scalar properties overwritten from the
        /// dto. References are then re-fetched by nested Ids, so dto.Empresa, dto.Centro and
        /// dto.Trabajador must be non-null. The entity is returned without being saved here.
        /// </summary>
        public override DatosAtraso EntityFromDto(DatosAtrasoDto dto)
        {
            DatosAtraso entity;

            // Holds only entries that are new or carry changes; these alone feed the IRPF
            // accumulate update at the end.
            var actualizados = new List<Atraso>();

            if (dto.IsNew)
                entity = NominasFactory.CreateDatosAtraso();
            else
            {
                entity = RepositoryFactory.GetById<DatosAtraso>(dto.Id);
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            entity.Empresa = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
            entity.Centro = RepositoryFactory.GetById<Domain.Entities.Empresas.Centro>(dto.Centro.Id);
            entity.Trabajador = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Trabajador>(dto.Trabajador.Id);

            // Without a dto Ficha, the highest-numbered Ficha the worker has within the calendar
            // month of PeriodoDevengo is chosen; for fichas 3 and 5 in that month, 5 is used. With
            // none in the month, the worker's highest-numbered Ficha overall is used, and Last()
            // throws if the worker has no Fichas.
            if (dto.Ficha == null)
            {
                IList<Ficha> fichas = entity.Trabajador.GetFichasEnMismoMes(entity.PeriodoDevengo.StartOfMonth(), entity.PeriodoDevengo.EndOfMonth())
                    .OrderBy(x => x.Numero).ToList();
                if (fichas != null && fichas.Count > 0)
                    entity.Ficha = fichas.Last();
                else
                    entity.Ficha = entity.Trabajador.Fichas.OrderBy(x => x.Numero).Last();
            }
            else
                entity.Ficha = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Ficha>(dto.Ficha.Id);

            // A non-null dto.Atrasos replaces the collection: existing entries are cleared and
            // rebuilt from the dto, so an entry absent from the dto leaves the collection without
            // being deleted from the repository here.
            if (dto.Atrasos != null)
            {
                if (entity.Atrasos == null)
                    entity.Atrasos = new List<Atraso>();
                else
                    entity.Atrasos.Clear();
            }

            // If dto.Atrasos is null no entries are processed and the existing list is kept.
            if (dto.Atrasos != null)
            foreach (var atrasoDto in dto.Atrasos)
            {
                // Entries that are neither new nor changed are loaded by Id and re-added as
                // stored, skipping all copying below.
                var atraso = new Atraso();
                if (!atrasoDto.IsNew)
                    atraso = RepositoryFactory.GetById<Atraso>(atrasoDto.Id);

                if (atrasoDto.HasChanges || atrasoDto.IsNew)
                {
                    DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(atraso, atrasoDto, true);

                    if (atrasoDto.Calculo != null)
                    {
                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(atraso, atrasoDto.Calculo);

                        atraso.Trabajador = entity.Trabajador;
                        // Ficha is only set if entity.Ficha is among the worker's Fichas;
                        // otherwise it stays null and the sweep below assigns entity.Ficha.
                        if (atraso.Trabajador != null)
                            atraso.Ficha = atraso.Trabajador.Fichas.FirstOrDefault(x => x == entity.Ficha);

                        atraso.Empresa = entity.Empresa;
                        // Requires Calculo.EmpresaLaboral to be non-null.
                        atraso.EmpresaLaboral =
                            RepositoryFactory.GetById<EmpresaLaboral>(atrasoDto.Calculo.EmpresaLaboral.Id);

                        if (atrasoDto.Calculo.Conceptos != null)
                        {
                            // Concepts are rebuilt as new instances; only ConceptoSalarialNomina
                            // and ConceptoAportacionEmpresa items are copied, and any other
                            // concept type is dropped.
                            atraso.Conceptos = new List<Concepto>();
                            foreach (var conceptoDto in atrasoDto.Calculo.Conceptos)
                            {
                                if (conceptoDto is ConceptoSalarialNomina)
                                {
                                    var concepto = new ConceptoSalarialNomina();
                                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(concepto, conceptoDto);
                                    atraso.Conceptos.Add(concepto);
                                }
                                if (conceptoDto is ConceptoAportacionEmpresa)
                                {
                                    var concepto = new ConceptoAportacionEmpresa();
                                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(concepto, conceptoDto);
                                    atraso.Conceptos.Add(concepto);
                                }
                            }
                        }

                        if (atrasoDto.Calculo.Bonificaciones != null)
                        {
                            atraso.Bonificaciones = new List<BonificacionNomina>();

                            foreach (var bonificacionDto in atrasoDto.Calculo.Bonificaciones)
                            {
                                var bonificacionNomina = NominasFactory.CrearBonificacion();
                                DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(bonificacionNomina, bonificacionDto);
                                if (bonificacionDto.Lineas != null)
                                {
                                    bonificacionNomina.Lineas = new List<LineaBonificacionNomina>();

                                    foreach (var lineaOriginal in bonificacionDto.Lineas)
                                    {
                                        var linea = new LineaBonificacionNomina();
                                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(linea, lineaOriginal);
                                        // Each bonus line is re-pointed to the first newly copied
                                        // concept with the same Codigo. A line whose code matches
                                        // no concept on this entry is discarded; with lines for
                                        // codes A and B and only concept A copied, the bonus keeps
                                        // one line.
                                        var concepto =
                                            atraso.Conceptos.Where(x => x.Codigo == lineaOriginal.Concepto.Codigo)
                                                .FirstOrDefault();
                                        if (concepto != null)
                                        {
                                            linea.Concepto = concepto;
                                            bonificacionNomina.Lineas.Add(linea);
                                        }
                                    }
                                }
                                // The bonus is added even if none of its lines survived.
                                atraso.Bonificaciones.Add(bonificacionNomina);
                            }
                        }

                        // A fresh DatosCalculoNomina replaces the previous one. FichaActiva is set
                        // after the copy so the copied values cannot overwrite it.
                        atraso.DatosCalculoNomina = new DatosCalculoNomina();
                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(atraso.DatosCalculoNomina, atrasoDto.Calculo.DatosCalculoNomina);

                        atraso.DatosCalculoNomina.FichaActiva = atraso.Ficha;

                        if (atrasoDto.Calculo.Tramos != null)
                        {
                            atraso.Tramos = new List<Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.Tramo>();
                            foreach (var tramoInformacionOriginal in atrasoDto.Calculo.Tramos)
                            {
                                var tramoInformacion = Ralrolio.Evolution.Laboral.Domain.Factories.Tramos
                                .TramosFactory.CrearTramo();
                                DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(tramoInformacion,
                                    tramoInformacionOriginal);
                                tramoInformacion.Trabajador = entity.Trabajador;
                                tramoInformacion.WithSueldo(atraso);
                                
                                //Actualizamos el campo FechaControl con la FechaControl del dto
                                tramoInformacion.FechaControl = dto.FechaControl;

                                atraso.Tramos.Add(tramoInformacion);
                            }
                        }
                    }
                    actualizados.Add(atraso);
                }

                entity.Atrasos.Add(atraso);

                // After each entry is added, every entry collected so far is swept. Entries
                // without a Ficha get the entity's, each FichaActiva is realigned to its entry's
                // Ficha, and every tramo gets dto.FechaControl. Earlier entries are revisited on
                // each pass, so the end result equals a single sweep after the loop. This also
                // covers unchanged entries loaded from the repository.
                if (entity.Atrasos != null)
                {
                    foreach (var atrasoExistente in entity.Atrasos)
                    {
                        if (atrasoExistente.Ficha == null)
                            atrasoExistente.Ficha = entity.Ficha;
                        if (atrasoExistente.DatosCalculoNomina != null)
                            atrasoExistente.DatosCalculoNomina.FichaActiva = atrasoExistente.Ficha;
                        if (atrasoExistente.Tramos != null)
                        {
                            foreach (var tramo  in atrasoExistente.Tramos)
                            {
                                tramo.FechaControl = dto.FechaControl;
                            }
                        }
                    }
                }              
            }

            // Called with false for changed entries; EliminarAtrasos passes true for removals.
            if (actualizados.Count > 0)
                ActualizarAcumuladoIRPF(entity, actualizados, false);

            return entity;
        }

        public override DatosAtrasoDto NewDto()
        {
            // Projects a factory-created entity so the new dto starts from the factory's defaults.
            return NominasFactory.CreateDatosAtraso().ProjectedAs<DatosAtrasoDto>(TypeAdapter);
        }

        /// <summary>
        /// Ids of zero or below are ignored. The entity's Atrasos are removed through
        /// EliminarAtrasos before the DatosAtraso row itself is deleted.
        /// </summary>
        public override void Delete(int entityId)
        {
            if (entityId > 0)
            {
                var datosAtraso = RepositoryFactory.GetById<DatosAtraso>(entityId);

                EliminarAtrasos(datosAtraso);

                RepositoryFactory.Delete<DatosAtraso>(entityId);
            }
        }

        public void EliminarDatosAtrasos(int fichaId)
        {
            // Only the Atrasos of each DatosAtraso linked to the Ficha are removed; unlike Delete,
            // the DatosAtraso records themselves remain.
            IList<DatosAtraso> datosAtrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Ficha.Id == fichaId).ToList();

            foreach (var datoAtraso in datosAtrasos)
            {
                EliminarAtrasos(datoAtraso);
            }
        }

        public void EliminarAtrasos(DatosAtraso datosAtraso)
        {
            // The IRPF update runs first, while all entries and their calculation data are still
            // attached.
            ActualizarAcumuladoIRPF(datosAtraso, datosAtraso.Atrasos, true);

            // Ids are copied into a separate list so the loop does not enumerate Atrasos directly
            // while entries are deleted; each entry is looked up again by Id.
            List<int> atrasosIds = datosAtraso.Atrasos.Select(x => x.Id).ToList();
            foreach (var atrasoId in atrasosIds)
            {
                var atraso = datosAtraso.Atrasos.Where(x => x.Id == atrasoId).FirstOrDefault();

                //Eliminar Tramos
                if (atraso.Tramos != null)
                {
                    // ToList copies the tramos so deletions do not run while the original
                    // collection is being enumerated.
                    foreach (var tramo in atraso.Tramos.ToList())
                    {
                        RepositoryFactory.Delete<Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.Tramo>(tramo.Id);
                    }
                }

                // Eliminar bonificaciones
                if (atraso.Bonificaciones != null)
                {
                    foreach (var bonificacion in atraso.Bonificaciones.ToList())
                    {
                        RepositoryFactory.Delete<BonificacionNomina>(bonificacion.Id);
                    }
                }

                //Eliminar Datos Calculo Nomina
                if (atraso.DatosCalculoNomina != null)
                {
                    var original = atraso.DatosCalculoNomina;
                    // The salary concepts are cleared and the entry saved before its
                    // DatosCalculoNomina is marked deleted, so the saved entry no longer lists
                    // them.
                    if (original.ConceptosSalariales != null)
                    {
                        original.ConceptosSalariales.Clear();
                    }

                    RepositoryFactory.SaveOrUpdate(atraso);
                    RepositoryFactory.MarkAsDeleted(atraso.DatosCalculoNomina);
                }

                // Concepts are removed through CalculoNominasService before the entry itself is
                // deleted.
                CalculoNominasService.EliminarConceptos(atraso);
                RepositoryFactory.Delete<Atraso>(atraso.Id);
            }
        }
       
    }
}
