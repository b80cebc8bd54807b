/*
 * Produces the filled seasonal-permanent (fijo discontinuo) employment contract PDF at a
 * caller-supplied path. The form template is first filled into an intermediate file through
 * PdfStamper, using the contract DTO. The communication type decides which header and worker
 * fields are written, and the working-day, relief-contract and modality values pick further
 * branches. A PdfCopy pass then copies selected pages of that file into the final document. The
 * intermediate file and any clause files returned by CrearFicherosClausulas are deleted at the
 * end.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;
using System.Security.Cryptography;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
		/// <summary>
		/// Fills the seasonal-permanent contract form into a temporary file, then copies pages 1-3,
		/// page 4 only for ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario, and page 5 into rutaFichero, deleting
		/// the temporary files afterwards. FechaInicioContrato must have a value, or reading
		/// .Value throws before any field is written.
		/// </summary>
		private void GenerarContratoTrabajoArabeFijoDiscontinuoPdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion)
        {
            // Path of the form template that both CrearFicherosClausulas and the PdfReader below
            // read from.
            var rutaFicheroPlantilla = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_FijosDiscontinuosArabe.pdf");            
            // The intermediate file name gets a day-month-year-hour-minute-second stamp from the
            // current time. This file is written by the stamper and later read back for the page
            // copy.
            string rutaFicheroAux = PdfHelper.GetTempFilePath( "Contrato" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static iTextSharp switch, so it affects every PdfReader in the process,
            // not only the ones opened here.
            PdfReader.AllowOpenWithFullPermissions = true;
            
            // Takes the template and intermediate paths before the stamper opens the template. The
            // returned names are kept only so those files can be deleted once the final PDF is
            // written.
            var nombresFicherosClausulas = CrearFicherosClausulas(datos, rutaFicheroPlantilla, rutaFicheroAux);

            var reader = new PdfReader(rutaFicheroPlantilla);

            // Disposing the stamper at the end of this block writes the filled form into
            // rutaFicheroAux. That file must be complete before it is reopened as inputPdf further
            // down.
            using (var stamper = new PdfStamper(reader, new FileStream(rutaFicheroAux, FileMode.Create)))
            {               
                // Marks the intermediate document as PDF 1.7; the final copy is set to the same
                // version.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                var form = stamper.AcroFields;

                
                var fechaNacimiento = datos.FechaNacimiento.GetValueOrDefault();

                var fechaInicioContrato = datos.FechaInicioContrato.Value;

                DateTime diferenciaFechas = fechaInicioContrato.AddTicks(-fechaNacimiento.Ticks);


                int anyosTrabajador = diferenciaFechas.Year;
                // Only Copia and PreContrato write the header field; any other communication type
                // leaves it blank.
                if (tipoComunicacion == TipoComunicacionContratoEnum.Copia)
                {
                    // For a basic copy, the legal-representative field gets the translated "no
                    // legal representative" label when the firm signature type is
                    // NoHasyAportaReferencia and no text was given. Otherwise the text is cut to
                    // its first 90 characters.
                    form.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");

                    if (datos.FirmaCopiaBasica == TipoFirmaCopiaBasicaEnum.NoHasyAportaReferencia && string.IsNullOrEmpty(datos.TextoCopiaBasica))
                        form.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    else
                        form.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.PreContrato)
                {
                    form.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                // Company and representative data are written for every communication type. Each
                // nullable reference is checked first, so a missing country, town or activity
                // leaves its field empty.
                form.SetField("ID_EMPR", datos.CifNif.Safe());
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
                // REG_CCC reads through datos.Regimen with no null check, so the regime must be
                // set.
                form.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // The CCC string is split into three slices: characters 0–1, 2–8 and 9–10. An
                // 11-character code fills all three fields.
                form.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                form.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                form.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));
                form.SetField("Texto3331", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);
                // Texto3441 is always written as an empty string.
                form.SetField("Texto3441", string.Empty);
                form.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                form.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                form.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                form.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);
                // The full name joins name and both surnames with single spaces, so a missing
                // second surname leaves a trailing space.
                form.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());

                // CambioPrevisto and Copia skip the worker's identity, birth date, NAF, education
                // and residence fields. Every other type, PreContrato included, fills them.
                switch (tipoComunicacion)
                {
                    case TipoComunicacionContratoEnum.CambioPrevisto:
                    case TipoComunicacionContratoEnum.Copia:
                        break;
                    default:
                        // The DNI/NIF is left-padded with zeros to nine characters, so "1234567X"
                        // becomes "01234567X". Longer values are not cut.
                        form.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                        form.SetField("FX_NAC_TRA", datos.FechaNacimiento.HasValue ? datos.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                        // The NAF is split into characters 0–1, 2–9 and 10–11, so a 12-character
                        // number fills all three fields.
                        form.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                        form.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                        form.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));                        
                        form.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue? datos.NivelFormativo.Value.GetTranslatedValue():string.Empty);
                        // COD_NVFOR holds the enum's numeric value, while DEN_NVFOR holds its
                        // translated name.
                        form.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo.Value).ToString() : string.Empty);
                        form.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                        form.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                        form.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                        form.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                        form.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                        form.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);                        
                        break;
                }

                form.SetField("Texto67", datos.NombreRepresentanteTrabajador.Safe());
                form.SetField("Texto6851", datos.NifRepresentanteTrabajador.Safe());
                form.SetField("Texto69", datos.CargoRepresentanteTrabajador.Safe());


                // IsJaltaTo switches several fields below to fixed wording or to the "per
                // agreement" label instead of the clause values.
                var isJaltaTo = datos.IsJaltaTo;

                form.SetField("DEN_OCUP", datos.ClausulasContrato.PuestoTrabajo.Safe());

                form.SetField("Texto 16", datos.ClausulasContrato.Categoria != null ? datos.ClausulasContrato.Categoria.Descripcion.Safe() : string.Empty);
                form.SetField("Texto 17", datos.ClausulasContrato.FuncionesCategoria.Safe());

                // The work-centre address gets the town name appended in parentheses after two
                // spaces, when a town is set. With no town, only the clause address is used.
                var direccionCentroTrabajo = datos.ClausulasContrato.DireccionDomSocCentro + (datos.PoblacionCentroTrabajo != null ? "  (" + datos.PoblacionCentroTrabajo.Nombre.Safe() + ")" : string.Empty);

                form.SetField("Texto 19", direccionCentroTrabajo.Safe());
                form.SetField("Texto verificación 20", datos.ClausulasContrato.ADistancia.Safe());
                form.SetField("Texto 21", datos.ClausulasContrato.DomicilioADistancia.Safe());

                // Texto 22 to Texto 29 and Texto Botón 3 are filled only when the clause marks the
                // contract as fijo discontinuo; otherwise they stay blank.
                if (datos.ClausulasContrato.EsContratoFijoDiscontinuo)
                {

                    // When IsJaltaTo is set, these three fields receive fixed
                    // agricultural-campaign wording instead of the clause values.
                    form.SetField("Texto 22", isJaltaTo ? "TAREAS PEON AGRICOLA CAMPO O TAREAS PEON AGRICOLA ALMACEN" : datos.ClausulasContrato.ActividadProfesionalTrabajadorFijoDiscontinuo.Safe());
                    form.SetField("Texto 23", isJaltaTo ? "CAMPAÑAS AGRICOLA SEGUN LA TEMPORALIDAD DEL CULTIVO" : datos.ClausulasContrato.ActividadProfesionalEmpresaFijoDiscontinuo.Safe());
                    form.SetField("Texto 25", isJaltaTo ? "HASTA FIN DE FUNCIONES CAMPAÑA AGRIC" : datos.ClausulasContrato.DuracionEstimadaActividadProfesionalFijoDiscontinuo.Safe());



                    // The collective agreement is cast to ConvenioDto, so any other runtime type
                    // throws InvalidCastException here.
                    form.SetField("Texto 26", datos.ClausulasContrato.ConvenioColectivo != null ? ((Evolution.Laboral.Application.Dto.Empresas.Convenios.ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                    form.SetField("Texto 27", datos.ClausulasContrato.JornadaEstimadaFijoDiscontinuo.Safe());
                    form.SetField("Texto 28", datos.ClausulasContrato.TipoJornadaEstimadaFijoDiscontinuo.Safe());
                    form.SetField("Texto 29", datos.ClausulasContrato.DistribucionHorariaFijoDiscontinuo.Safe());
                    form.SetField("Texto Botón 3", datos.ClausulasContrato.PermiteModalidadTiempoParcialFijoDiscontinuo.Safe());
                }

                
                // JornadaDeTrabajo is "1" for the full-day block and "2" for the part-day block.
                // Any other value fills neither block.
                form.SetField("BOTON_TIPOJORNADA", datos.ClausulasContrato.JornadaDeTrabajo.Safe());
                if (datos.ClausulasContrato.JornadaDeTrabajo == "1")
                {

                    // The full-day hour and minute fields are fed from the JornadaTiempoParcial
                    // values. Zero minutes print as "00", while 5 prints as "5" with no padding.
                    form.SetField("HOR_COMPLETA", datos.JornadaTiempoParcialHoras.ToString());                    
                    form.SetField("MM_COMPLETA", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    form.SetField("INI_JORN_COMPLETA", isJaltaTo ? "S/C" : datos.ClausulasContrato.InicioJornadaCompleta.Safe());
                    
                    // For ObraConstruccion the end-of-day clause in the caller's DTO is replaced
                    // by the translated "end of works" label. That change outlives this call, and
                    // IsJaltaTo still prints "S/C" here instead.
                    if (datos.ModalidadContrato == ModalidadContratoEnum.ObraConstruccion)
                    {
                        datos.ClausulasContrato.FinjornadaCompleta = ResourceProviderFactory.TranslateLabel("FinDeObra");
                    }

                    form.SetField("FIN_JORN_COMPLETA", isJaltaTo ? "S/C" : datos.ClausulasContrato.FinjornadaCompleta.Safe());
                }
                else if (datos.ClausulasContrato.JornadaDeTrabajo == "2")
                {
                    form.SetField("HOR_PARCIAL", datos.JornadaTiempoParcialHoras.ToString());
                    form.SetField("MM_PARCIAL", datos.JornadaTiempoParcialMinutos != 0 ? datos.JornadaTiempoParcialMinutos.ToString() : "00");
                    form.SetField("BOTON_JORN", datos.ClausulasContrato.TipoJornada.Safe());
                    form.SetField("DIST_JORN_PARCIAL", datos.ClausulasContrato.DistribucionJornadaTrabajo.Safe());
                    // When the contract is marked part-time, the complementary-hours button is
                    // forced to "N" whatever the clause says.
                    form.SetField("BOTON_JORN_PARCIALHC", datos.IsContratoTiempoParcial ? "N" : datos.ClausulasContrato.RealizacionHorasComplementarias.Safe());
                }

                form.SetField("FX_INICIO", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                // A non-empty probation value gets " día/s" appended, so "15" shows as "15 día/s".
                // An empty value leaves the field empty.
                form.SetField("Texto 38", datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + (!string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? " día/s" : string.Empty));
                // Translated once and reused for Texto 39–42 when IsJaltaTo is set.
                string cadenaSegunConvenio = ResourceProviderFactory.TranslateLabel("SegunConvenio");
                // When IsJaltaTo is set, RetribucionTotal in the caller's DTO is overwritten with
                // the "per agreement" label, which Texto 39 then shows.
                if (isJaltaTo)
                    datos.ClausulasContrato.RetribucionTotal = cadenaSegunConvenio;

                form.SetField("Texto 39", isJaltaTo ? cadenaSegunConvenio : datos.ClausulasContrato.RetribucionTotal.Safe());
                form.SetField("Texto 40", isJaltaTo ? cadenaSegunConvenio : datos.ClausulasContrato.TipoRetribucionTotal.Safe());
                // Outside the IsJaltaTo case, the salary concepts and the distributed extra
                // payments share one field, separated by a space.
                form.SetField("Texto 41", isJaltaTo ? cadenaSegunConvenio : datos.ClausulasContrato.ConceptosSalariales.Safe() + " " + datos.ClausulasContrato.PagasExtrasDistribuidas.Safe());
                form.SetField("Texto 42", isJaltaTo ? cadenaSegunConvenio : datos.ClausulasContrato.DiasVacacionesAnuales.Safe());                
                form.SetField("Texto 43 b", datos.ClausulasContrato.ConvenioColectivo != null ? ((Evolution.Laboral.Application.Dto.Empresas.Convenios.ConvenioDto)datos.ClausulasContrato.ConvenioColectivo).Descripcion.Safe() : string.Empty);
                form.SetField("BOTON_REL1", datos.ClausulasContrato.ContratoRelevo.Safe());

                // The relief-contract fields are written only when ContratoRelevo is exactly "S".
                if (datos.ClausulasContrato.ContratoRelevo == "S")
                {

                    // The relieved-worker type decides which public-employment-service fields get
                    // the value: Texto 44 for Indefinido, or Texto 46–48 for any other type. When
                    // no type is set, none of them are filled, but the relieved worker's details
                    // below still are.
                    if (datos.TipoTrabajadorRelevado != null)
                    {
                        form.SetField("BOTON_REL2", datos.TipoTrabajadorRelevado.HasValue ? ((int)datos.TipoTrabajadorRelevado.Value).ToString() : string.Empty);

                        if (datos.TipoTrabajadorRelevado.HasValue && datos.TipoTrabajadorRelevado.Value == TipoTrabajadorRelevadoEnum.Indefinido)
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
                    form.SetField("NOM_TRAR", datos.NombreTrabajadorRelevado.Safe() + " " + datos.PrimerApellidoTrabajadorRelevado.Safe() + " " + datos.SegundoApellidoTrabajadorRelevado.Safe());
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

                // Texto 58 gets the public employment service value whether or not this is a
                // relief contract.
                form.SetField("Texto 58", datos.ClausulasContrato.ServicioPublicoEmpleo.Safe());
                // Only the ordinary indefinite modality fills the page-4 fields: clause button 31,
                // page number 4, the check text and the contract code. The same test later decides
                // whether page 4 is copied at all.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario)
                {
                    form.SetField("BOTON_CLA1", "31");
                    form.SetField("NUMPAGINA_4", "4");
                    form.SetField("Texto  verificación 50", "Sí");
                    form.SetField("BOTON_TPCON4", datos.CodigoContrato.ToString());

                }
                // The closing page is numbered 5 even when page 4 is left out of the final
                // document.
                form.SetField("NUMPAGINA_20", "5");

                // The signing place and date use the contract start date, or the current time if
                // it has none. The month is written as a full name in the current culture's
                // format.
                var fecha = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;

                form.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Renglon19", fecha.Day.ToString());
                form.SetField("Renglon20", fecha.ToString("MMMM"));
                form.SetField("Renglon21", fecha.Year.ToString());

                // The company signature image is placed on the "Firma_af_image" field only when a
                // signature is present.
                if (datos.FirmaEmpresa != null)
                {
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", datos.FirmaEmpresa.Data);
                }
                // Flattening is off, so the form fields stay editable in the intermediate file and
                // in the pages copied from it.
                stamper.FormFlattening = false;
            }

            // The template reader is closed only after the stamper block has finished writing the
            // intermediate file.
            reader.Close();

            PdfImportedPage page = null;

            // Reads the filled intermediate file back. Its pages are imported by number, so it
            // must have at least five pages.
            PdfReader inputPdf = new PdfReader(rutaFicheroAux);

            using (FileStream fs = new FileStream(rutaFichero, FileMode.Create))
            {
                using (Document document = new Document())
                {
                    using (PdfCopy writer = new PdfCopy(document, fs))
                    {
                        document.Open();

                        // Pages 1 to 3 are always copied in order.
                        page = writer.GetImportedPage(inputPdf, 1);
                        writer.AddPage(page);

                        page = writer.GetImportedPage(inputPdf, 2);
                        writer.AddPage(page);

                        page = writer.GetImportedPage(inputPdf, 3);
                        writer.AddPage(page);

                        // Page 4 is copied only for the ordinary indefinite modality, which
                        // matches the fields filled for that page above.
                        if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Indefinido_IndefinidoOrdinario)
                        {
                            page = writer.GetImportedPage(inputPdf, 4);
                            writer.AddPage(page);
                        }

                        // The last page of the output is page 5 of the intermediate file.
                        page = writer.GetImportedPage(inputPdf, 5);
                        writer.AddPage(page);

                        writer.SetPdfVersion(PdfWriter.PdfVersion17);                        
                        // FreeReader writes out what is still pending from inputPdf and releases
                        // its data from the copy. This happens before the document is closed.
                        writer.FreeReader(inputPdf);
                        document.Close();
                    }
                }
            }

            // inputPdf is closed only after the output document is finished. The intermediate file
            // can then be deleted.
            inputPdf.Close();

            PdfHelper.DeleteFile(rutaFicheroAux);

            // CrearFicherosClausulas may return null, in which case there are no clause files to
            // delete.
            if (nombresFicherosClausulas != null)
            {
                foreach (string ficheroClausula in nombresFicherosClausulas)
                {
                    PdfHelper.DeleteFile(ficheroClausula);
                }
            }
        }
    }
}
