/*
 * Fills the TA.2/S form for each selected worker, either as a PDF copied from an embedded template
 * or as a DTO carrying the same raw data. Both public methods load the worker, the referred Ficha,
 * its work centre and the company through RepositoryFactory. They share two helpers:
 * GetDiasVacacionesNoDisfrutadas reads unused holiday days for the month of periodoInicial from
 * that month's payslips or variations, and GetFechaFinVacaciones turns those days into an end date
 * counted from the leave date. RepositoryFactory and TypeAdapter are filled by Unity property
 * injection after construction, and the public methods rely on the container having set them.
 * PdfReader.AllowOpenWithFullPermissions is a static iTextSharp flag, so GenerarTA2S changes it
 * for every reader in the process.
 */
using Ralrolio.Core.Domain;
using Unity;
using System;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Application.Helpers;
using System.IO;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.Utils;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
	public class ModelosTAService : Interfaces.Certificados.IModelosTAService, ITransientDependency, ILifetimeDependency, IDbContextScoped
	{
		/// <summary>
		/// Constructor injection supplies the preference and payroll services. NominasService is
		/// the one that both GenerarTA2S and the holiday helper call to read a month's payslips.
		/// </summary>
		public ModelosTAService(IPreferenciaService preferenciaService, INominasService nominasService)
		{
			this.PreferenciaService = preferenciaService;
			this.NominasService = nominasService;
		}

		/// <summary>
		/// Unity sets this after the constructor runs, so it is still null inside the constructor.
		/// Every entity lookup in both public methods goes through it.
		/// </summary>
		[Dependency]
		public IRepositoryFactory RepositoryFactory { get; set; }
		/// <summary>
		/// Also property-injected. GetDatosTA2S uses it to project the accident variation, the
		/// labour regime and the special relationship type into DTOs.
		/// </summary>
		[Dependency]
		public ITypeAdapter TypeAdapter { get; set; }

		private IPreferenciaService PreferenciaService { get; set; }
		private INominasService NominasService { get; set; }

		/// <summary>
		/// Returns null when fewer than one day is pending or the contract has no leave date.
		/// Otherwise it rounds the days up and adds them to FechaBaja. Example: a leave on 10 March
		/// with 2.5 days gives Ceiling 3 and an end date of 13 March. With 0.5 days the result is
		/// null, even though some holiday is pending.
		/// </summary>
		private DateTime? GetFechaFinVacaciones(Ficha ficha, decimal diasVacacionesNoDisfrutadas)
		{
			DateTime? fechaFinVacaciones = null;

			//Calculamos la fecha final de las vacaciones a partir de la fecha de baja del trabajador y sumándo los días de vacaciones no disfrutadas
			if (diasVacacionesNoDisfrutadas >= 1 && ficha.DatosContrato.FechaBaja.HasValue)
			{
				fechaFinVacaciones = ficha.DatosContrato.FechaBaja.Value.AddDays(Convert.ToInt32(Math.Ceiling(diasVacacionesNoDisfrutadas)));
			}

			return fechaFinVacaciones;
		}

		/// <summary>
		/// Writes one filled PDF per worker and returns their paths in input order. A null or empty
		/// list yields an empty result and creates no files. periodoInicial picks the calendar
		/// month whose accident variation, payslips and unused-holiday variation are read.
		/// </summary>
		public IList<string> GenerarTA2S(string rutaCompleta, List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas, DateTime periodoInicial)
		{
			var archivos = new List<string>();

			// Generación de los TA_2S
			if (trabajadores != null && trabajadores.Count > 0)
			{
				// Each pass copies the template to its own temporary file, so workers never share
				// a reader or an output stream.
				foreach (var trabajador in trabajadores)
				{
					// Creamos nombre de documento resultado
					string reportFullPath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "TA_2S.pdf");

					// Creamos nombre del fichero de resultado
					string generatedFileName = "TA_2S_" + trabajador.CodigoTrabajador + "_" + trabajador.NombreCompleto + "__" + trabajador.NifCif + "_" + trabajador.CodigoEmpresa + "_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf";
					// Only the directory of rutaCompleta is used; its file name part is dropped.
					// The timestamp has second resolution and uses hh, which is a 12-hour clock.
					// The name also embeds the worker's full name and NIF exactly as they appear
					// in the list DTO.
					string generatedFileNamePath = Path.Combine(Path.GetDirectoryName(rutaCompleta), generatedFileName);

					// Abrimos la plantilla
					PdfReader.AllowOpenWithFullPermissions = true;
					// The permission flag set just above is static, so it applies to every
					// PdfReader in the process, not only to this one.
					PdfReader reader = new PdfReader(reportFullPath);
					// Disposing the stamper at the end of this block writes the filled form and
					// closes the FileStream it was given. The reader is closed only after that,
					// and the temporary template is deleted last.
					using (PdfStamper stamp = new PdfStamper(reader, new FileStream(generatedFileNamePath, FileMode.Create)))
					{
						// Obtenemos la información necesaria para rellenar el modelo
						var trabajadorEntity = RepositoryFactory.GetById<Trabajador>(trabajador.Id);
						// Contract, address, convention and centre data all come from the referred
						// Ficha. Names, NAF and the identity document come from the Trabajador.
						var fichaEntity = RepositoryFactory.GetById<Ficha>(trabajador.IdFichaReferida);
						var centro = fichaEntity.DatosIdentificacion.CentroTrabajo;
						// The company is loaded through the worker entity's own company id, so the
						// CodigoEmpresa in the list DTO appears only in the file name.
						var empresaEntity = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(trabajadorEntity.Empresa.Id);

						// Recuperamos el puntero a los campos PDF con quienes vamos a jugar
						AcroFields pdfFormFields = stamp.AcroFields;

						// Rellenamos los campos
                        pdfFormFields.SetField("Apellido1", trabajadorEntity.Apellido.Safe());
                        pdfFormFields.SetField("Apellido2", trabajadorEntity.SegundoApellido.Safe());
                        pdfFormFields.SetField("Nombre", trabajadorEntity.Nombre.Safe());
                        pdfFormFields.SetField("NASS", trabajadorEntity.NAF.Safe());

						// The birth date is split into three fields. A missing date leaves all
						// three blank.
						pdfFormFields.SetField("dia", trabajadorEntity.FechaNacimiento.HasValue ? trabajadorEntity.FechaNacimiento.Value.Day.ToString() : string.Empty);
						pdfFormFields.SetField("mes", trabajadorEntity.FechaNacimiento.HasValue ? trabajadorEntity.FechaNacimiento.Value.Month.ToString() : string.Empty);
						pdfFormFields.SetField("año", trabajadorEntity.FechaNacimiento.HasValue ? trabajadorEntity.FechaNacimiento.Value.Year.ToString() : string.Empty);
						// A zero percentage leaves the field blank. Any other value is printed
						// with two decimals in the current culture, so 33 becomes 33.00 or 33,00.
						pdfFormFields.SetField("Discapacidad", fichaEntity.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador != 0 ? fichaEntity.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador.ToString("n2") : string.Empty);

                        // A NIE prints as NIE and a NIF prints as DNI. Any other document type, or
                        // none at all, leaves the field empty.
                        var tipoDocIdentificativoTrabajador = trabajadorEntity.TipoDocumento != null ?
                            trabajadorEntity.TipoDocumento.Value == TipoDocumentoNifEnum.NIE ? "NIE" :
                                trabajadorEntity.TipoDocumento.Value == TipoDocumentoNifEnum.NIF ? "DNI" : string.Empty :
                        string.Empty;

                        pdfFormFields.SetField("TipoDocumentoIdentificativo", tipoDocIdentificativoTrabajador);
                        pdfFormFields.SetField("NumDoc", trabajadorEntity.NifCif);
						pdfFormFields.SetField("Domicilio", fichaEntity.DatosIdentificacion.Domicilio.ComponerDireccion());
                        pdfFormFields.SetField("Correo", fichaEntity.DatosIdentificacion.Domicilio.Email.Safe());
                        pdfFormFields.SetField("Casilla de verificación2", "");
                        pdfFormFields.SetField("Casilla de verificación3", "");
                        pdfFormFields.SetField("Telefono", fichaEntity.DatosIdentificacion.Domicilio.Movil.Safe());

						// The same FechaBaja test drives both Accion and Inactividad. With a leave
						// date the form says Baja and Fin; without one it says Alta and Inicio.
						pdfFormFields.SetField("Accion", fichaEntity.DatosContrato.FechaBaja.HasValue ? "Baja" : "Alta");

                        // Takes the first accident-at-work variation whose Fecha falls in the
                        // calendar month and year of periodoInicial. The day part of
                        // periodoInicial is ignored.
                        var variacion = fichaEntity.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.AccidenteLaborAT && x.Fecha.Year == periodoInicial.Year && x.Fecha.Month == periodoInicial.Month).FirstOrDefault();
                        pdfFormFields.SetField("Inactividad", fichaEntity.DatosContrato.FechaBaja.HasValue ? "Fin" : "Inicio");
                        pdfFormFields.SetField("CausaABVD", fichaEntity.DatosContrato.DatosBaja.CodigoCENDAR != null ? fichaEntity.DatosContrato.DatosBaja.CodigoCENDAR.Value.ToString() : string.Empty);

                        // For a worker with a leave date, the latest recorded day of that
                        // variation is printed; otherwise the earliest is. Example: days on 3, 4
                        // and 7 May give 7/5 when FechaBaja is set and 3/5 when it is not.
                        if (variacion != null && variacion.Dias != null && variacion.Dias.Count > 0)
                        {
                            DateTime? fechaRef = null;
                            if (fichaEntity.DatosContrato.FechaBaja.HasValue)
                            {
                                fechaRef = variacion.Dias.OrderBy(x => x.Fecha).ToList().LastOrDefault().Fecha;
                            }
                            else
                            {
                                fechaRef = variacion.Dias.OrderBy(x => x.Fecha).ToList().FirstOrDefault().Fecha;
                            }

                            if (fechaRef.HasValue)
                            {
                                pdfFormFields.SetField("DSit", fechaRef.Value.Day.ToString());
                                pdfFormFields.SetField("MSit", fechaRef.Value.Month.ToString());
                                pdfFormFields.SetField("ASit", fechaRef.Value.Year.ToString());
                            }
                        }

                        pdfFormFields.SetField("RazonSocial", empresaEntity.NombreEmpresa.Safe());
                        pdfFormFields.SetField("Reg_SistEsp", centro.ConfiguracionSeguridadSocial.RegimenLaboral != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.Descripcion.Safe() : string.Empty);
                        // The contribution account code is printed twice, here and in CCCEmp, from
                        // the same call.
                        pdfFormFields.SetField("CCC", centro.GetCodigoCuentaCotizacion(trabajadorEntity, fichaEntity).Safe());
                        pdfFormFields.SetField("DomicilioEmp", empresaEntity.DomicilioFiscal.ComponerDireccion().Safe());
						pdfFormFields.SetField("Contrato", fichaEntity.DatosContrato.Contrato.Codigo.ToString());

                        // The start date is split the same way as the birth date, and all three
                        // fields are left blank when there is no FechaAlta.
                        pdfFormFields.SetField("DIni", fichaEntity.DatosContrato.FechaAlta.HasValue ? fichaEntity.DatosContrato.FechaAlta.Value.Day.ToString() : string.Empty);
						pdfFormFields.SetField("MIni", fichaEntity.DatosContrato.FechaAlta.HasValue ? fichaEntity.DatosContrato.FechaAlta.Value.Month.ToString() : string.Empty);
						pdfFormFields.SetField("AIni", fichaEntity.DatosContrato.FechaAlta.HasValue ? fichaEntity.DatosContrato.FechaAlta.Value.Year.ToString() : string.Empty);

						// Starts at zero. GetDiasVacacionesNoDisfrutadas replaces this value only
						// when the month's settlement or variation supplies one.
						var diasVacacionesNoDisfrutadas = new decimal(0);
						diasVacacionesNoDisfrutadas = this.GetDiasVacacionesNoDisfrutadas(periodoInicial, fichaEntity, diasVacacionesNoDisfrutadas);
						var fechaFinVacaciones = GetFechaFinVacaciones(fichaEntity, diasVacacionesNoDisfrutadas);

						// DFin, MFin and Afin are left untouched when no end date results, for
						// instance when there is no leave date or less than one day is pending.
						if (fechaFinVacaciones.HasValue)
						{
							pdfFormFields.SetField("DFin", fechaFinVacaciones.Value.Day.ToString());
							pdfFormFields.SetField("MFin", fechaFinVacaciones.Value.Month.ToString());
							pdfFormFields.SetField("Afin", fechaFinVacaciones.Value.Year.ToString());
						}

						pdfFormFields.SetField("CausaAlta", "");
                        pdfFormFields.SetField("EmpOrigen", empresaEntity.RazonSocial.Safe());
                        pdfFormFields.SetField("TraExcluidos", "");

						//06/05/2022 - Se comprueba si tiene atraso en el cálculo de ATEL
                        var condicionCalculoAtraso = fichaEntity.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == "36").FirstOrDefault();
                        // Condition 36 counts only when IsApplied is true. A missing condition, or
                        // a null or false flag, prints No.
                        bool retorno = false;
                        if (condicionCalculoAtraso != null && condicionCalculoAtraso.IsApplied.HasValue && condicionCalculoAtraso.IsApplied.GetValueOrDefault())
                            retorno = true;

						pdfFormFields.SetField("ExclusionCeseActividad", retorno ? "Si" : "No");

                        pdfFormFields.SetField("RLCE", fichaEntity.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial != null ? fichaEntity.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.ToString() : string.Empty);
                        pdfFormFields.SetField("GCotiz", fichaEntity.DatosContrato.Tarifa.HasValue ? fichaEntity.DatosContrato.Tarifa.Value.ToString() : string.Empty);
                        pdfFormFields.SetField("OcupacionATEP", fichaEntity.DatosContrato.CodigoOcupacion != null ? fichaEntity.DatosContrato.CodigoOcupacion.Codigo.ToString() : string.Empty);
                        pdfFormFields.SetField("CCCEmp", centro.GetCodigoCuentaCotizacion(trabajadorEntity, fichaEntity).Safe());

                        // The vessel name is written only when the centre's regime is Mar and its
                        // Social Security configuration is the Mar subtype that carries
                        // CentroEmbarcacion.
                        if (centro.ObtenerRegimen().Value == RegimenEnum.Mar && centro.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialMar)
                        {
                            pdfFormFields.SetField("Embarcacion", (centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialMar).CentroEmbarcacion.Safe());
                        }

                        // SitLaboral is written only when an unemployment situation is recorded.
                        // Without one, the flags checked further down are ignored and the field
                        // keeps its template value.
                        if (fichaEntity.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacion.HasValue)
                        {
                            var sit = fichaEntity.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacion.Value;
                            var strSitLaboral = string.Empty;
                            // These checks run in sequence with no else, so a later match
                            // overwrites an earlier one. The unemployment situation ranks lowest,
                            // the flags below override it, and parto 24 meses is checked last and
                            // wins. A situation outside these six starts from empty text. Example:
                            // a subsidy recipient who is also flagged MujerSubrepresentada gets
                            // mujer subrepresentada.
                            if (sit == TipoSituacionDesempleoContratacion.DesempleadoMenosDeUnMesYMasDe12Meses)
                            {
                                strSitLaboral = "desempleado";
                            }
                            if (sit == TipoSituacionDesempleoContratacion.PerceptorSubsidio)
                            {
                                strSitLaboral = "subsidio";
                            }
                            if (sit == TipoSituacionDesempleoContratacion.DesempleadoMasDe6MesesMenosDe12)
                            {
                                strSitLaboral = "desempleado 6meses";
                            }
                            if (sit == TipoSituacionDesempleoContratacion.DesempleadoMasDe1AnyoSatisfaceCapitalPrima)
                            {
                                strSitLaboral = "desemplo 1 año";
                            }
                            if (sit == TipoSituacionDesempleoContratacion.ProgramaREAdecã)
                            {
                                strSitLaboral = "desempleado REA";
                            }
                            if (sit == TipoSituacionDesempleoContratacion.DesempleadoMasDe12MesesNoSatisfaceCapitalPrima)
                            {
                                strSitLaboral = "desempleo 1 año";
                            }

                            // MujerReincorporada counts whenever it is non-null, and
                            // IncapacitadoReadmitido whenever it has a value, whatever that value
                            // is.
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.MujerReincorporada != null)
                            {
                                strSitLaboral = "mujer incorporada tras maternidad";
                            }
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.MujerSubrepresentada)
                            {
                                strSitLaboral = "mujer subrepresentada";
                            }
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.IncapacitadoReadmitido.HasValue)
                            {
                                strSitLaboral = "incapacitado readmitido";
                            }
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.PrimerTrabajadorAutonomo)
                            {
                                strSitLaboral = "trabajador autónomo";
                            }
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.PerceptorRentaActivaInsercion)
                            {
                                strSitLaboral = "renta activa";
                            }
                            // A Preso value gives exclusión social here, and the broader check
                            // below gives the same text for it again.
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial != null && fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial.Value == TiposituacionExclusionSocialEnum.Preso)
                            {
                                strSitLaboral = "exclusión social";
                            }
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial != null && fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial.Value == TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero)
                            {
                                strSitLaboral = "violencia género";
                            }
                            // This check covers every other social-exclusion value, so the
                            // "violencia género" text set just above is kept.
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial != null && fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadorEnSituacionExclusionsocial.Value != TiposituacionExclusionSocialEnum.Victimadeviolenciadegenero)
                            {
                                strSitLaboral = "exclusión social";
                            }
                            if (fichaEntity.DatosContrato.DatosContratoAfiliacion.TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento)
                            {
                                strSitLaboral = "parto 24 meses";
                            }

                            pdfFormFields.SetField("SitLaboral", strSitLaboral);
                        }
                        
                        pdfFormFields.SetField("DTP", fichaEntity.DatosContrato.HorasTrabajoDia.HasValue ? fichaEntity.DatosContrato.HorasTrabajoDia.Value.ToString() : string.Empty);
                        pdfFormFields.SetField("STP", fichaEntity.DatosContrato.HorasTrabajoSemana.HasValue ? fichaEntity.DatosContrato.HorasTrabajoSemana.Value.ToString() : string.Empty);

                        var convenio = fichaEntity.DatosIdentificacion.ConvenioColectivo;
                        // Monthly hours are the convention's yearly hours divided by 12 in decimal
                        // and printed unrounded. For example, 1800 gives 150, while 1750 gives
                        // 145.8 followed by a long run of 3s. With no convention, MTP and ATP keep
                        // their template values.
                        if (fichaEntity.DatosIdentificacion.ConvenioColectivo != null)
                        {
                            var horasConvenioAnyo = (decimal)fichaEntity.DatosIdentificacion.ConvenioColectivo.HorasTrabajoAnyo;
                            var horasConvenioMes = horasConvenioAnyo / 12;

                            pdfFormFields.SetField("MTP", horasConvenioMes.ToString());
                            pdfFormFields.SetField("ATP", horasConvenioAnyo.ToString());
                        }

                        pdfFormFields.SetField("HorasJornadaMax", "");
                        pdfFormFields.SetField("coeficienteTP", fichaEntity.DatosContrato.CoeficienteTiempoParcial.HasValue ? fichaEntity.DatosContrato.CoeficienteTiempoParcial.Value.ToString() : string.Empty);
                        pdfFormFields.SetField("NASS_Sustituido", fichaEntity.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido.Safe());
                        // The replacement cause is printed as its translated text, not as its enum
                        // name.
                        pdfFormFields.SetField("CausaSustitucion", fichaEntity.DatosContrato.DatosContratoAfiliacion.CausaContratoSustitucion.HasValue ? fichaEntity.DatosContrato.DatosContratoAfiliacion.CausaContratoSustitucion.Value.GetTranslatedValue() : string.Empty);

                        // Categoria receives the regime object's ToString, whereas Reg_SistEsp
                        // above uses its Descripcion.
                        pdfFormFields.SetField("Categoria", centro.ConfiguracionSeguridadSocial.RegimenLaboral != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.ToString() : string.Empty);
                        pdfFormFields.SetField("COE", "");
                        pdfFormFields.SetField("Convenio", fichaEntity.DatosIdentificacion.ConvenioColectivo != null ? fichaEntity.DatosIdentificacion.ConvenioColectivo.Codigo : string.Empty);
                        pdfFormFields.SetField("OtrasSituaciones", "");

                        var sistemaEspecialFrutasHortalizasConservasVegetales = trabajadorEntity.EsSistemaEspecialFrutasHortalizasConservasVegetales(fichaEntity);
                        // In this special system the permanence coefficient, working days and IT
                        // days are written as empty text.
                        if (sistemaEspecialFrutasHortalizasConservasVegetales)
                        {
                            pdfFormFields.SetField("CoeficientePermanencias", "");

                            var nominasFichaPeriodo = this.NominasService.ObtenerNominasDelPeriodo(fichaEntity.Id, periodoInicial.StartOfMonth(), periodoInicial.EndOfMonth()).ToList();

                            pdfFormFields.SetField("DiasTrabajo", "");
                            pdfFormFields.SetField("DiasIT", "");
                        }

                        // These fields and the other empty strings in this block are set to empty
                        // text, which overwrites whatever value the template stored for them.
                        pdfFormFields.SetField("FechaSubs", "");
                        pdfFormFields.SetField("DNISubs", "");
                        pdfFormFields.SetField("FechaResol", "");
                        pdfFormFields.SetField("DireccionProv_AdminTGSS", "");

                        pdfFormFields.SetField("Accion1", "");
                        pdfFormFields.SetField("Accion2", "");
                        pdfFormFields.SetField("Acci", "");

						// The company signature image goes into the Firma_af_image field only when
						// a signature is stored. Otherwise that field keeps its template value.
						if (empresaEntity.Firma != null) PdfHelper.AddImage(stamp, pdfFormFields, "Firma_af_image", empresaEntity.Firma.Data);

						// Fields stay editable in the output because flattening is off.
						stamp.FormFlattening = false;
					}
					reader.Close();

					// The path is added only after the stamper and reader have been closed, so a
					// returned path points to a fully written file.
					archivos.Add(generatedFileNamePath);

					// Deletes the temporary template copy made at the start of this pass.
					PdfHelper.DeleteFile(reportFullPath);
				}
			}

			return archivos;
		}

		/// <summary>
		/// A settlement payslip in the month takes priority over a cash-holiday variation. If
		/// neither yields a value, the incoming diasVacacionesNoDisfrutadas is returned unchanged,
		/// which is 0 from the only caller.
		/// </summary>
		/// <summary>
		/// Reads, for each worker's referred record, the data of the TA.2/S form (the same data
		/// GenerarTA2S writes), one item per worker in input order. periodoInicial selects the month
		/// of the accident leave and of the unused holidays.
		/// </summary>
		public IList<DatosTA2SDto> GetDatosTA2S(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial)
		{
			var datos = new List<DatosTA2SDto>();
			// A null list gives an empty result, and an empty list does too, through the loop.
			if (trabajadores == null)
				return datos;

			foreach (var trabajador in trabajadores)
			{
				var trabajadorEntity = RepositoryFactory.GetById<Trabajador>(trabajador.Id);
				var fichaEntity = RepositoryFactory.GetById<Ficha>(trabajador.IdFichaReferida);
				var centro = fichaEntity.DatosIdentificacion.CentroTrabajo;
				var empresaEntity = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(trabajadorEntity.Empresa.Id);
				var afiliacion = fichaEntity.DatosContrato.DatosContratoAfiliacion;
				var convenio = fichaEntity.DatosIdentificacion.ConvenioColectivo;
				// These are the same lookups as in GenerarTA2S: calculation condition 36 and the
				// first accident variation in the month of periodoInicial.
				var condicionCalculoAtraso = fichaEntity.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == "36").FirstOrDefault();
				var variacion = fichaEntity.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.AccidenteLaborAT && x.Fecha.Year == periodoInicial.Year && x.Fecha.Month == periodoInicial.Month).FirstOrDefault();
				// The zero seed is what comes back when neither the month's settlement nor its
				// variation supplies unused days.
				var diasVacacionesNoDisfrutadas = this.GetDiasVacacionesNoDisfrutadas(periodoInicial, fichaEntity, new decimal(0));

				// Unlike the PDF, the DTO keeps raw values: enums, nullable dates, booleans and
				// the whole accident variation rather than one chosen day. Callers must therefore
				// apply the Baja/Alta, NIE/DNI, first-or-last day and SitLaboral priority rules
				// themselves. Here a missing Contrato gives a null CodigoContrato, and a null
				// IsApplied gives false.
				datos.Add(new DatosTA2SDto
				{
					TrabajadorId = trabajador.Id,
					FichaId = trabajador.IdFichaReferida,
					Apellido = trabajadorEntity.Apellido,
					SegundoApellido = trabajadorEntity.SegundoApellido,
					Nombre = trabajadorEntity.Nombre,
					NAF = trabajadorEntity.NAF,
					FechaNacimiento = trabajadorEntity.FechaNacimiento,
					PorcentajeMinusvaliaTrabajador = afiliacion.PorcentajeMinusvaliaTrabajador,
					TipoDocumento = trabajadorEntity.TipoDocumento != null ? trabajadorEntity.TipoDocumento.Value : (TipoDocumentoNifEnum?)null,
					NifCif = trabajadorEntity.NifCif,
					Domicilio = fichaEntity.DatosIdentificacion.Domicilio.ComponerDireccion(),
					Email = fichaEntity.DatosIdentificacion.Domicilio.Email,
					Movil = fichaEntity.DatosIdentificacion.Domicilio.Movil,
					FechaBaja = fichaEntity.DatosContrato.FechaBaja,
					TipoCausaBajaCendar = fichaEntity.DatosContrato.DatosBaja.CodigoCENDAR != null ? fichaEntity.DatosContrato.DatosBaja.CodigoCENDAR.Value : (TipoCausaBajaCendarEnum?)null,
					VariacionInactividad = variacion != null ? variacion.ProjectedAs<VariacionDiaYHoraDto>(TypeAdapter) : null,
					NombreEmpresa = empresaEntity.NombreEmpresa,
					RegimenLaboral = centro.ConfiguracionSeguridadSocial.RegimenLaboral != null ? centro.ConfiguracionSeguridadSocial.RegimenLaboral.ProjectedAs<RegimenDto>(TypeAdapter) : null,
					CodigoCuentaCotizacion = centro.GetCodigoCuentaCotizacion(trabajadorEntity, fichaEntity),
					DomicilioEmpresa = empresaEntity.DomicilioFiscal.ComponerDireccion(),
					CodigoContrato = fichaEntity.DatosContrato.Contrato != null ? fichaEntity.DatosContrato.Contrato.Codigo : (int?)null,
					FechaAlta = fichaEntity.DatosContrato.FechaAlta,
					FechaFinVacacionesNoDisfrutadas = GetFechaFinVacaciones(fichaEntity, diasVacacionesNoDisfrutadas),
					RazonSocial = empresaEntity.RazonSocial,
					ExclusionCeseActividad = condicionCalculoAtraso != null && condicionCalculoAtraso.IsApplied.GetValueOrDefault(),
					SituacionDesempleoContratacionCaracterEspecial = afiliacion.SituacionDesempleoContratacionCaracterEspecial != null ? afiliacion.SituacionDesempleoContratacionCaracterEspecial.ProjectedAs<TipoRelacionLaboralCaracterEspecialDto>(TypeAdapter) : null,
					Tarifa = fichaEntity.DatosContrato.Tarifa,
					CodigoOcupacion = fichaEntity.DatosContrato.CodigoOcupacion != null ? fichaEntity.DatosContrato.CodigoOcupacion.Codigo.ToString() : null,
					CentroEmbarcacion = centro.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialMar ? (centro.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialMar).CentroEmbarcacion : null,
					SituacionDesempleoContratacion = afiliacion.SituacionDesempleoContratacion,
					MujerReincorporada = afiliacion.MujerReincorporada != null,
					MujerSubrepresentada = afiliacion.MujerSubrepresentada,
					IncapacitadoReadmitido = afiliacion.IncapacitadoReadmitido.HasValue,
					PrimerTrabajadorAutonomo = afiliacion.PrimerTrabajadorAutonomo,
					PerceptorRentaActivaInsercion = afiliacion.PerceptorRentaActivaInsercion,
					TrabajadorEnSituacionExclusionsocial = afiliacion.TrabajadorEnSituacionExclusionsocial != null ? afiliacion.TrabajadorEnSituacionExclusionsocial.Value : (TiposituacionExclusionSocialEnum?)null,
					TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento = afiliacion.TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento,
					HorasTrabajoSemana = fichaEntity.DatosContrato.HorasTrabajoSemana,
					HorasTrabajoDia = fichaEntity.DatosContrato.HorasTrabajoDia,
					HorasTrabajoAnyo = convenio != null ? convenio.HorasTrabajoAnyo : (int?)null,
					CoeficienteTiempoParcial = fichaEntity.DatosContrato.CoeficienteTiempoParcial,
					NAFTrabajadorSustituido = afiliacion.NAFTrabajadorSustituido,
					CausaContratoSustitucion = afiliacion.CausaContratoSustitucion,
					CodigoConvenioSeguridadSocial = convenio != null ? convenio.Codigo : null,
					TipoReduccionJornada = afiliacion.TipoReduccionJornada != null ? afiliacion.TipoReduccionJornada.Value : null,
					ReduccionJornada = afiliacion.ReduccionJornada,
					EsSistemaEspecialFrutasHortalizasConservasVegetales = trabajadorEntity.EsSistemaEspecialFrutasHortalizasConservasVegetales(fichaEntity),
					FirmaEmpresa = empresaEntity.Firma != null ? empresaEntity.Firma.Data : null,
				});
			}

			return datos;
		}


		/// <summary>
		/// Reads the payslips of the whole calendar month of periodoInicial for the Ficha. The
		/// first payslip with a settlement receipt decides the result only if that receipt holds
		/// salary concept 36. Otherwise, including when a settlement lacks that concept, the
		/// month's unused-holiday variation supplies TotalDias. Example: a settlement whose concept
		/// 36 has Cantidad 4.5 returns 4.5, which GetFechaFinVacaciones rounds up to 5 days.
		/// </summary>
		private decimal GetDiasVacacionesNoDisfrutadas(DateTime periodoInicial, Ficha ficha, decimal diasVacacionesNoDisfrutadas)
		{
			var nominasFicha = this.NominasService.ObtenerNominasDelPeriodo(ficha.Id, periodoInicial.StartOfMonth(), periodoInicial.EndOfMonth()).ToList();

			if (nominasFicha != null)
			{
				// Si tiene finiquito nos quedamos con el correspondiente
				var finiquito = nominasFicha.Where(x => x.ReciboFiniquito != null).FirstOrDefault();
				if (finiquito != null && finiquito.ReciboFiniquito != null && finiquito.ReciboFiniquito.ConceptosSalariales.Any(x => x.Codigo == "36"))
				{
					var conceptoSalarialVacaciones = finiquito.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo == "36").FirstOrDefault();
					if (conceptoSalarialVacaciones != null)
					{
						// Cantidad replaces the seed as it is, fractions included. Rounding
						// happens only in GetFechaFinVacaciones.
						diasVacacionesNoDisfrutadas = conceptoSalarialVacaciones.Cantidad;
					}
				}
				else
				{
					// This variation is matched on its Anyo and Mes fields, whereas the accident
					// lookup in the public methods matches on Fecha. Only the first match is used.
					var variacionOverview = ficha.Variaciones.OfType<VariacionDiaYHora>().ToList().Where(x => x.Anyo == periodoInicial.Year && x.Mes == periodoInicial.Month && x.Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas).FirstOrDefault();
					if (variacionOverview != null)
					{
						diasVacacionesNoDisfrutadas = variacionOverview.TotalDias;
					}
				}
			}

			return diasVacacionesNoDisfrutadas;
		}
	}
}
