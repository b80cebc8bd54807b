/*
 * Extends Sueldo with two dates and a Motivo, and recomputes its totals from the salary concepts
 * in the inherited Conceptos collection. ConceptosSalariales and AportacionesEmpresa filter that
 * collection by runtime type into a new list on every read, so changes to a returned list do not
 * reach Conceptos. BonificarConcepto finds a concept by code, asks it for a bonification line and
 * registers that line with the given BonificacionNomina.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class ReciboFiniquito : Sueldo 
    {
        public DateTime FechaAlta { get; set; }

        public DateTime FechaBaja { get; set; }

        public string Motivo { get; set; }

        public override void Actualizar()
        {
            // A non-deduction concept counts as devengo minus deducción. For example, Devengo 1000
            // with Deduccion 50 adds 950. The zero filter only skips rows that would add nothing.
            TotalDevengos = ConceptosSalariales
                                .Where(x => x.Devengo != 0 || x.Deduccion != 0)
                                .Where(x => !x.EsDeduccion)
                                .Sum(x => -1 * x.Deduccion + x.Devengo);

            // A deduction concept adds deducción minus devengo, so an amount returned on a
            // deduction lowers the total. The net is earnings minus deductions, for example 950 −
            // 150 = 800.
            TotalDeducciones = ConceptosSalariales
                                    .Where(x => x.EsDeduccion)
                                    .Sum(x => x.Deduccion - x.Devengo);

            LiquidoPercibir = TotalDevengos - TotalDeducciones;
        }

        /// <summary>
        /// Rebuilt by walking Conceptos on every access, and Actualizar reads it twice. An unset
        /// Conceptos yields an empty list, not null.
        /// </summary>
        public IList<ConceptoSalarialNomina> ConceptosSalariales
        {
            get
            {
                var conceptosSalariales = new List<ConceptoSalarialNomina>();
                if (Conceptos == null)
                {
                    return conceptosSalariales;
                }
                foreach (var entity in this.Conceptos)
                {
                    var current = entity as ConceptoSalarialNomina;
                    if (current != null)
                    {
                        conceptosSalariales.Add(current);
                    }
                }
                return conceptosSalariales;
            }
        }

        /// <summary>
        /// Same type filter as ConceptosSalariales, for ConceptoAportacionEmpresa items. It also
        /// returns a new list on every read and an empty list when Conceptos is unset.
        /// </summary>
        public IList<ConceptoAportacionEmpresa> AportacionesEmpresa
        {
            get
            {
                var conceptosSalariales = new List<ConceptoAportacionEmpresa>();
                if (Conceptos == null)
                {
                    return conceptosSalariales;
                }
                foreach (var entity in this.Conceptos)
                {
                    var current = entity as ConceptoAportacionEmpresa;
                    if (current != null)
                    {
                        conceptosSalariales.Add(current);
                    }
                }
                return conceptosSalariales;
            }
        }

        /// <summary>
        /// Does nothing when no concept has the given code, or when the concept produces no line.
        /// Only a line that is actually produced is added to bonificacionNomina.
        /// </summary>
        internal void BonificarConcepto(decimal proporcion, decimal porcentaje, string codigoConcepto,
        BonificacionNomina bonificacionNomina, Bonificacion bonificacion, CalculoNominaBase calculoNominaBase,
        decimal cuotaBonificacion, decimal? cuota)
        {
            // The first concept with a matching code wins, so duplicate codes leave later concepts
            // unbonified.
            var concepto = Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);
            if (concepto == null)
            {
                return;
            }
            var linea = concepto.AnyadirBonificacion(proporcion, porcentaje, calculoNominaBase, cuotaBonificacion, cuota,
                                          bonificacion, false);
            if (linea != null)
            {
                bonificacionNomina.AnyadirLineaBonificacion(linea);
            }
        }
    }   
}
