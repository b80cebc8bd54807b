/*
 * Computes the IRPF reduction for irregular income as 30% of the accrued amounts (Devengo) of
 * qualifying concepts. Calcular takes its concept list from CalculoNominaBase when one was given,
 * otherwise from the payroll's ficha, and keeps only concepts flagged both for irregularity
 * reduction and for IRPF taxation. It then sums the payroll lines whose Codigo matches each of
 * them. CalcularAtraso applies the same 30% to a single convenio concept within an Atraso. Both
 * return a Redondear-ed value, or null when the result is zero.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF 
{
    public class ReduccionesIrregulares : BaseCalculoAcumuladoIRPFValor    
    {
        public ReduccionesIrregulares(CalculoNominaBase calculoNominaBase)
        {
            this.CalculoNominaBase = calculoNominaBase;
        }

        #region Propiedades
        /// <summary>
        /// May be null; Calcular then falls back to the worker's concepts on the payroll's ficha.
        /// </summary>
        private CalculoNominaBase CalculoNominaBase { get; set; }
        #endregion

        #region Métodos
        /// <summary> 
        ///   Calcula el valor del Acumulado para las reducciones por irregularidad.
        /// </summary>
        /// <param name="nomina">La nómina para la que se quiere calcular el valor del acumulo..</param> 
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? resultado = null;
            // Todos los conceptos cuyos Tributación IRPF = Sí y Ref. Irregularidad = Sí.
            var conceptos = (this.CalculoNominaBase != null ? CalculoNominaBase.ConceptosSalariales : nomina.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador).Where(p => p.ReduccionesIrregularidadTrabajadorOrCentro && p.TributaIRPFTrabajadorOrCentro);

            // With no qualifying concepts, resultado stays null, and so does the return value.
            if (conceptos != null && conceptos.Count() > 0)
            {
                resultado = decimal.Zero;
                foreach (var conceptoTrabajador in conceptos)
                {
                    // De estos conceptos buscamos su importe en la nómina
                    var c = nomina.ConceptosSalariales.Where(x => x.Codigo == conceptoTrabajador.ConceptoSalarialMaestro.Codigo.ToString());
                    if (c != null && c.Count() > 0)
                    {
                        var devengos = c.Select(p => p.Devengo);
                        decimal b = decimal.Zero;
                        if (devengos != null)
                        {
                            b = devengos.Sum();
                        }
                        // Example: matching payroll lines with Devengo 1000 and 200 sum to 1200,
                        // adding 360 to the result.
                        resultado = resultado + (b * 0.3m);
                    }
                }
            }
            // Qualifying concepts that never appear on the payroll leave resultado at zero, which
            // is also returned as null.
            return (resultado != null && resultado != decimal.Zero ? resultado.Value.Redondear() : (decimal?)null);
        }

        /// <summary>
        /// Wraps the single bonus concept in a list and scans the atraso's concepts for lines whose
        /// Codigo equals its code; no match, or matches summing to zero, yields null.
        /// </summary>
        public decimal? CalcularAtraso(Atraso atraso, ConceptoSalarialConvenio conceptoBonusConvenio)
        {
            decimal? resultado = null;
            List<ConceptoSalarialConvenio> conceptos = new List<ConceptoSalarialConvenio>();
            conceptos.Add(conceptoBonusConvenio);
            decimal? value = decimal.Zero;
            resultado = value;

            foreach (var conceptoConvenioTrabajador in conceptos)
            {
                // De estos conceptos buscamos su importe en el atraso
                var c = atraso.ConceptosSalariales.Where(x => x.Codigo == conceptoConvenioTrabajador.Codigo.ToString());
                if (c != null && c.Count() > 0)
                {
                    var devengos = c.Select(p => p.Devengo);
                    decimal b = decimal.Zero;
                    if (devengos != null)
                    {
                        b = devengos.Sum();
                    }
                    resultado = resultado + (b * 0.3m);
                }
            }
            
            return (resultado != null && resultado != decimal.Zero ? resultado.Value.Redondear() : (decimal?)null);     
        }

        #endregion


    }
}
