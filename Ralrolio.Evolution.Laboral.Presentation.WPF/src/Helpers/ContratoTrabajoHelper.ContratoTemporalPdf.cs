/*
 * Fills the temporary-contract PDF form with the values of a ContratoTrabajoDto and writes the
 * finished contract to rutaFichero. The template is taken from the report resources as a temporary
 * file. Its AcroForm fields are stamped into a second temporary file, and the contract modality
 * decides which annex fields are set and which single annex page is kept. A PdfCopy then builds
 * the output from pages 1 to 3, that annex page and any clause pages, after which the stamped file
 * and the clause files are deleted. Side effects: the method changes
 * datos.ClausulasContrato.RetribucionTotal and switches on a static iTextSharp flag.
 */
#region Using Directives

using System;
using System.Data;
using System.IO;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using Microsoft.Win32;
using Enum = System.Enum;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        /// <summary>
        /// tipoComunicacion decides two things: the copy or precontract header, and whether the
        /// worker's personal data block is filled. The method returns true whenever it reaches the
        /// end. Problems reading the template, writing files or reading missing dates come out as
        /// exceptions rather than as false.
        /// </summary>
        private bool ContratoTemporalPdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion, string cultureCode = null)
        {
            // Age in whole years at the contract start. The span from birth to start is added to
            // DateTime.MinValue, which is year 1, and one is taken off the resulting year. A span
            // of 35 years and a few months lands in year 36, so the age is 35. Both
            // FechaInicioContrato and FechaNacimiento must have values here, because
            // Nullable.Value throws InvalidOperationException when empty. The result is used only
            // for the disability bonus choice.
            var edadTrabajador = (DateTime.MinValue + (datos.FechaInicioContrato.Value - datos.FechaNacimiento.Value)).Year - 1;

            //ARCHIVOS DE ORIGEN Y DESTINO
            var sourceFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_Temporal.pdf");
            // Intermediate stamped file in the temp folder. Its name comes from the current time
            // as day, month, year, hour, minute and second. The file is deleted once the final
            // copy has been built from it.
            var destinationFile = PdfHelper.GetTempFilePath("Contrato" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // Static iTextSharp switch that lets PdfReader open documents with permission
            // restrictions as if it had full permissions, so the template's restrictions do not
            // stop the stamping. It is a process-wide setting and stays on after this method
            // returns.
            PdfReader.AllowOpenWithFullPermissions = true;

            //AÑADIMOS LOS FICHEROS CON LAS CLAUSULAS QUE SE INDIQUEN
            var ficheroClausulas = CrearFicherosClausulas(datos, sourceFile, destinationFile);

            // Abrimos en modo solo lectura el modelo base
            var reader = new PdfReader(sourceFile);

            // The stamper reads the template through reader and writes the filled copy into
            // destinationFile, which is created or overwritten. The filled form is complete only
            // once this using block disposes the stamper, so reader2 opens destinationFile after
            // the block and not before.
            using (var stamper = new PdfStamper(reader, new FileStream(destinationFile, FileMode.Create)))
            {
                // The stamped file is declared PDF 1.7, and the final copy sets the same version
                // before closing.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                // Every field below is addressed by its exact name in the template, including
                // names with spaces and accents such as the checkbox text fields.
                // AcroFields.SetField returns false for a name the template lacks. These calls
                // ignore that result, so a mistyped name just leaves its box blank.
                var fields = stamper.AcroFields;

                // The header label depends on the communication kind. The basic-copy issue and the
                // precontract offer each write their own text into "COPIA BASICA/PRECONTRATO", and
                // every other kind leaves that field as the template has it.
                if (tipoComunicacion == TipoComunicacionContratoEnum.EmisionAltaTrabajoGratuitoConCopiaBasica)
                {
                    fields.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");
                    // The translated "no legal representative" label is used only when two things
                    // hold: the basic-copy signature kind is NoExisteRepresentante and no free
                    // text was typed. Any typed text takes priority, even with that signature
                    // kind.
                    if (datos.FirmaCopiaBasica.HasValue && datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.TipoFirmaCopiaBasicaEnum_NoExisteRepresentante && String.IsNullOrEmpty(datos.TextoCopiaBasica))
                    {
                        fields.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    }
                    else
                    {
                        // Otherwise the typed text is written after going through Safe() and
                        // SubstringSafe with start 0 and length 90.
                        fields.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                    }
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.PrecontratoContratoOferta)
                {
                    // A precontract only labels the header; the representative field is left as in
                    // the template.
                    fields.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                // Company block: tax identifier, the company representative's name, NIF and post,
                // business name and registered address. The Texto numbers are field names in the
                // template, not positions.
                fields.SetField("ID_EMPR", datos.CifNif.Safe());
                fields.SetField("Texto4", datos.NombreRepresentanteEmpresa.Safe());
                fields.SetField("Texto5", datos.NifRepresentanteEmpresa.Safe());
                fields.SetField("Texto6", datos.CargoRepresentanteEmpresa.Safe());
                fields.SetField("Texto7", datos.RazonSocialEmpresa.Safe());
                fields.SetField("Texto8", datos.DomicilioSocialEmpresa.Safe());
                // Country and town of the company: when the reference is null, both the name field
                // and the code field get an empty string instead of dereferencing it.
                fields.SetField("Texto9", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
                fields.SetField("Texto10", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
                fields.SetField("Texto13", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                fields.SetField("Texto14", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo : string.Empty);
                fields.SetField("Texto19", datos.CodigoPostalEmpresa.Safe());
                // The regime's social security code comes from the Regimen value on the DTO.
                fields.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // The contribution account code is split by character position: 0 to 1 go to the
                // province field, 2 to 8 to the number field, and 9 to 10 to the check-digit
                // field. For an 11-character value "28123456789" this gives "28", "1234567" and
                // "89".
                fields.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                fields.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                fields.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));
                fields.SetField("Texto3331", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
                // Texto3441 has no source in the DTO and is written empty.
                fields.SetField("Texto3441", string.Empty);
                // Country and town of the work centre follow the same rule as the company ones:
                // empty name and code when the reference is null.
                fields.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                fields.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                fields.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                fields.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);

                // Full name as first name, first surname and second surname, joined by single
                // spaces in that order.
                fields.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());
                // The worker's personal data (ID, birth date, social security number, education
                // level, nationality and residence) is left blank for ComunicacionContrato and
                // EmisionAltaTrabajoGratuitoConCopiaBasica. Every other communication kind fills
                // it.
                switch (tipoComunicacion)
                {
                    case TipoComunicacionContratoEnum.ComunicacionContrato:
                    case TipoComunicacionContratoEnum.EmisionAltaTrabajoGratuitoConCopiaBasica:
                        break;
                    default:
                        // The ID is padded on the left with zeros to nine characters, so
                        // "1234567A" becomes "01234567A". Values of nine characters or more are
                        // unchanged.
                        fields.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                        // Birth date in day/month/four-digit-year form. FechaNacimiento has
                        // already been read by the age calculation at the top.
                        fields.SetField("FX_NAC_TRA", datos.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                        // The social security number is split by position: 0 to 1 province, 2 to 9
                        // number, 10 to 11 check digits. So "281234567890" gives "28", "12345678"
                        // and "90".
                        fields.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                        fields.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                        fields.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));
                        fields.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty);
                        // The education level is written twice: as translated text in DEN_NVFOR
                        // and as the numeric enum value in COD_NVFOR. Both are empty when the
                        // level is unset.
                        fields.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo).ToString() : string.Empty);
                        fields.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                        fields.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                        fields.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                        fields.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                        fields.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                        fields.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);
                        break;
                }

                // The worker's representative fields are written for every communication kind,
                // outside the switch above.
                fields.SetField("Texto67", datos.NombreRepresentanteTrabajador.Safe());
                fields.SetField("Texto6851", datos.NifRepresentanteTrabajador.Safe());
                fields.SetField("Texto69", datos.CargoRepresentanteTrabajador.Safe());

                // DATOS CONTRATO
                #region Datos del contrato

                var isJaltaTo = datos.IsJaltaTo;
                // Translated once and reused for the pay-concepts and holidays fields of JaltaTo
                // contracts.
                var segunConvenio = ResourceProviderFactory.TranslateLabel("SegunConvenio");

                // General contract data: occupation, category description (empty when there is no
                // category) and the category's duties.
                fields.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
                fields.SetField("Texto21", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                fields.SetField("Texto22", datos.ClausulasContrato.FuncionesCategoria.Safe());
                // The work place is the works address when one is given. Otherwise it is the
                // registered or centre address, followed by two spaces and the work-centre town in
                // brackets when a town exists.
                var lugarTrabajo = !String.IsNullOrEmpty(datos.ClausulasContrato.DireccionObra) ? datos.ClausulasContrato.DireccionObra : datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                fields.SetField("Texto23", lugarTrabajo.Safe().ToString());
                // Texto24 is cleared here. The obra-servicio branch below clears it again.
                fields.SetField("Texto24", string.Empty);

                // Obra-servicio contracts with a non-empty works address write that address into
                // Texto23 again and clear Texto24. In that case the value equals what lugarTrabajo
                // already chose.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio)
                {
                    if (!String.IsNullOrEmpty(datos.ClausulasContrato.DireccionObra))
                    {
                        fields.SetField("Texto23", datos.ClausulasContrato.DireccionObra.Safe());
                        fields.SetField("Texto24", string.Empty);
                    }
                }
                // The remote-work checkbox text comes from ADistancia, and the remote-work address
                // goes into Texto26. Texto2688 and Texto265 exist in the template and are written
                // empty.
                fields.SetField("TEXTOCasilla de verificación25", datos.ClausulasContrato.ADistancia.Safe());
                fields.SetField("Texto26", datos.ClausulasContrato.DomicilioADistancia.Safe()); //aqui va el lugar de trabajo del boton anterior
                fields.SetField("Texto2688", ""); //Esto falta en los datos del contrato pero si en la plantilla
                fields.SetField("Texto265", ""); //IDEM

                // The working-day radio takes JornadaDeTrabajo as it is. "1" fills the full-time
                // block and "2" fills the part-time block. Any other value, null or empty
                // included, fills neither block.
                fields.SetField("BOTON_TIPOJORNADA", datos.ClausulasContrato.JornadaDeTrabajo.Safe());

                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                {
                    // Both working-day blocks take their hours and minutes from
                    // JornadaTiempoParcialHoras and JornadaTiempoParcialMinutos.
                    fields.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());
                    // Minutes are written as "00" when zero and otherwise with plain ToString, so
                    // 5 becomes "5" and not "05".
                    fields.SetField("MM_COMPLETA", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    // For JaltaTo contracts the start and end times are written as "S/C" instead
                    // of the clause values.
                    fields.SetField("INI_JORN_COMPLETA", isJaltaTo ? "S/C" : datos.ClausulasContrato.InicioJornadaCompleta.Safe());
                    // With isJaltaTo false, the start and end of the full day come straight from
                    // the clause strings through Safe().
                    fields.SetField("FIN_JORN_COMPLETA", isJaltaTo ? "S/C" : datos.ClausulasContrato.FinjornadaCompleta.Safe());
                }

                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                {
                    // Part-time block: hours, minutes, the day-type radio, the distribution text
                    // and the complementary-hours radio.
                    fields.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                    fields.SetField("MM_PARCIAL", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    fields.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada);
                    fields.SetField("DIST_JORN_PARCIAL", datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                    // The complementary-hours radio is forced to "N" when IsContratoTiempoParcial
                    // is true. Otherwise the clause value is used.
                    fields.SetField("BOTON_JORN_PARCIALHC", datos.IsContratoTiempoParcial ? "N" : datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
                }
                // Start date in day/month/year form, empty when missing. The end date depends on
                // the modality, below.
                fields.SetField("FX_INICIO", datos.FechaInicioContrato != null ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);

                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio)
                {
                    // An obra-servicio contract with no end date shows the translated FinDeObra
                    // label. Every other modality leaves FX_TERMINO empty when there is no end
                    // date.
                    fields.SetField("FX_TERMINO", datos.FechaFinContrato != null ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : ResourceProviderFactory.TranslateLabel("FinDeObra").Safe());
                }
                else
                {
                    fields.SetField("FX_TERMINO", datos.FechaFinContrato != null ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                }


                // Trial period in days, with the suffix added only when a value exists: "30"
                // becomes "30 día/s", and an empty value stays empty.
                fields.SetField("Texto39", datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + (!string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? " día/s" : string.Empty));

                // Writes the translated SegunConvenio label into the caller's DTO, replacing
                // whatever RetribucionTotal held. The caller still sees this value after the
                // method returns.
                datos.ClausulasContrato.RetribucionTotal = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                fields.SetField("Texto42", datos.ClausulasContrato.RetribucionTotal.Safe());
                fields.SetField("Texto43", datos.ClausulasContrato.TipoRetribucionTotal.Safe());

                // JaltaTo contracts show "according to agreement" here and in the holidays field.
                // Other contracts join the salary concepts and the extra-pay distribution with a
                // space.
                fields.SetField("Texto44", isJaltaTo ? segunConvenio : datos.ClausulasContrato.ConceptosSalariales.Safe() + " " + datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());

                // Holidays follow the same JaltaTo rule as Texto44: the agreement label for
                // JaltaTo, otherwise the annual holiday days.
                fields.SetField("Texto45", isJaltaTo ? segunConvenio : datos.ClausulasContrato.DiasVacacionesAnuales.Safe());
                // The collective agreement is cast to ConvenioDto to read its description. An
                // object of another type makes the cast throw InvalidCastException.
                fields.SetField("Texto58", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                // The public employment service text goes into Texto46 for every modality.
                fields.SetField("Texto46", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());

                //TRATAMIENTO ESPECIAL SEGUN MODALIDAD (ARCHIVOS CODE_XSD)

                #region Informados atributos modalidad

                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Circunstancias_Produccion)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "72");
                    // Each modality sets its own BOTON_CLA1 code, ticks its own annex checkbox and
                    // writes "4" into its annex's page-number field. Whichever annex is kept
                    // becomes the fourth page of the output.
                    fields.SetField("NUMPAGINA_4", "4");
                    fields.SetField("TEXTOCasilla de verificación51", "Sí");

                    // Circumstances of production, Fijo_discontinuo group: ticks the first sub-box
                    // and writes the contract code. The job text is written only for codes 402 and
                    // 502. The duration and cyclic-activity fields are written only when
                    // DuracionActividad is not empty.
                    if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                    {
                        if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                        {
                            if (datos.ClausulasContrato.ColectivoTrabajador.Value == T61Enum.Fijo_discontinuo)
                            {
                                fields.SetField("TEXTOCasilla de verificación5189", "Sí");
                                fields.SetField("BOTON_TPCON_1", datos.CodigoContrato.ToString());
                                fields.SetField("Texto53", datos.CodigoContrato == 402 || datos.CodigoContrato == 502 ? datos.TrabajosFijosDiscontinuosString.Safe() : string.Empty);
                                if (!string.IsNullOrEmpty(datos.DuracionActividad))
                                {
                                    fields.SetField("Texto53321", datos.DuracionActividad.Safe());
                                    fields.SetField("Texto53323", datos.ActividadCiclicaIntermitente.Safe());
                                }
                            }
                        }
                    }
                    // The Indefinido group ticks a second sub-box with its own code and job-text
                    // fields. ColectivoTrabajador holds a single value, so at most one of the two
                    // groups is filled.
                    if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                    {
                        if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                        {
                            if (datos.ClausulasContrato.ColectivoTrabajador.Value == T61Enum.Indefinido)
                            {
                                fields.SetField("TEXTOCasilla de verificación518977", "Sí");
                                fields.SetField("BOTON_TPCON12", datos.CodigoContrato.ToString());
                                fields.SetField("Texto53777", datos.CodigoContrato == 402 || datos.CodigoContrato == 502 ? datos.TrabajosFijosDiscontinuosString.Safe() : string.Empty);
                            }
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "73"); fields.SetField("NUMPAGINA_5", "4");
                    // Substitution annex: the substituted person's name is built from the
                    // *Relevado name fields, and their ID from the clause data.
                    fields.SetField("TEXTOCasilla de verificación555", "Sí");
                    fields.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());
                    fields.SetField("Texto56", datos.NombreTrabajadorRelevado.Safe() + " " + datos.PrimerApellidoTrabajadorRelevado.Safe() + " " + datos.SegundoApellidoTrabajadorRelevado.Safe());
                    fields.SetField("Texto41", datos.ClausulasContrato.NifNieTrabajadorSustituido.Safe());
                    // BOTON_INT1 first gets the cause's numeric value. The two checks below
                    // overwrite it with "14" or "17" for the causes they list. A cause in neither
                    // list keeps its own number.
                    fields.SetField("BOTON_INT1", datos.CausaInterinidad.HasValue ? ((int)datos.CausaInterinidad).ToString() : string.Empty);

                    if (datos.ClausulasContrato.Bonificaciones != null)
                    {
                        // Bonus code 554 or 556 selects "T"; failing that, 555 or 557 selects
                        // "6M". When codes from both groups are present the first group wins, and
                        // with none of them BOTON_TPCON13 is not written.
                        if (datos.ClausulasContrato.Bonificaciones.Contains(554) || datos.ClausulasContrato.Bonificaciones.Contains(556))
                        {
                            fields.SetField("BOTON_TPCON13", "T");
                        }
                        else if (datos.ClausulasContrato.Bonificaciones.Contains(555) || datos.ClausulasContrato.Bonificaciones.Contains(557))
                        {
                            fields.SetField("BOTON_TPCON13", "6M");
                        }
                    }

                    //Atributos como selección
                    if (datos.CausaInterinidad.HasValue)
                    {
                        //19 Oficina de Empleo
                        if (datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_MaternidadConBonificacion
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_Paternidad
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_RiesgoEmbarazo
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_RiesgoLactancia
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_Adopcion
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_Acogimiento
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_EjecicioCorresponsableCuidadoMenor
                            )
                        {
                            // Causes in this list replace BOTON_INT1 with "14" and write the
                            // cause's value attribute into BOTON_INT14.
                            fields.SetField("BOTON_INT1", "14");
                            fields.SetField("BOTON_INT14", datos.CausaInterinidad.HasValue ? datos.CausaInterinidad.Value.GetValueAttribute() : string.Empty);
                        }
                    }

                    //21 Sin seguimiento Servicio Publico Empleo
                    if (datos.CausaInterinidad.HasValue)
                    {
                        if (datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_MaternidadConBonificacionAutonomas
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_PaternidadConBonificacionAutonomos
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_RiesgoEmbarazoAutonomos
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_RiesgoLactanciaAutonomos
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_AdopcionAutonomos
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_AcogimientoAutonomos
                            || datos.CausaInterinidad.Value == CausaInterinidadEnum.CausaInterinidadEnum_EjercicioCorresponsableAutonomos
                            )
                        {
                            // Causes in this second list replace BOTON_INT1 with "17" and write
                            // the cause's value attribute into BOTON_TPCON_15SC.
                            fields.SetField("BOTON_INT1", "17");
                            fields.SetField("BOTON_TPCON_15SC", datos.CausaInterinidad.HasValue ? datos.CausaInterinidad.Value.GetValueAttribute() : string.Empty);
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ExcluidosEmpresasInsercion)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "76"); fields.SetField("NUMPAGINA_6", "4");
                    // Insertion-company exclusion: the contract code goes into BOTON_TPCON9. Codes
                    // 450 or 550 tick one sub-box and write the exclusion modality, and codes 452
                    // or 552 tick another.
                    fields.SetField("TEXTOCasilla de verificación65", "Sí");
                    fields.SetField("BOTON_TPCON9", datos.CodigoContrato.ToString());

                    if (datos.CodigoContrato == 450 || datos.CodigoContrato == 550)
                    {
                        fields.SetField("TEXTOCasilla de verificación66", "Sí");
                        // Both arms of the conditional give the same result: the enum's numeric
                        // value whenever ModalidadContratoExclusionSocial is set, Otros included,
                        // and an empty string when it is null.
                        fields.SetField("BOTON_MODAL9", datos.ModalidadContratoExclusionSocial.HasValue && datos.ModalidadContratoExclusionSocial == TipoModalidadContratoExclusionSocialEnum.TipoModalidadContratoExclusionSocialEnum_Otros ? ((int)datos.ModalidadContratoExclusionSocial).ToString() : (datos.ModalidadContratoExclusionSocial.HasValue ? ((int)datos.ModalidadContratoExclusionSocial.Value).ToString() : string.Empty));
                    }
                    if (datos.CodigoContrato == 452 || datos.CodigoContrato == 552)
                    {
                        fields.SetField("TEXTOCasilla de verificación661", "Sí");
                    }

                    // Victim type: the checkbox reads "Sí" and BOTON_EX44 holds the numeric enum
                    // value only when TipoExclusionSocialVictimas is set. Both fields are empty
                    // otherwise.
                    fields.SetField("TEXTOCasilla de verificación6613", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? "Sí" : string.Empty);
                    fields.SetField("BOTON_EX44", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);

                    if (datos.ClausulasContrato.Bonificaciones != null)
                    {
                        // Bonus code 177 selects "1"; failing that, 546 or 548 selects "2". With
                        // none of these codes BOTON_BONEXCL stays unwritten.
                        if (datos.ClausulasContrato.Bonificaciones.Contains(177))
                        {
                            fields.SetField("BOTON_BONEXCL", "1");
                        }
                        else if (datos.ClausulasContrato.Bonificaciones.Contains(546) || datos.ClausulasContrato.Bonificaciones.Contains(548))
                        {
                            fields.SetField("BOTON_BONEXCL", "2");
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Jubilacionparcial)
                {
                    // Partial retirement: the contract code goes into BOTON_TPCON11, and the
                    // reduction percentage is written with its default ToString.
                    fields.SetField("BOTON_CLA1", "78"); fields.SetField("NUMPAGINA_8", "4");
                    fields.SetField("TEXTOCasilla de verificación6911", "Sí");
                    fields.SetField("BOTON_TPCON11", datos.CodigoContrato.ToString());
                    fields.SetField("POR_JUB", datos.PorcentajeReduccionCuotas.ToString());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo)
                {
                    // Relief contract: BOTON_TPCON12 is the same field name the Indefinido group
                    // of the circumstances annex uses. Only one modality branch runs per call, so
                    // they do not clash.
                    fields.SetField("BOTON_CLA1", "79"); fields.SetField("NUMPAGINA_9", "4");
                    fields.SetField("TEXTOCasilla de verificación72", "Sí");
                    fields.SetField("BOTON_TPCON12", datos.CodigoContrato.ToString());

                    // When the relieved worker type is set, its numeric value goes into
                    // BOTON_REL2. A Demandante fills only the employment-service field; any other
                    // type fills the service, number and date of the fixed-term contract.
                    if (datos.TipoTrabajadorRelevado.HasValue)
                    {
                        fields.SetField("TEXTOCasilla de verificación723", "Sí");
                        fields.SetField("BOTON_REL2", datos.TipoTrabajadorRelevado.HasValue ? ((int)datos.TipoTrabajadorRelevado.Value).ToString() : string.Empty);

                        if (datos.TipoTrabajadorRelevado.Value == TipoTrabajadorRelevadoEnum.TipoTrabajadorEnum_Demandante)
                        {
                            fields.SetField("Texto7450", datos.ClausulasContrato.ServicioPublicoEmpleoDemandante.Safe());
                        }
                        else
                        {
                            fields.SetField("Texto7560", datos.ClausulasContrato.ServicioPublicoEmpleoContratoDuracionDeterminada.Safe());
                            fields.SetField("Texto7690", datos.ClausulasContrato.NumeroContratoDuracionDeterminada.Safe());
                            fields.SetField("Texto775550", datos.ClausulasContrato.FechaContratoDuracionDeterminada.Safe());
                        }
                    }

                    // The relieved worker's details are written whether or not a type was chosen.
                    // The name comes from the *Relevado fields and everything else from the
                    // *TrabajadorSustituido clause fields.
                    fields.SetField("TEXTOCasilla de verificación726", "Sí");
                    fields.SetField("NOM_TRAR", datos.NombreTrabajadorRelevado.Safe() + " " + datos.PrimerApellidoTrabajadorRelevado.Safe() + " " + datos.SegundoApellidoTrabajadorRelevado.Safe());
                    fields.SetField("Texto79", datos.ClausulasContrato.FechaNacimientoTrabajadorSustituido.Safe());
                    fields.SetField("Texto80", datos.ClausulasContrato.DireccionCentroTrabajadorSustituido.Safe());
                    fields.SetField("Texto8000", datos.ClausulasContrato.PuestoTrabajoTrabajadorSustituido.Safe());
                    fields.SetField("Texto81", datos.ClausulasContrato.CategoriaTrabajadorSustituido.Safe());
                    fields.SetField("Texto82", datos.ClausulasContrato.ReduccionJornadaTrabajadorSustituido.Safe());
                    fields.SetField("Texto87", datos.ClausulasContrato.FechaAltaTrabajadorSustituido.Safe());
                    fields.SetField("Texto83", datos.ClausulasContrato.FechaBajaTrabajadorSustituido.Safe());
                    fields.SetField("Texto84", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajadorSustituido.Safe());
                    fields.SetField("Texto85", datos.ClausulasContrato.NumeroContratoTrabajadorSustituido.Safe());
                    fields.SetField("Texto86", datos.ClausulasContrato.FechaRegistroContratoTrabajadorSustituido.Safe());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_VinculadosProgramasPoliticasActivasEmpleo)
                {
                    // Active employment policies: workers under the agrarian programme get "Sí",
                    // plus the offer identifier and the numeric programme code (empty when unset).
                    // All other workers get "No".
                    fields.SetField("BOTON_CLA1", "89"); fields.SetField("NUMPAGINA_10", "4");
                    fields.SetField("Textocasilla de verificación3", "Sí");
                    fields.SetField("BOTON_CLA18999", datos.CodigoContrato.ToString());

                    if (datos.ClausulasContrato.TrabajadorAmparoProgramasFomentoEmpleoAgrario)
                    {
                        fields.SetField("BOTON_ISOC8962", "Sí");
                        fields.SetField("Texto566666", datos.IdentificadorOfertaEmpleo.Safe().ToString());
                        fields.SetField("Texto866666", datos.CodigoProgramaEmpleo.HasValue ? ((int)datos.CodigoProgramaEmpleo.Value).ToString() : string.Empty);
                    }
                    else
                    {
                        fields.SetField("BOTON_ISOC8962", "No");
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ProgramasFondosEuropeos)
                {
                    // European-funds programmes write only the code, the page number and the
                    // checkbox.
                    fields.SetField("BOTON_CLA1", "90"); fields.SetField("NUMPAGINA_11", "4");
                    fields.SetField("BOTON_ISOC89623", datos.CodigoContrato.ToString());
                    fields.SetField("Textocasilla de verificación30", "Sí");
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Artistas)
                {
                    // Artists: the job text is written only for codes 402 and 502, and the
                    // duration only when DuracionActividad is not empty.
                    fields.SetField("BOTON_CLA1", "91"); fields.SetField("NUMPAGINA_12", "4");
                    fields.SetField("BOTON_TPCON100", datos.CodigoContrato.ToString());
                    fields.SetField("Texto 13", "Sí");
                    fields.SetField("Texto36770", datos.CodigoContrato == 402 || datos.CodigoContrato == 502 ? datos.TrabajosFijosDiscontinuosString.Safe() : string.Empty);

                    if (!string.IsNullOrEmpty(datos.DuracionActividad))
                    {
                        fields.SetField("Texto36226", datos.DuracionActividad.Safe());
                    }

                    // The special-relationship radio is set only under the Artistas regime with
                    // code 407 or 507. A relationship whose Codigo is "0800" writes "0800"; any
                    // other, null included, writes "tecnico_auxiliar".
                    if (datos.Regimen != null && datos.Regimen.Value == RegimenEnum.Artistas && (datos.CodigoContrato == 407 || datos.CodigoContrato == 507))
                    {
                        if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Codigo == "0800")
                        {
                            //Artistas en grupo/compañía
                            fields.SetField("BOTON_INVEMP999", "0800");
                        }
                        else
                        {
                            //Técnicos auxiliares de prensa
                            fields.SetField("BOTON_INVEMP999", "tecnico_auxiliar");
                        }
                    }

                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_DeportistasProfesionales)
                {

                    // Professional athletes write their code into BOTON_TPCON100, the same field
                    // the artists annex uses.
                    fields.SetField("BOTON_CLA1", "93"); fields.SetField("NUMPAGINA_13", "4");
                    fields.SetField("Texto1493", "Sí");
                    fields.SetField("BOTON_TPCON100", datos.CodigoContrato.ToString());

                    fields.SetField("Texto36770a", datos.ClausulasContrato.NombreObraJustificacionContrato);

                    int? duracion = null;
                    // Duration in days from start to end through the TotalDays extension, passed
                    // through Convert.ToInt32. With no end date duracion stays null and the field
                    // is not written. With an end date, the start date must have a value.
                    duracion = datos.FechaFinContrato == null ? duracion : Convert.ToInt32((datos.FechaInicioContrato.Value).TotalDays(datos.FechaFinContrato.Value));

                    if (duracion.HasValue)
                    {
                        fields.SetField("Texto36770aw", duracion.Value + " días");
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_PersonalDocenteInvestigadoresUniversidades)
                {
                    // University teaching and research staff: the special-relationship code is
                    // written only when a relationship is set. The duration is worked out as for
                    // athletes and goes into Texto362299.
                    fields.SetField("BOTON_CLA1", "92"); fields.SetField("NUMPAGINA_14", "4");
                    fields.SetField("BOTON_TPCON1006", datos.CodigoContrato.ToString());
                    fields.SetField("Texto 14", "Sí");

                    if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null)
                    {
                        fields.SetField("BOTON_INVEMP99988", datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Codigo);
                    }

                    int? duracion = null;
                    duracion = datos.FechaFinContrato == null ? duracion : Convert.ToInt32((datos.FechaInicioContrato.Value).TotalDays(datos.FechaFinContrato.Value));
                    if (duracion.HasValue)
                    {
                        fields.SetField("Texto362299", duracion.Value + " días");
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ServicioHogarFamiliar)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "82"); fields.SetField("NUMPAGINA_15", "4");
                    // Household service: codes 410 or 510 tick one sub-box, plus a full-time box
                    // for "1" or a part-time box for "2". Codes 402 or 502 tick another sub-box.
                    fields.SetField("TEXTOCasilla de verificación4", "Sí");
                    if (datos.CodigoContrato == 410 || datos.CodigoContrato == 510)
                    {
                        fields.SetField("TEXTOCasilla de verificación4a", "Sí");
                        if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                        {
                            fields.SetField("TEXTOCasilla de verificación12", "Sí");
                        }
                        else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                        {
                            fields.SetField("TEXTOCasilla de verificación13", "Sí");
                        }

                    }
                    if (datos.CodigoContrato == 402 || datos.CodigoContrato == 502)
                    {
                        fields.SetField("TEXTOCasilla de verificación4b", "Sí");

                        // For 402 or 502, nothing more is written unless the group is
                        // Fijo_discontinuo or Indefinido. Fijo_discontinuo fills its box and job
                        // text, and with a duration also the duration and cyclic fields.
                        // Indefinido fills its own box and job text.
                        if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                        {
                            if (datos.ClausulasContrato.ColectivoTrabajador.Value == T61Enum.Fijo_discontinuo || datos.ClausulasContrato.ColectivoTrabajador.Value == T61Enum.Indefinido)
                            {
                                if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                                {
                                    if (datos.ClausulasContrato.ColectivoTrabajador.Value == T61Enum.Fijo_discontinuo)
                                    {
                                        fields.SetField("TEXTOCasilla de verificación4c", "Sí");
                                        fields.SetField("Texto34a", datos.CodigoContrato == 402 || datos.CodigoContrato == 502 ? datos.TrabajosFijosDiscontinuosString.Safe() : string.Empty);
                                        if (!string.IsNullOrEmpty(datos.DuracionActividad))
                                        {
                                            fields.SetField("Texto34c", datos.DuracionActividad.Safe());
                                            // Texto53323 is the same field name the
                                            // circumstances-of-production branch writes.
                                            fields.SetField("Texto53323", datos.ActividadCiclicaIntermitente.Safe());
                                        }
                                    }
                                }
                                if (datos.ClausulasContrato.ColectivoTrabajador.HasValue)
                                {
                                    if (datos.ClausulasContrato.ColectivoTrabajador.Value == T61Enum.Indefinido)
                                    {
                                        fields.SetField("TEXTOCasilla de verificación4d", "Sí");
                                        fields.SetField("Texto34f", datos.CodigoContrato == 402 || datos.CodigoContrato == 502 ? datos.TrabajosFijosDiscontinuosString.Safe() : string.Empty);
                                    }
                                }
                                // BOTON_TPCON1 is chosen from the working day rather than from
                                // CodigoContrato: "1" writes "402" and "2" writes "502".
                                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                                {
                                    fields.SetField("BOTON_TPCON1", "402");
                                }
                                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                                {

                                    fields.SetField("BOTON_TPCON1", "502");
                                }
                            }
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_PersonasDiscapacidad)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "83"); fields.SetField("NUMPAGINA_16", "4");
                    // Disability: the first radio records full time ("TC") or part time ("TP").
                    // The bonus radio adds whether the bonus list has any entry: "SC" or "NC" for
                    // full time, "SP" or "NP" for part time. Any other working-day value writes
                    // neither radio.
                    fields.SetField("TEXTOCasilla de verificación5", "Sí");

                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        fields.SetField("BOTON_TPCON16", "TC");  //jornada completa
                        if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Count > 0)
                        {
                            fields.SetField("BOTON_DISBON", "SC");
                        }
                        else
                        {
                            fields.SetField("BOTON_DISBON", "NC");
                        }
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        fields.SetField("BOTON_TPCON16", "TP"); //jornada parcial
                        if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Count > 0)
                        {
                            fields.SetField("BOTON_DISBON", "SP");
                        }
                        else
                        {
                            fields.SetField("BOTON_DISBON", "NP");
                        }
                    }

                    // BOTON_DISC1 depends on sex, the age computed at the top (under 45, or 45 and
                    // over), one specific bonus code and a disability percentage below 65 or from
                    // 65 upward. The checks are independent, so if several match, the last one
                    // written stands. If none matches, the field is not written.
                    if (datos.Sexo.HasValue && datos.FechaInicioContrato != null && datos.FechaNacimiento != null)
                    {
                        if (datos.Sexo == TipoSexo.Mujer)
                        {
                            if (edadTrabajador < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(150) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                            {
                                fields.SetField("BOTON_DISC1", 70.ToString());
                            }
                            // Example: a woman aged 50 with bonus code 151 and
                            // PorcentajeMinusvalia 40 fails both under-45 checks, passes this one
                            // and gets "71".
                            if (edadTrabajador >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(151) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                            {
                                fields.SetField("BOTON_DISC1", 71.ToString());
                            }
                            if (edadTrabajador < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(153) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                            {
                                fields.SetField("BOTON_DISC1", 72.ToString());
                            }
                            if (edadTrabajador >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(154) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                            {
                                fields.SetField("BOTON_DISC1", 73.ToString());
                            }
                        }
                        else if (datos.Sexo == TipoSexo.Hombre)
                        {
                            // Men follow the same four-way split by age and percentage, with their
                            // own bonus codes, writing "74" to "77".
                            if (edadTrabajador < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(152) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                            {
                                fields.SetField("BOTON_DISC1", 74.ToString());
                            }
                            if (edadTrabajador >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(364) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                            {
                                fields.SetField("BOTON_DISC1", 75.ToString());
                            }
                            if (edadTrabajador < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(155) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                            {
                                fields.SetField("BOTON_DISC1", 76.ToString());
                            }
                            if (edadTrabajador >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(365) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                            {
                                fields.SetField("BOTON_DISC1", 77.ToString());
                            }
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_PersonasDiscapacidadCentrosEspeciales)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "84"); fields.SetField("NUMPAGINA_17", "4");
                    // Special employment centres: for code 990 the radio value gets "C" for a full
                    // day or "P" for part time, giving "990C" or "990P". Other codes are written
                    // unchanged. With any other working-day value, BOTON_TPCON17 is not written.
                    fields.SetField("TEXTOCasilla de verificación6", "Sí");

                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        fields.SetField("TEXTOCasilla de verificación43", "Sí");
                        fields.SetField("BOTON_TPCON17", datos.CodigoContrato.ToString() == "990" ? datos.CodigoContrato.ToString() + "C" : datos.CodigoContrato.ToString());
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        fields.SetField("TEXTOCasilla de verificación43968", "Sí");
                        fields.SetField("BOTON_TPCON17", datos.CodigoContrato.ToString() == "990" ? datos.CodigoContrato.ToString() + "P" : datos.CodigoContrato.ToString());
                    }

                    // The trial period is repeated on this annex with the same "día/s" suffix rule
                    // as Texto39.
                    fields.SetField("Texto47", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Investigadores)
                {
                    //Atributos generales
                    fields.SetField("BOTON_CLA1", "85"); fields.SetField("NUMPAGINA_18", "4");
                    fields.SetField("TEXTOCasilla de verificación7", "Sí");
                    fields.SetField("BOTON_TPCON18", datos.CodigoContrato.ToString());
                    // Research: the employer type's numeric value, or empty when unset.
                    // Predoctoral contracts that have an employer type also write "2" into
                    // BOTON_INVEMP2 and the works address into Texto3677.
                    fields.SetField("BOTON_INVEMP", datos.EmpleadorContratoInvestigacion.HasValue ? ((int)datos.EmpleadorContratoInvestigacion).ToString() : string.Empty);

                    if (datos.EmpleadorContratoInvestigacion.HasValue && datos.ContratoPredoctoral)
                    {
                        fields.SetField("BOTON_INVEMP2", "2");
                        fields.SetField("Texto3677", datos.ClausulasContrato.DireccionObra);
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_TrabajadoresPenados)
                {
                    // Convicted workers: the job, category and centre address are repeated on the
                    // annex.
                    fields.SetField("BOTON_CLA1", "86"); fields.SetField("NUMPAGINA_19", "4");
                    fields.SetField("TEXTOCasilla de verificación8", "Sí");
                    fields.SetField("BOTON_TPCON19", datos.CodigoContrato.ToString());
                    fields.SetField("Texto69360", datos.ClausulasContrato.PuestoTrabajo.Safe());
                    fields.SetField("Texto70", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                    // The address is shown with the bracketed town after it, without changing
                    // DireccionDomSocCentro on the caller's DTO.
                    var direccionCentro = datos.ClausulasContrato.DireccionDomSocCentro.Safe() + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                    fields.SetField("Texto88", direccionCentro);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_MenoresJovenesCentrosMenosres)
                {
                    fields.SetField("BOTON_CLA1", "87"); fields.SetField("NUMPAGINA_20", "4");
                    fields.SetField("TEXTOCasilla de verificación91", "Sí");
                    fields.SetField("BOTON_TPCON20", datos.CodigoContrato.ToString());
                    fields.SetField("Texto91", datos.ClausulasContrato.PuestoTrabajo.Safe());
                    fields.SetField("Texto92", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                    // Same address format as the convicted-workers annex, built in a local so the
                    // DTO stays unchanged.
                    var direccionCentro = datos.ClausulasContrato.DireccionDomSocCentro.Safe() + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                    fields.SetField("Texto94", direccionCentro);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_OtrasSituaciones)
                {
                    // Other situations: BOTON_OTR is set to "2" only for a senior-management
                    // special relationship.
                    fields.SetField("BOTON_CLA1", "88"); fields.SetField("NUMPAGINA_21", "4");
                    fields.SetField("TEXTOCasilla de verificación911", "Sí");

                    if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.PersonaldeAltaDireccion)
                    {
                        fields.SetField("BOTON_OTR", "2");
                    }
                }

                // Written for every modality, outside the modality chain.
                fields.SetField("NUMPAGINA_22", "5");

                // The signature place and date come from the company town and the contract start,
                // or from the current time when there is no start date. The month is the full
                // month name in the current thread culture.
                var fechaFirma = datos.FechaInicioContrato != null ? datos.FechaInicioContrato.Value : DateTime.Now;
                fields.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                fields.SetField("Renglon19", fechaFirma.Day.ToString());
                fields.SetField("Renglon20", fechaFirma.ToString("MMMM"));
                fields.SetField("Renglon21", fechaFirma.Year.ToString());

                // The company signature image is placed on the Firma_af_image field through
                // PdfHelper.AddImage, only when a signature object exists.
                if (datos.FirmaEmpresa != null)
                {
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.FirmaEmpresa.Data);
                }

                // The additional clauses text is written as it is, without Safe().
                fields.SetField("Texto 128", datos.ClausulasAdicionales);

                // The ERE radio is "Sí" or "No" depending on IND_ERE.
                fields.SetField("BOTON_ERE", datos.IND_ERE ? "Sí" : "No");
                // Flattening stays off, so the stamped file keeps its form fields instead of
                // fixing them as page content.
                stamper.FormFlattening = false;

                #endregion
            }

            // The template reader is closed only after the stamper block has finished writing.
            reader.Close();

            // Holds the last imported page, which is passed to AgregarHojasClausulas after the
            // annex.
            PdfImportedPage contrato = null;

            // Second pass: reads the stamped file back so that PdfCopy can take only some of its
            // pages.
            var reader2 = new PdfReader(destinationFile);
            // The output at rutaFichero is created or overwritten. The three using statements
            // dispose the copy, the document and the stream in reverse order.
            using (FileStream fs = new FileStream(rutaFichero, FileMode.Create))
            using (Document document = new Document())
            using (PdfCopy copy = new PdfCopy(document, fs))
            {
                document.Open();

                // Pages 1 to 3 are shared by every temporary contract and are always copied.
                // GetImportedPage counts pages from 1.
                contrato = copy.GetImportedPage(reader2, 1);
                copy.AddPage(contrato);
                contrato = copy.GetImportedPage(reader2, 2);
                copy.AddPage(contrato);
                contrato = copy.GetImportedPage(reader2, 3);
                copy.AddPage(contrato);
                // Default is page 4. If the modality matches none of the branches below, no annex
                // page is copied and contrato still holds page 3.
                var numeroHojaActivada = 4;

                // Exactly one annex page, from 4 to 20, is kept per modality. The branches follow
                // the same modality order as the filling chain above, one page each.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Circunstancias_Produccion)
                {
                    //numero de hoja en el que va a hacer checkbox
                    numeroHojaActivada = 4;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora)
                {
                    numeroHojaActivada = 5;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ExcluidosEmpresasInsercion)
                {

                    numeroHojaActivada = 6;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Jubilacionparcial)
                {
                    numeroHojaActivada = 7;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo)
                {

                    numeroHojaActivada = 8;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_VinculadosProgramasPoliticasActivasEmpleo)
                {
                    numeroHojaActivada = 9;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ProgramasFondosEuropeos)
                {
                    numeroHojaActivada = 10;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Artistas)
                {
                    numeroHojaActivada = 11;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_DeportistasProfesionales)
                {
                    numeroHojaActivada = 12;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_PersonalDocenteInvestigadoresUniversidades)
                {
                    numeroHojaActivada = 13;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ServicioHogarFamiliar)
                {
                    numeroHojaActivada = 14;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_PersonasDiscapacidad)
                {
                    numeroHojaActivada = 15;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_PersonasDiscapacidadCentrosEspeciales)
                {
                    numeroHojaActivada = 16;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Investigadores)
                {
                    numeroHojaActivada = 17;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_TrabajadoresPenados)
                {
                    numeroHojaActivada = 18;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_MenoresJovenesCentrosMenosres)
                {
                    numeroHojaActivada = 19;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_OtrasSituaciones)
                {
                    numeroHojaActivada = 20;

                    contrato = copy.GetImportedPage(reader2, numeroHojaActivada);
                    copy.AddPage(contrato);
                }

                // Clause pages are appended after the annex. The call receives the clause files,
                // the last imported page and the number 21, one past the last annex page.
                AgregarHojasClausulas(ficheroClausulas, contrato, copy, 21);

                // The copy also declares PDF 1.7, matching the stamped file.
                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                // Releases the data PdfCopy holds for reader2 before the document is closed.
                copy.FreeReader(reader2);
                // The document is closed inside the using block, so the output is finished before
                // the stream is disposed.
                document.Close();

            }

            // reader2 is closed before the stamped temporary file is deleted.
            reader2.Close();
            PdfHelper.DeleteFile(destinationFile);

            // Each clause file is deleted after the final copy; a null list skips this loop.
            if (ficheroClausulas != null)
            {
                foreach (string file in ficheroClausulas) // Borra clausulas tram.
                {
                    PdfHelper.DeleteFile(file);
                }
            }
            // Every run that gets this far returns true. Errors earlier in the method come out as
            // exceptions, not as a false result.
            return true;
        }

        #endregion
    }
}
