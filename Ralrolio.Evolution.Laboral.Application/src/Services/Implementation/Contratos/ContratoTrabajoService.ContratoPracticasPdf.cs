/*
 * Fills a fillable PDF contract template with the data of one ContratoTrabajoDto and writes the
 * result to the path the caller gives. It works in two passes. First the template is copied out of
 * an embedded resource into a temp file, and a PdfStamper writes every AcroForm field into a
 * second, timestamped temp file. Then that stamped file is reopened, and a PdfCopy assembles the
 * final document: pages 1–3, at most one page chosen by ModalidadContrato, and page 10. The
 * intermediate stamped file is deleted at the end, and the method returns true whenever it
 * finishes without throwing.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Builds the PDF and writes it to rutaFichero. tipoComunicacion decides the copy header
        /// and whether the worker's personal block is filled. ModalidadContrato decides which one
        /// of template pages 4–9 is filled and copied. Exceptions from iTextSharp or file IO
        /// propagate to the caller.
        /// </summary>
        private bool ContratoPracticasPdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion)
        {
            // Computes the age in whole years at contract start by turning the tick difference
            // into a DateTime counted from year 1. For example, a span of 29 years and some months
            // lands in year 30, giving edad 29. Both dates are read with .Value, so a null start
            // or birth date throws InvalidOperationException here before any file is touched.
            var edad = datos.FechaInicioContrato.Value.AddTicks(-datos.FechaNacimiento.Value.Ticks).Year - 1;
            var plantillaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_Practicas.pdf");
            // hh is the 12-hour clock with no AM/PM marker. Calls in the same second, or twelve
            // hours apart on the same day, produce the same name, and FileMode.Create below then
            // overwrites that file.
            var plantillaDestino = PdfHelper.GetTempFilePath(@"Contrato" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static iTextSharp switch, so it affects every PdfReader created afterwards
            // in the process. It lets the reader open templates that carry owner-password
            // restrictions.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(plantillaOrigen);
            // The stamper owns the FileStream. Disposing it in the finally block writes the
            // stamped PDF and closes the stream, which must happen before reader2 reopens the same
            // path.
            PdfStamper stamper = new PdfStamper(reader, new FileStream(plantillaDestino, FileMode.Create));
            try
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields campos = stamper.AcroFields;

                // A basic copy gets a header label plus the legal-representative text. When the
                // signature type is Manuscrita and no text was given, a translated placeholder
                // label is written instead. Otherwise the text goes through SubstringSafe(0, 90).
                // Precontrato gets only the header, and other communication types leave it blank.
                if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica) // COPIA BASICA
                {
                    campos.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");

                    if (datos.FirmaCopiaBasica.HasValue && datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.Manuscrita && string.IsNullOrEmpty(datos.TextoCopiaBasica))
                        campos.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    else
                        campos.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.Precontrato)
                    campos.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");

                // Company block. Each nullable reference is checked before its Nombre or Codigo is
                // read, so a missing country or town writes an empty string instead of throwing.
                campos.SetField("ID_EMPR", datos.CifNif.Safe());
                campos.SetField("Texto 1", datos.NombreRepresentanteEmpresa.Safe());
                campos.SetField("Texto 2", datos.NifRepresentanteEmpresa.Safe());
                campos.SetField("Texto 3", datos.CargoRepresentanteEmpresa.Safe());
                campos.SetField("Texto 4", datos.RazonSocialEmpresa.Safe());
                campos.SetField("Texto 5", datos.DomicilioSocialEmpresa.Safe());
                campos.SetField("Texto 6", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
                campos.SetField("Texto 7", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
                campos.SetField("Texto 8", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                campos.SetField("Texto 9", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo.Safe() : string.Empty);
                campos.SetField("Texto 10", datos.CodigoPostalEmpresa.Safe());
                campos.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // Splits the contribution account code by position: characters 0–1 for the
                // province, 2–8 for the number and 9–10 for the check digits. This assumes an
                // 11-character code.
                campos.SetField("PRV_CCC",datos.Ccc.Safe().SubstringSafe(0,2)); 
                campos.SetField("NUM_CCC",datos.Ccc.Safe().SubstringSafe(2, 7));
                campos.SetField("DC_CCC",datos.Ccc.Safe().SubstringSafe(9, 2));
                campos.SetField("Texto 11", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
                // "Texto34", without a space, is a separate form field from "Texto 34", which is
                // filled further down with salary concepts.
                campos.SetField("Texto34", string.Empty);
                campos.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                campos.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                campos.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                campos.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);
                // The three name parts are always joined with single spaces, so a missing second
                // surname leaves a trailing space.
                campos.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());

                // The worker's identity, birth date, social security number, education level,
                // nationality and residence are written only for communication types other than
                // Trabajador and CopiaBasica. For those two types the fields stay as they are in
                // the template.
                if (tipoComunicacion != TipoComunicacionContratoEnum.Trabajador && tipoComunicacion != TipoComunicacionContratoEnum.CopiaBasica)
                {
                    // Left-pads the ID with zeros to nine characters, so an eight-character value
                    // becomes "0" plus the value. Values already nine or more characters long are
                    // unchanged.
                    campos.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                    campos.SetField("FX_NAC_TRA", datos.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                    // Splits the NAF the same way as the CCC, but with an 8-character middle part:
                    // positions 0–1, 2–9 and 10–11, twelve characters in total.
                    campos.SetField("PRV_NASS",datos.NAF.Safe().SubstringSafe(0, 2));
                    campos.SetField("NUM_NASS",datos.NAF.Safe().SubstringSafe(2, 8));
                    campos.SetField("DC_NASS",datos.NAF.Safe().SubstringSafe(10, 2));
                    // Writes both the translated name of the education level and its numeric enum
                    // value. A null level leaves both fields empty.
                    campos.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty);
                    campos.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo.Value).ToString() : string.Empty);
                    campos.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                    campos.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                    campos.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                    campos.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                    campos.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre : string.Empty);
                    campos.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);
                }

                campos.SetField("Texto 13", datos.NombreRepresentanteTrabajador.Safe());
                campos.SetField("Texto 14", datos.NifRepresentanteTrabajador.Safe());
                campos.SetField("Texto 15", datos.CargoRepresentanteTrabajador.Safe());

                // The practice-contract option is set only when bonus code 376 or 377 is in the
                // list and an unemployment situation exists. The branches are tested in order.
                // Under 30 with the matching special-relationship type gives "15". Any other case
                // under 30 gives "14". Ages 30–34 with a disability percentage of at least 33 give
                // "99". For example, edad 32 with 40% gives "99", edad 32 with 20% sets nothing,
                // and edad 35 or more never sets the field.
                if (datos.ClausulasContrato.Bonificaciones != null
                    && (datos.ClausulasContrato.Bonificaciones.Contains(376)
                    || datos.ClausulasContrato.Bonificaciones.Contains(377))
                    && datos.ClausulasContrato.SituacionDesempleado != null)
                {
                    if (edad < 30 && datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.TrabajadorMenor30Anioscontratoenpracticas)
                        campos.SetField("BOTON_PRAC", "15");
                    else if (edad < 30)
                        campos.SetField("BOTON_PRAC", "14");
                    else if (edad < 35 && datos.ClausulasContrato.PorcentajeMinusvalia >= 33)
                        campos.SetField("BOTON_PRAC", "99");
                }

                campos.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
                campos.SetField("Texto 19", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                // Appends the work-centre town in parentheses after two spaces when that town is
                // known. Otherwise only the address is used.
                var domicilio = datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                campos.SetField("Texto 21", domicilio.Safe());
                // JornadaDeTrabajo is compared as a string. "1" fills the full-time block and "2"
                // fills the part-time block. Any other value, including empty, fills only the
                // radio selection and neither block.
                campos.SetField("BOTON_TIPOJORNADA", datos.ClausulasContrato.JornadaDeTrabajo.Safe());
                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                {
                    campos.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());
                    campos.SetField("MM_COMPLETA", datos.JornadaTiempoParcialMinutos != 0 ? (datos.ClausulasContrato.HorasJornadaCompleta * 0.75M).GetMinutes().ToString() : "00");
                    campos.SetField("INI_JORN_COMPLETA", datos.ClausulasContrato.InicioJornadaCompleta.Safe());
                    campos.SetField("FIN_JORN_COMPLETA", datos.ClausulasContrato.FinjornadaCompleta.Safe());
                }
                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                {
                    campos.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                    // Minutes fall back to the literal "00" when zero, so the field never shows a
                    // single "0".
                    campos.SetField("MM_PARCIAL", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    campos.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada.Safe());
                    campos.SetField("DIST_JORN_PARCIAL", datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                    campos.SetField("BOTON_JORN_PARCIALHC", datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
                }

                campos.SetField("Texto 32", datos.ClausulasContrato.DuracionContrato.HasValue ? datos.ClausulasContrato.DuracionContrato.Value.ToString() : string.Empty);
                // Dates are formatted dd/MM/yyyy. The null checks here mean an empty date leaves
                // the field blank, although the start date was already required at the top of the
                // method.
                campos.SetField("FX_INICIO", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                campos.SetField("FX_TERMINO", datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                campos.SetField("Texto 31", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s" : string.Empty);
                // This assignment changes the caller's DTO. After the call,
                // ClausulasContrato.RetribucionTotal holds the translated label whatever it held
                // before.
                datos.ClausulasContrato.RetribucionTotal = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                campos.SetField("Texto 32", datos.ClausulasContrato.RetribucionTotal.Safe());
                campos.SetField("Texto 33", datos.ClausulasContrato.TipoRetribucionTotal.Safe());
                campos.SetField("Texto 34", datos.ClausulasContrato.ConceptosSalariales.Safe() + " " + datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());
                campos.SetField("Texto 35", datos.ClausulasContrato.DiasVacacionesAnuales.Safe());
                campos.SetField("Texto 36", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);
                // The same public employment service text is written into two separate form
                // fields.
                campos.SetField("Texto 38", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                campos.SetField("Texto 39", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());

                // GetValueOrDefault turns a null modality into the enum's default value. The extra
                // != null test keeps a null modality from matching whichever member has that
                // default value. Each modality branch writes "4" into its own page-number field,
                // because the copy step below places the chosen modality page right after pages
                // 1–3.
                if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoProgramasActivacionEmpleo && datos.ModalidadContrato != null)
                {
                    campos.SetField("BOTON_CLA1", "01");
                    campos.SetField("NUMPAGINA_4", "4");
                    campos.SetField("texto 40", "Sí");
                    campos.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                    // Each modality writes its own code into BOTON_PAE1 when
                    // OtrosDatosContratoProgramaActivacionEmpleo is set: "1" here, and "5", "7"
                    // and "9" in the later branches. Otherwise the field is emptied.
                    campos.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "1" : string.Empty);
                }
                else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoVictimasViolencia && datos.ModalidadContrato != null)
                {
                    campos.SetField("BOTON_CLA1", "02");
                    campos.SetField("NUMPAGINA_6", "4");
                    campos.SetField("Texto de verificación 41", "Sí");
                    campos.SetField("BOTON_TPCON5", datos.CodigoContrato.ToString());
                    // Any of the gender-violence situation types listed here sets bonus option 1.
                    // The later checks for the self-employed, social-integration and own-account
                    // groups test disjoint sets of values, so BOTON_BON1 receives at most one
                    // value.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null && 
                        (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente7principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente7secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente7terciaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente8principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente8secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente8terciaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente16principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente16secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGéneroPagodirectopordesempleo))
                        campos.SetField("BOTON_BON1", "1");
                       
                    // The exclusion type is written as its integer enum value, or as empty when no
                    // type is set.
                    campos.SetField("BOTON_EXCL",datos.ClausulasContrato.TipoExclusionSocialVictimas!=null? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString():string.Empty);
                    // BOTON_INS is "1" only for the direct unemployment-payment type. It is "2" in
                    // every other case, including when no exclusion type is set.
                    campos.SetField("BOTON_INS", datos.ClausulasContrato.TipoExclusionSocialVictimas != null && datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGéneroPagodirectopordesempleo ? "1" : "2");

                    // Self-employed unemployment types set bonus option 2. BOTON_VICT then tells
                    // the two subgroups apart: "060" for the group-2 principal and secondary
                    // types, and "041" for group 1.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null && (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos1principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos1secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos2principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos2secundaria))
                    {
                        campos.SetField("BOTON_BON1", "2");

                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos2principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos2secundaria)
                            campos.SetField("BOTON_VICT", "060");
                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos1principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.DesempleadosenregimendeAutonomos1secundaria)
                            campos.SetField("BOTON_VICT", "041");
                    }

                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null && (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Otrospagosparaintegrarsesocialmenteprincipal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Otrospagosparaintegrarsesocialmentesecundaria))
                        campos.SetField("BOTON_BON1", "3");
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null && (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Fomentodelestablecimientoporcuentapropiaprincipal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Fomentodelestablecimientoporcuentapropiasecundaria))
                        campos.SetField("BOTON_BON1", "4");
                    campos.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "5" : string.Empty);

                }
                else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoVictimasTerrorismo && datos.ModalidadContrato != null)
                {
                    campos.SetField("BOTON_CLA1", "07");
                    campos.SetField("NUMPAGINA_7", "4");
                    campos.SetField("texto de verificación5", "Sí");
                    campos.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());

                    // Uses the same gender-violence type list as the violence branch, but marks
                    // IND_EIN44 and writes the type into BOTON_EX44, the field set for this
                    // modality's page.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null && 
                        (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente7principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente7secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente7terciaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente8principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente8secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente8terciaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente16principal || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGeneroSituacionindependiente16secundaria || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.VictimaViolenciadeGéneroPagodirectopordesempleo))
                        campos.SetField("IND_EIN44", "1");

                    campos.SetField("BOTON_EX44",datos.ClausulasContrato.TipoExclusionSocialVictimas!=null? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString():string.Empty);
                    campos.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "7" : string.Empty);
                }
                else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoAgrarioProgramasFomentodeEmpleoAgrario && datos.ModalidadContrato != null)
                {
                    campos.SetField("BOTON_CLA1", "03");
                    campos.SetField("NUMPAGINA_8", "4");
                    campos.SetField("Texto de verificación 44", "Sí");
                    campos.SetField("BOTON_TPCON7", datos.CodigoContrato.ToString());
                    // "002" is written for workers over 52 whose unemployment situation is
                    // SituacionDeDesempleoPDE. Otherwise the field is emptied. With an edad of
                    // exactly 52, nothing is marked.
                    campos.SetField("BOTON_MAY", edad > 52 && datos.ClausulasContrato.SituacionDesempleado.HasValue && datos.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.SituacionDeDesempleoPDE ? "002" : string.Empty);

                    // The same condition combined with the General regime overwrites the "002"
                    // above with "001". The order of these two writes therefore matters.
                    if (edad > 52 && datos.ClausulasContrato.SituacionDesempleado.HasValue && datos.ClausulasContrato.SituacionDesempleado.Value == TipoSituacionDesempleoContratacion.SituacionDeDesempleoPDE && datos.Regimen.Value == RegimenEnum.General)
                        campos.SetField("BOTON_MAY", "001");
                }
                else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoMinisterioJusticiaReconectados && datos.ModalidadContrato != null)
                {
                    campos.SetField("BOTON_CLA1", "04");
                    campos.SetField("NUMPAGINA_9", "4");
                    campos.SetField("Texto de verificación 45", "Sí");
                    campos.SetField("BOTON_TPCON8", datos.CodigoContrato.ToString());
                    // This modality repeats the trial period and collective agreement on its own
                    // page, formatted the same way as the main "Texto 31" and "Texto 36" fields.
                    campos.SetField("Texto 46", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s" : string.Empty);
                    campos.SetField("Texto 51b", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);
                    campos.SetField("BOTON_PAE1", datos.OtrosDatosContratoProgramaActivacionEmpleo ? "9" : string.Empty);
                }
                else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.MinisteriodeJusticiapersonascondependencia && datos.ModalidadContrato != null)
                {
                    campos.SetField("BOTON_CLA1", "05");
                    campos.SetField("NUMPAGINA_10", "4");
                    campos.SetField("Texto de verificación 52", "Sí");
                    campos.SetField("BOTON_TPCON9", datos.CodigoContrato.ToString());
                    // TrabajadorAmparoProgramasFomentoEmpleoAgrario maps true to "01" and false to
                    // "02". The program code, when present, is written as its integer enum value.
                    campos.SetField("BOTON_PEMP", !datos.ClausulasContrato.TrabajadorAmparoProgramasFomentoEmpleoAgrario ? "02" : "01");
                    campos.SetField("BOTON_ISOC", datos.CodigoProgramaEmpleo.HasValue ? ((int)datos.CodigoProgramaEmpleo.Value).ToString() : string.Empty);
                    campos.SetField("Texto 53b", datos.ClausulasContrato.ConvenioColectivo != null ? datos.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty);
                }

                campos.SetField("NUMPAGINA_11", "5");
                // The date line uses the contract start when present and the current time
                // otherwise.
                var fecha = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;

                campos.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                campos.SetField("Renglon19", fecha.Day.ToString());
                // "MMMM" gives the full month name in the current thread culture, so the printed
                // month depends on the server's culture settings.
                campos.SetField("Renglon20", fecha.ToString("MMMM"));
                // Keeps the last two digits of the four-digit year. For example, a year ending in
                // 25 prints "25".
                campos.SetField("Renglon21", fecha.Year.ToString().Substring(2, 2));

                // The company signature image is placed only when a FirmaEmpresa is attached. Its
                // bytes and the target field name are passed to PdfHelper.AddImage.
                if (datos.FirmaEmpresa != null)
                    PdfHelper.AddImage(stamper, campos, "Firma_af_image", datos.FirmaEmpresa.Data);

                campos.SetField("Texto 128", datos.ClausulasAdicionales);

                // Form fields are kept as interactive fields rather than flattened into page
                // content.
                stamper.FormFlattening = false;
            }
            finally
            {
                stamper.Dispose();
            }

            // The template reader is closed only after the stamper has been disposed, because the
            // stamper reads from it until it writes its output.
            reader.Close();

            PdfImportedPage page = null;
            // Reopens the stamped temp file as the page source for the copy pass. This is why the
            // stamper had to be fully disposed first.
            PdfReader reader2 = new PdfReader(plantillaDestino);

            // FileMode.Create overwrites any existing file at rutaFichero.
            using (FileStream fs = new FileStream(rutaFichero, FileMode.Create))
            {
                using (Document document = new Document())
                {
                    using (PdfCopy writer = new PdfCopy(document, fs))
                    {
                        document.Open();

                        // Template pages 1, 2 and 3 are copied for every contract, in this order.
                        page = writer.GetImportedPage(reader2, 1);
                        writer.AddPage(page);

                        page = writer.GetImportedPage(reader2, 2);
                        writer.AddPage(page);

                        page = writer.GetImportedPage(reader2, 3);
                        writer.AddPage(page);

                        // At most one of template pages 4–9 is added, matching the modality branch
                        // that filled its fields above. The modality-to-page mapping here must
                        // stay in step with those branches. A modality outside these six adds no
                        // extra page.
                        if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoProgramasActivacionEmpleo && datos.ModalidadContrato != null)
                        {
                            page = writer.GetImportedPage(reader2, 4);
                            writer.AddPage(page);
                        }
                        else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoVictimasViolencia && datos.ModalidadContrato != null)
                        {
                            page = writer.GetImportedPage(reader2, 5);
                            writer.AddPage(page);
                        }
                        else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoVictimasTerrorismo && datos.ModalidadContrato != null)
                        {
                            page = writer.GetImportedPage(reader2, 6);
                            writer.AddPage(page);
                        }
                        else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoAgrarioProgramasFomentodeEmpleoAgrario && datos.ModalidadContrato != null)
                        {
                            page = writer.GetImportedPage(reader2, 7);
                            writer.AddPage(page);
                        }
                        else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.ContratoMinisterioJusticiaReconectados && datos.ModalidadContrato != null)
                        {
                            page = writer.GetImportedPage(reader2, 8);
                            writer.AddPage(page);
                        }
                        else if (datos.ModalidadContrato.GetValueOrDefault() == ModalidadContratoEnum.MinisteriodeJusticiapersonascondependencia && datos.ModalidadContrato != null)
                        {
                            page = writer.GetImportedPage(reader2, 9);
                            writer.AddPage(page);
                        }

                        // Template page 10 always comes last. It is the page whose date line and
                        // signature were filled above.
                        page = writer.GetImportedPage(reader2, 10);
                        writer.AddPage(page);

                        writer.SetPdfVersion(PdfWriter.PdfVersion17);
                        // Releases the copied reader's data held by the writer before the document
                        // is closed.
                        writer.FreeReader(reader2);
                        document.Close();
                    }
                }
            }

            // The source reader is closed only after the copy has finished and its file stream is
            // disposed, and before the temp file is deleted, because deleting a file still held
            // open could fail.
            reader2.Close();

            // Only the intermediate stamped file is removed here. The finished PDF remains at
            // rutaFichero.
            PdfHelper.DeleteFile(plantillaDestino);

            return true;
        }
    }
}
