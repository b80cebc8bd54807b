using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Work-accident cover calculator for a settlement. Base and amount are summed from payslips,
    /// severance receipts, arrears and settlements. The amount is split according to the settlement
    /// type passed in.
    /// </summary>
    public class ITDeAccidentesDeTrabajoCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Passes null for the fourth source to the base class. Settlements and the settlement type
        /// are used only by this calculator.
        /// </summary>
        public ITDeAccidentesDeTrabajoCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, 
            IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, IQueryable<Liquidacion> liquidaciones,
            TipoDCLRLCEnum? tipoDCL)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, liquidaciones, tipoDCL) { }

        /// <summary>
        /// Returns the contribution base for the period. Each null or empty source contributes
        /// nothing, so with no sources the result is 0.
        /// </summary>
        public override decimal CalcularBase()
        {
            var basecuota = 0.0M;
            if (Nominas != null)
            {
                if (Nominas.Count() > 0)
                {
                    // Payslips and arrears use concept code 602. Severance receipts use 610.
                    var conceptosNomina = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionITEmpresa).ToString())));
                    if (conceptosNomina != null && conceptosNomina.Count() > 0)
                        basecuota += conceptosNomina.Sum(c => c.Base);

                    // Direct-payment bases are added on top of concept 602, including the
                    // training, maternity and paternity case. The flag passed as false is kept the
                    // same for arrears.
                    basecuota = basecuota + GetBCPPagoDirecto(Nominas, false) + GetBCPPagoDirectoFormacionMaternidadPaternidad(Nominas);
                }
            }
            if (Finiquitos != null)
            {
                if (Finiquitos.Count() > 0)
                {
                    var conceptosFiniquito = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas).ToString())));
                    if (conceptosFiniquito != null && conceptosFiniquito.Count() > 0)
                        basecuota += conceptosFiniquito.Sum(c => c.Base);
                }
            }
            if (Atrasos != null)
            {
                if (Atrasos.Count() > 0)
                {
                    // En atrasos sólo se computan los conceptos que afectan a los períodos regularizados
                    // Los efectos en liquidaciones o finiquitos se reflejan atrasos específicos para esos cálculos.
                    var conceptosAtrasos = Atrasos.SelectMany(n => n.AportacionesEmpresa
                                        .Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionITEmpresa).ToString())));
                    if (conceptosAtrasos != null && conceptosAtrasos.Count() > 0)
                        basecuota += conceptosAtrasos.Sum(c => c.Base);
                    basecuota += GetBCPPagoDirecto(Atrasos, false);
                }
            }

            if (Liquidaciones != null)
            {
                if (Liquidaciones.Count() > 0)
                {
                    // Counts a settlement tranche when its dates overlap the period in any way.
                    // For a period of 1–31 March, a tranche from 15 Feb to 10 Mar or one from 20
                    // Mar to 5 Apr both qualify. Safe wraps the summed BCP values. This sum is
                    // added to the value built up above.
                    basecuota += DecimalExtensions.Safe(Liquidaciones.SelectMany(y => y.Tramos.Where(x => (x.FechaInicio <= FechaInicio && x.FechaFin >= FechaInicio)
                                                || (x.FechaInicio >= FechaInicio && x.FechaInicio <= FechaFin)
                                                || (x.FechaFin >= FechaInicio && x.FechaFin <= FechaFin)
                                                || (x.FechaInicio <= FechaInicio && x.FechaFin >= FechaFin)
                                                )).Sum(x => x.BCP));
                }
            }

            return basecuota;
        }

        /// <summary>
        /// Returns the amount owed. Payslips, arrears and settlements go through GetCuota, so the
        /// settlement-type split applies to them. Severance receipts add their concept 610
        /// contribution unchanged.
        /// </summary>
        public override decimal CalcularImporte()
        {
            var importeCuota = 0.0M;
            // Nóminas y atrasos
            if (Nominas != null)
            {
                if (Nominas.Count() > 0)
                {
                    foreach (var nomina in Nominas)
                    {
                        importeCuota += GetCuota(nomina);
                    }
                }
            }

            if (Finiquitos != null)
            {
                if (Finiquitos.Count() > 0)
                {
                    //No se consideran los atrasos porque son conceptos de finiquitos que han sido
                    //saneados, es decir han sido imputados a los períodos regularizados
                    //y ya están recogidos a través de nóminas y atrasos
                    var conceptosFiniquito = Finiquitos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas).ToString())));
                    if (conceptosFiniquito != null && conceptosFiniquito.Count() > 0)
                        importeCuota += conceptosFiniquito.Sum(c => c.Aportacion);
                }
            }
            if (Atrasos != null)
            {
                if (Atrasos.Count() > 0)
                {
                    foreach (var atraso in Atrasos)
                    {
                        importeCuota += GetCuota(atraso);
                    }
                }
            }
            if (Liquidaciones != null)
            {
                if(Liquidaciones.Count() > 0)
                {
                    foreach (var liq in Liquidaciones)
                        importeCuota += GetCuota(liq);
                }
            }

            return importeCuota;
        }
        
        /// <summary>
        /// Reads the concept 602 contribution of one payslip, arrears entry or settlement. The
        /// branch is chosen from the compile-time type argument, not from the runtime type of the
        /// object. A record without concept 602 contributes 0.
        /// </summary>
        private decimal GetCuota<TSueldo>(TSueldo sueldo) where TSueldo : Sueldo
        {
            var importeCuota = 0.0M;
            IList<ConceptoAportacionEmpresa> conceptosAportacion = null;
            var importeEntregasADeduccion = 0.0M;
            // Nóminas, atrasos y liquidaciones
            if(typeof(TSueldo) == typeof(Nomina))
                conceptosAportacion = (sueldo as Nomina).AportacionesEmpresa;
            else if (typeof(TSueldo) == typeof(Atraso))
                conceptosAportacion = (sueldo as Atraso).AportacionesEmpresa;
            else if(typeof(TSueldo) == typeof(Liquidacion))
                conceptosAportacion = (sueldo as Liquidacion).AportacionesEmpresa;

            var conceptoNomina = conceptosAportacion.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionITEmpresa).ToString())).FirstOrDefault();
            if (conceptoNomina != default(ConceptoAportacionEmpresa))
            {
                var aportacion = conceptoNomina.Aportacion;

                // el importe de la cuota se calcula teniendo en cuenta el tipo de DCL sobre el que se está calculando
                // E1: DCL del complemento a cliente, E4: DCL del pagador delegado
                // si el tipo de DCL es el del pagador delegado, el importe de la cuota es el que corresponde a las entregas a cuenta (importe en SS de las entregas a cuenta)
                // en caso contrario, el importe de la cuota corresponde al total menos las entregas a cuenta.
                if (TipoDCL != null)
                {
                    // Only bonuses flagged as contribution exemptions count as payments on
                    // account. Their concept 602 lines are summed.
                    var entregas = ((Sueldo)sueldo).Bonificaciones.Where(c => c.ExoneracionCuotas == true);

                    if (entregas != null && entregas.Count() > 0)
                    {
                        foreach (var entrega in entregas)
                        {
                            var lineasEntrega = entrega.Lineas.ToList().Where(x => x.Concepto.Codigo == ((int)ConceptosNominaEnum.AportacionITEmpresa).ToString());
                            if(lineasEntrega != null && lineasEntrega.Count() > 0)
                            {
                                foreach (var lineaEntrega in lineasEntrega)
                                {
                                    importeEntregasADeduccion += lineaEntrega.Importe;
                                }
                            } 
                        }
                    }

                    // Example with a contribution of 100 and payments on account of 30. E1 gives
                    // 70, E4 gives 30, and a null settlement type keeps 100. Any other type also
                    // keeps 100.
                    if (TipoDCL == TipoDCLRLCEnum.E1)
                        aportacion-= importeEntregasADeduccion;
                    else if(TipoDCL == TipoDCLRLCEnum.E4)
                        aportacion = importeEntregasADeduccion;
                }
                

                importeCuota += aportacion;
            }
            return importeCuota;
        }
    }
}
