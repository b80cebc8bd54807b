/*
 * Builds two outputs for a company certificate: an activity-period structure made from a worker's
 * per-day activity codes, and a filled PDF request form for an unemployment benefit. For the
 * structure, GetPeriodoActividad walks every date of the worker's period, reads each day's code
 * through GetCodigoActividad, and groups consecutive days with the same code into intervals. For
 * the form, GenerarSolicitudPrestacionDesempleoRegulacionEmpleo picks a PDF template by regime and
 * year and copies it to a temporary file. It then hands that file to a filler, which writes the
 * fields into the output path and deletes the temporary template at the end.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService
    {

        /// <summary>
        /// Wraps the worker's period start and end dates, both converted with ValorSiltra, together
        /// with the grouped intervals from GetIntervalosActividad into one period object.
        /// </summary>
        private Domain.XML.Certificados.PERIODOS_ACTIVIDADTYPE GetPeriodoActividad(Dto.Listados.TrabajadorListadoCalendarioDto trabajador)
        {
            return new Domain.XML.Certificados.PERIODOS_ACTIVIDADTYPE()
            {
                Fecha_Inicio_Periodo = trabajador.FechaInicioPeriodo.ValorSiltra(),
                Fecha_Fin_Periodo = trabajador.FechaFinPeriodo.ValorSiltra(),
                Intervalo_Actividad = GetIntervalosActividad(trabajador).ToArray()
            };
        }

        /// <summary>
        /// Turns the day-by-day codes into runs: each run keeps its first and last date and a
        /// two-digit code. The list can be empty if no day in the period has a code.
        /// </summary>
        private IList<Domain.XML.Certificados.INTERVALO_ACTIVIDADTYPE> GetIntervalosActividad(Dto.Listados.TrabajadorListadoCalendarioDto trabajador)
        {
            IList<Domain.XML.Certificados.INTERVALO_ACTIVIDADTYPE> intervalos = new List<Domain.XML.Certificados.INTERVALO_ACTIVIDADTYPE>();

            // Both values are nullable because a day may have no code; codigoActividadAnterior
            // keeps the last non-null code seen so far.
            CodigoActividadEnum? codigoActividad = null;
            CodigoActividadEnum? codigoActividadAnterior = null;

            // The loop bounds are inclusive, so a period that starts and ends on the same date is
            // still checked once. A start later than the end gives no iterations and an empty
            // list.
            for (DateTime fecha = trabajador.FechaInicioPeriodo; fecha <= trabajador.FechaFinPeriodo; fecha = fecha.AddDays(1))
            {
                codigoActividad = GetCodigoActividad(fecha, trabajador);

                // Days without a code add nothing, and they leave codigoActividadAnterior
                // unchanged. With codes 1,1,null,1 on days 1 to 4, day 4 therefore extends the run
                // that began on day 1 to end on day 4, and day 3 inside it is not split out.
                if (codigoActividad != null)
                {

                    var intervalo = new Domain.XML.Certificados.INTERVALO_ACTIVIDADTYPE();
                    // A code that differs from the previous non-null one opens a new one-day
                    // interval. The first coded day always opens one, because
                    // codigoActividadAnterior starts as null.
                    if (codigoActividad != codigoActividadAnterior)
                    {
                        intervalo.Fecha_Inicio = fecha.ValorSiltra();
                        intervalo.Fecha_Fin = fecha.ValorSiltra();
                        // The enum's integer value is padded to two characters, so a value of 5 is
                        // written as "05" and a value of 12 as "12".
                        intervalo.Codigo_Actividad = ((int)codigoActividad.Value).ToString().PadLeft(2, '0');
                        intervalos.Add(intervalo);
                    }
                    else
                    {
                        // Same code as the day before: the last interval in the list is reused,
                        // and only its end date moves forward. The new object created above is
                        // dropped in this branch.
                        intervalo = intervalos.Last();
                        intervalo.Fecha_Fin = fecha.ValorSiltra(); // si tenemos varios días consecutivos con el mismo código
                    }

                    codigoActividadAnterior = codigoActividad;

                }

            }

            return intervalos;
        }

        /// <summary>
        /// Chooses the worker's day field from the day of the month only; the month and year of the
        /// date are ignored. Two dates in different months with the same day number read the same
        /// field. The default branch is never reached for a valid DateTime, since Day is always 1
        /// to 31.
        /// </summary>
        private CodigoActividadEnum? GetCodigoActividad(DateTime dia, Dto.Listados.TrabajadorListadoCalendarioDto trabajador)
        {
            switch (dia.Day)
            {
                case 1: return trabajador.CodigoActividadDia01;
                case 2: return trabajador.CodigoActividadDia02;
                case 3: return trabajador.CodigoActividadDia03;
                case 4: return trabajador.CodigoActividadDia04;
                case 5: return trabajador.CodigoActividadDia05;
                case 6: return trabajador.CodigoActividadDia06;
                case 7: return trabajador.CodigoActividadDia07;
                case 8: return trabajador.CodigoActividadDia08;
                case 9: return trabajador.CodigoActividadDia09;
                case 10: return trabajador.CodigoActividadDia10;
                case 11: return trabajador.CodigoActividadDia11;
                case 12: return trabajador.CodigoActividadDia12;
                case 13: return trabajador.CodigoActividadDia13;
                case 14: return trabajador.CodigoActividadDia14;
                case 15: return trabajador.CodigoActividadDia15;
                case 16: return trabajador.CodigoActividadDia16;
                case 17: return trabajador.CodigoActividadDia17;
                case 18: return trabajador.CodigoActividadDia18;
                case 19: return trabajador.CodigoActividadDia19;
                case 20: return trabajador.CodigoActividadDia20;
                case 21: return trabajador.CodigoActividadDia21;
                case 22: return trabajador.CodigoActividadDia22;
                case 23: return trabajador.CodigoActividadDia23;
                case 24: return trabajador.CodigoActividadDia24;
                case 25: return trabajador.CodigoActividadDia25;
                case 26: return trabajador.CodigoActividadDia26;
                case 27: return trabajador.CodigoActividadDia27;
                case 28: return trabajador.CodigoActividadDia28;
                case 29: return trabajador.CodigoActividadDia29;
                case 30: return trabajador.CodigoActividadDia30;
                case 31: return trabajador.CodigoActividadDia31;
                default: return null;
            }
        }

        /// <summary>
        /// Picks the PDF template and delegates the filling. An Agrario regime uses the SEA
        /// template. Any other regime, or no regime, uses the pre-2019 template when year is 2018
        /// or lower and the 2019 template otherwise. The returned string is the same ruta that was
        /// passed in, which is where the filled PDF is written.
        /// </summary>
        public string GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(CertificadoEmpresaDto datos, string ruta, int year)
        {
            string fichero = ruta;
            string pathTemp = String.Empty;

            if (datos.Empresa.Regimen != null && datos.Empresa.Regimen.Value == RegimenEnum.Agrario)
            {
                // CreateTempFileFromResource returns the path of a temporary copy of the embedded
                // template. The filler called next is given that path so it can delete the copy
                // when it finishes.
                pathTemp = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Solicitud_Prestacion_Desempleo_SEA.pdf");

                GenerarSolicitudPrestacionDesempleoRegimenSEA(datos, year, fichero, pathTemp);
            }
            else
            {
                // The year also sets how many contribution rows the general-regime filler writes
                // (8 or 7), so template and row count are chosen together.
                if (year <= 2018)
                    pathTemp = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Solicitud_Prestacion_Desempleo.pdf");
                else
                    pathTemp = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Solicitud_Prestacion_Desempleo_2019.pdf");

                GenerarSolicitudPrestacionDesempleoRegimenGeneral(datos, year, fichero, pathTemp);
            }

            return fichero;
        }



        /// <summary>
        /// Opens the template, copies it to ficheroSalida and fills its AcroForm fields in the
        /// order of the form's numbered sections. FileMode.Create overwrites any existing file at
        /// that path. The stamper is disposed before the reader is closed and the template deleted,
        /// because the output is written when the stamper closes.
        /// </summary>
        private static void GenerarSolicitudPrestacionDesempleoRegimenGeneral(CertificadoEmpresaDto datos, int year, string ficheroSalida, string pathTemp)
        {
            // This is a static iTextSharp setting, so it stays on for every PdfReader created
            // later in the process, not only this one.
            PdfReader.AllowOpenWithFullPermissions = true;

            PdfReader reader = new PdfReader(pathTemp);

            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(ficheroSalida, FileMode.Create)))
            {
                AcroFields campos = stamper.AcroFields;

                //
                // 1. DATOS UBICACIÓN DEL TRABAJADOR
                //
                campos.SetField("Texto1-ce", @datos.Representante.NombreCompleto.Safe());
                campos.SetField("Texto2-ce", @datos.Representante.Cargo.Safe());



                //
                //2. DATOS IDENTIFICACIÓN EMPRESA
                //
                campos.SetField("Texto3-ce", @datos.Empresa.Nombre.Safe());
                // Regimen can be null here, so both regime fields fall back to an empty string
                // instead of being read from a missing object.
                campos.SetField("Texto4-ce", @datos.Empresa.Regimen != null ? @datos.Empresa.Regimen.CodigoSeguridadSocial.Safe() : string.Empty);
                campos.SetField("Texto5-ce", @datos.Empresa.Regimen != null ? @datos.Empresa.Regimen.Descripcion.Safe() : string.Empty);

                campos.SetField("Texto6-ce", @datos.Empresa.CCC.Safe());
                campos.SetField("Texto10-ce", @datos.Empresa.DomicilioCentroFormattted.Safe());
                campos.SetField("Texto-ce", @datos.Empresa.Localidad.Safe());
                campos.SetField("6-ce", @datos.Empresa.CodigoPostal.Safe());
                campos.SetField("g-ce", @datos.Empresa.Provincia.Safe());
                campos.SetField("Texto7-ce", @datos.Empresa.CodigoCNAE.Safe());
                campos.SetField("Texto8-ce", @datos.Empresa.DescripcionCNAE.Safe());



                //
                // OPCIONAL: DOMICILIO O LOCALIDAD A EFECTOS
                //
                campos.SetField("l2-ce", @datos.Empresa.DomicilioLocalidadIfDistinto);



                //
                //3. DATOS IDENTIFICACIÓN TRABAJADOR
                //
                campos.SetField("i-ce", @datos.Trabajador.NombreCompleto.Safe());
                // Field names are the names defined inside the PDF template; they must match it
                // exactly, or SetField leaves the form unchanged for that value.
                campos.SetField("Texto5b-ce", @datos.Trabajador.NIF.Safe());



                //
                // NUMERO AFILIACION ¿y OTROS?
                //
                campos.SetField("Textocodigo-ce", @datos.Trabajador.NAF.Safe());
                // Nullable numbers are converted to text only when they have a value; otherwise
                // the field is set to empty.
                campos.SetField("9-ce", @datos.Trabajador.GrupoCotizacion.HasValue ? @datos.Trabajador.GrupoCotizacion.Value.ToString().Safe() : string.Empty);
                campos.SetField("m-ce", @datos.Trabajador.CodigoContrato.HasValue ? @datos.Trabajador.CodigoContrato.Value.ToString().Safe() : string.Empty);
                campos.SetField("Texto11-ce", @datos.Trabajador.DuracionContrato.Safe());


                // Up to four working-time distribution lines are written to field groups without a
                // suffix and with the suffixes a, b and c. Any lines beyond the fourth are not
                // written. Tipo is written as the enum's integer value here, and dates use
                // dd/MM/yyyy.
                if (@datos.Trabajador.LineasDistribucionJornada != null)
                {
                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 0)
                    {
                        campos.SetField("Texto9-ce", @datos.Trabajador.LineasDistribucionJornada[0].Tipo.HasValue ? ((int)@datos.Trabajador.LineasDistribucionJornada[0].Tipo.Value).ToString() : string.Empty);
                        campos.SetField("Text-ce", @datos.Trabajador.LineasDistribucionJornada[0].Dias.HasValue ? @datos.Trabajador.LineasDistribucionJornada[0].Dias.Value.ToString() : string.Empty);
                        campos.SetField("Texto12-ce", @datos.Trabajador.LineasDistribucionJornada[0].Desde.HasValue ? @datos.Trabajador.LineasDistribucionJornada[0].Desde.Value.ToString("dd/MM/yyyy") : string.Empty);
                        campos.SetField("Texto13-ce", @datos.Trabajador.LineasDistribucionJornada[0].Hasta.HasValue ? @datos.Trabajador.LineasDistribucionJornada[0].Hasta.Value.ToString("dd/MM/yyyy") : string.Empty);
                    }
                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 1)
                    {
                        campos.SetField("Texto9a-ce", @datos.Trabajador.LineasDistribucionJornada[1].Tipo.HasValue ? ((int)@datos.Trabajador.LineasDistribucionJornada[1].Tipo.Value).ToString() : string.Empty);
                        campos.SetField("Texto10a-ce", @datos.Trabajador.LineasDistribucionJornada[1].Dias.HasValue ? @datos.Trabajador.LineasDistribucionJornada[1].Dias.Value.ToString() : string.Empty);
                        campos.SetField("Texto12a-ce", @datos.Trabajador.LineasDistribucionJornada[1].Desde.HasValue ? @datos.Trabajador.LineasDistribucionJornada[1].Desde.Value.ToString("dd/MM/yyyy") : string.Empty);
                        campos.SetField("Texto13a-ce", @datos.Trabajador.LineasDistribucionJornada[1].Hasta.HasValue ? @datos.Trabajador.LineasDistribucionJornada[1].Hasta.Value.ToString("dd/MM/yyyy") : string.Empty);
                    }
                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 2)
                    {
                        campos.SetField("Texto9b-ce", @datos.Trabajador.LineasDistribucionJornada[2].Tipo.HasValue ? ((int)@datos.Trabajador.LineasDistribucionJornada[2].Tipo.Value).ToString() : string.Empty);
                        campos.SetField("Texto10b-ce", @datos.Trabajador.LineasDistribucionJornada[2].Dias.HasValue ? @datos.Trabajador.LineasDistribucionJornada[2].Dias.Value.ToString() : string.Empty);
                        campos.SetField("Texto12b-ce", @datos.Trabajador.LineasDistribucionJornada[2].Desde.HasValue ? @datos.Trabajador.LineasDistribucionJornada[2].Desde.Value.ToString("dd/MM/yyyy") : string.Empty);
                        campos.SetField("Texto13b-ce", @datos.Trabajador.LineasDistribucionJornada[2].Hasta.HasValue ? @datos.Trabajador.LineasDistribucionJornada[2].Hasta.Value.ToString("dd/MM/yyyy") : string.Empty);
                    }
                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 3)
                    {
                        campos.SetField("Texto9c-ce", @datos.Trabajador.LineasDistribucionJornada[3].Tipo.HasValue ? ((int)@datos.Trabajador.LineasDistribucionJornada[3].Tipo.Value).ToString() : string.Empty);
                        campos.SetField("Texto10c-ce", @datos.Trabajador.LineasDistribucionJornada[3].Dias.HasValue ? @datos.Trabajador.LineasDistribucionJornada[3].Dias.Value.ToString() : string.Empty);
                        campos.SetField("Texto12c-ce", @datos.Trabajador.LineasDistribucionJornada[3].Desde.HasValue ? @datos.Trabajador.LineasDistribucionJornada[3].Desde.Value.ToString("dd/MM/yyyy") : string.Empty);
                        campos.SetField("Texto13c-ce", @datos.Trabajador.LineasDistribucionJornada[3].Hasta.HasValue ? @datos.Trabajador.LineasDistribucionJornada[3].Hasta.Value.ToString("dd/MM/yyyy") : string.Empty);
                    }
                }

                // CodigoCNO is an object that may be null; both its code and description become
                // empty when it is missing.
                campos.SetField("Texto14b-ce", @datos.Trabajador.CodigoCNO != null ? @datos.Trabajador.CodigoCNO.Codigo.Safe() : string.Empty);
                campos.SetField("ñ-ce", @datos.Trabajador.CodigoCNO != null ? @datos.Trabajador.CodigoCNO.Descripcion.Safe() : string.Empty);

                campos.SetField("Texto14-ce", @datos.Trabajador.CodigoCargoPublicoSindical.Safe());
                // "n2" formats with two decimals using the current culture's separators, after
                // rounding with Redondear.
                campos.SetField("Texto15-ce", @datos.Trabajador.DedicacionCargoPublicoSindical.HasValue ? @datos.Trabajador.DedicacionCargoPublicoSindical.Value.Redondear().ToString("n2") : string.Empty);


                //
                //4. DATOS DEL CONTRATO
                //
                var fechaPeriodoDesde = @datos.PeriodoInicial.HasValue ? @datos.PeriodoInicial.Value.ToString("dd/MM/yyyy") : @datos.Trabajador.FechaAlta.HasValue ? @datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty;
                campos.SetField("f1-ce", fechaPeriodoDesde);
                campos.SetField("Texto16-ce", @datos.Trabajador.CodigoCausaSuspension.Safe());
                campos.SetField("Texto17-ce", @datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());

                // End date fallback follows the same pattern: PeridoFinal if set, else
                // FechaSuspension, else empty.
                var fechaPeriodoHasta = @datos.PeridoFinal.HasValue ? @datos.PeridoFinal.Value.ToString("dd/MM/yyyy") : @datos.Trabajador.FechaSuspension.HasValue ? @datos.Trabajador.FechaSuspension.Value.ToString("dd/MM/yyyy") : string.Empty;
                campos.SetField("Texto19-ce", fechaPeriodoHasta);

                campos.SetField("Texto20-ce", @datos.Trabajador.FechaFinSuspension.HasValue ? @datos.Trabajador.FechaFinSuspension.Value.ToString("dd/MM/yyyy") : string.Empty);

                // The ERE number gets a "/year" suffix from FechaSuspension only when the number
                // is non-empty and the date exists. For example, "123" with a suspension in 2020
                // gives "123/2020", and "123" with no suspension date stays "123".
                campos.SetField("Texto21-ce", @datos.Trabajador.NumeroERE.Safe() + (string.IsNullOrEmpty(@datos.Trabajador.NumeroERE.Safe()) || !datos.Trabajador.FechaSuspension.HasValue ? string.Empty : "/" + datos.Trabajador.FechaSuspension.Value.Year.ToString()));
                // The reduction is written only below 100; a value of 100 or more leaves the field
                // blank, just like a missing value.
                campos.SetField("Texto22-ce", @datos.Trabajador.ReduccionJornadaERE.HasValue && @datos.Trabajador.ReduccionJornadaERE.Value < 100 ? @datos.Trabajador.ReduccionJornadaERE.Value.Redondear().ToString("n2") : string.Empty);

                campos.SetField("Texto23-ce", @datos.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.HasValue ? @datos.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.Value.Redondear().ToString("n2") : string.Empty);




                //
                //5. SALARIOS TRAMITACIÓN
                //
                campos.SetField("DÍAS-ce", @datos.Trabajador.SalarioTramitacionDias.HasValue ? @datos.Trabajador.SalarioTramitacionDias.Value.ToString() : string.Empty);
                campos.SetField("10'-ce", @datos.Trabajador.SalarioTramitacionFechaDesde.HasValue ? @datos.Trabajador.SalarioTramitacionFechaDesde.Value.ToString("dd/MM/yyyy") : string.Empty);
                campos.SetField("10''-ce", @datos.Trabajador.SalarioTramitacionFechaHasta.HasValue ? @datos.Trabajador.SalarioTramitacionFechaHasta.Value.ToString("dd/MM/yyyy") : string.Empty);



                //
                //6. COTIZACIÓN TRABAJADOR
                //
                if (@datos.Trabajador.LineasDistribucionJornada != null && @datos.Trabajador.LineasDistribucionJornada.Count > 0)
                {
                    var linea = @datos.Trabajador.LineasDistribucionJornada[0];

                    campos.SetField("020", linea.Tipo.HasValue ? linea.Tipo.Value == TipoDistribucionJornadaEnum.TipoDistribucionJornadaEnum_Regular ? "Regular" : "Irregular" : String.Empty);
                    campos.SetField("021", linea.Dias.HasValue ? linea.Dias.Value.ToString() : String.Empty);
                    campos.SetField("022", linea.Desde.HasValue ? linea.Desde.Value.ToString("dd-MM-yyyy") : String.Empty);
                    campos.SetField("023", linea.Hasta.HasValue ? linea.Hasta.Value.ToString("dd-MM-yyyy") : String.Empty);

                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 1)
                    {
                        var linea2 = @datos.Trabajador.LineasDistribucionJornada[1];

                        campos.SetField("028", linea2.Tipo.HasValue ? linea2.Tipo.Value == TipoDistribucionJornadaEnum.TipoDistribucionJornadaEnum_Regular ? "Regular" : "Irregular" : String.Empty);
                        campos.SetField("029", linea2.Dias.HasValue ? linea2.Dias.Value.ToString() : String.Empty);
                        campos.SetField("030", linea2.Desde.HasValue ? linea2.Desde.Value.ToString("dd-MM-yyyy") : String.Empty);
                        campos.SetField("033", linea2.Hasta.HasValue ? linea2.Hasta.Value.ToString("dd-MM-yyyy") : String.Empty);
                    }

                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 2)
                    {
                        var linea3 = @datos.Trabajador.LineasDistribucionJornada[2];

                        campos.SetField("036", linea3.Tipo.HasValue ? linea3.Tipo.Value == TipoDistribucionJornadaEnum.TipoDistribucionJornadaEnum_Regular ? "Regular" : "Irregular" : String.Empty);
                        campos.SetField("037", linea3.Dias.HasValue ? linea3.Dias.Value.ToString() : String.Empty);
                        campos.SetField("038", linea3.Desde.HasValue ? linea3.Desde.Value.ToString("dd-MM-yyyy") : String.Empty);
                        campos.SetField("039", linea3.Hasta.HasValue ? linea3.Hasta.Value.ToString("dd-MM-yyyy") : String.Empty);
                    }

                    if (@datos.Trabajador.LineasDistribucionJornada.Count > 3)
                    {
                        var linea4 = @datos.Trabajador.LineasDistribucionJornada[3];

                        campos.SetField("043", linea4.Tipo.HasValue ? linea4.Tipo.Value == TipoDistribucionJornadaEnum.TipoDistribucionJornadaEnum_Regular ? "Regular" : "Irregular" : String.Empty);
                        campos.SetField("044", linea4.Dias.HasValue ? linea4.Dias.Value.ToString() : String.Empty);
                        campos.SetField("045", linea4.Desde.HasValue ? linea4.Desde.Value.ToString("dd-MM-yyyy") : String.Empty);
                        campos.SetField("048", linea4.Hasta.HasValue ? linea4.Hasta.Value.ToString("dd-MM-yyyy") : String.Empty);
                    }
                }


                // Fills the contribution-base table from the newest period backwards, one row per
                // line, and keeps running totals of days and both bases. The whole block,
                // including holidays and totals, is skipped when LineasBaseCotizacion is null.
                if (@datos.Trabajador.LineasBaseCotizacion != null)
                {
                    var diasAcumulado = 0.0M;
                    var bccAcumuladaEurosPrestaciones = 0.0M;
                    var bccAcumuladaEuros = 0.0M;
                    var contadorLineasBaseCotizacion = 0;

                    // Row capacity of the template chosen earlier: 8 month rows up to 2018 and 7
                    // after. The holiday row is written at this same index.
                    var numeroLineas = year <= 2018 ? 8 : 7;

                    // PeriodoBaseCotizacion.Value is read without a check, so every line must have
                    // a period; a null one throws InvalidOperationException when its row is
                    // filled.
                    foreach (var linea in @datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        #region Asignacion Horas

                        // Field names combine a column digit with the zero-based row index. Row 0
                        // writes "90-ce", "80-ce", "70-ce", "60-ce" and "50-ce", and row 2 writes
                        // "92-ce" to "52-ce". Observations use a one-based index, so row 0 goes to
                        // "a1-ce".
                        var campoPeriodoBaseCotizacionAnyo = "9" + (contadorLineasBaseCotizacion) + "-ce";
                        var campoPeriodoBaseCotizacionMes = "8" + (contadorLineasBaseCotizacion) + "-ce";
                        var campoDiasTrabajados = "7" + (contadorLineasBaseCotizacion) + "-ce";
                        var campoBccPorHorasExtrasEnEuros = "6" + (contadorLineasBaseCotizacion) + "-ce";
                        var campoBccDesempleoPorHorasExtrasEnEuros = "5" + (contadorLineasBaseCotizacion) + "-ce";
                        var campoObservaciones = "a" + (contadorLineasBaseCotizacion + 1) + "-ce";

                        campos.SetField(campoPeriodoBaseCotizacionAnyo, linea.PeriodoBaseCotizacion.Value.Year.ToString());
                        campos.SetField(campoPeriodoBaseCotizacionMes, linea.PeriodoBaseCotizacion.Value.Month.ToString());
                        campos.SetField(campoDiasTrabajados, linea.Dias.HasValue ? linea.Dias.Value.Truncate().ToString() : string.Empty);
                        campos.SetField(campoBccPorHorasExtrasEnEuros, linea.BCC.HasValue ? linea.BCC.Value.Redondear().ToString() : string.Empty);
                        campos.SetField(campoBccDesempleoPorHorasExtrasEnEuros, linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value.Redondear().ToString() : string.Empty);
                        campos.SetField(campoObservaciones, linea.Observaciones.Safe());

                        // Totals include only the rows actually written, because the loop stops at
                        // numeroLineas. With 10 lines and the 2019 template, only the 7 newest are
                        // shown and summed.
                        diasAcumulado += linea.Dias.HasValue ? linea.Dias.Value : 0.0M;
                        bccAcumuladaEurosPrestaciones += linea.BCC.HasValue ? linea.BCC.Value : 0.0M;
                        bccAcumuladaEuros += linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value : 0.0M;

                        //Control de los datos 
                        //1- aparecen en el orden correcto
                        //2- no superan el numero de lineas posibles

                        contadorLineasBaseCotizacion += 1;

                        // The counter is increased before this check, so exactly numeroLineas rows
                        // are filled when enough lines exist.
                        if (contadorLineasBaseCotizacion == numeroLineas)
                        {
                            break;
                        }
                        #endregion
                    }

                    #region Asignacion Vacaciones

                    // Holidays go in the row after the last month row: row 8 up to 2018 and row 7
                    // after. When there is no value, the fields show "0" or "0,00" instead of being
                    // left blank.
                    campos.SetField("7" + numeroLineas + "-ce", datos.Trabajador.VacacionesDias.HasValue ? datos.Trabajador.VacacionesDias.Value.Truncate().ToString() : "0");
                    // The holiday amounts use the same column digits as the month rows ("6" for
                    // BCC, "5" for the second base) at row index numeroLineas.
                    campos.SetField("6" + numeroLineas + "-ce", datos.Trabajador.VacacionesBCC.HasValue ? datos.Trabajador.VacacionesBCC.Value.Redondear().ToString() : "0,00");
                    campos.SetField("5" + numeroLineas + "-ce", datos.Trabajador.VacacionesBCP.HasValue ? datos.Trabajador.VacacionesBCP.Value.Redondear().ToString() : "0,00");

                    // Holiday values are added to the totals after the month rows, so the three
                    // total fields cover both the month rows and holidays.
                    diasAcumulado += datos.Trabajador.VacacionesDias.Safe();
                    bccAcumuladaEurosPrestaciones += datos.Trabajador.VacacionesBCC.Safe();
                    bccAcumuladaEuros += datos.Trabajador.VacacionesBCP.Safe();

                    #endregion

                    // A total is shown only when it is greater than zero; a zero or negative sum
                    // leaves the field blank. For example, with no lines and no holiday values,
                    // all three stay empty.
                    campos.SetField("Texto35-ce", diasAcumulado > 0 ? @diasAcumulado.Truncate().ToString() : string.Empty);
                    campos.SetField("Texto36-ce", bccAcumuladaEurosPrestaciones > 0 ? bccAcumuladaEurosPrestaciones.Redondear().ToString() : string.Empty);
                    campos.SetField("Texto37-ce", bccAcumuladaEuros > 0 ? bccAcumuladaEuros.Redondear().ToString() : string.Empty);

                }




                //
                //7. LUGAR, FIRMA, SELLO
                //
                campos.SetField("CIUDAD-ce", @datos.Empresa.Localidad != null ? @datos.Empresa.Localidad : string.Empty);
                // datos.Fecha must have a value, or .Value throws. "MMMM" gives the month name in
                // the current culture, and "yy" gives two digits, so 2021 becomes "21".
                campos.SetField("DIA-ce", @datos.Fecha.Value.ToString("dd"));
                campos.SetField("MES-ce", @datos.Fecha.Value.ToString("MMMM"));
                campos.SetField("AÑO-ce", @datos.Fecha.Value.ToString("yy"));


                campos.SetField("textofirma", @datos.Representante.NombreCompleto.Safe());
                // The signature image goes into the "Firma_af_image" field only when the company
                // has a Firma.
                if (@datos.Empresa.Firma != null) PdfHelper.AddImage(stamper, campos, "Firma_af_image", @datos.Empresa.Firma.Data);


                // Leaving flattening off keeps the filled fields editable in the resulting PDF.
                stamper.FormFlattening = false;
            }

            // Runs after the stamper's using block, so the output is complete before the reader
            // releases the template and the temporary copy is deleted.
            reader.Close();
            PdfHelper.DeleteFile(pathTemp);
        }

    }
}
