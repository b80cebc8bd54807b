using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra.Recibidos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
	using Trabajadores = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta.Trabajadores;

	/// <summary>
	/// Service that reads the reply files for contribution settlements. Before listing the files,
	/// it builds a map from external reference to request type, so each reply can be labelled with
	/// the type of the request it answers.
	/// </summary>
	public class LecturaRespuestasFicheroBasesService : LecturaFicheroSiltraService, ILecturaRespuestasFicheroBasesService
	{
		#region "Propiedades"

		/// <summary>
		/// Maps each external reference to the request type found in the request files. It is
		/// rebuilt on every ObtenerFicheros call and stays null until the first one, so
		/// ObtenerTipoRespuesta returns Desconocido if it runs before any listing.
		/// </summary>
		private Dictionary<string, TipoFicherosRespuestaMostrar> tiposFicherosSolicitud = null;

		#endregion

		#region "Constructores"

		public LecturaRespuestasFicheroBasesService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
			: base(repositoryFactory, typeAdapter)
		{ }
		
		#endregion

		#region "Métodos"

		/// <summary>
		/// Marcar fichero como leido
		/// </summary>
		/// <param name="fichero"></param>
		/// <returns></returns>
		public bool MarcarFicheroComoLeido(string fichero)
		{
			// Returns true only when this call creates the read record. A file that was already
			// marked returns false and its stored read time is not touched.
			bool seLeyo = false;
			string nombre = Path.GetFileName(fichero);
			// The lookup uses the bare file name without its directory, so the same name in two
			// directories counts as one read record.
			FicheroSiltraLectura ficheroLectura = repositoryFactory.GetAllMatching<FicheroSiltraLectura>(SiltraSpecification.GetFicheroSiltraLectura(nombre)).FirstOrDefault();

			if (ficheroLectura == null)
			{
				ficheroLectura = FicheroSiltraLecturaFactory.CreateFicheroSiltraLectura(nombre);
				repositoryFactory.SaveOrUpdate(ficheroLectura);
				seLeyo = true;
			}

			return seLeyo;
		}

		/// <summary>
		/// Obtener los ficheros de la medida a listar
		/// </summary>
		/// <typeparam name="Dto"></typeparam>
		/// <param name="autorizadoSistemaRedId"></param>
		/// <param name="startElementName"></param>
		/// <returns></returns>
		public override ObservableCollection<Dto> ObtenerFicheros<Dto>(int? autorizadoSistemaRedId, string startElementName)
		{
			//Leer todos los tipos de fichero de solicitud
			LeerTiposFicherosSolicitud(autorizadoSistemaRedId, startElementName);

			//Obtener todos los ficheros
			return base.ObtenerFicheros<Dto>(autorizadoSistemaRedId, startElementName);
		}

		/// <summary>
		/// Obtener las empresas a partir de un fichero
		/// </summary>
		/// <param name="autorizadoSistemaRedId"></param>
		/// <returns></returns>
		public ObservableCollection<FicheroRespuestaEmpresaDto> ObtenerEmpresas(int? autorizadoSistemaRedId, string fichero, DateTime fechaPeriodo)
		{
			ObservableCollection<FicheroRespuestaEmpresaDto> empresas = null;
			// The detail list is read with no ccc filter, so every company account in the file
			// takes part in the grouping.
			ObservableCollection<FicheroRespuestaDetalleDto> detalles = ObtenerDetalles(autorizadoSistemaRedId, fichero);
			empresas = ObtenerEmpresasDelDetalle(detalles, fechaPeriodo);

			return empresas;
		}

		/// <summary>
		/// Obtener los detalles localizados en un fichero filtrados por ccc
		/// </summary>
		/// <param name="autorizadoSistemaRedId"></param>
		/// <returns></returns>
		public ObservableCollection<FicheroRespuestaDetalleDto> ObtenerDetalles(int? autorizadoSistemaRedId, string fichero, string ccc = null)
		{
			//Obtenemos el fichero respuesta deserializado
			Respuesta respuesta = ObtenerRespuesta(autorizadoSistemaRedId, fichero);
			IList<FicheroRespuestaDetalleDto> items = ObtenerRespuestaDetalles_Respuesta(respuesta);

			//Filtramos por empresa si se ha indicado en el filtro
			items = items.Where(x => (ccc == null) || (x.Ccc == ccc)).ToList();

			return new ObservableCollection<FicheroRespuestaDetalleDto>(items);
		}

		/// <summary>
		/// Obtener el nombre de empresa en base a un ccc
		/// </summary>
		/// <param name="ccc"></param>
		/// <returns></returns>
		public string ObtenerNombreEmpresaPorCCC(string ccc)
		{
			// Returns the company name of the first matching EmpresaLaboral. It returns an empty
			// string when no centre has the account, or when no company owns one of those centres.
			IList<string> empresas;

			//Recuperar los centros relacionados con el ccc
			IQueryable<Centro> centrosCts = repositoryFactory.GetAll<Centro>()
				.Where(c => c.ConfiguracionSeguridadSocial.CuentasCotizacion.Any(x => x.Codigo == ccc));

			// The ids are loaded into memory here, so the next query compares against a fixed
			// local list instead of a nested query.
			IList<int> idsCentros = centrosCts.Select(c => c.Id).ToList();
			if (idsCentros == null || idsCentros.Count == 0)
				return string.Empty;

			//Buscar la empresa a la que pertenecen los centros
			empresas = repositoryFactory.GetAll<EmpresaLaboral>()
				.Where(el => (el.MainCentro.Id == (from centro in idsCentros select centro).FirstOrDefault())
					|| (idsCentros.Count > 0 && (idsCentros.Intersect(from centro in el.Centros select centro.Id)).Count() > 0))
				.Select(el => el.Empresa.RazonSocial).ToList();

			if (empresas == null || empresas.Count == 0)
				return string.Empty;
			else
				return empresas.FirstOrDefault();
		}

		/// <summary>
		/// Leer los datos del fichero
		/// </summary>
		/// <typeparam name="Dto"></typeparam>
		/// <param name="fichero"></param>
		/// <param name="reader"></param>
		/// <returns></returns>
		protected override Dto LeerDatosDeFichero<Dto>(string fichero, ref XmlReader reader)
		{
			FicheroRespuestaDto dto = null;

			// A null or empty path yields null. The caller then gets no DTO for that file.
			if (!string.IsNullOrEmpty(fichero))
			{
				string referenciaExterna = null;
				string periodoDesde = null;
				string periodoHasta = null;
				string fechaControl = null;
				string fechaRecaudacion = null;
				LeerDatosDeFichero(ref reader, ref referenciaExterna, ref periodoDesde, ref periodoHasta, ref fechaControl, ref fechaRecaudacion);

				// Files that lack either end of the period are left out of the listing, because
				// the DTO stays null. This also drops request files, whose roots are read here in
				// the same way.
				if (!string.IsNullOrEmpty(periodoDesde) && !string.IsNullOrEmpty(periodoHasta))
				{
					string nombre = Path.GetFileName(fichero);
					dto = new FicheroRespuestaDto()
						.WithFichero(nombre)
						.WithPeriodoDesde(periodoDesde)
						.WithPeriodoHasta(periodoHasta)
						.WithPeriodo(ComponerPeriodo(periodoDesde, periodoHasta))
						.WithFechaControl(fechaControl)
						.WithFechaRecaudacion(fechaRecaudacion)
						.WithTipo(ObtenerTipoRespuesta(referenciaExterna));

					FicheroSiltraLectura ficheroLectura = repositoryFactory.GetAllMatching<FicheroSiltraLectura>(SiltraSpecification.GetFicheroSiltraLectura(nombre)).FirstOrDefault();
					if (ficheroLectura != null)
					{
						// Leido is read with .Value, so a stored read record must always carry a
						// read date.
						dto = dto.WithFechaHoraLectura(ficheroLectura.Leido.Value);
					}
				}
			}

			// The cast with "as" gives null when Dto is not FicheroRespuestaDto or a base type of
			// it, so callers must ask for a compatible type.
			return dto as Dto;
		}

		#endregion

		#region "Métodos privados"

		/// <summary>
		/// Obtener el tipo de respuesta
		/// </summary>
		/// <param name="referenciaExterna"></param>
		/// <returns></returns>
		private TipoFicherosRespuestaMostrar ObtenerTipoRespuesta(string referenciaExterna)
		{
			TipoFicherosRespuestaMostrar tipo = TipoFicherosRespuestaMostrar.Desconocido;

			if (this.tiposFicherosSolicitud != null && referenciaExterna != null)
			{
				// TryGetValue resets tipo to the default enum value when the key is missing. It
				// does not keep Desconocido, unless Desconocido is that default.
				this.tiposFicherosSolicitud.TryGetValue(referenciaExterna, out tipo);
			}

			return tipo;
		}

		/// <summary>
		/// Leer los tipos de fichero de solicitud
		/// </summary>
		/// <param name="autorizadoSistemaRedId"></param>
		/// <param name="startElementName"></param>
		private void LeerTiposFicherosSolicitud(int? autorizadoSistemaRedId, string startElementName)
		{
			// A fresh map is made on every call, so references from files that were deleted since
			// the last listing do not remain.
			this.tiposFicherosSolicitud = new Dictionary<string, TipoFicherosRespuestaMostrar>();

			//Obtener el directorio del autorizado
			string directorio = ObtenerDirectorio(autorizadoSistemaRedId, startElementName);
			if (directorio != null)
			{
				//Buscar todos los ficheros con la extension .xml y comenzar a leer uno por uno
				IEnumerable<string> ficheros = ObtenerFicherosXMLDirectorio(directorio);
				if (ficheros != null)
				{
					foreach (string fichero in ficheros)
					{
						string referenciaExterna;
						TipoFicherosRespuestaMostrar tipo;
						LeerTipoFicherosSolicitud(fichero, out referenciaExterna, out tipo);

						// When several request files share a reference, the first file found keeps
						// it. Files with an unknown root never set a reference, so they are
						// skipped here.
						if (!string.IsNullOrEmpty(referenciaExterna) && !this.tiposFicherosSolicitud.ContainsKey(referenciaExterna))
						{
							this.tiposFicherosSolicitud.Add(referenciaExterna, tipo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Leer el tipo de fichero de solicitud
		/// </summary>
		/// <param name="fichero"></param>
		/// <param name="referenciaExterna"></param>
		/// <param name="tipo"></param>
		private void LeerTipoFicherosSolicitud(string fichero, out string referenciaExterna, out TipoFicherosRespuestaMostrar tipo)
		{
			tipo = TipoFicherosRespuestaMostrar.Desconocido;
			referenciaExterna = null;

			// Each file is opened and closed inside this method. The finally block releases the
			// file handle even when the XML cannot be parsed, although the parse exception itself
			// still propagates.
			XmlReader reader = XmlReader.Create(fichero);
			try
			{
				// Only the first node is checked. A file that starts with an XML declaration or a
				// comment has IsStartElement return false, and it stays Desconocido.
				reader.Read();
				if (reader.IsStartElement())
				{
					// The root name is compared without regard to case or surrounding spaces. A
					// root name not listed here leaves the type as Desconocido and the rest of the
					// file unread.
					string nombre = reader.Name.Trim().ToLower();
					switch (nombre)
					{
						case "bases":
							tipo = TipoFicherosRespuestaMostrar.Bases;
							break;
						case "solicitudcalculos":
							tipo = TipoFicherosRespuestaMostrar.SolicitudCalculo;
							break;
						case "solicitudtrabajadorestramos":
							tipo = TipoFicherosRespuestaMostrar.Tramos;
							break;
						case "solicitudconfirmacion":
							tipo = TipoFicherosRespuestaMostrar.SolicitudConfirmacionDCL;
							break;
						case "solicitudborrador":
							tipo = TipoFicherosRespuestaMostrar.SolicitudBorrador;
							break;
					}

					if (tipo != TipoFicherosRespuestaMostrar.Desconocido)
					{
						string periodoDesde = null;
						string periodoHasta = null;
						string fechaControl = null;
						string fechaRecaudacion = null;
						// Only the external reference is used here. The other values are read
						// because the shared reader needs them as parameters.
						LeerDatosDeFichero(ref reader, ref referenciaExterna, ref periodoDesde, ref periodoHasta, ref fechaControl, ref fechaRecaudacion);
					}
				}
			}
			finally
			{
				reader.Dispose();
			}
		}

		/// <summary>
		/// Leer los datos de fichero
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="referenciaExterna"></param>
		/// <param name="periodoDesde"></param>
		/// <param name="periodoHasta"></param>
		private void LeerDatosDeFichero(ref XmlReader reader, ref string referenciaExterna, ref string periodoDesde, ref string periodoHasta, ref string fechaControl, ref string fechaRecaudacion)
		{
			// Reading stops as soon as all five values are filled, so later elements with the same
			// names do not overwrite the first ones. If any value never appears, the loop reads to
			// the end of the file.
			while (reader.Read()
				&& (string.IsNullOrEmpty(referenciaExterna)
					|| string.IsNullOrEmpty(periodoDesde)
					|| string.IsNullOrEmpty(periodoHasta)
					|| string.IsNullOrEmpty(fechaControl)
					|| string.IsNullOrEmpty(fechaRecaudacion)))
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name.ToLower())
					{
						case "referenciaexterna":
							// This moves to the text node of the element. An empty element leaves
							// an empty or unrelated value, so the reference stays empty and the
							// loop goes on.
							reader.Read();
							referenciaExterna = reader.Value.Trim();
							break;
						case "periododesde":
							periodoDesde = ObtenerPeriodo(ref reader, "periodo");
							break;
						case "periodohasta":
							periodoHasta = ObtenerPeriodo(ref reader, "periodo");
							break;
						case "fechacontrol":
							// reader.Name is evaluated before ObtenerPeriodo moves the reader, so
							// the current element's own name is passed.
							fechaControl = ObtenerPeriodo(ref reader, reader.Name.ToLower());
							break;
						case "fecharecaudacion":
							fechaRecaudacion = ObtenerPeriodo(ref reader, reader.Name.ToLower());
							break;
					}
				}
			}
		}

		/// <summary>
		/// Determinar si es correccto
		/// </summary>
		/// <param name="codigoErr"></param>
		/// <returns></returns>
		private bool EsCorrecto(string codigoErr)
		{
			// Only codes that map to Ninguno count as correct. Correcto, Aviso and every code not
			// listed here make the row count as not correct.
			return (ObtenerIconoCodigoErr(codigoErr) == FicheroRespuestaIconoError.Correcto);
		}

		/// <summary>
		/// Obtener el icono del código de error
		/// </summary>
		/// <param name="codigoErr"></param>
		/// <returns></returns>
		private FicheroRespuestaIconoError ObtenerIconoCodigoErr(string codigoErr)
		{
			// Any code not listed below, including null, defaults to Error.
			FicheroRespuestaIconoError icono = FicheroRespuestaIconoError.Aspa;

			switch (codigoErr)
			{
				case "R9529":
				case "R9998":
				case "A9761":
					icono = FicheroRespuestaIconoError.Correcto;
					break;
				case "C9626":
					icono = FicheroRespuestaIconoError.Correcto;
					break;
				case "R9503":
					icono = FicheroRespuestaIconoError.Warning;
					break;
				case "A9544":
				case "R9502":
					icono = FicheroRespuestaIconoError.AvisoPersonalizado;
					break;
			}

			return icono;
		}

		/// <summary>
		/// Obtener la respuesta deserializada a partir de un fichero
		/// </summary>
		/// <param name="autorizadoSistemaRedId"></param>
		/// <param name="fichero"></param>
		/// <returns></returns>
		private Respuesta ObtenerRespuesta(int? autorizadoSistemaRedId, string fichero)
		{
			Respuesta respuesta = null;

			if (autorizadoSistemaRedId != null && !string.IsNullOrEmpty(fichero))
			{
				//Obtenemos el fichero respuesta
				AutorizadoSistemaRed autorizadoSistemaRed = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId.Value);
				FicheroRespuesta ficheroRespuesta = FicheroRespuestaFactory.CreateFicheroRespuesta(autorizadoSistemaRed, fichero);

				if (ficheroRespuesta != null)
				{
					// The reply is parsed on every call, so the descriptions get their text
					// appended again each time the file is read. There is no caching here.
					ficheroRespuesta.InterpretarXml(null);
					respuesta = ficheroRespuesta.Respuesta;

					//Obtener los conceptos económicos de cotización
					Dictionary<string, string> conceptosEconomicosCotizacion = new SiltraHelper().ConceptosEconomicosCotizacion();

					//Actualizar los códigos de error con los datos del concepto económico de cotización informados
					if (respuesta.Liquidacion != null)
					{
						foreach (Liquidacion liquidacion in respuesta.Liquidacion)
						{
							if (liquidacion.LiquidacionMes != null)
							{
								foreach (LiquidacionMes mes in liquidacion.LiquidacionMes)
								{
									if (mes.Items != null)
									{
										foreach (var item in mes.Items)
										{
											//Informar en los códigos de error de trabajador
											Trabajadores trabajadores = (item as Trabajadores);
											if (trabajadores != null && trabajadores.Trabajador != null)
											{
												foreach (Trabajador trabajador in trabajadores.Trabajador)
												{
													if (trabajador.Tramos != null)
													{
														foreach (Tramo tramo in trabajador.Tramos)
														{
															if (tramo.Items != null)
															{
																foreach (var item2 in tramo.Items)
																{
																	DatosTramo datos = (item2 as DatosTramo);
																	if (datos != null && datos.Dato != null)
																	{
																		foreach (Dato dato in datos.Dato)
																		{
																			if (dato.Errores != null && dato.Errores.Error != null)
																			{
																				foreach (Error error in dato.Errores.Error)
																				{
																					// The concept text is appended once for each error
																					// of the dato, so a dato with two errors adds the
																					// same suffix to both.
																					if (!string.IsNullOrEmpty(dato.Codigo)
																						&& conceptosEconomicosCotizacion.Keys.Contains(dato.Codigo))
																					{
																						string msg = dato.Valor;

																						//Si es una fila de horas extraordinarias, el dato informado está en horas
																						if (dato.Codigo == "1" || dato.Codigo == "2" || dato.Codigo == "3" || dato.Codigo == "4" || dato.Codigo == "6")
																						{
																							msg = Convert.ToInt32(msg).ToString();
																							msg += " horas";
																						}
																						//Si no es ni tabla ni horas, el dato informado son céntimos y hay que dividirlo entre 100 
																						else if (dato.Codigo != "5" && dato.Codigo != "51")
																						{
																							msg = (Convert.ToDecimal(msg) / 100).ToString();
																							msg += " €";
																						}

																						error.Descripcion += string.Format(" ({0}-{1}  {2})", dato.Codigo,
																							conceptosEconomicosCotizacion[dato.Codigo], msg);
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return respuesta;
		}

		/// <summary>
		/// Obtener empresas a partir del detalle
		/// </summary>
		/// <param name="detalles"></param>
		/// <returns></returns>
		private ObservableCollection<FicheroRespuestaEmpresaDto> ObtenerEmpresasDelDetalle(ObservableCollection<FicheroRespuestaDetalleDto> detalles, DateTime fechaPeriodo)
		{
			IList<FicheroRespuestaEmpresaDto> items = new List<FicheroRespuestaEmpresaDto>();
			if (detalles != null)
			{
				foreach (var detalle in detalles)
				{
					// Rows are grouped by account, type and period, so one account can appear
					// several times when it has more than one settlement type or period.
					FicheroRespuestaEmpresaDto existente = items
						.Where(e => e.Ccc == detalle.Ccc && e.Tipo == detalle.Tipo && e.Periodo == detalle.Periodo)
						.FirstOrDefault();

					if (existente == null)
					{
						//Crear nueva empresa para la lista de respuesta
						FicheroRespuestaEmpresaDto empresa = new FicheroRespuestaEmpresaDto()
							.WithEmpresa(ObtenerNombreEmpresaPorCcc(detalle.Ccc))
							.WithCcc(detalle.Ccc)
							.WithTipo(detalle.Tipo)
							.WithPeriodo(detalle.Periodo)
							.WithEsCorrecto(EsCorrecto(detalle.CodigoError)); ;

						// When a group is filtered out it is never added to the list. Every later
						// row of the same group then builds a new empty entry and runs the check
						// again.
						if (IncluirEmpresaParaFicheroRespuesta(detalle.Ccc, fechaPeriodo))
							items.Add(empresa);
					}
					else
					{
						//Actualizar es correcto
						existente.EsCorrecto = existente.EsCorrecto && EsCorrecto(detalle.CodigoError);
					}
				}
			}

			return new ObservableCollection<FicheroRespuestaEmpresaDto>(items);
		}

		/// <summary>
		/// Determinar si se debe incluir en el fichero de respuesta, en base a la propiedad NoIncluirProyectoCreta de las cuentas de cotización
		/// </summary>
		/// <param name="ccc"></param>
		/// <returns></returns>
		private bool IncluirEmpresaParaFicheroRespuesta(string ccc, DateTime fechaPeriodo)
		{
			EmpresaLaboral empresa;
			if (!string.IsNullOrEmpty(ccc))
			{
				List<EmpresaLaboral> empresas = this.repositoryFactory.GetAllMatching<EmpresaLaboral>(EmpresaLaboralSpecification.GetEmpresaByCcc(ccc), x => x.Empresa, x => x.Empresa.ParametrizacionAsesorDesk).ToList();
				// A company is kept when its main centre, or any of its centres, is not excluded,
				// and when it has no leave date or that date falls on or after the start of the
				// period month.
				empresa = empresas
					.Where(x => x.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta == false
						|| x.Centros.Where(cen => cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta == false).Count() > 0)
					.Where(x => x.FechaBaja == null || x.FechaBaja >= new DateTime(fechaPeriodo.Year, fechaPeriodo.Month, 1))
					.OrderByDescending(x => x.Id)
					.FirstOrDefault();

				return empresa != null; //Nos aseguramos de que la empresa es accesible por el asesor
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Obtener los datos de respuesta de Liquidacion
		/// </summary>
		/// <param name="liquidacion"></param>
		/// <param name="ccc"></param>
		/// <param name="tipo"></param>
		/// <param name="periodoDesde"></param>
		/// <param name="periodoHasta"></param>
		private void ObtenerRespuestaDatos(Liquidacion liquidacion, ref string ccc, ref string tipo, ref string periodoDesde, ref string periodoHasta)
		{
			ccc = ObtenerCccDesdeCtaCot(liquidacion.Ccc);
			// Items and ItemsElementName are parallel arrays, where each element name tells what
			// the matching item is. When their lengths differ, they are ignored and type and
			// period stay null.
			if (liquidacion.ItemsElementName != null
				&& liquidacion.Items != null
				&& liquidacion.Items.Length == liquidacion.ItemsElementName.Length)
			{
				for (int i = 0; i < liquidacion.ItemsElementName.Length; i++)
				{
					switch (liquidacion.ItemsElementName[i])
					{
						case ItemsChoiceType.Tipo:
							tipo = (string)liquidacion.Items[i];
							break;
						case ItemsChoiceType.PeriodoDesde:
							periodoDesde = ((Periodo)liquidacion.Items[i]).ToString();
							break;
						case ItemsChoiceType.PeriodoHasta:
							periodoHasta = ((Periodo)liquidacion.Items[i]).ToString();
							break;
					}
				}
			}
		}

		/// <param name="respuesta"></param>
		/// <returns></returns>
		private IList<FicheroRespuestaDetalleDto> ObtenerRespuestaDetalles_Respuesta(Respuesta respuesta)
		{
			IList<FicheroRespuestaDetalleDto> items = new List<FicheroRespuestaDetalleDto>();

			if (respuesta != null)
			{
				// The template carries the context fields, such as account, company, worker and
				// section. Each error row copies it, so root-level errors have no account or
				// worker.
				FicheroRespuestaDetalleDto plantilla = new FicheroRespuestaDetalleDto();

				//Errores
				ObtenerRespuestaDetalles_Errores(respuesta.Errores, ref items, ref plantilla);

				//Liquidacion
				ObtenerRespuestaDetalles_Liquidaciones(respuesta.Liquidacion, ref items, ref plantilla);
			}

			return items;
		}

		/// <summary>
		/// Obtener los detalles de respuesta de las liquidaciones
		/// </summary>
		/// <param name="liquidaciones"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Liquidaciones(Liquidacion[] liquidaciones,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (liquidaciones != null && liquidaciones.Length > 0)
			{
				//Liquidacion
				for (int i = 0; i < liquidaciones.Length; i++)
				{
					ObtenerRespuestaDetalles_Liquidacion(liquidaciones[i], ref items, ref plantilla);

					//Preparar para liquidaciones posteriores: preservar items y reiniciar la plantilla
					plantilla = new FicheroRespuestaDetalleDto();
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de Liquidacion
		/// </summary>
		/// <param name="liquidacion"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Liquidacion(Liquidacion liquidacion,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			//Propiedades del tag Liquidacion
			string ccc = ObtenerCccDesdeCtaCot(liquidacion.Ccc);
			string tipo = null;
			string periodoDesde = null;
			string periodoHasta = null;
			ObtenerRespuestaDatos(liquidacion, ref ccc, ref tipo, ref periodoDesde, ref periodoHasta);
			plantilla = plantilla
				.WithCcc(ccc)
				.WithEmpresa(ObtenerNombreEmpresaPorCcc(ccc))
				.WithTipo(tipo)
				.WithPeriodo(ComponerPeriodo(periodoDesde, periodoHasta));
			
			//Errores
			ObtenerRespuestaDetalles_Errores(liquidacion.Errores, ref items, ref plantilla);

			//DatosLiquidacion
			ObtenerRespuestaDetalles_DatosLiquidacion(liquidacion.DatosLiquidacion, ref items, ref plantilla);

			//LiquidacionMes
			ObtenerRespuestaDetalles_LiquidacionesMes(liquidacion.LiquidacionMes, ref items, ref plantilla);

			//DatosNoTratados
			ObtenerRespuestaDetalles_DatosNoTratados(liquidacion.DatosNoTratados, ref items, ref plantilla);
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de DatosNoTratados
		/// </summary>
		/// <param name="datosNoTratados"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_DatosNoTratados(DatosNoTratados datosNoTratados,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (datosNoTratados != null && datosNoTratados.Items != null && datosNoTratados.Items.Length > 0)
			{
				for (int i = 0; i < datosNoTratados.Items.Length; i++)
				{
					// The check uses the exact type, so a subclass of these types would be ignored
					// without any sign.
					if (datosNoTratados.Items[i].GetType() == typeof(DatosLiquidacion))
					{
						//DatosLiquidacion
						ObtenerRespuestaDetalles_DatosLiquidacion((DatosLiquidacion)datosNoTratados.Items[i], ref items, ref plantilla);
					}
					else if (datosNoTratados.Items[i].GetType() == typeof(LiquidacionMes))
					{
						//Liquidación mes
						ObtenerRespuestaDetalles_LiquidacionMes((LiquidacionMes)datosNoTratados.Items[i], ref items, ref plantilla);
					}
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de DatosLiquidacion
		/// </summary>
		/// <param name="datosLiquidacion"></param>
		/// <returns></returns>
		private void ObtenerRespuestaDetalles_DatosLiquidacion(DatosLiquidacion datosLiquidacion,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (datosLiquidacion != null)
			{
				ObtenerRespuestaDetalles_Datos(datosLiquidacion.Dato, ref items, ref plantilla);
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de LiquidacionesMes
		/// </summary>
		/// <param name="liquidacionesMes"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_LiquidacionesMes(LiquidacionMes[] liquidacionesMes,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (liquidacionesMes != null && liquidacionesMes.Length > 0)
			{
				for (int i = 0; i < liquidacionesMes.Length; i++)
				{
					LiquidacionMes liquidacionMes = liquidacionesMes[i];
					ObtenerRespuestaDetalles_LiquidacionMes(liquidacionMes, ref items, ref plantilla);
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de LiquidacionMes
		/// </summary>
		/// <param name="liquidacionMes"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_LiquidacionMes(LiquidacionMes liquidacionMes,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (liquidacionMes != null && liquidacionMes.Items != null && liquidacionMes.Items.Length > 0)
			{
				for (int i = 0; i < liquidacionMes.Items.Length; i++)
				{
					if (liquidacionMes.Items[i].GetType() == typeof(Trabajadores))
					{
						//Trabajadores
						ObtenerRespuestaDetalles_Trabajadores((Trabajadores)liquidacionMes.Items[i], ref items, ref plantilla);
					}
					else if (liquidacionMes.Items[i].GetType() == typeof(Errores))
					{
						//Errores
						ObtenerRespuestaDetalles_Errores((Errores)liquidacionMes.Items[i], ref items, ref plantilla);
					}
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de de Trabajadores
		/// </summary>
		/// <param name="trabajadores"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Trabajadores(Trabajadores trabajadores,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (trabajadores != null && trabajadores.Trabajador != null && trabajadores.Trabajador.Length > 0)
			{
				for (int i = 0; i < trabajadores.Trabajador.Length; i++)
				{
					ObtenerRespuestaDetalles_Trabajador(trabajadores.Trabajador[i], ref items, ref plantilla);
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de Trabajador
		/// </summary>
		/// <param name="trabajador"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Trabajador(Trabajador trabajador,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (trabajador != null)
			{
				int trabajadorId;
				string nombre;
				ObtenerTrabajadorPorNaf(trabajador.Naf, out trabajadorId, out nombre);
				plantilla = plantilla
					.WithNaf(trabajador.Naf)
					.WithTrabajadorId(trabajadorId)
					.WithTrabajador(nombre);

				ObtenerRespuestaDetalles_Errores(trabajador.Errores, ref items, ref plantilla);
				ObtenerRespuestaDetalles_Tramos(trabajador.Tramos, ref items, ref plantilla);
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de Tramos
		/// </summary>
		/// <param name="tramos"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Tramos(Tramo[] tramos,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (tramos != null && tramos.Length > 0)
			{
				for (int i = 0; i < tramos.Length; i++)
				{
					Tramo tramo = tramos[i];
					ObtenerRespuestaDetalles_Tramo(tramo, ref items, ref plantilla);
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta del Tramo
		/// </summary>
		/// <param name="tramo"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Tramo(Tramo tramo,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (tramo != null)
			{
				// WithTramo's return value is not assigned back, unlike the other With calls, so
				// this line relies on WithTramo changing the template in place.
				plantilla.WithTramo(ObtenerPeriodo(tramo.FechaDesde, tramo.FechaHasta));

				if (tramo.Items != null && tramo.Items.Length > 0)
				{
					for (int i = 0; i < tramo.Items.Length; i++)
					{
						if (tramo.Items[i].GetType() == typeof(DatosTramo))
						{
							//Datos del tramo
							ObtenerRespuestaDetalles_DatosTramo((DatosTramo)tramo.Items[i], ref items, ref plantilla);
						}
						else if (tramo.Items[i].GetType() == typeof(Errores))
						{
							//Errores
							ObtenerRespuestaDetalles_Errores((Errores)tramo.Items[i], ref items, ref plantilla);
						}
					}
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta de DatosTramo
		/// </summary>
		/// <param name="datosTramo"></param>
		/// <returns></returns>
		private void ObtenerRespuestaDetalles_DatosTramo(DatosTramo datosTramo,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (datosTramo != null)
			{
				ObtenerRespuestaDetalles_Datos(datosTramo.Dato, ref items, ref plantilla);
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta del Dato
		/// </summary>
		/// <param name="datos"></param>
		/// <returns></returns>
		private void ObtenerRespuestaDetalles_Datos(Dato[] datos,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (datos != null && datos.Length > 0)
			{
				for (int i = 0; i < datos.Length; i++)
				{
					ObtenerRespuestaDetalles_Dato(datos[i], ref items, ref plantilla);
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta del Dato
		/// </summary>
		/// <param name="dato"></param>
		/// <returns></returns>
		private void ObtenerRespuestaDetalles_Dato(Dato dato,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (dato != null)
			{
				ObtenerRespuestaDetalles_Errores(dato.Errores, ref items, ref plantilla);
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta del objeto Errores
		/// </summary>
		/// <param name="errores"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Errores(Errores errores,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (errores != null)
			{
				ObtenerRespuestaDetalles_Errores(errores.Error, ref items, ref plantilla);
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta del array de Errores
		/// </summary>
		/// <param name="errores"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Errores(Error[] errores,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (errores != null && errores.Length > 0)
			{
				for (int i = 0; i < errores.Length; i++)
				{
					ObtenerRespuestaDetalles_Error(errores[i], ref items, ref plantilla);
				}
			}
		}

		/// <summary>
		/// Obtener los detalles de la respuesta del Error
		/// </summary>
		/// <param name="error"></param>
		/// <param name="items"></param>
		/// <param name="plantilla"></param>
		private void ObtenerRespuestaDetalles_Error(Error error,
			ref IList<FicheroRespuestaDetalleDto> items, ref FicheroRespuestaDetalleDto plantilla)
		{
			if (error != null)
			{
				// Each error becomes a new row copied from the current template. Changing the
				// template afterwards does not alter rows already added.
				FicheroRespuestaDetalleDto nuevo = new FicheroRespuestaDetalleDto(plantilla)
					.WithEsCorrecto(ObtenerIconoCodigoErr(error.CodigoErr))
					.WithCodigoError(error.CodigoErr)
					.WithMensajeError(error.CodigoErr + " - " + error.Descripcion);

				items.Add(nuevo);
			}
		}

		#endregion
	}
}
