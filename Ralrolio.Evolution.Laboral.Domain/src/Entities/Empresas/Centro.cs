/*
 * Holds a work centre's data as a validatable domain entity: its code and name, payment flags,
 * Social Security and IRPF settings, and many child collections such as addresses,
 * representatives, departments, agreements, bank accounts, calendars, variations and import
 * incidents. Most Add methods reject null arguments and entries whose persisted Id is already
 * present, then return the same instance so calls can be chained. Adding or removing an agreement
 * first recalculates the validity of every agreement held. Payroll queries read this state: IT and
 * IMS percentages come from the first CNAE line of the Social Security configuration,
 * particularities are looked up by calculation condition code, and the contribution account code
 * depends on the worker's category. Error messages come from translated labels obtained through
 * ResourceProviderFactory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	public class Centro : ValidatableEntity
	{
		/// <summary>
		/// Starts every collection as an empty list, so the Add methods can work on a new instance
		/// without a null check first. The Social Security and IRPF configurations and the document
		/// name formats are not set here and stay null until assigned.
		/// </summary>
		protected internal Centro()
		{
			Domicilios = new List<Domicilio>();
			Representantes = new List<Representante>();
			Convenios = new List<ConvenioEmpresa>();
			CuentasBanco = new List<CuentaBanco>();
			CreditosFormacionContinua = new List<CreditoFormacionContinua>();
			Variaciones = new List<Variacion>();
			CondicionesCalculo = new List<CondicionCalculoEmpresa>();
			Departamentos = new List<Departamento>();
			DatosCalendarios = new List<DatosCalendario>();
			Contratos = new List<ContratoCentro>();
			IncidenciasImportacionDiaYHora = new List<IncidenciaImportacionDiaYHora>();
			IncidenciasImportacionIT = new List<IncidenciaImportacionIT>();
			PlanesPensionEmpresa = new List<PlanPensionEmpresa>();
		}

		/// <summary>
		/// El localizador propio de la empresa. Debe ser único.
		/// </summary>
		[DomainSignature]
		public string Codigo { get; set; }

		/// <summary>
		/// Nombre de la empresa (Razón social).
		/// </summary>
		public string Nombre { get; set; }

		public int IdUserResponsable { get; set; }

		public bool FLCPagoMensual { get; set; }

		public bool FLCPagoSemestral { get; set; }

		public bool FLCPagoAnual { get; set; }

		/// <summary>
		/// FLC 1- Fundación Laboral de la Construcción de Asturias
		/// </summary>
		public bool FLC1FundacionLaboralConstruccionAsturias { get; set; }

		public bool FPHIB { get; set; }

		public virtual IList<Domicilio> Domicilios { get; set; }
		public virtual IList<Representante> Representantes { get; set; }
		public virtual IList<Departamento> Departamentos { get; set; }

		/// <summary>
		/// The setter is protected, so outside code changes agreements only through AddConvenio and
		/// RemoveConvenio, which keep validity recalculated.
		/// </summary>
		public virtual IList<ConvenioEmpresa> Convenios { get; protected set; }

		public virtual IList<CuentaBanco> CuentasBanco { get; protected set; }

		public virtual IList<DatosCalendario> DatosCalendarios { get; set; }

		public virtual IList<ContratoCentro> Contratos { get; set; }

		public virtual IList<CreditoFormacionContinua> CreditosFormacionContinua { get; protected set; }
		public virtual IList<Variacion> Variaciones { get; protected set; }

		[ExplicitExpansion]
		public virtual IList<CondicionCalculoEmpresa> CondicionesCalculo { get; protected set; }

		/// <summary>
		/// Assigned from outside only through WithConfiguracionSeguridadSocial, which refuses null;
		/// ObtenerRegimen, GetCnae and GetCodigoCuentaCotizacion all read it.
		/// </summary>
		public virtual ConfiguracionSeguridadSocial ConfiguracionSeguridadSocial { get; protected set; }

		[ExplicitExpansion]
		public virtual ConfiguracionIrpf ConfiguracionIrpf { get; set; }

		public TipoReciboNominaEnum TipoReciboNomina { get; set; }

		public virtual IList<IncidenciaImportacionIT> IncidenciasImportacionIT { get; set; }

		public virtual IList<IncidenciaImportacionDiaYHora> IncidenciasImportacionDiaYHora { get; set; }

		public string Observaciones { get; set; }

		/// <summary>
		/// Formato del nombre de los documentos de la nomina
		/// </summary>
		public virtual FormatoNombreDocumentos FormatoNombreDocumentoNomina { get; set; }

		/// <summary>
		/// Formato del nombre de los documentos del contrato
		/// </summary>
		public virtual FormatoNombreDocumentos FormatoNombreDocumentoContrato { get; set; }

		/// <summary>
		/// Empresas asociadas al plan de pension
		/// </summary>
		public virtual IList<PlanPensionEmpresa> PlanesPensionEmpresa { get; set; }

		/// <summary>
		/// Idioma predeterminado del centro
		/// </summary>
		public string Idioma { get; set; }

		/// <summary>
		/// Unlike the public ConfiguracionIrpf setter, which accepts any value, this method refuses
		/// null.
		/// </summary>
		public void AssignConfiguracionIrpf(ConfiguracionIrpf configuracionIrpf)
		{
			if (configuracionIrpf == null)
			{
				throw new ArgumentNullException("configuracionIrpf");
			}

			ConfiguracionIrpf = configuracionIrpf;
		}

		// *********************************Domicilios*********************************
		public Centro AddDomicilio(Domicilio domicilio)
		{
			if (domicilio == null)
			{
				throw new ArgumentNullException("domicilio");
			}

			// A duplicate is only detected between persisted entries: Id 0 never matches, so two
			// new addresses with Id 0 are both added, while an address with Id 7 is rejected if
			// one with Id 7 is already in the list.
			if (Domicilios.ToList().Exists(x => x.Id != 0 && x.Id == domicilio.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Domicilio {0} already is assigned to {1}",
								  domicilio, this));
			}

			Domicilios.Add(domicilio);

			return this;
		}

		/// <summary>
		/// Follows the same rule as AddDomicilio: null is rejected and a contract is a duplicate
		/// only when it has a non-zero Id already in Contratos.
		/// </summary>
		public Centro AddConTrato(ContratoCentro contrato)
		{
			if (contrato == null)
			{
				throw new ArgumentNullException("contrato");
			}
			if (this.Contratos.ToList().Exists(x => x.Id != 0 && x.Id == contrato.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Contrato {0} already is assigned to {1}",
								  contrato, this));
			}
			this.Contratos.Add(contrato);
			return this;
		}

		public void RemoveDomicilio(Domicilio domicilio)
		{
			if (domicilio == null)
			{
				throw new ArgumentNullException("domicilio");
			}

			// Presence is tested by Id alone, without the Id 0 exclusion used when adding;
			// List.Remove then takes out the element that equals the argument.
			if (!Domicilios.ToList().Exists(x => x.Id == domicilio.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Domicilio {0} is not assigned to {1}",
								  domicilio, this));
			}

			Domicilios.Remove(domicilio);
		}

		// *********************************Representantes*********************************
		public Centro AddRepresentante(Representante representante)
		{
			if (representante == null)
			{
				throw new ArgumentNullException("representante");
			}

			// Same duplicate rule as addresses: only a non-zero Id already present causes the
			// ArgumentException.
			if (Representantes.ToList().Exists(x => x.Id != 0 && x.Id == representante.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Representante {0} already is assigned to {1}",
								  representante, this));
			}

			Representantes.Add(representante);

			return this;
		}
		//Añadir plan pension
		public Centro AddPlanPension(PlanPensionEmpresa planPension)
		{
			if (planPension == null)
			{
				throw new ArgumentNullException("planPension");
			}

			// Pension plans follow the same rule, so new plans with Id 0 are never treated as
			// duplicates.
			if (PlanesPensionEmpresa.ToList().Exists(x => x.Id != 0 && x.Id == planPension.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "PlanPension {0} already is assigned to {1}",
								  planPension, this));
			}

			PlanesPensionEmpresa.Add(planPension);

			return this;
		}

		public void RemoveRepresentante(Representante representante)
		{
			if (representante == null)
			{
				throw new ArgumentNullException("representante");
			}

			// As with addresses, membership is checked by Id before the element is removed from
			// the list.
			if (!Representantes.ToList().Exists(x => x.Id == representante.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Representante {0} is not assigned to {1}",
								  representante, this));
			}

			Representantes.Remove(representante);
		}

		// *********************************Departamentos*********************************
		public Centro AddDepartamento(Departamento departamento)
		{
			if (departamento == null)
			{
				throw new ArgumentNullException("departamento");
			}

			// A department is a duplicate only when its non-zero Id is already in Departamentos.
			if (Departamentos.ToList().Exists(x => x.Id != 0 && x.Id == departamento.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Departamento {0} already is assigned to {1}",
								  departamento, this));
			}

			Departamentos.Add(departamento);

			return this;
		}

		public void RemoveDepartamento(Departamento departamento)
		{
			if (departamento == null)
			{
				throw new ArgumentNullException("departamento");
			}

			// Membership is checked by Id, and an unknown department raises an ArgumentException
			// formatted with the centre's ToString text.
			if (!Departamentos.ToList().Exists(x => x.Id == departamento.Id))
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, "Departamento {0} is not assigned to {1}",
								  departamento, this));
			}

			Departamentos.Remove(departamento);
		}
		/*******************************Convenios************************************/
		public Centro RemoveConvenio(ConvenioEmpresa convenio)
		{
			if (convenio == null)
			{
				throw new ArgumentNullException("convenio");
			}
			// When the list is null, it is replaced by an empty one and no "not in centre"
			// exception is raised; the later Remove then finds nothing and the method still
			// returns this.
			if (Convenios == null)
			{
				Convenios = new List<ConvenioEmpresa>();
			}
			else
			if (!Convenios.Contains(convenio))
			{
				throw new ArgumentException(string.Format(ResourceProviderFactory.TranslateLabel("ConvenioXNoEstaCentroY"),
					convenio, this));
			}

			// Validity is recalculated for all agreements held, including the one being removed,
			// before it leaves the list.
			RefreshConveniosIsVigente();
			convenio.CalculateVigenciaConvenio();

			Convenios.Remove(convenio);
			return this;
		}

		/// <summary>
		/// Null is the only argument rejected here; there is no duplicate test, so the same
		/// agreement can be added twice.
		/// </summary>
		public Centro AddConvenio(ConvenioEmpresa convenio)
		{
			if (convenio == null)
			{
				throw new ArgumentNullException("convenio");
			}

			if (Convenios == null)
			{
				Convenios = new List<ConvenioEmpresa>();
			}

			// Validity of the existing agreements is recalculated first, then the new agreement's
			// validity, and only then is it added.
			RefreshConveniosIsVigente();
			convenio.CalculateVigenciaConvenio();

			Convenios.Add(convenio);
			return this;
		}
		private void RefreshConveniosIsVigente()
		{
			foreach (var convenioEmpresa in Convenios)
			{
				convenioEmpresa.CalculateVigenciaConvenio();
			}
		}

		/// <summary>
		/// Fails with an InvalidOperationException using the "CentroNoConfigSS" label when no
		/// Social Security configuration is set; otherwise returns its RegimenLaboral.
		/// </summary>
		public Regimen ObtenerRegimen()
		{
			ConfiguracionSeguridadSocial configSS = this.ConfiguracionSeguridadSocial;
			if (configSS == null)
			{
				throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CentroNoConfigSS"));
			}
			return configSS.RegimenLaboral;
		}

		/*******************************Porcentaje IT e IMS determinado por el CNAE de la cuenta de cotizacion del Centro **************/

		public decimal PorcentajeIMS(DateTime fecha)
		{
			// Zero is returned, not an exception, when no CNAE line is available, so callers may
			// treat a missing configuration as 0%.
			if (!HasPorcentajesITeIMS(fecha))
				return Decimal.Zero;

			return GetCnae(fecha).PorcentajeIMS(fecha);
		}

		public decimal PorcentajeIT(DateTime fecha)
		{
			if (!HasPorcentajesITeIMS(fecha))
				return Decimal.Zero;
			// Same guard as PorcentajeIMS: without a CNAE line the IT percentage is zero,
			// otherwise the line computes it for the given date.
			return GetCnae(fecha).PorcentajeIT(fecha);
		}

		/// <summary>
		/// Returns null when the Social Security configuration or its CodigosCnae list is missing.
		/// Otherwise it returns the first line of that list, or null if the list is empty. Only the
		/// first line is ever used.
		/// </summary>
		private LineaCodigoCNAE GetCnae(DateTime fecha)
		{
			ConfiguracionSeguridadSocial configSS = ConfiguracionSeguridadSocial;
			if (configSS == null)
				return null;

			IList<LineaCodigoCNAE> cnaes = configSS.CodigosCnae;
			if (cnaes == null)
				return null;

			LineaCodigoCNAE cnae = cnaes.FirstOrDefault();
			return cnae;
		}

		/// <summary>
		/// True exactly when GetCnae finds a line, and that decides whether the two percentage
		/// methods delegate or return zero.
		/// </summary>
		public bool HasPorcentajesITeIMS(DateTime fecha)
		{
			return GetCnae(fecha) != null;
		}

		/// <summary>
		/// Finds the first company condition whose CondicionCalculo has the given Codigo and
		/// returns its IsApplied flag. A missing list or no match gives false.
		/// </summary>
		public bool AplicaParticularidad(int codigo)
		{
			if (CondicionesCalculo == null)
			{
				return false;
			}

			CondicionCalculoEmpresa conveniosCalculoEmpresa = CondicionesCalculo.FirstOrDefault(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == codigo);
			if (conveniosCalculoEmpresa == null)
			{
				return false;
			}
			return conveniosCalculoEmpresa.IsApplied;
		}



		public Centro AddCuentaBanco(CuentaBanco cuentaBanco)
		{
			if (cuentaBanco == null)
				throw new ArgumentNullException("cuentaBanco");
			// Account types other than these three are added with no clash check at all.
			if (cuentaBanco.TipoCuenta == TipoCuentaBanco.Todas || cuentaBanco.TipoCuenta == TipoCuentaBanco.PagoNominas ||
				cuentaBanco.TipoCuenta == TipoCuentaBanco.SegurosSociales)
			{
				// Only one account each of Todas, PagoNominas and SegurosSociales may exist. The clash
				// check only runs when the incoming account has a positive Id, so a new account
				// with Id 0 is always added even if that type already exists.
				if (CuentasBanco.ToList().Exists(x => x.Id != cuentaBanco.Id && cuentaBanco.Id > 0 && x.TipoCuenta == cuentaBanco.TipoCuenta))
				{
					throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("YaExisteCuentaEseTipo"));
				}
			}
			CuentasBanco.Add(cuentaBanco);
			return this;
		}
		//*********************************Calendarios**********************************
		public Centro WithDatosCalendario(DatosCalendario datosCalendario)
		{
			if (datosCalendario == null)
			{
				throw new ArgumentNullException("datosCalendario");
			}

			if (DatosCalendarios == null)
			{
				DatosCalendarios = new List<DatosCalendario>();
			}

			if (DatosCalendarios.Where(cal => cal.Ejercicio == datosCalendario.Ejercicio).FirstOrDefault() != null)
			{
				throw new Exception(ResourceProviderFactory.TranslateLabel("EjercicioYaExisteEnEmpesa"));
			}

			DatosCalendarios.Add(datosCalendario);
			return this;
		}

		/// <summary>
		/// Same as WithDatosCalendario except that a calendar for a year already present is
		/// silently skipped and this is returned.
		/// </summary>
		public Centro WithDatosCalendarioWithoutExceptions(DatosCalendario datosCalendario)
		{
			if (datosCalendario == null)
			{
				throw new ArgumentNullException("datosCalendario");
			}

			if (DatosCalendarios == null)
			{
				DatosCalendarios = new List<DatosCalendario>();
			}

			if (DatosCalendarios.Where(cal => cal.Ejercicio == datosCalendario.Ejercicio).FirstOrDefault() != null)
			{
				return this; // no lanzamos excepción, ya que si en el arbol de Opera Anterior habia una empresa con 2 calendarios, no tenemos forma de saber a priori solo con el código de la empresa, el numero de calendarios que tenía (se hizo una sola llamada al servicio)
			}


			DatosCalendarios.Add(datosCalendario);
			return this;
		}

		//*********************************Variaciones**********************************
		/// <summary>
		/// Anyade una variacion de porcentaje de IT o IMS, o de FP (bonificacion formacion continua) de la empresa
		/// </summary>
		public Centro AddVariacion(Variacion variacion)
		{
			if (variacion == null)
			{
				throw new ArgumentNullException("variacion");
			}
			// Transient variations, not yet persisted, are never checked for duplicates. A
			// persisted one is rejected when a variation with the same Id is already held.
			if (!variacion.IsTransient() && this.Variaciones.ToList().Exists(x => x.Id == variacion.Id))
			{
				throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("VariacionesYaTiene")+ " " +variacion?.ToString());
			}
			if (Variaciones == null)
			{
				Variaciones = new List<Variacion>();
			}

			Variaciones.Add(variacion);
			return this;
		}

		/// <summary>
		/// Same rules as AddVariacion: duplicates are checked only for persisted credits, by Id.
		/// </summary>
		public Centro AddCreditoFormacionContinua(CreditoFormacionContinua credito)
		{
			if (credito == null)
			{
				throw new ArgumentNullException("variacion");
			}
			if (!credito.IsTransient() && this.CreditosFormacionContinua.ToList().Exists(x => x.Id == credito.Id))
			{
				throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CreditosFormacionContinuaYaTiene") + " " + credito?.ToString());
			}
			if (CreditosFormacionContinua == null)
			{
				CreditosFormacionContinua = new List<CreditoFormacionContinua>();
			}

			CreditosFormacionContinua.Add(credito);

			return this;
		}

		/// <summary>
		/// Permite añadir una lista ya precargada de condiciones de calculo desde fuera de la aplicacion (para mejorar el tiempo, se crearon de golpe, de forma externa,
		/// pues tan solo se tarda el 10% del tiempo que haciendolo con el servicio Web.
		/// </summary>
		public Centro WithCondicionesCalculo(IList<CondicionCalculoEmpresa> condicionesCalculoEmpresa)
		{
			// The list is created before the argument is checked, so even a call that throws for
			// null leaves CondicionesCalculo non-null.
			if (CondicionesCalculo == null)
			{
				CondicionesCalculo = new List<CondicionCalculoEmpresa>();
			}
			if (condicionesCalculoEmpresa == null)
			{
				throw new ArgumentNullException("condicionesCalculoEmpresa");
			}
			// Each entry goes through AddCondicionCalculo, so duplicates by code and entries with
			// no CondicionCalculo are skipped silently. A null entry throws in the middle, and the
			// entries before it stay added.
			foreach (var condicionCalculo in condicionesCalculoEmpresa)
			{
				this.AddCondicionCalculo(condicionCalculo);
			}
			return this;

		}

		public Centro AddCondicionCalculo(CondicionCalculoEmpresa condicionCalculo)
		{
			if (condicionCalculo == null)
			{
				throw new ArgumentNullException("condicionCalculo");
			}

			if (CondicionesCalculo == null)
			{
				CondicionesCalculo = new List<CondicionCalculoEmpresa>();
			}
			// Entries whose CondicionCalculo is null are ignored. An entry whose code is already
			// held is also ignored without error, so the first entry for a code wins. Entries
			// added here always have a CondicionCalculo, which the Codigo comparison depends on.
			if (condicionCalculo.CondicionCalculo == null || CondicionesCalculo.Where(x => x.CondicionCalculo.Codigo == condicionCalculo.CondicionCalculo.Codigo).FirstOrDefault() != null)
			{
				return this;
			}
			CondicionesCalculo.Add(condicionCalculo);
			return this;
		}

		public Centro WithConfiguracionSeguridadSocial(ConfiguracionSeguridadSocial configuracionSeguridadSocial)
		{
			if (configuracionSeguridadSocial == null)
			{
				throw new ArgumentNullException("configuracionSeguridadSocial");
			}

			ConfiguracionSeguridadSocial = configuracionSeguridadSocial;

			return this;
		}

		/// <summary>
		/// NO debe usarse directamente, el añadir a una lista no modifica el dirty flag de la entidad y no provoca que al hacer save se actualicen los cambios.
		/// Usar la property IncidenciasImportacionDiaYHora y sobre ella modificarla directamente con sus list.add(...), add(...), remove(...) etc.
		/// </summary>
		public Centro AddIncidenciaImportacionDiaYHora(IncidenciaImportacionDiaYHora incidencia)
		{
			if (incidencia == null)
			{
				throw new ArgumentNullException("incidencia importacion día y hora");
			}
			// Only persisted incidents are checked for a repeated Id; transient ones are always
			// appended.
			if (!incidencia.IsTransient() && this.IncidenciasImportacionDiaYHora.ToList().Exists(x => x.Id == incidencia.Id))
			{
				throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("IncidenciaImportacionDiaHorasYaTiene") + " " + incidencia?.ToString());
			}
			if (IncidenciasImportacionDiaYHora == null)
			{
				IncidenciasImportacionDiaYHora = new List<IncidenciaImportacionDiaYHora>();
			}

			IncidenciasImportacionDiaYHora.Add(incidencia);
			return this;
		}
		/// <summary>
		/// NO debe usarse directamente, el añadir a una lista no modifica el dirty flag de la entidad y no provoca que al hacer save se actualicen los cambios.
		/// Usar la property IncidenciasImportacionIT y sobre ella modificarla directamente con sus list.add(...), add(...), remove(...) etc.
		/// </summary>
		public Centro AddIncidenciaImportacionIT(IncidenciaImportacionIT incidencia)
		{
			if (incidencia == null)
			{
				throw new ArgumentNullException("incidencia importacion IT");
			}
			// Same rule as the day-and-hour incidents: the duplicate Id check applies only to
			// persisted incidents.
			if (!incidencia.IsTransient() && this.IncidenciasImportacionIT.ToList().Exists(x => x.Id == incidencia.Id))
			{
				throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("IncidenciaImportacionITYaTiene")+" "+incidencia?.ToString());
			}
			if (IncidenciasImportacionIT == null)
			{
				IncidenciasImportacionIT = new List<IncidenciaImportacionIT>();
			}

			IncidenciasImportacionIT.Add(incidencia);
			return this;
		}

		public override string ToString()
		{
			// Gives "Codigo - Nombre", the text that stands for the centre in the error messages
			// of the Add and Remove methods.
			return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre);
		}

		public Centro RemoveContrato(ContratoCentro contrato)
		{
			if (contrato == null)
			{
				throw new ArgumentNullException("contrato");
			}
			// As in RemoveConvenio, a null list is replaced by an empty one without throwing, and
			// nothing is removed.
			if (Contratos == null)
			{
				Contratos = new List<ContratoCentro>();
			}
			else
			if (!Contratos.Contains(contrato))
			{
				throw new ArgumentException(string.Format(ResourceProviderFactory.TranslateLabel("ContratoXNoEstaCentroY"),
					contrato, this));
			}

			Contratos.Remove(contrato);
			return this;
		}

		public bool TieneBonificacionFormacionContinua(DateTime fecha, string cuentaCotizacion)
		{
			// Needs a variation with a positive training bonus for the same contribution account,
			// year and month as the date. For example, a date in March needs Mes 3 and Anyo equal
			// to that date's year. A bonus of zero or a null bonus does not count.
			return (Variaciones != null
					&& this.Variaciones.Any(
						x => x.BonificacionFormacionContinua.HasValue
							 &&
							 x.BonificacionFormacionContinua.Value > decimal.Zero
							 && x.CuentaCotizacion == cuentaCotizacion
							 && x.Anyo == fecha.Year
							 && x.Mes == fecha.Month));
		}

		#region Métodos establecer TrueDirectivo e TrueFormacion
		public string GetCodigoCuentaCotizacion(Trabajador trabajador, Ficha ficha)
		{
			// Starts from the General account code, or from an empty string when there is no
			// Social Security configuration. A null worker always gets this value.
			string codigoCuenta = this.ConfiguracionSeguridadSocial != null ? this.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General) : string.Empty;
			// The three category checks run in order, and each match overwrites the earlier
			// result. A worker who is both a manager and in training therefore gets the Formacion
			// account, and unpaid internship overrides both.
			if (trabajador != null && trabajador.EsDirectivo(ficha))
			{
				codigoCuenta = this.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Directivos);
			}
			if (trabajador != null && trabajador.EsFormacion(ficha))
			{
				codigoCuenta = this.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion);
			}
			if (trabajador != null && trabajador.EsPracticasNoRemuneradas(ficha))
			{
				codigoCuenta = this.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.PracticasNoRemuneradas);
			}
			return codigoCuenta;
		}

		#endregion
	}
}
