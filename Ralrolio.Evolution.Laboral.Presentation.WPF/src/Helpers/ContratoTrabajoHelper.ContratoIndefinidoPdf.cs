/*
 * Fills the indefinite-contract PDF form template from a ContratoTrabajoDto and builds the final
 * document at rutaFichero. ContratoIndefinidoPdf works in two passes. First a PdfStamper writes
 * AcroForm values into a timestamped temporary copy of the template. Then a PdfCopy imports pages
 * 1 to 4, one detail page chosen by ModalidadContrato, and the clause pages prepared by
 * CrearFicherosClausulas through AgregarHojasClausulas. The modality chain that fills fields and
 * the modality chain that picks the detail page test the same enum values, so they must be kept in
 * step. The method also changes the caller's DTO: FinjornadaCompleta for Porobra contracts and
 * RetribucionTotal when IsJaltaTo holds.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;



using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.IO;
using Ralrolio.Evolution.Application.Helpers;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        /// <summary>
        /// Writes the whole contract to rutaFichero and replaces any existing file there. No path
        /// in this method returns false; errors from the PDF or file calls propagate out of it.
        /// tipoComunicacion sets the header label and decides whether the worker's personal data
        /// block is filled.
        /// </summary>
        private bool ContratoIndefinidoPdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion, string cultureCode = null)
        {
            // The blank template is copied out of the embedded resources.
            // The stamper then writes the filled result to a second temp file, and that file is
            // later copied page by page into rutaFichero.
            var pathpdf = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_Indefinido.pdf");
            var filename = "Contrato";
            PdfReader reader;
            // The second temp file is named Contrato plus a day, month, year, hour, minute and
            // second stamp. The stamper writes to this file and the copy pass later reads from it,
            // so it is kept separate from the template copy in pathpdf.
            var pathpdf2 = PdfHelper.GetTempFilePath(filename + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            // AllowOpenWithFullPermissions is a static iTextSharp setting. Setting it here affects
            // every PdfReader opened afterwards in the process, not only the two readers created
            // in this method.
            PdfReader.AllowOpenWithFullPermissions = true;

            // The clause files are created before the stamping pass. The same list is later handed
            // to AgregarHojasClausulas after the detail page, and each entry is deleted at the
            // end; a null list skips only that cleanup.
            IList<string> ficherosClausulas = CrearFicherosClausulas(datos, pathpdf, pathpdf2);

            // This reader is the stamper's source. It is closed only after the using block below,
            // because the stamper reads from it until it is disposed.
            reader = new PdfReader(pathpdf);
            // The FileStream is handed to the stamper. Disposing the stamper at the end of this
            // block finishes writing pathpdf2 and closes it, so the second reader further down can
            // only open the file after that point.
            using (var stamper = new PdfStamper(reader, new FileStream(pathpdf2, FileMode.Create)))
            {
                // The stamped file is declared as PDF 1.7, the same version later set on the final
                // copy.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                // Every SetField call goes through this AcroFields object. Field names must match
                // the template exactly, including the doubled spaces in names such as "Texto
                // verificación 50", because iTextSharp's SetField returns false for an unknown
                // name instead of throwing.
                var form = stamper.AcroFields;

                // Subtracting the birth ticks from the start date gives a DateTime counted from
                // year 1, so Year - 1 is the number of full years. For a birth date of 15/06/1980
                // and a start of 14/06/2025 the result falls in year 45, giving an age of 44; from
                // 15/06/2025 onward it gives 45. When either date is missing, no age is computed.
                var edad = datos.FechaInicioContrato.HasValue && datos.FechaNacimiento.HasValue ? datos.FechaInicioContrato.Value.AddTicks(-datos.FechaNacimiento.Value.Ticks) : (DateTime?)null;
                // difSexage stays null when either date is missing. In C# a <, >= or < comparison
                // against a null int? is always false, and this decides several age-dependent
                // branches further down.
                var difSexage = edad.HasValue ? edad.Value.Year - 1 : (int?)null;

                // Only CopiaBasica and Precontratacion write the header label. For any other
                // communication type the header field keeps whatever the template holds.
                if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    form.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");

                    // The translated NoExisteRepresentanteLegal text is used only when the
                    // signature type is Noiremos and no copy text was entered. Every other
                    // combination writes TextoCopiaBasica, even when it is empty.
                    if (datos.FirmaCopiaBasica == TipoFirmaCopiaBasicaEnum.Noiremos && string.IsNullOrEmpty(datos.TextoCopiaBasica))
                    {
                        form.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    }
                    else
                    {
                        form.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0,90));// Al ser un campo de texto solo puede crear 1 línea de 90
                    }
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.Precontratacion)
                {
                    // Precontratacion is not excluded in the switch further down, so it also fills
                    // the worker's personal data fields.
                    form.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                ///EMPRESA
                form.SetField("ID_EMPR", datos.CifNif.Safe());
                // The company representative and the company identity go into generically named
                // Texto fields. Texto9 and Texto10 take the country name and code, and Texto13 and
                // Texto14 take the town name and code; each pair is blank when its reference is
                // null.
                form.SetField("Texto4", datos.NombreRepresentanteEmpresa.Safe());
                form.SetField("Texto5", datos.NifRepresentanteEmpresa.Safe());
                form.SetField("Texto6", datos.CargoRepresentanteEmpresa.Safe());
                form.SetField("Texto7", datos.RazonSocialEmpresa.Safe());
                form.SetField("Texto8", datos.DomicilioSocialEmpresa.Safe());
                form.SetField("Texto9", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Texto10", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
                form.SetField("Texto13", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Texto14", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo.Safe() : string.Empty);
                form.SetField("Texto19", datos.CodigoPostalEmpresa.Safe());

                form.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // The CCC account code is cut into consecutive slices at offsets 0, 2 and 9, with
                // lengths 2, 7 and 2. An 11-character code 28 1234567 89 fills PRV_CCC with 28,
                // NUM_CCC with 1234567 and DC_CCC with 89.
                form.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                form.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                form.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));

                // The economic activity is written through its ToString form. Texto3441 is set to
                // empty on purpose, so whatever the template holds there is always cleared.
                form.SetField("Texto3331", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
                form.SetField("Texto3441", string.Empty);

                ///CENTRO TRABAJO
                form.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                form.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                form.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                form.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);

                ///TRABAJADOR
                form.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());

                // Contratacion and CopiaBasica leave the worker's document, birth date, social
                // security number, education, nationality and residence fields unwritten. Every
                // other communication type fills them.
                switch (tipoComunicacion)
                {
                    case TipoComunicacionContratoEnum.Contratacion:
                    case TipoComunicacionContratoEnum.CopiaBasica:
                        break;
                    default:                        
                        // PadLeft adds zeros only up to nine characters. An eight-character
                        // document 1234567Z becomes 01234567Z, while a document of nine characters
                        // or more is written unchanged.
                        form.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                        form.SetField("FX_NAC_TRA", datos.FechaNacimiento.HasValue ? datos.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                        // The NAF is cut at offsets 0, 2 and 10 with lengths 2, 8 and 2, which
                        // covers a 12-character number: the first two characters, the next eight,
                        // then the last two.
                        form.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                        form.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                        form.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));
                        // The education level is written twice: as its translated text in
                        // DEN_NVFOR and as its integer enum value in COD_NVFOR. Both fields are
                        // empty when no level is set.
                        form.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty);
                        form.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo).ToString() : string.Empty);

                        form.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                        form.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);

                        form.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                        form.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                        form.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                        form.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);
                        break;
                }

                //TPAGIN
                form.SetField("Texto67", datos.NombreRepresentanteTrabajador.Safe());
                // The worker representative's name, NIF and position are written for every
                // communication type, unlike the worker's own personal data above.
                form.SetField("Texto6851", datos.NifRepresentanteTrabajador.Safe());
                form.SetField("Texto69", datos.CargoRepresentanteTrabajador.Safe());

                // Obtener si se cumple la condición de empresa

                bool EsJaltaTo = datos.IsJaltaTo;
                /////Modalidad Contrato

                form.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());
                // A null Categoria gives an empty category description. FuncionesCategoria fills
                // Texto 17 either way.
                form.SetField("Texto 16", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                form.SetField("Texto 17", datos.ClausulasContrato.FuncionesCategoria.Safe());

                // The work-centre address is followed by two spaces and the town name in brackets
                // when a town is set. With no town, only the address is written.
                string direccionCentroTrabajo = datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);
                form.SetField("Texto 19", direccionCentroTrabajo.Safe());
                form.SetField("Texto verificación 20", datos.ClausulasContrato.ADistancia.Safe());
                form.SetField("Texto 21", datos.ClausulasContrato.DomicilioADistancia.Safe());

                // The fixed-discontinuous block is written only when the clauses mark the contract
                // as fijo discontinuo. Otherwise Texto 22 to Texto 29 and Texto Botón 3 keep
                // whatever the template holds.
                if (datos.ClausulasContrato.EsContratoFijoDiscontinuo)
                {
                    // When IsJaltaTo holds, the work type, the cyclical activity and the duration
                    // use the fixed texts below instead of the DTO values. The convenio and the
                    // estimated working-time fields still come from the DTO.
                    form.SetField("Texto 22", EsJaltaTo ? "TAREAS PEON AGRICOLA CAMPO O TAREAS PEON AGRICOLA ALMACEN" : datos.TrabajosFijosDiscontinuosString.Safe());
                    form.SetField("Texto 23", EsJaltaTo ? "CAMPAÑAS AGRICOLA SEGUN LA TEMPORALIDAD DEL CULTIVO" : datos.ActividadCiclicaIntermitente.Safe());                    
                    form.SetField("Texto 25", EsJaltaTo ? "HASTA FIN DE FUNCIONES CAMPAÑA AGRIC" : datos.DuracionActividad.Safe());
                    // The stored convenio is cast to ConvenioDto. Any non-null value of another
                    // type throws InvalidCastException, here and again where Texto 43 b is filled.
                    form.SetField("Texto 26", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                    form.SetField("Texto 27", datos.ClausulasContrato.JornadaEstimadaFijoDiscontinuo.Safe());
                    form.SetField("Texto 28", datos.ClausulasContrato.TipoJornadaEstimadaFijoDiscontinuo.Safe());
                    form.SetField("Texto 29", datos.ClausulasContrato.DistribucionHorariaFijoDiscontinuo.Safe());
                    form.SetField("Texto Botón 3", datos.ClausulasContrato.PermiteModalidadTiempoParcialFijoDiscontinuo.Safe());
                }

                // BOTON_TIPOJORNADA receives the raw JornadaDeTrabajo value. A value of "1" then
                // fills the full-time hour fields and "2" fills the part-time ones; any other
                // value fills neither set.
                form.SetField("BOTON_TIPOJORNADA", datos.ClausulasContrato.JornadaDeTrabajo.Safe());

                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                {
                    form.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());
                    // Minutes are zero-padded only when they are zero: 0 gives 00, 5 gives 5 and
                    // 30 gives 30. The part-time minutes field below follows the same rule.
                    form.SetField("MM_COMPLETA", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    // Under IsJaltaTo, both the start and the end of the working day are written
                    // as S/C instead of the stored times.
                    form.SetField("INI_JORN_COMPLETA", EsJaltaTo ? "S/C" : datos.ClausulasContrato.InicioJornadaCompleta.Safe());

                    //La Finalización de la jornada va relacionada a la Modalidad de contrato por obra -> Fin de obra
                    if (datos.ModalidadContrato == ModalidadContratoEnum.Porobra)
                    {
                        // For Porobra contracts, the end-of-day value on the caller's DTO is
                        // overwritten with the translated FinDeObra label before it is written, so
                        // the change remains after this call. Under IsJaltaTo the form still shows
                        // S/C.
                        datos.ClausulasContrato.FinjornadaCompleta = ResourceProviderFactory.TranslateLabel("FinDeObra");
                    }
                    form.SetField("FIN_JORN_COMPLETA", EsJaltaTo ? "S/C" : datos.ClausulasContrato.FinjornadaCompleta.Safe());
                }
                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                {
                    form.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                    form.SetField("MM_PARCIAL", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    form.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada.Safe());
                    form.SetField("DIST_JORN_PARCIAL", datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                    // When IsContratoTiempoParcial is set, the complementary-hours choice is
                    // forced to N whatever RealizacionHorasComplementarias holds.
                    form.SetField("BOTON_JORN_PARCIALHC", datos.IsContratoTiempoParcial ? "N" : datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
                }


                // The start date is formatted as dd/MM/yyyy, and a missing start date leaves
                // FX_INICIO empty. The signature date further down instead falls back to the
                // current date.
                form.SetField("FX_INICIO", (datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty));
                // The día/s suffix is added only when DiasPeriodoPrueba is non-empty: 30 gives 30
                // día/s, and an empty value gives an empty field.
                form.SetField("Texto 38", datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + (!string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? " día/s" : string.Empty));
                // The SegunConvenio label is translated once and reused for every pay field that
                // IsJaltaTo replaces.
                string segunConvenio = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                // When the company condition holds, RetribucionTotal is replaced with the translated
                // label before it is written, and the caller's object carries that label after this
                // call; otherwise the stored pay is written as it is.
                if (EsJaltaTo)
                    datos.ClausulasContrato.RetribucionTotal = segunConvenio;
                // Under IsJaltaTo, Texto 39 to Texto 42 all show the label. The convenio
                // description in Texto 43 b is written in either case.
                form.SetField("Texto 39", EsJaltaTo ? segunConvenio : datos.ClausulasContrato.RetribucionTotal.Safe());
                form.SetField("Texto 40", EsJaltaTo ? segunConvenio : datos.ClausulasContrato.TipoRetribucionTotal.Safe());
                // The conditional operator binds more loosely than +. Without IsJaltaTo the whole
                // string of salary concepts, a space and the extra-pay distribution is written;
                // with IsJaltaTo only the label is written.
                form.SetField("Texto 41", EsJaltaTo ? segunConvenio : datos.ClausulasContrato.ConceptosSalariales.Safe() + " " + datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());
                form.SetField("Texto 42", EsJaltaTo ? segunConvenio : datos.ClausulasContrato.DiasVacacionesAnuales.Safe());
                form.SetField("Texto 43 b", datos.ClausulasContrato.ConvenioColectivo != null ? ((ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);

                // BOTON_REL1 receives ContratoRelevo exactly as stored. Only the exact value S
                // fills the relieved-worker block that follows.
                form.SetField("BOTON_REL1", datos.ClausulasContrato.ContratoRelevo.Safe());
                if (datos.ClausulasContrato.ContratoRelevo == "S")
                {
                    // BOTON_REL2 and the employment-service fields are written only when the
                    // relieved-worker type is known. The relieved worker's name and the
                    // substituted worker's data are written in either case.
                    if (datos.TipoTrabajadorRelevado != null)
                    {
                        // The relieved-worker type is written as its integer enum value.
                        form.SetField("BOTON_REL2", datos.TipoTrabajadorRelevado.HasValue ? ((int)datos.TipoTrabajadorRelevado).ToString() : string.Empty);

                        // The service-provision type writes ServicioPublicoEmpleo into Texto 44.
                        // Every other type writes it into Texto 46, together with the fixed-term
                        // contract number and date in Texto 47 and Texto 48.
                        if(datos.TipoTrabajadorRelevado == TipoTrabajadorRelevadoEnum.TrabajadorEnEmpresaFacilitandoServicioPublicoEmpleo)
                        {
                            form.SetField("Texto 44", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                        }
                        else
                        {
                            form.SetField("Texto 46", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                            form.SetField("Texto 47", datos.ClausulasContrato.NumeroContratoDuracionDeterminada.Safe());
                            form.SetField("Texto 48", datos.ClausulasContrato.FechaContratoDuracionDeterminada.Safe());
                        }
                    }

                    // The name parts are joined with single spaces, in the order given name, first
                    // surname, second surname.
                    form.SetField("NOM_TRAR", datos.NombreTrabajadorRelevado.Safe() + " " +
                                              datos.PrimerApellidoTrabajadorRelevado.Safe() + " " +
                                              datos.SegundoApellidoTrabajadorRelevado.Safe());
                    form.SetField("Texto 49", datos.ClausulasContrato.FechaNacimientoTrabajadorSustituido.Safe());
                    form.SetField("Texto2", datos.ClausulasContrato.DireccionCentroTrabajadorSustituido.Safe());
                    form.SetField("Texto 50", datos.ClausulasContrato.PuestoTrabajoTrabajadorSustituido.Safe());
                    form.SetField("Texto 51", datos.ClausulasContrato.CategoriaTrabajadorSustituido.Safe());
                    form.SetField("Texto 52", datos.ClausulasContrato.ReduccionJornadaTrabajadorSustituido.Safe());
                    form.SetField("Texto 53", datos.ClausulasContrato.FechaAltaTrabajadorSustituido.Safe());
                    form.SetField("Texto 54", datos.ClausulasContrato.FechaBajaTrabajadorSustituido.Safe());
                    form.SetField("Texto 55", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajadorSustituido.Safe());
                    form.SetField("Texto 56", datos.ClausulasContrato.NumeroContratoTrabajadorSustituido.Safe());
                    form.SetField("Texto 57", datos.ClausulasContrato.FechaRegistroContratoTrabajadorSustituido.Safe());
                }

                // Texto 58 is written whether or not ContratoRelevo is S.
                form.SetField("Texto 58", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());

                // Each modality branch below sets BOTON_CLA1, a NUMPAGINA field and a check field
                // on that modality's detail page, and usually the contract code as well. The copy
                // chain further down must pick the matching page for the same ModalidadContrato. A
                // modality that is not in this chain fills none of these fields and gets no detail
                // page.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario)
                {
                    form.SetField("BOTON_CLA1", "31");
                    form.SetField("NUMPAGINA_4", "4");
                    form.SetField("Texto  verificación 50", "Sí");
                    form.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora)
                {
                    form.SetField("BOTON_CLA1", "32");
                    form.SetField("NUMPAGINA_5", "4");
                    form.SetField("Texto  verificación 60", "Sí");
                    form.SetField("BOTON_TPCON5", datos.CodigoContrato.ToString());

                    // The nested checks make sure the sex and both dates are present, so difSexage
                    // has a value in the comparisons below.
                    if (datos.Sexo != null)
                    {
                        if (datos.FechaInicioContrato != null)
                        {
                            if (datos.FechaNacimiento != null)
                            {
                                if (datos.Sexo == TipoSexo.Hombre)
                                {
                                    // The four tests for each sex split on age under 45 or at
                                    // least 45, and on disability under 65 or at least 65 percent,
                                    // so at most one of them writes BOTON_DISC1. Each test also
                                    // needs its own bonification code in the list. A man aged 50
                                    // with 33 percent and code 151 gets 71.
                                    if (difSexage < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(150) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    {
                                        form.SetField("BOTON_DISC1", 70.ToString());
                                    }
                                    if (difSexage >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(151) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    {
                                        form.SetField("BOTON_DISC1", 71.ToString());
                                    }
                                    if (difSexage < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(153) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    {
                                        form.SetField("BOTON_DISC1", 72.ToString());
                                    }
                                    if (difSexage >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(154) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    {
                                        form.SetField("BOTON_DISC1", 73.ToString());
                                    }

                                }
                                else if (datos.Sexo == TipoSexo.Mujer)
                                {
                                    // The tests for women mirror the tests for men, with their own
                                    // codes and the values 74 to 77. A woman aged 30 with 70
                                    // percent and code 155 gets 76.
                                    if (difSexage < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(152) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    {
                                        form.SetField("BOTON_DISC1", 74.ToString());
                                    }
                                    if (difSexage >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(364) && datos.ClausulasContrato.PorcentajeMinusvalia < 65)
                                    {
                                        form.SetField("BOTON_DISC1", 75.ToString());
                                    }
                                    if (difSexage < 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(155) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    {
                                        form.SetField("BOTON_DISC1", 76.ToString());
                                    }
                                    if (difSexage >= 45 && datos.ClausulasContrato.Bonificaciones != null && datos.ClausulasContrato.Bonificaciones.Contains(365) && datos.ClausulasContrato.PorcentajeMinusvalia >= 65)
                                    {
                                        form.SetField("BOTON_DISC1", 77.ToString());
                                    }
                                }                            }
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Formacion)
                {
                    form.SetField("BOTON_CLA1", "48");
                    form.SetField("NUMPAGINA_6", "4");
                    form.SetField("Texto  de verificación 60B", "Sí");
                    // The contract code is copied to BOTON_TPCON1B only for 150, 250 or 350. Texto
                    // 61ad and Texto 61as are cleared in every case.
                    if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                    {
                        form.SetField("BOTON_TPCON1B", datos.CodigoContrato.ToString());
                    }
                    form.SetField("Texto 61ad", string.Empty);
                    form.SetField("Texto 61as", string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Prueba)
                {
                    form.SetField("BOTON_CLA1", "33");
                    form.SetField("NUMPAGINA_7", "4");
                    form.SetField("Texto  verificación 61", "Sí");
                    form.SetField("BOTON_TPCON6", datos.CodigoContrato.ToString());
                    // Texto 64 repeats the trial period from Texto 38, with the same día/s rule.
                    form.SetField("Texto 64", !string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + " día/s" : string.Empty);
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.IPTA)
                {
                    form.SetField("BOTON_CLA1", "52");
                    form.SetField("NUMPAGINA_8", "4");
                    form.SetField("TextoIPTA", "Sí");
                    form.SetField("BOTON_TPCON6b", datos.CodigoContrato.ToString());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Desempleados)
                {
                    form.SetField("BOTON_CLA1", "35");
                    form.SetField("Texto  verificación 611", "Sí");
                    form.SetField("NUMPAGINA_9", "4");
                    if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                    {
                        // The field name is built from the code itself. Code 250 writes the value
                        // 250 into "Texto  verificación 61250"; any other code writes nothing
                        // here.
                        form.SetField("Texto  verificación 61" + datos.CodigoContrato.ToString(), datos.CodigoContrato.ToString());
                    }
                    if (datos.ClausulasContrato.Bonificaciones != null)
                    {
                        // Bonificaciones coincidencia certificado contrato
                        if (datos.ClausulasContrato.Bonificaciones.Contains(512))
                        {
                            // These tests overwrite each other in order. Code 512 writes 189, and
                            // then 513, tested in a separate if, replaces it with 189M. Code 514
                            // is tested only when 513 is absent, so a list holding 512 and 514
                            // ends with 190 or 190M.
                            form.SetField("BOTON_DESEMPLEG", "189");
                        }
                        if (datos.ClausulasContrato.Bonificaciones.Contains(513))
                        {
                            form.SetField("BOTON_DESEMPLEG", "189M");
                        }
                        else if (datos.ClausulasContrato.Bonificaciones.Contains(514))
                        {
                            // An unknown age makes difSexage < 45 false, so code 514 then gives
                            // 190M. A worker aged 30 gets 190.
                            if (difSexage < 45)
                            {
                                form.SetField("BOTON_DESEMPLEG", "190");
                            }
                            else
                            {
                                form.SetField("BOTON_DESEMPLEG", "190M");
                            }
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo)
                {
                    form.SetField("BOTON_CLA1", "39");
                    form.SetField("NUMPAGINA_10", "4");
                    form.SetField("Texto verificación 89", "Sí");
                    form.SetField("BOTON_TPCON12", datos.CodigoContrato.ToString());
                    // BOTON_EXCL gets the enum's integer value for the seven listed situations,
                    // and 17 for any other situation that is set. When no situation is set, the
                    // field is not written.
                    if (datos.ClausulasContrato.TipoExclusionSocialVictimas != null)
                    {
                        if (datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimasterrorismo
                            || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimasdeviolenciadomestica
                             || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.PersonaEnRiesgoExclusionSocialRERISS
                              || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.PersonaProcedenteInstitucionesPenitenciarias
                              || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.PersonaPerceptoraRentaGarantiaCiudadaniaCAPV
                              || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.PerceptorPrestacionIntegracionSocialCAPV
                              || datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.PerceptorPrestacionComplementariaVivienda)
                        {
                            form.SetField("BOTON_EXCL", ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString());//[11-16]
                        }
                        else
                        {
                            form.SetField("BOTON_EXCL", "17");//[17]
                        }
                    }
                    // BOTON_INS is 1 only for Victimadeviolenciadegenero and 2 otherwise,
                    // including when no situation is set. BOTON_EX44 gets the situation's integer
                    // value, or an empty string when there is none.
                    form.SetField("BOTON_INS", datos.ClausulasContrato.TipoExclusionSocialVictimas != null && datos.ClausulasContrato.TipoExclusionSocialVictimas.Value == TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero ? "1" : "2"); //El trabajador/a relevado/a tiene alguna de las situaciones que permiten acceder a las bonificaciones previstas en el artículo 44.2 del Real Decreto 1/2015, de 24 de julio: Víctima de violencia de género, Víctima de terrorismo o Personas en riesgo de exclusión social
                    form.SetField("BOTON_EX44", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);

                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Minusvalidos)
                {
                    form.SetField("BOTON_CLA1", "49");
                    form.SetField("NUMPAGINA_11", "4");
                    form.SetField("Texto verificación 89b", "Sí");
                    form.SetField("BOTON_TPCON12b", datos.CodigoContrato.ToString());
                    if (datos.ClausulasContrato.Bonificaciones != null)
                    {
                        // Bonificaciones coincidencia certificado contrato
                        if (datos.ClausulasContrato.Bonificaciones.Contains(502))
                        {
                            form.SetField("BOTON_EXCLb", "A");
                        }
                        else if (datos.ClausulasContrato.Bonificaciones.Contains(504))
                        {
                            form.SetField("BOTON_EXCLb", "B");
                        }
                        else if (datos.ClausulasContrato.Bonificaciones.Contains(503))
                        {
                            form.SetField("BOTON_EXCLb", "C");
                        }
                        else if (datos.ClausulasContrato.Bonificaciones.Contains(515))
                        {
                            form.SetField("BOTON_EXCLb", "D");
                        }
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.Especial)
                {
                    form.SetField("BOTON_CLA1", "40");
                    form.SetField("NUMPAGINA_12", "4");
                    form.SetField("Texto verificación 93", "Sí");
                    form.SetField("BOTON_TPCON13", datos.CodigoContrato.ToString());
                    // BOTON_EX44 is written here from the same exclusion situation and in the same
                    // way as in the Relevo branch.
                    form.SetField("BOTON_EX44", datos.ClausulasContrato.TipoExclusionSocialVictimas != null ? ((int)datos.ClausulasContrato.TipoExclusionSocialVictimas.Value).ToString() : string.Empty);
                    if (datos.ClausulasContrato.Bonificaciones != null)
                    {
                        // Bonificaciones coincidencia certificado contrato
                        if (datos.ClausulasContrato.Bonificaciones.Contains(176))
                        {
                            form.SetField("BOTON_BONEXCL", "1");    //Bonificación para colectivos con seria dificultad de empleo. El trabajador tiene 45 años o mas y 12 meses de inscripción como demandante de empleo en los últimos 18 meses en zonas ZERO, RESA o RERISS
                        }
                        else if (difSexage < 30 && (datos.ClausulasContrato.Bonificaciones.Contains(547) || datos.ClausulasContrato.Bonificaciones.Contains(545)))
                        {
                            form.SetField("BOTON_BONEXCL", "2");    //Bonificación para colectivos con seria dificultad de empleo. Jóvenes inscritos en el Sistema Nacional de Garantía Juvenil
                        }

                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.InteresSocial)
                {
                    form.SetField("BOTON_CLA1", "50");
                    form.SetField("Texto Verificacion13", "Sí");
                    form.SetField("NUMPAGINA_13", "4");
                    // SNGJ receives the contract code only for 150, 250 or 350.
                    if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                    {
                        form.SetField("SNGJ", datos.CodigoContrato.ToString());
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.RelacionLaboralEspecialMenoresImpartirEnsenanzaPrivados)
                {
                    form.SetField("BOTON_CLA1", "51");
                    form.SetField("TextoFP", "Sí");
                    form.SetField("NUMPAGINA_14", "4");

                    // Codes 150, 250 and 350 set BOTON_TPCON13D to SD. Codes 130, 230 and 330 set
                    // it to D and also tick TextoFPb. Any other code leaves both contract fields
                    // unwritten.
                    if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                    {
                        form.SetField("BOTON_TPCON13D", "SD");
                        form.SetField("BOTON_TPCON13a", datos.CodigoContrato.ToString());
                    }
                    else if (datos.CodigoContrato == 130 || datos.CodigoContrato == 230 || datos.CodigoContrato == 330)
                    {
                        form.SetField("BOTON_TPCON13D", "D");
                        form.SetField("BOTON_TPCON13a", datos.CodigoContrato.ToString());
                        form.SetField("TextoFPb", "Sí");//Jornada completa en caso de que el contrato sea M, b,d.
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.PuestaaDisposicion)
                {
                    form.SetField("BOTON_CLA1", "43");
                    form.SetField("NUMPAGINA_16", "4");
                    form.SetField("Texto verificación 101", "Sí");
                    form.SetField("BOTON_TPCON17", datos.CodigoContrato.ToString());
                    // BOTON_ETT is H or M according to the sex, and is not written when the sex is
                    // null or has any other value.
                    if (datos.Sexo == TipoSexo.Hombre)
                    {
                        form.SetField("BOTON_ETT", "H");
                    }
                    else if (datos.Sexo == TipoSexo.Mujer)
                    {
                        form.SetField("BOTON_ETT", "M");
                    }
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.TrabajadoresdefijosdiscontinuousTrabajadorspermanentesdenoeducacion)
                {
                    form.SetField("BOTON_CLA1", "45");
                    form.SetField("NUMPAGINA_17", "4");
                    form.SetField("Texto  verificación 103", "Sí");
                    form.SetField("BOTON_TPCON18", datos.CodigoContrato.ToString());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.PracticasoRelevoCEEJM)
                {
                    form.SetField("BOTON_CLA1", "47");
                    form.SetField("NUMPAGINA_18", "4");
                    form.SetField("Texto de verificación 127", "Sí");
                    // The code groups tick different checks. Codes 139, 109 and 189 tick 116 and
                    // 120; codes 239, 209 and 289 tick 117 and 120; codes 339, 309 and 389 tick
                    // 118 and 121. Other codes tick none of them.
                    if (datos.CodigoContrato == 139 || datos.CodigoContrato == 109 || datos.CodigoContrato == 189)
                    {
                        form.SetField("Texto  verificación 116", "Sí");
                        form.SetField("Texto  verificación 120", "Sí");
                    }
                    if (datos.CodigoContrato == 239 || datos.CodigoContrato == 209 || datos.CodigoContrato == 289)
                    {
                        form.SetField("Texto verificación 117", "Sí");
                        form.SetField("Texto  verificación 120", "Sí");
                    }
                    if (datos.CodigoContrato == 339 || datos.CodigoContrato == 309 || datos.CodigoContrato == 389)
                    {
                        form.SetField("Texto verificación 118", "Sí");
                        form.SetField("Texto verificación 121", "Sí");
                    }

                    // Codes 109, 209 and 309 get a CEE suffix unless GarantiaJuvenil is set: 209
                    // without it writes 209CEE, and with it writes 209. Every other code is
                    // written as it is.
                    form.SetField("BOTON_TPCON21", (datos.CodigoContrato == 109 || datos.CodigoContrato == 209 || datos.CodigoContrato == 309) && !datos.GarantiaJuvenil ? datos.CodigoContrato.ToString()+"CEE" : datos.CodigoContrato.ToString());
                    form.SetField("Texto 119", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajador.Safe());
                    form.SetField("FXCONVE", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty); //Fecha de la firma del convenio
                    form.SetField("Texto 122", datos.ClausulasContrato.ContratoFichaAnterior.Safe());
                    form.SetField("Texto 123", datos.ClausulasContrato.FechaAntiguedad.HasValue ? datos.ClausulasContrato.FechaAntiguedad.Value.ToString("dd/MM/yyyy") : string.Empty);
                    form.SetField("Texto 124", datos.ClausulasContrato.ServicioPublicoEmpleoTrabajadorFichaAnterior.Safe());
                    form.SetField("Texto 125", datos.ClausulasContrato.FechaRegistroContratoTrabajadorFichaAnterior.HasValue ? datos.ClausulasContrato.FechaRegistroContratoTrabajadorFichaAnterior.Value.ToString("dd/MM/yyyy") : string.Empty);
                    // The previous record's registration number is used first. When it is null or
                    // empty, the current NumeroRegistroContratoTrabajador is written instead.
                    form.SetField("Texto 126", !string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe());
                }
                else if (datos.ModalidadContrato == ModalidadContratoEnum.DisminuciónjornadagenteClero)
                {
                    form.SetField("BOTON_CLA1", "46");
                    form.SetField("NUMPAGINA_19", "4");
                    form.SetField("Texto de verificación 102bis", "Sí");
                    // BOTON_OTR is set to 2 only for that one special-relation type. Otherwise it
                    // keeps whatever the template holds.
                    if (datos.ClausulasContrato.RelacionLaboralCaracterEspecial != null && datos.ClausulasContrato.RelacionLaboralCaracterEspecial.Value == TipoRelacionLaboralCaracterEspecialEnum.ClaustralDesempañaCargoRetribuidoAyuntamiento)
                    {
                        form.SetField("BOTON_OTR", "2");
                    }
                }
                ///RELLENO FIRMAS
                form.SetField("NUMPAGINA_20", "5");
                // The signature place and date come from the company's town and the start date, or
                // the current date when no start date is set. The month is written as a name,
                // formatted by the current thread culture through MMMM.
                DateTime fecha = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;
                form.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Renglon19", fecha.Day.ToString());
                form.SetField("Renglon20", fecha.ToString("MMMM"));
                form.SetField("Renglon21", fecha.Year.ToString());
                if (datos.FirmaEmpresa != null)
                {
                    // The company signature image is placed only when FirmaEmpresa is set.
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", datos.FirmaEmpresa.Data);
                }

                //RENDERIZADO DE INFORME - Con el boton a true se permitiria editar 
                //el PDF de forma visual (marcando/deselecionando, escribiendo texto en los campos habilitados)
                form.SetField("BOTON_ERE", datos.IND_ERE ? "Sí" : "No"); //Indicador de si es ERE
                // With flattening turned off, the filled AcroForm fields remain form fields in
                // pathpdf2 instead of being merged into the page content.
                stamper.FormFlattening = false;
            }
            // The template reader is closed only after the stamper has been disposed, because the
            // stamper reads from it until then.
            reader.Close();

            PdfImportedPage page = null;

            // pathpdf2 is complete at this point because the stamper's using block has already
            // closed it. This second reader is the source of every page copied below.
            reader = new PdfReader(pathpdf2);

            // FileMode.Create replaces any file that already exists at rutaFichero.
            using (var fileStream = new FileStream(rutaFichero, FileMode.Create))
            {
                using (var doc = new iTextSharp.text.Document())
                {
                    using (var copy = new PdfCopy(doc, fileStream))
                    {
                        doc.Open();

                        // GetImportedPage counts pages from 1. Pages 1 to 4 are copied in order
                        // for every modality.
                        page = copy.GetImportedPage(reader, 1);
                        copy.AddPage(page);

                        // Detalle contratos parte 1: Común a todas las modalidades
                        page = copy.GetImportedPage(reader, 2);
                        copy.AddPage(page);
                    
                        // Detalle contratos parte 2: Común a todas las modalidades
                        page = copy.GetImportedPage(reader, 3);
                        copy.AddPage(page);
                        // Detalle contratos parte 3: Común a todas las modalidades
                        page = copy.GetImportedPage(reader, 4);
                        copy.AddPage(page);

                        /////Página de hoja detalle con la modalidad del contrato
                        if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario)
                        {
                            // Detalle contrato indefinido
                            page = copy.GetImportedPage(reader, 5);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora)
                        {
                            // Detalle contrato interinidad
                            page = copy.GetImportedPage(reader, 6);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.Formacion)
                        {
                            // Detalle contrato formaciony aprendizaje
                            page = copy.GetImportedPage(reader, 7);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.Prueba)
                        {
                            // Detalle contrato Prueba
                            page = copy.GetImportedPage(reader, 8); 
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.IPTA)
                        {
                            // Detalle contrato IPTA
                            page = copy.GetImportedPage(reader, 9);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.Desempleados)
                        {
                            // Detalle contrato Desempleados
                            page = copy.GetImportedPage(reader, 10);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_Relevo)
                        {
                            // Detalle contrato Relevo
                            page = copy.GetImportedPage(reader, 11);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.Minusvalidos)
                        {
                            // Detalle contrato Minusvalidos
                            page = copy.GetImportedPage(reader, 12);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.Especial)
                        {
                            // Detalle contrato Especial
                            page = copy.GetImportedPage(reader, 13);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.InteresSocial)
                        {
                            // Detalle contrato InteresSocial
                            page = copy.GetImportedPage(reader, 14);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.RelacionLaboralEspecialMenoresImpartirEnsenanzaPrivados)
                        {
                            // Detalle contrato RelacionLaboralEspecialMenores
                            page = copy.GetImportedPage(reader, 15);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.PuestaaDisposicion)
                        {
                            // Detalle contrato PuestaaDisposicion
                            page = copy.GetImportedPage(reader, 16);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.TrabajadoresdefijosdiscontinuousTrabajadorspermanentesdenoeducacion)
                        {
                            // Detalle contrato TrabajadoresdefijosdiscontinuousTrabajadorspermanentesdenoeducacion
                            page = copy.GetImportedPage(reader, 17);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.PracticasoRelevoCEEJM)
                        {
                            // Detalle contrato PracticasoRelevoCEEJM
                            page = copy.GetImportedPage(reader, 18);
                            copy.AddPage(page);
                        }
                        else if (datos.ModalidadContrato == ModalidadContratoEnum.DisminuciónjornadagenteClero)
                        {
                            // Detalle contrato DisminuciónjornadagenteClero
                            page = copy.GetImportedPage(reader, 19);
                            copy.AddPage(page);
                        }

                        // Agregamos las páginas de clausulas
                        AgregarHojasClausulas(ficherosClausulas, page, copy, 20);
                        // The copy is declared PDF 1.7, like the stamped file. FreeReader releases
                        // the data PdfCopy keeps for this reader before the document is closed.
                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        copy.FreeReader(reader);
                        // Closing the document finishes writing rutaFichero. The using blocks then
                        // dispose the copy, the document and the stream.
                        doc.Close();
                    }
                }
            }
            // The second reader is closed only after the copy is complete, and only then is its
            // source file pathpdf2 deleted.
            reader.Close();
            PdfHelper.DeleteFile(pathpdf2);
            // The clause files are deleted one by one. A null list from CrearFicherosClausulas
            // skips this step.
            if (ficherosClausulas != null)
            {
                foreach (string ficheroClausula in ficherosClausulas)
                {
                    PdfHelper.DeleteFile(ficheroClausula);
                }
            }
            // This is the only return statement, so a call that completes always reports true.
            return true;
        }
    }
}
