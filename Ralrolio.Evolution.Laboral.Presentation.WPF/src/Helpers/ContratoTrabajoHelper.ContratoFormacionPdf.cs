/*
 * Builds a contract PDF from a ContratoTrabajoDto by filling the AcroForm fields of a PDF template
 * that is extracted from embedded resources to a temporary file. The method runs in three stages.
 * First, a PdfStamper writes the filled form to a second temporary file. Second, a PdfCopy
 * assembles the final document at the requested path from the first four template pages, the one
 * page that matches the contract modality, and any extra clause sheets. Third, the temporary
 * stamped file and the clause files are deleted. The communication type decides which header text
 * is shown and whether the worker's personal identification fields are filled.
 */
using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Presentation;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Ralrolio.Core.Domain.Entities;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        #region Contratos en formación y aprendizaje
        /// <summary>
        /// Writes the finished PDF to rutaFichero and returns true whenever it reaches the end;
        /// failures surface as exceptions. cultureCode is not read here. datos.FechaInicioContrato
        /// and datos.FechaNacimiento must both have values, because their .Value is read on the
        /// first line. datos.ClausulasContrato and datos.Regimen are dereferenced without null
        /// checks.
        /// </summary>
        private bool ContratoFormacionPdf(ContratoTrabajoDto datos, String rutaFichero, TipoComunicacionContratoEnum tipoComunicacion, String cultureCode = null)
        {
            // Approximates the age in whole years at the contract start. The elapsed ticks are
            // treated as a date counted from year 1, and 1 is subtracted from that date's year.
            // For example, a span of 7,304 days falls in year 20, so edad is 19. A negative span,
            // where the start is before the birth date, makes the DateTime constructor throw.
            var edad = new DateTime((datos.FechaInicioContrato.Value - datos.FechaNacimiento.Value).Ticks).Year - 1;
            var rutaFicheroPlantilla = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_Formacion.pdf");

            // The current timestamp goes into the temporary file name, so separate runs write to
            // separate stamped files. This file is deleted at the end of the method.
            var rutaFicheroTemporal = PdfHelper.GetTempFilePath("Contrato" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static flag on PdfReader, so it affects every reader the process opens
            // after this point, not only the template reader.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;

            // Runs before stamping and receives both the template path and the temporary path. The
            // value it returns is later iterated as a list of file paths, passed to
            // AgregarHojasClausulas, and each entry is deleted at the end. It may be null.
            var hasClausulasContrato = CrearFicherosClausulas(datos, rutaFicheroPlantilla, rutaFicheroTemporal);

            PdfReader rdr = new PdfReader(rutaFicheroPlantilla);
            // The stamper owns the FileStream and closes it when the using block ends. The
            // temporary file is therefore complete before the second reader opens it below.
            using (PdfStamper stamp = new PdfStamper(rdr, new FileStream(rutaFicheroTemporal, FileMode.Create)))
            {
                stamp.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields currentFields = stamp.AcroFields;

                // Only CopiaBasica and Precontrato put a label in the header field. Every other
                // communication type leaves that field as it is in the template.
                if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    currentFields.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");
                    // The "no legal representative" message is used only when the signature type
                    // is the worker's own representative and no representative text was entered.
                    // In every other case the entered text is used, cut down with SubstringSafe(0,
                    // 90).
                    if (datos.FirmaCopiaBasica.HasValue && datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.RepresentantePropioTrabajador &&
                        string.IsNullOrEmpty(datos.TextoCopiaBasica))
                    {
                        //Mensaje de no existe representante legal en los datos del contrato
                        currentFields.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    }
                    else
                    {
                        currentFields.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                    }
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.Precontrato)
                {
                    currentFields.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                currentFields.SetField("ID_EMPR", datos.CifNif.Safe());
                currentFields.SetField("Texto1", datos.NombreRepresentanteEmpresa.Safe());
                currentFields.SetField("Texto2", datos.NifRepresentanteEmpresa.Safe());
                currentFields.SetField("Texto3", datos.CargoRepresentanteEmpresa.Safe());
                currentFields.SetField("Texto4", datos.RazonSocialEmpresa.Safe());
                currentFields.SetField("Texto5", datos.DomicilioSocialEmpresa.Safe());
                // For each country or town reference, both the name field and the code field
                // become empty when the reference is null, so neither field shows stale template
                // text.
                currentFields.SetField("Texto6", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
                currentFields.SetField("Texto7", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
                currentFields.SetField("Texto8", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                currentFields.SetField("Texto9", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo.ToString() : string.Empty);
                currentFields.SetField("Texto10", datos.CodigoPostalEmpresa.Safe());
                currentFields.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // The three SubstringSafe calls chain as start and length, 0+2, 2+7 and 9+2, so an
                // 11-character account code is split into province, number and check digits with
                // nothing overlapping.
                currentFields.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                currentFields.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                currentFields.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));
                currentFields.SetField("Texto11", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
                currentFields.SetField("Texto12", string.Empty);
                currentFields.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                currentFields.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                currentFields.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                currentFields.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);

                currentFields.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());

                // Comunicacion and CopiaBasica skip the worker's identification data: NIF, birth
                // date, social security number, education level, nationality and residence. All
                // other types, Precontrato included, fill those fields.
                switch (tipoComunicacion)
                {
                    case TipoComunicacionContratoEnum.Comunicacion:
                    case TipoComunicacionContratoEnum.CopiaBasica:
                        break;

                    default:
                        // The document number is left-padded with zeros to 9 characters. For
                        // example, "12345678" becomes "012345678". Longer values are not changed
                        // by PadLeft.
                        currentFields.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                        currentFields.SetField("FX_NAC_TRA", datos.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                        // Splits the worker's social security number the same way as the employer
                        // account above, with segments of 2, 8 and 2 characters starting at
                        // offsets 0, 2 and 10.
                        currentFields.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                        currentFields.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                        currentFields.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));
                        currentFields.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty);
                        currentFields.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo.Value).ToString() : string.Empty);
                        currentFields.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                        currentFields.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                        currentFields.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                        currentFields.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                        currentFields.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                        currentFields.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);

                        break;
                }

                currentFields.SetField("Texto13", datos.NombreRepresentanteTrabajador.Safe());
                currentFields.SetField("Texto14", datos.NifRepresentanteTrabajador.Safe());
                currentFields.SetField("Texto15", datos.CargoRepresentanteTrabajador.Safe());
                // The field named "Texto BOTON_REDU1" is a different field from "BOTON_REDU1",
                // which the Formacion branch sets later. This one gets "04" when the bonus list
                // has at least one entry, and "00" when the list is null or empty.
                currentFields.SetField("Texto BOTON_REDU1",
                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Count > 0
                ? "04" : "00");
                // The conditions are checked in order and the first match wins. For example, age
                // 20 with no disability gives "09". Any disability percentage above zero gives
                // "01", even at age 20, because the first test requires zero. A special employment
                // centre relationship gives "05", and an exclusion type gives "10". Otherwise the
                // field is empty.
                currentFields.SetField("BOTON_COLFO1", edad > 16 && edad < 30 && datos.ClausulasContrato.PorcentajeMinusvalia == 0 ? "09" :
                datos.ClausulasContrato.PorcentajeMinusvalia > 0 ? "01" :
                (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.DiscapacitadosEnCentrosEspeciales) ? "05" :
                datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? "10" : string.Empty);
                currentFields.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
                currentFields.SetField("COD_OCUP", datos.CodigoCNO != null ? datos.CodigoCNO.Codigo.Safe() : string.Empty);
                currentFields.SetField("Texto22", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                var lugarTrabajo = datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                currentFields.SetField("Texto24", lugarTrabajo.Safe());
                // The part-time working hours are 75 percent of the entered amount. For example,
                // 20 hours becomes 15. Minutes use the same factor, so 30 minutes becomes 22.50,
                // and zero minutes prints "00".
                currentFields.SetField("HOR_JORNADA", (datos.JornadaTiempoParcialHoras * (decimal)0.75).GetHours().ToString());
                currentFields.SetField("MIN_JORNADA", datos.JornadaTiempoParcialMinutos != 0 ? ((decimal)datos.JornadaTiempoParcialMinutos * (decimal)0.75).ToString() : "00");
                // Turns the part-time period code A, D, M or S into the matching unit word. Any
                // other value, or no value, leaves the field empty.
                currentFields.SetField("Texto 30",
                datos.JornadaTiempoParcial.HasValue
                    ? datos.JornadaTiempoParcial.Value == TipoJornadaTiempoParcialEnum.A ? "anuales"
                    : datos.JornadaTiempoParcial.Value == TipoJornadaTiempoParcialEnum.D ? "diarias"
                    : datos.JornadaTiempoParcial.Value == TipoJornadaTiempoParcialEnum.M ? "mensuales"
                    : datos.JornadaTiempoParcial.Value == TipoJornadaTiempoParcialEnum.S ? "semanales" : string.Empty
                    : string.Empty
                );

                // The training share uses 25 percent of the same hours and minutes. For example,
                // 20 hours gives 5 and 30 minutes gives 7.50. This matches the fixed "25" written
                // to "Texto 27" below.
                currentFields.SetField("HOR_FORMACION", (datos.JornadaTiempoParcialHoras * (decimal)0.25).GetHours().ToString());
                currentFields.SetField("MIN_FORMACION", datos.JornadaTiempoParcialMinutos != 0 ? ((decimal)datos.JornadaTiempoParcialMinutos * (decimal)0.25).ToString() : "00");
                currentFields.SetField("Texto 27", "25");
                // ConvenioColectivo is cast to ConvenioDto each time it is read. An object of
                // another type would throw InvalidCastException here and again in the later
                // convenio fields.
                currentFields.SetField("Texto 28", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                currentFields.SetField("Texto 32", datos.ClausulasContrato.DuracionContrato != null ? datos.ClausulasContrato.DuracionContrato.Value.ToString() : string.Empty);
                currentFields.SetField("FX_INICIO", datos.FechaInicioContrato == null ? string.Empty : datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy"));
                currentFields.SetField("FX_TERMINO", datos.FechaFinContrato == null ? string.Empty : datos.FechaFinContrato.Value.ToString("dd/MM/yyyy"));
                // Overwrites the retribution text on the caller's DTO with a translated label
                // before printing it. Any value that was entered is lost, and the caller sees the
                // changed value after the method returns.
                datos.ClausulasContrato.RetribucionTotal = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                currentFields.SetField("Texto 34", datos.ClausulasContrato.RetribucionTotal.Safe());
                currentFields.SetField("Texto 35", datos.ClausulasContrato.TipoRetribucionTotal.Safe());
                currentFields.SetField("Texto 36", datos.ClausulasContrato.DiasVacacionesAnuales.Safe());
                currentFields.SetField("Texto 37", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                currentFields.SetField("Texto 38", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                currentFields.SetField("Texto 39", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());

                #region Clausulas contrato

                // Each modality branch does three things: it marks its clause option, it numbers
                // its own template page as page 5, and it fills that page's fields. The page-copy
                // step later keeps only the page that matches the same modality.
                if (datos.ModalidadContrato == ModalidadContratoEnum.Formacion)
                {
                    currentFields.SetField("BOTON_CLA1", "21");
                    currentFields.SetField("NUMPAGINA_5", "5");
                    // Only codes 421, 521, 450 and 550 mark the verification box and fill the
                    // reduction and contract-type fields. Any other Formacion code leaves them
                    // blank.
                    if (datos.CodigoContrato == 421 || datos.CodigoContrato == 521 ||
                        datos.CodigoContrato == 450 || datos.CodigoContrato == 550)
                    {
                        currentFields.SetField("Texto de verificación 40", "Sí");
                        if (datos.CodigoContrato == 421 || datos.CodigoContrato == 521)
                        {
                            currentFields.SetField("BOTON_REDU1", "2");
                            currentFields.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                        }
                        else if (datos.CodigoContrato == 450 || datos.CodigoContrato == 550)
                        {

                            // Because && binds tighter than ||, bonus 343 or 344 on its own
                            // qualifies, while 408 or 409 qualify only together with
                            // GarantiaJuvenil.
                            if (datos.ClausulasContrato.Bonificaciones != null && (datos.ClausulasContrato.Bonificaciones.Contains(343) ||
                                (datos.ClausulasContrato.Bonificaciones.Contains(408) && datos.GarantiaJuvenil) ||
                                (datos.ClausulasContrato.Bonificaciones.Contains(344) || datos.ClausulasContrato.Bonificaciones.Contains(409) && datos.GarantiaJuvenil)))
                            {
                                currentFields.SetField("BOTON_REDU1", "3");
                                currentFields.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                            }
                            else if (datos.TipoPorcentajeReduccionCuotas.HasValue &&
                                datos.ClausulasContrato.Bonificaciones != null &&
                                datos.ClausulasContrato.Bonificaciones.Contains(61) &&
                                ((datos.ClausulasContrato.PorcentajeMinusvalia >= 33)))
                            {
                                currentFields.SetField("BOTON_REDU1", "4");
                                currentFields.SetField("BOTON_TPCON4", datos.CodigoContrato + "D");
                            }
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Practicas_Ordinario)
                {
                    currentFields.SetField("BOTON_CLA1", "25");
                    currentFields.SetField("NUMPAGINA_6", "5");
                    currentFields.SetField("Texto  de verificaciónVT", "Sí");
                    currentFields.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());

                    // BOTON_EIN44 is set only for the listed exclusion or victim types. BOTON_COL
                    // and BOTON_EX44 below are set for any exclusion type, and BOTON_EX44 holds
                    // the type's numeric enum value.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null)
                    {
                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.PersonasEnRiesgoDeExclusionSocial ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.OtrosColectivosVulnerables ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.OtraSituacioVictimaViFilomenaConvenio15 ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.SituacioVictimaViFilomenaConvenio15 ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.OtraSituacioVictimaViFilomenaConvenio15Contec ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.SituacioVictimaViFilomenaConvenio15Contec ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.OtraSituacioVictimaViFilomenaConvenio15Ales ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.SituacioVictimaViFilomenaConvenio15Ales ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.EnRiesgoExclusionSocial2018
                            )
                        {
                            currentFields.SetField("BOTON_EIN44", "1");
                        }
                    }

                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null)
                    {
                        currentFields.SetField("BOTON_COL", "Sí");
                        currentFields.SetField("BOTON_EX44", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);
                    }

                    if (datos.ClausulasContrato.Bonificaciones != null)
                    {
                        // Bonus 177 takes priority. Bonus 546 or 548 sets option 2 only when the
                        // worker is under 30; otherwise the field is left empty.
                        if (datos.ClausulasContrato.Bonificaciones.Contains(177))
                        {
                            currentFields.SetField("BOTON_BONEXCL", "1");
                        }
                        else if (edad < 30 && (datos.ClausulasContrato.Bonificaciones.Contains(546) || datos.ClausulasContrato.Bonificaciones.Contains(548)))
                        {
                            currentFields.SetField("BOTON_BONEXCL", "2");
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Obra)
                {
                    currentFields.SetField("BOTON_CLA1", "23");
                    currentFields.SetField("NUMPAGINA_7", "5");
                    currentFields.SetField("Texto de verificación 44", "Sí");

                    currentFields.SetField("BOTON_TPCON7", datos.CodigoContrato.ToString());

                    // A non-empty trial period gets a unit suffix. For example, "15" prints as "15
                    // día/s".
                    currentFields.SetField("Texto 45", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ServicioPublicoEmpleo)
                {
                    currentFields.SetField("BOTON_CLA1", "24");
                    currentFields.SetField("NUMPAGINA_9", "5");
                    currentFields.SetField("Texto  de verificación 51", "Sí");

                    currentFields.SetField("BOTON_TPCON8", datos.CodigoContrato.ToString());

                    currentFields.SetField("Texto 52a", datos.IdentificadorOfertaEmpleo.Safe().ToString());

                    currentFields.SetField("Texto 52a0089", datos.CodigoProgramaEmpleo.HasValue ? ((int)datos.CodigoProgramaEmpleo.Value).ToString() : string.Empty);
                    currentFields.SetField("Texto 52a0055", datos.ClausulasContrato.DireccionObra.Safe());
                }

                #endregion

                // These fields belong to the shared pages that follow the modality page. They are
                // numbered 6 onward because the selected modality page is always numbered 5.
                currentFields.SetField("NUMPAGINA_10", "6");
                currentFields.SetField("Razón social", datos.RazonSocialEmpresa.Safe());
                currentFields.SetField("CIFNIFNIE", datos.CifNif.Safe());
                currentFields.SetField("DDña", datos.NombreRepresentanteEmpresa.Safe());
                currentFields.SetField("en concepto de", datos.CargoRepresentanteEmpresa.Safe());
                currentFields.SetField("NIFNIE_2", datos.NifRepresentanteEmpresa.Safe());
                currentFields.SetField("Correo electrónico de la empresa", datos.ClausulasContrato.Email.Safe());
                currentFields.SetField("Tfno empresa", datos.ClausulasContrato.Telefono.Safe());
                currentFields.SetField("D Dña", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());
                currentFields.SetField("NIFNIE_3", datos.DniNif.Safe());
                currentFields.SetField("Casilla de verificación8", datos.GarantiaJuvenil ? "Sí" : string.Empty);
                currentFields.SetField("Casilla de verificación9", datos.ClausulasContrato.PorcentajeMinusvalia > 0 ? "Sí" : string.Empty);
                currentFields.SetField("IdentificadorContrato", datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe());
                currentFields.SetField("Fecha de inicio", datos.FechaInicioContrato == null ? string.Empty : datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy"));
                currentFields.SetField("Fecha de fin", datos.FechaFinContrato == null ? string.Empty : datos.FechaFinContrato.Value.ToString("dd/MM/yyyy"));
                currentFields.SetField("IdentificadorContrato", datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe());
                currentFields.SetField("CodigoCNO", datos.CodigoCNO != null ? datos.CodigoCNO.Codigo.Safe() : string.Empty);
                currentFields.SetField("Provincia del centro de trabajo", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                // The yearly hours are fixed shares of the full-time hours: 75 percent in the
                // first year and 85 percent in the second and third. For example, 40 gives 30.00,
                // 34.00 and 34.00.
                currentFields.SetField("Horas del contrato Año 1", (datos.ClausulasContrato.HorasJornadaCompleta * (decimal)0.75).ToString());
                currentFields.SetField("Año 2", (datos.ClausulasContrato.HorasJornadaCompleta * (decimal)0.85).ToString());
                currentFields.SetField("Año 3", (datos.ClausulasContrato.HorasJornadaCompleta * (decimal)0.85).ToString());
                currentFields.SetField("Convenio aplicable", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                currentFields.SetField("NUMPAGINA_11", "7");
                currentFields.SetField("NUMPAGINA_12", "8");
                currentFields.SetField("NUMPAGINA_13", "9");
                currentFields.SetField("NUMPAGINA_14", "10");
                currentFields.SetField("NUMPAGINA_15", "11");
                #region Firma
                // The signature date falls back to the current date only when there is no start
                // date. The month name comes from the "MMMM" format in the current culture.
                var fecha = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;
                currentFields.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                currentFields.SetField("Renglon19", fecha.Day.ToString());
                currentFields.SetField("Renglon20", fecha.ToString("MMMM"));
                currentFields.SetField("Renglon21", fecha.Year.ToString());
                if (datos.FirmaEmpresa != null)
                {
                    // The company signature image is placed through the Firma_af_image field only
                    // when signature data is present. Without it, the field stays as it is in the
                    // template.
                    PdfHelper.AddImage(stamp, currentFields, "Firma_af_image", datos.FirmaEmpresa.Data);
                }
                #endregion

                currentFields.SetField("Texto 128", datos.ClausulasAdicionales);
                currentFields.SetField("BOTON_ERE", datos.IND_ERE ? "Sí" : "No");
                // Leaves the filled fields as form fields instead of flattening them into page
                // content.
                stamp.FormFlattening = false;
            }
            // The template reader is closed only after the stamper's using block has finished
            // writing the temporary file.
            rdr.Close();

            PdfImportedPage page;

            // Reads the stamped temporary file, not the template, so the copied pages carry the
            // filled values.
            var reader = new PdfReader(rutaFicheroTemporal);

            using (var fileStream = new FileStream(rutaFichero, FileMode.Create))
            {
                using (var document = new Document())
                {
                    using (PdfCopy copy = new PdfCopy(document, fileStream))
                    {
                        // The document has to be opened before pages can be added to the copy.
                        document.Open();

                        // Pages 1 to 4 are always copied. The template must therefore have at
                        // least four pages, and with the modality pages and the shared pages it
                        // has at least eight.
                        page = copy.GetImportedPage(reader, 1);
                        copy.AddPage(page);

                        page = copy.GetImportedPage(reader, 2);
                        copy.AddPage(page);

                        page = copy.GetImportedPage(reader, 3);
                        copy.AddPage(page);

                        page = copy.GetImportedPage(reader, 4);
                        copy.AddPage(page);

                        // Adds exactly one of pages 5 to 8, chosen by the same modality tests as
                        // the field filling above. For any other modality no page is added, and
                        // page still refers to page 4.
                        if (datos.ModalidadContrato == ModalidadContratoEnum.Formacion)
                        {
                            page = copy.GetImportedPage(reader, 5);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Practicas_Ordinario)
                        {
                            page = copy.GetImportedPage(reader, 6);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.Obra)
                        {
                            page = copy.GetImportedPage(reader, 7);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.ServicioPublicoEmpleo)
                        {
                            page = copy.GetImportedPage(reader, 8);
                            copy.AddPage(page);
                        }

                        // Receives the clause file list, the last imported page and the fixed
                        // value 9, after the modality page and before the document is closed.
                        AgregarHojasClausulas(hasClausulasContrato, page, copy, 9);

                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        // Releases the reader from the copy before the document is closed and
                        // before the reader itself is closed below.
                        copy.FreeReader(reader);

                        document.Close();
                    }
                }
            }
            reader.Close();

            // Deletes the stamped temporary file only after the reader on it is closed. Clause
            // files are deleted only when the list is not null.
            PdfHelper.DeleteFile(rutaFicheroTemporal);
            if (hasClausulasContrato != null)
            {
                foreach (var rutaFicheroClausula in hasClausulasContrato)
                {
                    PdfHelper.DeleteFile(rutaFicheroClausula);
                }
            }

            // The method returns true on every path that completes. Errors from file or PDF
            // operations propagate as exceptions instead of a false result.
            return true;
        }
        #endregion
    }
}
