using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// When the worker has several fichas this month, the solidarity tiers are worked out on
        /// the month's accumulated BCC and days, and this ficha only takes the part of each tier
        /// not already charged by earlier fichas. With a single ficha, the tiers come straight from
        /// bcc and maximo.
        /// </summary>
        public virtual void AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(decimal bcc, decimal maximo)
        {
            // This starts from this ficha's own BCC. Earlier payslips in the month are added on
            // top of it.
            decimal bccAcumulado = bcc;
            decimal limiteMesBCC = maximo;
            // Days start from this ficha's own days. The monthly maximum is recalculated from the
            // running total, so the cap grows with the days added.
            decimal diasCotizadosAcum = DiasCotizadosAlta;
            decimal importeAnteriorTramo1 = 0;
            decimal importeAnteriorTramo2 = 0;
            decimal importeAnteriorTramo3 = 0;
            // All three tiers default to zero. With several fichas and no payslips yet in
            // NominasDelMes, nothing is computed and the tiers stay at zero.
            IList<decimal> tramosCotizacionSolidaridad = new List<decimal> { decimal.Zero, decimal.Zero, decimal.Zero };
            
            // Si el trabajador tiene más de una ficha, se comprueba si hay variación para calcular el exceso
            if (FichasDelMes.Count > 1)
            {
                // Se comprueban las nóminas del mes anteriores a la ficha actual
                if (NominasDelMes != null && NominasDelMes.Count > 0)
                {
                    // Only payslips from fichas numbered below the current one count. Lower
                    // numbers are the ones taken as already charged.
                    foreach (Nomina nomina in NominasDelMes.Where(x => x.Ficha.Numero < this.Ficha.Numero))
                    {
                        // Se actualiza la bccAcumulada y los días cotizados con los datos de las nóminas pasadas
                        bccAcumulado += nomina.GetImporteBrutoContingenciasComunes();
                        // This must be added before ObtenerMaximoCotizacionCC runs, because the
                        // cap depends on the accumulated days.
                        diasCotizadosAcum += nomina.DiasCotizadosAlta;
                        // Se recalcula el límite de importe para el mes por los días cotizados
                        limiteMesBCC = ObtenerMaximoCotizacionCC(diasCotizadosAcum);
                        // Se actualizan los importes de los tramos de las nóminas pasadas
                        importeAnteriorTramo1 += nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST1.GetIntValue().ToString()).Sum(x => x.Importe);
                        // Tier amounts already paid are read back from the payslip concepts by
                        // their code. They are summed, so duplicate concepts add up.
                        importeAnteriorTramo2 += nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST2.GetIntValue().ToString()).Sum(x => x.Importe);
                        importeAnteriorTramo3 += nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST3.GetIntValue().ToString()).Sum(x => x.Importe);
                    }
                    
                    IList<decimal> tramosConFichaAnterior = new List<decimal>();
                    
                    // Se calcula el importe de los tramos con bccAcumulado y el importe ya calculado anteriormente
                    tramosConFichaAnterior = CalcularTramosExcesoBCCAdicionalSolidaridad(bccAcumulado, limiteMesBCC);
                    //Se obtiene la diferencia del importe calculado de cada tramo correspondiente a la ficha actual
                    if (tramosConFichaAnterior != null && tramosConFichaAnterior.Count > 0)
                    {
                        // Each tier is the accumulated tier minus what was already charged.
                        // Example: the accumulated tier 1 is 400 and 250 was charged earlier, so
                        // this ficha gets 150.
                        tramosCotizacionSolidaridad[0] = tramosConFichaAnterior[0] - importeAnteriorTramo1;
                        tramosCotizacionSolidaridad[1] = tramosConFichaAnterior[1] - importeAnteriorTramo2;
                        tramosCotizacionSolidaridad[2] = tramosConFichaAnterior[2] - importeAnteriorTramo3;
                    }
                }
            }
            else
            {
                // Single ficha: the tiers come directly from this ficha's bcc against the given
                // maximum.
                tramosCotizacionSolidaridad = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);
            }

            // Tiers are always assigned, so a zero result also clears any earlier tier values.
            ExcesoBCCTramo1 = tramosCotizacionSolidaridad[0];
            ExcesoBCCTramo2 = tramosCotizacionSolidaridad[1];
            ExcesoBCCTramo3 = tramosCotizacionSolidaridad[2];
        }

        /// <summary>
        /// Splits the excess of bcc over maximo into three tiers. Tier 1 runs up to 10% of the
        /// maximum, tier 2 up to the next 40%, and tier 3 takes the rest. Example: maximo 4000, bcc
        /// 6500, excess 2500, giving 400, 1600 and 500. Each tier is rounded on its own.
        /// </summary>
        public IList<decimal> CalcularTramosExcesoBCCAdicionalSolidaridad(decimal bcc, decimal maximo)
        {
            IList<decimal> tramosCotizacionSolidaridad = new List<decimal> { decimal.Zero, decimal.Zero, decimal.Zero };
            var excesoBCC = bcc - maximo;
            // Tiers are computed only when there is a positive excess, all three solidarity
            // percentages exist, and the maximum is positive. Otherwise the result is three zeros.
            if (excesoBCC > 0 && ExistePorcentajesCotizacionSolidaridad() && maximo > 0)
            {
                // The comparisons are strict. An excess of exactly 10% falls into the second
                // branch, where tier 2 comes out zero.
                if (excesoBCC < maximo * 10 / 100)
                {
                    tramosCotizacionSolidaridad[0] = excesoBCC.Redondear();
                }
                else if (excesoBCC < maximo * 50 / 100)
                {
                    tramosCotizacionSolidaridad[0] = (maximo * 10 / 100).Redondear();
                    // Tier 2 is worked out from the rounded tier 1, so the tiers add back up to
                    // the excess.
                    tramosCotizacionSolidaridad[1] = (excesoBCC - tramosCotizacionSolidaridad[0]).Redondear();
                }
                else
                {
                    tramosCotizacionSolidaridad[0] = (maximo * 10 / 100).Redondear();
                    tramosCotizacionSolidaridad[1] = (maximo * 40 / 100).Redondear();
                    tramosCotizacionSolidaridad[2] = (excesoBCC - tramosCotizacionSolidaridad[0] - tramosCotizacionSolidaridad[1]).Redondear();
                }
            }

            return tramosCotizacionSolidaridad;
        }
        
        /// <summary>
        /// All three tier percentages must be greater than zero. If even one is zero, no tiers are
        /// computed at all.
        /// </summary>
        public bool ExistePorcentajesCotizacionSolidaridad()
        {
            var result = PorcentajesCotizacion != null
                   && (PorcentajesCotizacion.CotizacionAdicionalSolidaridadTotalTramo1 > decimal.Zero
                       && PorcentajesCotizacion.CotizacionAdicionalSolidaridadTotalTramo2 > decimal.Zero
                       && PorcentajesCotizacion.CotizacionAdicionalSolidaridadTotalTramo3 > decimal.Zero);

            return result;
        }

        public virtual decimal NormalizarBCP(decimal bcp)
        {
            // Se comprueba que el importe mínimo del mes esté por debajo del cotizado
            var minimoMesCalculado = MinimoMesCalculadoCP < (bcp - BCPPPE) ? bcp : MinimoMesCalculadoCP + BCPPPE;
            // The monthly maximum can never exceed LimiteMaximoMensualBAT.
            var maximoMesCalculado = MaximoMesCalculadoCP > PorcentajesCotizacion.LimiteMaximoMensualBAT ? PorcentajesCotizacion.LimiteMaximoMensualBAT : MaximoMesCalculadoCP;

            // Se normaliza el valor mínimo y máximo del mes por la prorrata
            minimoMesCalculado = (minimoMesCalculado * Ficha.DatosContrato.ContingenciasComunesPluriempleo / 100).Redondear();
            // Both limits are scaled by the multiple-employment percentage before clamping.
            // Example: with 50, a maximum of 4000 becomes 2000.
            maximoMesCalculado = (maximoMesCalculado * Ficha.DatosContrato.ContingenciasComunesPluriempleo / 100).Redondear();

            var bcpNormalizada = Normalizar(bcp, minimoMesCalculado, maximoMesCalculado);

            if (CalculoPrestacionesIT != null)
            {
                //Se suman los días de IT al importe cotizado 
                // En cada prestacion de IT (incapacidad temporal por todos los días y por días en alta) viene descontado el exceso base (el máximo mensual de BCC vigente para el mes y año del cálculo)
                bcpNormalizada += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                // The days-in-alta IT amount is used only to test against the BAT limit. It is not
                // added to the returned base.
                var bcpNormalizadaPrestacionesIT = bcpNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                // The BAT overflow is removed only when LimiteGrupoTarifa is set. The removal is
                // taken from the base that already includes the all-days IT amount.
                if (LimiteGrupoTarifa != null && bcpNormalizadaPrestacionesIT > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                {
                    bcpNormalizada -= (bcpNormalizadaPrestacionesIT - PorcentajesCotizacion.LimiteMaximoMensualBAT);
                }
            }

            // Se suma el importe cotizado por bases minimas
            bcpNormalizada += (ImporteCotizadoBaseMinimaCP + BCPDiasEre);


            // For a relief worker replacing a retiree, the base is raised to the replaced worker's
            // base when that one is higher. A null BCPTrabajadorSustituido leaves the base
            // unchanged.
            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (this.BCPTrabajadorSustituido > bcpNormalizada)
                {
                    bcpNormalizada = this.BCPTrabajadorSustituido.Value;
                }
            }

            return bcpNormalizada;
        }

        /// <summary>
        /// This follows the same steps as NormalizarBCP, scaled by the unemployment
        /// multiple-employment percentage.
        /// </summary>
        protected virtual decimal NormalizarBaseDesempleo(decimal bcp)
        {
            // Se comprueba que el importe mínimo del mes esté por debajo del cotizado
            var minimoMesCalculado = MinimoMesCalculadoCP < (bcp - BCPPPE) ? bcp : MinimoMesCalculadoCP + BCPPPE;
            var maximoMesCalculado = MaximoMesCalculadoCP > PorcentajesCotizacion.LimiteMaximoMensualBAT ? PorcentajesCotizacion.LimiteMaximoMensualBAT : MaximoMesCalculadoCP;

            // Se normaliza el valor mínimo y máximo del mes por la prorrata
            minimoMesCalculado = (minimoMesCalculado * Ficha.DatosContrato.DesempleoPluriempleo / 100).Redondear();
            maximoMesCalculado = (maximoMesCalculado * Ficha.DatosContrato.DesempleoPluriempleo / 100).Redondear();

            var bcpNormalizada = Normalizar(bcp, minimoMesCalculado, maximoMesCalculado);

            if (CalculoPrestacionesIT != null)
            {
                //Se suman los días de IT al importe cotizado 
                // En cada prestacion de IT (incapacidad temporal por todos los días y por días en alta) viene descontado el exceso base (el máximo mensual de BCC vigente para el mes y año del cálculo)
                bcpNormalizada += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                var bcpNormalizadaPrestacionesIT = bcpNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                if (LimiteGrupoTarifa != null && bcpNormalizadaPrestacionesIT > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                {
                    bcpNormalizada -= (bcpNormalizadaPrestacionesIT - PorcentajesCotizacion.LimiteMaximoMensualBAT);
                }
            }

            // Se suma el importe cotizado por bases minimas
            bcpNormalizada += (ImporteCotizadoBaseMinimaCP + BCPDiasEre);

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (this.BCPTrabajadorSustituido > bcpNormalizada)
                {
                    bcpNormalizada = this.BCPTrabajadorSustituido.Value;
                }
            }

            return bcpNormalizada;
        }
        
        /// <summary>
        /// This follows the same steps as NormalizarBCP, scaled by the vocational training
        /// multiple-employment percentage.
        /// </summary>
        protected virtual decimal NormalizarBaseFormacionProfesional(decimal bcp)
        {
            // Se comprueba que el importe mínimo del mes esté por debajo del cotizado
            var minimoMesCalculado = MinimoMesCalculadoCP < (bcp - BCPPPE) ? bcp : MinimoMesCalculadoCP + BCPPPE;
            var maximoMesCalculado = MaximoMesCalculadoCP > PorcentajesCotizacion.LimiteMaximoMensualBAT ? PorcentajesCotizacion.LimiteMaximoMensualBAT : MaximoMesCalculadoCP;

            // Se normaliza el valor mínimo y máximo del mes por la prorrata
            minimoMesCalculado = (minimoMesCalculado * Ficha.DatosContrato.FormacionProfesionalPluriempleo / 100).Redondear();
            maximoMesCalculado = (maximoMesCalculado * Ficha.DatosContrato.FormacionProfesionalPluriempleo / 100).Redondear();


            var bcpNormalizada = Normalizar(bcp, minimoMesCalculado, maximoMesCalculado);

            if (CalculoPrestacionesIT != null)
            {
                //Se suman los días de IT al importe cotizado 
                // En cada prestacion de IT (incapacidad temporal por todos los días y por días en alta) viene descontado el exceso base (el máximo mensual de BCC vigente para el mes y año del cálculo)
                bcpNormalizada += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                var bcpNormalizadaPrestacionesIT = bcpNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                if (LimiteGrupoTarifa != null && bcpNormalizadaPrestacionesIT > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                {
                    bcpNormalizada -= (bcpNormalizadaPrestacionesIT - PorcentajesCotizacion.LimiteMaximoMensualBAT);
                }
            }

            // Se suma el importe cotizado por bases minimas
            bcpNormalizada += (ImporteCotizadoBaseMinimaCP + BCPDiasEre);

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (this.BCPTrabajadorSustituido > bcpNormalizada)
                {
                    bcpNormalizada = this.BCPTrabajadorSustituido.Value;
                }
            }

            return bcpNormalizada;
        }

        /// <summary>
        /// This follows the same steps as NormalizarBCP, scaled by the FOGASA multiple-employment
        /// percentage.
        /// </summary>
        protected virtual decimal NormalizarBaseFogasa(decimal bcp)
        {
            // Se comprueba que el importe mínimo del mes esté por debajo del cotizado
            var minimoMesCalculado = MinimoMesCalculadoCP < (bcp - BCPPPE) ? bcp : MinimoMesCalculadoCP + BCPPPE;
            var maximoMesCalculado = MaximoMesCalculadoCP > PorcentajesCotizacion.LimiteMaximoMensualBAT ? PorcentajesCotizacion.LimiteMaximoMensualBAT : MaximoMesCalculadoCP;

            // Se normaliza el valor mínimo y máximo del mes por la prorrata
            minimoMesCalculado = (minimoMesCalculado * Ficha.DatosContrato.FOGASAPluriempleo / 100).Redondear();
            maximoMesCalculado = (maximoMesCalculado * Ficha.DatosContrato.FOGASAPluriempleo / 100).Redondear();

            var bcpNormalizada = Normalizar(bcp, minimoMesCalculado, maximoMesCalculado);

            if (CalculoPrestacionesIT != null)
            {
                //Se suman los días de IT al importe cotizado 
                // En cada prestacion de IT (incapacidad temporal por todos los días y por días en alta) viene descontado el exceso base (el máximo mensual de BCC vigente para el mes y año del cálculo)
                bcpNormalizada += CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                var bcpNormalizadaPrestacionesIT = bcpNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                if (LimiteGrupoTarifa != null && bcpNormalizadaPrestacionesIT > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                {
                    bcpNormalizada -= (bcpNormalizadaPrestacionesIT - PorcentajesCotizacion.LimiteMaximoMensualBAT);
                }
            }

            // Se suma el importe cotizado por bases minimas
            bcpNormalizada += (ImporteCotizadoBaseMinimaCP + BCPDiasEre);

            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                if (this.BCPTrabajadorSustituido > bcpNormalizada)
                {
                    bcpNormalizada = this.BCPTrabajadorSustituido.Value;
                }
            }

            return bcpNormalizada;
        }

        /// <summary>
        /// This runs at most once per payslip, because BasesCalculadas short-circuits later calls.
        /// The order matters: IT amounts and extra pays must exist before the bases, and variations
        /// are applied last so they override everything computed here.
        /// </summary>
        internal void CalcularBasesCotizacion(decimal? importeExentoEjercicioSimuladoIrpfRD349 = null)
        {
            if (BasesCalculadas)
            {
                return;
            }

            // When data is missing, BasesCalculadas stays false, so a later call can try again.
            var esPosible = EsPosibleCalcularLasBases();
            if (!esPosible)
            {
                // Si no es posibles ajustar los calculo de las bases queda pendiente a que se le introduzcan todos los datos de bases
                return;
            }
            
            // Si en la nómina tiene días de IT se calcula los importes de los días de IT
            if (CalculoPrestacionesIT != null)
            {
                CalculoPrestacionesIT.CalcularImportes();
            }

            if (AplicarCalculoPagasExtra)
            {
                CalcularImportesPagasExtra();
            }

            CalcularImportesBaseDeCotizacion();

            // Salario bruto aplicado IRPF se inicializa con los importes de los importes de los conceptos salariales en el caso de RT
            SalarioBrutoAplicadoIRPF = CalcularImporteConceptosSalarialesQueTributanIRPF();

            // The IRPF base is the taxable salary concepts plus the taxable arrears.
            ImporteIrpf = SalarioBrutoAplicadoIRPF + BrutoCotizableAtraso;
            ImporteIrpfEspecie = CalcularImporteConceptosSalarialesIRPFEspecie() + RetribucionEspecieAtraso;

            if (HasCalculoPagasExtra)
            {
                ImporteIrpf += ImportePagasDistribuidas.Redondear();
            }

            // Si existen retroactividades aplicadas que han tributado IRPF, se suman.
            decimal importeNoExentoCotizConPagasExtras = CalcularImporteNoExentoCotizacion();
            if (importeNoExentoCotizConPagasExtras > 0)
            {
                ImporteIrpf += importeNoExentoCotizConPagasExtras.Redondear();
            }

            // The pension-contribution exemption is capped per year. A simulated yearly amount,
            // when given, replaces the stored payslips.
            BaseExentaIRPFAportacionesFondoPensiones = CalcularImporteExcentoRD4392007(importeExentoEjercicioSimuladoIrpfRD349);
            // Se comprueba que los importes exentos no formen parte de las bases que tributan
            if (BaseExentaIRPFAportacionesFondoPensiones > 0)
            {
                // Both exempt amounts reduce the in-kind IRPF base. The money IRPF base is left
                // unchanged.
                ImporteIrpfEspecie -= BaseExentaIRPFAportacionesFondoPensiones.Redondear();
            }

            BaseExentaIRPFEnEspecieAportacionesFondoPensiones = CalcularImporteEnEspecieExcentoRD4392007(importeExentoEjercicioSimuladoIrpfRD349);
            if (BaseExentaIRPFEnEspecieAportacionesFondoPensiones > 0)
            {
                ImporteIrpfEspecie -= BaseExentaIRPFEnEspecieAportacionesFondoPensiones.Redondear();
            }

            // Una vez calculados los importes de las bases de las diferentes retribuciones y/o conceptos salariales se aplican las variaciones en las bases
            AplicarVariacionesImporteBases();

            BasesCalculadas = true;
        }

        /// <summary>
        /// Fixed bases from the ficha go first, then each base variation in list order. A later
        /// variation of the same kind overwrites an earlier one.
        /// </summary>
        private void AplicarVariacionesImporteBases()
        {
            // Si el trabajador tiene variaciones de bases en el CC, CP o IRPF, se respeta sus valores y tiene prioridad

            if (Ficha.DatosConceptosSalariales.BaseFijaContingenciasComunes != null)
            {
                BCC = Ficha.DatosConceptosSalariales.BaseFijaContingenciasComunes.Value;
                if (CalculoPrestacionesIT != null)
                {
                    BCC -= CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                // IT, ERE and minimum-base amounts are removed here because normalization adds
                // them back. This keeps them from being counted twice.
                BCC = BCC - BCCDiasEre - ImporteCotizadoBaseMinimaCC;
                BCCNormalizada = NormalizarBCC(BCC, true);
            }

            if (Ficha.DatosConceptosSalariales.BaseFijaContingenciasProfesionales != null)
            {
                BCP = Ficha.DatosConceptosSalariales.BaseFijaContingenciasProfesionales.Value;
                if (CalculoPrestacionesIT != null)
                {
                    BCP -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                BCP = BCP - BCPDiasEre - ImporteCotizadoBaseMinimaCP;
                BCPNormalizada = NormalizarBCP(BCP);

                BaseDesempleoNormalizada = NormalizarBaseDesempleo(BCP);
                BaseFormacionProfesionalNormalizada = NormalizarBaseFormacionProfesional(BCP);
                BaseFogasaNormalizada = NormalizarBaseFogasa(BCP);
            }

            if (VariacionesImporteBases == null) return;
            foreach (var importeBaseTrabajador in VariacionesImporteBases)
            {
                if (importeBaseTrabajador.ConceptoBase == null) continue;
                switch (importeBaseTrabajador.ConceptoBase)
                {
                    case TipoConceptoBasesEnum.BaseContingencias:
                        // A combined base sets both BCC and BCP to the same amount plus the
                        // distributed extra pays and the proration. No IT or ERE amounts are
                        // subtracted from it.
                        ImporteConceptosCC = importeBaseTrabajador.Importe;
                        BCC = ImporteConceptosCC;
                        if (HasCalculoPagasExtra)
                        {
                            BCC += (ImportePagasDistribuidas + CalculoPagasExtra.ImporteProrrata);
                        }
                        BCCNormalizada = NormalizarBCC(BCC, true);

                        BCP = ImporteConceptosCC;
                        if (HasCalculoPagasExtra)
                        {
                            BCP += (ImportePagasDistribuidas + CalculoPagasExtra.ImporteProrrata);
                        }

                        BCPNormalizada = NormalizarBCP(BCP);

                        BaseDesempleoNormalizada = NormalizarBaseDesempleo(BCP);
                        BaseFormacionProfesionalNormalizada = NormalizarBaseFormacionProfesional(BCP);
                        BaseFogasaNormalizada = NormalizarBaseFogasa(BCP);
                        
                        break;

                    case TipoConceptoBasesEnum.BCC:
                        BCC = importeBaseTrabajador.Importe;
                        if (CalculoPrestacionesIT != null)
                        {
                            BCC -= CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                        }
                        BCC = BCC - BCCDiasEre - ImporteCotizadoBaseMinimaCC;
                        BCCNormalizada = NormalizarBCC(BCC, true);
                        break;
                    case TipoConceptoBasesEnum.BCP:
                        BCP = importeBaseTrabajador.Importe;
                        if (CalculoPrestacionesIT != null)
                        {
                            BCP -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                        }
                        BCP = BCP - BCPDiasEre - ImporteCotizadoBaseMinimaCP;
                        BCPNormalizada = NormalizarBCP(BCP);
                        BaseDesempleoNormalizada = NormalizarBaseDesempleo(BCP);
                        BaseFormacionProfesionalNormalizada = NormalizarBaseFormacionProfesional(BCP);
                        BaseFogasaNormalizada = NormalizarBaseFogasa(BCP);
                        break;
                    // IRPF variations replace the computed base outright, including the exemption
                    // deducted earlier.
                    case TipoConceptoBasesEnum.BaseIRPF:
                        ImporteIrpf = importeBaseTrabajador.Importe;
                        break;
                    case TipoConceptoBasesEnum.BaseIRPEspecies:
                        ImporteIrpfEspecie = importeBaseTrabajador.Importe;
                        break;
                }
            }
        }

        /// <summary>
        /// Only variation concepts flagged as both taxed in kind and employer pension contributions
        /// count. A null ConceptosVariaciones gives zero.
        /// </summary>
        private decimal CalcularImporteEnEspecieExcentoRD4392007(decimal? importeExentoEjercicioSimuladoIrpfRD349 = null)
        {
            var conceptosSalariales = new List<ConceptoSalarial>();
            if (ConceptosVariaciones == null)
            {
                return decimal.Zero;
            }
            else
            {
                conceptosSalariales.AddRange(ConceptosVariaciones
                    .Where(x =>
                        (x.TributaIRPFEnEspecie.HasValue && x.TributaIRPFEnEspecie.Value)
                        && x.AportacionesEmpresaFondosPensiones.HasValue && x.AportacionesEmpresaFondosPensiones.Value));
            }

            var excentoIRPF = CalcularImporteConceptosAdicionales(conceptosSalariales);
            if (excentoIRPF == decimal.Zero)
            {
                return decimal.Zero;
            }

            var importeExcentoPorEjercicio = ImporteExcentoPorEjercicioRD4392007(excentoIRPF, importeExentoEjercicioSimuladoIrpfRD349);
            
            return importeExcentoPorEjercicio;
        }

        private decimal ImporteExcentoPorEjercicioRD4392007(decimal importe, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null)
        {
            // The yearly exempt cap is 500 per affected person, with a minimum of 500 when the
            // count is zero or below. Example: 3 affected gives 1500.
            var importeExcento = Ficha.DatosIrpf.NumAfectadosRealDecreto439 > 0 ? Ficha.DatosIrpf.NumAfectadosRealDecreto439 * 500 : (decimal)500;

            // The amount already used runs from 1 January of the payslip's year to the day before
            // FechaInicio, so the current payslip is never included.
            var fechaIni = new DateTime(FechaInicio.Year, 01, 01).StartOfDay();
            var fechaFin = FechaInicio.AddDays(-1).EndOfDay();
            decimal? importeExcentoRD4392007 = null;

            if (importeExentoEjercicioSimuladoIrpfRD349 != null)
            {
                importeExcentoRD4392007 = importeExentoEjercicioSimuladoIrpfRD349;
            }
            else
            {
                importeExcentoRD4392007 = RepositoryFactory
                    .GetAllMatching(NominaSpecification
                    .GetNominasByDateAndTrabajador(Trabajador, fechaIni, fechaFin))
                    .Sum(x => x.ImporteExcentoIrpfRD349 != null ? x.ImporteExcentoIrpfRD349 : 0);
            }

            importeExcentoRD4392007 = importeExcentoRD4392007 != null ? importeExcentoRD4392007.Value : decimal.Zero;

            // Example: with a cap of 500, 350 already used and importe 200, only 150 is exempt.
            // Once 500 has been used, nothing more is exempt.
            if (importeExcentoRD4392007 >= importeExcento)
            {
                return decimal.Zero;
            }

            if ((importeExcentoRD4392007 + importe) > importeExcento)
            {
                return importeExcento - (importeExcentoRD4392007.HasValue ? importeExcentoRD4392007.Value : decimal.Zero);
            }

            return importe;
        }

        /// <summary>
        /// Applies the same yearly cap to salary concepts flagged as employer pension contributions
        /// for the worker or the work centre.
        /// </summary>
        private decimal CalcularImporteExcentoRD4392007(decimal? importeExentoEjercicioSimuladoIrpfRD349 = null)
        {
            var conceptosSalariales = ConceptosSalariales
                .Where(x => x.AportacionesEmpresaFondosPensionesTrabajadorOrCentro);
                
            var importe = CalcularImporteConceptosSalariales(conceptosSalariales);
            if (importe == decimal.Zero)
            {
                return decimal.Zero;
            }

            var importeExcentoPorEjercicio = ImporteExcentoPorEjercicioRD4392007(importe, importeExentoEjercicioSimuladoIrpfRD349);
            return importeExcentoPorEjercicio;
        }
    }
}
