/*
 * Fills an open Excel worksheet with one certificate for a group of employee certificates, then
 * saves the workbook, closes it and quits Excel. The group is the dictionary entry: its Key is the
 * contribution account code and its Value is the certificate list. The header gets company data,
 * the social security account and the centre's first representative. Each certificate then writes
 * one row, starting at row 16, with the worker's details, an average part-time coefficient and an
 * average daily contribution base. The caller must pass an open application, workbook and range,
 * none of which can be used after this returns.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
    using AmbitoGeograficoEREEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Certificados.AmbitoGeograficoEREEnum;
    using Excel = Microsoft.Office.Interop.Excel;
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private void RellenarCeldasExcelCovidFijosDiscontinuos(CausasERETemporalEnum causaERE, string numeroERE, AmbitoGeograficoEREEnum ambitoGeografico, KeyValuePair<string, List<CertificadoEmpresaDto>> dictionaryValue, CertificadoEmpresaDto c, string fileDestiny, Excel.Application xlApp, Excel.Workbook original, Excel.Range xlRange, int idCentro, List<TrabajadorListadoDto> trabajadores, TipoMedidaEREEnum tipoMedida, DateTime periodo, DateTime? fechaInicialSuspension, DateTime? fechaFinalSuspension)
        {
            xlRange.Cells[3, 2] = c.Empresa.Nombre;
            xlRange.Cells[4, 2] = c.Empresa.NifCif;

            xlRange.Cells[6, 2] = numeroERE;
            xlRange.Cells[3, 9] = causaERE.GetTranslatedValue();
            // Cell (4,9) holds the number of certificates in this group, written as text.
            xlRange.Cells[4, 9] = dictionaryValue.Value.Count.ToString();

            // If no labour company matches, cells (5,9) and (5,2) stay unwritten.
            EmpresaLaboral empresa = this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => x.Empresa.Id == c.Empresa.Id).FirstOrDefault();
            if (empresa != null)
            {
                // The regime code, or an empty string when there is no regime, is joined to the
                // main centre's account code of type AtrasadaConGestiona.
                xlRange.Cells[5, 9] = ((empresa.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral != null) ? empresa.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial.Safe() : string.Empty) + empresa.MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.AtrasadaConGestiona);

                var centroSelected = empresa.Centros.Where(x => x.Id == idCentro).FirstOrDefault();
                // The main centre may be absent from Centros, so an id equal to the main centre's
                // id falls back to it.
                if (centroSelected == null && idCentro == empresa.MainCentro.Id)
                    centroSelected = empresa.MainCentro;

                if (centroSelected != null)
                {
                    if (centroSelected.ConfiguracionSeguridadSocial.RegimenLaboral != null)
                        xlRange.Cells[5, 2] = centroSelected.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial.Safe() + dictionaryValue.Key;
                    else
                        xlRange.Cells[5, 2] = dictionaryValue.Key;
                }
                else
                    xlRange.Cells[5, 2] = dictionaryValue.Key;
            }

            // Only the centre's first representative is written, and nothing is written when the
            // centre has none.
            var repre = this.RepositoryFactory.GetById<Centro>(idCentro).Representantes.FirstOrDefault();
            if (repre != null)
            {
                xlRange.Cells[8, 2] = repre.NombreCompleto.Safe();
                xlRange.Cells[9, 2] = repre.NifCif.Safe();
                xlRange.Cells[10, 2] = repre.Movil.Safe();
                xlRange.Cells[11, 2] = repre.Email.Safe();
            }

            // Worker rows start at row 16 and advance by one per certificate.
            var i = 16;
            foreach (var certificado in dictionaryValue.Value)
            {
                // Name and NIF come from the passed-in list, matched by worker id, while the other
                // fields come from the certificate's own worker data.
                var trabajador = trabajadores.Where(x => x.Id == certificado.Trabajador.Id).FirstOrDefault();

                xlRange.Cells[i, 1] = trabajador.NifCif;
                xlRange.Cells[i, 2] = trabajador.Nombre;
                xlRange.Cells[i, 3] = trabajador.Apellido;
                xlRange.Cells[i, 4] = trabajador.SegundoApellido;
                // The mobile number is preferred, and the landline is used when the mobile is null
                // or empty.
                xlRange.Cells[i, 5] = !string.IsNullOrEmpty(certificado.Trabajador.Movil) ? certificado.Trabajador.Movil : certificado.Trabajador.Telefono;
                xlRange.Cells[i, 6] = certificado.Trabajador.CodigoPostal.Safe().SubstringPadLeftSafe(5, '0');
                // The first four IBAN characters (country code and check digits) go to column 7,
                // and the rest, with dots removed, go to column 8 from index 4 for up to 20
                // characters.
                xlRange.Cells[i, 7] = certificado.Trabajador.IBAN.SubstringSafe(0, 4);
                xlRange.Cells[i, 8] = certificado.Trabajador.IBAN.Safe().RemoveAccents().Replace(".", "").SubstringSafe(4, 20);
                // Any measure other than Suspension is labelled as a working-hours reduction.
                xlRange.Cells[i, 9] = ((tipoMedida == TipoMedidaEREEnum.Suspension) ? tipoMedida.GetTranslatedValue() : "REDUC. JORN");
                Ficha ficha = this.RepositoryFactory.GetById<Ficha>(certificado.Trabajador.FichaId);
                // Column 10 gets the suspension end date, which may be null.
                xlRange.Cells[i, 10] = fechaFinalSuspension;
                if (certificado.Trabajador.LineasBaseCotizacion != null)
                {
                    // media sums the part-time coefficient for each day that has a contract
                    // record, and numDias counts those days.
                    decimal media = 0;
                    int numDias = 0;
                    var entRegimen = this.RepositoryFactory.GetById<Trabajador>(certificado.Trabajador.Id);
                    foreach (var lineaBase in certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion))
                    {
                        if (lineaBase.PeriodoBaseCotizacion != null && lineaBase.Dias != null)
                        {
                            // The first line in period order counts its days back from the month
                            // end, so Dias 10 in a 31-day month starts at day 31 − 10 + 1 = 22.
                            if (certificado.Trabajador.LineasBaseCotizacion.OrderBy(x => x.PeriodoBaseCotizacion).ToList().IndexOf(lineaBase) == 0)
                            {
                                DateTime fin = lineaBase.PeriodoBaseCotizacion.Value.EndOfMonth().AddDays((double)(-lineaBase.Dias.Value + 1));
                                foreach (var day in fin.EachDay(lineaBase.PeriodoBaseCotizacion.Value.EndOfMonth()))
                                {
                                    DateTime fechaEntrada = day;
                                    Ficha fichaSearch = entRegimen.GetFichaDelPeriodo(fechaEntrada.StartOfDay(), fechaEntrada.EndOfDay());
                                    if (fichaSearch != null)
                                    {
                                        media += fichaSearch.DatosContrato.CoeficienteTiempoParcial.GetValueOrDefault(0);
                                        numDias++;
                                    }
                                }
                            }
                            else
                            {
                                // Every later line counts its days forward from the first of its
                                // month, so Dias 15 gives days 1 through 15.
                                foreach (var day in lineaBase.PeriodoBaseCotizacion.Value.StartOfMonth().EachDay(lineaBase.PeriodoBaseCotizacion.Value.StartOfMonth().AddDays((double)lineaBase.Dias.Value - 1)))
                                {
                                    DateTime fechaEntrada = day;
                                    Ficha fichaSearch = entRegimen.GetFichaDelPeriodo(fechaEntrada.StartOfDay(), fechaEntrada.EndOfDay());
                                    if (fichaSearch != null)
                                    {
                                        media += fichaSearch.DatosContrato.CoeficienteTiempoParcial.GetValueOrDefault(0);
                                        numDias++;
                                    }
                                }
                            }
                        }
                    }
                    // The coefficient is averaged over the days found and divided by 1000, with a
                    // zero average written as empty. For example, days at 1000 and 500 give 750,
                    // which becomes 0.75.
                    if (numDias != 0)
                    {
                        media /= numDias;

                        xlRange.Cells[i, 12] = media != 0 ? (media / 1000).Redondear() : (decimal?)null;
                    }
                    else
                        xlRange.Cells[i, 12] = certificado.Trabajador.PorcentajeTiempoParcial == null || certificado.Trabajador.PorcentajeTiempoParcial == 0 ? (decimal?)null : (certificado.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear();
                }

                // media2 is total BCC divided by total days, with null values counted as zero, so
                // BCC 3000 over 30 days gives 100. It stays 0 when there are no lines or no days.
                decimal media2 = 0;
                if (certificado.Trabajador.LineasBaseCotizacion != null && certificado.Trabajador.LineasBaseCotizacion.Count > 0)
                {
                    var sumaDias = certificado.Trabajador.LineasBaseCotizacion.Sum(x => x.Dias.HasValue ? x.Dias.Value : 0);
                    var sumaBcc = certificado.Trabajador.LineasBaseCotizacion.Sum(x => x.BCC.HasValue ? x.BCC.Value : 0);
                    if (sumaDias > 0)
                        media2 = sumaBcc / sumaDias;
                }

                xlRange.Cells[i, 14] = media2.Redondear();

                i++;
            }

            // The filled workbook is written to fileDestiny, with misValue in every optional
            // argument.
            original.SaveAs(fileDestiny, misValue, misValue, misValue, misValue, misValue, Excel.XlSaveAsAccessMode.xlNoChange, misValue, misValue, misValue, misValue, misValue);
            original.Close(true, this.misValue, this.misValue);
            // Quitting ends the Excel application passed in, so the caller cannot reuse xlApp.
            xlApp.Quit();
        }
    }
}
