/*
 * Maps a BonusDto onto a Bonus entity for persistence, and removes the atrasos a bonus holds.
 * EntityFromDto creates or reloads the Bonus, resolves its company, centre, worker and ficha by
 * id, then rebuilds each atraso. When an atraso carries a Calculo, it deep-copies that Calculo
 * into new concepts, bonificaciones, calculation data and tramos. New or changed atrasos go to
 * ActualizarAcumuladoIRPF with false, while EliminarAtrasos passes every atraso of a bonus with
 * true before deleting their dependents and then each atraso. Delete runs EliminarAtrasos before
 * removing the Bonus, and EliminarDatosAtrasos runs it for every bonus on one ficha, leaving those
 * bonuses in place.
 */
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;

using Ralrolio.Core.Application.Dto;

using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;

using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        #region Public Methods
        public override Bonus EntityFromDto(BonusDto dto)
        {

            Bonus entity;
            IList<Atraso> atrasos = new List<Atraso>();
            // A new dto gets a factory-built Bonus, and an existing one reloads the stored Bonus
            // by dto.Id. The dto's values are then copied onto whichever entity was obtained.
            if (dto.IsNew)
                entity = NominasFactory.CreateBonus();
            else
            {

                entity = RepositoryFactory.GetById<Bonus>(dto.Id);
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Bonus, BonusDto>(entity, dto, false);

            // The dto's Empresa, Centro and Trabajador must be non-null because their Id is read,
            // and the related entities are reloaded from the repository rather than taken from the
            // dto.
            entity.Empresa = (RepositoryFactory.GetById<Empresa>(dto.Empresa.Id));
            entity.Centro=  (RepositoryFactory.GetById<Centro>(dto.Centro.Id)); 
            entity.Trabajador=  (RepositoryFactory.GetById<Trabajador>(dto.Trabajador.Id));

            IList<Ficha> listaFichas;
            // With no ficha in the dto, the worker's fichas in the calendar month of
            // PeriodoDevengo are ordered by Numero and the highest is taken. If that month has
            // none, the highest-numbered ficha overall is used. With fichas 1, 2 and 3 where only
            // 1 and 2 fall in the month, ficha 2 is chosen, and with none in the month, ficha 3.
            // Last requires the worker to have at least one ficha.
            if (dto.Ficha == null)
            {
                listaFichas = entity.Trabajador.GetFichasEnMismoMes(entity.PeriodoDevengo.StartOfMonth(), entity.PeriodoDevengo.EndOfMonth()).OrderBy(x => x.Numero).ToList();
                if (listaFichas != null && listaFichas.Count > 0)
                    entity.Ficha = listaFichas.Last();
                else
                    entity.Ficha = entity.Trabajador.Fichas.OrderBy(x => x.Numero).Last();
            }
            else
            {
                entity.Ficha = (RepositoryFactory.GetById<Ficha>(dto.Ficha.Id));
            }
            // A non-null dto list replaces the entity's atrasos wholesale, so any atraso absent
            // from the dto stops belonging to the bonus, and an empty list clears them all.
            if (dto.Atrasos != null)
            {
                if (entity.Atrasos == null)
                    entity.Atrasos = new List<Atraso>();
                else
                    entity.Atrasos.Clear();
            }
          
            // When dto.Atrasos is null the loop walks an empty sequence and entity.Atrasos is
            // left as it is.
            foreach (var atrasoDto in dto.Atrasos ?? Enumerable.Empty<AtrasoDto>())
            {
                Atraso atraso = new Atraso();
                // New atrasos start as a fresh instance, and existing ones are reloaded by their
                // id.
                if (!atrasoDto.IsNew)
                    atraso = RepositoryFactory.GetById<Atraso>(atrasoDto.Id);

                // Unchanged existing atrasos skip all copying and the IRPF list, but they are
                // still re-added to entity.Atrasos below.
                if (atrasoDto.HasChanges || atrasoDto.IsNew)
                {
                    DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Atraso, AtrasoDto>(atraso, atrasoDto, true);

                    //Reemplazar calculo por lo que viene del dto
                    if (atrasoDto.Calculo != null)
                    {

                        // The Calculo's values overwrite those just copied from the dto. Its
                        // worker, ficha and company are then rebound to the bonus's own, and
                        // EmpresaLaboral is reloaded by the id the Calculo carries.
                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<Atraso, Atraso>(atraso, atrasoDto.Calculo, true);

                        atraso.Trabajador = (Trabajador)entity.Trabajador;
                        atraso.Ficha = (Ficha)entity.Ficha;
                        atraso.Empresa = (Empresa)entity.Empresa;
                        atraso.EmpresaLaboral = (RepositoryFactory.GetById<EmpresaLaboral>(((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).EmpresaLaboral.Id));

                        if (((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).Conceptos != null)
                        {
                            // Concepts are copied into new instances of their own kind. Only
                            // ConceptoSalarialNomina and ConceptoAportacionEmpresa are handled, so
                            // any other concept type is not carried over.
                            atraso.Conceptos = new List<Concepto>();
                            foreach (var c in ((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).Conceptos)
                            {
                                if (c is ConceptoSalarialNomina)
                                {
                                    var concepto = new ConceptoSalarialNomina();

                                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<Concepto, Concepto>(concepto, c, true);
                                    atraso.Conceptos.Add(concepto);
                                }
                                if (c is ConceptoAportacionEmpresa)
                                {
                                    var concepto = new ConceptoAportacionEmpresa();

                                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<Concepto, Concepto>(concepto, c, true);
                                    atraso.Conceptos.Add(concepto);
                                }
                            }
                        }
                        if (((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).Bonificaciones != null)
                        {
                            atraso.Bonificaciones = new List<BonificacionNomina>();
                            foreach (var b in ((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).Bonificaciones)
                            {

                                // Each bonificacion is rebuilt from the factory, and its lines are
                                // copied one by one.
                                BonificacionNomina bn = NominasFactory.CrearBonificacion();
                                DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<BonificacionNomina, BonificacionNomina>(bn, b, true);

                                if (b.Lineas != null)
                                {
                                    bn.Lineas = new List<LineaBonificacionNomina>();
                                    foreach (var lineaOriginal in b.Lineas)
                                    {
                                        LineaBonificacionNomina linea = new LineaBonificacionNomina();
                                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<LineaBonificacionNomina, LineaBonificacionNomina>(linea, lineaOriginal, true);

                                        // Each line is relinked to the copied concept with the
                                        // same Codigo, so it points into this atraso's own concept
                                        // list. A line whose Codigo matches none is dropped, which
                                        // is why the concepts must be copied before the
                                        // bonificaciones.
                                        var conceptoCorrespondiente = atraso.Conceptos
                                                  .Where(x => x.Codigo == lineaOriginal.Concepto.Codigo)
                                                  .FirstOrDefault();

                                        if (conceptoCorrespondiente != null)
                                        {
                                            linea.Bonificacion = bn;
                                            linea.Concepto = conceptoCorrespondiente;
                                            bn.Lineas.Add(linea);
                                        }
                                    }
                                }

                                atraso.Bonificaciones.Add(bn);

                            }
                        }

                        
                        // The calculation data goes into a new object, and its FichaActiva follows
                        // the atraso's ficha.
                        atraso.DatosCalculoNomina = new DatosCalculoNomina();
                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<DatosCalculoNomina, DatosCalculoNomina>(atraso.DatosCalculoNomina, ((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).DatosCalculoNomina, true);
                        atraso.DatosCalculoNomina.FichaActiva = (Ficha)(atraso.Ficha);

                        
                        if (((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).Tramos != null)
                        {
                            atraso.Tramos = new List<Tramo>();
                            foreach (var c in ((Domain.Entities.Nominas.Sueldo)(atrasoDto.Calculo)).Tramos)
                            {
                                // Each tramo is rebuilt and tied to the bonus's worker, to this
                                // atraso through WithSueldo, and to the dto's FechaControl.
                                var tramo = TramosFactory.CrearTramo();

                                DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity<Tramo, Tramo>(tramo, c, true);

                                tramo.Trabajador = (Trabajador)entity.Trabajador;
                                tramo.WithSueldo((Atraso)atraso);
                                tramo.FechaControl = dto.FechaControl;
                                atraso.Tramos.Add(tramo);
                            }
                        }
                    }

                    // Only new or changed atrasos are collected for the IRPF update.
                    atrasos.Add(atraso);
                }

                entity.Atrasos.Add(atraso);


                // This pass runs after every addition and covers the whole list. It aligns each
                // atraso's Ficha, FichaActiva and tramo FechaControl with the bonus, including
                // unchanged atrasos that were only reloaded.
                if (entity.Atrasos != null)
                {
                    foreach (var a in entity.Atrasos)
                    {
                        a.Ficha = (Ficha)(entity.Ficha);

                        if (a.DatosCalculoNomina != null)
                            a.DatosCalculoNomina.FichaActiva = (Ficha)(a.Ficha);

                        if (a.Tramos != null)
                        {
                            foreach (var t in a.Tramos)
                            {
                                t.FechaControl = dto.FechaControl;
                            }
                        }
                    }
                }
            }


            // The accumulated IRPF is updated only when at least one atraso was new or changed,
            // with false here, whereas the removal path passes true.
            if (atrasos.Count > 0)
            {
                ActualizarAcumuladoIRPF(entity, atrasos, false);
            }


            return entity;
        }

        public override BonusDto NewDto()
        {
            // A blank Bonus from the factory is projected through TypeAdapter, so new dtos start
            // from the entity's defaults.
            return NominasFactory.CreateBonus().ProjectedAs<BonusDto>(TypeAdapter);
        }

        public override void Delete(int entityId)
        {
            Bonus entity = RepositoryFactory.GetById<Bonus>(entityId);
            // The atrasos and their dependents are removed, with their IRPF update, before the
            // Bonus itself is deleted.
            EliminarAtrasos(entity);

            RepositoryFactory.Delete<Bonus>(entityId);

        }

        public void EliminarDatosAtrasos(int fichaId)
        {
             // The query is materialised before the loop. Only the bonuses' atrasos are removed,
             // and the bonuses themselves are not deleted.
             var atrasos = RepositoryFactory.GetAll<Bonus>()
                                .Where(x => x.Ficha.Id == fichaId)
                                .ToList();

            foreach (var atrasoSalarial in atrasos)
            {
                EliminarAtrasos(atrasoSalarial);
            }

        }

        public void EliminarAtrasos(BonusDto bonusdto)
        {
            // Reloads the stored bonus by the dto's id and delegates to the entity overload.
            Bonus entity = RepositoryFactory.GetById<Bonus>(bonusdto.Id);
            EliminarAtrasos(entity);
        }

        public void EliminarAtrasos(Bonus bonus)
        {
            // ActualizarAcumuladoIRPF runs with true over every atraso while they are all still
            // intact, before any dependent row is deleted.
            ActualizarAcumuladoIRPF(bonus, bonus.Atrasos, true);

            // The ids are copied to a list, and each atraso is found again by id, so a duplicate
            // id resolves to its first match.
            var atrasoIds = bonus.Atrasos.Select(x => x.Id).ToList();

            foreach (var atrasoId in atrasoIds)
            {
                var sueldo = bonus.Atrasos
                                .Where(x => x.Id == atrasoId)
                                .FirstOrDefault();

                if (sueldo.Tramos != null)
                {
                    // Tramos and bonificaciones are deleted from snapshot lists rather than the
                    // live collections.
                    foreach (var tramo in sueldo.Tramos.ToList())
                    {
                        RepositoryFactory.Delete<Tramo>(tramo.Id);
                    }
                }

                if (sueldo.Bonificaciones != null)
                {
                    foreach (var bonificacion in sueldo.Bonificaciones.ToList())
                    {
                        RepositoryFactory.Delete<BonificacionNomina>(bonificacion.Id);
                    }
                }

                if (sueldo.DatosCalculoNomina != null)
                {
                    var datosCalculoNomina = sueldo.DatosCalculoNomina;
                    // The salary concepts list is emptied and the atraso saved before its
                    // calculation data is marked as deleted.
                    if (datosCalculoNomina.ConceptosSalariales != null)
                    {
                        datosCalculoNomina.ConceptosSalariales.Clear();
                    }

                    RepositoryFactory.SaveOrUpdate<Atraso>(sueldo);
                    RepositoryFactory.MarkAsDeleted<DatosCalculoNomina>(sueldo.DatosCalculoNomina);
                }

                // The concepts are removed through CalculoNominasService, and only then is the
                // atraso row deleted.
                CalculoNominasService.EliminarConceptos(sueldo);

                RepositoryFactory.Delete<Atraso>(sueldo.Id);
            }
        }

        #endregion
    }
}
