/*
 * A partial of the contract service builds the filled contract PDF for one DTO in two passes. The
 * first pass opens the form template, writes every AcroForm field it can map from datos into a
 * temporary file, and also overwrites two clause values on the DTO itself. A single age figure,
 * computed once from the start and birth dates, drives the age-based branches. The second pass
 * copies the three common pages, at most one modality page and the closing page into rutaFichero,
 * then deletes the temporary file. The modality chain appears twice and must give the same
 * modality-to-page mapping in both places.
 */
using Ralrolio.Core.Application.Dto;

using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;

using AutoMapper;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using iTextSharp.text.pdf;
using iTextSharp.text;
using TiposituacionExclusionSocialEnum = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.TiposituacionExclusionSocialEnum;
using RegimenEnum = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum;




namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
    /// <summary>
    /// Fills the indefinite-contract PDF template from datos and writes it to rutaFichero. Pages
    /// 1-3, the one page for datos.ModalidadContrato (4 to 17) and page 18 are kept. Any other
    /// modality gets only pages 1-3 and 18. Always returns true. Any failure surfaces as an
    /// exception.
    /// </summary>
    private bool ContratoIndefinidoPdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion)
    {
        // The returned path is what the first PdfReader opens as the form template, so every field
        // name used below must exist in that file.
        string rutaModeloPdf = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_Indefinido.pdf");
        // Prefix for the temporary stamped file. The final output goes to rutaFichero instead and
        // never uses this name.
        string nombreFile = "Contrato";
        // The temporary name has the timestamp down to the second, using the 12-hour "hh" format.
        // Two calls within the same second, or twelve hours apart at the same clock second, would
        // pick the same file and FileMode.Create would overwrite it.
        string fichSinFirma = PdfHelper.GetTempFilePath(nombreFile + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
        // Set before the template is opened, so that a template with owner restrictions can still
        // be stamped. This is a static setting and stays on for every later PdfReader in the
        // process.
        PdfReader.AllowOpenWithFullPermissions = true;

        // This reader keeps the template open through the whole stamper block. It is closed only
        // after the stamper has been disposed.
        PdfReader reader = new PdfReader(rutaModeloPdf);
        // FileMode.Create creates or truncates the temporary file. Everything the stamper writes
        // lands here, and rutaFichero only receives the second-pass copy.
        using (PdfStamper stamper = new PdfStamper(reader, new FileStream(fichSinFirma, FileMode.Create)))
        {

            // The stamped file declares PDF 1.7. The copy pass sets the same version on the final
            // output.
            stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
            // All form writes go through this AcroFields object. In iTextSharp, SetField returns
            // false instead of throwing when the template has no field of that name, and every
            // return value here is ignored. A misspelled field name therefore leaves that box as
            // the template had it.
            AcroFields fields = stamper.AcroFields;
            // fecha starts as the contract start date and is then reused as scratch space for the
            // age figure. It is not the signing date, which is taken separately near the end.
            var fecha = datos.FechaInicioContrato.Value;
            // Subtracting the birth ticks from the start date leaves the time elapsed since year 1
            // as a DateTime. So Year - 1 is the age in whole years on the contract start day.
            // Example: birth 10/05/1980 and start 09/05/2025 gives year 45, so edad is 44. Both
            // dates must have values here, so a missing one throws before any null checks further
            // down. A birth date after the start date gives negative ticks and throws.
            fecha = fecha.AddTicks(-datos.FechaNacimiento.Value.Ticks);

            // edad drives the 45-year thresholds of the disability bonus codes, the under-30 check
            // for the training contract and the over-52 check for BOTON_MAY.
            int edad = fecha.Year - 1;

            //cabecera

            if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
            {
                // For the basic copy the header gets its literal label. For a communication type
                // other than the basic copy or the pre-contract, the header field is not written
                // here and keeps the template value.
                fields.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");
                // With a representative signature but no text, a translated notice goes in instead
                // of an empty field. In every other case the text is cut to 90 characters so it
                // fits the box.
                if (datos.FirmaCopiaBasica.HasValue && datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.TipoFirmaCopiaBasicaEnum_FirmadasRepresentante && string.IsNullOrEmpty(datos.TextoCopiaBasica))
                    fields.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                else
                    fields.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
            }
            else if (tipoComunicacion == TipoComunicacionContratoEnum.Precontrato)
            {
                // Pre-contracts only label the header. The representative text is written for the
                // basic copy alone.
                fields.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
            }
            // The company tax id is read once into nifEmpresa and used only for ID_EMPR.
            var nifEmpresa = datos.CifNif.Safe();

            fields.SetField("ID_EMPR", nifEmpresa);
            // Texto4 to Texto8 carry, in order, the company representative's name, id and post,
            // followed by the company name and registered address.
            fields.SetField("Texto4", datos.NombreRepresentanteEmpresa.Safe());
            fields.SetField("Texto5", datos.NifRepresentanteEmpresa.Safe());
            fields.SetField("Texto6", datos.CargoRepresentanteEmpresa.Safe());
            fields.SetField("Texto7", datos.RazonSocialEmpresa.Safe());
            fields.SetField("Texto8", datos.DomicilioSocialEmpresa.Safe());
            // Country and municipality each fill a name field and a code field. When the related
            // object is null, both fields are written as empty strings, so the template never
            // shows a leftover value.
            fields.SetField("Texto9", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
            fields.SetField("Texto10", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
            fields.SetField("Texto13", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
            fields.SetField("Texto14", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo.Safe() : string.Empty);
            // The company postal code goes into its own field, apart from the municipality.
            fields.SetField("Texto19", datos.CodigoPostalEmpresa.Safe());
            
            // REG_CCC holds the regime's Social Security code, written beside the three parts of
            // the split account code below.
            fields.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
            // The CCC is split by position: 2 characters for province, 7 for number, 2 for check
            // digits, 11 in total. SubstringSafe is used so that a shorter code still fills the
            // fields it can.
            fields.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
            // Example: for the 11-character code 28123456789, PRV_CCC gets 28, NUM_CCC gets
            // 1234567 and DC_CCC gets 89.
            fields.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
            fields.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));

            //Texto verificación 33.1
            fields.SetField("Texto3331", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
            // Texto3441 is always cleared, whatever the template or the DTO holds.
            fields.SetField("Texto3441", string.Empty); //Texto verificación 34.1



            // The work-centre country and municipality follow the same name-plus-code pattern as
            // the company address, with empty strings when the master record is missing.
            fields.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
            fields.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
            fields.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
            fields.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);
            //trabajador            
            fields.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());

            // Only the full contract and the pre-contract show the worker's personal data. The
            // basic copy and the communication leave it blank.
            if (tipoComunicacion != TipoComunicacionContratoEnum.Comunicacion && tipoComunicacion != TipoComunicacionContratoEnum.CopiaBasica)
            {
                // The NIF/NIE is left-padded with zeros to 9 characters, so "1234567Z" becomes
                // "01234567Z".
                fields.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                // Reaching this line means FechaNacimiento already had a value, because the age
                // step read it. So this always writes a dd/MM/yyyy date such as 10/05/1980.
                fields.SetField("FX_NAC_TRA", datos.FechaNacimiento.HasValue ? datos.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                // The NAF is split the same way: 2 characters for province, 8 for number, 2 for
                // check digits, 12 in total.
                fields.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                // Example: the NAF 281234567890 gives 28 for PRV_NASS, 12345678 for NUM_NASS and
                // 90 for DC_NASS.
                fields.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                fields.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));
                // The training level is written twice: its translated label goes in DEN_NVFOR and
                // its integer enum value in COD_NVFOR. Without a level, both are blank.
                fields.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue() : string.Empty);
                fields.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo.Value).ToString() : string.Empty);
                // Nationality, residence municipality and residence country use the name-and-code
                // pattern and are blanked when the related object is null.
                fields.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                fields.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                fields.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                fields.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                fields.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                fields.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);
            }

            //datos del representante del trabajador
            fields.SetField("Texto67", datos.NombreRepresentanteTrabajador.Safe());
            // The worker representative's data are written for every communication type, unlike
            // the worker's personal data above.
            fields.SetField("Texto6851", datos.NifRepresentanteTrabajador.Safe());
            fields.SetField("Texto69", datos.CargoRepresentanteTrabajador.Safe());        

            // The job title, category description and category duties fill the occupation block. A
            // null Categoria blanks only Texto 16.
            fields.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
            fields.SetField("Texto 16", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
            fields.SetField("Texto 17", datos.ClausulasContrato.FuncionesCategoria.Safe());

            //centro de trabajo
            string direccion = datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
            // direccion is the centre address followed by the municipality in parentheses after
            // two spaces. String concatenation treats a null address as an empty part. The first
            // 54 characters go to Texto 18, so a 60-character address keeps characters 0 to 53
            // here.
            fields.SetField("Texto 18", direccion != null && direccion.Length <= 54 ? direccion : direccion.Substring(0, 54));
            // Texto 19 takes everything from character 54 on, so that 60-character address puts
            // its last 6 characters here. An address of up to 54 characters leaves this line
            // empty.
            fields.SetField("Texto 19", direccion == null || direccion.Length <= 54 ? string.Empty : direccion.Substring(54));
            // The remote-work indicator and the home address for remote work are written for every
            // contract, not only fixed-discontinuous ones.
            fields.SetField("Texto verificación 20", datos.ClausulasContrato.ADistancia.Safe());
            fields.SetField("Texto 21", datos.ClausulasContrato.DomicilioADistancia.Safe()); //domicilio a distancia

            //Contrato fijo discontinuo
            if (datos.ClausulasContrato.EsContratoFijoDiscontinuo)
            {
                // The fixed-discontinuous activity is split over two fields: the first 34
                // characters, then the rest.
                fields.SetField("Texto 22a", datos.ClausulasContrato.ActividadProfesionalTrabajadorFijoDiscontinuo.Safe().Length <= 34
                                                ? datos.ClausulasContrato.ActividadProfesionalTrabajadorFijoDiscontinuo.Safe()
                                                : datos.ClausulasContrato.ActividadProfesionalTrabajadorFijoDiscontinuo.Safe().SubstringSafe(0, 34));
                // Texto 22 receives the part after character 34. A 50-character activity splits
                // into 34 characters in Texto 22a and 16 here. An activity of up to 34 characters
                // leaves this field empty.
                fields.SetField("Texto 22", (datos.ClausulasContrato.ActividadProfesionalTrabajadorFijoDiscontinuo.Safe().Length > 34
                                                ? datos.ClausulasContrato.ActividadProfesionalTrabajadorFijoDiscontinuo.Safe().Substring(34)
                                                : string.Empty));

                // The remaining fixed-discontinuous fields are written only inside this block. For
                // other contracts they keep whatever the template holds.
                fields.SetField("Texto 23", datos.ClausulasContrato.ActividadProfesionalEmpresaFijoDiscontinuo.Safe());

                fields.SetField("Texto 24", datos.ClausulasContrato.DuracionActividadProfesionalFijoDiscontinuo.Safe());
                fields.SetField("Texto 25", datos.ClausulasContrato.DuracionEstimadaActividadProfesionalFijoDiscontinuo.Safe());
                // Texto 26 shows the same collective-agreement description that also fills Texto
                // 43 b, Texto 92 and Texto 95.
                fields.SetField("Texto 26", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);
                fields.SetField("Texto 27", datos.ClausulasContrato.JornadaEstimadaFijoDiscontinuo.Safe());
                fields.SetField("Texto 28", datos.ClausulasContrato.TipoJornadaEstimadaFijoDiscontinuo.Safe());
                fields.SetField("Texto 29", datos.ClausulasContrato.DistribucionHorariaFijoDiscontinuo.Safe());
                // The part-time permission goes into a button field as the raw string held in the
                // DTO, so it must match one of the button's export values.
                fields.SetField("Texto Botón 3", datos.ClausulasContrato.PermiteModalidadTiempoParcialFijoDiscontinuo.Safe());
            }

            //Jornada trabajo           
            fields.SetField("BOTON_TIPOJORNADA", datos.ClausulasContrato.JornadaDeTrabajo.Safe());
            // JornadaDeTrabajo "1" means a full working day and "2" a part-time one. Both read
            // their hours and minutes from JornadaTiempoParcialHoras/Minutos. Zero minutes is
            // written as "00".
            if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
            {
                // Example: 7 hours and 30 minutes are written as 7 and 30, while 8 hours and 0
                // minutes are written as 8 and 00. Only zero gets the two-digit form, so 5 minutes
                // are written as 5.
                fields.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());
                fields.SetField("MM_COMPLETA", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                // The start of the full working day is taken as stored text, with no formatting.
                fields.SetField("INI_JORN_COMPLETA", datos.ClausulasContrato.InicioJornadaCompleta.Safe());
                // For interinidad the end of the working day is overwritten on the DTO itself with
                // the translated "FinDeObra" label, so the caller sees the change.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora)
                {
                    datos.ClausulasContrato.FinjornadaCompleta = ResourceProviderFactory.TranslateLabel("FinDeObra");
                }
                // This runs after the possible override above, so for interinidad it always shows
                // the translated label instead of any stored end time.
                fields.SetField("FIN_JORN_COMPLETA", datos.ClausulasContrato.FinjornadaCompleta.Safe());
            }
            else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
            {
                // The part-time branch fills its own hour and minute fields plus the type,
                // distribution and complementary-hours values, and touches none of the full-time
                // fields. A JornadaDeTrabajo other than "1" or "2" writes neither set.
                fields.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                fields.SetField("MM_PARCIAL", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                fields.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada.Safe());
                fields.SetField("DIST_JORN_PARCIAL", datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                fields.SetField("BOTON_JORN_PARCIALHC", datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
            }

            //retribución
            fields.SetField("FX_INICIO", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
            // Example: a DiasPeriodoPrueba of 15 gives "15 día/s". A null or empty value gets no
            // suffix.
            fields.SetField("Texto 38", datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + (!string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? " día/s" : string.Empty));
            // Total pay is always replaced on the DTO with the translated "SegunConvenio" label,
            // whatever it held before. The caller's object is changed.
            datos.ClausulasContrato.RetribucionTotal = ResourceProviderFactory.TranslateLabel("SegunConvenio");
            // Because of the assignment just above, Texto 39 always shows the translated label
            // rather than any stored amount.
            fields.SetField("Texto 39", datos.ClausulasContrato.RetribucionTotal.Safe());
            fields.SetField("Texto 40", datos.ClausulasContrato.TipoRetribucionTotal.Safe());
            // Salary concepts and distributed extra payments share one field, joined by a single
            // space.
            fields.SetField("Texto 41", datos.ClausulasContrato.ConceptosSalariales.Safe() + " " + datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());

            //derechos
            fields.SetField("Texto 42", datos.ClausulasContrato.DiasVacacionesAnuales.Safe());
            // Holidays and the agreement description complete the rights block for every modality.
            fields.SetField("Texto 43 b", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);

            //relevo contrato
            fields.SetField("BOTON_REL1", datos.ClausulasContrato.ContratoRelevo.Safe());
            // BOTON_REL1 has already received the raw value. Only the exact string "S" opens the
            // relief section. Lowercase "s" or any other value leaves every relieved-worker field
            // untouched.
            if (datos.ClausulasContrato.ContratoRelevo == "S")
            {

                // BOTON_REL2 is set only when the type of relieved worker is known. The permanent
                // type fills "Texto 45" and any other type fills fields 46-48.
                if (datos.TipoTrabajadorRelevado.HasValue)
                {
                    // Inside this branch the value is always present, so BOTON_REL2 always gets
                    // the integer value of the enum.
                    fields.SetField("BOTON_REL2", datos.TipoTrabajadorRelevado.HasValue ? ((int)datos.TipoTrabajadorRelevado.Value).ToString() : string.Empty);

                    if (datos.TipoTrabajadorRelevado.Value == TipoTrabajadorRelevadoEnum.RelevadoTrabajadorPermanente)
                    {
                        // A permanent relieved worker needs only the employment office, written in
                        // Texto 45.
                        fields.SetField("Texto 45", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                    }
                    else
                    {
                        // Any other relieved-worker type fills the office, the fixed-term contract
                        // number and its date in Texto 46 to 48.
                        fields.SetField("Texto 46", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                        fields.SetField("Texto 47", datos.ClausulasContrato.NumeroContratoDuracionDeterminada.Safe());
                        fields.SetField("Texto 48", datos.ClausulasContrato.FechaContratoDuracionDeterminada.Safe());
                    }
                }

                // The relieved worker's name and the substituted worker's details are written
                // whenever the relief flag is "S", even when the relieved type is unknown.
                fields.SetField("NOM_TRAR", datos.NombreTrabajadorRelevado.Safe());
                fields.SetField("APE1_TRAR", datos.PrimerApellidoTrabajadorRelevado.Safe());
                fields.SetField("APE2_TRAR", datos.SegundoApellidoTrabajadorRelevado.Safe());
                fields.SetField("Texto 49", datos.ClausulasContrato.FechaNacimientoTrabajadorSustituido.Safe());
                fields.SetField("Texto2", datos.ClausulasContrato.DireccionCentroTrabajadorSustituido.Safe());
                fields.SetField("Texto 50", datos.ClausulasContrato.PuestoTrabajoTrabajadorSustituido.Safe());
                fields.SetField("Texto 51", datos.ClausulasContrato.CategoriaTrabajadorSustituido.Safe());
                fields.SetField("Texto 52", datos.ClausulasContrato.ReduccionJornadaTrabajadorSustituido.Safe());
                fields.SetField("Texto 53", datos.ClausulasContrato.FechaAltaTrabajadorSustituido.Safe());
                fields.SetField("Texto 54", datos.ClausulasContrato.FechaBajaTrabajadorSustituido.Safe());
                fields.SetField("Texto 55", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajadorSustituido.Safe());
                fields.SetField("Texto 56", datos.ClausulasContrato.NumeroContratoTrabajadorSustituido.Safe());
                fields.SetField("Texto 57", datos.ClausulasContrato.FechaRegistroContratoTrabajadorSustituido.Safe());
            }

            // Texto 58 gets the public employment service for every contract, independent of the
            // relief branch.
            fields.SetField("Texto 58", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());


            // Each modality ticks its clause box (BOTON_CLA1), numbers its own page as 4 and marks
            // its check box. The page-copy chain further down must keep the same modality-to-page
            // mapping.
            if (datos.ModalidadContrato == ModalidadContratoEnum.IndefinidoAPartirDe1411997)
            {
                // Code 31 pairs with the NUMPAGINA_4 marker and template page 4, which is the
                // first branch of the copy chain below.
                fields.SetField("BOTON_CLA1", "31");
                fields.SetField("NUMPAGINA_4", "4");
                fields.SetField("Texto  verificación 50", "Sí");
                // The contract code is written as its plain decimal text into this modality's own
                // type button.
                fields.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                // This modality uses "1" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "1" : string.Empty);
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.IndefinidoAPartirDe1411997_Discapacitados)
            {
                // Code 32 pairs with NUMPAGINA_5 and template page 5.
                fields.SetField("BOTON_CLA1", "32");
                fields.SetField("NUMPAGINA_5", "4");
                fields.SetField("Texto  verificación 60", "Sí");
                fields.SetField("BOTON_TPCON5", datos.CodigoContrato.ToString());

                // The disability bonus code depends on sex, age under or from 45, and disability
                // under or from 65%. It is written only when the matching bonus id is in
                // Bonificaciones. If several match, the last one written wins.
                if (datos.Sexo != null)
                {
                    if (datos.FechaInicioContrato != null && datos.FechaNacimiento != null)
                    {
                        // A Sexo value that is neither Hombre nor Mujer writes no disability code
                        // at all.
                        if (datos.Sexo == TipoSexo.Hombre)
                        {
                            // Example: a man aged 44 with bonus 150 and 40% disability gets 70. A
                            // man aged 50 with bonus 154 and 70% disability gets 73.
                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(150) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC1", 70.ToString());

                            // From age 45 the men's codes switch to bonuses 151 and 154. An age of
                            // exactly 45 counts as 45 or over.
                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(151) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC1", 71.ToString());

                            // Disability of 65% or more uses codes 72 and 73. A value of exactly
                            // 65 belongs here, not to the under-65 codes.
                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(153) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC1", 72.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(154) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC1", 73.ToString());
                        }
                        else if (datos.Sexo == TipoSexo.Mujer)
                        {
                            // Women use bonus ids 152 and 155 under 45, and 364 and 365 from 45,
                            // mapped to codes 74 to 77. Example: a woman aged 50 with bonus 364
                            // and 40% disability gets 75.
                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(152) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC1", 74.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(364) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC1", 75.ToString());

                            // Example: a woman aged 30 with bonus 155 and 80% disability gets 76.
                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(155) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC1", 76.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(365) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC1", 77.ToString());
                        }

                    }
                }

                // The activation-programme value differs for each modality ("1", "5", "7", "25",
                // "20", "17", "19", "21"). Without the flag the field is cleared.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "5" : string.Empty);


            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.EventualCircunstanciasProduccionAPartirDe1281994)
            {
                // Code 33 pairs with NUMPAGINA_6 and template page 6.
                fields.SetField("BOTON_CLA1", "33");
                fields.SetField("NUMPAGINA_6", "4");
                fields.SetField("Texto  verificación 61", "Sí");
                fields.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());
                // Texto 64 repeats the trial period with the same suffix as Texto 38, so 30
                // becomes "30 día/s" and an empty value stays empty.
                fields.SetField("Texto 64", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s" : string.Empty);
                // This modality uses "7" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "7" : string.Empty);
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.TrabajadoresDiscapacitados)
            {
                // Code 34 pairs with NUMPAGINA_7 and template page 7.
                fields.SetField("BOTON_CLA1", "34");
                fields.SetField("NUMPAGINA_7", "4");
                fields.SetField("Texto  verificación 69", "Sí");
                fields.SetField("BOTON_TPCON7", datos.CodigoContrato.ToString());
                // The disability indicator is written only for the special social-integration
                // relationship.
                if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.ForoIntegracionSocialMinusvalidos)
                {
                    // The indicator is written as its ToString text, or blanked when it has no
                    // value.
                    fields.SetField("BOTON_ENCL", datos.IndicadorDiscapacidad.HasValue ? datos.IndicadorDiscapacidad.Value.ToString() : string.Empty);
                }
                // The sex, age, disability and bonus table is the same as in the previous
                // modality, but it writes to BOTON_DISC2, the field on this modality's page. This
                // block sets no BOTON_PAE1 value, so that field keeps the template value.
                if (datos.Sexo != null)
                {
                    if (datos.FechaInicioContrato != null && datos.FechaNacimiento != null)
                    {
                        if (datos.Sexo == TipoSexo.Hombre)
                        {
                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(150) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC2", 70.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(151) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC2", 71.ToString());

                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(153) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC2", 72.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(154) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC2", 73.ToString());
                        }
                        else if (datos.Sexo == TipoSexo.Mujer)
                        {
                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(152) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC2", 74.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(364) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                fields.SetField("BOTON_DISC2", 75.ToString());

                            if (edad < 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(155) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC2", 76.ToString());

                            if (edad >= 45 &&
                                datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(365) &&
                                datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                fields.SetField("BOTON_DISC2", 77.ToString());
                        }

                    }
                }
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.ProgramaFomento)
            {

                // Code 35 pairs with template page 8.
                fields.SetField("BOTON_CLA1", "35");

                fields.SetField("Texto  verificación 611", "Sí"); //apartado para programas de fomento

                // NUMPAGINA_8 marks the promotion-programme page, which is the one the copy chain
                // picks for this modality.
                fields.SetField("NUMPAGINA_8", "4");
                // Only codes 150, 250 and 350 build a field name, "Texto  verificación 61" plus
                // the code, for example "…61150". Other codes leave it unset.
                if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                    fields.SetField("Texto  verificación 61" + datos.CodigoContrato.ToString(), datos.CodigoContrato.ToString()); //verificacion para bonificacion de la creacion de contrato

                // IN_DESEMPLG is set to "1" only for a worker referred by a placement agency. Any
                // other unemployment situation leaves it untouched.
                if (datos.ClausulasContrato.SituacionDesempleado != null && datos.ClausulasContrato.SituacionDesempleado == TipoSituacionDesempleoContratacion.TrabajadorReferenciadoAgenciaColocacion)
                {
                    fields.SetField("IN_DESEMPLG", "1");
                }

                // Bonus 417 takes priority over 418 when both are present.
                if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(417))
                    fields.SetField("BOTON_DESEMPLEG", "189");
                else if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(418))
                    fields.SetField("BOTON_DESEMPLEG", "190");

                // This modality uses "25" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "25" : string.Empty);


            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.EmpleoJovenes)
            {

                // Code 42 with NUMPAGINA_11 and template page 11. This branch comes before the
                // relief branch here but after it in the copy chain. Only the modality, not the
                // order of the branches, decides the page.
                fields.SetField("BOTON_CLA1", "42");

                fields.SetField("Texto  verificación 100", "Sí"); //apartado para programas de fomento

                fields.SetField("NUMPAGINA_11", "4");
                // BOTON_TPCON15 is set only for codes 150, 250 and 350. Any other code leaves it
                // as the template holds it.
                if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                    fields.SetField("BOTON_TPCON15", datos.CodigoContrato.ToString());

                // This modality uses "20" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "20" : string.Empty);


            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo)
            {
                // Code 39 pairs with NUMPAGINA_9 and template page 9.
                fields.SetField("BOTON_CLA1", "39");
                fields.SetField("NUMPAGINA_9", "4");
                fields.SetField("Texto verificación 89", "Sí");
                fields.SetField("BOTON_TPCON12", datos.CodigoContrato.ToString());

                // For the relief contract, BOTON_BON1 can be overwritten by the later blocks ("2",
                // "3", "4"). The last matching group decides the value written.
                if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                   (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaAtentadoTerrorista ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTerrorismoViolenciasGenero ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTerrorismoViolenciaMenores ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTerrorismoViolenciaGrupos ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTerrorismoDelitosInfraInferiorJusticia ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTerrorismoViolenciaGenero ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaTerrorismoDelitosInfraInferiorJusticiaViolenciaGenero ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.AutonomoVictimasTerrorismo ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.SituacionExclusionSocialAcreditada))
                {
                    // Example: SituacionExclusionSocialAcreditada falls in this group, so
                    // BOTON_BON1 is "1" and BOTON_INS below is also "1".
                    fields.SetField("BOTON_BON1", "1");
                }

                // Any value other than accredited social exclusion, including none at all, is
                // written as "2".
                fields.SetField("BOTON_INS", datos.ClausulasContrato.TipoExclusionSocialVictimas != null && datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.SituacionExclusionSocialAcreditada ? "1" : "2");
                // BOTON_EXCL carries the integer value of the exclusion enum, or an empty string
                // when none is set.
                fields.SetField("BOTON_EXCL", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);

                // Texto 92 repeats the agreement description on the relief page.
                fields.SetField("Texto 92", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);


                // This group sets BOTON_BON1 to "2" and also sets BOTON_VICT. Gender-violence
                // victims and women under 30 get "060". Long-term unemployed workers over 55 and
                // unemployed workers with a disability of more than six months get "041".
                if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                   (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleoLargaDuracionMayor55AnhosConSubvencion ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadoDiscapacidadMas6Meses ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.MujerDesempleadaInferior30Anhos))
                {
                    // None of these enum values appear in the first group's list, so "2" never
                    // replaces a "1" written for the same worker.
                    fields.SetField("BOTON_BON1", "2");
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero ||
                        datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.MujerDesempleadaInferior30Anhos)
                        fields.SetField("BOTON_VICT", "060");
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadoDiscapacidadMas6Meses ||
                        datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleoLargaDuracionMayor55AnhosConSubvencion)
                        fields.SetField("BOTON_VICT", "041");

                }

                // Example: JovenMenorDe30Anhos gives BOTON_BON1 "3". As it is not accredited
                // social exclusion, BOTON_INS is "2".
                if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                   (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.JovenMenorDe30Anhos ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadoMenor30AnhosEuskadiConCertificado))
                    fields.SetField("BOTON_BON1", "3");

                // Group 4 covers an authorised bonus transfer and unemployed workers reported by
                // the office, and writes "4".
                if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null &&
                   (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.SituacionAutorizacionGiroBonificacion ||
                    datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.TrabajadorParoInformadoOficina))
                    fields.SetField("BOTON_BON1", "4");

                // This modality uses "17" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "17" : string.Empty);
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.FormacionAPartirDe1411997)
            {
                // Code 40 pairs with NUMPAGINA_10 and template page 10.
                fields.SetField("BOTON_CLA1", "40");
                fields.SetField("NUMPAGINA_10", "4");
                fields.SetField("Texto verificación 93", "Sí");
                fields.SetField("BOTON_TPCON13", datos.CodigoContrato.ToString());

                // BOTON_EX44 writes the integer value of the exclusion enum on the training page,
                // or blank when none is set.
                fields.SetField("BOTON_EX44", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);

                // Bonus 176 alone sets IND_EIN44. Age plays no part in this check.
                if (datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(176))
                    fields.SetField("IND_EIN44", "1");

                // The under-30 indicator needs both the age and bonus 378.
                if (edad < 30 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(378))
                    fields.SetField("IND_MEN44", "1");

                // Texto 95 repeats the collective-agreement description on the training page.
                fields.SetField("Texto 95", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);

                // This modality uses "19" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "19" : string.Empty);
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.IndefinidoAPartirDe0905200310301910)
            {
                // Code 41 pairs with NUMPAGINA_12 and template page 12.
                fields.SetField("BOTON_CLA1", "41");
                fields.SetField("NUMPAGINA_12", "4");
                fields.SetField("Texto verificación 96", "Sí");
                // Codes 100 and 150 tick box 97, and codes 300 and 350 tick box 98. Any other code
                // ticks neither box.
                if (datos.CodigoContrato == 100 || datos.CodigoContrato == 150)
                    fields.SetField("Texto verificación 97", "Sí");
                if (datos.CodigoContrato == 300 || datos.CodigoContrato == 350)
                    fields.SetField("Texto verificación 98", "Sí");

                // The contract code is written unconditionally here, unlike the ticked boxes just
                // above.
                fields.SetField("BOTON_TPCON14", datos.CodigoContrato.ToString());

                // Only for workers older than 52. The general regime writes "001" after the
                // unemployment check, so it overrides "002".
                if (edad > 52)
                {
                    // Example: a worker aged 53, unemployed for less than six months, in a
                    // non-general regime gets "002". In the general regime the same worker gets
                    // "001". A worker aged exactly 52 gets no value.
                    if (datos.ClausulasContrato.SituacionDesempleado != null && datos.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.TrabajadorDesempleadoParoInferior6Meses)
                        fields.SetField("BOTON_MAY", "002");
                    // Regimen.Value is read without a null check. The same holds at the CCC line
                    // and in the interinidad block.
                    if (datos.Regimen.Value == RegimenEnum.General)
                        fields.SetField("BOTON_MAY", "001");
                }
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.RelevoJubilacionParcial)
            {
                // Code 43 with NUMPAGINA_13 and template page 13. This modality and the next two
                // set only the page markers and the contract code.
                fields.SetField("BOTON_CLA1", "43");
                fields.SetField("NUMPAGINA_13", "4");
                fields.SetField("Texto verificación 101", "Sí");
                fields.SetField("BOTON_TPCON16", datos.CodigoContrato.ToString());

            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.SustitucionTrabajadoresEdad)
            {
                // Code 44 pairs with NUMPAGINA_14 and template page 14.
                fields.SetField("BOTON_CLA1", "44");
                fields.SetField("NUMPAGINA_14", "4");
                fields.SetField("Texto  verificación 102", "Sí");
                fields.SetField("BOTON_TPCON17", datos.CodigoContrato.ToString());


            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.JubilacionParcialVigenteRdley2008)
            {
                // Code 45 pairs with NUMPAGINA_15 and template page 15.
                fields.SetField("BOTON_CLA1", "45");
                fields.SetField("NUMPAGINA_15", "4");
                fields.SetField("Texto  verificación 103", "Sí");
                fields.SetField("BOTON_TPCON18", datos.CodigoContrato.ToString());
                // This modality ticks its own check box from the activation flag instead of
                // writing BOTON_PAE1.
                fields.SetField("Casilla de verificación 21 Octubre bis", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "Sí" : string.Empty);
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.AprendizajeFormacionAPartirSeptiembre2012)
            {
                // Code 46 pairs with NUMPAGINA_16 and template page 16.
                fields.SetField("BOTON_CLA1", "46");
                fields.SetField("NUMPAGINA_16", "4");
                fields.SetField("Texto de verificación 102bis", "Sí");
                // BOTON_TPCON20 is always 990 here. CodigoContrato is not read for this modality.
                fields.SetField("BOTON_TPCON20", "990");
                // BOTON_OTR becomes "2" only for the apprenticeship special relationship.
                if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.ContratoAprendizaje)
                    fields.SetField("BOTON_OTR", "2");

                // This modality uses "21" for the activation programme.
                fields.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "21" : string.Empty);
            }
            else if (datos.ModalidadContrato == ModalidadContratoEnum.InterinidadNormativaMartxoa12)
            {
                // Code 47 pairs with NUMPAGINA_17 and template page 17.
                fields.SetField("BOTON_CLA1", "47");
                fields.SetField("NUMPAGINA_17", "4");
                fields.SetField("Texto de verificación 127", "Sí");
                // Box 116 is ticked for codes 139, 109 and 189. Box 117 is ticked for 239, 209 and
                // 289. Boxes 118 and 121 are ticked for 339, 309 and 389. Example: code 209 ticks
                // only 117 and 120.
                if (datos.CodigoContrato == 139 || datos.CodigoContrato == 109 || datos.CodigoContrato == 189)
                    fields.SetField("Texto  verificación 116", "Sí");
                fields.SetField("Texto  verificación 120", "Sí");
                if (datos.CodigoContrato == 239 || datos.CodigoContrato == 209 || datos.CodigoContrato == 289)
                    fields.SetField("Texto  verificación 117", "Sí");

                // "Texto  verificación 120" is marked for every interinidad contract, whatever the
                // code.
                fields.SetField("Texto  verificación 120", "Sí");
                if (datos.CodigoContrato == 339 || datos.CodigoContrato == 309 || datos.CodigoContrato == 389)
                {
                    fields.SetField("Texto  verificación 118", "Sí");
                    fields.SetField("Texto verificación 121", "Sí");
                }
                // Codes 109, 209 and 309 get a "CEE" suffix unless the contract is under Garantía
                // Juvenil. The general regime then replaces the value with the code plus "A".
                fields.SetField("BOTON_TPCON21", (datos.CodigoContrato == 109 || datos.CodigoContrato == 209 || datos.CodigoContrato == 309) && !datos.GarantiaJuvenil ? datos.CodigoContrato.ToString() + "CEE" : datos.CodigoContrato.ToString());
                // Example: code 109 without Garantía Juvenil first becomes 109CEE, and in the
                // general regime it is rewritten as 109A. Code 139 outside the general regime
                // stays 139.
                if (datos.Regimen.Value == RegimenEnum.General)
                    fields.SetField("BOTON_TPCON21", datos.CodigoContrato.ToString() + "A");

                fields.SetField("Texto 119", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajador.Safe());
                // FXCONVE repeats the contract start date in dd/MM/yyyy form.
                fields.SetField("FXCONVE", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("Texto 122", datos.ClausulasContrato.ContratoFichaAnterior.Safe());
                // Dates from the earlier record are formatted as dd/MM/yyyy and left empty when
                // absent.
                fields.SetField("Texto 123", datos.ClausulasContrato.FechaAltaFichaAnterior.HasValue ? datos.ClausulasContrato.FechaAltaFichaAnterior.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("Texto 124", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajadorFichaAnterior.Safe());
                fields.SetField("Texto 125", datos.ClausulasContrato.FechaRegistroContratoTrabajadorFichaAnterior.HasValue ? datos.ClausulasContrato.FechaRegistroContratoTrabajadorFichaAnterior.Value.ToString("dd/MM/yyyy") : string.Empty);
                // Falls back to the worker's current registration number when the earlier record
                // has none.
                fields.SetField("Texto 126", !string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe());

            }
            // The closing page is numbered 5 because the output holds the three common pages, one
            // modality page and then this page.
            fields.SetField("NUMPAGINA_18", "5");

            // The signing date is the contract start date, or today when the start date is
            // missing. The year is shown with two digits, for example 2025 becomes "25". The month
            // name follows the current culture.
            var fechaFirma = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;
            fields.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
            // The day has no leading zero, so the 9th is written as 9.
            fields.SetField("Renglon19", fechaFirma.Day.ToString());
            // Example: a start date in May under a Spanish culture gives "mayo".
            fields.SetField("Renglon20", fechaFirma.ToString("MMMM"));
            fields.SetField("Renglon21", fechaFirma.Year.ToString().Substring(2, 2));

            // The company signature image goes into the "Firma_af_image" field only when one was
            // supplied.
            if (datos.FirmaEmpresa != null)
                PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.FirmaEmpresa.Data);

            // The free text of the additional clauses is the last field written, after the
            // signature image.
            fields.SetField("Texto 128", datos.ClausulasAdicionales);

            // Fields stay editable so the document can still be changed after it is generated.
            stamper.FormFlattening = false;
        }
        // The stamper is disposed first, so the temporary file is complete before it is read back.
        reader.Close();

        // page is reused for every import and only ever holds the most recently imported page.
        PdfImportedPage page = null;
        // The second pass copies only the pages wanted out of the filled temporary file. The page
        // numbers follow the template layout: 1-3 are common, 4-17 are specific to each modality,
        // 18 is the closing page.
        PdfReader pdfReader2 = new PdfReader(fichSinFirma);
        // FileMode.Create creates or truncates rutaFichero, so any earlier file at that path is
        // replaced.
        using (FileStream stream = new FileStream(rutaFichero, FileMode.Create))
        {
            using (Document document = new Document())
            {
                using (PdfCopy pdfCpy = new PdfCopy(document, stream))
                {
                    // The document must be open before PdfCopy accepts pages.
                    document.Open();
                    // Imported page numbers start at 1, so pages 1 to 3 are the first three pages
                    // of the filled template.
                    page = pdfCpy.GetImportedPage(pdfReader2, 1);
                    pdfCpy.AddPage(page);
                    page = pdfCpy.GetImportedPage(pdfReader2, 2);
                    pdfCpy.AddPage(page);
                    page = pdfCpy.GetImportedPage(pdfReader2, 3);
                    pdfCpy.AddPage(page);

                    // This chain must list the same modalities as the field block above and pick
                    // the page whose NUMPAGINA field was set there. A modality found in neither
                    // chain gets no page between the common pages and the closing page.
                    if (datos.ModalidadContrato == ModalidadContratoEnum.IndefinidoAPartirDe1411997)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 4);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.IndefinidoAPartirDe1411997_Discapacitados)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 5);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.EventualCircunstanciasProduccionAPartirDe1281994)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 6);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.TrabajadoresDiscapacitados)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 7);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.ProgramaFomento)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 8);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 9);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.FormacionAPartirDe1411997)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 10);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.EmpleoJovenes)
                    {
                        // Young-employment contracts are checked after relief and training here,
                        // but they still map to page 11 as in the field block.
                        page = pdfCpy.GetImportedPage(pdfReader2, 11);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.IndefinidoAPartirDe0905200310301910)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 12);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.RelevoJubilacionParcial)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 13);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.SustitucionTrabajadoresEdad)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 14);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.JubilacionParcialVigenteRdley2008)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 15);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.AprendizajeFormacionAPartirSeptiembre2012)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 16);
                        pdfCpy.AddPage(page);
                    }
                    else if (datos.ModalidadContrato == ModalidadContratoEnum.InterinidadNormativaMartxoa12)
                    {
                        page = pdfCpy.GetImportedPage(pdfReader2, 17);
                        pdfCpy.AddPage(page);
                    }

                    // The closing page with the signature is always appended last.
                    page = pdfCpy.GetImportedPage(pdfReader2, 18);
                    pdfCpy.AddPage(page);

                    // The output declares PDF 1.7, the same as the stamped temporary file.
                    pdfCpy.SetPdfVersion(PdfWriter.PdfVersion17);
                    // The imported reader's resources are flushed before the document closes.
                    pdfCpy.FreeReader(pdfReader2);                   

                    // Closing the document writes the rest of the output while the stream is still
                    // open. The using blocks then release the copy, the document and the stream,
                    // in that order.
                    document.Close();
                }
            }
        }

        // The second reader is closed after the output stream is disposed, so the temporary file
        // is no longer held open when the delete call runs.
        pdfReader2.Close();        
        // The temporary file is deleted only after both readers are closed. If an exception is
        // thrown earlier, the temporary files stay on disk.
        PdfHelper.DeleteFile(fichSinFirma);

        return true;
    }

    }
}
