/*
 * Applies a batch of variation DTOs to a worker's records (fichas) and returns a newline-separated
 * report with a line for each DTO. For every DTO it works out a date window, picks the most
 * recently started record that is open across that window, and loads that record once into a cache
 * that later DTOs reuse. Existing day-and-hour or IT-period variations that a new one replaces are
 * only queued during the loop. The new entity built by the variations binder is added unless a
 * type or agreement check rules it out. After the loop each cached record has its queued entries
 * removed and is saved, so records no DTO matched are never loaded or saved.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Binders.Implementation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {

        /// <summary>
        /// An empty variacionesNuevas returns an empty string with nothing saved. A numeroFicha
        /// above zero limits the search to records with that Numero, while 0 searches all of the
        /// worker's records.
        /// </summary>
        public string GenerarVariacion(int idTrabajador, IList<VariacionBaseDto> variacionesNuevas, int numeroFicha = 0)
        {
            string mensaje = string.Empty;

            // Cache of loaded records. Each one is fetched once, every change made during the call
            // builds up on that same instance, and only these records are saved at the end.
            List<Domain.Entities.Trabajadores.Ficha> fichasParaModificar = new List<Ficha>();
            string saltoLinea = "\n";

            //fichas del trabajador
            var fichasIds = numeroFicha > 0 ?
                this.RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id == idTrabajador)
                .SelectMany(t => t.Fichas.Select(f =>
                                                   new
                                                   {
                                                     Id = f.Id, Numero = f.Numero, FechaAlta = f.DatosContrato.FechaAlta, FechaBaja = f.DatosContrato.FechaBaja, Cacheado = false
                                                   })).Where(f => f.Numero == numeroFicha).OrderByDescending(f => f.FechaAlta).ToList()
                : this.RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id == idTrabajador)
                .SelectMany(t => t.Fichas.Select(f =>
                                                   new
                                                   {
                                                     Id = f.Id, Numero = f.Numero, FechaAlta = f.DatosContrato.FechaAlta, FechaBaja = f.DatosContrato.FechaBaja, Cacheado = false
                                                   })).OrderByDescending(f => f.FechaAlta).ToList();

            // Existing variations to remove, gathered across all DTOs. They are removed record by
            // record after the loop, so lookups inside the loop still see each record's full
            // collection.
            var variacionesABorrar = new List<VariacionBase>();

            //recorre las variaciones
            foreach (VariacionBaseDto var in variacionesNuevas)
            {
                //obtiene el intervalo de fechas en el que buscar la ficha del trabajador
                DateTime fIni = new DateTime(var.Anyo, var.Mes, 1);
                // The default window is the DTO's whole month: Anyo 2024, Mes 2 gives 01/02/2024
                // 00:00 to 29/02/2024 23:59:59. A Mes outside 1-12 makes the DateTime constructor
                // throw.
                DateTime fFin = new DateTime(var.Anyo, var.Mes, DateTime.DaysInMonth(var.Anyo, var.Mes), 23, 59, 59);
                VariacionDiaYHoraDto varTipoDiaYHora = var as VariacionDiaYHoraDto;
                // The Count check keeps First and Last below from throwing on an empty Dias; with
                // no days the month window stays.
                if (varTipoDiaYHora != null && varTipoDiaYHora.Dias != null && varTipoDiaYHora.Dias.Count > 0)
                {
                    // Day-and-hour DTOs narrow the window to the first and last entries of Dias in
                    // list order, from midnight of the first to 23:59:59 of the last.
                    fIni = new DateTime(varTipoDiaYHora.Dias.First().Fecha.Year, varTipoDiaYHora.Dias.First().Fecha.Month, varTipoDiaYHora.Dias.First().Fecha.Day);
                    fFin = new DateTime(varTipoDiaYHora.Dias.Last().Fecha.Year, varTipoDiaYHora.Dias.Last().Fecha.Month, varTipoDiaYHora.Dias.Last().Fecha.Day, 23, 59, 59);
                }

                VariacionPeriodoITDto varTipoPeriodoIT = var as VariacionPeriodoITDto;
                if (varTipoPeriodoIT != null)
                {
                    fIni = new DateTime(varTipoPeriodoIT.FechaBaja.Year, varTipoPeriodoIT.FechaBaja.Month, varTipoPeriodoIT.FechaBaja.Day);
                    // An IT period spans from the start of its FechaBaja day to the end of its
                    // FechaAlta day. With no FechaAlta, the end falls back to the window end
                    // worked out above, normally the month's last day.
                    fFin = new DateTime((varTipoPeriodoIT.FechaAlta ?? fFin).Year, (varTipoPeriodoIT.FechaAlta ?? fFin).Month, (varTipoPeriodoIT.FechaAlta ?? fFin).Day, 23, 59, 59);
                }

                // fichasIds is sorted by FechaAlta descending, so when several records cover the
                // window, FirstOrDefault takes the most recently started one.
                var fichaVar = fichasIds.Where((f) =>
                {
                    // A record matches if it starts by the window's end and is still open at
                    // its end. For a March 2024 variation, records starting 20/2/2024 or 5/3/2024
                    // with no end date match.
                    return f.FechaAlta <= fFin && ((f.FechaBaja != null && f.FechaBaja >= fFin) || f.FechaBaja == null);
                }).FirstOrDefault();

                //no hay ficha del mes y año (en alta y posterior a la fecha actual)
                if (fichaVar == null)
                {
                    // An unmatched DTO only adds this line to the report, and the loop goes on to
                    // the next DTO.
                    mensaje = mensaje + "No hay ficha en alta (completa) entre las fechas " + fIni.ToString("dd/MM/yyyy") + " y " + fFin.ToString("dd/MM/yyyy") + " para la variación " + var.ToString() + saltoLinea;
                }
                else
                {
                    //compruebo primero si esta ficha ya esta catcheada (porque ya incluye alguna variación), en cuyo caso no hace falta recuperar
                    Ficha ficha = fichasParaModificar.Where((f) => f.Id == fichaVar.Id).FirstOrDefault();
                    //sino esta la ficha ya en cache, la cacheo
                    if (ficha == null)
                    {
                        ficha = this.RepositoryFactory.GetById<Ficha>(fichaVar.Id);
                        fichasParaModificar.Add(ficha);
                    }

                    var variacionesDiaYHora = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList();
                    if (varTipoDiaYHora != null && variacionesDiaYHora != null && variacionesDiaYHora.Count > 0)
                    {
                        // Only existing day-and-hour variations with at least one day inside the
                        // window are candidates, and of those only ones with the DTO's Tipo. New
                        // variations are added to ficha.Variaciones during the loop, so one added
                        // for an earlier DTO of this call with the same Tipo and overlapping days
                        // is also queued here.
                        variacionesDiaYHora = variacionesDiaYHora.Where((v) => { return v.Dias.Any((d) => { return d.Fecha >= fIni && d.Fecha <= fFin; }); }).ToList();
                        if (variacionesDiaYHora != null)
                        {
                            foreach (VariacionDiaYHora item in variacionesDiaYHora)
                            {
                                if (item != null)
                                {
                                    VariacionDiaYHoraDto varDiaYHora = var as VariacionDiaYHoraDto;
                                    if (varDiaYHora != null && item.Tipo == varDiaYHora.Tipo)
                                    {
                                        variacionesABorrar.Add(item);
                                    }
                                }
                            }
                        }
                    }

                    var variacionesPeriodoIT = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();
                    if (varTipoPeriodoIT != null && variacionesPeriodoIT != null && variacionesPeriodoIT.Count > 0)
                    {
                        variacionesPeriodoIT = variacionesPeriodoIT.Where((v) => { return v.FechaBaja >= fIni && v.FechaBaja <= fFin; }).ToList();
                        if (variacionesPeriodoIT != null)
                        {
                            foreach (VariacionPeriodoIT item in variacionesPeriodoIT)
                            {
                                // An existing IT period is replaced only when its FechaBaja lies
                                // in the window and both its Tipo and its FechaBaja day match the
                                // DTO. The days are compared at start of day, so time parts are
                                // ignored.
                                if (item != null && item.Tipo == varTipoPeriodoIT.Tipo &&
                                   item.FechaBaja.StartOfDay() == varTipoPeriodoIT.FechaBaja.StartOfDay())
                                {
                                    variacionesABorrar.Add(item);
                                }
                            }
                        }
                    }

                    VariacionBase nuevaVariacion = ((VariacionesBinder)this.VariacionesBinder).GetVariacionFromDto(var);
                    // This starts as true; the AT/EP and salary-concept checks below can only
                    // switch it off.
                    bool guardarEnFicha = true;

                    if (nuevaVariacion is VariacionDiaYHora && var is VariacionDiaYHoraDto)
                    {
                        VariacionDiaYHora variacionDiaYHora = nuevaVariacion as VariacionDiaYHora;
                        if ((var as VariacionDiaYHoraDto).Dias != null)
                        {
                            foreach (Dto.Trabajadores.Variaciones.DiaYHora.DiaVariacionDto d in (var as VariacionDiaYHoraDto).Dias)
                            {
                                DiaVariacion diaNuevo = new DiaVariacion()
                                {
                                    Cantidad = d.Cantidad,
                                    Descripcion = d.Descripcion,
                                    Fecha = d.Fecha
                                };
                                // DTO days are copied into the entity, skipping any whose exact
                                // Fecha is already in its Dias, so each date appears at most once.
                                if (!variacionDiaYHora.Dias.Any(dia => dia.Fecha == diaNuevo.Fecha)) variacionDiaYHora.Dias.Add(diaNuevo);
                            }
                        }

                        //si el tipo de registro es AT/EP la variación solo se guarda según el tipo de cotización del trabajador
                        if (variacionDiaYHora.Tipo == TipoDiaYHoraEnum.AccidenteLaborAT && ficha.DatosContrato != null &&
                           ficha.DatosContrato.DatosContratoAfiliacion != null && ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador != null)
                        {
                            // For AT/EP the variation is kept only when the worker's contribution
                            // type is AgenteDeMar. If the contract, affiliation or contribution
                            // type is missing, guardarEnFicha stays true and the variation is
                            // saved.
                            guardarEnFicha = ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador.Value == TipoCotizacionTrabajadorEnum.AgenteDeMar;
                        }
                    }

                    //si el concepto que se introdujo no existe o no se encuentra en el convenio se avisa
                    if (nuevaVariacion is VariacionConceptoSalarialTrabajador && var is VariacionConceptoSalarialTrabajadorDto)
                    {
                        VariacionConceptoSalarialTrabajador nuevaVariacionConceptoSalarial = nuevaVariacion as VariacionConceptoSalarialTrabajador;
                        //comprueba si es correcto el concepto introducido
                        if (nuevaVariacionConceptoSalarial != null && nuevaVariacionConceptoSalarial.Concepto != null && ficha != null && ficha.DatosIdentificacion != null
                           && ficha.DatosIdentificacion.ConvenioColectivo != null && ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales != null)
                        {
                            //si no encuentra el concepto en el convenio avisa que no se ha podido crear la variación
                            if (!((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.Any((c) => { return c.Codigo == nuevaVariacionConceptoSalarial.Concepto.Codigo; }))
                            {
                                // The code is compared against the agreement's items. With
                                // no match, nothing is added, but the "saved" line below is still
                                // appended to the message.
                                mensaje = mensaje + "No se pudo crear la variacion " + var.ToString() + " ya que no hay ningún concepto con dicho código en el convenio " + saltoLinea;
                                guardarEnFicha = false;
                            }
                            //sino si encuentra el concepto en el convenio lo añade
                            else
                            {
                                // Swaps the DTO's concept for the agreement's own ConceptoSalarial
                                // with the same Codigo, so the == comparison below checks against
                                // the agreement's instance.
                                nuevaVariacionConceptoSalarial.Concepto = (ConceptoSalarial)((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.Where((c) => { return c.Codigo == nuevaVariacionConceptoSalarial.Concepto.Codigo; }).FirstOrDefault();
                            }
                        }

                        //el trabajador no puede tener dos variaciones diferentes con el mismo concepto
                        if (nuevaVariacionConceptoSalarial.Concepto != null)
                        {
                            // If the record already holds a salary-concept variation with this
                            // concept, no second one is added. Instead, the new variation's
                            // property values are copied onto each existing match, and the results
                            // are stored in the local list.
                            if (ficha.Variaciones.OfType<VariacionConceptoSalarialTrabajador>().Any((v) => { return v.Concepto == nuevaVariacionConceptoSalarial.Concepto; }))
                            {
                                guardarEnFicha = false;

                                List<VariacionConceptoSalarialTrabajador> variacionesConceptosAntiguas = ficha.Variaciones.OfType<VariacionConceptoSalarialTrabajador>().Where((v) => { return v.Concepto == nuevaVariacionConceptoSalarial.Concepto; }).ToList();
                                for (int i = 0; i < variacionesConceptosAntiguas.Count; i++)
                                {
                                    variacionesConceptosAntiguas[i] = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(variacionesConceptosAntiguas[i], nuevaVariacionConceptoSalarial, true);
                                }
                            }
                        }
                    }

                    if (guardarEnFicha)
                        ficha.Variaciones.Add(nuevaVariacion);

                    // This line is added whenever a record was found, even when the AT/EP check or
                    // an existing concept kept the new variation out of the record.
                    mensaje = mensaje + "Variación " + var.ToString() + " guardada en ficha " + ficha.Numero + saltoLinea;
                }
            }

            // Only records matched by at least one DTO are in this list. Removals happen now that
            // every DTO has been handled, and each record is saved once with its additions and
            // removals together.
            foreach (Ficha f in fichasParaModificar)
            {
                //borra las variaciones ya existentes que se sustituyen por las nuevas
                var variacionesABorrarFicha = f.Variaciones.Where((v) => { return variacionesABorrar.Contains(v); }).ToList();
                if (variacionesABorrarFicha != null)
                {
                    // The matches were copied to a list first, so removing from f.Variaciones does
                    // not change the collection being enumerated.
                    foreach (var v in variacionesABorrarFicha)
                    {
                        f.Variaciones.Remove(v);
                    }
                }
                base.RepositoryFactory.SaveOrUpdate(f);
            }

            // Drops the trailing newline left by the last report line.
            mensaje = mensaje.TrimEnd();
            return mensaje;
        }
    }
}
