/*
 * Fills a PDF contract form for training and work-placement contracts from a ContratoTrabajoDto,
 * and prepares call-up documents for a list of workers. ContratoPracticasPdf copies the embedded
 * template to a temp file and builds the clause sheets. It stamps every form field into a second
 * temp file, then copies pages 1–4, one page chosen by contract modality and the clause sheets
 * into the target path, and deletes the intermediate files. The two call-up methods load each
 * worker's stored contract through ContratoTrabajoService and overwrite its communication type,
 * incorporation flag and dates with the list values. They then pass the contracts to the XML
 * writer or to the call-up PDF generator.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.IO;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Infraestructure.Utils;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Linq;
using System.Collections;
using DevExpress.Xpf.Printing;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        private bool ContratoPracticasPdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion, string cultureCode = null)
        {

            // Age in completed years, used by the bonus rules below. The start date minus the
            // birth date, in ticks, read as a DateTime counts from year 1, so the year is one too
            // high. For example, birth 15/06/2000 and start 01/03/2025 leave about 24 years and 8
            // months, which is year 25, so the age is 24. Both dates must have a value, or .Value
            // throws; a start date before the birth date makes AddTicks throw.
            int año = datos.FechaInicioContrato.Value.AddTicks(-datos.FechaNacimiento.Value.Ticks).Year - 1;

            string Fichero;

            // The template is extracted from the report resources to a temp file. It is read
            // twice: here for the clause sheets and below by the PdfReader.
            Fichero =
                   PdfHelper.CreateTempFileFromResource(
                       "Ralrolio.Evolution.Laboral.Reports",
                       "Modelo_Contrato_Practicas" + ".pdf");

            // Intermediate output file with the form filled in. The name carries the current time
            // down to the second, and the file is deleted once its pages have been copied.
            string nuevoFichero = PdfHelper.GetTempFilePath("Contrato" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static iTextSharp switch, so it stays on for the whole process. It lets
            // PdfReader open the template even if it carries permission restrictions.
            PdfReader.AllowOpenWithFullPermissions = true;

            // Paths of separate clause documents built from the contract data. They are appended
            // after the main pages and each one is deleted at the end. The list may be null; the
            // cleanup loop checks for that.
            IList<string> clausulasEHojas = CrearFicherosClausulas(datos, Fichero, nuevoFichero);

            PdfReader reader = new PdfReader(Fichero);
            // Disposing the stamper writes the filled form and closes the FileStream over
            // nuevoFichero. The reader is closed only afterwards, because the stamper still reads
            // from it until then.
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(nuevoFichero, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields fields = stamper.AcroFields;

                //Hoja 1
                #region Hoja 1

                if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    // Copy-basic mode fills the RepresentanteLegal field in one of three ways. If
                    // FirmaCopiaBasica says there is no signed document and TextoCopiaBasica is
                    // empty, the translated NoExisteRepresentanteLegal label is written. In every
                    // other case, with or without a FirmaCopiaBasica value, TextoCopiaBasica is
                    // written after SubstringSafe(0, 90).
                    fields.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");

                    if (datos.FirmaCopiaBasica.HasValue)
                    {
                        if (datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.ParaCopiaBasicaVersionCompletaNoExisteDocumentoFirmado
                            && string.IsNullOrEmpty(datos.TextoCopiaBasica))
                        {
                            fields.SetField("RepresentanteLegal",
                                ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                        }
                        else
                        {
                            fields.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                        }
                    }
                    else
                    {
                        fields.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                    }
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.Precontrato)
                {
                    // Pre-contract mode only sets the header label; RepresentanteLegal is left as
                    // the template has it.
                    fields.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                fields.SetField("ID_EMPR", datos.CifNif.Safe());
                fields.SetField("Texto 1", datos.NombreRepresentanteEmpresa.Safe()); // Nombre RepEmpresa
                fields.SetField("Texto 2", datos.NifRepresentanteEmpresa.Safe()); // NIF RepEmpresa
                fields.SetField("Texto 3", datos.CargoRepresentanteEmpresa.Safe()); // Cargo RepEmpresa

                fields.SetField("Texto 4", datos.RazonSocialEmpresa.Safe()); // Razon Social EMpresa
                fields.SetField("Texto 5", datos.DomicilioSocialEmpresa.Safe()); // Domicilio Social Empresa
                fields.SetField("Texto 6", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty); // Pais Nombre Empresa
                fields.SetField("Texto 7", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty); // Pais Codigo Empresa
                fields.SetField("Texto 8", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty); // Poblacion Nombre Empresa
                fields.SetField("Texto 9", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo.Safe() : string.Empty); // Poblacion Codigo Empresa
                fields.SetField("Texto 10", datos.CodigoPostalEmpresa.Safe()); // Codigo Postal Empresa

                fields.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe()); // Regimen y CCC

                // The CCC string is split by position into the PRV, NUM and DC fields at 0–2, 2–9
                // and 9–11. For example, "28123456789" gives "28", "1234567" and "89".
                fields.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                fields.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                fields.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));


                fields.SetField("Texto 11", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty); // datos de la actividad economica
                fields.SetField("Texto34", string.Empty);

                fields.SetField("DEN_PAISCT", (datos.NacionalidadCentroTrabajo != null) ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty); // Pais Nombre Centro Trabajo
                fields.SetField("COD_PAISCT", (datos.NacionalidadCentroTrabajo != null) ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty); // Pais Codigo Centro Trabajo
                fields.SetField("DEN_MUNCT", (datos.PoblacionCentroTrabajo != null) ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty); // Poblacion Nombre Centro Trabajo
                fields.SetField("COD_MUNCT", (datos.PoblacionCentroTrabajo != null) ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty); // Poblacion Codigo Centro Trabajo

                #endregion //Hoja 1

                //Modificado para funcionar con Practicas
                fields.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());

                // Worker identity fields are skipped for Contrato and CopiaBasica. Every other
                // communication type, including Precontrato and Llamamiento, fills them.
                switch (tipoComunicacion)
                {
                    case TipoComunicacionContratoEnum.Contrato:
                    case TipoComunicacionContratoEnum.CopiaBasica:
                        break;
                    default:
                        {
                            // The worker ID is left-padded with zeros to nine characters, so
                            // "1234567A" becomes "01234567A". FechaNacimiento.Value has already
                            // been read for the age, so it is known to be set here.
                            fields.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                            fields.SetField("FX_NAC_TRA", datos.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                            // The NAF is split by position into 0–2, 2–10 and 10–12, the same way
                            // as the CCC above.
                            fields.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                            fields.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                            fields.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));
                            fields.SetField("DEN_NVFOR", (datos.NivelFormativo != null ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty));
                            // The form's code field takes the enum's integer value, while the name
                            // field above takes its translated text.
                            fields.SetField("COD_NVFOR", (datos.NivelFormativo != null ? ((int)(datos.NivelFormativo)).ToString() : string.Empty));
                            fields.SetField("DEN_NACTRA", (datos.Nacionalidad != null) ? datos.Nacionalidad.Nombre.Safe() : string.Empty); // Pais Nombre Trabajador
                            fields.SetField("COD_NACTRA", (datos.Nacionalidad != null) ? datos.Nacionalidad.Codigo.ToString() : string.Empty); // Pais Codigo Trabajador
                            fields.SetField("DEN_MUNDO", (datos.PoblacionResidencia != null) ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty); // Poblacion Nombre Trabajador
                            fields.SetField("COD_MUNDO", (datos.PoblacionResidencia != null) ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty); // Poblacion Codigo Trabajador
                            fields.SetField("DEN_PAISDO", (datos.PaisResidencia != null) ? datos.PaisResidencia.Nombre : string.Empty); // Pais Nombre Residencia Trabajador
                            fields.SetField("COD_PAISDO", (datos.PaisResidencia != null) ? datos.PaisResidencia.Codigo.ToString() : string.Empty); // Pais Codigo Residencia Trabajador
                        }
                        break;
                }

                fields.SetField("Texto 13", datos.NombreRepresentanteTrabajador.Safe()); // Nombre RepTrabajador
                fields.SetField("Texto 14", datos.NifRepresentanteTrabajador.Safe()); // NIF RepTrabajador
                fields.SetField("Texto 15", datos.CargoRepresentanteTrabajador.Safe()); // Cargo RepTrabajador

                // BOTON_PRAC is set only when bonus code 376 or 377 is present and
                // SituacionDesempleado is not null. Under 30, the senior management special
                // relation gives "15" and any other case gives "14". From 30 to 34, a disability
                // of at least 33 gives "99". For example, age 32 with 40% gives "99", and age 32
                // with 20% leaves the field unset.
                if (datos.ClausulasContrato.Bonificaciones != null &&
                    (datos.ClausulasContrato.Bonificaciones.Contains(376) || datos.ClausulasContrato.Bonificaciones.Contains(377)))
                {
                    if (datos.ClausulasContrato.SituacionDesempleado != null)
                    {
                        // The senior management test has to come before the plain under-30 branch,
                        // or "15" could never be chosen.
                        if (año < 30 
                            && datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null 
                            && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.Relacion_laboral_especial_personal_de_alta_dirección)
                        {
                            fields.SetField("BOTON_PRAC", "15");
                        }
                        else if (año < 30)
                        {
                            fields.SetField("BOTON_PRAC", "14");
                        }
                        else if (año < 35 && datos.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        {
                            fields.SetField("BOTON_PRAC", "99");
                        }
                    }
                }

                #region Trabajador 1 Tipo Practicas
                fields.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
                fields.SetField("Texto 19", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                // The centre's town name is added in brackets after the address when it is known.
                // A null DireccionDomSocCentro simply concatenates as empty.
                string direccionCentro = datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                fields.SetField("Texto 20", direccionCentro.Safe());
                fields.SetField("T_Distancia", string.Empty);

                // JornadaDeTrabajo chooses the block: "1" fills the full-time fields and "2" fills
                // the part-time fields. Any other value fills neither, though the radio value is
                // still written.
                fields.SetField("BOTON_TIPOJORNADA", datos.ClausulasContrato.JornadaDeTrabajo.Safe());
                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                {
                    // The full-time hour field also takes JornadaTiempoParcialHoras; no separate
                    // full-time hours value is used.
                    fields.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());
                    // The minutes only come from 75% of HorasJornadaCompleta when
                    // JornadaTiempoParcialMinutos is non-zero; otherwise the field is "00". For
                    // example, 40 hours × 0.75 gives 30.00 before GetMinutes is applied.
                    fields.SetField("MM_COMPLETA", datos.JornadaTiempoParcialMinutos != 0 ? (datos.ClausulasContrato.HorasJornadaCompleta * 0.75m).GetMinutes().ToString() : "00");
                    fields.SetField("INI_JORN_COMPLETA", datos.ClausulasContrato.InicioJornadaCompleta.Safe());
                    fields.SetField("FIN_JORN_COMPLETA", datos.ClausulasContrato.FinjornadaCompleta.Safe());
                }
                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                {
                    fields.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                    fields.SetField("MM_PARCIAL", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    fields.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada.Safe());
                    fields.SetField("DIST_JORN_PARCIAL", datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                    // For a part-time contract the supplementary-hours option is forced to "N",
                    // whatever the clause value is.
                    fields.SetField("BOTON_JORN_PARCIALHC", datos.IsContratoTiempoParcial ? "N" : datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
                }
                fields.SetField("Texto 30", datos.ClausulasContrato.DuracionContrato.HasValue ? datos.ClausulasContrato.DuracionContrato.Value.ToString() : string.Empty);
                fields.SetField("FX_INICIO", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("FX_TERMINO", datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("Texto 31", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? (datos.ClausulasContrato.DiasPeriodoPrueba).Safe() + " día/s" : string.Empty);

                //Conceptos Salariales
                datos.ClausulasContrato.RetribucionTotal = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                fields.SetField("Texto 32", datos.ClausulasContrato.RetribucionTotal.Safe());
                fields.SetField("Texto 33", datos.ClausulasContrato.TipoRetribucionTotal.Safe());
                fields.SetField("Texto 34", datos.ClausulasContrato.ConceptosSalariales.Safe() + " " + datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());

                fields.SetField("Texto 35", datos.ClausulasContrato.DiasVacacionesAnuales.Safe());
                // The collective agreement is cast to ConvenioDto. An object of another type there
                // makes the cast throw.
                fields.SetField("Texto 37", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                // The same public employment service text goes into two form fields.
                fields.SetField("Texto 38", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                fields.SetField("Texto 39", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());

                // Each modality ticks its class option (BOTON_CLA1), sets a page-number field and
                // checks its box. The second switch below picks the matching template page, pages
                // 5 to 8. Modalities not listed set none of these, and no modality page is added
                // for them.
                switch (datos.ModalidadContrato)
                {
                    case ModalidadContratoEnum.Formativo:
                        fields.SetField("BOTON_CLA1", "01");
                        fields.SetField("NUMPAGINA_4", "4");
                        fields.SetField("texto 40", "Sí");

                        // Codes 420/520 and 450/550 go to different contract-type option groups,
                        // each with its own confirmation field. Other codes leave both groups
                        // empty.
                        if (datos.CodigoContrato == 420 || datos.CodigoContrato == 520)
                        {
                            fields.SetField("Texto 44SIN", "Sí");
                            fields.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                        }
                        if (datos.CodigoContrato == 450 || datos.CodigoContrato == 550)
                        {
                            fields.SetField("BOTON_TPCON12", datos.CodigoContrato.ToString());
                            fields.SetField("Texto 44", "Sí");
                        }
                        break;
                    case ModalidadContratoEnum.ModalidadContratoEnum_Practicas_Ordinario:
                        fields.SetField("BOTON_CLA1", "07");
                        fields.SetField("NUMPAGINA_5", "5");
                        fields.SetField("texto de verificación5", "Sí");

                        fields.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());
                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null)
                        {
                            // IND_EIN44 is set only for the listed exclusion and victim
                            // situations. Any other non-null situation still gets the IND_EIN44COL
                            // and BOTON_EX44 fields below.
                            if ((TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Protección_internacional
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimasdeviolenciadomestica
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimasterrorismo
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTrataSeresHumanos
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimas_de_fenomenos_mundiales_asimilables
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Sin_hogar_o_en_riesgo_de_exclusión_judicial_por_vivienda
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Familias_con_todos_sus_miembros_en_paro
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero
                                || (TiposituacionExclusionSocialEnum)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Víctimas_de_explotación_sexual)
                            {
                                fields.SetField("IND_EIN44", "1");
                            }
                        }

                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null)
                        {
                            fields.SetField("IND_EIN44COL", "Sí");
                            // The selected situation is written as the enum's integer value. The
                            // null check inside repeats the outer if, so it always takes the first
                            // branch.
                            fields.SetField("BOTON_EX44", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);
                        }

                        if (datos.ClausulasContrato.Bonificaciones != null)
                        {
                            // Both checks write the same field, and the later one wins. With bonus
                            // 177 plus 546 at age 25 the field ends as "2"; with 177 alone, or at
                            // age 30 or more, it stays "1".
                            if (datos.ClausulasContrato.Bonificaciones.Contains(177))
                            {
                                fields.SetField("BOTON_BONEXCL", "1");
                            }
                            if (año < 30 && (datos.ClausulasContrato.Bonificaciones.Contains(546) || datos.ClausulasContrato.Bonificaciones.Contains(548)))
                            {
                                fields.SetField("BOTON_BONEXCL", "2");
                            }
                        }

                        break;
                    case ModalidadContratoEnum.Temporal:
                        fields.SetField("BOTON_CLA1", "04");
                        fields.SetField("NUMPAGINA_6", "6");
                        fields.SetField("Texto de verificación 45", "Sí");
                        // The temporary modality repeats the probation days on its own page as
                        // well as in Texto 31.
                        fields.SetField("BOTON_TPCON8", datos.CodigoContrato.ToString());
                        fields.SetField("Texto 46", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? (datos.ClausulasContrato.DiasPeriodoPrueba).Safe() + " día/s" : string.Empty);
                        break;
                    case ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo:
                        fields.SetField("BOTON_CLA1", "05");
                        fields.SetField("NUMPAGINA_8", "8");
                        fields.SetField("Texto de verificación 52", "Sí");
                        fields.SetField("BOTON_TPCON1", datos.CodigoContrato.ToString());
                        fields.SetField("Texto 53b2", datos.IdentificadorOfertaEmpleo.Safe().ToString());
                        // The programme code is written as the enum's integer value, or empty when
                        // no programme is set.
                        fields.SetField("Texto 53b3yumh", datos.CodigoProgramaEmpleo.HasValue ? ((int)datos.CodigoProgramaEmpleo.Value).ToString() : string.Empty);
                        fields.SetField("Texto 53b3dfb", datos.ClausulasContrato.DireccionObra.Safe());
                        break;
                }
                // This page-number field is written with "5" for every modality.
                fields.SetField("NUMPAGINA_11", "5");

                // Place and date of the signature: the contract start date, or the current date
                // when there is none.
                DateTime fechaEnvio = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;

                fields.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                fields.SetField("Renglon19", fechaEnvio.Day.ToString());
                // The month name is formatted with the current thread culture.
                fields.SetField("Renglon20", fechaEnvio.ToString("MMMM"));
                fields.SetField("Renglon21", fechaEnvio.Year.ToString());

                //Firma del empresario
                if (datos.FirmaEmpresa != null)
                {
                    // The company signature image is placed in the Firma_af_image field only when
                    // a signature exists.
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.FirmaEmpresa.Data);
                }

                fields.SetField("Texto 128", datos.ClausulasAdicionales);

                fields.SetField("BOTON_ERE", datos.IND_ERE ? "Sí" : "No");
                #endregion



                // Flattening stays off, so the fields in the output can still be edited.
                stamper.FormFlattening = false;

            }
            reader.Close();
            // page1 ends up holding the last page imported, which is passed on to
            // AgregarHojasClausulas. When no modality matches, that is page 4.
            iTextSharp.text.pdf.PdfImportedPage page1 = null;

            // The filled intermediate file is reopened so that only the wanted pages are copied to
            // the final path.
            PdfReader pdfFinal = new PdfReader(nuevoFichero);

            // The final file is created or overwritten at rutaFichero. The three using blocks are
            // disposed in reverse order: copy, document, then the stream.
            using (FileStream documentOutputFile = new FileStream(rutaFichero, FileMode.Create))
            using (iTextSharp.text.Document document = new iTextSharp.text.Document())
            using (PdfCopy copy = new PdfCopy(document, documentOutputFile))
            {
                document.Open();


                // Pages 1 to 4 of the template are copied for every modality.
                page1 = copy.GetImportedPage(pdfFinal, 1);
                copy.AddPage(page1);

                page1 = copy.GetImportedPage(pdfFinal, 2);
                copy.AddPage(page1);

                page1 = copy.GetImportedPage(pdfFinal, 3);
                copy.AddPage(page1);

                page1 = copy.GetImportedPage(pdfFinal, 4);
                copy.AddPage(page1);

                // This follows the first switch: Formativo takes page 5, Practicas takes page 6,
                // Temporal takes page 7 and Relevo takes page 8.
                switch (datos.ModalidadContrato)
                {
                    case ModalidadContratoEnum.Formativo:
                        page1 = copy.GetImportedPage(pdfFinal, 5);
                        copy.AddPage(page1);
                        break;
                    case ModalidadContratoEnum.ModalidadContratoEnum_Practicas_Ordinario:
                        page1 = copy.GetImportedPage(pdfFinal, 6);
                        copy.AddPage(page1);
                        break;
                    case ModalidadContratoEnum.Temporal:
                        page1 = copy.GetImportedPage(pdfFinal, 7);
                        copy.AddPage(page1);
                        break;
                    case ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo:
                        page1 = copy.GetImportedPage(pdfFinal, 8);
                        copy.AddPage(page1);
                        break;
                }
                // The clause sheets are added after the contract pages. The last page imported and
                // the number 9 are passed along with them.
                AgregarHojasClausulas(clausulasEHojas, page1, copy, 9);

                copy.SetPdfVersion(PdfWriter.PdfVersion17);


                // This releases the reader's data held by the copy before the document is closed.
                copy.FreeReader(pdfFinal);
                document.Close();
            }

            pdfFinal.Close();

            // Only the intermediate file and the clause files are deleted here. The result stays
            // at rutaFichero.
            PdfHelper.DeleteFile(nuevoFichero);

            if (clausulasEHojas != null)
            {
                foreach (var clausula in clausulasEHojas)
                {
                    PdfHelper.DeleteFile(clausula);
                }
            }

            // The method returns true on every path that completes. Any failure above comes out as
            // an exception instead.
            return true;
        }

        #region Traspaso

        /// <summary>
        /// Loads the stored contract data for each worker and overrides the type, incorporation
        /// flag and dates with the call-up values from the list. Writes one XML for all of them and
        /// returns the path it was given; when none is a discontinuous fixed-term contract, writes
        /// nothing and returns null.
        /// </summary>
        public string GenerarLLamamientoXML(List<TrabajadorListadoDto> trabajadores, string rutaCompleta)
        {
            // The given path is only passed to the XML writer and returned unchanged.
            string escritorio = rutaCompleta;
            IList<ContratoTrabajoDto> contratos = new List<ContratoTrabajoDto>();
            foreach (var trabajador in trabajadores)
            {

                // GetDatosContrato is called once per worker, and its result and ClausulasContrato
                // must not be null. The list values then replace the stored type, incorporation
                // flag and dates before the contract is collected.
                var contratoTrabajo = ContratoTrabajoService.GetDatosContrato(trabajador.Id, trabajador.IdFichaReferida);

                contratoTrabajo.TipoComunicacion = TipoComunicacionContratoEnum.Llamamiento;
                contratoTrabajo.IndicadorIncorporacionActividad = trabajador.IndicadorIncorporacionActividad;
                contratoTrabajo.FechaInicioContrato = trabajador.FechaInicio;
                contratoTrabajo.FechaFinContrato = trabajador.FechaFin;

                contratos.Add(contratoTrabajo);
            }
            // Only a true EsContratoFijoDiscontinuo counts. Unlike the PDF method, one such
            // contract is enough, and then every loaded contract is passed on, including the ones
            // that are not discontinuous.
            if (!contratos.Any(c => c.ClausulasContrato.EsContratoFijoDiscontinuo == true))
                return null;
            // A new helper is built around the same service to write the XML, rather than calling
            // it on this instance.
            var xmlHelper = new ContratoTrabajoHelper(ContratoTrabajoService);
            xmlHelper.LlamamientoXML(contratos, escritorio);
            return escritorio;
        }

        /// <summary>
        /// Same preparation as the XML call-up, and as there only the discontinuous fixed-term
        /// contracts are called up; they go to the PDF generator, whose return value is passed back.
        /// When none is, no file is written and null is returned.
        /// </summary>
        public string GenerarLlamamientoPDF(List<TrabajadorListadoDto> trabajadores, string rutaCompleta, string cultureCode = null)
        {
            IList<ContratoTrabajoDto> contratos = new List<ContratoTrabajoDto>();
            foreach (var trabajador in trabajadores)
            {

                // Same loading and overrides as the XML method. Each worker costs one service
                // call, even when the contract is filtered out afterwards.
                var contratoTrabajo = ContratoTrabajoService.GetDatosContrato(trabajador.Id, trabajador.IdFichaReferida);
                contratoTrabajo.TipoComunicacion = TipoComunicacionContratoEnum.Llamamiento;
                contratoTrabajo.IndicadorIncorporacionActividad = trabajador.IndicadorIncorporacionActividad;
                contratoTrabajo.FechaInicioContrato = trabajador.FechaInicio;
                contratoTrabajo.FechaFinContrato = trabajador.FechaFin;

                // Only contracts whose discontinuous flag is true are kept; null or false drops
                // the worker.
                if (contratoTrabajo.ClausulasContrato.EsContratoFijoDiscontinuo == true)
                    contratos.Add(contratoTrabajo);
            }

            // An empty list, whether no workers were passed or none qualified, returns null before
            // any file is written.
            if (contratos.Count == 0)
                return null;
            return GenerarLlamamientoPdf(rutaCompleta, contratos, cultureCode);
        }
        #endregion
    }
}
