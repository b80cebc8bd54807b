/*
 * Builds the worker element of a company certificate from a certificate DTO. Identity, contract,
 * suspension and reduction data become fixed-width, zero-padded strings, and dates become yyyyMMdd
 * text. The company regime shapes several parts: outside AgrariosSuspensionVacacion the method
 * fills a contribution group and ordinary contribution and holiday entries, and inside it the REA
 * variants. The reduction-cause code is worked out first and then read back by the
 * suspension-cause checks and the percentage fields, so those steps must keep their order.
 * Contribution lines are written newest period first.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using System;
using System.Collections.Generic;
using System.Linq;
using SystemEnumExtensions = Ralrolio.Core.Infraestructure.Utils.EnumExtensions;
#region
using System.Windows.Forms;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        #region Private Methods

        /// <summary>
        /// Obtiene un elemento TRABAJADOR_TYPE a partir de la imformación de un Certificado de Empresa
        /// </summary>
        /// <param name="certificado">Certificado del cual obtener el elemento TRABAJADOR_TYPE</param>
        /// <returns>Elemento TRABAJADOR_TYPE obtenido del Certificado</returns>
        private TRABAJADOR_TYPE GetTrabajador(CertificadoEmpresaDto certificado)
        {
            // The value 100 counts as full time in two places: for union or public office
            // dedication, and as the upper limit for the ERE reduction percentage.
            var TIEMPO_COMPLETO_PERCENT = 100;
            //Trabajador
            var trabajador = new TRABAJADOR_TYPE();
            // The NIF is shaped to nine characters with '0' as the pad. Names are limited with
            // SubstringSafe to 15 and 20 characters and then have their accents removed.
            trabajador.DNI_NIE = certificado.Trabajador.NIF.SubstringPadLeftSafe(9, '0');
            trabajador.Nombre = certificado.Trabajador.Nombre.SubstringSafe(0, 15).RemoveAccents();
            trabajador.Apellido1 = certificado.Trabajador.Apellido1.SubstringSafe(0, 20).RemoveAccents();
            // The second surname is set to null, not empty, when the truncated value is null or
            // empty.
            trabajador.Apellido2 = !string.IsNullOrEmpty(certificado.Trabajador.Apellido2.SubstringSafe(0, 20)) ? certificado.Trabajador.Apellido2.SubstringSafe(0, 20).RemoveAccents() : null;
            // The NAF is left-padded with zeros to 12 characters, so "12345" becomes
            // "000000012345".
            trabajador.NumSS = certificado.Trabajador.NAF.SubstringSafe(0, 12).PadLeft(12, '0');
            // This reads Regimen.Value, so the certificate is expected to carry a regime. Under
            // the agrarian regime GrupoCotizacion is not set here.
            if (certificado.Empresa.Regimen.Value != RegimenEnum.AgrariosSuspensionVacacion)
            {
                trabajador.GrupoCotizacion = certificado.Trabajador.GrupoCotizacion != null ? certificado.Trabajador.GrupoCotizacion.ToString().PadLeft(2, '0') : null;
                // A missing group or group 0 falls back to "10". Group 5 becomes "05".
                if (trabajador.GrupoCotizacion == null || trabajador.GrupoCotizacion == "00") trabajador.GrupoCotizacion = "10";
            }
            trabajador.TipoContrato = ((decimal?)certificado.Trabajador.CodigoContrato).ObtenerValorDeEntero().PadLeft(3, '0');
            trabajador.DuracionContrato = null;
            trabajador.IndicadorDuracionContrato = null;
            // The CNO code is padded on the right to seven characters, so "2611" becomes
            // "2611000". Without a CNO the result is an empty string, not null.
            trabajador.CodProfesion = certificado.Trabajador.CodigoCNO != null ? certificado.Trabajador.CodigoCNO.Codigo.PadRight(7, '0') : string.Empty;
            // For any worker who holds a union or public office, the dedication goes into the Item
            // choice as a percentage padded to four characters.
            if (certificado.Trabajador.CargoPublicoSindical != TipoCargoPublicoSindicalEnum.TipoCargoPublicoSindical_Ninguno)
            {
                trabajador.CargoPublicoSindical = certificado.Trabajador.CodigoCargoPublicoSindical != null ? certificado.Trabajador.CodigoCargoPublicoSindical.PadLeft(2, '0') : string.Empty;
                trabajador.ItemElementName = ItemChoiceType.PorcentualDedicacion;
                trabajador.Item = certificado.Trabajador.DedicacionCargoPublicoSindical.ObtenerValorDeDecimal(false).PadLeft(4, '0');

                // A dedication of exactly 100 overrides the percentage set just above with the
                // DedicacionCompleta choice and the value "1".
                if (certificado.Trabajador.DedicacionCargoPublicoSindical == TIEMPO_COMPLETO_PERCENT)
                {
                    trabajador.ItemElementName = ItemChoiceType.DedicacionCompleta;
                    trabajador.Item = "1";
                }
            }

            // The contract start date is preferred and FechaAlta is the fallback. If both are null
            // the field is an empty string.
            trabajador.FechaAltaEmpresa = (certificado.Trabajador.FechaInicioContrato ?? certificado.Trabajador.FechaAlta) != null ? (certificado.Trabajador.FechaInicioContrato ?? certificado.Trabajador.FechaAlta).Value.ToString("yyyyMMdd") : string.Empty;
            trabajador.CodCausaSuspension = certificado.Trabajador.CodigoCausaSuspension != null ? certificado.Trabajador.CodigoCausaSuspension.PadLeft(2, '0') : string.Empty;
            trabajador.FechaSuspensionExtincion = certificado.Trabajador.FechaSuspension != null ? certificado.Trabajador.FechaSuspension.Value.ToString("yyyyMMdd") : string.Empty;
            // When there is no end-of-suspension date the field becomes null, whereas a missing
            // suspension date above becomes an empty string.
            trabajador.FechaFinSuspension = certificado.Trabajador.FechaFinSuspension != null ? certificado.Trabajador.FechaFinSuspension.Value.ToString("yyyyMMdd") : null;
            if (!string.IsNullOrEmpty(certificado.Trabajador.NumeroERE))
            {
                // Numbers longer than five characters are only left-padded to nine. Shorter ones
                // are padded to five and followed by the four-digit year of the suspension date,
                // so "42" becomes "00042" plus that year; without a suspension date no year
                // follows.
                trabajador.ERE = (certificado.Trabajador.NumeroERE != null && certificado.Trabajador.NumeroERE.Count() > 5) ? certificado.Trabajador.NumeroERE.PadLeft(9, '0') : certificado.Trabajador.NumeroERE.PadLeft(5, '0') + (certificado.Trabajador.FechaSuspension != null ? certificado.Trabajador.FechaSuspension.Value.Year.ToString() : string.Empty);
            }
            // The reduction cause depends on which reductions are above zero: both give the
            // combined code, only ERE gives the ERE code, and only care gives the care code. With
            // neither, the field stays unset. The code is padded to two digits because the checks
            // below compare it with "01", "02" and "03".
            if (certificado.Trabajador.ReduccionJornadaERE != null && certificado.Trabajador.ReduccionJornadaERE > 0 &&
                certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima != null && certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima > 0)
            {
                trabajador.CodCausaPorcentReduccion = SystemEnumExtensions.GetIntValue(TipoReduccionJornadaCertificadoEmpresaEnum.TipoReduccionJornadaCertificadoEmpresa_ERE_CuidadoHijosFamilaVictima).ToString().PadLeft(2, '0');
            }
            else if (certificado.Trabajador.ReduccionJornadaERE != null && certificado.Trabajador.ReduccionJornadaERE > 0)
            {
                trabajador.CodCausaPorcentReduccion = SystemEnumExtensions.GetIntValue(TipoReduccionJornadaCertificadoEmpresaEnum.TipoReduccionJornadaCertificadoEmpresa_ERE).ToString().PadLeft(2, '0');
            }
            else if (certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima != null && certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima > 0)
            {
                trabajador.CodCausaPorcentReduccion = SystemEnumExtensions.GetIntValue(TipoReduccionJornadaCertificadoEmpresaEnum.TipoReduccionJornadaCertificadoEmpresa_CuidadoHijosFamilaVictima).ToString().PadLeft(2, '0');
            }

            // This runs after the cause is chosen, so it overrides that choice. With the field now
            // null, neither percentage block below runs for cause 17.
            if (certificado.Trabajador.CodigoCausaSuspension == "17")
                //Con causa de suspensión 17 dejamos el campo CodCausaPorcentReduccion
                //a vacio
                trabajador.CodCausaPorcentReduccion = null;

            // PorcentualReduccionERE is filled only when suspension cause 18 and an ERE-type
            // reduction occur together.
            if (certificado.Trabajador.CodigoCausaSuspension == "18" && trabajador.CodCausaPorcentReduccion != null)
            {
                //Si la reducción de la jornada es por ERE o ERE + Cuidado de hijos
                //(CodCausaPorcentReduccion es 01 o 03) y la reducción de ERE es menor de 100%
                //rellenamos el campo PorcentualReduccionERE
                if (trabajador.CodCausaPorcentReduccion == "01" || trabajador.CodCausaPorcentReduccion == "03")
                {
                    // Take an ERE reduction of 60 with cause 18: the percentage is filled and
                    // padded to four characters. At 100 or more the field stays unset.
                    if (certificado.Trabajador.ReduccionJornadaERE < TIEMPO_COMPLETO_PERCENT)
                    {
                        trabajador.PorcentualReduccionERE = (certificado.Trabajador.ReduccionJornadaERE.ObtenerValorDeDecimal(false)).PadLeft(4, '0');
                    }
                }
            }

            // Unlike the ERE percentage, this block does not depend on the suspension cause. Only
            // cause 17 stops it, by clearing the code above.
            if (trabajador.CodCausaPorcentReduccion != null)
            {
                //Si la reducción es por Cuidado de Hijos o ERE + Cuidados de hijos
                //rellenamos el campo PorcentualReduccionOTROS
                if (trabajador.CodCausaPorcentReduccion == "02" || trabajador.CodCausaPorcentReduccion == "03")
                {
                    trabajador.PorcentualReduccionOTROS = (certificado.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.ObtenerValorDeDecimal(false)).PadLeft(4, '0');
                }
            }

            trabajador.FechaDesdePeriodoSalarios = (certificado.Trabajador.SalarioTramitacionFechaDesde != null) ? certificado.Trabajador.SalarioTramitacionFechaDesde.Value.ToString("yyyyMMdd") : null;
            trabajador.FechaHastaPeriodoSalarios = (certificado.Trabajador.SalarioTramitacionFechaHasta != null) ? certificado.Trabajador.SalarioTramitacionFechaHasta.Value.ToString("yyyyMMdd") : null;
            // The days of processing salaries are padded to five characters, even when both period
            // dates are null.
            trabajador.DiasSalarioTramitacion = ((decimal?)certificado.Trabajador.SalarioTramitacionDias).ObtenerValorDeEntero().PadLeft(5, '0');
            
            // The distribution is built only for part-time contracts with at least one line.
            // Otherwise DistribucionJornadas is never assigned.
            if (certificado.Trabajador.TiempoParcialContrato && certificado.Trabajador.LineasDistribucionJornada != null && certificado.Trabajador.LineasDistribucionJornada.Count > 0)
            {
                var Distribucionjornadas = new List<PERIODO_DISTRIBUCION_JORNADAS_TYPE>();
                foreach (LineaDistribucionJornadaCertificadoEmpresaDto item in certificado.Trabajador.LineasDistribucionJornada)
                {
                    var distribucionjornada = new PERIODO_DISTRIBUCION_JORNADAS_TYPE();

                    distribucionjornada.TipoDistribucion = SystemEnumExtensions.GetIntValue(item.Tipo).ToString();
                    distribucionjornada.FechaInicioPeriodo = item.Desde != null ? item.Desde.Value.ToString("yyyyMMdd") : null;
                    distribucionjornada.FechaFinPeriodo = item.Hasta != null ? item.Hasta.Value.ToString("yyyyMMdd") : null;
                    distribucionjornada.NumeroDiasTrabajadosPorSemanaOPeriodo = item.Dias.ObtenerValorDeEntero().PadLeft(5, '0');
                   
                        // A line whose type string is empty is left out of the array.
                        if (!string.IsNullOrEmpty(distribucionjornada.TipoDistribucion))
                    {
                        Distribucionjornadas.Add(distribucionjornada);
                    }
                }
                trabajador.DistribucionJornadas = Distribucionjornadas.ToArray();
            }

            if (certificado.Empresa.Regimen.Value != RegimenEnum.AgrariosSuspensionVacacion)
            {
                var cotizaciones = new List<COTIZACION_TYPE>();
                // Lines are sorted by period, newest month first. Each line is expected to carry a
                // period because its Value is read to get the year and month.
                foreach (LineaBaseCotizacionCertificadoEmpresaDto item in certificado.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                {
                    var cotizacion = new COTIZACION_TYPE();

                    cotizacion.Ano = item.PeriodoBaseCotizacion.Value.Year.ToString().PadLeft(4, '0');
                    cotizacion.Mes = item.PeriodoBaseCotizacion.Value.Month.ToString().PadLeft(2, '0');
                    cotizacion.NumDiasCotizados = item.Dias.ObtenerValorDeEntero().PadLeft(3, '0');
                    // The common-contingency base is filled only for suspension causes 16, 17 and
                    // 18. When the source cause is null, CodCausaSuspension is an empty string and
                    // this check fails.
                    if (trabajador.CodCausaSuspension != null && (trabajador.CodCausaSuspension == "16" || trabajador.CodCausaSuspension == "17" || trabajador.CodCausaSuspension == "18"))
                        cotizacion.BaseCotizacionContingenciasComunes = item.BCC.ObtenerValorDeDecimal(false).PadLeft(9, '0');
                    cotizacion.BaseCotizacionDesempleo = item.BaseDesempleo.ObtenerValorDeDecimal(false).PadLeft(9, '0');
                    // Observations are limited to 50 characters. An empty result becomes null.
                    cotizacion.Observaciones = (item.Observaciones.SubstringSafe(0, 50) != string.Empty) ? item.Observaciones.SubstringSafe(0, 50) : null;

                    cotizaciones.Add(cotizacion);
                }
                // Items holds either COTIZACION_TYPE or COTIZACION_REA_TYPE entries, depending on
                // the regime check above.
                trabajador.Items = cotizaciones.ToArray();
            }
            else
            {
                var cotizacionesrea = new List<COTIZACION_REA_TYPE>();
                foreach (LineaBaseCotizacionCertificadoEmpresaDto item in certificado.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                {
                    var cotizacionrea = new COTIZACION_REA_TYPE();
                    cotizacionrea.Ano = item.PeriodoBaseCotizacion.Value.Year.ToString().PadLeft(4, '0');
                    cotizacionrea.Mes = item.PeriodoBaseCotizacion.Value.Month.ToString().PadLeft(2, '0');
                    cotizacionrea.GrupoCotizacion = null;

                    // For REA lines the days go to NumDiasCotizados when the worker contributes
                    // per day, and to NumJornadasCotizadas for real workdays, padded to two
                    // digits. Any other contribution type fills neither field.
                    if (certificado.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.PorDias)
                    {
                        cotizacionrea.NumDiasCotizados = item.Dias.ObtenerValorDeEntero().PadLeft(2, '0');
                    } else if (certificado.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
                    {
                        cotizacionrea.NumJornadasCotizadas = item.Dias.ObtenerValorDeEntero().PadLeft(2, '0');
                    }

                    cotizacionrea.BaseCotizacionDesempleo = item.BaseDesempleo.ObtenerValorDeDecimal(false).PadLeft(9, '0');
                    cotizacionrea.Observaciones = (item.Observaciones.SubstringSafe(0, 50) != string.Empty) ? item.Observaciones.SubstringSafe(0, 50) : null;
                    cotizacionesrea.Add(cotizacionrea);
                }

                trabajador.Items = cotizacionesrea.ToArray();
                
            }

            //VACACIONES COTIZADAS
            if (certificado.Trabajador.VacacionesDias != null && certificado.Trabajador.VacacionesDias > 0)
            {
                // Item1 takes the ordinary holiday type or the REA type by the same regime test.
                // It is only built when VacacionesDias is above zero. Ordinary entries pad days to
                // three digits and carry both bases.
                if (certificado.Empresa.Regimen.Value != RegimenEnum.AgrariosSuspensionVacacion)
                {
                    var vacacionescotizadas = new TRABAJADOR_TYPEDatos_VacacionesCotizadas();
                    vacacionescotizadas.NumDiasCotizados = certificado.Trabajador.VacacionesDias.ObtenerValorDeEntero().PadLeft(3, '0');
                    vacacionescotizadas.BaseCotizacionContingenciasComunes = certificado.Trabajador.VacacionesBCC.ObtenerValorDeDecimal(false).PadLeft(9, '0');
                    vacacionescotizadas.BaseCotizacionDesempleo = certificado.Trabajador.VacacionesBCP.ObtenerValorDeDecimal(false).PadLeft(9, '0');
                    vacacionescotizadas.Observaciones = null;
                    trabajador.Item1 = vacacionescotizadas;
                }
                else
                {
                    // The REA variant has no common-contingency base, pads days to two digits and
                    // fixes the workday count at "00".
                    var vacacionescotizadas_REA = new TRABAJADOR_TYPEDatos_VacacionesCotizadas_REA();
                    vacacionescotizadas_REA.GrupoCotizacion = null;
                    vacacionescotizadas_REA.BaseCotizacionDesempleo = certificado.Trabajador.VacacionesBCP.ObtenerValorDeDecimal(false).PadLeft(9, '0');
                    vacacionescotizadas_REA.NumDiasCotizados = certificado.Trabajador.VacacionesDias.ObtenerValorDeEntero().PadLeft(2, '0');
                    vacacionescotizadas_REA.NumJornadasCotizadas = "00";
                    vacacionescotizadas_REA.Observaciones = null;
                    trabajador.Item1 = vacacionescotizadas_REA;
                }
            }

            // Fields that none of the branches above set keep their default values in the returned
            // element.
            return trabajador;
        }

        #endregion Private Methods
    }
}
