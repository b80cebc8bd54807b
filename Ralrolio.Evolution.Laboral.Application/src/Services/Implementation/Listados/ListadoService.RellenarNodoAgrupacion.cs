/*
 * Accumulates head counts by sex and gross pay totals for one grouping of payslips (Sueldo) into a
 * NodoDesgregacionSexoDto. RellenarNodoAgrupacion walks each Sueldo and counts its worker once,
 * using the caller's list of ids already added. It keeps only the ConceptoSalarialNomina items of
 * each payslip, through GetConceptosSalarialesByConceptos, and sorts each one into salary,
 * salaried complement or non-salaried complement by matching its code against the collective
 * agreement of the worker's file. Each amount is scaled by a coefficient taken from the file's
 * salary reduction percentage or part-time coefficient, unless
 * EstaConceptoSalarialExcluidoReduccionSalarial reports the concept as excluded. The id list is
 * changed in place, so the instance the caller passes decides which workers are already counted.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;


#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// The listado service.
    /// </summary>
    public partial class ListadoService :  IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Rellenars the nodo agrupacion.
        /// </summary>
        /// <param name="nodo">The node.</param>
        /// <param name="codigosConceptosNoIncluir">The codigos conceptos no incluir.</param>
        /// <param name="sueldosByAgrupacion">The sueldos by agrupacion.</param>
        /// <param name="agrupacionNodo">The agrupacion node.</param>
        /// <param name="idsTrabajadoresAnyadidos">The ids trabajadores anyadidos.</param>
        private void RellenarNodoAgrupacion(ListadoDesgregacionSexoDto nodo, IList<string> codigosConceptosNoIncluir,
                                                    KeyValuePair<string, List<Sueldo>> sueldosByAgrupacion,
                                                     NodoDesgregacionSexoDto agrupacionNodo, IList<int> idsTrabajadoresAnyadidos)
        {
            // Declared once outside the loop and reassigned for every payslip or concept; no value
            // carries over, because each is set again before it is read.
            IList<ConceptoSalarialNomina> conceptosSalariales;

            ConceptoSalarialConvenio conceptoConvenio;

            ConceptoSalarialTrabajador conceptoTrabajador;

            decimal coeficienteDesvinculacion;

            // Totals are added per payslip, so two payslips of the same worker in one grouping
            // both add to the sums, even though the worker is counted only once.
            foreach (Sueldo sueldo in sueldosByAgrupacion.Value)
            {
                #region Añadimos número de trabajadores

                // The id list is shared with the caller and grows here, so a worker already added
                // by an earlier payslip, or by an earlier call given the same list, is not counted
                // again.
                if (!idsTrabajadoresAnyadidos.Contains(sueldo.Trabajador.Id))
                {
                    // A worker whose sex has no value, or is neither Hombre nor Mujer, is counted
                    // in neither total but is still marked as added below.
                    if (sueldo.Ficha.DatosIdentificacion.Sexo.HasValue && sueldo.Ficha.DatosIdentificacion.Sexo.Value == TipoSexo.Hombre)
                        agrupacionNodo.NumeroHombres++;
                    else if (sueldo.Ficha.DatosIdentificacion.Sexo.HasValue && sueldo.Ficha.DatosIdentificacion.Sexo.Value == TipoSexo.Mujer)
                        agrupacionNodo.NumeroMujeres++;

                    // Added after the sex check so that later payslips of this worker skip
                    // counting whatever the sex was.
                    idsTrabajadoresAnyadidos.Add(sueldo.Trabajador.Id);
                }
                #endregion

                // This call never returns null; it returns an empty list when the payslip has no
                // concepts, and then the loops below do nothing.
                conceptosSalariales = GetConceptosSalarialesByConceptos(sueldo.Conceptos);
                
                // Trabajadores masculino
                if (sueldo.Ficha.DatosIdentificacion.Sexo.HasValue && sueldo.Ficha.DatosIdentificacion.Sexo.Value == TipoSexo.Hombre && conceptosSalariales != null)
                {    
                    #region Añadimos salario bruto Hombre
                    foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                    {
                        // Concepts whose code is in the exclusion list add nothing to any total.
                        if (codigosConceptosNoIncluir.Contains(conceptoSalarial.Codigo))
                            continue;

                        // Agreement codes are compared as strings against the payslip concept
                        // code, and only the first match is used; no match leaves conceptoConvenio
                        // null.
                        conceptoConvenio = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales
                                                            .Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();

                        // The worker-level concept, if present, takes precedence over the
                        // agreement in deciding whether the reduction applies.
                        conceptoTrabajador = sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                                                           .Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();

                        // se calcula el coeficiente de tiempo de desvinculación
                        coeficienteDesvinculacion = 1;
                        // en caso de no estar excluido reducción salarial
                        if (sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue 
                            && !EstaConceptoSalarialExcluidoReduccionSalarial(conceptoTrabajador, conceptoConvenio)
                            && sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value != 0)
                        {
                            // The coefficient scales the amount up by the inverse of the
                            // percentage, for example a reduction percentage of 50 gives 100 / 50
                            // = 2, so an accrued 600 is summed as 1200. A zero percentage is
                            // skipped, which avoids dividing by zero and leaves the coefficient at
                            // 1.
                            coeficienteDesvinculacion = 100 / sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value;
                        }
                        // en caso de haber indicado CoeficienteTiempoParcial en la ficha SIMPRE SE DEBE CALCULAR, aunque no se indique en reducción salarial
                        // en caso de no estar excluido reducción salarial                        
                        if (!sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue &&
                             !EstaConceptoSalarialExcluidoReduccionSalarial(conceptoTrabajador, conceptoConvenio) &&
                             sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue && sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value != 0)
                        {
                            // Reached only when no reduction percentage is set at all, so a
                            // percentage of zero blocks this branch too. The part-time value is
                            // read on a per-thousand scale, for example 500 gives 1000 / 500 = 2.
                            coeficienteDesvinculacion = 1000 / sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value;   
                        }

                        // The three branches all require a matching agreement concept; a concept
                        // with no agreement match is not added to any male total.
                        if (conceptoConvenio != null && conceptoConvenio.ComplementoSalarial)
                        {
                            agrupacionNodo.ComplementosSalarialesHombre += conceptoSalarial.Devengo * coeficienteDesvinculacion;
                        }
                        else if (conceptoConvenio != null && conceptoConvenio.ComplementoNoSalarial)
                        {
                            agrupacionNodo.ComplementosNoSalarialesHombre += conceptoSalarial.Devengo * coeficienteDesvinculacion;
                        }
                        else if (conceptoConvenio != null && !conceptoConvenio.ComplementoNoSalarial && !conceptoConvenio.ComplementoSalarial)
                        {
                            // A matched agreement concept flagged as neither kind of complement
                            // counts as base salary.
                            agrupacionNodo.SalariosHombre += conceptoSalarial.Devengo * coeficienteDesvinculacion;
                        }
                    }

                    #endregion
                }
                // Trabajadores femenino
                else if (sueldo.Ficha.DatosIdentificacion.Sexo.HasValue && sueldo.Ficha.DatosIdentificacion.Sexo.Value == TipoSexo.Mujer && conceptosSalariales != null)
                { 
                    #region Añadimos salario bruto Mujeres
                    // Mirrors the male loop, with the same exclusion, coefficient and
                    // classification rules, but adds into the female totals.
                    foreach (ConceptoSalarialNomina conceptoSalarial in conceptosSalariales)
                    {
                        if (codigosConceptosNoIncluir.Contains(conceptoSalarial.Codigo))
                            continue;

                        // Same string comparison of codes as in the male loop; only the first
                        // agreement match is used.
                        conceptoConvenio = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales
                                                            .Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();

                        conceptoTrabajador = sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                                                           .Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();

                        // se calcula el coeficiente de tiempo de desvinculación
                        coeficienteDesvinculacion = 1;
                        // en caso de no estar excluido reducción salarial
                        if (sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue
                            && !EstaConceptoSalarialExcluidoReduccionSalarial(conceptoTrabajador, conceptoConvenio)
                            && sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value != 0)
                        {
                            // Same scaling as for men, for example a percentage of 25 gives a
                            // coefficient of 4.
                            coeficienteDesvinculacion = 100 / sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value;
                        }
                        // en caso de haber indicado CoeficienteTiempoParcial en la ficha SIMPRE SE DEBE CALCULAR, aunque no se indique en reducción salarial
                        // en caso de no estar excluido reducción salarial                        
                        if (!sueldo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue &&
                             !EstaConceptoSalarialExcluidoReduccionSalarial(conceptoTrabajador, conceptoConvenio) &&
                             sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue && sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value != 0)
                        {
                            // As in the male loop, applies only when no reduction percentage
                            // exists and the part-time value is nonzero.
                            coeficienteDesvinculacion = 1000 / sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value;
                        }

                        // Concepts without an agreement match fall through every branch and are
                        // left out of the female totals.
                        if (conceptoConvenio != null && conceptoConvenio.ComplementoSalarial)
                        {
                            agrupacionNodo.ComplementosSalarialesMujer += conceptoSalarial.Devengo * coeficienteDesvinculacion;
                        }
                        else if (conceptoConvenio != null && conceptoConvenio.ComplementoNoSalarial)
                        {
                            agrupacionNodo.ComplementosNoSalarialesMujer += conceptoSalarial.Devengo * coeficienteDesvinculacion;

                        }
                        else if (conceptoConvenio != null && !conceptoConvenio.ComplementoNoSalarial && !conceptoConvenio.ComplementoSalarial)
                        {
                            agrupacionNodo.SalariosMujer += conceptoSalarial.Devengo * coeficienteDesvinculacion;
                        }
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Determines whether [is concepto salarial excluido reduccion salarial] [the specified desc concepto salarial].
        /// </summary>
        /// <param name="conceptoSalarialTrabajador">The concepto salarial trabajador.</param>
        /// <param name="conceptoConvenio">The concepto convenio.</param>
        /// <returns><c>true</c> if [is concepto salarial excluido reduccion salarial] [the specified desc concepto salarial]; otherwise, <c>false</c>.</returns>
        private bool EstaConceptoSalarialExcluidoReduccionSalarial(ConceptoSalarialTrabajador conceptoSalarialTrabajador, ConceptoSalarialConvenio conceptoConvenio)
        {
            // The worker's own setting is used whenever the worker has the concept, even if the
            // agreement says otherwise.
            if (conceptoSalarialTrabajador != null)
            {
                return conceptoSalarialTrabajador.ExcluidoReduccionSalarialTrabajadorOrCentro; 
            }
            else if (conceptoConvenio != null)
            {
                // A null agreement flag counts as not excluded.
                return conceptoConvenio.ExcluidoReduccionSalarial.HasValue && conceptoConvenio.ExcluidoReduccionSalarial.Value;
            }
            // With neither a worker nor an agreement concept, the concept is treated as subject to
            // the reduction, so the coefficient may still apply.
            return false;
        }

        /// <summary>
        /// Gets the conceptos salariales by conceptos.
        /// </summary>
        /// <param name="conceptos">The conceptos.</param>
        /// <returns>IList{ConceptoSalarialNomina}.</returns>
        public IList<ConceptoSalarialNomina> GetConceptosSalarialesByConceptos(IList<Concepto> conceptos)
        {
            // A new list is built on every call, so callers can rely on a non-null result and the
            // caller's list is never modified.
            var result = new List<ConceptoSalarialNomina>();
            if (conceptos == null)
            {
                return result;
            }
            else
            {
                ConceptoSalarialNomina conceptoSalarial;
                foreach (Concepto concepto in conceptos)
                {
                    // The safe cast drops every concept that is not a ConceptoSalarialNomina,
                    // along with null entries, and keeps the input order.
                    conceptoSalarial = concepto as ConceptoSalarialNomina;
                    if (conceptoSalarial != null)
                    {
                        result.Add(conceptoSalarial);
                    }
                }
                return result;
            }
        }
    }
}
