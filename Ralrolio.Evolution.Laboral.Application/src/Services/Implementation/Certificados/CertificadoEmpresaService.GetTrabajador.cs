/*
 * Builds the worker element of the company certificate XML from a CertificadoEmpresaDto, as a
 * private helper of the partial CertificadoEmpresaService. It copies identity, contract,
 * suspension, workday reduction, wage-processing and contribution data into fixed-width strings.
 * Text is cut to maximum lengths, numbers are zero-padded on the left and dates are written as
 * yyyyMMdd. The company's Regimen chooses between the general and agrarian shapes of the
 * contribution lines and vacation data. The order of steps matters: CodCausaPorcentReduccion is
 * set, then cleared or read, and the contribution loop reads CodCausaSuspension from the result
 * after it has been padded.
 */
#region USING

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using System;
using System.Linq;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    /// <summary>
    /// Clase que define la implementación de la interfaz ICertificadoEmpresaService
    /// </summary>
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Método que devuelve el elemento trabajador (entidad TRABAJADOR_TYPE)
        /// </summary>
        private TRABAJADOR_TYPE GetTrabajador(CertificadoEmpresaDto certificado)
        {
            TRABAJADOR_TYPE retorno = new TRABAJADOR_TYPE();

            // The identity fields are fitted to fixed widths: NIF to 9 characters through
            // SubstringPadLeftSafe, the first name to 15 characters and each surname to 20, with
            // accents removed from the names.
            retorno.DNI_NIE = certificado.Trabajador.NIF.SubstringPadLeftSafe(9);
            retorno.Nombre = certificado.Trabajador.Nombre.SubstringSafe(0, 15).RemoveAccents();
            retorno.Apellido1 = certificado.Trabajador.Apellido1.SubstringSafe(0, 20).RemoveAccents();
            // A missing or empty second surname becomes null rather than an empty string.
            retorno.Apellido2 = !string.IsNullOrEmpty(certificado.Trabajador.Apellido2.SubstringSafe(0, 20)) ? certificado.Trabajador.Apellido2.SubstringSafe(0, 20).RemoveAccents() : null;
            // The NAF is cut to 12 characters and then left-padded with zeros, so a 10-digit
            // number gains two leading zeros.
            retorno.NumSS = certificado.Trabajador.NAF.SubstringSafe(0, 12).PadLeft(12, '0');
            // The contribution group is filled only outside the agrarian regime; a group of 5
            // becomes "05". Regimen is read through Value, so it is expected to hold a value.
            if (certificado.Empresa.Regimen.Value != RegimenEnum.Agrario)
                retorno.GrupoCotizacion = certificado.Trabajador.GrupoCotizacion == null ? null : certificado.Trabajador.GrupoCotizacion.ToString().PadLeft(2, '0');            
            // The contract code goes through ObtenerValorDeEntero and is padded to three digits,
            // so a result of "1" becomes "001".
            retorno.TipoContrato = ((decimal?)certificado.Trabajador.CodigoContrato).ObtenerValorDeEntero().PadLeft(3, '0');
            // Both contract duration fields are always left null.
            retorno.DuracionContrato = null;
            retorno.IndicadorDuracionContrato = null;
            // The CNO code is right-padded with zeros to 7 characters; without a CNO record the
            // profession code is an empty string.
            retorno.CodProfesion = certificado.Trabajador.CodigoCNO != null ? certificado.Trabajador.CodigoCNO.Codigo.PadRight(7, '0') : string.Empty;
            // Items for public or union office are filled only when the worker has such an office.
            // ItemElementName and Item form a pair, so they must change together.
            if (certificado.Trabajador.CargoPublicoSindical != TipoCargoPublicoSindicalEnum.TipoCargoPublicoSindical_Ninguno)
            {
                retorno.CargoPublicoSindical = certificado.Trabajador.CodigoCargoPublicoSindical != null ? certificado.Trabajador.CodigoCargoPublicoSindical.PadLeft(2, '0') : string.Empty;
                retorno.ItemElementName = ItemChoiceType.importeDedicacionSindical;
                retorno.Item = certificado.Trabajador.DedicacionCargoPublicoSindical.ObtenerValorDeDecimal().PadLeft(4, '0');
                // A dedication of exactly 100 replaces the padded amount with the
                // exclusive-dedication indicator "1". Any other value, such as 50, keeps the
                // amount from ObtenerValorDeDecimal padded to four characters.
                if (certificado.Trabajador.DedicacionCargoPublicoSindical == 100m)
                {
                    retorno.ItemElementName = ItemChoiceType.indicadorDedicacionExclusiva;
                    retorno.Item = "1";
                }
            }
            // The company start date prefers FechaInicioContrato, then falls back to FechaAlta,
            // and is an empty string when both are missing.
            retorno.FechaAltaEmpresa = certificado.Trabajador.FechaInicioContrato.HasValue ? certificado.Trabajador.FechaInicioContrato.Value.ToString("yyyyMMdd") : certificado.Trabajador.FechaAlta.HasValue ? certificado.Trabajador.FechaAlta.Value.ToString("yyyyMMdd") : string.Empty;
            // A missing suspension cause and a missing suspension date give empty strings, while a
            // missing end of suspension gives null.
            retorno.CodCausaSuspension = certificado.Trabajador.CodigoCausaSuspension != null ? certificado.Trabajador.CodigoCausaSuspension.PadLeft(2, '0') : string.Empty;
            retorno.FechaSuspensionExtincion = certificado.Trabajador.FechaSuspension.HasValue ? certificado.Trabajador.FechaSuspension.Value.ToString("yyyyMMdd") : string.Empty;
            retorno.FechaFinSuspension = certificado.Trabajador.FechaFinSuspension.HasValue ? certificado.Trabajador.FechaFinSuspension.Value.ToString("yyyyMMdd") : null;
            // An ERE number of up to five characters is padded to five, and the suspension year is
            // appended when FechaSuspension is set. A longer number is padded to nine characters
            // with no year.
            if (!string.IsNullOrEmpty(certificado.Trabajador.NumeroERE))
                retorno.ERE = certificado.Trabajador.NumeroERE != null ? (certificado.Trabajador.NumeroERE.Count() <= 5 ? certificado.Trabajador.NumeroERE.PadLeft(5, '0') + (certificado.Trabajador.FechaSuspension.HasValue ? certificado.Trabajador.FechaSuspension.Value.Year.ToString() : string.Empty) : certificado.Trabajador.NumeroERE.PadLeft(9, '0')) : null;

            // The reduction cause is chosen from which reductions are above zero: both, ERE only,
            // or care only. The enum's integer is padded to two digits, and the checks below
            // compare against "01", "02" and "03".
            if ((certificado.Trabajador.ReduccionJornadaERE > 0) && (certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima > 0))
            {
                retorno.CodCausaPorcentReduccion = TipoReduccionJornadaCertificadoEmpresaEnum.TipoReduccionJornadaCertificadoEmpresa_ERE_CuidadoHijosFamilaVictima.GetIntValue().ToString().PadLeft(2, '0');
            }
            else if (certificado.Trabajador.ReduccionJornadaERE > 0)
            {
                retorno.CodCausaPorcentReduccion = TipoReduccionJornadaCertificadoEmpresaEnum.TipoReduccionJornadaCertificadoEmpresa_ERE.GetIntValue().ToString().PadLeft(2, '0');
            }
            else if (certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima > 0)
            {
                retorno.CodCausaPorcentReduccion = TipoReduccionJornadaCertificadoEmpresaEnum.TipoReduccionJornadaCertificadoEmpresa_CuidadoHijosFamilaVictima.GetIntValue().ToString().PadLeft(2, '0');
            }
            // Suspension cause "17" clears the reduction cause. Because both percentage fields
            // below require a non-null cause, neither is written in that case.
            if (certificado.Trabajador.CodigoCausaSuspension == "17")
            {
                retorno.CodCausaPorcentReduccion = null;
            }
            // The ERE percentage is written only for suspension cause "18" with reduction cause
            // "01" or "03", and only when the reduction is below 100.
            if (certificado.Trabajador.CodigoCausaSuspension == "18" && retorno.CodCausaPorcentReduccion != null)
                if (retorno.CodCausaPorcentReduccion == "01" || retorno.CodCausaPorcentReduccion == "03")
                {
                    if (certificado.Trabajador.ReduccionJornadaERE < 100)
                    {
                        retorno.PorcentualReduccionERE = certificado.Trabajador.ReduccionJornadaERE.ObtenerValorDeDecimal().PadLeft(4, '0');
                    }
                }

            // The percentage for other reductions is written for causes "02" and "03", whatever
            // the suspension cause.
            if (retorno.CodCausaPorcentReduccion != null && (retorno.CodCausaPorcentReduccion == "02" || retorno.CodCausaPorcentReduccion == "03"))
                retorno.PorcentualReduccionOTROS = certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.ObtenerValorDeDecimal().PadLeft(4, '0');

            // Missing wage-processing dates give null, and the day count is padded to five digits.
            retorno.FechaDesdePeriodoSalarios = certificado.Trabajador.SalarioTramitacionFechaDesde.HasValue ? certificado.Trabajador.SalarioTramitacionFechaDesde.Value.ToString("yyyyMMdd") : null;  
            retorno.FechaHastaPeriodoSalarios = certificado.Trabajador.SalarioTramitacionFechaHasta.HasValue ? certificado.Trabajador.SalarioTramitacionFechaHasta.Value.ToString("yyyyMMdd") : null;
            retorno.DiasSalarioTramitacion = ((decimal?)certificado.Trabajador.SalarioTramitacionDias).ObtenerValorDeEntero().PadLeft(5, '0');

            // The workday distribution is built only for part-time contracts with at least one
            // line. Otherwise DistribucionJornadas keeps whatever value the new object holds.
            if (certificado.Trabajador.TiempoParcialContrato && certificado.Trabajador.LineasDistribucionJornada != null && certificado.Trabajador.LineasDistribucionJornada.Count > 0)
            {
                PERIODO_DISTRIBUCION_JORNADAS_TYPE[] distribucionJornadas;
                var newDistribucionJornada = new System.Collections.Generic.List<PERIODO_DISTRIBUCION_JORNADAS_TYPE>();

                foreach (LineaDistribucionJornadaCertificadoEmpresaDto linea in certificado.Trabajador.LineasDistribucionJornada)
                {
                    var elementAux = new PERIODO_DISTRIBUCION_JORNADAS_TYPE();

                    // The distribution type is written as the plain integer of its enum, with no
                    // padding.
                    elementAux.TipoDistribucion = linea.Tipo.GetIntValue().ToString();
                    elementAux.FechaInicioPeriodo = linea.Desde.HasValue ? linea.Desde.Value.ToString("yyyyMMdd") : null;
                    elementAux.FechaFinPeriodo = linea.Hasta.HasValue ? linea.Hasta.Value.ToString("yyyyMMdd") : null;
                    elementAux.NumeroDiasTrabajadosPorSemanaOPeriodo = linea.Dias.ObtenerValorDeEntero().PadLeft(5, '0');
                    // Lines whose type string is empty are not added.
                    if (!string.IsNullOrEmpty(elementAux.TipoDistribucion))
                        newDistribucionJornada.Add(elementAux);
                }

                distribucionJornadas = newDistribucionJornada.ToArray();
                retorno.DistribucionJornadas = distribucionJornadas;
            }

            // Contribution lines are written most recent first, sorted by PeriodoBaseCotizacion.
            // Each line needs a period, because its Value is read for the year and the month.
            if (certificado.Empresa.Regimen.Value != RegimenEnum.Agrario)
            {
                var listaCotizacion = new System.Collections.Generic.List<COTIZACION_TYPE>();

                foreach (LineaBaseCotizacionCertificadoEmpresaDto row in certificado.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                {
                    COTIZACION_TYPE elementAux = new COTIZACION_TYPE();

                    elementAux.Ano = row.PeriodoBaseCotizacion.Value.Year.ToString().PadLeft(4, '0');
                    elementAux.Mes = row.PeriodoBaseCotizacion.Value.Month.ToString().PadLeft(2, '0');
                    elementAux.NumDiasCotizados = row.Dias.ObtenerValorDeEntero().PadLeft(3, '0');
                    // The common-contingency base is filled only for suspension causes 16, 17 and
                    // 18, read from the result. A stored cause of "6" would already have been
                    // padded to "06".
                    if (retorno.CodCausaSuspension != null && (retorno.CodCausaSuspension == "16" || retorno.CodCausaSuspension == "17" || retorno.CodCausaSuspension == "18"))
                    {
                        elementAux.BaseCotizacionContingenciasComunes = row.BCC.ObtenerValorDeDecimal().PadLeft(9, '0');
                    }
                    elementAux.BaseCotizacionDesempleo = row.BaseDesempleo.ObtenerValorDeDecimal().PadLeft(9, '0');
                    // Observations are cut to 50 characters, and an empty result becomes null.
                    elementAux.Observaciones = row.Observaciones.SubstringSafe(0, 50) != string.Empty ? row.Observaciones.SubstringSafe(0, 50) : null;

                    listaCotizacion.Add(elementAux);
                }
                // Items holds either an array of general lines or an array of agrarian lines,
                // depending on the regimen.
                retorno.Items = listaCotizacion.ToArray();
            }
            else
            {
                var listaCotizacionRea = new System.Collections.Generic.List<COTIZACION_REA_TYPE>();

                foreach (LineaBaseCotizacionCertificadoEmpresaDto row in certificado.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                {
                    COTIZACION_REA_TYPE elementAux = new COTIZACION_REA_TYPE();

                    elementAux.Ano = row.PeriodoBaseCotizacion.Value.Year.ToString().PadLeft(4, '0');
                    elementAux.Mes = row.PeriodoBaseCotizacion.Value.Month.ToString().PadLeft(2, '0');
                    elementAux.GrupoCotizacion = null;
                    // In the agrarian regime the same Dias value goes to the days field for daily
                    // contributors and to the real-workdays field for workday contributors. Any
                    // other type leaves both fields unset.
                    if (certificado.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.PorDias)
                    {
                        elementAux.NumDiasCotizados = row.Dias.ObtenerValorDeEntero().PadLeft(2, '0');
                    }
                    else if (certificado.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
                    {
                        elementAux.NumJornadasCotizadas = row.Dias.ObtenerValorDeEntero().PadLeft(2, '0');
                    }
                    elementAux.BaseCotizacionDesempleo = row.BaseDesempleo.ObtenerValorDeDecimal().PadLeft(9, '0');
                    elementAux.Observaciones = row.Observaciones.SubstringSafe(0, 50) != string.Empty ? row.Observaciones.SubstringSafe(0, 50) : null;

                    listaCotizacionRea.Add(elementAux);
                }
                retorno.Items = listaCotizacionRea.ToArray();
            }

            // Vacation data is written only for a positive day count, and Item1 takes the general
            // or the agrarian vacation shape.
            if (certificado.Trabajador.VacacionesDias > 0)
                if (certificado.Empresa.Regimen.Value != RegimenEnum.Agrario)
                {
                    var vacacion = new TRABAJADOR_TYPEDatos_VacacionesCotizadas();
                    // The general form pads vacation days to three digits and the two bases to
                    // nine characters.
                    vacacion.NumDiasCotizados = ((decimal)certificado.Trabajador.VacacionesDias).ObtenerValorDeEntero().PadLeft(3, '0');
                    vacacion.BaseCotizacionContingenciasComunes = certificado.Trabajador.VacacionesBCC.ObtenerValorDeDecimal().PadLeft(9, '0');
                    vacacion.BaseCotizacionDesempleo = certificado.Trabajador.VacacionesBCP.ObtenerValorDeDecimal().PadLeft(9, '0');
                    vacacion.Observaciones = null;
                    retorno.Item1 = vacacion;
                }
                else
                {
                    var vacacion_rea = new TRABAJADOR_TYPEDatos_VacacionesCotizadas_REA();
                    vacacion_rea.GrupoCotizacion = null;
                    // For daily contributors the agrarian vacation unemployment base is taken from
                    // VacacionesBCP, as in the general branch.
                    if (certificado.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.PorDias)
                        vacacion_rea.BaseCotizacionDesempleo = certificado.Trabajador.VacacionesBCP.ObtenerValorDeDecimal().PadLeft(9, '0');
                    // The agrarian form pads vacation days to two digits, and the workday count is
                    // always "00".
                    vacacion_rea.NumDiasCotizados = ((decimal)certificado.Trabajador.VacacionesDias).ObtenerValorDeEntero().PadLeft(2, '0');
                    vacacion_rea.NumJornadasCotizadas = "00";
                    vacacion_rea.Observaciones = null;
                    retorno.Item1 = vacacion_rea;
                }

            // Returns the filled worker element, whose optional fields may still be null or empty
            // strings.
            return retorno;
        }
    }
}
