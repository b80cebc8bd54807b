/*
 * Chooses the payroll calculator object for a salary concept, based on the concept's code, the
 * worker's gross/net setting, or its calculation key. ObtenerCalculador is the entry point for a
 * worker's concept. It checks the gross/net setting first. Next it sends extra-pay prorating and
 * discount codes, and hour-based codes whose key is not H, to the key switch. Otherwise it tries
 * the code lookup on the master concept and falls back to the key switch.
 * ObtenerCalculadorPorCodigo signals "no match" by returning null, but
 * ObtenerCalculadorPorClaveCalculo throws instead. Every call builds a new calculator around the
 * concept it was given.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    /// <summary>
    /// Has only static methods and no fields, so nothing is shared between calls and the methods
    /// can be called in any order.
    /// </summary>
    public class ConceptoCalculatorFactory
    {
        /// <summary>
        /// Compares the master concept's Codigo with each ConceptosNominaEnum member, converted
        /// through GetIntValue, from top to bottom, and the first match wins. Some codes share a
        /// calculator: the seven hour-based codes all map to ValorHoraCalculator, and
        /// DtoValoresEnEspecieAutonomo gets the same DescuentoValoresEnEspecieConceptoCalculator as
        /// DtoValoresEnEspecie.
        /// </summary>
        public static IConceptoCalculator ObtenerCalculadorPorCodigo(ConceptoSalarial concepto)
        {
            if (concepto == null) throw new ArgumentNullException("concepto");
            
            //Conceptos de NOMINA
            if (concepto.Codigo == ConceptosNominaEnum.IndemnizacionFiniquito.GetIntValue())
                return new IndemnizacionConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.OtrasIndemnizaciones.GetIntValue())
                return new OtrasIndemnizacionConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.VacacionesNoDisfrutadas.GetIntValue())
                return new DiasVacacionesNoDisfrutadasConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.DiasSancion.GetIntValue())
                return new DiasSancionConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.Absentismo.GetIntValue())
                return new DiasAbsentismoConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.AsuntosPropios.GetIntValue())
                return new DiasAsuntosPropiosConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.VacacionesDisfrutadas.GetIntValue())
                return new DiasVacacionesConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.PrestacionITEmpresa.GetIntValue())
                return new EnfermedadComunPrestacionEmpresaCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.IndemnizacionAccidenteINSS.GetIntValue())
                return new AccidenteLaboralIndemnizacionConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.IndemnizacionEnfermedadINSS.GetIntValue())
                return new EnfermedadComunIndemnizacionInssCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.GarantiaEnfermedad.GetIntValue())
                return new EnfermedadComunGarantiaCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.GarantiaAccidente.GetIntValue())
                return new AccidenteLaboralGarantiaConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.GarantiaMaternidad.GetIntValue())
                return new MaternidadPaternidadGarantiaConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.GarantiaRiesgoEmbarazo.GetIntValue())
                return new RiesgoDuranteElEmbarazoGarantiaCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.Nocturnidad.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.HorasExtrasNormalesTipo1.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.HorasExtrasNormalesTipo2.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.HorasExtrasEstructTipo1.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.HorasExtrasEstructTipo2.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.Festividad.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.FestividadNocturna.GetIntValue()
               )
                return new ValorHoraCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.DtoValoresEnEspecie.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.DtoValoresEnEspecieAutonomo.GetIntValue())
                return new DescuentoValoresEnEspecieConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.RendimientosEnEspecie.GetIntValue())
                return new RendimientoEnEspecieConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.SalariosTramitacion.GetIntValue())
                return new SalariosTramitacionConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.IndemnizacionMaternidadINSS.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.IndemnizacionRiesgoEmbarazoINSS.GetIntValue())
                return new MaternidadPaternidadRiesgoEmbarazoIndemnizacionConceptoCalculator(concepto);
            else if (concepto.Codigo == ConceptosNominaEnum.FaltaPreavisoFiniquitoEmpresa.GetIntValue() ||
                concepto.Codigo == ConceptosNominaEnum.FaltaPreavisoFiniquitoTrabajador.GetIntValue())
                return new FaltaPreavisoConceptoCalculator(concepto);

            // Null means this code has no code-specific calculator. ObtenerCalculador depends on
            // this null to fall back to the calculation key, so throwing here would break that
            // fallback.
            return null;
        }
        /// <summary>
        /// Picks a calculator for a worker's concept in a fixed order. A gross/net setting comes
        /// first. Then extra-pay prorating and discount codes (ProrrataPaga*, DescuentoPaga*) go
        /// straight to the key switch. Hour-based codes follow the rule at the inner check.
        /// Everything else goes to the master code lookup, then to the key switch.
        /// </summary>
        public static IConceptoCalculator ObtenerCalculador(ConceptoSalarialTrabajador concepto)
        {
            if (concepto == null) throw new ArgumentNullException("concepto");
            // The code comes from ConceptoSalarialMaestro, so a concept with a null master fails
            // here with a NullReferenceException, after the argument check has already passed.
            int codigo = concepto.ConceptoSalarialMaestro.Codigo;
            
            // When a gross/net value is set, the code-based branches are skipped entirely. If the
            // value is none of the six listed (BD, BH, BM, ND, NH, NM), neither branch returns,
            // and control drops to the master code lookup below.
            if (concepto.BrutoNetoTrabajador.HasValue)
            {
                // The three B values go to the gross monthly complement, and the three N values go
                // to the net monthly complement.
                if (concepto.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.BD || concepto.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.BH || concepto.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.BM)
                    return new ComplementoBrutoMensualConceptoCalculator(concepto);
                else if (concepto.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.ND || concepto.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.NH || concepto.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.NM)
                    return new ComplementoNetoMensualConceptoCalculator(concepto);
            }
            else if(codigo == ConceptosNominaEnum.ProrrataPagaVerano.GetIntValue() || codigo == ConceptosNominaEnum.ProrrataPagaNavidad.GetIntValue() || codigo == ConceptosNominaEnum.ProrrataPaga1.GetIntValue() || codigo == ConceptosNominaEnum.ProrrataPaga2.GetIntValue() ||
                    codigo == ConceptosNominaEnum.ProrrataPaga3.GetIntValue() || codigo == ConceptosNominaEnum.ProrrataPaga4.GetIntValue() || codigo == ConceptosNominaEnum.ProrrataPaga5.GetIntValue() || codigo == ConceptosNominaEnum.DescuentoPagaVerano.GetIntValue() || 
                    codigo == ConceptosNominaEnum.DescuentoPagaNavidad.GetIntValue() || codigo == ConceptosNominaEnum.DescuentoPaga1.GetIntValue() || codigo == ConceptosNominaEnum.DescuentoPaga2.GetIntValue() || codigo == ConceptosNominaEnum.DescuentoPaga3.GetIntValue() || 
                    codigo == ConceptosNominaEnum.DescuentoPaga4.GetIntValue() || codigo == ConceptosNominaEnum.DescuentoPaga5.GetIntValue())
                return ObtenerCalculadorPorClaveCalculo(concepto);
            else if (   codigo == ConceptosNominaEnum.Nocturnidad.GetIntValue() || codigo == ConceptosNominaEnum.HorasExtrasNormalesTipo1.GetIntValue() ||
                        codigo == ConceptosNominaEnum.HorasExtrasNormalesTipo2.GetIntValue() || codigo == ConceptosNominaEnum.HorasExtrasEstructTipo1.GetIntValue() ||
                        codigo == ConceptosNominaEnum.HorasExtrasEstructTipo2.GetIntValue() || codigo == ConceptosNominaEnum.Festividad.GetIntValue() || 
                        codigo == ConceptosNominaEnum.FestividadNocturna.GetIntValue()
                    )
            {
                // Only a key other than H leaves the code path here; a null key is compared as the
                // enum's default value. For example, Nocturnidad with key D gets
                // ImporteDiarioCalculator. Nocturnidad with key H falls through to the code lookup
                // and gets ValorHoraCalculator.
                if (concepto.ClaveCalculo.GetValueOrDefault() != ClaveCalculoConceptoSalarial.H)
                    return ObtenerCalculadorPorClaveCalculo(concepto);
            }

            // The code lookup is tried before the key, so any code listed in
            // ObtenerCalculadorPorCodigo overrides the worker's calculation key unless an earlier
            // branch has already returned.
            IConceptoCalculator calculador = ObtenerCalculadorPorCodigo(concepto.ConceptoSalarialMaestro);
            // Only a null from the code lookup reaches the key switch, and that switch throws if
            // the key is unknown.
            if (calculador != null) return calculador;
            else
                return ObtenerCalculadorPorClaveCalculo(concepto);
        }

        /// <summary>
        /// Maps each calculation key to one calculator, except that L, LF and LFN share
        /// ImporteHorasComplementariasCalculator. The method is public, so callers can reach it
        /// directly without the gross/net and code checks in ObtenerCalculador.
        /// </summary>
        public static IConceptoCalculator ObtenerCalculadorPorClaveCalculo(ConceptoSalarialTrabajador concepto)
        {
            if (concepto == null) throw new ArgumentNullException("concepto");
            
            // The key is a nullable enum. A null key matches no case and ends in the exception
            // below.
            switch (concepto.ClaveCalculo)
            {
                case ClaveCalculoConceptoSalarial.F:
                    return new ImporteMensualCalculator(concepto);
               case ClaveCalculoConceptoSalarial.K:
                    return new ValorFijoPorDiasAltaMesCalculator(concepto);
                case ClaveCalculoConceptoSalarial.W:
                    return new ValorFijoMensualSinProrratearDiasDeAltaEnMesCalculator(concepto);
                case ClaveCalculoConceptoSalarial.D:
                    return new ImporteDiarioCalculator(concepto);
                case ClaveCalculoConceptoSalarial.T:
                    return new ValorDiarioPorDiasTrabajadosSeisDiasCalculator(concepto);
                case ClaveCalculoConceptoSalarial.B:
                    return new ImporteDiarioPorDiaTrabajadoCalculator(concepto);
                case ClaveCalculoConceptoSalarial.V:
                    return new ValorDiarioPorLosDiasFestivosMasDomingosCalculator(concepto);
                case ClaveCalculoConceptoSalarial.G:
                    return new ValorDiarioPorLosFestivosSinDomingosCalculator(concepto);
                case ClaveCalculoConceptoSalarial.M:
                    return new ValorDiarioPorDiasNaturalesCalculator(concepto);
                case ClaveCalculoConceptoSalarial.S:
                    return new ValorSemanalCalculator(concepto);
                case ClaveCalculoConceptoSalarial.E:
                    return new DevengosFraccionadosCalculator(concepto);
                // Through ObtenerCalculador, this case is reached by concepts whose master code is
                // not handled by ObtenerCalculadorPorCodigo. Hour-based codes with key H stop
                // earlier, at ValorHoraCalculator.
                case ClaveCalculoConceptoSalarial.H:
                    return new ValorHoraConceptoTrabajadorCalculator(concepto);
                case ClaveCalculoConceptoSalarial.P:
                    return new PorcentajeSobreConceptosAsociadosCalculator(concepto);
                case ClaveCalculoConceptoSalarial.PG:
                    return new PorcentajeSobreBCCCalculator(concepto);
                case ClaveCalculoConceptoSalarial.PorcentajeSMI:                    
                    return new PorcentajeSobreSMICalculator(concepto);
                case ClaveCalculoConceptoSalarial.Z:
                    return new ValorMultiplicarDiasDevengadosMasFestivoSinDomingosCalculator(concepto);
                case ClaveCalculoConceptoSalarial.Q:
                    return new ImporteFijoMensualPagaExtraCalculator(concepto);
                case ClaveCalculoConceptoSalarial.QW:
                    return new ValorFijoMensualSinProrratearDiasDeAltaPagaExtraCalculator(concepto);
                case ClaveCalculoConceptoSalarial.I:
                    return new CuotaSeguridadSocialEmpresaCalculator(concepto);
                case ClaveCalculoConceptoSalarial.R:
                    return new ImporteCuotaSeguridadSocialTrabajadorCalculator(concepto);
                case ClaveCalculoConceptoSalarial.J:
                    return new UnidadesVariablesConceptoCalculator(concepto);
                // These three keys fall through to a single calculator.
                case ClaveCalculoConceptoSalarial.L:
                case ClaveCalculoConceptoSalarial.LF:
                case ClaveCalculoConceptoSalarial.LFN:
                    return new ImporteHorasComplementariasCalculator(concepto);
                case ClaveCalculoConceptoSalarial.Y:
                    return new PorcentajeSobreBaseSeguridadSocialCalculator(concepto);
                case ClaveCalculoConceptoSalarial.C:
                    return new ImporteMensualCoeficienteCalculator(concepto);
                case ClaveCalculoConceptoSalarial.Formula:
                    return new FormulaCalculator(concepto);
                case ClaveCalculoConceptoSalarial.X:
                    return new ValorDiarioPorDiasDistribucionJornadaCalculator(concepto);
                case ClaveCalculoConceptoSalarial.A:
                    return new ValorFijoMensualMasAntiguedad(concepto);
                case ClaveCalculoConceptoSalarial.HM:
                    return new ValorHoraMaximoHorasMensualJornadaLaboralCalculator(concepto);
                case ClaveCalculoConceptoSalarial.EX:
                    return new ValorHoraExcesoMaximoHorasMensualJornadaLaboralCalculator(concepto);
            }
            // Reached for a null key or for any key without a case above. The message is looked up
            // by label through ResourceProviderFactory, not hard-coded.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorImporteConcepto"));
        }
    }
}
