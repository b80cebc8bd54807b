/*
 * Answers payroll questions by asking particularidadesCalculator whether a configured
 * particularity applies, sometimes adding checks on the contract, regime, calculation type, period
 * end or centre configuration. It also picks unemployment contribution rates, looks up salary
 * concepts by code, and builds Social Security, IRPF and employer contribution concepts that are
 * added to a Sueldo. Deduction requests go through AnyadirConceptoDeduccionSeguridadSocial or
 * CrearYAnyadirConceptoDeduccionSeguridadSocial, which send them to the employer-contribution
 * helpers when the CotizacionSeguridadSocialACargoEmpresa particularity applies. Every path ends
 * in AnyadirConceptoSeguridadSocial. The methods share instance state such as Ficha, Nomina,
 * Centro, FechaFin and Variaciones, and one predicate replaces a null Variaciones with an empty
 * list.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// True only when every gate passes: the period ends at or after the end of the cutoff day
        /// built below, the contract ends on the period's last day, the payroll is outside the
        /// agrarian, domestic and artists regimes, the contract has no artists special relation,
        /// and the particularity applies; any other case returns false.
        /// </summary>
        public bool AplicaTrabajadorCotizacionEmpresaContingenciasComunesAdicionalDesde31122021()
        {
            DateTime dateTimeProrrogaAplicacionEnAdelante = new DateTime(2021, 12, 31);
            // EndOfDay moves the cutoff to the last moment of that day, so a FechaFin earlier on
            // the cutoff day still fails the test.
            if (FechaFin >= dateTimeProrrogaAplicacionEnAdelante.EndOfDay())
            {
                // A null FechaBaja fails here. The equality needs FechaFin to be an end-of-day
                // value, because FechaBaja is normalised to end of day before the comparison. A
                // null SituacionDesempleoContratacionCaracterEspecial counts as not being an
                // artists relation.
                if (Ficha.DatosContrato.FechaBaja.HasValue
                    && Ficha.DatosContrato.FechaBaja.Value.EndOfDay() == FechaFin
                    && !EsCalculoNominaRegimenAgrario
                    && !EsCalculoRegimenEmpleadosHogar
                    && !EsCalculoRegimenArtistas
                    && (Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial == null
                        || Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Value != TipoRelacionLaboralCaracterEspecialEnum.Artistasenespectaculospublicos))
                {
                    return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorCotizacionEmpresaContingenciasComunesAdicional);
                }
            }
            return false;
        }

        public bool AplicaCalculoPagasExtraPorFechaAlta()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.CalculoPagasExtraPorFechaAlta);
        }

        public bool AplicaExclusionPagasExtrasDistribuidasBrutoLiquido()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.ExclusionPagasExtrasDistribuidasBrutoLiquido);
        }

        public bool AplicaTrabajadorParticipanteProgramaFormacion()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorParticipanteProgramaFormacion);
        }

        /// <summary>
        /// Inverted lookup: garantias IT are calculated unless the worker carries the exclusion
        /// particularity, so with no particularity set this returns true.
        /// </summary>
        public bool AplicaTrabajadorCalculosGarantiasIT()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorExcluidoCalculoGarantiasIT);
        }

        /// <summary>
        /// Inverted like the method above: arrears are calculated unless
        /// TrabajadorExcluidoCalculosAtrasos applies.
        /// </summary>
        private bool AplicaCalculoAtrasos()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorExcluidoCalculosAtrasos);
        }

        /// <summary>
        /// Inverted: the accounting entry is generated unless the centre carries the exclusion
        /// particularity.
        /// </summary>
        private bool AplicaGeneracionAsientoContable()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.CentroExcluidoGeneracionAsientoContable);
        }

        public bool AplicaImprimirFechaAlta()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.ImprimirFechaAlta);
        }

        /// <summary>
        /// Inverted: the breakdown is printed unless NoImprimirDesgloseConceptoSalarial applies.
        /// </summary>
        private bool AplicaImprimirDesgloseConceptoSalarial()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.NoImprimirDesgloseConceptoSalarial);
        }

        public bool AplicaVacacionesDisfrutadasNivelInformativo()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.VacacionesDisfrutadasNivelInformativo);
        }

        /// <summary>
        /// Inverted: percentage-based extra pay applies unless the worker is excluded from it.
        /// </summary>
        public bool AplicaCalculoPagasExtraPorPorcentajeSegunSalarios()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorExcluidoCalculoPagasExtraPorPorcentaje);
        }

        public bool AplicaCalculoPagasExtraSegunImporteProrrateado()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.CalculoPagasExtraSegunImporteProrrateado);
        }

        /// <summary>
        /// Returns the TrabajadorEsDirectivo lookup as it stands.
        /// </summary>
        private bool AplicaConsejeroAdministradorAsimilado()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorEsDirectivo);
        }

        /// <summary>
        /// Needs both conditions: the centre is not excluded from the mutual's accident
        /// contribution, and AplicaCleroDiocesano is false.
        /// </summary>
        public bool AplicaCentroCotizacionMutuaAccidenteTrabajo()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.CentroExcluidoCotizacionMutuaAccidenteTrabajo)
                && !AplicaCleroDiocesano();
        }

        /// <summary>
        /// The net-amount adjustment applies only when CriterioCalculoAtraso is null. While that
        /// criterion is set, this returns false even if the particularity applies.
        /// </summary>
        public bool AplicaAjusteImporteNeto()
        {
            return (particularidadesCalculator.Aplica(ParticularidadesEnum.AjusteImporteNeto)
                && CriterioCalculoAtraso == null);
        }

        /// <summary>
        /// Consults the particularity only for monthly calculations that have at least one
        /// VariacionPeriodoIT or a non-null VariacionDiasExpedienteRegulacion; every other case
        /// returns false.
        /// </summary>
        public bool AplicaTrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT_ERE()
        {
            // Side effect: a null Variaciones is replaced by an empty list, so OfType below does
            // not fail on null and later readers of Variaciones see a list.
            if (Variaciones == null)
            {
                Variaciones = new List<VariacionBase>();
            }
            var variacionesIT = Variaciones.OfType<VariacionPeriodoIT>().ToList();
            if (TipoCalculoNomina == TipoCalculoNominaEnum.Mensual && (variacionesIT.Count > 0
                                                                       || VariacionDiasExpedienteRegulacion != null))
            {
                return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT);
            }
            return false;
        }

        /// <summary>
        /// Same shape as the method above, but only a non-null ERE days variation qualifies, and IT
        /// variations play no part.
        /// </summary>
        public bool AplicaTrabajadorMensualCalculoDevengoDiasActivosMensoDiasEREAjustado()
        {
            return TipoCalculoNomina == TipoCalculoNominaEnum.Mensual && VariacionDiasExpedienteRegulacion != null
                && particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorMensualCalculoDevengoDiasActivosMensoDiasEREAjustado);
        }

        [Obsolete]
        public bool AplicaTrabajadorMensualCalculoDevengoDia31SinRemunerar()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorMensualCalculoDevengoDia31SinRemunerar);
        }

        private bool AplicaCooperativaCotizacionFondoGarantiaSocial()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.CooperativaExcluidaCotizacionFondoGarantiaSocial);
        }

        public bool AplicaSistemaEspecialFrutasHortalizasConservasVegetales()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorSistemaEspecialFrutasHortalizasConservasVegetales);
        }

        public bool AplicaSistemaEspecialAgrarioCotizacionLunesAViernes()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorSistemaEspecialAgrarioCotizacionLunesAViernes);
        }

        public bool AplicaFuncionariosIntegradosAyuntamientos()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.FuncionariosIntegradosAyuntamientos);
        }

        public bool AplicaInterinosIntegradosAyuntamientos()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.InterinosIntegradosAyuntamientos);
        }

        public bool AplicaFuncionariosNuevoIngresoAyuntamientos()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.FuncionariosNuevoIngresoAyuntamientos);
        }

        /// <summary>
        /// Reads the centre's general Social Security configuration. A null centre, a null
        /// configuration, a configuration of another type, AyuntamientosFuncionarios being false or
        /// AyuntamientosReducciones having no value each give false. Otherwise it is true only for
        /// the ExclusionIt reduction; the next two methods repeat this chain for their own
        /// reduction value.
        /// </summary>
        public bool AplicaCoeficienteReductorMUNPALExclusionIT()
        {
            return Centro != null && Centro.ConfiguracionSeguridadSocial != null
                   && Centro.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialGeneral
                   && (Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosFuncionarios
                   && (Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosReducciones.HasValue
                   && ((Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosReducciones.Value == AyuntamientosReducciones.ExclusionIt);
        }

        /// <summary>
        /// Same guard chain as AplicaCoeficienteReductorMUNPALExclusionIT, matching
        /// FuncionariosAdministracionLocalIntegradosRegimenGeneral.
        /// </summary>
        public bool AplicaCoeficienteReductorMUNPALFuncionariosAdministracionLocalIntegradosRegimenGeneral()
        {
            return Centro != null && Centro.ConfiguracionSeguridadSocial != null
                   && Centro.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialGeneral
                   && (Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosFuncionarios
                   && (Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosReducciones.HasValue
                   && ((Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosReducciones.Value == AyuntamientosReducciones.FuncionariosAdministracionLocalIntegradosRegimenGeneral);
        }

        /// <summary>
        /// Same guard chain again, matching AyuntamientosIncluidosApartadoDos; at most one of the
        /// three MUNPAL predicates can be true for a given centre.
        /// </summary>
        public bool AplicaCoeficienteReductorMUNPALAyuntamientosIncluidosApartadoDos()
        {
            return Centro != null && Centro.ConfiguracionSeguridadSocial != null
                   && Centro.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialGeneral
                   && (Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosFuncionarios
                   && (Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosReducciones.HasValue
                   && ((Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialGeneral).AyuntamientosReducciones.Value == AyuntamientosReducciones.AyuntamientosIncluidosApartadoDos);
        }

        /// <summary>
        /// Only part-time contracts can qualify; full-time contracts return false without
        /// consulting the particularity.
        /// </summary>
        public bool AplicaCalculoImporteMensualDistribucionJornada()
        {
            return Ficha.DatosContrato.ContratoTiempoParcial
                && particularidadesCalculator.Aplica(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada);
        }

        /// <summary>
        /// Requires a part-time contract, the AbonarProporcionDiasDescansoSemanal particularity,
        /// and also the monthly distribution particularity checked through
        /// AplicaCalculoImporteMensualDistribucionJornada.
        /// </summary>
        public bool AplicaAbonarProporcionDiasDescansoSemanal()
        {
            return Ficha.DatosContrato.ContratoTiempoParcial && particularidadesCalculator.Aplica(ParticularidadesEnum.AbonarProporcionDiasDescansoSemanal)
                                                             && AplicaCalculoImporteMensualDistribucionJornada();
        }

        public bool AplicaRegularizacionPagasExtrasPorCambioDistribucion()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.RegularizacionPagasExtrasPorCambioDistribucion);
        }

        public bool AplicaCalculoPagasExtrasVacacionesNoDisfrutadasPorCoeficienteParcialidad()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.CalculoPagasExtrasVacacionesNoDisfrutadasPorCoeficienteParcialidad);
        }

        public bool AplicaTrabajadorPracticasRemuneradas()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorPracticasRemuneradas);
        }

        public bool AplicaTrabajadorPracticasNoRemuneradas()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorPracticasNoRemuneradas);
        }

        public bool AplicaCoeficienteTrabajadorJubiladoParcial()
        {
            return particularidadesCalculator.Aplica(ParticularidadesEnum.CoeficienteTrabajadorJubiladoParcial);
        }

        public bool AplicaCrearVariacionDiasJornadasReales()
        {
            return !particularidadesCalculator.Aplica(ParticularidadesEnum.NoCrearVariacionDiasJornadasReales);
        }

        /// <summary>
        /// True when either the paid or the unpaid internship particularity applies.
        /// </summary>
        public bool AplicaTrabajadorPracticas()
        {
            return AplicaTrabajadorPracticasRemuneradas() || AplicaTrabajadorPracticasNoRemuneradas();
        }

        /// <summary>
        /// Null whenever AplicaReduccionJornada is false. Otherwise it is the start of day of the
        /// contract's reduction start date, or of FechaAlta when no reduction date is set;
        /// FechaAlta.Value throws if both dates are missing.
        /// </summary>
        public DateTime? FechaInicioReduccionJornada
        {
            get
            {
                return AplicaReduccionJornada ? (Ficha.DatosContrato.DatosContratoAfiliacion.FechaInicioReduccionJornada ?? Ficha.DatosContrato.FechaAlta.Value).StartOfDay() : (DateTime?)null;
            }
        }

        /// <summary>
        /// A reduction counts only when the ReduccionJornada flag is set and TipoReduccionJornada
        /// is non-null and holds a value. The flag alone is not enough.
        /// </summary>
        public bool AplicaReduccionJornada
        {
            get
            {
                return Ficha.DatosContrato.DatosContratoAfiliacion.ReduccionJornada
                       && (Ficha.DatosContrato.DatosContratoAfiliacion.TipoReduccionJornada != null
                           && Ficha.DatosContrato.DatosContratoAfiliacion.TipoReduccionJornada.Value.HasValue);
            }
        }

        /// <summary>
        /// Only the ConIntegracionOAplazamientoLaboralRP reduction type can give true. Every other
        /// type, and the case where no reduction applies, returns false.
        /// </summary>
        public bool AplicaReduccionJornadaConCoeficiente()
        {
            bool aplicaReduccionJornada = false;
            if (AplicaReduccionJornada)
            {
                switch (Ficha.DatosContrato.DatosContratoAfiliacion.TipoReduccionJornada.Value)
                {
                    case TipoReduccionJornadaEnum.ConIntegracionOAplazamientoLaboralRP:
                        // The type also needs at least one IT variation in the month; with none
                        // the result is false.
                        aplicaReduccionJornada = VariacionesITDelMes.Any();
                        if (aplicaReduccionJornada)
                        {
                            // Uses the first IT variation in collection order and takes the start
                            // of day of its initial leave date; a null FechaBajaInicial throws
                            // here.
                            DateTime fechaBajaIT = VariacionesITDelMes.First().FechaBajaInicial.Value.StartOfDay();
                            // The upper bound comes from the reduction start plus two years, so it
                            // never sits before the reduction start, and the test depends on how
                            // the reduction start compares with fechaBajaIT. Example: leave from
                            // day 10 and reduction from day 15 falls in range; reduction from day
                            // 5 lies before the lower bound and gives false.
                            aplicaReduccionJornada = FechaInicioReduccionJornada.Value.Between(fechaBajaIT, FechaInicioReduccionJornada.Value.AddYears(2).EndOfDay());
                        }
                        break;
                    default:
                        aplicaReduccionJornada = false;
                        break;
                }
            }
            return aplicaReduccionJornada;
        }

        /// <summary>
        /// Checks in a fixed order: temporary full-time, temporary part-time, then inmates with
        /// work activity. The first match replaces the incoming rate with the matching
        /// PorcentajesCotizacion rate. When none matches, the argument comes back unchanged; for
        /// example, an input of 2 returns 2.
        /// </summary>
        public decimal AplicarPorcentajeDesempleoTrabajador(decimal desempleoTrabajador)
        {
            if (AplicaTrabajadorCotizacionDesempleoTiempoCompleto())
            {
                desempleoTrabajador = PorcentajesCotizacion.DesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador;
                return desempleoTrabajador;
            }
            if (AplicaTrabajadorCotizacionDesempleoTiempoParcial())
            {
                desempleoTrabajador = PorcentajesCotizacion.DesempleoContratosDuracionDeterminadaTiempoParcialTrabajador;
                return desempleoTrabajador;
            }
            if (AplicaReclusosConActividadLaboral())
            {
                desempleoTrabajador = PorcentajesCotizacion.DesempleoContratosIndefinidosTrabajador;
                return desempleoTrabajador;
            }
            return desempleoTrabajador;
        }

        /// <summary>
        /// Uses the same order of checks as the worker-side method, so the worker rate and the
        /// employer rate always come from the same contract category.
        /// </summary>
        public decimal AplicarPorcentajeDesempleoEmpresa(decimal desempleoEmpresa)
        {
            if (AplicaTrabajadorCotizacionDesempleoTiempoCompleto())
            {
                desempleoEmpresa = PorcentajesCotizacion.DesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa;
                return desempleoEmpresa;
            }
            if (AplicaTrabajadorCotizacionDesempleoTiempoParcial())
            {
                desempleoEmpresa = PorcentajesCotizacion.DesempleoContratosDuracionDeterminadaTiempoParcialEmpresa;
                return desempleoEmpresa;
            }
            if (AplicaReclusosConActividadLaboral())
            {
                desempleoEmpresa = PorcentajesCotizacion.DesempleoContratosIndefinidosEmpresa;
                return desempleoEmpresa;
            }
            return desempleoEmpresa;
        }

        /// <summary>
        /// Reads every ConceptoSalarial from the repository and keeps the first whose Codigo equals
        /// p. If no concept has that code, it throws InvalidOperationException with a translated
        /// message formatted with the code.
        /// </summary>
        public ConceptoSalarial ObtenerConceptoSalarialPorCodigo(int p)
        {
            ConceptoSalarial concepto = RepositoryFactory.GetAll<ConceptoSalarial>().FirstOrDefault(x => x.Codigo == p);
            if (concepto == null)
            {
                throw new InvalidOperationException(
                    string.Format(ResourceProviderFactory.TranslateLabel("NoConceptoSalarialXObligatorioCalcularNomina"), p));
            }
            return concepto;
        }

        /// <summary>
        /// The IRPF variant passes irpf as true, so the call never goes to the
        /// employer-contribution branch, and the concept is added to Nomina.
        /// </summary>
        protected bool AnyadirConceptoDeduccionIRPF(string descripcion, string codigo, decimal porcentaje, decimal baseCalculo, bool isHoraExtra,
            TipoConceptoEnum tipo)
        {
            return AnyadirConceptoDeduccionSeguridadSocial(descripcion, codigo, porcentaje, baseCalculo, isHoraExtra, tipo, Nomina, true);
        }

        /// <summary>
        /// Non-IRPF variant that targets Nomina; it can go to the employer-contribution branch.
        /// </summary>
        protected bool AnyadirConceptoDeduccionSeguridadSocial(string descripcion, string codigo, decimal porcentaje, decimal baseCalculo, bool isHoraExtra,
            TipoConceptoEnum tipo)
        {
            return AnyadirConceptoDeduccionSeguridadSocial(descripcion, codigo, porcentaje, baseCalculo, isHoraExtra, tipo, Nomina, false);
        }

        protected bool AnyadirConceptoDeduccionSeguridadSocial(string descripcion, string codigo, decimal porcentaje, decimal baseCalculo, bool isHoraExtra,
            TipoConceptoEnum tipo, Sueldo sueldo, bool irpf)
        {
            // Nomina must be set even when a different sueldo receives the concept. A null Nomina
            // throws before any calculation.
            if (Nomina == null)
            {
                throw new InvalidOperationException(
                    ResourceProviderFactory.TranslateLabel("NominaNoNullCalcularDeducciones"));
            }

            // When Social Security is paid by the company and this is not IRPF, the concept
            // becomes an employer contribution. It calls the overload that takes sueldo directly,
            // so the trainee zero-percentage step in the six-argument overload does not run on
            // this path.
            if (particularidadesCalculator.Aplica(ParticularidadesEnum.CotizacionSeguridadSocialACargoEmpresa) && irpf == false)
            {
                return AnyadirAportacionSeguridadSocialEmpresa(codigo, descripcion, porcentaje, baseCalculo, isHoraExtra, tipo, sueldo);
            }
            decimal importe = 0;

            // A calculated-amount variation whose concept code, as a string, equals codigo
            // supplies the amount; the first match is used and porcentaje and baseCalculo are
            // ignored for the amount.
            if ((VariacionesImporteConceptosCalculados != null) && VariacionesImporteConceptosCalculados.Any(x => x.Concepto.Codigo.ToString() == codigo))
            {
                importe = VariacionesImporteConceptosCalculados.Where(x => x.Concepto.Codigo.ToString() == codigo).First().Importe;
            }
            else
            {
                // The rate is a percentage, so it is divided by 100 first; for example, 4.7 on a
                // base of 1500 gives 70.5.
                importe = porcentaje / 100m * baseCalculo;
            }

            // Both the variation amount and the computed amount pass through Redondear before the
            // concept is built.
            decimal importeRedondeado = importe.Redondear();

            var concepto = NominasFactory.CrearConceptoSalarialNomina(codigo, descripcion, porcentaje, baseCalculo, 0, importeRedondeado, true, isHoraExtra, tipo);

            // Returns false only when the factory produced no concept; in that case nothing is
            // added.
            return AnyadirConceptoSeguridadSocial(concepto, sueldo);
        }

        protected bool AnyadirAportacionSeguridadSocialEmpresa(string codigo, string descripcion, decimal porcentaje, decimal basecalculo, bool isHoraExtra,
            TipoConceptoEnum tipo)
        {
            // A payroll marked as a trainee gets a zero percentage; a null EsTrabajadorFormacion
            // counts as not a trainee.
            if (Nomina.EsTrabajadorFormacion.HasValue)
                if (Nomina.EsTrabajadorFormacion.Value)
                    porcentaje = 0m;
            return AnyadirAportacionSeguridadSocialEmpresa(codigo, descripcion, porcentaje, basecalculo, isHoraExtra, tipo, Nomina);
        }

        protected bool AnyadirAportacionSeguridadSocialEmpresa(string codigo, string descripcion, decimal porcentaje, decimal basecalculo, bool isHoraExtra,
            TipoConceptoEnum tipo, Sueldo sueldo)
        {
            var concepto = CrearAportacionSeguridadSocialEmpresa(codigo, descripcion, porcentaje, basecalculo, isHoraExtra, tipo);
            return AnyadirConceptoSeguridadSocial(concepto, sueldo);
        }

        /// <summary>
        /// Fixed-amount variant: cuota is the amount itself rather than a rate. Unlike the
        /// percentage path, it goes to the employer whenever the particularity applies, with no
        /// IRPF exception. The cuota becomes 0 whenever AplicaCuotas is false.
        /// </summary>
        protected bool CrearYAnyadirConceptoDeduccionSeguridadSocial(string codigo, string descripcion, decimal cuota, decimal baseCalculo, bool isHoraExtra,
            TipoConceptoEnum tipo, Sueldo sueldo)
        {
            if (particularidadesCalculator.Aplica(ParticularidadesEnum.CotizacionSeguridadSocialACargoEmpresa))
            {
                return CrearYAnyadirAportacionSeguridadSocialEmpresa(codigo, descripcion, AplicaCuotas() ? cuota : 0m, baseCalculo, isHoraExtra, tipo, sueldo);
            }

            // The percentage is passed as 1 because the amount here is the given cuota and does
            // not come from a rate times a base.
            var concepto = NominasFactory.CrearConceptoSalarialNomina(codigo, descripcion, 1, baseCalculo, 0, AplicaCuotas() ? cuota : 0m, false, isHoraExtra, tipo);
            return AnyadirConceptoSeguridadSocial(concepto, sueldo);
        }

        protected bool CrearYAnyadirAportacionSeguridadSocialEmpresa(string codigo, string descripcion, decimal cuota, decimal basecalculo, bool isHoraExtra,
            TipoConceptoEnum tipo, Sueldo sueldo)
        {
            // The percentage starts at 1 and drops to 0 for trainee payrolls, while the cuota is
            // passed on as it is, subject only to AplicaCuotas.
            decimal porcentaje = 1;
            if (Nomina.EsTrabajadorFormacion.HasValue)
                if (Nomina.EsTrabajadorFormacion.Value)
                    porcentaje = 0m;
            var concepto = NominasFactory.CrearAportacionEmpresa(codigo, descripcion, basecalculo, porcentaje, AplicaCuotas() ? cuota : 0m, false, isHoraExtra, tipo);
            return AnyadirConceptoSeguridadSocial(concepto, sueldo);
        }

        /// <summary>
        /// Every add path ends here. A null concept returns false without touching sueldo; a
        /// non-null concept is added to the given sueldo, which must not be null.
        /// </summary>
        protected bool AnyadirConceptoSeguridadSocial(Concepto concepto, Sueldo sueldo)
        {
            if (concepto != null)
            {
                sueldo.AnyadirConcepto(concepto);
                return true;
            }
            return false;
        }
    }
}
