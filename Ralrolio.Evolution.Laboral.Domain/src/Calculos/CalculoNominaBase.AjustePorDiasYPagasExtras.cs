/*
 * Adjusts a payroll's normalized contribution bases so that, together with the month's earlier
 * payrolls, they stay within the monthly caps. It also decides whether several contract records in
 * one month can be settled as a single monthly period, picks which workforce-regulation (ERE)
 * variation to apply, and builds extra-pay receipts. The methods share the calculation's state:
 * FichasDelMes, NominasDelMes, the Normalizada base properties, the cap values and the Nomina that
 * receives the receipts. The base-capping methods write the capped values straight back into those
 * properties, so the bases must already be computed when they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region De ajuste por dias

        /// <summary>
        /// Returns null when the list is null or empty. If some variation has a 100-quantity ERE
        /// day inside the period and some variation has a partial one (between 0 and 100
        /// exclusive), it returns the last full one found; otherwise it returns the list's last
        /// element whatever its content.
        /// </summary>
        private VariacionBase GetVariacionEREAAjustar(IList<VariacionDiaYHora> variacionesEREDelMes)
        {
            VariacionBase variacionEREAAjustar = null; 
            bool ExisteEreParcial = false;
            bool ExisteERECompleta = false;
            VariacionBase variacionERE100=null;
            if (variacionesEREDelMes != null && variacionesEREDelMes.Count > 0)
            {
                foreach (VariacionBase variacion in variacionesEREDelMes)
                {
                    // A variation counts as full only if it is of the ERE day type and at least
                    // one of its days falls between FechaInicio and FechaFin with quantity exactly
                    // 100.
                    if (variacion != null
                        && variacion is VariacionDiaYHora
                        && (variacion as VariacionDiaYHora).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                        && (variacion as VariacionDiaYHora).Dias != null && (variacion as VariacionDiaYHora).Dias.ToList().Any(x => x.Fecha.Between(this.FechaInicio, this.FechaFin) && x.Cantidad == 100))
                    {
                        ExisteERECompleta = true;
                        variacionERE100=variacion;
                    }
                    // Checked independently of the block above, so one variation holding both a
                    // 100 day and a partial day sets both flags by itself.
                    if (variacion != null
                        && variacion is VariacionDiaYHora
                        && (variacion as VariacionDiaYHora).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                        && (variacion as VariacionDiaYHora).Dias != null && (variacion as VariacionDiaYHora).Dias.ToList().Any(x => x.Fecha.Between(this.FechaInicio, this.FechaFin) && x.Cantidad<100 && x.Cantidad>0))
                    {
                        ExisteEreParcial = true;
                    }
                }
                if (ExisteEreParcial && ExisteERECompleta)
                {
                    variacionEREAAjustar = variacionERE100;
                }
                else
                {
                    // Example: with a partial ERE in the period but no full one, the last
                    // variation in the list is returned, even if it has no days in the period.
                    variacionEREAAjustar = variacionesEREDelMes[variacionesEREDelMes.Count - 1];
                }
            }
            return variacionEREAAjustar;
        }

        /// <summary>
        /// Answers true only for a monthly calculation whose first record starts on or before the
        /// first day of the month, where consecutive records join without gaps. A lone record must
        /// also have a period that begins on day 1. FichasDelMes must hold at least one record
        /// whose FechaAlta has a value, or the indexing and .Value throw.
        /// </summary>
        public bool EsFactibleAjustarPeriodoVariasFichasMismoMes()
        {
            bool ok = true;

            DateTime inicio = new DateTime(this.FechaInicio.Year, this.FechaInicio.Month, 1);
            DateTime fin = inicio.AddMonths(1).AddDays(-1).EndOfDay();

            // A first record starting after the 1st means the month is not fully covered from its
            // start, so no month-wide adjustment is made.
            if (FichasDelMes[0].DatosContrato.FechaAlta.Value>inicio || this.TipoCalculoNomina !=TipoCalculoNominaEnum.Mensual)
            {
                ok = false;
            }
            // Short-circuits, so the pairwise check runs only while ok is still true.
            ok = ok && EsFactibleAjustarCalculoVariasFichasMismoMes();
            if (ok && fichasDelMes.Count == 1)
            {
                // With one record, the period must start on day 1 and its end day must equal what
                // TotalDays returns for the FechaInicio–FechaFin span.
                if(this.FechaInicio.Day!=1 || this.FechaFin.Day!=this.FechaInicio.TotalDays(this.FechaFin))
                {
                    ok=false;
                }
            }
            return ok;
        }

        /// <summary>
        /// Compares each record with the next one. A pair is checked only when the earlier record
        /// has a FechaBaja and the later one a FechaAlta; pairs lacking either date pass unchecked.
        /// The loop stops at the first failing pair.
        /// </summary>
        private bool EsFactibleAjustarCalculoVariasFichasMismoMes()
        {
            bool ok = true;
            for (var i = 0; i < FichasDelMes.Count && ok; i++)
            {
                if (ok && i + 1 < FichasDelMes.Count)
                {
                    if(FichasDelMes[i].DatosContrato.FechaBaja.HasValue)
                    {
                        if(FichasDelMes[i+1].DatosContrato.FechaAlta.HasValue)
                        {
                            if(FichasDelMes[i].GetTipoCalculo()!=FichasDelMes[i+1].GetTipoCalculo())
                            {
                                ok=false;
                            }
                            
                            // Both sides are taken to end of day, so only the dates matter.
                            // Example: baja on the 15th with alta on the 16th passes, while alta
                            // on the 17th fails.
                            if(FichasDelMes[i].DatosContrato.FechaBaja.Value.AddDays(1).EndOfDay()!=FichasDelMes[i+1].DatosContrato.FechaAlta.Value.EndOfDay())
                            {
                                ok=false;
                            }

                            // Both records must agree on the unpaid-internship flag and on the
                            // paid-internship flag.
                            if(FichasDelMes[i].AplicaTrabajadorPracticasNoRemuneradas()!=FichasDelMes[i+1].AplicaTrabajadorPracticasNoRemuneradas() ||
                               FichasDelMes[i].AplicaTrabajadorPracticasRemuneradas()!=FichasDelMes[i+1].AplicaTrabajadorPracticasRemuneradas()
                                )
                            {
                                ok=false;
                            }
                        }                        
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// With a single record, BCCNormalizada is only clipped to LimiteGrupoTarifa.MaximoMes.
        /// With several records, it is reduced to the room the month's earlier payrolls leave under
        /// that maximum, but only when AjustarPeriodo() is true or the calculation is under the
        /// artists' regime. When FichasDelMes is null or empty, nothing changes.
        /// </summary>
        private void AjustarBCCNormalizada()
        {
            decimal bcc = 0;            
            bool poraplicarAjustes = true;
            // A present LimiteGrupoTarifa is assumed to have MaximoMes set, since .Value is read
            // directly.
            if (FichasDelMes != null && FichasDelMes.Count == 1)
            {
                if (LimiteGrupoTarifa != null)
                {
                    if (BCCNormalizada > LimiteGrupoTarifa.MaximoMes.Value)
                    {
                        BCCNormalizada = LimiteGrupoTarifa.MaximoMes.Value;
                    }
                }
                poraplicarAjustes = false;
            }

            if (poraplicarAjustes && FichasDelMes != null && FichasDelMes.Count > 1)
            {
                // AjustarPeriodo() is always called here. The artists' regime flag is only
                // consulted when it returns false.
                poraplicarAjustes = AjustarPeriodo() || this.EsCalculoRegimenArtistas;
                if (poraplicarAjustes && NominasDelMes != null && NominasDelMes.Count > 0 && LimiteGrupoTarifa != null)
                {
                    bcc = NominasDelMes.Sum(x => x.BCC);                    
                    // If the earlier payrolls already reach or exceed the maximum, the current
                    // base is zero.
                    if (bcc >= LimiteGrupoTarifa.MaximoMes.Value)
                    {
                        BCCNormalizada = 0;
                        return;
                    }
                    else if (bcc + BCCNormalizada > LimiteGrupoTarifa.MaximoMes.Value)
                    {
                        // Example: maximum 4000, earlier BCC sum 3000, current 1500; 4500 exceeds
                        // 4000, so the current base becomes 1000.
                        BCCNormalizada = LimiteGrupoTarifa.MaximoMes.Value - bcc;
                    }                    
                }
            }
        }

        /// <summary>
        /// Applies the same capping as the BCC method to four bases (BCP, unemployment, vocational
        /// training and Fogasa), all against LimiteMaximoMensualBAT. A single record only clips
        /// each base. With several records, each base is cut to the room left by the earlier
        /// payrolls' matching bases. Every step requires PorcentajesCotizacion to be non-null.
        /// </summary>
        private void AjustarBCPNormalizada()
        {
            decimal bccp = 0;
            decimal desempleo = 0;
            decimal fp = 0;
            decimal fg = 0;
            bool poraplicarAjustes = true;

            if (FichasDelMes != null && FichasDelMes.Count == 1)
            {
                // limitamos las bases a los maximos del regimen o al maximo en el caso de regimenes sin topes
                if (PorcentajesCotizacion != null && BCPNormalizada > this.LimiteMaximoMensualBAT)
                {
                    BCPNormalizada = this.LimiteMaximoMensualBAT;
                }

                if (PorcentajesCotizacion != null && BaseDesempleoNormalizada > this.LimiteMaximoMensualBAT)
                {
                    BaseDesempleoNormalizada = this.LimiteMaximoMensualBAT;
                }

                if (PorcentajesCotizacion != null && BaseFormacionProfesionalNormalizada > this.LimiteMaximoMensualBAT)
                {
                    BaseFormacionProfesionalNormalizada = this.LimiteMaximoMensualBAT;
                }
                if (PorcentajesCotizacion != null && BaseFogasaNormalizada > this.LimiteMaximoMensualBAT)
                {
                    BaseFogasaNormalizada = this.LimiteMaximoMensualBAT;
                }

                poraplicarAjustes = false;
            }

            if (poraplicarAjustes && FichasDelMes != null && FichasDelMes.Count > 1)
            {
                DateTime inicio = new DateTime(this.FechaInicio.Year, this.FechaInicio.Month, 1);
                DateTime fin = inicio.AddMonths(1).AddDays(-1).EndOfDay();

                // Unlike the BCC method, this skips the multi-record adjustment when the first
                // record starts after the 1st, unless the calculation is under the artists'
                // regime.
                if (FichasDelMes[0].DatosContrato.FechaAlta.Value > inicio && !this.EsCalculoRegimenArtistas)//SON FICHAS MISMO MES
                {
                    poraplicarAjustes = false;
                }
                else 
                {
                    poraplicarAjustes = AjustarPeriodo() || this.EsCalculoRegimenArtistas;
                }

                if (poraplicarAjustes && NominasDelMes != null && NominasDelMes.Count > 0 && PorcentajesCotizacion != null)
                {
                    // Each of the four bases is compared separately with its own earlier total.
                    // Reaching the cap zeroes a base, and passing it trims the base to the
                    // difference.
                    bccp = NominasDelMes.Sum(x => x.BCP);
                    if (PorcentajesCotizacion != null && bccp >= LimiteMaximoMensualBAT)
                    {
                        BCPNormalizada = 0;
                    }
                    else if (bccp + BCPNormalizada > LimiteMaximoMensualBAT)
                    {
                        BCPNormalizada = LimiteMaximoMensualBAT - bccp;
                    }

                    // The earlier unemployment total is the sum of the Base of employer
                    // contributions coded 604 across the month's payrolls. 605 and 606 below feed
                    // the training and Fogasa totals in the same way.
                    desempleo = this.nominasDelMes.SelectMany(n => n.AportacionesEmpresa).Where(a => a.Codigo == "604").Sum(x => x.Base);
                    if (desempleo >= LimiteMaximoMensualBAT)
                    {
                        BaseDesempleoNormalizada = 0;
                    }
                    else if (desempleo + BaseDesempleoNormalizada > LimiteMaximoMensualBAT)
                    {
                        // Example: limit 4500, earlier code-604 bases 4000, current 800; 4800
                        // exceeds 4500, so the base becomes 500.
                        BaseDesempleoNormalizada = LimiteMaximoMensualBAT - desempleo;
                    }

                    fp = this.nominasDelMes.SelectMany(n => n.AportacionesEmpresa).Where(a => a.Codigo == "605").Sum(x => x.Base);
                    if (fp >= LimiteMaximoMensualBAT)
                    {
                        BaseFormacionProfesionalNormalizada = 0;
                    }
                    else if (fp + BaseFormacionProfesionalNormalizada > LimiteMaximoMensualBAT)
                    {
                        BaseFormacionProfesionalNormalizada = LimiteMaximoMensualBAT - fp;
                    }

                    fg = this.nominasDelMes.SelectMany(n => n.AportacionesEmpresa).Where(a => a.Codigo == "606").Sum(x => x.Base);
                    if (fg >= LimiteMaximoMensualBAT)
                    {
                        BaseFogasaNormalizada = 0;
                        return;
                    }
                    else if (fg + BaseFogasaNormalizada > LimiteMaximoMensualBAT)
                    {
                        BaseFogasaNormalizada = LimiteMaximoMensualBAT - fg;
                    }
                }
            }
        }
        
        #endregion
        
        #region De las pagas extras

        /// <summary>
        /// Builds an extra-pay receipt and adds it to Nomina. When a receipt for the same pay code
        /// was already calculated, its amounts, days, date and associated concepts are reused, and
        /// the importe and dias arguments are ignored. Otherwise it builds one from pagaExtra and
        /// the arguments. In both cases the caller's conceptosAsociados list may be modified. It
        /// throws ArgumentNullException when pagaExtra is null.
        /// </summary>
        private void CrearReciboPagaExtra(PagaExtra pagaExtra, decimal importe, decimal dias, DistribucionPagasExtra tipoDistribucion, TipoImpresionPagaExtraEnum reciboSeparado, IList<Concepto> conceptosAsociados)
        {
            if (pagaExtra == null)
            {
                throw new ArgumentNullException("pagaExtra");
            }
            ReciboPagaExtra rpe = null;
            // Si existe la paga prorrateada ya calculada se añaden sus conceptos al recibo abonado
            if (PagasExtrasCalculadas != null && PagasExtrasCalculadas.Count > 0 &&
                PagasExtrasCalculadas.Any(x=>x.CodigoPagaExtra==pagaExtra.Codigo))
            {
                // Only the first calculated receipt with this code is used when there are
                // duplicates.
                rpe = PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == pagaExtra.Codigo).FirstOrDefault();

                string codigoConceptoDctoPagaExtra = rpe.GetCodigoConceptoDtoPagaExtra();

                decimal cantidadPagaExtra = 0;
                // The amount carried over is the deduction of the receipt's pay-discount concept,
                // or 0 if the receipt lacks that concept.
                if (rpe.ConceptosSalariales.Any(x=>x.Codigo==codigoConceptoDctoPagaExtra))
                { 
                    cantidadPagaExtra=rpe.ConceptosSalariales.Where(x=>x.Codigo==codigoConceptoDctoPagaExtra).Select(x=>x.Deduccion).First();
                }
                

                string codigoDtoIrpf=rpe.GetCodigoConceptoDtoIRPF();
                // Unlike the discount lookup, this uses First without a guard, so a stored receipt
                // without its IRPF concept throws InvalidOperationException.
                decimal porcentajeIrpf=rpe.ConceptosSalariales.Where(x=>x.Codigo==codigoDtoIrpf).Select(x=>x.Cantidad).First();

                // Gathers the concepts attached to every salary concept of the stored receipt. The
                // caller's list is then cleared in every case and refilled only with these.
                IList<Concepto> clon=rpe.ConceptosSalariales.Where(x=>x.ConceptosAsociados!=null).SelectMany(x=>x.ConceptosAsociados).ToList();

                if(clon==null || clon.Count==0)
                {
                    conceptosAsociados.Clear();
                }
                if (clon != null && clon.Count > 0)
                {
                    conceptosAsociados.Clear();

                    foreach (ConceptoSalarialNomina item in clon)
                    {
                        // Each entry is rebuilt through the factory from its fields rather than
                        // added as the same instance.
                        Concepto con = NominasFactory.CrearConceptoSalarialNomina(item.Codigo, item.Descripcion, item.Cantidad, item.Importe, item.Devengo, item.Deduccion, item.IsPorcentaje, item.IsHoraExtra, item.DistribucionPagaExtra, item.ClaveCalculo);                                                         
                        conceptosAsociados.Add(con);
                    }
                }

                // The distribution type and print mode come from this call's arguments. Base,
                // days, IRPF percentage and delivery date come from the stored receipt.
                rpe = CrearReciboPagaExtra(
                    rpe.CodigoPagaExtra,
                    rpe.Nombre,
                    rpe.BaseIrpf,
                    cantidadPagaExtra,
                    rpe.NumeroDias.Value,
                    tipoDistribucion,
                    reciboSeparado,
                    porcentajeIrpf,
                    rpe.FechaEntrega,
                    conceptosAsociados);
            }
            else
            {
                decimal el_importe_a_prorratear = 0;
                // Looks for a special salary concept whose code, compared as text, equals this
                // pay's discount concept code. When none matches, the amount passed on stays 0.
                Entities.Trabajadores.Variaciones.VariacionConceptoSalarialTrabajador cs = ConceptosSalarialesEspeciales == null ? null : ConceptosSalarialesEspeciales.Where(vcs => vcs.Concepto.Codigo.ToString() == ReciboPagaExtra.GetCodigoConceptoDtoPagaExtra(pagaExtra.Codigo)).FirstOrDefault();
                if(cs!=null)
                {
                    Entities.Trabajadores.ConceptosSalariales.ConceptoSalarialTrabajador el_concepto=TrabajadorFactory.CreateConceptoSalarialTrabajador(cs.Concepto,cs.Clave,cs.Importe,cs.ImporteReducido,cs.Formula);
                    el_importe_a_prorratear=CalcularImporteDelConcepto(el_concepto);
                }

                // The IRPF concept code is converted with Convert.ToInt32 for GetPorcentajeIRPF,
                // so a non-numeric code throws FormatException.
                string codigoConceptoDctoIRPF=ReciboPagaExtra.GetCodigoConceptoDtoIRPF(pagaExtra.Codigo);

                rpe = CrearReciboPagaExtra(
                    pagaExtra.Codigo,
                    pagaExtra.Nombre,
                    importe,
                    el_importe_a_prorratear,
                    dias,
                    tipoDistribucion,
                    reciboSeparado,
                    GetPorcentajeIRPF(Convert.ToInt32(codigoConceptoDctoIRPF)),
                    pagaExtra.FechaCobro,
                    conceptosAsociados);
            }

            // Both branches end here, so every successful call adds exactly one receipt to the
            // payroll.
            Nomina.AnyadirReciboPagaExtra(rpe);
        }

        
        #endregion
    }
}
