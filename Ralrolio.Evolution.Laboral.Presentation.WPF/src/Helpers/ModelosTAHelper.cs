/*
 * Fills a PDF form template once per worker and returns the paths of the files it writes.
 * GenerarTA2S asks the injected IModelosTAService for the data of every worker in one call. It
 * then loops over the workers, pairing each one with its record. For each worker it copies the
 * embedded template to a temporary file, opens it with iTextSharp, stamps the form fields into a
 * new file in the folder of the given path, and then deletes the temporary copy. The service
 * passed to the constructor is the only state shared between calls.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using iTextSharp.text.pdf;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Ralrolio.Evolution.Application.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// Holds only the service dependency, so one instance can run GenerarTA2S several times; every
    /// call builds its own files and returns its own list.
    /// </summary>
    public class ModelosTAHelper
    {
        /// <summary>
        /// Supplies the form data for GenerarTA2S; it is set once by the constructor and never
        /// replaced.
        /// </summary>
        private IModelosTAService ModelosTAService { get; set; }

        /// <summary>
        /// Receives the service that GenerarTA2S queries for worker data.
        /// </summary>
        public ModelosTAHelper(
            IModelosTAService modelosTAService)
        {
            this.ModelosTAService = modelosTAService;
        }



        /// <summary>
        /// Writes one filled PDF per worker to the folder containing rutaCompleta and returns their
        /// full paths in the order of the workers. Only the directory part of rutaCompleta is used:
        /// for "dir\report.pdf" the files go into "dir" and the name "report.pdf" is ignored.
        /// periodoInicial is passed to the service and not used anywhere else here.
        /// </summary>
        public IList<string> GenerarTA2S(string rutaCompleta, List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas
            , DateTime periodoInicial)
        {
            // Stays empty and is returned as an empty list when trabajadores is null or has no
            // items.
            IList<string> ficheroGenerados = new List<string>();
            if (trabajadores != null && trabajadores.Count > 0)
            {                
                // Fetches the data of all workers in one call before the loop, so the service is
                // not queried once per worker.
                IList<DatosTA2SDto> datosTA2S = this.ModelosTAService.GetDatosTA2S(trabajadores, periodoInicial);
                foreach (var trabajador in trabajadores)
                {
                    // A record matches only when both TrabajadorId and FichaId agree, so a worker
                    // with several fichas gets the one named by IdFichaReferida.
                    var datosTA2STrabajador = datosTA2S.FirstOrDefault(x => x.TrabajadorId == trabajador.Id && x.FichaId == trabajador.IdFichaReferida);

                    // Each worker gets a fresh copy of the template resource, which is deleted
                    // again after stamping.
                    string tempFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "TA_2S.pdf");
                    // The name joins code, full name, NifCif, company code and a timestamp. "hh"
                    // is the 12-hour hour, so a time of 14:05:09 ends the name with "020509".
                    string fileName = $"TA_2S_{trabajador.CodigoTrabajador}_{trabajador.NombreCompleto}__{trabajador.NifCif}_{trabajador.CodigoEmpresa}_{DateTime.Now.ToString("ddMMyyyyhhmmss")}.pdf";
                    // FileMode.Create below replaces any existing file with this exact name.
                    var fileNamePath = Path.Combine(Path.GetDirectoryName(rutaCompleta), fileName);

                    // This is a static iTextSharp setting, so it applies to every PdfReader in the
                    // process, not only to this one. It lets a template that has an owner password
                    // be opened and stamped.
                    PdfReader.AllowOpenWithFullPermissions = true;
                    PdfReader reader = new PdfReader(tempFile);
                    // Disposing the stamper writes the finished PDF and closes the FileStream, so
                    // the output file is complete only after this block ends.
                    using (var stamper = new PdfStamper(reader,
                    new FileStream(fileNamePath, FileMode.Create)))
                    {

                        // Field names must match the template's AcroFields exactly, including case
                        // and accents. In iTextSharp, SetField on a name the form lacks returns
                        // false and writes nothing.
                        AcroFields fields = stamper.AcroFields;
                        fields.SetField("Apellido1", datosTA2STrabajador.Apellido.Safe());
                        fields.SetField("Apellido2", datosTA2STrabajador.SegundoApellido.Safe());
                        fields.SetField("Nombre", datosTA2STrabajador.Nombre.Safe());
                        fields.SetField("NASS", datosTA2STrabajador.NAF.Safe());
                        // A missing birth date leaves day, month and year empty; otherwise each
                        // part is written without padding, so day 7 is "7".
                        fields.SetField("dia", datosTA2STrabajador.FechaNacimiento == null ? string.Empty : datosTA2STrabajador.FechaNacimiento.Value.Day.ToString());
                        fields.SetField("mes", datosTA2STrabajador.FechaNacimiento == null ? string.Empty : datosTA2STrabajador.FechaNacimiento.Value.Month.ToString());
                        fields.SetField("año", datosTA2STrabajador.FechaNacimiento == null ? string.Empty : datosTA2STrabajador.FechaNacimiento.Value.Year.ToString());
                        // A percentage of 0 leaves the field empty. Other values use two decimals
                        // in the current culture, so 33 becomes "33,00" or "33.00".
                        fields.SetField("Discapacidad", datosTA2STrabajador.PorcentajeMinusvaliaTrabajador == 0 ? string.Empty : datosTA2STrabajador.PorcentajeMinusvaliaTrabajador.ToString("n2"));

                        // NIE is written as "NIE" and NIF as "DNI"; a null type or any other enum
                        // value gives an empty string.
                        string nif = datosTA2STrabajador.TipoDocumento == null ? string.Empty : (datosTA2STrabajador.TipoDocumento == TipoDocumentoNifEnum.NIE ? "NIE" : (datosTA2STrabajador.TipoDocumento == TipoDocumentoNifEnum.NIF ? "DNI" : string.Empty));
                        fields.SetField("TipoDocumentoIdentificativo", nif);
                        fields.SetField("NumDoc", datosTA2STrabajador.NifCif);
                                          
                        fields.SetField("Domicilio", datosTA2STrabajador.Domicilio);
                        fields.SetField("Correo", datosTA2STrabajador.Email.Safe());
                        fields.SetField("Casilla de verificación2", "");
                        fields.SetField("Casilla de verificación3", "");
                        fields.SetField("Telefono", datosTA2STrabajador.Movil.Safe());
                        // The action depends only on FechaBaja: null gives "Alta" and any date
                        // gives "Baja".
                        fields.SetField("Accion", datosTA2STrabajador.FechaBaja == null ? "Alta" : "Baja");
                        fields.SetField("CausaABVD", datosTA2STrabajador.TipoCausaBajaCendar == null ? string.Empty : datosTA2STrabajador.TipoCausaBajaCendar.Value.ToString());

                        // The inactivity date is written only when there is at least one
                        // inactivity day.
                        if (datosTA2STrabajador.VariacionInactividad != null && datosTA2STrabajador.VariacionInactividad.Dias != null && datosTA2STrabajador.VariacionInactividad.Dias.Count > 0)
                        {
                            // With a FechaBaja the latest day is taken, and without one the
                            // earliest. For days 5, 9 and 12 this gives 12 with "Fin" or 5 with
                            // "Inicio".
                            DateTime ? fechaVariacionInactividad = null;
                            if (datosTA2STrabajador.FechaBaja != null)

                                fechaVariacionInactividad = datosTA2STrabajador.VariacionInactividad.Dias.OrderBy(x => x.Fecha).LastOrDefault().Fecha;

                            else

                                fechaVariacionInactividad = datosTA2STrabajador.VariacionInactividad.Dias.OrderBy(x => x.Fecha).FirstOrDefault().Fecha;

                            if (fechaVariacionInactividad != null)
                            {
                                fields.SetField("Inactividad", datosTA2STrabajador.FechaBaja == null ? "Inicio" : "Fin");
                                fields.SetField("DSit", fechaVariacionInactividad.Value.Day.ToString());
                                fields.SetField("MSit", fechaVariacionInactividad.Value.Month.ToString());
                                fields.SetField("ASit", fechaVariacionInactividad.Value.Year.ToString());
                            }
                        }

                        // RazonSocial gets NombreEmpresa, while EmpOrigen further down gets the
                        // RazonSocial property, so the two form fields come from different
                        // properties.
                        fields.SetField("RazonSocial", datosTA2STrabajador.NombreEmpresa.Safe());
                        fields.SetField("Reg_SistEsp", datosTA2STrabajador.RegimenLaboral == null ? string.Empty : datosTA2STrabajador.RegimenLaboral.Descripcion.Safe());
                        fields.SetField("CCC", datosTA2STrabajador.CodigoCuentaCotizacion.Safe());
                        fields.SetField("DomicilioEmp", datosTA2STrabajador.DomicilioEmpresa.Safe());
                        fields.SetField("Contrato", datosTA2STrabajador.CodigoContrato.Safe().ToString());

                        // The start date is split into day, month and year the same way as the
                        // birth date. The end date fields are set only when
                        // FechaFinVacacionesNoDisfrutadas has a value.
                        fields.SetField("DIni", datosTA2STrabajador.FechaAlta == null ? string.Empty : datosTA2STrabajador.FechaAlta.Value.Day.ToString());
                        fields.SetField("MIni", datosTA2STrabajador.FechaAlta == null ? string.Empty : datosTA2STrabajador.FechaAlta.Value.Month.ToString());
                        fields.SetField("AIni", datosTA2STrabajador.FechaAlta == null ? string.Empty : datosTA2STrabajador.FechaAlta.Value.Year.ToString());
                        if (datosTA2STrabajador.FechaFinVacacionesNoDisfrutadas != null)
                        {
                            fields.SetField("DFin", datosTA2STrabajador.FechaFinVacacionesNoDisfrutadas.Value.Day.ToString());
                            fields.SetField("MFin", datosTA2STrabajador.FechaFinVacacionesNoDisfrutadas.Value.Month.ToString());
                            // "Afin" has a lowercase "f", unlike "DFin" and "MFin", and is the
                            // name this call looks up in the form.
                            fields.SetField("Afin", datosTA2STrabajador.FechaFinVacacionesNoDisfrutadas.Value.Year.ToString());
                        }

                        fields.SetField("CausaAlta", "");
                        fields.SetField("EmpOrigen", datosTA2STrabajador.RazonSocial.Safe());
                        fields.SetField("TraExcluidos", "");
                        // The boolean is written as the words "Si" or "No".
                        fields.SetField("ExclusionCeseActividad", datosTA2STrabajador.ExclusionCeseActividad ? "Si" : "No");
                        fields.SetField("RLCE", datosTA2STrabajador.SituacionDesempleoContratacionCaracterEspecial == null ? string.Empty : (datosTA2STrabajador.SituacionDesempleoContratacionCaracterEspecial).ToString());
                        fields.SetField("GCotiz", datosTA2STrabajador.Tarifa == null ? string.Empty : datosTA2STrabajador.Tarifa.Value.ToString());
                        fields.SetField("OcupacionATEP", datosTA2STrabajador.CodigoOcupacion.Safe());
                        // CCCEmp receives the same account code as CCC above.
                        fields.SetField("CCCEmp", datosTA2STrabajador.CodigoCuentaCotizacion.Safe());

                        // The vessel field is filled only for the Mar regime; for other regimes it
                        // keeps whatever the template holds.
                        if (datosTA2STrabajador.RegimenLaboral != null && datosTA2STrabajador.RegimenLaboral.Value == RegimenEnum.Mar)
                        {
                            fields.SetField("Embarcacion", datosTA2STrabajador.CentroEmbarcacion);
                        }

                        if (datosTA2STrabajador.SituacionDesempleoContratacion != null)
                        {
                            // The stored value is cast to the enum so it can be compared with the
                            // named situations below.
                            TipoSituacionDesempleoContratacion situacionDemp = (TipoSituacionDesempleoContratacion)datosTA2STrabajador.SituacionDesempleoContratacion;
                            string situacion = string.Empty;
                            // Every branch below assigns the same variable, so the last condition
                            // that matches wins. The flags and exclusion checks that follow
                            // override the unemployment type, and "parto 24 meses" takes priority
                            // over everything else. Any exclusion value other than gender violence
                            // gives "exclusión social".
                            if (situacionDemp == TipoSituacionDesempleoContratacion.DesempleadoMenosDeUnMesYMasDe12Meses)
                            {
                                situacion = "desempleado";
                            }
                            if (situacionDemp == TipoSituacionDesempleoContratacion.PerceptorSubsidio)
                            {
                                situacion = "subsidio";
                            }
                            if (situacionDemp == TipoSituacionDesempleoContratacion.DesempleadoMasDe6MesesMenosDe12)
                            {
                                situacion = "desempleado 6meses";
                            }
                            if (situacionDemp == TipoSituacionDesempleoContratacion.DesempleadoMasDe1AnyoSatisfaceCapitalPrima)
                            {
                                situacion = "desemplo 1 año";
                            }
                            if (situacionDemp == TipoSituacionDesempleoContratacion.ProgramaREAdecã)
                            {
                                situacion = "desempleado REA";
                            }
                            if (situacionDemp == TipoSituacionDesempleoContratacion.DesempleadoMasDe12MesesNoSatisfaceCapitalPrima)
                            {
                                situacion = "desempleo 1 año";
                            }
                                                        
                            if (datosTA2STrabajador.MujerReincorporada == true)
                            {
                                situacion = "mujer incorporada tras maternidad";
                            }
                            if (datosTA2STrabajador.MujerSubrepresentada == true)
                            {
                                situacion = "mujer subrepresentada";
                            }
                            if (datosTA2STrabajador.IncapacitadoReadmitido == true)
                            {
                                situacion = "incapacitado readmitido";
                            }
                            if (datosTA2STrabajador.PrimerTrabajadorAutonomo == true)
                            {
                                situacion = "trabajador autónomo";
                            }
                            if (datosTA2STrabajador.PerceptorRentaActivaInsercion == true)
                            {
                                situacion = "renta activa";
                            }
                            if (datosTA2STrabajador.TrabajadorEnSituacionExclusionsocial == TiposituacionExclusionSocialEnum.Preso)
                            {
                                situacion = "exclusión social";
                            }
                            if (datosTA2STrabajador.TrabajadorEnSituacionExclusionsocial == TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero)
                            {
                                situacion = "violencia género";
                            }
                            if (datosTA2STrabajador.TrabajadorEnSituacionExclusionsocial != null && datosTA2STrabajador.TrabajadorEnSituacionExclusionsocial != TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero)
                            {
                                situacion = "exclusión social";
                            }
                            if (datosTA2STrabajador.TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento == true)
                            {
                                situacion = "parto 24 meses";
                            }
                            
                            // If no condition above matched, the field is set to an empty string.
                            fields.SetField("SitLaboral", situacion);
                        }

                        // Only one part-time field is filled, with weekly hours first, then daily,
                        // then yearly. With 20 weekly and 4 daily hours, STP gets "20" and DTP
                        // stays unset.
                        if (datosTA2STrabajador.HorasTrabajoSemana != null)
                        {
                            fields.SetField("STP", datosTA2STrabajador.HorasTrabajoSemana == null ? string.Empty : datosTA2STrabajador.HorasTrabajoSemana.Value.ToString());
                        }
                        else if (datosTA2STrabajador.HorasTrabajoDia != null)
                        {
                            fields.SetField("DTP", datosTA2STrabajador.HorasTrabajoDia == null ? string.Empty : datosTA2STrabajador.HorasTrabajoDia.Value.ToString());
                        }
                        else if (datosTA2STrabajador.HorasTrabajoAnyo != null)
                        {
                            decimal horasTrabajoAnno = datosTA2STrabajador.HorasTrabajoAnyo.Value;
                            fields.SetField("ATP", horasTrabajoAnno.ToString());
                        }

                        // Unlike the chain above, this runs whenever daily hours exist. In the
                        // same example, HorasJornadaMax gets "4" even though DTP was skipped.
                        if (datosTA2STrabajador.HorasTrabajoDia != null)
                        {
                            fields.SetField("HorasJornadaMax", datosTA2STrabajador.HorasTrabajoDia.Value.ToString());
                        }

                        fields.SetField("coeficienteTP", datosTA2STrabajador.CoeficienteTiempoParcial == null ? string.Empty : datosTA2STrabajador.CoeficienteTiempoParcial.Value.ToString());
                        fields.SetField("NASS_Sustituido", datosTA2STrabajador.NAFTrabajadorSustituido.Safe());
                        // The field gets the translated text of the enum from EnumExtensions
                        // rather than its name.
                        fields.SetField("CausaSustitucion", datosTA2STrabajador.CausaContratoSustitucion == null ? string.Empty : EnumExtensions.GetTranslatedValue(datosTA2STrabajador.CausaContratoSustitucion.Value));

                        // Interpolating the regime writes the enum's ToString text.
                        if (datosTA2STrabajador.RegimenLaboral != null && datosTA2STrabajador.RegimenLaboral.Value == RegimenEnum.Mar)
                            fields.SetField("Categoria", $"{datosTA2STrabajador.RegimenLaboral}");


                        fields.SetField("COE", "");
                        fields.SetField("Convenio", datosTA2STrabajador.CodigoConvenioSeguridadSocial);

                        // SituacionEspecial is written by several independent checks in sequence,
                        // and the last one that applies wins. The order is: the baja cause, then
                        // relevo, reduced hours, maternity and strike. A worker on a relevo
                        // contract who is also on strike ends with "huelga T/P cierre patronal".
                        if (datosTA2STrabajador.TipoCausaBajaCendar != null && datosTA2STrabajador.TipoCausaBajaCendar == TipoCausaBajaCendarEnum.BajaPorCuidadoDeFamiliares)
                        {
                            fields.SetField("SituacionEspecial", "excedencia otro familiar");
                        }
                        else if (datosTA2STrabajador.TipoCausaBajaCendar != null && datosTA2STrabajador.TipoCausaBajaCendar == TipoCausaBajaCendarEnum.BajaPorExcedenciaMaternal)
                        {
                            fields.SetField("SituacionEspecial", "excedencia cuidado hijo");
                        }
                        else if (datosTA2STrabajador.TipoCausaBajaCendar != null && datosTA2STrabajador.TipoCausaBajaCendar == TipoCausaBajaCendarEnum.SuspensionFuerzaMayor)
                        {
                            fields.SetField("SituacionEspecial", "suspension ERE T/P");
                        }

                        if (datosTA2STrabajador.ContratoDeRelevo == true)
                        {
                            fields.SetField("SituacionEspecial", "relevo");
                        }

                        // Any non-null TipoReduccionJornada gives "guarda legal"; the value itself
                        // is not examined.
                        if (datosTA2STrabajador.ReduccionJornada == true)
                        {
                            if (datosTA2STrabajador.TipoReduccionJornada != null)
                            {
                                if (datosTA2STrabajador.TipoReduccionJornada != null)
                                {

                                    fields.SetField("SituacionEspecial", "guarda legal");
                                }
                            }
                        }

                        if (datosTA2STrabajador.SituacionITMaternidad == true)
                        {
                            fields.SetField("SituacionEspecial", "maternidad");
                        }

                        // Full and partial strike write the same text, so having both flags gives
                        // the same result as having either one.
                        if (datosTA2STrabajador.SituacionHuelga == true)
                        {
                            fields.SetField("SituacionEspecial", "huelga T/P cierre patronal");
                        }

                        if (datosTA2STrabajador.SituacionHuelgaParcial == true)
                        {
                            fields.SetField("SituacionEspecial", "huelga T/P cierre patronal");
                        }

                        fields.SetField("OtrasSituaciones", "");
                        // These three fields are cleared only for workers in the fruit, vegetable
                        // and preserves special system.
                        if (datosTA2STrabajador.EsSistemaEspecialFrutasHortalizasConservasVegetales)
                        {
                            fields.SetField("CoeficientePermanencias", "");
                            fields.SetField("DiasTrabajo", "");
                            fields.SetField("DiasIT", "");
                        }
                        fields.SetField("FechaSubs", "");
                        fields.SetField("DNISubs", "");
                        fields.SetField("FechaResol", "");
                        fields.SetField("DireccionProv_AdminTGSS", "");
                        fields.SetField("Accion1", "");
                        fields.SetField("Accion2", "");
                        fields.SetField("Acci", "");

                        // The signature image is added only when FirmaEmpresa has a value, at the
                        // form field named "Firma_af_image".
                        if (datosTA2STrabajador.FirmaEmpresa != null)
                            PdfHelper.AddImage(stamper, fields, "Firma_af_image", datosTA2STrabajador.FirmaEmpresa);

                        // Without flattening, the output keeps its form fields and can still be
                        // edited after generation.
                        stamper.FormFlattening = false;
                        
                    }
                    // The reader holds the temporary template open. It is closed after the stamper
                    // is disposed, and before the temporary file is deleted.
                    reader.Close();
                    // The path is recorded only after the stamper block has finished writing the
                    // file.
                    ficheroGenerados.Add(fileNamePath);
                    PdfHelper.DeleteFile(tempFile);

                 }
            }
            // Holds one path per worker that was processed, in the order of the trabajadores list.
            return ficheroGenerados;
        }
    }
}
