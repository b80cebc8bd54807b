/*
 * Computes payroll contribution bases for maritime-regime workers, replacing the base payroll
 * calculation when the centre's contribution group is IIA, IIB or III; for other groups most
 * overrides defer to the base class. For those groups, each base starts from a fixed monthly
 * amount. That amount comes from the tariff limit that matches the centre's maritime zone and the
 * contract's tariff, and is prorated over the days in alta. For contingencias comunes and
 * unemployment it is also multiplied by the group's reduction coefficient. The normalisation
 * methods then apply part-time scaling, add temporary incapacity, minimum-base and ERE amounts,
 * and raise the result to the substituted worker's base for relief contracts. The tariff limit and
 * the minimum-base amounts are cached in fields on first read, so they hold for the life of the
 * instance, and the file also splits diets and mileage into exempt and non-exempt parts and
 * spreads solidarity tranches across the payrolls of one month.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Core = Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class CalculoNominaRegimenMar : CalculoNominaBase
    {

        #region Propiedades

        /// <summary>
        /// Cache for the tariff limit; filled by LimiteGrupoRegimenMarTarifa on its first
        /// successful lookup and read directly by ObtenerBaseCotizacionMensual once that property
        /// has been checked.
        /// </summary>
        private LimiteGrupoRegimenMar limiteGrupoRegimenMarTarifa;
        /// <summary>
        /// Rates and limits passed to the constructor; the same object goes to the base class as
        /// its percentage source and here supplies the group coefficients, diet exempt limits and
        /// mileage rates.
        /// </summary>
        public CotizacionRegimenMar BasesCotizacion { get; set; }


        /// <summary>
        /// Cast with as, so a centre whose configuration is not the maritime type yields null and
        /// every member that reads RegimenLaboral through it throws.
        /// </summary>
        public ConfiguracionSeguridadSocialMar ConfiguracionSeguridadSocialMar
        {
            get
            {
                return Centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialMar;
            }
        }

        /// <summary>
        /// Multiplier picked by contribution group: IIA, IIB and III take their own value from
        /// BasesCotizacion, any other group gets 1, which leaves a base unchanged. For example a
        /// group value of 0.5 turns a 1800 monthly amount into 900.
        /// </summary>
        public decimal CoeficienteReductor
        {
            get
            {
                if (ConfiguracionSeguridadSocialMar.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA)
                {
                    return BasesCotizacion.GrupoIIA;
                }
                else if (ConfiguracionSeguridadSocialMar.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB)
                {
                    return BasesCotizacion.GrupoIIB;
                }
                else if (ConfiguracionSeguridadSocialMar.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII)
                {
                    return BasesCotizacion.GrupoIII;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// True only for groups IIA, IIB and III; this is the switch most overrides check before
        /// replacing the base class's calculation.
        /// </summary>
        public bool IsZonaGrupo
        {
            get
            {
                return (ConfiguracionSeguridadSocialMar.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA ||
                   ConfiguracionSeguridadSocialMar.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB ||
                   ConfiguracionSeguridadSocialMar.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
            }
        }

        /// <summary>
        /// Looks the tariff limit up once per instance: finds the zone entry whose maritime zone Id
        /// equals the centre's, asks it for the limit of the contract's tariff and caches it.
        /// Returns null outside the three groups. Tarifa must be a GrupoTarifaRegimenMar, since the
        /// as cast would otherwise give null.
        /// </summary>
        public LimiteGrupoRegimenMar LimiteGrupoRegimenMarTarifa
        {
            get
            {
                if (IsZonaGrupo)
                {
                    // A null limit is not cached, so a lookup that yields null is repeated on
                    // every read.
                    if (limiteGrupoRegimenMarTarifa != null)
                    {
                        return this.limiteGrupoRegimenMarTarifa;
                    }
                    DatosContrato datosContrato = Ficha.DatosContrato;
                    // Matching is by zone Id; if several entries share the zone, the first one is
                    // taken.
                    ZonaGrupoRegimenMar zonaGrupoRegimenmar = ((Tarifa as GrupoTarifaRegimenMar).ZonasGrupoRegimenMar.Where(x => x.ZonaMaritima.Id == ConfiguracionSeguridadSocialMar.ZonaMaritima.Id)).FirstOrDefault();

                    // No zone entry for the centre's maritime zone stops the payroll with an
                    // exception instead of producing a zero base.
                    if (zonaGrupoRegimenmar == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("GrupoTarifaRegimenMarNoDefinidoCorrectamente"));
                    }

                    // The zone comes from the centre and the limit within that zone from the
                    // contract's tariff.
                    limiteGrupoRegimenMarTarifa = zonaGrupoRegimenmar.ObtenerLimiteDelGrupo(datosContrato.Tarifa);

                    return this.limiteGrupoRegimenMarTarifa;
                }
                return null;
            }
        }

        /// <summary>
        /// Minimum-base amount for contingencias comunes: while AplicaBasesCotizacion holds it is
        /// computed once and kept in the nullable field. With a tariff limit it is the monthly
        /// amount prorated by DiasMesBases over DiasCotizadosBaseMinima, e.g. 1800 / 30 * 5 = 300;
        /// without one the base class's value is used.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaCC
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    // The cached value is returned as stored; the rounding at the end only runs on
                    // the call that fills the cache or sets zero.
                    if (this.importeCotizadoBaseMinimaCC.HasValue)
                    {
                        return this.importeCotizadoBaseMinimaCC.Value;
                    }
                    else
                    {
                        if (this.LimiteGrupoRegimenMarTarifa != null)
                        {
                            this.importeCotizadoBaseMinimaCC = LimiteGrupoRegimenMarTarifa.CotizacionMensual / DiasMesBases * DiasCotizadosBaseMinima;
                        }
                        else
                        {
                            this.importeCotizadoBaseMinimaCC = base.ImporteCotizadoBaseMinimaCC;
                        }
                    }
                }
                else
                {
                    // Overwrites the cache with zero on each call where bases do not apply, so a
                    // later call where they do apply returns this zero instead of computing.
                    this.importeCotizadoBaseMinimaCC = 0;
                }
                return importeCotizadoBaseMinimaCC.Value.Redondear();
            }
        }

        /// <summary>
        /// Same scheme as the CC amount, prorated over the unpaid-leave days and rounded before it
        /// is cached.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (this.importeCotizadoBaseMinimaPermisoNoRetribuidoCC.HasValue)
                    {
                        return this.importeCotizadoBaseMinimaPermisoNoRetribuidoCC.Value;
                    }
                    else
                    {
                        if (this.LimiteGrupoRegimenMarTarifa != null)
                        {
                            this.importeCotizadoBaseMinimaPermisoNoRetribuidoCC = (LimiteGrupoRegimenMarTarifa.CotizacionMensual / DiasMesBases * DiasCotizadosBaseMinimaPermisoNoRetribuido).Redondear();
                        }
                        else
                        {
                            this.importeCotizadoBaseMinimaPermisoNoRetribuidoCC = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC;
                        }
                    }
                }
                else
                {
                    this.importeCotizadoBaseMinimaPermisoNoRetribuidoCC = 0;
                }
                return importeCotizadoBaseMinimaPermisoNoRetribuidoCC.Value.Redondear();
            }
        }

        /// <summary>
        /// Same scheme for absence days, rounded before caching.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaAbsentismoCC
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (this.importeCotizadoBaseMinimaAbsentismoCC.HasValue)
                    {
                        return this.importeCotizadoBaseMinimaAbsentismoCC.Value;
                    }
                    else
                    {
                        if (this.LimiteGrupoRegimenMarTarifa != null)
                        {
                            this.importeCotizadoBaseMinimaAbsentismoCC = (LimiteGrupoRegimenMarTarifa.CotizacionMensual / DiasMesBases * DiasCotizadosBaseMinimaAbsentismo).Redondear();
                        }
                        else
                        {
                            this.importeCotizadoBaseMinimaAbsentismoCC = base.ImporteCotizadoBaseMinimaAbsentismoCC;
                        }
                    }
                }
                else
                {
                    this.importeCotizadoBaseMinimaAbsentismoCC = 0;
                }
                return this.importeCotizadoBaseMinimaAbsentismoCC.Value.Redondear();
            }
        }

        /// <summary>
        /// Professional contingencies use the same monthly amount and days as the CC amount, so for
        /// the groups both give the same figure; it is held in its own cache field.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaCP
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (this.importeCotizadoBaseMinimaCP.HasValue)
                    {
                        return this.importeCotizadoBaseMinimaCP.Value;
                    }
                    else
                    {
                        if (this.LimiteGrupoRegimenMarTarifa != null)
                        {
                            this.importeCotizadoBaseMinimaCP = LimiteGrupoRegimenMarTarifa.CotizacionMensual / DiasMesBases * DiasCotizadosBaseMinima;
                        }
                        else
                        {
                            this.importeCotizadoBaseMinimaCP = base.ImporteCotizadoBaseMinimaCP;
                        }
                    }
                }
                else
                {
                    this.importeCotizadoBaseMinimaCP = 0;
                }
                return this.importeCotizadoBaseMinimaCP.Value.Redondear();
            }
        }

        /// <summary>
        /// Unpaid-leave amount for professional contingencies; same formula as the CC version, in a
        /// separate cache.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (this.importeCotizadoBaseMinimaPermisoNoRetribuidoCP.HasValue)
                    {
                        return this.importeCotizadoBaseMinimaPermisoNoRetribuidoCP.Value;
                    }
                    else
                    {
                        if (this.LimiteGrupoRegimenMarTarifa != null)
                        {
                            this.importeCotizadoBaseMinimaPermisoNoRetribuidoCP = (LimiteGrupoRegimenMarTarifa.CotizacionMensual / DiasMesBases * DiasCotizadosBaseMinimaPermisoNoRetribuido).Redondear();
                        }
                        else
                        {
                            this.importeCotizadoBaseMinimaPermisoNoRetribuidoCP = base.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP;
                        }
                    }
                }
                else
                {
                    this.importeCotizadoBaseMinimaPermisoNoRetribuidoCP = 0;
                }
                return importeCotizadoBaseMinimaPermisoNoRetribuidoCP.Value.Redondear();
            }
        }

        /// <summary>
        /// Absence amount for professional contingencies, computed like its CC counterpart.
        /// </summary>
        public override decimal ImporteCotizadoBaseMinimaAbsentismoCP
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (this.importeCotizadoBaseMinimaAbsentismoCP.HasValue)
                    {
                        return this.importeCotizadoBaseMinimaAbsentismoCP.Value;
                    }
                    else
                    {
                        if (this.LimiteGrupoRegimenMarTarifa != null)
                        {
                            this.importeCotizadoBaseMinimaAbsentismoCP = (LimiteGrupoRegimenMarTarifa.CotizacionMensual / DiasMesBases * DiasCotizadosBaseMinimaAbsentismo).Redondear();
                        }
                        else
                        {
                            this.importeCotizadoBaseMinimaAbsentismoCP = base.ImporteCotizadoBaseMinimaAbsentismoCP;
                        }
                    }
                }
                else
                {
                    this.importeCotizadoBaseMinimaAbsentismoCP = 0;
                }
                return importeCotizadoBaseMinimaAbsentismoCP.Value.Redondear();
            }
        }

        /// <summary>
        /// For the groups, unemployment base = normalised unemployment base plus the IT
        /// professional base for days in alta scaled by the reduction coefficient; e.g. 900 + 200 *
        /// 0.5 = 1000. Without an IT calculation only the normalised base is returned.
        /// </summary>
        public override decimal BaseDesempleoTotal
        {
            get
            {
                if (IsZonaGrupo)
                {
                    if (this.CalculoPrestacionesIT != null)
                    {
                        return BaseDesempleoNormalizada + (this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta * CoeficienteReductor);
                    }
                    else
                    {
                        return BaseDesempleoNormalizada;
                    }
                }
                else
                {
                    return base.BaseDesempleoTotal;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the rates object once but uses it twice: the base class receives it as its
        /// percentage source and this class keeps it in BasesCotizacion for its own lookups.
        /// </summary>
        protected internal CalculoNominaRegimenMar(CotizacionRegimenMar porcentajeCotizacion, IRepositoryFactory repositoryFactory,
            IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin,

            Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(fechaInicio, fechaFin, trabajador, contrato,
            ficha, porcentajeCotizacion, centro, repositoryFactory, conceptosCalculadosService)
        {
            this.BasesCotizacion = porcentajeCotizacion;
        }

        /// <summary>
        /// For the groups, part-time and discontinuous contracts scale the base by
        /// CoeficienteTiempoParcial divided by 10, read as a percentage: a coefficient of 500 gives
        /// 50, so 1000 becomes 500. A coefficient of zero leaves the base whole. The result is
        /// rounded in every case, also when no scaling applies.
        /// </summary>
        private decimal AplicarCoeficienteParcialidad(decimal baseNormalizada)
        {

            if (IsZonaGrupo)
            {

                if (Ficha.DatosContrato.ContratoTiempoParcial
                     || (Ficha.DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Discontinuo))
                {
                    var porcentajeParcialidad = Ficha.DatosContrato.CoeficienteTiempoParcial.Safe() / 10;
                    if (porcentajeParcialidad > 0)
                    {
                        // The base is rounded before scaling and again on return, so the result
                        // can differ by a cent from scaling the raw value.
                        baseNormalizada = baseNormalizada.Redondear() * porcentajeParcialidad / 100;
                    }
                }
            }
            return baseNormalizada.Redondear();

        }



        #endregion

        #region Methods


        /// <summary>
        /// For the groups the result does not depend on bcc: the CC base is the tariff amount for
        /// the days in alta times the reduction coefficient, after part-time scaling. IT,
        /// minimum-base and ERE amounts are added afterwards, and relief workers are floored at the
        /// substituted worker's base.
        /// </summary>
        public override decimal NormalizarBCC(decimal bcc, bool calcularSolidaridad = true)
        {
            if (IsZonaGrupo)
            {
                decimal baseNormalizada = this.ObtenerBaseCotizacionMensual(bcc, DiasCotizadosAlta) * CoeficienteReductor;

                baseNormalizada = AplicarCoeficienteParcialidad(baseNormalizada);

                if (calcularSolidaridad)
                {
                    // Runs before IT and minimum-base amounts are added, so the tranches see only
                    // the tariff base of the days in alta; the maximum is that same tariff amount
                    // times the coefficient.
                    AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(baseNormalizada, this.ObtenerMaximoMesCalculadoCC(DiasCotizadosAlta) * CoeficienteReductor);
                }
                if (this.CalculoPrestacionesIT != null)
                {
                    // IT for all days is added unscaled here, while BaseDesempleoTotal scales the
                    // IT days in alta by the coefficient.
                    baseNormalizada = baseNormalizada + this.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                baseNormalizada = baseNormalizada + this.ImporteCotizadoBaseMinimaCC + BCCDiasEre;
                // For a relief worker the base is raised to the substituted worker's base when
                // that is higher; it is never lowered.
                if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if ((this.BCCTrabajadorSustituido.HasValue) && (this.BCCTrabajadorSustituido.Value > baseNormalizada))
                    {
                        baseNormalizada = this.BCCTrabajadorSustituido.Value;
                    }
                }
                return baseNormalizada;
            }
            else
            {
                return base.NormalizarBCC(bcc, calcularSolidaridad);
            }
        }

        /// <summary>
        /// Professional base for the groups: tariff amount for days in alta with part-time scaling,
        /// plus IT, the CP minimum-base amount and ERE days, then floored by the substituted
        /// worker's base. Unlike the CC base, no reduction coefficient is applied and no solidarity
        /// tranches are computed.
        /// </summary>
        public override decimal NormalizarBCP(decimal bcp)
        {
            if (IsZonaGrupo)
            {
                decimal baseNormalizada = this.ObtenerBaseCotizacionMensual(bcp, DiasCotizadosAlta);
                baseNormalizada = AplicarCoeficienteParcialidad(baseNormalizada);

                if (this.CalculoPrestacionesIT != null)
                {
                    baseNormalizada = baseNormalizada + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                baseNormalizada = baseNormalizada + this.ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;

                if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if ((this.BCPTrabajadorSustituido.HasValue) && (this.BCPTrabajadorSustituido.Value > baseNormalizada))
                    {
                        baseNormalizada = this.BCPTrabajadorSustituido.Value;
                    }
                }
                return baseNormalizada;
            }
            else
            {
                return base.NormalizarBCP(bcp);
            }
        }

        /// <summary>
        /// Same steps as NormalizarBCP, but the tariff amount is first multiplied by the reduction
        /// coefficient, as in the CC base; e.g. 1800 for 30 days at a coefficient of 0.5 gives 900
        /// before IT and minimum amounts.
        /// </summary>
        protected override decimal NormalizarBaseDesempleo(decimal bcp)
        {
            if (IsZonaGrupo)
            {
                decimal baseNormalizada = this.ObtenerBaseCotizacionMensual(bcp, DiasCotizadosAlta) * CoeficienteReductor;
                baseNormalizada = AplicarCoeficienteParcialidad(baseNormalizada);

                if (this.CalculoPrestacionesIT != null)
                {
                    baseNormalizada = baseNormalizada + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                baseNormalizada = baseNormalizada + ImporteCotizadoBaseMinimaCP + BCPDiasEre;

                if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if ((this.BCPTrabajadorSustituido.HasValue) && (this.BCPTrabajadorSustituido.Value > baseNormalizada))
                    {
                        baseNormalizada = this.BCPTrabajadorSustituido.Value;
                    }
                }
                return baseNormalizada;

            }
            return base.NormalizarBaseDesempleo(bcp);
        }
        /// <summary>
        /// Vocational training base for the groups, built exactly as the professional base, without
        /// the reduction coefficient.
        /// </summary>
        protected override decimal NormalizarBaseFormacionProfesional(decimal bcp)
        {
            if (IsZonaGrupo)
            {
                decimal baseNormalizada = this.ObtenerBaseCotizacionMensual(bcp, this.DiasCotizadosAlta);
                baseNormalizada = AplicarCoeficienteParcialidad(baseNormalizada);

                if (this.CalculoPrestacionesIT != null)
                {
                    baseNormalizada = baseNormalizada + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                baseNormalizada = baseNormalizada + ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;
                if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if ((this.BCPTrabajadorSustituido.HasValue) && (this.BCPTrabajadorSustituido.Value > baseNormalizada))
                    {
                        baseNormalizada = this.BCPTrabajadorSustituido.Value;
                    }
                }
                return baseNormalizada;
            }
            return base.NormalizarBaseFormacionProfesional(bcp);
        }

        /// <summary>
        /// Fogasa base for the groups, following the same steps as the professional base.
        /// </summary>
        protected override decimal NormalizarBaseFogasa(decimal bcp)
        {
            if (IsZonaGrupo)
            {
                decimal baseNormalizada = this.ObtenerBaseCotizacionMensual(bcp, this.DiasCotizadosAlta);
                baseNormalizada = AplicarCoeficienteParcialidad(baseNormalizada);

                if (this.CalculoPrestacionesIT != null)
                {
                    baseNormalizada = baseNormalizada + this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                baseNormalizada = baseNormalizada + ImporteCotizadoBaseMinimaCP + this.BCPDiasEre;
                if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
                {
                    if ((this.BCPTrabajadorSustituido.HasValue) && (this.BCPTrabajadorSustituido.Value > baseNormalizada))
                    {
                        baseNormalizada = this.BCPTrabajadorSustituido.Value;
                    }
                }
                return baseNormalizada;
            }
            return base.NormalizarBaseFogasa(bcp);
        }


        /// <summary>
        /// Monthly tariff amount over a fixed 30-day month times the days given, rounded: 1800 / 30
        /// * 15 = 900. The bc argument does not enter the result, and outside the groups or with no
        /// tariff limit the method returns 0 rather than the base class's figure.
        /// </summary>
        public override decimal ObtenerBaseCotizacionMensual(decimal bc, decimal diasCotizadosAlta)
        {
            if (IsZonaGrupo && this.LimiteGrupoRegimenMarTarifa != null)
            {
                // Reads the field directly; the property check in the condition above has just
                // filled it.
                return (this.limiteGrupoRegimenMarTarifa.CotizacionMensual / 30 * diasCotizadosAlta).Redondear();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// For the groups the monthly maximum and minimum, for CC and CP alike, all come from the
        /// same tariff amount, so floor and ceiling coincide.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            if (IsZonaGrupo)
            {
                return this.ObtenerBaseCotizacionMensual(BCC, diasCotizadosAlta);
            }
            else
            {
                return base.ObtenerMaximoMesCalculadoCC(diasCotizadosAlta);
            }
        }

        /// <summary>
        /// Professional-contingency maximum, again the tariff amount for the given days.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            if (IsZonaGrupo)
            {
                return this.ObtenerBaseCotizacionMensual(BCP, diasCotizadosAlta);
            }
            else
            {
                return base.ObtenerMaximoMesCalculadoCP(diasCotizadosAlta);
            }
        }

        /// <summary>
        /// Also the tariff amount; NormalizarBRDCC calls it with one day to build its daily floor.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            if (IsZonaGrupo)
            {
                return this.ObtenerBaseCotizacionMensual(BCC, diasCotizadosAlta);
            }
            else
            {
                return base.ObtenerMinimoMesCalculadoCC(diasCotizadosAlta);
            }
        }

        /// <summary>
        /// NormalizarBRDCP calls this with one day for its floor, and the ceiling it uses has the
        /// same value.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            if (IsZonaGrupo)
            {
                return this.ObtenerBaseCotizacionMensual(BCP, diasCotizadosAlta);
            }
            else
            {
                return base.ObtenerMinimoMesCalculadoCP(diasCotizadosAlta);
            }
        }

        /// <summary>
        /// Property forms of the limits use the current days in alta; each equals
        /// ObtenerBaseCotizacionMensual for those days.
        /// </summary>
        public override decimal MinimoMesCalculadoCC
        {
            get
            {
                if (IsZonaGrupo)
                {
                    return this.ObtenerBaseCotizacionMensual(BCC, DiasCotizadosAlta);
                }
                else
                {
                    return base.MinimoMesCalculadoCC;
                }
            }
        }

        /// <summary>
        /// Same tariff amount as the CC minimum, for professional contingencies.
        /// </summary>
        public override decimal MinimoMesCalculadoCP
        {
            get
            {
                if (IsZonaGrupo)
                {
                    return this.ObtenerBaseCotizacionMensual(BCP, DiasCotizadosAlta);
                }
                else
                {
                    return base.MinimoMesCalculadoCP;
                }
            }
        }

        /// <summary>
        /// Maximum for CC, identical to the minimum for the groups.
        /// </summary>
        public override decimal MaximoMesCalculadoCC
        {
            get
            {
                if (IsZonaGrupo)
                {
                    return this.ObtenerBaseCotizacionMensual(BCC, DiasCotizadosAlta);
                }
                else
                {
                    return base.MaximoMesCalculadoCC;
                }
            }
        }

        /// <summary>
        /// Maximum for CP, identical to the minimum for the groups.
        /// </summary>
        public override decimal MaximoMesCalculadoCP
        {
            get
            {
                if (IsZonaGrupo)
                {
                    return this.ObtenerBaseCotizacionMensual(BCP, DiasCotizadosAlta);
                }
                else
                {
                    return base.MaximoMesCalculadoCP;
                }
            }
        }

        /// <summary>
        /// Raises the daily CC base to a floor only; there is no ceiling. The floor is the one-day
        /// tariff amount divided again by 30 and multiplied by the coefficient: with 1800 monthly,
        /// one day gives 60, then 60 / 30 = 2, times 0.5 gives 1.
        /// </summary>
        public override decimal NormalizarBRDCC(decimal brdcc)
        {
            if (IsZonaGrupo)
            {
                decimal baseMinima = ObtenerMinimoMesCalculadoCC(1) / 30 * CoeficienteReductor;

                if (brdcc < baseMinima)
                {
                    brdcc = baseMinima;
                }
                return brdcc;
            }
            else
            {
                return base.NormalizarBRDCC(brdcc);
            }
        }

        /// <summary>
        /// The daily professional base is clamped between one day's minimum and maximum, each
        /// divided by 30. For the group regimes both limits come from the same tariff value, so
        /// they coincide. The total days argument is only passed on to the base for other workers.
        /// </summary>
        public override decimal NormalizarBRDCP(decimal brdcp, decimal? totaldiasCotizados = null)
        {
            if (IsZonaGrupo)
            {
                // With 1800 monthly, each limit is 60 for one day and 2 after the division here,
                // so any daily base comes out as 2.
                decimal baseMinima = ObtenerMinimoMesCalculadoCP(1) / 30;
                decimal baseMaxima = ObtenerMaximoMesCalculadoCP(1) / 30;

                if (brdcp < baseMinima)
                {
                    brdcp = baseMinima;
                }
                if (brdcp > baseMaxima)
                {
                    brdcp = baseMaxima;
                }
                return brdcp;
            }
            else
            {
                return base.NormalizarBRDCP(brdcp, totaldiasCotizados);
            }
        }



        /// <summary>
        /// Checks each diet type against its per-day exempt limit from BasesCotizacion and stores
        /// the four results, plus mileage, in properties that CalcularImporteNoExentoCotizacion
        /// reads later. Returns the sum of the five exempt amounts.
        /// </summary>
        public override decimal CalcularImporteExentoCotizacion()
        {
            ImporteExentoPernoctacionEspanya = CalcularImporteExentoCotizacion(DietasPernoctacionEspanya,
                BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaEspaña);
            ImporteExentoNoPernoctacionEspanya = CalcularImporteExentoCotizacion(DietasNoPerNoctacionEspanya,
                BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaEspaña);
            ImporteExentoPernoctacionExtranjero = CalcularImporteExentoCotizacion(DietaPernoctacionExtranjero,
                BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaExtranjero);
            ImporteExentoNoPernoctacionExtranjero = CalcularImporteExentoCotizacion(DietaSinPernoctacionExtranjero,
                BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaExtranjero);

            // Starts at zero, so an agency value not matched below leaves mileage with no exempt
            // rate.
            decimal importeExento = new decimal();

            // No tax agency set falls back to the state mileage rate, the same as AEAT.
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf == null)
            {
                importeExento = BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
            }
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf != null)
            {
                // Each foral agency maps to its own mileage rate.
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value
                    == EAgenciaTributariaPresentacionIrpf.AEAT)
                {
                    importeExento = BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value
                    == EAgenciaTributariaPresentacionIrpf.Alava)
                {
                    importeExento = BasesCotizacion.ImporteKilometrajeExentoCotizacionAlava;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value
                    == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                {
                    importeExento = BasesCotizacion.ImporteKilometrajeExentoCotizacionVizcaya;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value
                    == EAgenciaTributariaPresentacionIrpf.Navarra)
                {
                    importeExento = BasesCotizacion.ImporteKilometrajeExentoCotizacionNavarra;
                }
                else if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value
                    == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                {
                    importeExento = BasesCotizacion.ImporteKilometrajeExentoCotizacionGuipuzcoa;
                }
            }
            // The chosen per-unit rate is applied to the mileage through the same helper as the
            // diets.
            ImporteExentoKilometraje = CalcularImporteExentoCotizacion(Kilometraje, importeExento);

            return ImporteExentoPernoctacionEspanya + ImporteExentoNoPernoctacionEspanya + ImporteExentoPernoctacionExtranjero +
                ImporteExentoNoPernoctacionExtranjero + ImporteExentoKilometraje;
        }

        /// <summary>
        /// Needs the exempt amounts first: if all five are still zero it runs
        /// CalcularImporteExentoCotizacion itself. Each non-exempt part is then derived from the
        /// gross amount and its exempt part, and their sum is returned.
        /// </summary>
        public override decimal CalcularImporteNoExentoCotizacion()
        {
            // A genuine exempt total of zero also triggers the recalculation, which then yields
            // zero again.
            if (ImporteExentoPernoctacionEspanya + ImporteExentoNoPernoctacionEspanya + ImporteExentoPernoctacionExtranjero +
                ImporteExentoNoPernoctacionExtranjero + ImporteExentoKilometraje == 0)
            {
                CalcularImporteExentoCotizacion();
            }
            ImporteNoExentoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(DietasPernoctacionEspanya, ImporteExentoPernoctacionEspanya);
            ImporteNoExentoNoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(DietasNoPerNoctacionEspanya, ImporteExentoNoPernoctacionEspanya);
            ImporteNoExentoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(DietaPernoctacionExtranjero, ImporteExentoPernoctacionExtranjero);
            ImporteNoExentoNoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(DietaSinPernoctacionExtranjero, ImporteExentoNoPernoctacionExtranjero);
            ImporteNoExentoKilometraje = CalcularImporteNoExentoCotizacion(Kilometraje, ImporteExentoKilometraje);

            return ImporteNoExentoPernoctacionEspanya + ImporteNoExentoNoPernoctacionEspanya + ImporteNoExentoPernoctacionExtranjero +
                ImporteNoExentoNoPernoctacionExtranjero + ImporteNoExentoKilometraje;
        }

        /// <summary>
        /// Sets the three solidarity excess tranches for this payroll. When the month has several
        /// fichas, bases, days and the maximum are accumulated over payrolls of earlier fichas. The
        /// tranches are computed on that total, and what those payrolls already deducted under
        /// CAST1 to CAST3 is subtracted, so each tranche is charged once across the month.
        /// </summary>
        public override void AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(decimal bcc, decimal maximo)
        {

            if (IsZonaGrupo)
            {
                decimal acumuladoExceso = bcc;
                decimal acumuladoMaximo = maximo;
                decimal acumuladoDias = DiasCotizadosAlta;

                decimal isExcesoBCC1Resto = 0;
                decimal isExcesoBCC2Resto = 0;
                decimal isExcesoBCC3Resto = 0;

                IList<decimal> resLiquidacion = new List<decimal>() { 0, 0, 0 };

                // With one ficha the tranches come straight from this bcc and maximum; with more
                // fichas but no payrolls loaded, all three tranches stay at zero.
                if (FichasDelMes.Count > 1)
                {
                    if (NominasDelMes != null && NominasDelMes.Count > 0)
                    {
                        // Only fichas numbered below this one count, so the order in which
                        // payrolls of the month are computed matters.
                        foreach (Nomina nomina in NominasDelMes.Where(x => x.Ficha.Numero < Ficha.Numero))
                        {
                            acumuladoExceso += nomina.GetImporteBrutoContingenciasComunes();
                            acumuladoDias += nomina.DiasCotizadosAlta;
                            // The maximum is recalculated for the accumulated days: two fichas of
                            // 15 days with 1800 monthly give 1800 / 30 * 30 = 1800, then times the
                            // coefficient.
                            acumuladoMaximo = ObtenerMaximoMesCalculadoCC(acumuladoDias) * CoeficienteReductor;

                            // Totals the deductions already made for each tranche, matched by
                            // concept code.
                            isExcesoBCC1Resto += nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST1.GetIntValue().ToString()).Sum(x => x.Importe);
                            isExcesoBCC2Resto += nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST2.GetIntValue().ToString()).Sum(x => x.Importe);
                            isExcesoBCC3Resto += nomina.ConceptosSalariales.Where(x => x.Codigo == ConceptosNominaEnum.DeduccionTrabajadorCAST3.GetIntValue().ToString()).Sum(x => x.Importe);
                        }

                        IList<decimal> resLiquidacionParcial = new List<decimal>();
                        IList<decimal> resLiquidacionParcial2 = new List<decimal>();
                        resLiquidacionParcial = CalcularTramosExcesoBCCAdicionalSolidaridad(acumuladoExceso, acumuladoMaximo);
                        resLiquidacionParcial2 = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);
                        if (resLiquidacionParcial != null && resLiquidacionParcial.Count > 0)
                        {
                            // Example: an accumulated base that yields 40 in the first tranche,
                            // with 10 deducted by earlier payrolls, leaves 30 for this payroll.
                            resLiquidacion[0] = (resLiquidacionParcial[0] - isExcesoBCC1Resto);
                            resLiquidacion[1] = (resLiquidacionParcial[1] - isExcesoBCC2Resto);
                            resLiquidacion[2] = (resLiquidacionParcial[2] - isExcesoBCC3Resto);
                        }

                    }

                }
                else
                {
                    // The helper's result must hold at least three values, since all three indexes
                    // are read below.
                    resLiquidacion = CalcularTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);
                }
                this.ExcesoBCCTramo1 = resLiquidacion[0];
                this.ExcesoBCCTramo2 = resLiquidacion[1];
                this.ExcesoBCCTramo3 = resLiquidacion[2];
            }
            else
            {
                base.AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(bcc, maximo);
            }
        }

        #endregion

    }
}
