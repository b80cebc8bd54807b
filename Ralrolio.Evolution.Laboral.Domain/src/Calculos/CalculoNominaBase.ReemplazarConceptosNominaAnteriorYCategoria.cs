/*
 * Rebuilds the worker's salary concepts held in ConceptosSalariales from one of two sources: the
 * concepts of a previous nomina, or the concepts of the worker's category. The nomina overload
 * first prunes worker concepts with no positive devengo in that nomina (when not a paga). It then
 * routes each concept either to a matching paga extra in Ficha, where it only sets fixed or
 * prorated amounts, or back into ConceptosSalariales as a clave W concept. The category overload
 * swaps each category concept in with an optional reduced amount and its associated concepts. It
 * then recomputes the antigüedad concept through AntiguedadHelper for the FechaInicio–FechaFin
 * period.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.Tracing;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// aqui se implementa lo que es comun para el calculo de trabajadores, nominas y pagas
    /// </summary>
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Pepgrams

        #region Public properties

        #endregion


        #region Protected methods

        /// <summary>
        /// reemplaza los conceptos salariales del trabajador con los de la nomina.
        /// </summary>
        /// <param name="conceptosSueldoAnterior"></param>
        /// <param name="porcentajeReduccionSalario"></param>
        private void ReemplazarConceptosSalariales(IList<ConceptoSalarialNomina> conceptosSueldoAnterior, decimal? porcentajeReduccionSalario, bool isPaga = false)
        {
            // A null list skips both the replacement loop and the final pruning pass, leaving
            // ConceptosSalariales exactly as it was.
            if (conceptosSueldoAnterior != null)
            {
                // For pagas the pruning is skipped, so worker concepts absent from the nomina
                // survive a paga calculation.
                if (!isPaga)
                {
                    EliminarConceptosNoExistentes(conceptosSueldoAnterior);
                }

                foreach (var conceptoAReemplazar in conceptosSueldoAnterior)
                {
                    // Concepts with zero devengo are ignored entirely: they neither replace,
                    // remove nor create anything.
                    if (conceptoAReemplazar.Devengo == decimal.Zero)
                    {
                        continue;
                    }

                    var importe = conceptoAReemplazar.Devengo; //devengo recalculado por la importacion.

                    // Nomina codes are strings, so the master's numeric Codigo is compared through
                    // ToString; concepts without a master never match.
                    var conceptoSalarialTrabajador =
                        ConceptosSalariales.FirstOrDefault(
                            x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoAReemplazar.Codigo);

                    // A code that matches a paga extra of the ficha takes the paga branch, and
                    // ConceptosSalariales is left untouched for that concept.
                    var pagaExtra =
                         Ficha.PagasExtra.Where(x => x.PagaExtraCentro.Codigo == conceptoAReemplazar.Codigo)
                            .FirstOrDefault();
                    if (pagaExtra != null)
                    {
                        // Only included entries count here; an excluded entry with the same code
                        // leaves the paga extra unchanged.
                        var conceptoIncluidoExcluido = ConceptosIncluidosExcluidos.Where(x => x.Codigo.ToString() == conceptoAReemplazar.Codigo && !x.IsExcluded()).FirstOrDefault();
                        if (conceptoIncluidoExcluido != null)
                        {
                            decimal? finalValue = null;
                            var porcentajeIncremento = conceptoIncluidoExcluido.GetPorcentajeIncremento();
                            // Without a positive increment the paga extra keeps its previous
                            // amounts and clave.
                            if (porcentajeIncremento != null && porcentajeIncremento.Value > decimal.Zero)
                            {
                                // The devengo is raised by the increment percentage, e.g. devengo
                                // 1000 with 10 gives 1000 × 1.10 = 1100.
                                finalValue = (conceptoAReemplazar.Devengo * (decimal.One + (porcentajeIncremento.Value / new decimal(100)))).Redondear();
                                if (porcentajeReduccionSalario.HasValue && porcentajeReduccionSalario > 0)
                                {
                                    // Here the amount is divided by the reduction fraction, so
                                    // with 50 the 1100 becomes 1100 × (100 / 50) = 2200.
                                    finalValue = (finalValue.Value * (new decimal(100) / porcentajeReduccionSalario.Value)).Redondear();
                                }

                                if (isPaga)
                                {
                                    // In a paga calculation the amount becomes a fixed importe
                                    // under clave K, and any prorated amount is cleared so only
                                    // one of the two is set.
                                    pagaExtra.WithClaveCalculo(ClaveCalculo.K);
                                    pagaExtra.ImporteFijo = finalValue;
                                    pagaExtra.ImporteFijoProrrata = null;
                                }
                                else
                                {
                                    // Outside a paga the clave is cleared and the amount goes to
                                    // the prorated importe, with the fixed importe set to null.
                                    pagaExtra.WithClaveCalculo(null);
                                    pagaExtra.ImporteFijoProrrata = finalValue;
                                    pagaExtra.ImporteFijo = null;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (conceptoSalarialTrabajador != null)
                        {
                            // The existing concept is removed first so the rebuilt one below does
                            // not sit beside it with the same code.
                            ConceptosSalariales.Remove(conceptoSalarialTrabajador);
                        }

                        var conceptoIncluidoExcluido =
                           ConceptosIncluidosExcluidos.Where(
                               x => x.Codigo.ToString() == conceptoAReemplazar.Codigo && !x.IsExcluded()).FirstOrDefault();

                        //si el concepto salarial esta marcado como incluido y el trabajador tiene un concepto salarial que se la va a sustutituir,
                        // debemos incrementar el importe del concepto salarial con el incentivo de ese concepto..
                        if (conceptoIncluidoExcluido != null)
                        {
                            // The same increment rule as in the paga branch applies, but no
                            // reduction percentage is applied to this importe.
                            var porcentajeInc = conceptoIncluidoExcluido.GetPorcentajeIncremento();
                            if (porcentajeInc != null && porcentajeInc.Value > decimal.Zero)
                            {
                                importe =
                                    (conceptoAReemplazar.Devengo * (decimal.One + (porcentajeInc.Value / new decimal(100)))).Redondear();
                            }

                        }

                        if (conceptoSalarialTrabajador != null || conceptoSalarialTrabajador == null || AbonarConceptosSalarialesNoExistentesConAnterioridad)
                        {

                            // The master comes from the worker's previous concept when there was
                            // one, otherwise from the included entry; when both are missing, the
                            // code is dropped and nothing is added.
                            var conceptoSalarial = conceptoSalarialTrabajador != null
                                ? conceptoSalarialTrabajador.ConceptoSalarialMaestro
                                : conceptoIncluidoExcluido;

                            if (conceptoSalarial != null)
                            {

                                // An empty description on the master object is filled from the
                                // nomina concept, which changes that shared master instance, not
                                // only the new concept.
                                if (String.IsNullOrEmpty(conceptoSalarial.Descripcion))
                                {
                                    conceptoSalarial.Descripcion = conceptoAReemplazar.Descripcion;
                                }

                                // The new concept always uses clave W with the devengo-based
                                // importe, no reduced amount and no formula, and takes other
                                // characteristics from the removed concept through
                                // CopiarCaracteristicas.
                                var nuevoConceptoSalarial = TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoSalarial,
                                    ClaveCalculoConceptoSalarial.W, importe, null, null).CopiarCaracteristicas(conceptoSalarialTrabajador, false);
                                ConceptosSalariales.Add(
                                    nuevoConceptoSalarial);
                            }
                        }
                    }
                }
            }


            //borramos los conceptos salariales que no estaban ya en la nomina, solo en caso de estar volados los conceptos salariales.
            if (!isPaga && conceptosSueldoAnterior != null)
            {
                // Unlike the earlier pruning, this pass keeps a concept if its code appears in the
                // nomina at all, whatever its devengo. Removals are gathered first and applied
                // afterwards so ConceptosSalariales is not changed while it is being enumerated.
                IList<ConceptoSalarialTrabajador> conceptosSalarialesATrabajadorAEliminar = new List<ConceptoSalarialTrabajador>();
                foreach (var concepto in ConceptosSalariales)
                {
                    if (!conceptosSueldoAnterior.Any(x => x.Codigo == concepto.ConceptoSalarialMaestro.Codigo.ToString()))
                    {
                        conceptosSalarialesATrabajadorAEliminar.Add(concepto);
                    }
                }

                foreach (var concepto in conceptosSalarialesATrabajadorAEliminar)
                {
                    ConceptosSalariales.Remove(concepto);
                }
            }
        }

        /// <summary>
        /// borra los conceptos que no se encuentran en la nomina
        /// </summary>
        /// <param name="conceptosSueldoAnterior"></param>
        private void EliminarConceptosNoExistentes(IList<ConceptoSalarialNomina> conceptosSueldoAnterior)
        {
            // Keeps only worker concepts whose code matches a nomina concept with devengo above
            // zero; e.g. a nomina entry for code 5 with devengo 0 still removes the worker's
            // concept 5.
            IList<ConceptoSalarialTrabajador> conceptosSalarialesATrabajadorAEliminar = new List<ConceptoSalarialTrabajador>();
            foreach (var concepto in ConceptosSalariales)
            {
                if (!conceptosSueldoAnterior.Where(x => x.Devengo > decimal.Zero).Any(x => x.Codigo == concepto.ConceptoSalarialMaestro.Codigo.ToString()))
                {
                    conceptosSalarialesATrabajadorAEliminar.Add(concepto);
                }
            }

            if (conceptosSalarialesATrabajadorAEliminar != null && conceptosSalarialesATrabajadorAEliminar.Count > 0)
            {
                foreach (var item in conceptosSalarialesATrabajadorAEliminar)
                {
                    ConceptosSalariales.Remove(item);
                }
            }
        }

        /// <summary>
        /// reemplaza los conceptos salariales del trabajador con los de la categoria. 
        /// </summary>
        /// <param name="conceptosCategoria"></param>
        /// <param name="datosAntiguedad"></param>
        /// <param name="porcentajeReduccionSalario"></param>
        private void ReemplazarConceptosSalariales(IList<ConceptoSalarialCategoria> conceptosCategoria, DatosAntiguedad datosAntiguedad, decimal? porcentajeReduccionSalario)
        {
            // Category concepts are matched by the master's numeric Codigo directly, with no
            // string conversion as in the nomina overload.
            foreach (var conceptoAReemplazar in conceptosCategoria)
            {
                var conceptoSalarialTrabajador =
                        ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo == conceptoAReemplazar.ConceptoSalarial.Codigo);


                if ((conceptoSalarialTrabajador != null))
                {
                    // The old concept is removed unconditionally; whether a replacement is added
                    // depends on the check below.
                    ConceptosSalariales.Remove(conceptoSalarialTrabajador);
                }


                // A category concept the worker did not already have is only added when
                // AbonarConceptosSalarialesNoExistentesConAnterioridad is set.
                if (conceptoSalarialTrabajador != null || AbonarConceptosSalarialesNoExistentesConAnterioridad)
                {
                    decimal? importeConceptoReducido = null;
                    // The reduction does not apply to claves P, H, L, LF, LFN, PG, HM and EX; for
                    // those the reduced importe stays null.
                    if (porcentajeReduccionSalario != null && porcentajeReduccionSalario > 0 && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.P
                        && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.H && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.L
                        && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.LF && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.LFN
                        && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.PG && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.HM && conceptoAReemplazar.ClaveCalculo != ClaveCalculoConceptoSalarial.EX)
                    {
                        // Here the importe is multiplied by the percentage, e.g. importe 1200 with
                        // 50 gives 1200 × 0.50 = 600, while the full importe is still passed to
                        // the factory alongside it.
                        importeConceptoReducido = Decimal.Multiply(conceptoAReemplazar.Importe, (porcentajeReduccionSalario.Value / 100)).Redondear();
                    }

                    // The category supplies clave, importe, reduced importe and formula, and the
                    // rest is copied from the removed worker concept.
                    var nuevoConceptoTrabajador =
                        TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoAReemplazar.ConceptoSalarial,
                            conceptoAReemplazar.ClaveCalculo, conceptoAReemplazar.Importe, importeConceptoReducido, conceptoAReemplazar.Formula).CopiarCaracteristicas(
                                conceptoSalarialTrabajador, false);

                    // BrutoNetoTrabajador is carried over from the previous concept, or null for a
                    // newly added one.
                    nuevoConceptoTrabajador.BrutoNetoTrabajador = conceptoSalarialTrabajador != null
                        ? conceptoSalarialTrabajador.BrutoNetoTrabajador
                        : null;


                    // Formula is assigned after creation, so the worker's previous formula wins,
                    // or null when there was none, replacing the category formula given to the
                    // factory.
                    nuevoConceptoTrabajador.Formula = conceptoSalarialTrabajador != null ? conceptoSalarialTrabajador.Formula : null;


                    // Each associated concept gets its own reduced amount under the same clave
                    // exclusions and is attached as a child of the new concept.
                    if (conceptoAReemplazar.ConceptosAsociados != null && conceptoAReemplazar.ConceptosAsociados.Count > 0)
                    {
                        foreach (var conceptoAsociado in conceptoAReemplazar.ConceptosAsociados)
                        {
                            decimal? importeConceptoAsociadoReducido = null;
                            if (porcentajeReduccionSalario != null && porcentajeReduccionSalario > 0 && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.P
                                && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.H && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.L
                                && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.LF && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.LFN
                                && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.PG
                                && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.HM && conceptoAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.EX)
                            {
                                importeConceptoAsociadoReducido =
                                    Decimal.Multiply(conceptoAsociado.Importe, (porcentajeReduccionSalario.Value / 100)).
                                        Redondear();
                            }

                            // Associated concepts are built only from category data; no
                            // characteristics are copied from any earlier worker concept.
                            var nuevoConceptoSalarialAsociado = TrabajadorFactory.CreateConceptoSalarialTrabajador(
                                conceptoAsociado.ConceptoSalarial, conceptoAsociado.ClaveCalculo,
                                conceptoAsociado.Importe, importeConceptoAsociadoReducido,
                                conceptoAsociado.Formula);
                            nuevoConceptoTrabajador.AddConceptoAsociado(nuevoConceptoSalarialAsociado);
                        }
                    }
                    ConceptosSalariales.Add(nuevoConceptoTrabajador);
                }
            }

            // The lookup runs after the replacement loop, so it can find either a concept just
            // built from the category or one the worker already had.
            var conceptoAntiguedad =
                    ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == (ConceptosNominaEnum.Antiguedad).GetIntValue());

            #region Calculo de la antiguedad

            // Antigüedad is recomputed only when both the concept and its data are present;
            // otherwise the existing concept stays as it is.
            if (conceptoAntiguedad != null && datosAntiguedad != null)
            {
                ConceptoSalarialTrabajador nuevoConceptoTrabajador = null;

                var antiguedadHelper = new AntiguedadHelper(RepositoryFactory);

                // The helper computes the amount for this ficha over the period FechaInicio to
                // FechaFin, using the given antigüedad data.
                var resultadoCalculo = antiguedadHelper.CalculateAntiguedad(Ficha.Id, FechaInicio, FechaFin, datosAntiguedad);

                // A null result or one with no positive importe leaves the new concept null, so
                // the old antigüedad concept is still removed below and the worker ends up without
                // one.
                if (resultadoCalculo != null && resultadoCalculo.Importe > decimal.Zero)
                {
                    // Clave and importe come from the calculation result, while the master and
                    // formula come from the existing antigüedad concept.
                    nuevoConceptoTrabajador =
                        TrabajadorFactory.CreateConceptoSalarialTrabajador(
                            conceptoAntiguedad.ConceptoSalarialMaestro, resultadoCalculo.ClaveCalculoConceptoSalarial,
                            resultadoCalculo.Importe, null,
                            conceptoAntiguedad.Formula).CopiarCaracteristicas(conceptoAntiguedad, false);

                    // The exclusion test uses the clave of the existing antigüedad concept, not
                    // the clave returned by the calculation.
                    if (porcentajeReduccionSalario != null && porcentajeReduccionSalario > 0 &&
                        conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.P
                        && conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.H &&
                        conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.L
                        && conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.LF &&
                        conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.LFN
                        && conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.PG &&
                        conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.HM && conceptoAntiguedad.ClaveCalculo != ClaveCalculoConceptoSalarial.EX)
                    {
                        // The reduction goes through AplicarReduccionTParcial on the new concept
                        // instead of the factory's reduced-amount argument used above.
                        nuevoConceptoTrabajador.AplicarReduccionTParcial(porcentajeReduccionSalario.Value, false);
                    }


                    // Associated concepts from the calculation result are reduced under the same
                    // clave exclusions and attached to the new antigüedad concept.
                    if (resultadoCalculo.ConceptosAsociados != null)
                    {
                        foreach (var conceptoSalarialAsociado in resultadoCalculo.ConceptosAsociados)
                        {
                            decimal? importeConceptoAsociadoReducido = null;
                            if (porcentajeReduccionSalario != null && porcentajeReduccionSalario > 0 && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.P
                                && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.H && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.L
                                && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.LF && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.LFN
                                && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.PG
                                && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.HM && conceptoSalarialAsociado.ClaveCalculo != ClaveCalculoConceptoSalarial.EX)
                            {
                                importeConceptoAsociadoReducido =
                                    Decimal.Multiply(conceptoSalarialAsociado.Importe, (porcentajeReduccionSalario.Value / 100)).
                                        Redondear();
                            }

                            var nuevoConceptoSalarialAsociado = TrabajadorFactory.CreateConceptoSalarialTrabajador(
                                conceptoSalarialAsociado.ConceptoSalarialMaestro, conceptoSalarialAsociado.ClaveCalculo,
                                conceptoSalarialAsociado.Importe, importeConceptoAsociadoReducido,
                                conceptoSalarialAsociado.Formula);
                            nuevoConceptoTrabajador.AddConceptoAsociado(nuevoConceptoSalarialAsociado);
                        }
                    }
                }

                // The new concept is added before the old one is removed, and because they are
                // distinct objects the removal targets only the previous antigüedad concept.
                if (nuevoConceptoTrabajador != null)
                {
                    ConceptosSalariales.Add(nuevoConceptoTrabajador);
                }
                ConceptosSalariales.Remove(conceptoAntiguedad);
            }

            #endregion
        }
        #endregion
        #endregion
    }
}
