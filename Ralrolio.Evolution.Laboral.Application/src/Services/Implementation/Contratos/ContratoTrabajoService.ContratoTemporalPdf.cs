/*
 * Fills the temporary employment contract PDF template from a ContratoTrabajoDto and writes a
 * trimmed copy of it to the requested path. ContratoTemporalPdf first extracts the embedded
 * template to a temp file. It then stamps the shared company, worker, job, working-day and pay
 * fields, and branches on ModalidadContrato to fill the fields of exactly one clause page. The
 * stamped result goes to a second temp file, which is reopened and passed through PdfCopy so that
 * only the cover pages, the chosen clause page and the signature page reach rutaFichero. The
 * stamper must be disposed before its reader is closed and before that temp file is reopened. The
 * method also writes back into datos.ClausulasContrato, so the caller sees changed values
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency,
        IDbContextScoped
    {
        /// <summary>
        /// Fills the temporary-contract template and writes the assembled result to rutaFichero. It
        /// needs FechaInicioContrato, FechaNacimiento and Regimen to be set, because they are read
        /// without a null check. A filled copy goes to a temp file first, and afterwards only the
        /// pages for this contract type are copied out of it. It returns true whenever it finishes,
        /// and any failure along the way surfaces as an exception.
        /// </summary>
        private bool ContratoTemporalPdf(ContratoTrabajoDto datos, string rutaFichero,
            TipoComunicacionContratoEnum tipoComunicacion)
        {
            // Gets the worker's age in whole years by turning the day span into a date counted
            // from year 1 and subtracting 1. For example, someone born 10/03/1970 who starts on
            // 09/03/2023 has a span that lands in year 53, which gives 52; one day later it lands
            // in year 54, which gives 53. This throws if FechaNacimiento is later than
            // FechaInicioContrato, because negative ticks cannot build a DateTime.
            var years = new DateTime((datos.FechaInicioContrato.Value - datos.FechaNacimiento.Value).Ticks).Year - 1;

            // The template is an embedded resource. It is extracted to a temp file because
            // PdfReader is given a file path here.
            var nombreModelo = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports",
                "Modelo_Contrato_Temporal.pdf");
            // The time stamp uses "hh", the 12-hour clock, with no AM/PM marker. Two runs twelve
            // hours apart within the same second would get the same name, and FileMode.Create
            // would overwrite the earlier file.
            var nombreTemporal =
                PdfHelper.GetTempFilePath("Contrato" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static iTextSharp switch, so it stays on for every later PdfReader in the
            // process. It lets the template open even when its permissions would block form
            // filling.
            PdfReader.AllowOpenWithFullPermissions = true;
            // This reader over the extracted template is not in a using block. It is closed
            // explicitly after the stamper block ends, because the stamper keeps pulling content
            // from it until the stamper is disposed.
            var readerModelo = new PdfReader(nombreModelo);
            // The stamper owns the FileStream and closes it when it is disposed. The temp file has
            // to be complete before it is reopened for the page copy below.
            using (var stamper = new PdfStamper(readerModelo, new FileStream(nombreTemporal, FileMode.Create)))
            {
                // Marks the stamped temp file as PDF 1.7. The copy step later sets the same
                // version on the final output, so both files declare the same version.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                // Every value below goes through this AcroFields instance. In iTextSharp, SetField
                // returns false rather than throwing when the template has no field with that
                // name. The return values are ignored here, so a misspelt field name only shows up
                // as a blank box in the output.
                var formEmplazamiento = stamper.AcroFields;

                // The heading field is filled only for these two communication types. For any
                // other type it keeps whatever the template has.
                if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    // The same heading field receives a different literal in each of the two
                    // branches, so its printed text tells the two communication types apart.
                    formEmplazamiento.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");
                    // The label for "no legal representative" is printed only when a signature was
                    // requested and no text was given. Otherwise the given text is printed, cut to
                    // 90 characters, and may be empty.
                    if (datos.FirmaCopiaBasica.HasValue &&
                        datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.Firma &&
                        string.IsNullOrEmpty(datos.TextoCopiaBasica))
                    {
                        // The text comes from the resource label NoExisteRepresentanteLegal
                        // through ResourceProviderFactory, not from datos. It replaces any value
                        // the caller supplied only in the case described above.
                        formEmplazamiento.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    }
                    else
                        formEmplazamiento.SetField("RepresentanteLegal",
                            datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.Precontrato)
                {
                    // Only the heading is set for a pre-contract. RepresentanteLegal is not
                    // written in this branch, so it keeps whatever the template holds.
                    formEmplazamiento.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                // The company identifier is printed for every communication type. Like most string
                // values here, it is passed through Safe() before being handed to SetField.
                formEmplazamiento.SetField("ID_EMPR", datos.CifNif.Safe());

                // Texto4 to Texto6 hold the company representative's name, NIF and position, in
                // that order.
                formEmplazamiento.SetField("Texto4", datos.NombreRepresentanteEmpresa.Safe());
                formEmplazamiento.SetField("Texto5", datos.NifRepresentanteEmpresa.Safe());
                formEmplazamiento.SetField("Texto6", datos.CargoRepresentanteEmpresa.Safe());

                // Texto7 and Texto8 take the company's legal name and registered address exactly
                // as stored, with no length cut.
                formEmplazamiento.SetField("Texto7", datos.RazonSocialEmpresa.Safe());
                formEmplazamiento.SetField("Texto8", datos.DomicilioSocialEmpresa.Safe());
                // The country name and code are blank together when PaisEmpresa is null. The same
                // null guard pattern repeats for every related entity below.
                formEmplazamiento.SetField("Texto9", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
                // The country Codigo is turned into text with ToString, while the town Codigo on
                // the next pair is used directly. That means the town code is already
                // string-typed.
                formEmplazamiento.SetField("Texto10",
                    datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
                // The company town appears here and again later as the place of signing in
                // Renglon18.
                formEmplazamiento.SetField("Texto13", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                formEmplazamiento.SetField("Texto14",
                    datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo : string.Empty);
                // The postcode is printed as a separate field and is not combined with the town.
                formEmplazamiento.SetField("Texto19", datos.CodigoPostalEmpresa.Safe());

                // Ccc
                formEmplazamiento.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // The account code is split by position into a 2-character province, a 7-character
                // number and a 2-character check part. For example, "28123456789" gives "28",
                // "1234567" and "89". A shorter value yields shorter or empty parts instead of
                // throwing.
                formEmplazamiento.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                formEmplazamiento.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                // Any characters after the eleventh are not printed by any of the three parts.
                formEmplazamiento.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));

                // ActividadEconomica is printed through its own ToString, so the exact text
                // depends on that type's ToString implementation.
                formEmplazamiento.SetField("Texto3331", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
                // Texto3441 is always set to an empty string, which clears any default text the
                // template may carry in that field.
                formEmplazamiento.SetField("Texto3441", string.Empty);
                // The work-centre country and municipality use the same name-and-code pairing as
                // the company address. Each pair is blank when its entity is null.
                formEmplazamiento.SetField("DEN_PAISCT",
                    datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                // As with the company country, the work-centre country code goes through ToString.
                formEmplazamiento.SetField("COD_PAISCT",
                    datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                // This town name is also appended in parentheses to the centre address further
                // down.
                formEmplazamiento.SetField("DEN_MUNCT",
                    datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                // The municipality code is passed through Safe() here, unlike the company town
                // code, which is used as it is.
                formEmplazamiento.SetField("COD_MUNCT",
                    datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);

                // The three name parts are always joined with single spaces, whatever their
                // content. An empty second surname therefore still leaves a trailing space in the
                // printed name.
                formEmplazamiento.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() +
                                                               " " + datos.SegundoApellido.Safe());
                // Worker identity fields are left blank on the basic copy and on the older
                // registration system.
                if (tipoComunicacion != TipoComunicacionContratoEnum.Anterior_sistema_registro &&
                    tipoComunicacion != TipoComunicacionContratoEnum.CopiaBasica)
                {
                    // Pads the NIF/NIE on the left to 9 characters, so "1234567Z" becomes
                    // "01234567Z". A value already 9 characters or longer stays as it is.
                    formEmplazamiento.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                    // FechaNacimiento.Value throws if the birth date is missing, although line 30
                    // would already have thrown first.
                    formEmplazamiento.SetField("FX_NAC_TRA", datos.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                    // The social security number is split into 2, 8 and 2 characters. For example,
                    // "281234567890" gives "28", "12345678" and "90".
                    formEmplazamiento.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                    formEmplazamiento.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                    // Any characters after the twelfth are not printed by any of the three parts.
                    formEmplazamiento.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));

                    // The level of education shows its display text from GetTranslatedValue(false)
                    // in DEN_NVFOR and its integer enum value in COD_NVFOR. Both come from the
                    // same NivelFormativo and are blank together when it has no value.
                    formEmplazamiento.SetField("DEN_NVFOR",
                        datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty);
                    // The code is the underlying integer of the enum member, so renumbering
                    // NivelFormativo changes what is printed.
                    formEmplazamiento.SetField("COD_NVFOR",
                        datos.NivelFormativo.HasValue ? ((int) datos.NivelFormativo.Value).ToString() : string.Empty);
                    // The nationality and residence fields share the outer guard, so they are left
                    // blank on the basic copy and on the older registration system.
                    formEmplazamiento.SetField("DEN_NACTRA",
                        datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                    formEmplazamiento.SetField("COD_NACTRA",
                        datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                    // Residence town and country follow the same null-guarded name and code
                    // pattern as the company address.
                    formEmplazamiento.SetField("DEN_MUNDO",
                        datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                    formEmplazamiento.SetField("COD_MUNDO",
                        datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                    // The residence country code goes through ToString, like the other country
                    // codes in this method.
                    formEmplazamiento.SetField("DEN_PAISDO",
                        datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                    formEmplazamiento.SetField("COD_PAISDO",
                        datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);
                }

                //Seccion 2.

                formEmplazamiento.SetField("Texto67", datos.NombreRepresentanteTrabajador.Safe());
                // The worker representative's three fields sit outside the communication-type
                // guard, so they are filled for every type, including the basic copy.
                formEmplazamiento.SetField("Texto6851", datos.NifRepresentanteTrabajador.Safe());
                // Position of the worker representative. The name goes in Texto67 just above.
                formEmplazamiento.SetField("Texto69", datos.CargoRepresentanteTrabajador.Safe());

                // ClausulasContrato is read here without a null check, and it is read the same way
                // throughout the rest of the method. A null value throws a NullReferenceException
                // inside the stamper block.
                formEmplazamiento.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
                // The category description is blank when no Categoria is set. The same Categoria
                // is printed again on the group-contract clause pages.
                formEmplazamiento.SetField("Texto21",
                    datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                // Category functions run across two fields. The first 14 characters go in Texto22
                // and the rest goes in the continuation field at line 139. The two together always
                // hold the whole text.
                formEmplazamiento.SetField("Texto22",
                    datos.ClausulasContrato.FuncionesCategoria != null
                        ? datos.ClausulasContrato.FuncionesCategoria.Length <= 14
                            ? datos.ClausulasContrato.FuncionesCategoria
                            : datos.ClausulasContrato.FuncionesCategoria.Substring(0, 14)
                        : string.Empty);
                // Substring(14) takes everything from the fifteenth character onwards with no
                // upper limit. A 40-character text therefore puts 14 characters in Texto22 and the
                // remaining 26 here.
                formEmplazamiento.SetField("Texto2255555555",
                    datos.ClausulasContrato.FuncionesCategoria != null
                        ? datos.ClausulasContrato.FuncionesCategoria.Length > 14
                            ? datos.ClausulasContrato.FuncionesCategoria.Substring(14)
                            : string.Empty
                        : string.Empty);

                // Same 54-character split as the functions text above. The centre address gets the
                // town in parentheses when there is one. A null DireccionDomSocCentro concatenates
                // as empty.
                var domicilioyPoblacion = (datos.ClausulasContrato.DireccionDomSocCentro +
                                           (datos.PoblacionCentroTrabajo != null
                                               ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")"
                                               : string.Empty));
                // For example, a 60-character combined address puts its first 54 characters in
                // Texto23 and the last 6 in Texto24. A 30-character one fits entirely in Texto23
                // and leaves Texto24 empty.
                formEmplazamiento.SetField("Texto23",
                    domicilioyPoblacion.Length <= 54 ? domicilioyPoblacion : domicilioyPoblacion.Substring(0, 54));
                // The town suffix begins with two spaces and an opening parenthesis, so those
                // characters count toward the 54-character limit.
                formEmplazamiento.SetField("Texto24",
                    domicilioyPoblacion.Length > 54 ? domicilioyPoblacion.Substring(54) : string.Empty);
                // For this contract type a non-empty work-site address replaces the centre address
                // in both fields. So this block has to run after the generic one.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio && datos.ModalidadContrato.HasValue &&
                    !string.IsNullOrEmpty(datos.ClausulasContrato.DireccionObra))
                {
                    // Unlike the centre address, the work-site address gets no town suffix.
                    formEmplazamiento.SetField("Texto23",
                        datos.ClausulasContrato.DireccionObra.Safe().Length <= 54
                            ? datos.ClausulasContrato.DireccionObra.Safe()
                            : datos.ClausulasContrato.DireccionObra.Safe().Substring(0, 54));
                    // Because SetField replaces the value, the centre address written just above
                    // disappears completely from both fields in this case.
                    formEmplazamiento.SetField("Texto24",
                        datos.ClausulasContrato.DireccionObra.Safe().Length > 54
                            ? datos.ClausulasContrato.DireccionObra.Safe().Substring(54)
                            : string.Empty);
                }


                // The remote-work flag is passed as text straight into a field whose name marks it
                // as a check box, so the stored string has to match the value the template's box
                // expects.
                formEmplazamiento.SetField("TEXTOCasilla de verificación25", datos.ClausulasContrato.ADistancia.Safe());
                // The remote-work address is printed whether or not the remote-work flag is set.
                formEmplazamiento.SetField("Texto26", datos.ClausulasContrato.DomicilioADistancia.Safe());

                // The raw JornadaDeTrabajo string goes into the working-day button. The same
                // string then decides which hour fields are filled below and the C or P choices in
                // the clause branches.
                formEmplazamiento.SetField("BOTON_TIPOJORNADA",
                    datos.ClausulasContrato.JornadaDeTrabajo.Safe());
                // JornadaDeTrabajo "1" fills the full-time hour fields and "2" fills the part-time
                // ones. Any other value leaves both blank. Both use the JornadaTiempoParcial
                // values, and a zero minute count prints as "00".
                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                {
                    // The hours are printed as a plain number, and only the minutes get the "00"
                    // fallback. For example, 8 hours and 0 minutes prints "8" and "00", 7 hours
                    // and 30 minutes prints "7" and "30", and 5 minutes prints "5" rather than
                    // "05".
                    formEmplazamiento.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());
                    formEmplazamiento.SetField("MM_COMPLETA",
                        datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    // The start and end times of the working day are only printed for full time.
                    // Part time uses the distribution text instead.
                    formEmplazamiento.SetField("INI_JORN_COMPLETA",
                        datos.ClausulasContrato.InicioJornadaCompleta.Safe());
                    formEmplazamiento.SetField("FIN_JORN_COMPLETA", datos.ClausulasContrato.FinjornadaCompleta.Safe());
                }
                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                {
                    // Part-time hours go to their own fields, so the full-time hour fields stay
                    // untouched by this branch.
                    formEmplazamiento.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                    formEmplazamiento.SetField("MM_PARCIAL",
                        datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    // TipoJornada is passed without Safe(), unlike the values around it.
                    formEmplazamiento.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada);
                    // The distribution of the working day and the complementary-hours choice are
                    // only printed for part time.
                    formEmplazamiento.SetField("DIST_JORN_PARCIAL",
                        datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                    formEmplazamiento.SetField("BOTON_JORN_PARCIALHC",
                        datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
                }

                // In .NET custom formats the slash is the current culture's date separator. Under
                // a culture whose separator is not a slash, both this date and FX_TERMINO print
                // with that culture's separator. Day and month are padded to two digits and the
                // year to four.
                formEmplazamiento.SetField("FX_INICIO",
                    datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                // For this type a missing end date prints the translated "end of work" label
                // instead of a blank.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio && datos.ModalidadContrato.HasValue)
                {
                    // The end-of-work label is read through ResourceProviderFactory at run time,
                    // so its wording depends on the available resource labels.
                    formEmplazamiento.SetField("FX_TERMINO",
                        datos.FechaFinContrato.HasValue
                            ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy")
                            : ResourceProviderFactory.TranslateLabel("FinDeObra").Safe());
                }
                else
                {
                    // Every other contract type, including a null ModalidadContrato, prints an
                    // empty end date when none is set.
                    formEmplazamiento.SetField("FX_TERMINO",
                        datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                }
                // The " día/s" suffix is added only when the day count is non-empty. So "15"
                // prints as "15 día/s" and an empty value prints nothing. The sustitución clause
                // page repeats this logic in Texto47.
                formEmplazamiento.SetField("Texto39",
                    datos.ClausulasContrato.DiasPeriodoPrueba.Safe()+ (!string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba)? " día/s" : string.Empty));

                // This overwrites the record's RetribucionTotal with the convention label. The
                // caller's data is changed, and the stored pay text is never printed.
                datos.ClausulasContrato.RetribucionTotal = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                // The value printed here is always the label assigned on the line above, whatever
                // RetribucionTotal held before the call.
                formEmplazamiento.SetField("Texto42", datos.ClausulasContrato.RetribucionTotal.Safe());

              

                // The pay type is printed as stored, separately from the pay amount text.
                formEmplazamiento.SetField("Texto43", datos.ClausulasContrato.TipoRetribucionTotal.Safe());
                // Pay items and the distributed extra payments share one field, joined by a single
                // space that is present even when one side is empty.
                formEmplazamiento.SetField("Texto44",
                    datos.ClausulasContrato.ConceptosSalariales.Safe() + " " +
                    datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());
                // The holiday entitlement is printed as stored text, with no unit added, unlike
                // the trial period.
                formEmplazamiento.SetField("Texto45", datos.ClausulasContrato.DiasVacacionesAnuales.Safe());

                // The collective agreement description is also printed on some clause pages, in
                // Texto123698 and Texto57, for their own types.
                formEmplazamiento.SetField("Texto58",
                    datos.ClausulasContrato.ConvenioColectivo != null
                        ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe()
                        : string.Empty);
                // The public employment service text is printed for every type. The relief branch
                // adds its own per-worker service fields.
                formEmplazamiento.SetField("Texto46", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                //Seccion 3
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio && datos.ModalidadContrato.HasValue)
                {
                    // Every type branch below sets BOTON_CLA1, gives its own clause page the page
                    // number 4, and ticks that page's check box. The page filled here must be the
                    // same one the copy step below picks for this type.
                    formEmplazamiento.SetField("BOTON_CLA1", "71");
                    // The clause page's number field is set to "4" because, after the copy step,
                    // the chosen clause page becomes the fourth page of the output. Three cover
                    // pages come first, and the signature page, numbered "5", comes last.
                    formEmplazamiento.SetField("NUMPAGINA_4", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación48", "Sí");
                    // Each type writes the contract code into its own BOTON_TPCON field, whose
                    // numbering does not follow the page numbers.
                    formEmplazamiento.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                    // Only the work-and-service type prints the name of the work. The work address
                    // was already handled in the address block above.
                    formEmplazamiento.SetField("Texto49", datos.ClausulasContrato.NombreObra.Safe());
                    // BOTON_PAE1 is shared by several clause pages. Each type that sets it writes
                    // its own value when the activation-programme flag is true and clears it
                    // otherwise. The older-worker, first-job, training-and-apprenticeship,
                    // activation-programme and two group types do not write it at all.
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "4" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contratos_formacion_en_alternancia && datos.ModalidadContrato.HasValue)
                {
                    // This type, Contratos_formacion_en_alternancia, is a different enum member
                    // from Contratos_de_formacion_en_alternancia further down. They fill different
                    // pages, 5 and 14, so the two names must not be mixed up.
                    formEmplazamiento.SetField("BOTON_CLA1", "72");
                    formEmplazamiento.SetField("NUMPAGINA_5", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación51", "Sí");
                    // This page's contract-code field is BOTON_TPCON1, not a number matching the
                    // page.
                    formEmplazamiento.SetField("BOTON_TPCON1", datos.CodigoContrato.ToString());
                    // The activation-programme value for this type is "3".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "3" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contratos_de_formacion_profesional && datos.ModalidadContrato.HasValue)
                {
                    // This type also prints details of a relieved or substituted worker, taken
                    // from the same name fields that the relief and training-and-apprenticeship
                    // types use.
                    formEmplazamiento.SetField("BOTON_CLA1", "73");
                    formEmplazamiento.SetField("NUMPAGINA_6", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación555", "Sí");
                    formEmplazamiento.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());
                    // The relieved worker's full name is joined with single spaces, the same way
                    // as the main worker's name.
                    formEmplazamiento.SetField("Texto56",
                        datos.NombreTrabajadorRelevado.Safe() + " " +
                        datos.PrimerApellidoTrabajadorRelevado.Safe() + " " +
                        datos.SegundoApellidoTrabajadorRelevado.Safe());
                    // The substituted worker's NIF/NIE is printed without the left padding used
                    // for the main worker.
                    formEmplazamiento.SetField("Texto41", datos.ClausulasContrato.NifNieTrabajadorSustituido.Safe());
                    // The cause of interim employment is printed as the integer value of the enum,
                    // or blank when none is set.
                    formEmplazamiento.SetField("BOTON_INT1",
                        datos.CausaInterinidad.HasValue ? ((int) datos.CausaInterinidad.Value).ToString() : string.Empty);
                    // The activation-programme value for this type is "5".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "5" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_exclusion_social && datos.ModalidadContrato.HasValue)
                {
                    // The exclusion branch fills the working-day check boxes, the modality code,
                    // the situation code and the bonus group fields from
                    // TipoExclusionSocialVictimas.
                    formEmplazamiento.SetField("BOTON_CLA1", "75");
                    formEmplazamiento.SetField("NUMPAGINA_7", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación64", "Sí");
                    // The contract code goes in BOTON_TPCON8, while the exclusion modality code
                    // goes separately in BOTON_MODAL8 below.
                    formEmplazamiento.SetField("BOTON_TPCON8", datos.CodigoContrato.ToString());
                    // A code of 990 gets a "C" suffix for full time or "P" for part time, so 990
                    // prints as "990C" or "990P". Other codes print as plain numbers. If the
                    // working day is neither "1" nor "2", BOTON_MODAL8 stays blank.
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        // Only one of the two working-day check boxes is ticked, matching the
                        // JornadaDeTrabajo value.
                        formEmplazamiento.SetField("TEXTO Casilla de verificación 480", "Sí");
                        formEmplazamiento.SetField("BOTON_MODAL8",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "C"
                                : datos.ModalidadContratoExclusionSocial.HasValue
                                    ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                                    : string.Empty);
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        // Part time ticks the second box, and the 990 code gets the "P" suffix
                        // instead of "C".
                        formEmplazamiento.SetField("TEXTO Casilla de verificación 481", "Sí");
                        formEmplazamiento.SetField("BOTON_MODAL8",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "P"
                                : datos.ModalidadContratoExclusionSocial.HasValue
                                    ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                                    : string.Empty);
                    }

                    // Several BOTON_BON1 checks follow, and a later match overwrites an earlier
                    // one. Each situation value belongs to only one list, so at most one of them
                    // applies.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                        (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.PerceptorRMI ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.OtraAyudaDeGarantiaDeIngresos ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.FamiliaNumerosaSinPrestaciones ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Atendidos___Centros_Servicios_Sociales ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Internos_Centros_Penitenciarios ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.INMIGRANTE_CON_PROTECCION_INTERNACIONAL_O_ASILO ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.PARADO_LARGA_DURACION_24_MESES ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Drogodependientes_En_Rehabilitacion ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Inmigrantes_5_ANOSHA))
                    {
                        // The first group of situations gives bonus group "1". No victim code is
                        // written for this group.
                        formEmplazamiento.SetField("BOTON_BON1", "1");
                    }

                    // BOTON_EXCL always carries the situation's integer value, even when the
                    // situation falls in none of the bonus groups. In that case BOTON_BON1 keeps
                    // its template value.
                    formEmplazamiento.SetField("BOTON_EXCL",
                        datos.ClausulasContrato.TipoExclusionSocialVictimas != null
                            ? ((int) datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString()
                            : string.Empty);
                    // Defaults to "2" whenever the situation is anything other than
                    // Inmigrantes_5_ANOSHA, and that includes when no situation is set.
                    formEmplazamiento.SetField("BOTON_INS",
                        datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                        datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                        TiposituacionExclusionSocialEnum.Inmigrantes_5_ANOSHA ? "1" : "2");
                    // The victim group gives bonus group "2" and also sets BOTON_VICT. Both inner
                    // checks below test the same four values, so every situation in this group
                    // gets exactly one victim code.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                        (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Violencia_de_genero_mas_24_meses ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.BONIFICACION_VICTIMA_TRATA_O_VIOLENCIA_DE_GENERO ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Victima_del_terrorismo_24_meses ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.TIPOD_24))
                    {
                        formEmplazamiento.SetField("BOTON_BON1", "2");
                        // The victim code depends on which group the victim situation falls in:
                        // the terrorism ones get "060" and the gender-violence ones get "041".
                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                            TiposituacionExclusionSocialEnum.Victima_del_terrorismo_24_meses ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                            TiposituacionExclusionSocialEnum.TIPOD_24)
                            formEmplazamiento.SetField("BOTON_VICT", "060");
                        // The gender-violence half of the group is checked separately, and its
                        // "041" code never overlaps with the "060" code above.
                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                            TiposituacionExclusionSocialEnum.Violencia_de_genero_mas_24_meses ||
                            datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                            TiposituacionExclusionSocialEnum.BONIFICACION_VICTIMA_TRATA_O_VIOLENCIA_DE_GENERO)
                            formEmplazamiento.SetField("BOTON_VICT", "041");
                    }

                    // Social-services and single-parent situations give bonus group "3", with no
                    // victim code.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                        (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Atendidos___Centros_Servicios_Sociales_24_meses ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Familia_monoparental_24_meses)) formEmplazamiento.SetField("BOTON_BON1", "3");

                    // The domestic-violence situations give bonus group "4", again with no victim
                    // code.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                        (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Victima_de_violencia_doméstica_24_meses ||
                         datos.ClausulasContrato.TipoExclusionSocialVictimas.Value ==
                         TiposituacionExclusionSocialEnum.Varon_Victima_de_violencia_doméstica_y_Trata_con_fines_de_explotación_sexual))
                        formEmplazamiento.SetField("BOTON_BON1", "4");

                    // The activation-programme value for this type is "9".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "9" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_de_prácticas_profesionales_no_laborales && datos.ModalidadContrato.HasValue)
                {
                    // Contrato_de_prácticas_profesionales_no_laborales is a different enum member
                    // from Practicas_profesionales_no_laborales further down. They fill pages 8
                    // and 16.
                    formEmplazamiento.SetField("BOTON_CLA1", "76");
                    formEmplazamiento.SetField("NUMPAGINA_8", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación65", "Sí");
                    // The contract code goes in BOTON_TPCON9. The modality code below uses the
                    // same 990 C/P rule as the exclusion type.
                    formEmplazamiento.SetField("BOTON_TPCON9", datos.CodigoContrato.ToString());
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        // The full-time check box for this page is TEXTOCasilla de verificación66,
                        // and the part-time one is the similarly named 661.
                        formEmplazamiento.SetField("TEXTOCasilla de verificación66", "Sí");
                        formEmplazamiento.SetField("BOTON_MODAL9",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "C"
                                : datos.ModalidadContratoExclusionSocial.HasValue
                                    ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                                    : string.Empty);
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        formEmplazamiento.SetField("TEXTOCasilla de verificación661", "Sí");
                        // For part time, 990 prints as "990P". Any other modality value prints as
                        // its plain number, and no value prints blank.
                        formEmplazamiento.SetField("BOTON_MODAL9",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "P"
                                : datos.ModalidadContratoExclusionSocial.HasValue
                                    ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                                    : string.Empty);
                    }

                    // BOTON_EX44 takes the situation's integer value from the same
                    // TipoExclusionSocialVictimas used by the exclusion type, but with no bonus
                    // grouping.
                    formEmplazamiento.SetField("BOTON_EX44",
                        datos.ClausulasContrato.TipoExclusionSocialVictimas != null
                            ? ((int) datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString()
                            : string.Empty);
                    // The activation-programme value for this type is "11".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "11" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_mayores_52_anos && datos.ModalidadContrato.HasValue)
                {
                    // The older-worker type fills only the code and the age-dependent BOTON_MAY
                    // field, plus its page markers.
                    formEmplazamiento.SetField("BOTON_CLA1", "77");
                    formEmplazamiento.SetField("NUMPAGINA_9", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación69", "Sí");
                    // Unlike most types, this page's contract-code field takes the integer of
                    // ModalidadContratoExclusionSocial instead of CodigoContrato, and it is blank
                    // when that value is missing.
                    formEmplazamiento.SetField("BOTON_TPCON10",
                        datos.ModalidadContratoExclusionSocial.HasValue
                            ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                            : string.Empty);
                    // BOTON_MAY needs an age of at least 53 by the calculation at line 30, because
                    // the test is "> 52". It also needs the worker not to be unemployed. The check
                    // that follows replaces "002" with "001" for the agrarian regime under the
                    // same conditions.
                    formEmplazamiento.SetField("BOTON_MAY",
                        years > 52 &&
                        datos.ClausulasContrato.SituacionDesempleado.HasValue &&
                        datos.ClausulasContrato.SituacionDesempleado.Value ==
                        TipoSituacionDesempleoContratacion.No_Desempleado
                            ? "002"
                            : string.Empty);
                    // Regimen.Value throws if Regimen is null, although line 79 already reads
                    // Regimen without a check.
                    if (years > 52 && datos.ClausulasContrato.SituacionDesempleado.HasValue &&
                        datos.ClausulasContrato.SituacionDesempleado.Value ==
                        TipoSituacionDesempleoContratacion.No_Desempleado && datos.Regimen.Value ==
                        RegimenEnum.Agrario) formEmplazamiento.SetField("BOTON_MAY", "001");
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_formacion_primer_empleo_jovenes_desempleados && datos.ModalidadContrato.HasValue)
                {
                    // The first-job type fills the contract code and a reduction percentage on its
                    // clause page.
                    formEmplazamiento.SetField("BOTON_CLA1", "78");
                    formEmplazamiento.SetField("NUMPAGINA_10", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación6911", "Sí");
                    formEmplazamiento.SetField("BOTON_TPCON11", datos.CodigoContrato.ToString());
                    // PorcentajeReduccionCuotas is printed with a plain ToString, so its format
                    // follows that type's default for the current culture.
                    formEmplazamiento.SetField("POR_JUB", datos.PorcentajeReduccionCuotas.ToString());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo && datos.ModalidadContrato.HasValue)
                {
                    // The relief type prints the relieved worker's kind, employment-office data
                    // and the substituted worker's details.
                    formEmplazamiento.SetField("BOTON_CLA1", "79");
                    formEmplazamiento.SetField("NUMPAGINA_11", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación72", "Sí");
                    // The contract code goes in BOTON_TPCON12 for this page.
                    formEmplazamiento.SetField("BOTON_TPCON12", datos.CodigoContrato.ToString());
                    // Which employment-office fields apply depends on the kind of relieved worker.
                    // Job seekers fill Texto7450, and every other kind fills the fixed-term
                    // contract fields.
                    if (datos.TipoTrabajadorRelevado.HasValue)
                    {
                        // BOTON_REL2 takes the integer value of the relieved worker's kind.
                        // Because this sits inside the HasValue check, it is never blank here.
                        formEmplazamiento.SetField("BOTON_REL2",
                            datos.TipoTrabajadorRelevado.HasValue
                                ? ((int) datos.TipoTrabajadorRelevado.Value).ToString()
                                : string.Empty);
                        // Only the job-seeker kind uses the demandante office field. Every other
                        // kind uses the three fixed-term contract fields, and the untaken side is
                        // not written.
                        if (datos.TipoTrabajadorRelevado.Value == TipoTrabajadorRelevadoEnum.TipoTrabajadorEnum_Demandante)
                        {
                            formEmplazamiento.SetField("Texto7450",
                                datos.ClausulasContrato.ServicioPublicoEmpleoDemandante.Safe());
                        }
                        else
                        {
                            // The fixed-term contract's office, number and date are all printed as
                            // stored text, with no date formatting.
                            formEmplazamiento.SetField("Texto7560",
                                datos.ClausulasContrato.ServicioPublicoEmpleoContratoDuracionDeterminada.Safe());
                            formEmplazamiento.SetField("Texto7690",
                                datos.ClausulasContrato.NumeroContratoDuracionDeterminada.Safe());
                            formEmplazamiento.SetField("Texto775550",
                                datos.ClausulasContrato.FechaContratoDuracionDeterminada.Safe());
                        }

                        // This check box is ticked only when a relieved worker kind is set. The
                        // one after the block is ticked for every relief contract.
                        formEmplazamiento.SetField("TEXTOCasilla de verificación723",
                            "Sí");
                    }

                    // This check box is ticked unconditionally for the relief type.
                    formEmplazamiento.SetField("TEXTOCasilla de verificación726", "Sí");
                    // The relieved worker's name uses the same three name fields as the other
                    // relief-related types.
                    formEmplazamiento.SetField("NOM_TRAR",
                      
                        datos.NombreTrabajadorRelevado.Safe() + " " +
                        datos.PrimerApellidoTrabajadorRelevado.Safe() + " " +
                        datos.SegundoApellidoTrabajadorRelevado.Safe());
                    // The substituted worker's birth date is a stored string and is printed as it
                    // is, not reformatted like the main worker's date.
                    formEmplazamiento.SetField("Texto79",
                        datos.ClausulasContrato.FechaNacimientoTrabajadorSustituido.Safe());
                    // Workplace address, position and category of the substituted worker follow in
                    // Texto80, Texto8000 and Texto81.
                    formEmplazamiento.SetField("Texto80",
                        datos.ClausulasContrato.DireccionCentroTrabajadorSustituido.Safe());
                    formEmplazamiento.SetField("Texto8000",
                        datos.ClausulasContrato.PuestoTrabajoTrabajadorSustituido.Safe());
                    formEmplazamiento.SetField("Texto81",
                        datos.ClausulasContrato.CategoriaTrabajadorSustituido.Safe());
                    // The substituted worker's reduction of working hours is printed as stored
                    // text.
                    formEmplazamiento.SetField("Texto82",
                        datos.ClausulasContrato.ReduccionJornadaTrabajadorSustituido.Safe());
                    // The start and leave dates of the substituted worker are stored strings,
                    // printed without formatting.
                    formEmplazamiento.SetField("Texto87", datos.ClausulasContrato.FechaAltaTrabajadorSustituido.Safe());
                    formEmplazamiento.SetField("Texto83", datos.ClausulasContrato.FechaBajaTrabajadorSustituido.Safe());
                    // The substituted worker's contract registration data uses Texto84 to Texto86.
                    formEmplazamiento.SetField("Texto84",
                        datos.ClausulasContrato.ServicioPublicoEmpleoTrabajadorSustituido.Safe());
                    formEmplazamiento.SetField("Texto85",
                        datos.ClausulasContrato.NumeroContratoTrabajadorSustituido.Safe());
                    formEmplazamiento.SetField("Texto86",
                        datos.ClausulasContrato.FechaRegistroContratoTrabajadorSustituido.Safe());
                    // The activation-programme value for this type is "13".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "13" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_para_la_formación_y_el_aprendizaje && datos.ModalidadContrato.HasValue)
                {
                    // The training-and-apprenticeship type fills the code fields, the
                    // employment-programme options and the relieved worker's details, and does not
                    // touch BOTON_PAE1.
                    formEmplazamiento.SetField("BOTON_CLA1", "81");
                    formEmplazamiento.SetField("NUMPAGINA_12", "4");
                    formEmplazamiento.SetField("Textocasilla de verificación3", "Sí");
                    // Here the working day decides both the C or P suffix and which check box is
                    // ticked. Any value other than "1" or "2" leaves all three fields blank.
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        // Here the code 990 shows up in two fields, with C/P added in both. When
                        // the code is not 990, BOTON_TPCON14 falls back to CodigoContrato.
                        formEmplazamiento.SetField("BOTON_TPCON14",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "C"
                                : datos.CodigoContrato.ToString());
                        // This is the full-time check box for this page. The part-time one is
                        // TEXTOCasilla de verificación285.
                        formEmplazamiento.SetField("TEXTOCasilla de verificación28999",
                            "Sí");
                        formEmplazamiento.SetField("BOTON_MODAL14",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "C"
                                : datos.ModalidadContratoExclusionSocial.HasValue
                                    ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                                    : string.Empty);
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        // For part time, a 990 modality code prints as "990P" in both
                        // BOTON_TPCON14 and BOTON_MODAL14.
                        formEmplazamiento.SetField("BOTON_TPCON14",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "P"
                                : datos.CodigoContrato.ToString());
                        formEmplazamiento.SetField("TEXTOCasilla de verificación285",
                            "Sí");
                        formEmplazamiento.SetField("BOTON_MODAL14",
                            datos.ModalidadContratoExclusionSocial.HasValue &&
                            (int) (datos.ModalidadContratoExclusionSocial.Value) == 990
                                ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString() + "P"
                                : datos.ModalidadContratoExclusionSocial.HasValue
                                    ? ((int) datos.ModalidadContratoExclusionSocial.Value).ToString()
                                    : string.Empty);
                    }

                    // The boolean agrarian employment-programme flag becomes "01" when true and
                    // "02" when false. So this field is always filled for this type.
                    formEmplazamiento.SetField("BOTON_PEMP",
                        datos.ClausulasContrato.TrabajadorAmparoProgramasFomentoEmpleoAgrario ? "01" : "02");
                    // The employment programme code is printed as its integer enum value, or blank
                    // when missing.
                    formEmplazamiento.SetField("BOTON_ISOC",
                        datos.CodigoProgramaEmpleo.HasValue ? ((int) datos.CodigoProgramaEmpleo.Value).ToString() : string.Empty);
                    // The relieved worker's name is reused here from the same name fields as the
                    // relief type.
                    formEmplazamiento.SetField("Texto31",
                        
                        datos.NombreTrabajadorRelevado.Safe() + " " +
                        datos.PrimerApellidoTrabajadorRelevado.Safe() + " " +
                        datos.SegundoApellidoTrabajadorRelevado.Safe());
                    // The substituted worker's NIF/NIE goes in Texto866666 on this page, and in
                    // Texto41 on the vocational-training page.
                    formEmplazamiento.SetField("Texto866666", datos.ClausulasContrato.NifNieTrabajadorSustituido.Safe());
                    // The cause of interim employment is printed again, in BOTON_INT2 on this
                    // page.
                    formEmplazamiento.SetField("BOTON_INT2",
                        datos.CausaInterinidad.HasValue ? ((int) datos.CausaInterinidad.Value).ToString() : string.Empty);
                    // The collective agreement description is repeated on this clause page.
                    formEmplazamiento.SetField("Texto123698",
                        datos.ClausulasContrato.ConvenioColectivo != null
                            ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe()
                            : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_programa_activacion_empleo && datos.ModalidadContrato.HasValue)
                {
                    // The activation-programme type prints the same CodigoContrato under both
                    // working days. Only the ticked check box differs.
                    formEmplazamiento.SetField("BOTON_CLA1", "82");
                    formEmplazamiento.SetField("NUMPAGINA_13", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación4", "Sí");
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        formEmplazamiento.SetField("TEXTOCasilla de verificación12", "Sí");
                        // With any working day other than "1" or "2", neither check box is ticked
                        // and BOTON_TPCON15 stays blank.
                        formEmplazamiento.SetField("BOTON_TPCON15", datos.CodigoContrato.ToString());
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        formEmplazamiento.SetField("TEXTOCasilla de verificación13", "Sí");
                        formEmplazamiento.SetField("BOTON_TPCON15", datos.CodigoContrato.ToString());
                    }

                    // This type records the activation-programme flag as a check box value, "Sí"
                    // or empty, instead of writing BOTON_PAE1.
                    formEmplazamiento.SetField("Casilla de verificación 21 Octubre",
                        (datos.OtrosDatosContratoProgramaActivacionEmpleo ? "Sí" : string.Empty));
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contratos_de_formacion_en_alternancia && datos.ModalidadContrato.HasValue)
                {
                    // This is the second work-training enum member,
                    // Contratos_de_formacion_en_alternancia. It fills page 14.
                    formEmplazamiento.SetField("BOTON_CLA1", "83");
                    formEmplazamiento.SetField("NUMPAGINA_14", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación5", "Sí");
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        // This page's contract-code field gets the literal "TC" or "TP" from the
                        // working day, not the CodigoContrato value.
                        formEmplazamiento.SetField("BOTON_TPCON16", "TC");
                        // The bonus box depends on both the working day and whether any bonuses
                        // exist: S or N followed by C or P. An empty list counts the same as null.
                        if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Count > 0)
                            formEmplazamiento.SetField("BOTON_DISBON", "SC");
                        else
                            formEmplazamiento.SetField("BOTON_DISBON", "NC");
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        // For part time the bonus box becomes "SP" or "NP", depending on whether
                        // the Bonificaciones list holds any entries.
                        formEmplazamiento.SetField("BOTON_TPCON16", "TP");
                        if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Count > 0)
                            formEmplazamiento.SetField("BOTON_DISBON", "SP");
                        else
                            formEmplazamiento.SetField("BOTON_DISBON", "NP");
                    }

                    // Each bonus code is tied to one sex, one age band (under 45 or 45 and over)
                    // and one disability band (below 65 or 65 and over). Any matching case can set
                    // BOTON_DISC1, and if several match, the last one wins.
                    if (datos.Sexo != null)
                    {
                        // Both dates are needed because years, computed at the start from these
                        // two dates, drives the age bands below.
                        if (datos.FechaInicioContrato.HasValue && datos.FechaNacimiento.HasValue)
                        {
                            if (datos.Sexo == TipoSexo.Hombre)
                            {
                                // For example, a man aged 44 with 150 in Bonificaciones and a
                                // disability percentage of 33 gets "70". At 45, the same data
                                // needs 151 to get "71".
                                if (years < 45&&datos.ClausulasContrato.Bonificaciones!=null && 
                                    datos.ClausulasContrato.Bonificaciones.Contains(150) && datos.ClausulasContrato.PorcentajeMinusvalia< 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 70).ToString());
                                if (years >= 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(151) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 71).ToString());
                                // The 65-or-more disability codes for men are 153 for under 45 and
                                // 154 for 45 and over, giving "72" and "73".
                                if (years < 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(153) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 72).ToString());
                                if (years >= 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(154) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 73).ToString());
                            }
                            else if (datos.Sexo == TipoSexo.Mujer)
                            {
                                // For example, a woman aged 50 with 364 in Bonificaciones and a
                                // percentage of 40 gets "75". A woman aged 30 with 152 and 155 and
                                // a percentage of 70 matches only the 155 test, and gets "76".
                                if (years < 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(152) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 74).ToString());
                                if (years >= 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(364) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 75).ToString());
                                if (years < 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(155) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 76).ToString());
                                // Each test requires its own code to be present in Bonificaciones.
                                // A list that holds none of the listed codes leaves BOTON_DISC1 as
                                // in the template.
                                if (years >= 45 &&  datos.ClausulasContrato.Bonificaciones != null &&
                                    datos.ClausulasContrato.Bonificaciones.Contains(365) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    formEmplazamiento.SetField("BOTON_DISC1", ((int) 77).ToString());
                            }
                        }
                    }

                    // The activation-programme value for this type is "17".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "17" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_de_sustitución_por_anticipación_de_la_edad_de_jubilación && datos.ModalidadContrato.HasValue)
                {
                    // The early-retirement substitution type fills the code, its own trial period
                    // field and its agreement field.
                    formEmplazamiento.SetField("BOTON_CLA1", "84");
                    formEmplazamiento.SetField("NUMPAGINA_15", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación6", "Sí");
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        // Full time and part time tick different check boxes, but both write the
                        // same text into BOTON_TPCON17.
                        formEmplazamiento.SetField("TEXTOCasilla de verificación43", "Sí");
                        // Unlike the other types, part time here also gets "C" rather than "P", so
                        // 990 prints as "990C" under both working days.
                        formEmplazamiento.SetField("BOTON_TPCON17",
                            datos.CodigoContrato.ToString() == "990"
                                ? datos.CodigoContrato.ToString() + "C"
                                : datos.CodigoContrato.ToString());
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        formEmplazamiento.SetField("TEXTOCasilla de verificación43968", "Sí");
                        formEmplazamiento.SetField("BOTON_TPCON17",
                            datos.CodigoContrato.ToString() == "990"
                                ? datos.CodigoContrato.ToString() + "C"
                                : datos.CodigoContrato.ToString());
                    }

                    // This repeats the trial period text of Texto39 on this page, with the same "
                    // día/s" rule.
                    formEmplazamiento.SetField("Texto47",
                        !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba)
                            ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s"
                            : string.Empty);
                    // The collective agreement description is repeated on this clause page.
                    formEmplazamiento.SetField("Texto57",
                        datos.ClausulasContrato.ConvenioColectivo != null
                            ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe()
                            : string.Empty);

                    // The activation-programme value for this type is "19".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "19" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Practicas_profesionales_no_laborales && datos.ModalidadContrato.HasValue)
                {
                    // Practicas_profesionales_no_laborales fills page 16. Its research subtype is
                    // chosen from the contract code.
                    formEmplazamiento.SetField("BOTON_CLA1", "85");
                    formEmplazamiento.SetField("NUMPAGINA_16", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación7", "Sí");
                    if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                    {
                        formEmplazamiento.SetField("TEXTOCasilla de verificación62", "Sí");
                        // The contract code is printed unchanged here, with no 990 suffix rule.
                        formEmplazamiento.SetField("BOTON_TPCON18", datos.CodigoContrato.ToString());
                        // The research subtype follows from the contract code and the working day.
                        // Codes without a case leave BOTON_INVTIPO blank.
                        if (datos.CodigoContrato == 401)
                            formEmplazamiento.SetField("BOTON_INVTIPO", "1");
                        else if (datos.CodigoContrato == 404)
                            formEmplazamiento.SetField("BOTON_INVTIPO", "2");
                        else if (datos.CodigoContrato == 420)
                        {
                            formEmplazamiento.SetField("BOTON_INVTIPO", "3");
                        }
                    }
                    else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                    {
                        formEmplazamiento.SetField("TEXTOCasilla de verificación626", "Sí");
                        formEmplazamiento.SetField("BOTON_TPCON18", datos.CodigoContrato.ToString());
                        // The two part-time codes are checked with separate if statements, but a
                        // code can equal only one of them, so at most one value is written.
                        if (datos.CodigoContrato == 501)
                            formEmplazamiento.SetField("BOTON_INVTIPO", "4");
                        if (datos.CodigoContrato == 520)
                        {
                            formEmplazamiento.SetField("BOTON_INVTIPO", "5");
                        }
                    }

                    // The employer type is printed as its integer enum value, or blank when
                    // missing.
                    formEmplazamiento.SetField("BOTON_INVEMP",
                        datos.EmpleadorContratoInvestigacion.HasValue ? ((int) datos.EmpleadorContratoInvestigacion.Value).ToString() : string.Empty);
                    // BOTON_INVEMP2 is set only when an employer type is present and the contract
                    // is predoctoral.
                    if (datos.EmpleadorContratoInvestigacion.HasValue)
                        if (datos.ContratoPredoctoral)
                            formEmplazamiento.SetField("BOTON_INVEMP2", "2");
                    // The activation-programme value for this type is "21".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "21" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_en_grupo_de_trabajadores_reducción_Seg_Social && datos.ModalidadContrato.HasValue)
                {
                    // The first group-contract type repeats the job title and category on its own
                    // page, and prints a town-only address.
                    formEmplazamiento.SetField("BOTON_CLA1", "86");
                    formEmplazamiento.SetField("NUMPAGINA_17", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación8", "Sí");
                    formEmplazamiento.SetField("BOTON_TPCON19", datos.CodigoContrato.ToString());
                    formEmplazamiento.SetField("Texto69360", datos.ClausulasContrato.PuestoTrabajo.Safe());
                    // The category description is printed on this page in Texto70, in addition to
                    // Texto21 on the shared pages.
                    formEmplazamiento.SetField("Texto70",
                        datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                    // This overwrites the record's DireccionDomSocCentro with just the town in
                    // parentheses, so the printed value holds no street. The same happens at line
                    // 718.
                    datos.ClausulasContrato.DireccionDomSocCentro = (datos.PoblacionCentroTrabajo != null
                        ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")"
                        : string.Empty);
                    // Texto23 and Texto24 were already filled from the original
                    // DireccionDomSocCentro further up. So only this page and the caller see the
                    // town-only value.
                    formEmplazamiento.SetField("Texto88", datos.ClausulasContrato.DireccionDomSocCentro.Safe());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_en_grupo_de_trabajadores_reducción_igual_Seg_Social && datos.ModalidadContrato.HasValue)
                {
                    // The second group-contract type mirrors the first one, with its own field
                    // names Texto91, Texto92 and Texto94.
                    formEmplazamiento.SetField("BOTON_CLA1", "87");
                    formEmplazamiento.SetField("NUMPAGINA_18", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación91", "Sí");
                    formEmplazamiento.SetField("BOTON_TPCON20", datos.CodigoContrato.ToString());
                    formEmplazamiento.SetField("Texto91", datos.ClausulasContrato.PuestoTrabajo.Safe());
                    formEmplazamiento.SetField("Texto92",
                        datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                    // As in the previous type, the stored centre address is replaced with the
                    // town-only text before Texto94 prints it.
                    datos.ClausulasContrato.DireccionDomSocCentro = (datos.PoblacionCentroTrabajo != null
                        ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")"
                        : string.Empty);
                    formEmplazamiento.SetField("Texto94", datos.ClausulasContrato.DireccionDomSocCentro.Safe());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_en_grupo_de_trabajadores_sin_reducción && datos.ModalidadContrato.HasValue)
                {
                    // The group type without reduction writes no job, category or address fields
                    // of its own.
                    formEmplazamiento.SetField("BOTON_CLA1", "88");
                    formEmplazamiento.SetField("NUMPAGINA_19", "4");
                    formEmplazamiento.SetField("TEXTOCasilla de verificación911", "Sí");
                    // This type writes to BOTON_TPCON20, the same field as the type before it,
                    // with a fixed "990".
                    formEmplazamiento.SetField("BOTON_TPCON20", "990");
                    // BOTON_OTR is set only when the special employment relationship is
                    // No_SeConoce. Any other value, or null, leaves the template value.
                    if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null &&
                        datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value ==
                        TipoRelacionLaboralCaracterEspecialEnum.No_SeConoce)
                        formEmplazamiento.SetField("BOTON_OTR", "2");
                    // The activation-programme value for this type is "23".
                    formEmplazamiento.SetField("BOTON_PAE1",
                        datos.OtrosDatosContratoProgramaActivacionEmpleo ? "23" : string.Empty);
                }

                //End
                formEmplazamiento.SetField("NUMPAGINA_20", "5");
                // The signature date is the contract start date, or today if there is none. The
                // month name follows the current culture, and the year is printed with two digits,
                // so 2024 becomes "24".
                var date = datos.FechaInicioContrato.HasValue
                    ? datos.FechaInicioContrato.Value
                    : DateTime.Now;
                // The place of signing is the company's town, not the work centre's town.
                formEmplazamiento.SetField("Renglon18",
                    datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                // The day is printed without padding, so the fifth day of the month prints as "5".
                formEmplazamiento.SetField("Renglon19", date.Day.ToString());
                // "MMMM" gives the full month name in the current culture's language.
                formEmplazamiento.SetField("Renglon20", date.ToString("MMMM"));
                // Substring(2, 2) keeps the last two digits of a four-digit year.
                formEmplazamiento.SetField("Renglon21", date.Year.ToString().Substring(2, 2));

                // The company signature image goes into the field's position only when signature
                // data exists.
                if (datos.FirmaEmpresa != null)
                    PdfHelper.AddImage(stamper, formEmplazamiento, "Firma_af_image", datos.FirmaEmpresa.Data);

                // ClausulasAdicionales is passed directly, without Safe(), unlike most other text
                // fields.
                formEmplazamiento.SetField("Texto 128", datos.ClausulasAdicionales);


                // Fields are left editable in the output.
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper has been disposed, because the stamper
            // reads from it until then.
            readerModelo.Close();

            // Page layout: pages 1–3 are cover pages, 4–19 are the clause pages for each type, and
            // 20 is the signature page. Exactly one clause page is copied, or none when the type
            // is null or has no branch. That has to match the NUMPAGINA fields filled above.
            var importedPage = default(PdfImportedPage);
            // This second reader opens the stamped temp file. It is opened only after the stamper
            // has been disposed and the file has been fully written.
            var textoEmplazamiento = new PdfReader(nombreTemporal);

            // FileMode.Create truncates or replaces any existing file at rutaFichero. The three
            // using blocks dispose the copy, then the document, then the file stream.
            using (var file = new FileStream(rutaFichero, FileMode.Create))
            using (var document = new Document())
            using (var copy = new PdfCopy(document, file))
            {
                // The document must be open before PdfCopy accepts any page.
                document.Open();

                // The three cover pages are always copied, in order, whatever the contract type or
                // communication type.
                importedPage = copy.GetImportedPage(textoEmplazamiento, 1);
                copy.AddPage(importedPage);

                importedPage = copy.GetImportedPage(textoEmplazamiento, 2);
                copy.AddPage(importedPage);

               
                importedPage = copy.GetImportedPage(textoEmplazamiento, 3);
                copy.AddPage(importedPage);

                // Each branch here must match the one that filled the same type's fields above.
                // Copying a different page would print a clause page whose fields were never
                // filled.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 4);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contratos_formacion_en_alternancia && datos.ModalidadContrato.HasValue)
                {
                    // Page 5 belongs to Contratos_formacion_en_alternancia. The similarly named
                    // member copies page 14 below.
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 5);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contratos_de_formacion_profesional && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 6);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_exclusion_social && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 7);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_de_prácticas_profesionales_no_laborales && datos.ModalidadContrato.HasValue)
                {
                    // Page 8 belongs to Contrato_de_prácticas_profesionales_no_laborales. The
                    // other practice member copies page 16.
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 8);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_mayores_52_anos && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 9);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_formacion_primer_empleo_jovenes_desempleados && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 10);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 11);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_para_la_formación_y_el_aprendizaje && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 12);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_programa_activacion_empleo && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 13);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contratos_de_formacion_en_alternancia && datos.ModalidadContrato.HasValue)
                {
                    // Page 14 belongs to Contratos_de_formacion_en_alternancia, the second
                    // work-training member.
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 14);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_de_sustitución_por_anticipación_de_la_edad_de_jubilación && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 15);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Practicas_profesionales_no_laborales && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 16);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_en_grupo_de_trabajadores_reducción_Seg_Social && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 17);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_en_grupo_de_trabajadores_reducción_igual_Seg_Social && datos.ModalidadContrato.HasValue)
                {
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 18);
                    copy.AddPage(importedPage);
                }

                else if (datos.ModalidadContrato == ModalidadContratoEnum.Contrato_en_grupo_de_trabajadores_sin_reducción && datos.ModalidadContrato.HasValue)
                {
                    // Page 19 is the last clause page. When ModalidadContrato is null or matches
                    // no branch, the output has only four pages.
                    importedPage = copy.GetImportedPage(textoEmplazamiento, 19);
                    copy.AddPage(importedPage);
                }

                // The signature page is always copied last, which is why its number field was set
                // to "5".
                importedPage = copy.GetImportedPage(textoEmplazamiento, 20);
                copy.AddPage(importedPage);

                // The version is set before the document closes, because that is when the PDF
                // header and trailer get written.
                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                // Releases the source reader's cached objects before the copy is closed.
                copy.FreeReader(textoEmplazamiento);
                // Closing the document finishes writing the output file.
                document.Close();
            }
            // The stamped file's reader is closed before the temp file is deleted.
            textoEmplazamiento.Close();
            // The temp file is deleted only after its reader has been closed. If an exception
            // happens earlier, the temp file and the extracted template are left behind.
            PdfHelper.DeleteFile(nombreTemporal);
            // The method returns true whenever it reaches this point. Every failure surfaces as an
            // exception instead of a false result.
            return true;
        }
    }
}
