/*
 * Fills the worksheet range of an Excel workbook, driven through Office Interop, with the header
 * of a company's employment-regulation file and one row per certificate in a group, then saves the
 * workbook, closes it and quits Excel. The header comes from the certificate's company, the
 * company's labour record and the first representative of the given centre. Each row takes worker
 * data from the passed list, the certificate's own worker data and repository entities, and it
 * derives a part-time coefficient and a daily base average. The caller must have opened the
 * workbook and range first, and the method ends the Excel session itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService
    {
        private void RellenarCeldasExcelCovid(CausasERETemporalEnum causaERE, string numeroERE, AmbitoGeograficoEREEnum ambitoGeografico, KeyValuePair<string, List<CertificadoEmpresaDto>> dictionaryValue, CertificadoEmpresaDto c, string fileDestiny, Excel.Application xlApp, Excel.Workbook original, Excel.Range xlRange, int idCentro, List<TrabajadorListadoDto> trabajadores, TipoMedidaEREEnum tipoMedida, DateTime periodo, DateTime? fechaInicialSuspension, DateTime? fechaFinalSuspension)
        {
            //PARA COVID-19

            xlRange.Cells[3, 2] = c.Empresa.Nombre;
            xlRange.Cells[4, 2] = c.Empresa.NifCif;
            xlRange.Cells[6, 2] = numeroERE;
            xlRange.Cells[3, 9] = causaERE.GetTranslatedValue(false);
            xlRange.Cells[4, 9] = dictionaryValue.Value.Count.ToString();
            // Looks up the labour record for the company by id. When there is none, cells (5,9)
            // and (5,2) are left as they are in the template.
            var empresaLaboral = RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => x.Empresa.Id == c.Empresa.Id).FirstOrDefault();
            if (empresaLaboral != null)
            {
                // Puts the main centre's regime code, or an empty string when it has no regime, in
                // front of the main centre's contribution account code.
                xlRange.Cells[5, 9] = (empresaLaboral.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral != null ? empresaLaboral.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial.Safe() : string.Empty) + empresaLaboral.MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion();
                // Picks the first centre whose regime code matches the regime of the first
                // certificate's worker in this group.
                var centro = empresaLaboral.Centros.Where(x => x.ConfiguracionSeguridadSocial.RegimenLaboral != null && x.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial == dictionaryValue.Value.FirstOrDefault().Trabajador.RegimenSeguridadSocial.CodigoSeguridadSocial).FirstOrDefault();
                // Falls back to the main centre only when the requested centre is the main one.
                // Any other unmatched centre leaves the group key without a prefix.
                if (centro == null && idCentro == empresaLaboral.MainCentro.Id) { centro = empresaLaboral.MainCentro; }
                if (centro != null && centro.ConfiguracionSeguridadSocial.RegimenLaboral != null)
                    xlRange.Cells[5, 2] = centro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial.Safe() + dictionaryValue.Key;
                else xlRange.Cells[5, 2] = dictionaryValue.Key;
            }

            // Fills the header whether or not a labour record was found.
            xlRange.Cells[6, 9] = ambitoGeografico.GetTranslatedValue(false);
            // Uses only the first representative of the requested centre. With none, rows 8 to 11
            // stay blank.
            var representante = RepositoryFactory.GetById<Centro>(idCentro).Representantes.FirstOrDefault();
            if (representante != null)
            {
                xlRange.Cells[8, 2] = representante.NombreCompleto.Safe();
                xlRange.Cells[9, 2] = representante.NifCif.Safe();
                xlRange.Cells[10, 2] = representante.Movil.Safe();
                xlRange.Cells[11, 2] = representante.Email.Safe();
            }
            // Worker rows start at row 16 and follow the order of the certificates in the group,
            // one row each.
            int i = 16;
            foreach (var certificado in dictionaryValue.Value)
            {
                // Identity fields come from the passed worker list matched by id. Phone, postal
                // code and IBAN come from the certificate's own worker data.
                var trabajador = trabajadores.Where(x => x.Id == certificado.Trabajador.Id).FirstOrDefault();
                xlRange.Cells[i, 1] = trabajador.NifCif;
                xlRange.Cells[i, 2] = trabajador.Nombre;
                xlRange.Cells[i, 3] = trabajador.Apellido;
                xlRange.Cells[i, 4] = trabajador.SegundoApellido;
                // Uses the mobile when it is not empty, and otherwise the landline.
                xlRange.Cells[i, 5] = !string.IsNullOrEmpty(certificado.Trabajador.Movil) ? certificado.Trabajador.Movil : certificado.Trabajador.Telefono;
                xlRange.Cells[i, 6] = certificado.Trabajador.CodigoPostal.Safe().SubstringPadLeftSafe(5, '0');
                // Splits the IBAN into its first four characters and, after accents and dots are
                // removed, up to 20 characters from index 4.
                xlRange.Cells[i, 7] = certificado.Trabajador.IBAN.SubstringSafe(0, 4);
                xlRange.Cells[i, 8] = certificado.Trabajador.IBAN.Safe().RemoveAccents().Replace(".", "").SubstringSafe(4, 20);
                // Any measure other than suspension is labelled as a working-time reduction.
                xlRange.Cells[i, 9] = tipoMedida == TipoMedidaEREEnum.Suspension ? tipoMedida.GetTranslatedValue(false) : "REDUC. JORN";
                var ficha = RepositoryFactory.GetById<Ficha>(certificado.Trabajador.FichaId);
                if (fechaInicialSuspension.HasValue)
                {
                    // Clamps a given start date to the first day of the period's month. For
                    // example, with a period in March, a start of 20 February becomes 1 March,
                    // while 5 March stays 5 March.
                    if (fechaInicialSuspension < periodo.StartOfMonth()) xlRange.Cells[i, 10] = periodo.StartOfMonth();
                    else xlRange.Cells[i, 10] = fechaInicialSuspension;
                }
                else
                {
                    //si la empresa no está regularizada los datos de la linea los sacamos de la ficha
                    if (ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.FechaInicioExpedienteRegulacion == null).FirstOrDefault() != null)
                    {
                        // Only reached when some day-and-hour variation has no regulation start
                        // date; this takes the first workforce-regulation days variation and uses
                        // its own start date when present. A ficha with no such variation gets
                        // the given start date, as one without its own date does.
                        var fichaVariacionRegularizada = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
                        if (fichaVariacionRegularizada != null && fichaVariacionRegularizada.FechaInicioExpedienteRegulacion.HasValue)
                            xlRange.Cells[i, 10] = fichaVariacionRegularizada.FechaInicioExpedienteRegulacion.Value;
                        else xlRange.Cells[i, 10] = fechaInicialSuspension;
                    }
                }
                // The end date is written as is, including when it is null.
                xlRange.Cells[i, 11] = fechaFinalSuspension;
                // Recomputes the part-time coefficient from daily fichas only for periods from a
                // fixed cutoff onward, and only when a start date and base lines exist. Otherwise
                // it uses the worker's stored percentage.
                if (periodo >= new DateTime(2020, 10, 1) && fechaInicialSuspension != null && certificado.Trabajador.LineasBaseCotizacion != null)
                {
                    var porcentaje = 0m;
                    var contador = 0;
                    var trabajadorEntity = RepositoryFactory.GetById<Laboral.Domain.Entities.Trabajadores.Trabajador>(certificado.Trabajador.Id);
                    // Base lines are walked in period order. A line lacking a period or a day
                    // count adds nothing.
                    foreach (var linea in certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion))
                    {
                        if (linea.PeriodoBaseCotizacion != null && linea.Dias != null)
                        {
                            //si los días base es solo de un mes recorremos los días que dice el campo días
                            if (certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion).ToList().IndexOf(linea) == 0)
                            {
                                var ultimoDiaMes = linea.PeriodoBaseCotizacion.Value.EndOfMonth();
                                var inicioDia = ultimoDiaMes.AddDays((double)(-linea.Dias.Value + 1));
                                foreach (var day in inicioDia.EachDay(linea.PeriodoBaseCotizacion.Value.EndOfMonth()))
                                {
                                    var fecha = day;
                                    // Each covered day with a ficha adds that ficha's contract
                                    // coefficient, with null counted as 0, and counts one day.
                                    // Days without a ficha are skipped, so they do not lower the
                                    // average.
                                    var ficharProcesando = trabajadorEntity.GetFichaDelPeriodo(fecha.StartOfDay(), fecha.EndOfDay());
                                    if (ficharProcesando != null)
                                    {
                                        porcentaje += ficharProcesando.DatosContrato.CoeficienteTiempoParcial.GetValueOrDefault(0);
                                        contador++;
                                    }
                                }
                            }
                            //si no es el primer caso del from de los días base hay la posibilidad de que no sea el día final del mes como en la primera condición analice
                            //de esta forma cogemos el periodo y vamos añadiendo tantos días como necesitemos
                            else
                            {
                                // Every later line counts the first Dias days of its month. For
                                // example, a May line with Dias 5 covers 1 to 5 May.
                                foreach (var day in linea.PeriodoBaseCotizacion.Value.StartOfMonth().EachDay(linea.PeriodoBaseCotizacion.Value.StartOfMonth().AddDays((double)linea.Dias.Value - 1)))
                                {
                                    var fecha = day;
                                    var ficharProcesando = trabajadorEntity.GetFichaDelPeriodo(fecha.StartOfDay(), fecha.EndOfDay());
                                    if (ficharProcesando != null)
                                    {
                                        porcentaje += ficharProcesando.DatosContrato.CoeficienteTiempoParcial.GetValueOrDefault(0);
                                        contador++;
                                    }
                                }
                            }
                        }
                    }
                    if (contador != 0)
                    {
                        // Averages only over the days that had a ficha. For example, 20 days at
                        // 500 and 10 at 1000 give about 666.67, which is divided by 1000 and
                        // passed through Redondear. A zero average writes an empty cell.
                        porcentaje = porcentaje / contador;
                        xlRange.Cells[i, 12] = porcentaje != 0 ? (decimal?)(porcentaje / 1000).Redondear() : null;
                    }
                    else
                    {
                        // When no covered day had a ficha, this falls back to the stored
                        // percentage, exactly as the branch below does.
                        xlRange.Cells[i, 12] = (certificado.Trabajador.PorcentajeTiempoParcial == null || certificado.Trabajador.PorcentajeTiempoParcial.Value == 0) ? (decimal?)null : (certificado.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear();
                    }
                }
                else
                {
                    // A missing or zero stored percentage leaves the cell empty; any other value
                    // is divided by 1000 and passed through Redondear.
                    xlRange.Cells[i, 12] = (certificado.Trabajador.PorcentajeTiempoParcial == null || certificado.Trabajador.PorcentajeTiempoParcial.Value == 0) ? (decimal?)null : (certificado.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear();
                }
                // Divides the total BCC by the total days across all base lines, counting null
                // parts as 0. For example, 1500 and 1200 over 30 and 30 days gives 45. With no
                // lines or zero days the cell gets 0, and column 13 is never written.
                decimal mediaJornada = 0;
                if (certificado.Trabajador.LineasBaseCotizacion != null && certificado.Trabajador.LineasBaseCotizacion.Count > 0)
                {
                    var totalDias = certificado.Trabajador.LineasBaseCotizacion.Sum(x => x.Dias.HasValue ? x.Dias.Value : 0);
                    var totalBCC = certificado.Trabajador.LineasBaseCotizacion.Sum(x => x.BCC.HasValue ? x.BCC.Value : 0);
                    if (totalDias > 0)
                        mediaJornada = totalBCC / totalDias;
                }
                xlRange.Cells[i, 14] = mediaJornada.Redondear();
                i++;
            }
            // Saves under the destination path with default arguments except the access mode,
            // which is kept unchanged.
            original.SaveAs(fileDestiny, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            // After the close and the quit, neither the workbook nor the passed Excel instance can
            // be used again by the caller.
            original.Close(true, misValue, misValue);
            xlApp.Quit();
        }
    }
}
