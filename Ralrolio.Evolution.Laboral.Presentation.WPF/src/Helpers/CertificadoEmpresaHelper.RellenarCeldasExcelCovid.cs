/*
 * Fills a spreadsheet template for one group of company certificates and saves the workbook to a
 * chosen path. The top cells get company, file and representative details taken from the first
 * certificate, the group key and lookups through CertificadoEmpresaService. Below them, each
 * certificate in the group gets one row starting at row 16. Each row holds worker identity and
 * contact data, bank data, the measure type, start and end dates, a daily coefficient figure and
 * an average contribution base. Saving happens last, after every cell has been written.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Caliburn.Micro;
using ClosedXML.Excel;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using XlsxColor = System.Drawing.Color;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        

        #region Private methods

        /// <summary>
        /// The parameter c supplies the header data, while dictionaryValue.Value drives the rows.
        /// The key of dictionaryValue is appended to the centre's code.
        /// </summary>
        private void RellenarCeldasExcelCovid(CausasERETemporalEnum causaERE, string numeroERE, AmbitoGeograficoEREEnum ambitoGeografico, KeyValuePair<string, List<CertificadoEmpresaDto>> dictionaryValue, CertificadoEmpresaDto c, string fileDestiny, IXLWorkbook original, IXLRange xlRange, int idCentro, List<TrabajadorListadoDto> trabajadores, TipoMedidaEREEnum tipoMedida, DateTime periodo, DateTime? fechaInicialSuspension, DateTime? fechaFinalSuspension)
        {
            xlRange.Cell(3, 2).Value = c.Empresa.Nombre;
            xlRange.Cell(4, 2).Value = c.Empresa.NifCif;
            xlRange.Cell(6, 2).Value = numeroERE;
            xlRange.Cell(3, 9).Value = causaERE.GetTranslatedValue();
            // The header count is the number of certificates in the group, written as text.
            xlRange.Cell(4, 9).Value = dictionaryValue.Value.Count.ToString();
            // The registration date is looked up for c's worker only, not for each row, and Item1
            // of the returned tuple is what gets written.
            var fechaAlta = CertificadoEmpresaService.GetCCCFechaAlta(c.Trabajador.Id, c.Trabajador.FichaId);
            xlRange.Cell(5, 9).Value = fechaAlta.Item1;
            #region CCC
            var codigoCC = CertificadoEmpresaService.GetCodigoSeguridadSocial(idCentro);
            if (!string.IsNullOrEmpty(codigoCC))
            {
                // The group key is appended after the centre's code. When no code exists, the key
                // alone is written.
                xlRange.Cell(5, 2).Value = codigoCC.Safe() + dictionaryValue.Key;
            }
            else
            {
                xlRange.Cell(5, 2).Value = dictionaryValue.Key;
            }
            #endregion
            xlRange.Cell(6, 9).Value = ambitoGeografico.GetTranslatedValue();
            // When no representative is found, rows 8 to 11 keep whatever the template holds.
            var representante = CertificadoEmpresaService.GetRepresentanteDto(idCentro, null);
            if (representante != null)
            {
                xlRange.Cell(8, 2).Value = representante.NombreCompleto.Safe();
                xlRange.Cell(9, 2).Value = representante.NifCif.Safe();
                xlRange.Cell(10, 2).Value = representante.Movil.Safe();
                xlRange.Cell(11, 2).Value = representante.Email.Safe();
            }

            // Worker rows begin at row 16 and advance by one per certificate, so a group of 3
            // fills rows 16 to 18.
            int increment = 16;

            foreach (var certificado in dictionaryValue.Value)
            {
                // The first worker whose IdFichaReferida equals the certificate's FichaId supplies
                // the name and tax id for the row.
                var trabj = trabajadores.Where(x => x.IdFichaReferida == certificado.Trabajador.FichaId).FirstOrDefault();

                xlRange.Cell(increment, 1).Value = trabj.NifCif;
                xlRange.Cell(increment, 2).Value = trabj.Nombre;
                xlRange.Cell(increment, 3).Value = trabj.Apellido;
                xlRange.Cell(increment, 4).Value = trabj.SegundoApellido;
                // The mobile number is preferred, and the landline is used when the mobile is null
                // or empty.
                xlRange.Cell(increment, 5).Value = (!string.IsNullOrEmpty(certificado.Trabajador.Movil)) ? certificado.Trabajador.Movil : certificado.Trabajador.Telefono;
                xlRange.Cell(increment, 6).Value = certificado.Trabajador.CodigoPostal.Safe().SubstringPadLeftSafe(5, '0');
                xlRange.Cell(increment, 7).Value = certificado.Trabajador.IBAN.SubstringSafe(0, 4);
                // Column 7 holds the first four IBAN characters, and this cell holds the rest from
                // index 4 onward after dots are removed.
                xlRange.Cell(increment, 8).Value = certificado.Trabajador.IBAN.Safe().RemoveAccents().Replace(".", "").SubstringSafe(4, 20);
                // Only Suspension shows its translated name; any other measure writes the fixed
                // reduced-hours text.
                xlRange.Cell(increment, 9).Value = (tipoMedida == TipoMedidaEREEnum.Suspension) ? tipoMedida.GetTranslatedValue() : "REDUC. JORN";
                if (fechaInicialSuspension != null)
                {
                    // A start date earlier than the period's StartOfMonth value is replaced by it,
                    // so column 10 never shows a date before the period's month.
                    if (fechaInicialSuspension < periodo.StartOfMonth())
                    {
                        xlRange.Cell(increment, 10).Value = periodo.StartOfMonth();
                    }
                    else
                    {
                        xlRange.Cell(increment, 10).Value = fechaInicialSuspension;
                    }
                }
                else
                {
                    // With no start date given, the worker's variation for the period supplies it.
                    // If none is found, column 10 keeps the template value.
                    var variacionAux = CertificadoEmpresaService.FindVariacionExpedienteRegulacion(certificado.Trabajador.FichaId, periodo);
                    if (variacionAux != null)
                    {
                        if (variacionAux.FechaInicioExpedienteRegulacion != null)
                        {
                            xlRange.Cell(increment, 10).Value = variacionAux.FechaInicioExpedienteRegulacion.Value;
                        }
                        else
                        {
                            // In this branch fechaInicialSuspension is null, so a null value is
                            // written.
                            xlRange.Cell(increment, 10).Value = fechaInicialSuspension;
                        }
                    }
                }
                // The end date is written as passed, null included.
                xlRange.Cell(increment, 11).Value = fechaFinalSuspension;

                #region Cálculo BCP y CCC
                // The coefficient average is used only from the cutoff period in the code onward,
                // and only when a start date and contribution lines exist. Otherwise the part-time
                // percentage fallback below is used.
                if (periodo >= new DateTime(2020, 10, 1) && fechaInicialSuspension != null && certificado.Trabajador.LineasBaseCotizacion != null)
                {
                    //Cálculo de la BCP
                    decimal auxBCPDiaria = 0;
                    int totalDias = 0;
                    // Lines are walked in ascending period order, and lines missing a period or a
                    // day count are skipped.
                    foreach (var lineaBase in certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion))
                    {
                        if (lineaBase.PeriodoBaseCotizacion != null && lineaBase.Dias != null)
                        {
                            // Only the first line of the sorted list counts its days backwards
                            // from its month's end. For example, Dias = 10 covers the last ten
                            // days of that month, while a later line with Dias = 5 covers days 1
                            // to 5 of its month.
                            if (certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion).ToList().IndexOf(lineaBase) == 0)
                            {
                                //Para la primera se cogen los días hacia atrás
                                foreach (DateTime dia in lineaBase.PeriodoBaseCotizacion.Value.EndOfMonth().AddDays((double)-lineaBase.Dias.Value + 1).EachDay(lineaBase.PeriodoBaseCotizacion.Value.EndOfMonth()))
                                {
                                    // A day adds its coefficient and counts toward totalDias only
                                    // when Item1 is true, so days without a coefficient do not
                                    // lower the average.
                                    var coefParcial = CertificadoEmpresaService.GetCoeficienteTiempoParcial(certificado.Trabajador.Id, dia);
                                    if (coefParcial.Item1)
                                    {
                                        auxBCPDiaria += coefParcial.Item2;
                                        totalDias++;
                                    }
                                }
                            }
                            else
                            {
                                foreach (DateTime dia in lineaBase.PeriodoBaseCotizacion.Value.StartOfMonth().EachDay(lineaBase.PeriodoBaseCotizacion.Value.StartOfMonth().AddDays((double)lineaBase.Dias.Value - 1)))
                                {
                                    var coefParcial = CertificadoEmpresaService.GetCoeficienteTiempoParcial(certificado.Trabajador.Id, dia);
                                    if (coefParcial.Item1)
                                    {
                                        auxBCPDiaria += coefParcial.Item2;
                                        totalDias++;
                                    }
                                }
                            }
                        }
                    }
                    if (totalDias != 0)
                    {
                        // The coefficients are averaged over counted days, then divided by 1000
                        // and rounded. For example, 500 and 700 average to 600, giving 0.6. A zero
                        // average writes null.
                        auxBCPDiaria = auxBCPDiaria / totalDias;
                        decimal? BCP = (auxBCPDiaria != 0) ? (auxBCPDiaria / 1000).Redondear() : (decimal?)null;
                        xlRange.Cell(increment, 12).Value = BCP;
                    }
                    else
                    {
                        // When no day was counted, this falls back to PorcentajeTiempoParcial /
                        // 1000, and writes null when that value is missing or zero.
                        xlRange.Cell(increment, 12).Value = ((certificado.Trabajador.PorcentajeTiempoParcial != null && certificado.Trabajador.PorcentajeTiempoParcial != 0) ? (certificado.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear() : (decimal?)null);
                    }
                }
                else
                {
                    // The same fallback applies to earlier periods, a missing start date or
                    // missing lines.
                    xlRange.Cell(increment, 12).Value = ((certificado.Trabajador.PorcentajeTiempoParcial != null && certificado.Trabajador.PorcentajeTiempoParcial != 0) ? (certificado.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear() : (decimal?)null);
                }

                decimal auxCCC = 0;
                if (certificado.Trabajador.LineasBaseCotizacion != null && certificado.Trabajador.LineasBaseCotizacion.Count > 0)
                {
                    // The average base is total BCC over total days across all lines, with nulls
                    // counted as zero. For example, 1500 and 900 over 30 and 30 days gives 2400 /
                    // 60 = 40. With no lines, or zero total days, it stays 0.
                    var totalDiasCalculo = certificado.Trabajador.LineasBaseCotizacion.Sum(x => (x.Dias != null) ? x.Dias.Value : 0);
                    var totalImporteBaseCotizacion = certificado.Trabajador.LineasBaseCotizacion.Sum(x => (x.BCC != null) ? x.BCC.Value : 0);
                    if (totalDiasCalculo > 0)
                    {
                        auxCCC = totalImporteBaseCotizacion / totalDiasCalculo;
                    }
                }

                // Column 13 is not written, so it keeps the template contents.
                xlRange.Cell(increment, 14).Value = auxCCC.Redondear();
                #endregion
                increment++;
            }

            // The whole workbook is saved, so the cell writes reach the file only if xlRange lies
            // within this workbook.
            original.SaveAs(fileDestiny);
        }

        #endregion
    }
}
