/*
 * Builds the payroll calculation object for a worker and a work centre over a date range. It first
 * checks, in order, the active record, its contract data and contract, the centre, its regime and
 * the contract rate. It then picks a concrete calculation class from the regime, the training
 * status and the part-time and processing-wage flags. Rate groups and contribution bases are found
 * the same way: rows for the start date's year whose start month is not after the period's month,
 * with the latest start month winning. IT and IMS percentages and the rate group are attached to
 * the result, and further helpers derive daily ceilings and an annual IRPF figure from stored
 * rows.
 */
using System;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    /// <summary>
    /// There are no fields and every member is static, so nothing is kept between calls; each
    /// lookup goes through the repository factory passed in.
    /// </summary>
    public class CalculoNominaFactory
    {
        /// <summary>
        /// Validation stops at the first failure. Only the start date selects the rate group, the
        /// contribution bases and the IT and IMS percentages. The end date is used only by
        /// FichaActiva and by the calculation object's constructor.
        /// </summary>
        public static CalculoNominaBase CrearCalculoNomina(IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            Trabajador trabajador, Centro centro, DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = true)
        {
            // Equal dates pass this check, so a one-day period is accepted.
            if (fechaInicio > fechaFin)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FechaInicioNoMayorFechaFinPeriodoCalculo"));
            }
            CalculoNominaBase calculoNomina;

            // shouldThrowException is only forwarded here. If FichaActiva returns null instead of
            // throwing, the next check still throws, so the method never continues without a
            // record.
            var ficha = trabajador.FichaActiva(fechaInicio, fechaFin, shouldThrowException);
            if (ficha == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaSiNoExisteFichaActiva"));
            }

            var datosContrato = ficha.DatosContrato;
            if (datosContrato == null)
            {
                throw new FichaSinDatosContratoException();
            }

            var contrato = datosContrato.Contrato;
            if (contrato == null)
            {
                throw new FichaSinContratoException();
            }

            // The centre is first used after the record and contract checks. A missing record is
            // therefore reported ahead of a missing centre.
            if (centro == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CentroTrabajoNoNullRealizarCalculoNomina"));
            }

            var regimen = centro.ObtenerRegimen();
            if (regimen == null)
            {
                throw new CentroSinRegimenLaboralException();
            }

            // Only the presence of a rate is required. Its value is not read in this method,
            // because the rate group comes from the regime and the start date.
            if (!datosContrato.Tarifa.HasValue)
            {
                throw new DatosContratoSinTarifaException();
            }

            // This lookup throws on its own when the regime has no groups for the year and month.
            // The null check below covers only a null row returned by the query.
            var grupoTarifa = ObtenerGrupoTarifaPorRegimenYFecha(repositoryFactory, regimen, fechaInicio);
            if (grupoTarifa == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NogrupoTarifaAplicarFechaCalculo"));
            }

            // The training flag is worked out once from the record and reused by every regime
            // branch that tests it.
            Boolean esFormacion = trabajador.EsFormacion(ficha);

            // Within a regime, the training check takes precedence over the other flags. When both
            // part-time and processing-wage are set, the part-time processing-wage class is used.
            // Empleados Hogar never tests training, and Agrario and Taurinos have no part-time
            // branch, so their records get the full-time classes.
            switch (regimen.Value)
            {
                case RegimenEnum.General:
                    // The type argument selects which base table is queried, and the regime's own
                    // social-security code filters it. The plain CalculoNominaRegimenGeneral
                    // constructor takes the service before the repository factory, unlike the
                    // other classes.
                    var baseCotizacionRG = ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(repositoryFactory, fechaInicio, regimen.CodigoSeguridadSocial);
                    if (esFormacion) calculoNomina = new CalculoNominaRegimenGeneralContratoFormacion(baseCotizacionRG, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else if (ficha.EsCalculoTiempoParcial)
                        calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenGeneralTParcialSalarioTramitacion(baseCotizacionRG, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenGeneralTParcial(baseCotizacionRG, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenGeneralSalarioTramitacion(baseCotizacionRG, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenGeneral(baseCotizacionRG, conceptosCalculadosService, repositoryFactory, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    break;
                case RegimenEnum.EmpleadosHogar:
                    // Empleados Hogar, Artistas and Taurinos all read their bases from the shared
                    // CommonCotizacion type.
                    var baseCotizacionEH = ObtenerBasesCotizacionDelPeriodo<CommonCotizacion>(repositoryFactory, fechaInicio, regimen.CodigoSeguridadSocial);
                    if (ficha.EsCalculoTiempoParcial)
                        calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenEmpleadosHogarTParcialSalarioTramitacion(baseCotizacionEH, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenEmpleadosHogarTParcial(baseCotizacionEH, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenEmpleadosHogarSalarioTramitacion(baseCotizacionEH, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenEmpleadosHogar(baseCotizacionEH, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    break;
                case RegimenEnum.Agrario:
                    var baseCotizacionAg = ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenAgrario>(repositoryFactory, fechaInicio, regimen.CodigoSeguridadSocial);

                    if (esFormacion) calculoNomina = new CalculoNominaRegimenAgrarioContratoFormacion(baseCotizacionAg, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenAgrarioSalarioTramitacion(baseCotizacionAg, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenAgrario(baseCotizacionAg, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    break;
                case RegimenEnum.Mar:
                    var baseCotizacionMar = ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenMar>(repositoryFactory, fechaInicio, regimen.CodigoSeguridadSocial);
                    if (esFormacion) calculoNomina = new CalculoNominaRegimenMarContratoFormacion(baseCotizacionMar, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else if (ficha.EsCalculoTiempoParcial)
                        calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenMarTParcialSalarioTramitacion(baseCotizacionMar, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenMarTParcial(baseCotizacionMar, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenMarSalarioTramitacion(baseCotizacionMar, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenMar(baseCotizacionMar, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    break;
                case RegimenEnum.Artistas:
                    var baseCotizacionArtistas = ObtenerBasesCotizacionDelPeriodo<CommonCotizacion>(repositoryFactory, fechaInicio, regimen.CodigoSeguridadSocial);
                    if (esFormacion) calculoNomina = new CalculoNominaRegimenArtistasContratoFormacion(baseCotizacionArtistas, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else if (ficha.EsCalculoTiempoParcial)
                        calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenArtistasTParcialSalarioTramitacion(baseCotizacionArtistas, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenArtistasTParcial(baseCotizacionArtistas, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenArtistasSalarioTramitacion(baseCotizacionArtistas, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenArtistas(baseCotizacionArtistas, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    break;
                case RegimenEnum.Taurinos:
                    var baseCotizacionTaurinos = ObtenerBasesCotizacionDelPeriodo<CommonCotizacion>(repositoryFactory, fechaInicio, regimen.CodigoSeguridadSocial);
                    if (esFormacion) calculoNomina = new CalculoNominaRegimenTaurinosContratoFormacion(baseCotizacionTaurinos, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    else calculoNomina = ficha.IsSalariosTramitacion ? (CalculoNominaBase) new CalculoNominaRegimenTaurinosSalarioTramitacion(baseCotizacionTaurinos, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) : new CalculoNominaRegimenTaurinos(baseCotizacionTaurinos, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro);
                    break;
                // Any regime value outside the six handled cases throws here, before any
                // percentage is looked up.
                default:
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculoNominaRegimenLaboralCentro"));
            }
            // Percentages are read only after a calculation class has been built. A centre without
            // percentages for the date therefore fails only after the base lookup has succeeded.
            var porcentajeIT = ObtenerPorcentajeIT(fechaInicio, datosContrato, centro);
            var porcentajeIMS = ObtenerPorcentajeIMS(fechaInicio, datosContrato, centro);

            // The returned object carries the IT and IMS percentages and the rate group set
            // through these chained calls.
            return calculoNomina.WithPorcentajeIT(porcentajeIT).WithPorcentajeIMS(porcentajeIMS).WithGrupoTarifa(grupoTarifa);
        }

        /// <summary>
        /// There are two separate errors: the regime has no groups at all, or it has none for the
        /// year and month. Example: groups for 2023 start in months 1 and 7. A start date of
        /// 2023-05-15 keeps only month 1, while 2023-09-01 keeps both and returns month 7. A year
        /// without rows throws even when earlier years exist.
        /// </summary>
        public static GrupoTarifa ObtenerGrupoTarifaPorRegimenYFecha(IRepositoryFactory repositoryFactory, Regimen regimen, DateTime fechaIncio)
        {
            IQueryable<GrupoTarifa> gruposTarifasCalculo = repositoryFactory.GetAll<GrupoTarifa>().Where(x => x.Regimen != null && x.Regimen.Id == regimen.Id);
            if (!gruposTarifasCalculo.Any())
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoGruposTarifaRegimen") + " " + regimen.Descripcion);
            }

            IQueryable<GrupoTarifa> gruposTarifas = gruposTarifasCalculo.Where(x => x.Anyo == fechaIncio.Year && fechaIncio.Month >= x.MesInicioAplicacion);
            if (!gruposTarifas.Any())
            {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoGruposTarifaRegimenXYFechaY"), regimen.Descripcion, fechaIncio.Month, fechaIncio.Year));
            }

            // With one match, both paths return the same row. With several, the highest start
            // month wins, and ties between equal start months are left to the query's order.
            if (gruposTarifas.Count() == 1)
            {
                return gruposTarifas.FirstOrDefault();
            }
            return gruposTarifas.OrderByDescending(x => x.MesInicioAplicacion).FirstOrDefault();
        }


        /// <summary>
        /// The regime comes from the centre in the record's identification data, not from a centre
        /// passed by the caller. The result is 0 when there is no limit row. Example: a monthly
        /// maximum of 4500 on a non-daily record gives 150 per day.
        /// </summary>
        public static decimal ObtenerLimiteMaximoDiarioCC(IRepositoryFactory repositoryFactory, Ficha ficha, DateTime fechaInicio)
        {
            var grupoTarifa = ObtenerGrupoTarifaPorRegimenYFecha(repositoryFactory, ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen(), fechaInicio);

            decimal limiteDiario = 0;
            TipoCalculoNominaEnum tipoCalculo = ficha.GetTipoCalculo();

            Regimen regimen = ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen();
            if (regimen != null && grupoTarifa != null)
            {
                // The group's limits are filtered again by the group id, and the first match is
                // used.
                var limite = grupoTarifa.Limites.Where(x => x.GrupoTarifa.Id == grupoTarifa.Id).FirstOrDefault();
                if (limite != null)
                {
                    // A daily ceiling is used for daily calculations and for Agrario records that
                    // contribute by real working days. Every other case divides the monthly
                    // ceiling by 30.
                    if (tipoCalculo == TipoCalculoNominaEnum.Diario || (regimen.Value == RegimenEnum.Agrario && ficha.EsCotizacionPorJornadasReales))
                    {
                        limiteDiario = limite.MaximoDia.Safe();
                    }
                    else
                    {
                        limiteDiario = (limite.MaximoMes.Safe() / 30);
                    }
                }
            }

            return limiteDiario;

        }

        /// <summary>
        /// Each regime uses a literal social-security code here rather than the regime's own code.
        /// A null regime, or one outside these six cases, leaves the value at 0.
        /// </summary>
        public static decimal ObtenerLimiteMaximoDiarioCP(IRepositoryFactory repositoryFactory, Ficha ficha, DateTime fechaInicio)
        {
            decimal limiteDiario = 0;

            Regimen regimen = ficha.DatosIdentificacion.CentroTrabajo.ObtenerRegimen();
            if (regimen != null)
            {
                switch (regimen.Value)
                {
                    case RegimenEnum.General:
                        var baseCotizacionRG = ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(repositoryFactory, fechaInicio, "0111");
                        // Until the final division, limiteDiario holds the monthly BAT ceiling,
                        // not a daily amount.
                        limiteDiario = baseCotizacionRG.LimiteMaximoMensualBAT;
                        break;
                    case RegimenEnum.EmpleadosHogar:
                        var baseCotizacionEH = ObtenerBasesCotizacionDelPeriodo<CommonCotizacion>(repositoryFactory, fechaInicio, "0138");
                        limiteDiario = baseCotizacionEH.LimiteMaximoMensualBAT;
                        break;
                    case RegimenEnum.Agrario:
                        var baseCotizacionAg = ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenAgrario>(repositoryFactory, fechaInicio, "0163");
                        limiteDiario = baseCotizacionAg.LimiteMaximoMensualBAT;
                        break;
                    case RegimenEnum.Mar:
                        var baseCotizacionMar = ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenMar>(repositoryFactory, fechaInicio, "0811");
                        limiteDiario = baseCotizacionMar.LimiteMaximoMensualBAT;
                        break;
                    case RegimenEnum.Artistas:
                        var baseCotizacionArtistas = ObtenerBasesCotizacionDelPeriodo<CommonCotizacion>(repositoryFactory, fechaInicio, "0112");
                        limiteDiario = baseCotizacionArtistas.LimiteMaximoMensualBAT;
                        break;
                    case RegimenEnum.Taurinos:
                        var baseCotizacionTaurinos = ObtenerBasesCotizacionDelPeriodo<CommonCotizacion>(repositoryFactory, fechaInicio, "0114");
                        limiteDiario = baseCotizacionTaurinos.LimiteMaximoMensualBAT;
                        break;
                }
            }
            // The monthly ceiling is turned into a daily one by dividing by 30, so 4495.50 becomes
            // 149.85.
            return limiteDiario / 30;
        }

        /// <summary>
        /// Percentages stored on the contract for the date take precedence over the centre's. If
        /// neither has them, CentroSinCnaeException is thrown.
        /// </summary>
        private static decimal ObtenerPorcentajeIMS(DateTime fecha, DatosContrato contrato, Centro centro)
        {
            if (contrato.HasPorcentajeITeIMS(fecha))
            {
                return contrato.PorcentajeIMS(fecha);
            }
            else
            {
                if (!centro.HasPorcentajesITeIMS(fecha))
                {
                    throw new CentroSinCnaeException();
                }
                return centro.PorcentajeIMS(fecha);
            }
        }

        /// <summary>
        /// This uses the same checks as the IMS lookup, so both succeed or fail together for a
        /// given date and contract.
        /// </summary>
        private static decimal ObtenerPorcentajeIT(DateTime fecha, DatosContrato contrato, Centro centro)
        {
            if (contrato.HasPorcentajeITeIMS(fecha))
            {
                return contrato.PorcentajeIT(fecha);
            }
            else
            {
                if (!centro.HasPorcentajesITeIMS(fecha))
                {
                    throw new CentroSinCnaeException();
                }
                return centro.PorcentajeIT(fecha);
            }
        }

        /// <summary>
        /// The BaseCotizacion constraint gives access to Ejercicio, Regimen and
        /// MesInicioAplicacion. The error message names the year when the year has no rows, and
        /// names both the year and the month when only the month filter fails. Example: rows for
        /// months 1 and 4 with a start date in March return the month 1 row.
        /// </summary>
        public static T ObtenerBasesCotizacionDelPeriodo<T>(IRepositoryFactory repositoryFactory, DateTime fechaIncio, string regimenCodSegSocial)
            where T : BaseCotizacion
        {
            int anyoDelPeriodo = fechaIncio.Year;
            var basesCotizacionAnyo = repositoryFactory.GetAll<T>().Where(x => x.Ejercicio == anyoDelPeriodo && x.Regimen.CodigoSeguridadSocial.Equals(regimenCodSegSocial));
            if (!basesCotizacionAnyo.Any())
            {
                throw new NoExistePorcentajesDeCotizacionEnElPeriodoException(ResourceProviderFactory.TranslateLabel("NoBasesCotizacionAnyo") + " " + anyoDelPeriodo.ToString());
            }

            int mesDelPeriodo = fechaIncio.Month;
            var basesCotizacionAnyoMes = basesCotizacionAnyo.Where(x => x.MesInicioAplicacion <= mesDelPeriodo);
            if (!basesCotizacionAnyoMes.Any())
            {
                throw new NoExistePorcentajesDeCotizacionEnElPeriodoException(ResourceProviderFactory.TranslateLabel("NoBasesCotizacionAnyo") + " " + anyoDelPeriodo.ToString() + ResourceProviderFactory.TranslateLabel("YMes") + " " + mesDelPeriodo.ToString());
            }

            if (basesCotizacionAnyoMes.Count() == 1)
            {
                return basesCotizacionAnyoMes.FirstOrDefault();
            }
            return basesCotizacionAnyoMes.OrderByDescending(x => x.MesInicioAplicacion).FirstOrDefault();
        }

        /// <summary>
        /// Among the record's rows for the date's year, this returns the RETRIB of the highest
        /// month, with no filter against the date's own month. Example: rows for months 3 and 6
        /// give month 6's value even for a February date. With no rows, the default of 0 is
        /// returned.
        /// </summary>
        internal static decimal GetBaseIRPFAnualCalculado(int idFicha, DateTime fecha, IRepositoryFactory repository)
        {
            return repository.GetAll<DatosCalculoIRPF>().Where(d => d.IdFicha == idFicha && d.ANYO == fecha.Year).OrderByDescending(x => x.Mes).Select(x => x.RETRIB).FirstOrDefault();
        }
    }
}
