/*
 * Adds the social-security contribution and deduction lines for unused vacation to a settlement
 * payslip (finiquito), and adds the missing-notice line.
 * OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas is gated by AplicaBasesCotizacion and
 * then runs independent blocks, each switched on by its own Aplica check. Every block resolves a
 * ConceptoSalarial through ConceptosCalculadosService. It then calls
 * AnyadirAportacionSeguridadSocialEmpresa for company contributions or
 * AnyadirConceptoDeduccionSeguridadSocial for worker deductions, and both write into the Sueldo
 * passed in. The later bonus steps look up lines with codes "609" and "410" already on that
 * Sueldo, so the order in which lines are added matters.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using FluentValidation.Results;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region finiquito

        /// <summary>
        /// Protected and virtual, so a derived calculator can replace or extend it. It takes two
        /// bases: baseVacacionesCC feeds the PorcentajeBCC lines and baseVacacionesCP feeds the
        /// PorcentajeBCP lines. Rates are read from properties of this class at call time. Nothing
        /// is returned; the only effect is the lines appended to finiquito, so calling it twice for
        /// the same payslip adds every line again.
        /// </summary>
        protected virtual void OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(Sueldo finiquito, decimal baseVacacionesCC, decimal baseVacacionesCP)
        {
            // When bases of contribution do not apply, the whole method does nothing and finiquito
            // is left untouched.
            if (AplicaBasesCotizacion())
            {
                // IT and IMS are both charged on baseVacacionesCP. Unlike the other blocks, these
                // two lines are added without checking that PorcentajeIT or PorcentajeIMS is
                // positive.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    ConceptoSalarial conceptoIT = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    ConceptoSalarial conceptoIMS = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);
                    AnyadirAportacionSeguridadSocialEmpresa(conceptoIT.Codigo.ToString(), conceptoIT.Descripcion, PorcentajeIT, baseVacacionesCP, conceptoIT.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP, finiquito);
                    AnyadirAportacionSeguridadSocialEmpresa(conceptoIMS.Codigo.ToString(), conceptoIMS.Descripcion, PorcentajeIMS, baseVacacionesCP, conceptoIMS.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP, finiquito);
                }
                if (AplicaContingenciasComunes())
                {
                    #region BCC vacaciones no disfrutadas
                    // The two rates are read into locals once, so the checks and the calls below
                    // use the same values.
                    var porcentajeContingenciasComunesEmpresa = PorcentajeContingenciasComunesEmpresa;
                    var porcentajeContigenciasComunesTrabajador = PorcentajeContigenciasComunesTrabajador;

                    // The company line and the possible bonus after it are added only for a
                    // positive rate. A rate of 0 skips both, even if the bonus flag is set.
                    if (porcentajeContingenciasComunesEmpresa > decimal.Zero)
                    {
                        ConceptoSalarial conceptoSalarialBcc = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                        AnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialBcc.Codigo.ToString(), conceptoSalarialBcc.Descripcion, porcentajeContingenciasComunesEmpresa, baseVacacionesCC, conceptoSalarialBcc.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito);
                        // The bonus needs the flag and a positive base. With baseVacacionesCC
                        // equal to 0, no bonus line is added even when the company line was.
                        if (AplicaTrabajadorCotizacionEmpresaContingenciasComunesAdicionalHasta30122021() && baseVacacionesCC > decimal.Zero)
                        {
                            this.AnyadirBonificacionIncrementoCotizacionContingenciasComunesContratosMenorSieteDias(finiquito, baseVacacionesCC);
                        }
                    }
                    // The worker deduction is checked on its own rate, independently of the
                    // company rate above. A zero company rate with a positive worker rate still
                    // produces the deduction.
                    if (porcentajeContigenciasComunesTrabajador > decimal.Zero)
                    {
                        ConceptoSalarial conceptoBccTrabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);

                        AnyadirConceptoDeduccionSeguridadSocial(conceptoBccTrabajador.Descripcion, conceptoBccTrabajador.Codigo.ToString(), porcentajeContigenciasComunesTrabajador, baseVacacionesCC, conceptoBccTrabajador.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito, false);
                    }

                    // The MEI lines also use baseVacacionesCC but are gated only by their own MEI
                    // rates, not by the common-contingency rates checked above.
                    if (PorcentajeContingenciasComunesEmpresaMEI > decimal.Zero)
                    {
                        ConceptoSalarial concepto = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI);
                        AnyadirAportacionSeguridadSocialEmpresa(concepto.Codigo.ToString(), concepto.Descripcion,
                            PorcentajeContingenciasComunesEmpresaMEI, baseVacacionesCC,
                            concepto.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito);

                    }

                    if (PorcentajeContingenciasComunesTrabajadorMEI > decimal.Zero)
                    {
                        ConceptoSalarial concepto = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI);
                        AnyadirConceptoDeduccionSeguridadSocial(concepto.Descripcion, concepto.Codigo.ToString(),
                            PorcentajeContingenciasComunesTrabajadorMEI, baseVacacionesCC, concepto.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC,
                            finiquito, false);
                    }
                    #endregion

                    #region finiquito BCC vacaciones
                    // Each tranch uses its own ExcesoBCCVacacionesTramoN as the base, not
                    // baseVacacionesCC. A tranch adds lines only when its excess is positive, and
                    // then each side needs its own positive rate. For example, an excess of 500
                    // with a worker rate of 0 and a positive company rate adds only the company
                    // line.
                    if (ExcesoBCCVacacionesTramo1 > decimal.Zero)
                    {
                        if (PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1 > decimal.Zero)
                        {
                            var conceptoDeduccionSS = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1);
                            AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionSS.Descripcion, conceptoDeduccionSS.Codigo.ToString(), PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1,
                                ExcesoBCCVacacionesTramo1, conceptoDeduccionSS.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito, false);
                        }

                        if (PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1 > decimal.Zero)
                        {
                            var conceptoSalarial = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1);
                            AnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1,
                                ExcesoBCCVacacionesTramo1, conceptoSalarial.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito);
                        }
                    }

                    // Same pattern as tranch 1, using the tranch 2 excess and the tranch 2 rates
                    // from PorcentajesCotizacion.
                    if (ExcesoBCCVacacionesTramo2 > decimal.Zero)
                    {
                        if (PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2 > decimal.Zero)
                        {
                            var conceptoDeduccionSS = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2);
                            AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionSS.Descripcion, conceptoDeduccionSS.Codigo.ToString(), PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2,
                                ExcesoBCCVacacionesTramo2, conceptoDeduccionSS.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito, false);
                        }

                        if (PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2 > decimal.Zero)
                        {
                            var conceptoSalarial = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2);
                            AnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2,
                                ExcesoBCCVacacionesTramo2, conceptoSalarial.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito);
                        }
                    }

                    // Same pattern for tranch 3. The three tranch blocks are independent, so any
                    // combination of them can add lines.
                    if (ExcesoBCCVacacionesTramo3 > decimal.Zero)
                    {
                        if (PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3 > decimal.Zero)
                        {
                            var conceptoDeduccionSS = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3);
                            AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionSS.Descripcion, conceptoDeduccionSS.Codigo.ToString(), PorcentajesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3,
                                ExcesoBCCVacacionesTramo3, conceptoDeduccionSS.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito, false);
                        }

                        if (PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3 > decimal.Zero)
                        {
                            var conceptoSalarial = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3);
                            AnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, PorcentajesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3,
                                ExcesoBCCVacacionesTramo3, conceptoSalarial.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCC, finiquito);
                        }
                    }
                    #endregion


                    // baseVacacionesCC is passed twice. The lines with codes "609" and "410" are
                    // taken from what finiquito already holds, and FirstOrDefault yields null when
                    // no such line has been added yet. These lookups therefore depend on the lines
                    // added earlier in this method or before it.
                    if (AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                    {
                        this.AnyadirBonificacionAdicionalSolidaridadPorJubilacion(finiquito, baseVacacionesCC, baseVacacionesCC,
                        finiquito.Conceptos.Where(x => x.Codigo == "609").FirstOrDefault(),
                        finiquito.Conceptos.Where(x => x.Codigo == "410").FirstOrDefault());
                    }

                    // Uses the same base and the same "609" and "410" lookups as the solidarity
                    // call above, under its own flag.
                    if (AplicaCotizacionAdicionalPorJubilacionBomberos())
                    {
                        this.AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(finiquito, baseVacacionesCC, baseVacacionesCC,
                        finiquito.Conceptos.Where(x => x.Codigo == "609").FirstOrDefault(),
                        finiquito.Conceptos.Where(x => x.Codigo == "410").FirstOrDefault());
                    }

                    // Any one of the three flags triggers a single call, so a worker matching
                    // several of them still gets only one bonus pass.
                    if (AplicaFuncionariosIntegradosAyuntamientos() || AplicaFuncionariosNuevoIngresoAyuntamientos() || AplicaInterinosIntegradosAyuntamientos())
                    {
                        this.AnyadirBonificacionCotizacionFuncionarios(finiquito, baseVacacionesCC, baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == "609").FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == "410").FirstOrDefault());
                    }


                }

                // The concept is resolved before the rate check. A FondoGarantiaSalarialEmpresa
                // rate of 0 adds no line, but the lookup still runs.
                if (AplicaCotizacionFondoGarantiaSocial())
                {
                    ConceptoSalarial concepto = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);
                    decimal porcentajeFogasa = PorcentajesCotizacion.FondoGarantiaSalarialEmpresa;
                    if (porcentajeFogasa > decimal.Zero)
                        AnyadirAportacionSeguridadSocialEmpresa(concepto.Codigo.ToString(), concepto.Descripcion, porcentajeFogasa, baseVacacionesCP, concepto.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP, finiquito);
                }
                // Worker and company vocational-training lines are gated separately by their own
                // rates, and both are charged on baseVacacionesCP.
                if (AplicaCotizacionFormacionProfesional())
                {
                    ConceptoSalarial conceptoFTrabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                    ConceptoSalarial conceptoFEmpresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);
                    decimal porcentajeFormacionTrabajador = PorcentajesCotizacion.FormacionProfesionalTrabajador;
                    if (porcentajeFormacionTrabajador > decimal.Zero)
                        AnyadirConceptoDeduccionSeguridadSocial(conceptoFTrabajador.Descripcion, conceptoFTrabajador.Codigo.ToString(), porcentajeFormacionTrabajador, baseVacacionesCP, conceptoFTrabajador.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP, finiquito, false);
                    decimal porcentajeFormacionEmpresa = PorcentajesCotizacion.FormacionProfesionalEmpresa;
                    if (porcentajeFormacionEmpresa > decimal.Zero)
                        AnyadirAportacionSeguridadSocialEmpresa(conceptoFEmpresa.Codigo.ToString(), conceptoFEmpresa.Descripcion, porcentajeFormacionEmpresa, baseVacacionesCP, conceptoFEmpresa.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP, finiquito);
                }
                if (AplicaCotizacionDesempleo())
                {
                    ConceptoSalarial conceptoDesempleoTrabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                    ConceptoSalarial conceptoDesempleoEmpresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);
                    // The check comes after both unemployment concepts are resolved. Lines already
                    // added to finiquito by the earlier blocks stay there when this throws, and
                    // the message is a translated label.
                    if (Contrato == null)
                    {
                        throw new InvalidOperationException(
                            ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));
                    }
                    // The contract derives both rates from PorcentajesCotizacion and Ficha. The
                    // two Aplicar calls below then adjust them before the positive checks, so an
                    // adjustment that brings a rate to 0 suppresses that line.
                    var porcentajeDesempleoEmpresa = Contrato.PorcentajeDesempleoEmpresa(PorcentajesCotizacion, Ficha);
                    var porcentajeDesempleoTrabajador = Contrato.PorcentajeDesempleoTrabajador(PorcentajesCotizacion, Ficha);
                    #region jubilados parciales
                    porcentajeDesempleoTrabajador = AplicarPorcentajeDesempleoTrabajador(porcentajeDesempleoTrabajador);
                    #endregion

                    #region jubilados parciales
                    porcentajeDesempleoEmpresa = AplicarPorcentajeDesempleoEmpresa(porcentajeDesempleoEmpresa);
                    #endregion

                    // The company unemployment line passes false as the overtime flag instead of
                    // calling EsHoraExtra on its concept, unlike the worker line below.
                    if (porcentajeDesempleoEmpresa > decimal.Zero)
                        AnyadirAportacionSeguridadSocialEmpresa(conceptoDesempleoEmpresa.Codigo.ToString(), conceptoDesempleoEmpresa.Descripcion, porcentajeDesempleoEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    if (porcentajeDesempleoTrabajador > decimal.Zero)
                        AnyadirConceptoDeduccionSeguridadSocial(conceptoDesempleoTrabajador.Descripcion, conceptoDesempleoTrabajador.Codigo.ToString(), porcentajeDesempleoTrabajador, baseVacacionesCP, conceptoDesempleoTrabajador.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP, finiquito, false);
                }
            }
        }

        #region faltapreaviso
        /// <summary>
        /// Adds the missing-notice line to the payslip. It does nothing when neither missing-notice
        /// concept, the company's nor the worker's, can be found.
        /// </summary>
        private void AnyadirConceptosFaltaPreaviso(Sueldo finiquito)
        {
            // Both codes are looked up only to gate the method. The line added afterwards is the
            // one held by CalculoFiniquito, not either of these concepts.
            if (ObtenerConceptoSalarialPorCodigo((int)ConceptosNominaEnum.FaltaPreavisoFiniquitoEmpresa) == null &&
                ObtenerConceptoSalarialPorCodigo((int)ConceptosNominaEnum.FaltaPreavisoFiniquitoTrabajador) == null)
            {
                return;
            }
            // A resolvable code alone adds nothing: without a precomputed ConceptoFaltaPreaviso on
            // CalculoFiniquito, finiquito is unchanged.
            if (CalculoFiniquito.ConceptoFaltaPreaviso != null)
                finiquito.AnyadirConcepto(CalculoFiniquito.ConceptoFaltaPreaviso);
        }
        #endregion


        #endregion
    }
}
