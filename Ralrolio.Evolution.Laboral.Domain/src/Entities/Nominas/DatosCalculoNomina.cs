/*
 * Builds a stored snapshot of one payroll calculation. DatosCalculoNomina copies names,
 * contribution bases, limits, and day and hour counts from a generated CalculoNominaBase, adds
 * contract data from a Ficha, and records the calculation date. WithCalculoNomina, WithFicha and
 * WithFechaCalculo each fill their own part and return the same instance, so they can be chained.
 * WithCalculoNomina and WithFicha throw InvalidOperationException with a translated label when
 * their input is not ready. NominasFactory turns IT, extra-pay and settlement amounts into history
 * records, which are appended to lists created on first use that skip items they already contain.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
#pragma warning disable 1591 // https://docs.microsoft.com/es-es/dotnet/csharp/language-reference/compiler-messages/cs1591
	/// <summary>
	/// Entity whose properties are plain get/set values. Only the internal and private methods
	/// below hold logic, and they write into this same instance instead of building new ones.
	/// </summary>
	public class DatosCalculoNomina : Entity
	{
		public string NombreTrabajador { get; set; }
		
		public string NombreCentro { get; set; }

		public string NombreEmpresa { get; set; }

		public string NombreRegimen { get; set; }

		public decimal PorcentajeIT { get; set; }

		public decimal PorcentajeIMS { get; set; }

		/// <summary>
		/// Filled through AddConcepto. It stays null until the first concepto is added.
		/// </summary>
		public virtual IList<ConceptoSalarialTrabajador> ConceptosSalariales { get; set; }
		
		public virtual IList<VariacionBase> Variaciones { get; set; }
		
		public string Usuario { get; set; }

		/// <summary>
		/// WithFicha sets this even when the ficha has no DatosContrato or later fails one of its
		/// checks.
		/// </summary>
		public virtual Ficha FichaActiva { get; set; }

		public DateTime FechaCalculo { get; set; }

		public string Contrato { get; set; }

		public decimal CoefTParcial { get; set; }
		
		/// <summary>
		/// Copied by WithFicha from the contract's nullable Tarifa. A missing value throws instead
		/// of leaving 0 here.
		/// </summary>
		public int Tarifa { get; set; }
		
		public DateTime FechaAlta { get; set; }
		
		/// <summary>
		/// Null when the contract has no FechaBaja. WithFicha copies it as is.
		/// </summary>
		public DateTime? FechaBaja { get; set; }
		
		/// <summary>
		/// Not the raw calculation start. WithCalculoNomina stores the date that
		/// DiasCalculoNominaHelper.EvaluarFechaDeInicioValida returns for the contract, and
		/// FechaFin is set the same way from EvaluarFechaFinValida.
		/// </summary>
		public DateTime FechaInicio { get; set; }
		
		public DateTime FechaFin { get; set; }
		
		public string DescripcionLimiteTarifa { get; set; }

		/// <summary>
		/// Taken from MinimoMesCalculadoCC. The two maximums come from MaximoMesCalculadoCC and
		/// MaximoMesCalculadoCP.
		/// </summary>
		public decimal LimiteMinCotizacion { get; set; }

		public decimal LimiteMaxCotizacionCC { get; set; }

		public decimal LimiteMaxCotizacionCP { get; set; }

		public decimal BC { get; set; }

		/// <summary>
		/// Holds calculo.BCCTotal. BCP likewise holds BCPTotal.
		/// </summary>
		public decimal BCC { get; set; }
		
		public decimal BCCNormalizada { get; set; }

		public decimal BCP { get; set; }

		public decimal BCPNormalizada { get; set; }

		public decimal BCCIncapacidadTemporal { get; set; }

		public decimal BCPIncapacidadTemporal { get; set; }

		public decimal DiasAlta { get; set; }

		public decimal DiasCotizados { get; set; }

		public decimal DiasCotizadosAlta { get; set; }

		public decimal DiasDevengados { get; set; }

		public decimal DiasMes { get; set; }

		public decimal NumSemanas { get; set; }

		public decimal DiasLunesAViernes { get; set; }

		public decimal DiasLunesASabado { get; set; }

		public decimal DiasFestivos { get; set; }

		public decimal NumDomingos { get; set; }

		public decimal DiasSancion { get; set; }

		public decimal DiasAbsentismo { get; set; }

		public decimal DiasHuelga { get; set; }

		public decimal DiasVacaciones { get; set; }

		public decimal DiasAsuntosPropios { get; set; }

		public decimal DiasEreTotal { get; set; }

		public decimal DiasEreParcial { get; set; }

		public decimal DiasPermisoNoRetribuido { get; set; }
		
		public decimal DiasPermisoRetribuido { get; set; }

		public decimal HorasDevengadas { get; set; }

		public decimal HorasCotizadas { get; set; }

		public decimal HorasNoturnas { get; set; }

		public decimal HorasFestivas { get; set; }

		public decimal HorasFestivasNocturnas { get; set; }

		public decimal HorasExtraTipo1 { get; set; }

		public decimal HorasExtraTipo2 { get; set; }

		public decimal HorasExtraEstructuralesTipo1 { get; set; }

		public decimal HorasExtraEstructuralesTipo2 { get; set; }

		public decimal HorasComplementarias { get; set; }
		
		// Nuevos campos para RegistroTipo50
		// Total de vacaciones no diafrutadas
		public decimal VacacionesNoDisfrutadas { get; set; }
		// Días de huelga parcial
		public decimal DiasHuelgaParcial { get; set; }
		// Días de IT por enfermedad común
		public decimal DiasEnfermedad { get; set; }
		// Días de IT por accidente no laboral
		public decimal DiasAccidente { get; set; }
		// Días de IT por maternidad o paternidad
		public decimal DiasMaternidad { get; set; }
		// Días de IT por riesgo durante el embarazo
		public decimal DiasRiesgoEmbarazo { get; set; }
		// Días de Salarios-tramitación 
		public decimal DiasSalarioTramitacion { get; set; }
		// Días pagados de pagas extra en verano
		public decimal DiasPagaVerano { get; set; }
		// Días pagados de pagas extra en navidad
		public decimal DiasPagaNavidad { get; set; }
		// Días pagados de pagas de beneficios
		public decimal DiasPagaBeneficios { get; set; }
		// Puede haber hasta 3 pagas especiales. 
		public decimal DiasPagaEspecial1 { get; set; }
		public decimal DiasPagaEspecial2 { get; set; }
		public decimal DiasPagaEspecial3 { get; set; }
		// Horas cotizadas para Salarios de Tramitación
		public decimal HorasCotizadasSalariosTramitacion { get; set; }
		// Horas trabajadas en la contratación en regimen de empleado parcial
		public decimal HorasTrabajadasExpRegEmpParcial { get; set; }

		// Base de Horas Extra
		public decimal BaseHorasExtra { get; set; }
		
		// Base de Horas Extra Normales
		public decimal BaseHorasExtraNormales { get; set; }
		
		// Base de Horas Extra Estructurales
		public decimal BaseHorasExtraEstructurales { get; set; }

		/// <summary>
		/// Appended to by AnyadirHistoricoCalculoPagasExtras. It stays null until the first record
		/// is added.
		/// </summary>
		public virtual IList<DatosCalculoPagaExtra> ImportesPagaExtra { get; set; }

		/// <summary>
		/// Appended to while WithCalculoNomina copies the IT benefits. It stays null until the
		/// first record is added.
		/// </summary>
		public virtual IList<DatosCalculoPeriodosIT> ImportesPeriodoIT { get; set; }
		
		/// <summary>
		/// Replaced only when NominasFactory returns a record; a null result keeps any previous
		/// value.
		/// </summary>
		public virtual DatosCalculoFiniquito CalculoFiniquito { get; set; }
		
		/// <summary>
		/// Nullable and copied as is from the calculation, so a calculation without a value keeps
		/// null rather than 0.
		/// </summary>
		public decimal? BRDCCEre { get; set; } 
			
		public decimal? BRDCPEre { get; set; } 
		
		/// <summary>
		/// Copies a generated calculation into this snapshot and returns this. calculo.Ficha and
		/// calculo.Variaciones are dereferenced without checks, so they must be non-null.
		/// </summary>
		internal DatosCalculoNomina WithCalculoNomina(CalculoNominaBase calculo)
		{
			// Checked before any field is written, so a calculation whose payroll was not
			// generated leaves the snapshot unchanged.
			if (!calculo.NominaGenerada)
			{
				throw new System.InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCrearHistoricoSiNoGeneradoNomina"));
			}

			// Names are stored as the ToString text of the related objects. A null worker or
			// company leaves the matching name unchanged.
			if (calculo.Trabajador != null)
			{
				NombreTrabajador = calculo.Trabajador.ToString();
				if (calculo.Trabajador.Empresa != null)
				{
					NombreEmpresa = calculo.Trabajador.Empresa.ToString();
				}
			}
			
			if (calculo.Centro != null)
			{
				NombreCentro = calculo.Centro.ToString();
				// Writes back into the input: the centre's regime overwrites
				// calculo.RegimenLaboral, so NominaRegimen below follows the centre's
				// configuration whenever a centre exists. In that case
				// Centro.ConfiguracionSeguridadSocial must be non-null.
				calculo.RegimenLaboral = calculo.Centro.ConfiguracionSeguridadSocial.RegimenLaboral;
			}
			
			if (calculo.RegimenLaboral != null)
			{
				// For example, Descripcion "A" and CodigoSeguridadSocial "B" give "A (B)".
				NombreRegimen = $"{calculo.RegimenLaboral.Descripcion} ({calculo.RegimenLaboral.CodigoSeguridadSocial})";
			}

			PorcentajeIMS = calculo.PorcentajeIMS;
			PorcentajeIT = calculo.PorcentajeIT;
			// The out parameters below always overwrite these locals, so the helper's evaluated
			// dates are the ones stored.
			var fechaInicio = calculo.FechaInicio;
			var fechaFin = calculo.FechaFin;
			DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculo.Ficha.DatosContrato, calculo.FechaInicio, out fechaInicio);
			DiasCalculoNominaHelper.EvaluarFechaFinValida(calculo.Ficha.DatosContrato, calculo.FechaFin, out fechaFin);
			FechaInicio = fechaInicio;
			FechaFin = fechaFin;
			
			if (calculo.LimiteGrupoTarifa != null)
			{
				DescripcionLimiteTarifa = calculo.LimiteGrupoTarifa.Descripcion;
			}
			
			LimiteMinCotizacion = calculo.MinimoMesCalculadoCC;
			LimiteMaxCotizacionCC = calculo.MaximoMesCalculadoCC;
			LimiteMaxCotizacionCP = calculo.MaximoMesCalculadoCP;
			BC = calculo.BC;
			BCC = calculo.BCCTotal;
			BCCNormalizada = calculo.BCCNormalizada;
			BCP = calculo.BCPTotal;
			BCPNormalizada = calculo.BCPNormalizada;
			BCCIncapacidadTemporal = calculo.BCCIncapacidadTemporal;
			BCPIncapacidadTemporal = calculo.BCPIncapacidadTemporal;
			// Several fields take sources with other names: DiasAlta comes from DiasActivos,
			// DiasFestivos from TotalFestivos, and NumDomingos from TotalDomingos.
			DiasAlta = calculo.DiasActivos;
			DiasCotizados = calculo.DiasCotizados;
			DiasCotizadosAlta = calculo.DiasCotizadosAlta;
			DiasDevengados = calculo.DiasDevengados;
			DiasMes = calculo.DiasMes;
			NumSemanas = calculo.NumSemanas;
			DiasLunesAViernes = calculo.DiasLunesAViernes;
			DiasLunesASabado = calculo.DiasLunesASabado;
			DiasFestivos = calculo.TotalFestivos;
			NumDomingos = calculo.TotalDomingos;
			DiasSancion = calculo.DiasSancion;
			DiasAbsentismo = calculo.DiasAbsentismo;
			DiasVacaciones = calculo.DiasVacaciones;
			DiasAsuntosPropios = calculo.DiasAsuntosPropios;
			DiasPermisoNoRetribuido = calculo.DiasPermisoNoRetribuido;
			DiasAsuntosPropios = calculo.DiasAsuntosPropios;
			DiasPermisoRetribuido = calculo.DiasPermisoRetribuido;
			DiasHuelga = calculo.DiasHuelga;

			// For each VariacionPeriodoIT of one TipoSituacionPeriodoEnum, this adds TotalDays
			// between the leave start and end that the variation evaluates against this
			// calculation. The four sums differ only in the type filter, and a type with no
			// entries gives 0.
			DiasEnfermedad = calculo.Variaciones.OfType<VariacionPeriodoIT>()
				.Where(x => x.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral).ToList().
				Sum(x => x.EvaluarInicioDeLaBaja(calculo).TotalDays(x.EvaluarFinDeLaBaja(calculo)));

			// Only AccidenteLaboral counts here. EnfermedadComunOAccidenteNoLaboral has already
			// gone into DiasEnfermedad.
			DiasAccidente = calculo.Variaciones.OfType<VariacionPeriodoIT>()
				.Where(x => x.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral).ToList().
				Sum(x => x.EvaluarInicioDeLaBaja(calculo).TotalDays(x.EvaluarFinDeLaBaja(calculo)));

			DiasRiesgoEmbarazo = calculo.Variaciones.OfType<VariacionPeriodoIT>()
				.Where(x => x.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo).ToList().
				Sum(x => x.EvaluarInicioDeLaBaja(calculo).TotalDays(x.EvaluarFinDeLaBaja(calculo)));

			DiasMaternidad = calculo.Variaciones.OfType<VariacionPeriodoIT>()
				.Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad).ToList().
				Sum(x => x.EvaluarInicioDeLaBaja(calculo).TotalDays(x.EvaluarFinDeLaBaja(calculo)));
			
			// When PagasExtrasCalculadas is null, none of the six paga fields is written, so they
			// keep their prior values, which are 0 on a new instance.
			if (calculo.PagasExtrasCalculadas != null)
			{
				// Each field sums the NumeroDias, passed through Safe, of the entries whose
				// CodigoPagaExtra matches as an exact string. For example, two "131" entries of 30
				// and 15 days give DiasPagaVerano = 45.
				DiasPagaVerano = calculo.PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == "131")
					.Sum(x => x.NumeroDias.Safe());

				DiasPagaNavidad = calculo.PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == "132")
					.Sum(x => x.NumeroDias.Safe());

				// Unlike the other paga fields, this one is fed by two codes: entries with "133"
				// and entries with "134" are added together.
				DiasPagaBeneficios = calculo.PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == "133" || x.CodigoPagaExtra == "134")
					.Sum(x => x.NumeroDias.Safe());

				DiasPagaEspecial1 = calculo.PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == "135")
					.Sum(x => x.NumeroDias.Safe());

				DiasPagaEspecial2 = calculo.PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == "136")
					.Sum(x => x.NumeroDias.Safe());

				DiasPagaEspecial3 = calculo.PagasExtrasCalculadas.Where(x => x.CodigoPagaExtra == "137")
					.Sum(x => x.NumeroDias.Safe());
			}

			BaseHorasExtra = calculo.BaseHorasExtra;
			BaseHorasExtraEstructurales = calculo.BaseHorasExtraEstructurales;
			BaseHorasExtraNormales = calculo.BaseHorasExtraNormales;
			HorasExtraTipo1 = calculo.HorasExtraTipo1;
			HorasExtraTipo2 = calculo.HorasExtraTipo2;
			HorasExtraEstructuralesTipo1 = calculo.HorasExtraEstructuralesTipo1;
			HorasExtraEstructuralesTipo2 = calculo.HorasExtraEstructuralesTipo2;
			HorasNoturnas = calculo.HorasNoturnas;
			HorasFestivas = calculo.HorasFestivas;
			HorasFestivasNocturnas = calculo.HorasFestivasNocturnas;
			HorasDevengadas = calculo.HorasDevengadas;
			HorasCotizadas = calculo.HorasCotizadas;
			// HorasComplementarias takes HorasComplementariasTotal, and DiasSalarioTramitacion
			// takes DiasSalariosTramitacion.
			HorasComplementarias = calculo.HorasComplementariasTotal;
			DiasSalarioTramitacion = calculo.DiasSalariosTramitacion;
			DiasEreParcial = calculo.DiasEreParcial;
			DiasEreTotal = calculo.DiasEreTotal;
			BRDCCEre = calculo.BRDCCEre;
			BRDCPEre = calculo.BRDCPEre;
			

			// Extra-pay records are added only when the calculation reports them. They are
			// appended to ImportesPagaExtra, not replaced.
			if (calculo.HasCalculoPagasExtra)
			{
				AnyadirHistoricoCalculoPagasExtras(calculo.CalculoPagasExtra);
			}

			// IT records are appended in a fixed order: common illness, work accident,
			// maternity/paternity, then pregnancy risk. Common illness is guarded by a null check
			// on its list. The other three lists are read only when their Has flag is true.
			if (calculo.CalculoPrestacionesIT != null)
			{
				var prestaciones = calculo.CalculoPrestacionesIT;
				if (prestaciones.ImportesEnfermedadComun != null)
				{
					foreach (var importe in prestaciones.ImportesEnfermedadComun)
					{
						// The factory may return null for an amount. Such amounts are skipped
						// here, because AddHistoricoCalculoPeriodoIT throws on null.
						var historico = NominasFactory.CrearHistoricoCalculoCalculoPeriodoIT(importe);
						if (historico != null)
						{
							AddHistoricoCalculoPeriodoIT(historico);
						}
					}
				}

				if (prestaciones.HasAccidenteLaboral)
				{
					foreach (var importe in prestaciones.ImportesAccidenteLaboral)
					{
						var historico = NominasFactory.CrearHistoricoCalculoCalculoPeriodoIT(importe);
						if (historico != null)
						{
							AddHistoricoCalculoPeriodoIT(historico);
						}
					}
				}

				if (prestaciones.HasMaternidaPaternidad)
				{
					foreach (var importe in prestaciones.ImportesMaternidadPaternidad)
					{
						var historico = NominasFactory.CrearHistoricoCalculoCalculoPeriodoIT(importe);
						if (historico != null)
						{
							AddHistoricoCalculoPeriodoIT(historico);
						}
					}
				}

				if (prestaciones.HasRiesgoEmbarazo)
				{
					foreach (var importe in prestaciones.ImportesRiesgoEmbarazo)
					{
						var historico = NominasFactory.CrearHistoricoCalculoCalculoPeriodoIT(importe);
						if (historico != null)
						{
							AddHistoricoCalculoPeriodoIT(historico);
						}
					}
				}
			}
			
			return this;
		}

		/// <summary>
		/// Stores the settlement history that NominasFactory builds from calculoFiniquitos. Only a
		/// non-null result replaces CalculoFiniquito.
		/// </summary>
		internal void AnyadirHistoricoCalculoFiniquitos(CalculoFiniquitos calculoFiniquitos)
		{
			var historico = NominasFactory.CrearHistoricoCalculoFiniquito(calculoFiniquitos);
			if (historico != null)
			{
				CalculoFiniquito = historico;
			}
		}

		/// <summary>
		/// Throws ArgumentNullException for a null record. Creates the list on first use and skips
		/// a record the list already contains, judged by the record type's equality.
		/// </summary>
		private void AddHistoricoCalculoPeriodoIT(DatosCalculoPeriodosIT historico)
		{
			if (historico == null)
			{
				throw new ArgumentNullException("historico");
			}
			
			if (ImportesPeriodoIT == null)
			{
				ImportesPeriodoIT = new List<DatosCalculoPeriodosIT>();
			}
			
			if (!ImportesPeriodoIT.Contains(historico))
			{
				ImportesPeriodoIT.Add(historico);
			}
		}

		/// <summary>
		/// Distributed pays are added before prorated non-distributed ones. Each group is read only
		/// when its Tiene flag is true, and null factory results are dropped. calculoPagasExtra
		/// must be non-null.
		/// </summary>
		private void AnyadirHistoricoCalculoPagasExtras(CalculoPagasExtra calculoPagasExtra)
		{
			if (calculoPagasExtra.TienePagasDistribuidas)
			{
				foreach (var importe in calculoPagasExtra.PagasDistribuidas)
				{
					var historico = NominasFactory.CrearHistoricoCalculoPagaExtra(importe);
					if (historico != null)
					{
						AddHistoricoCalculoPagaExtra(historico);
					}
				}
			}

			if (calculoPagasExtra.TienePagasNoDistribuidasProrrateadas)
			{
				foreach (var importe in calculoPagasExtra.PagasNoDistribuidasProrrateadas)
				{
					var historico = NominasFactory.CrearHistoricoCalculoPagaExtra(importe);
					if (historico != null)
					{
						AddHistoricoCalculoPagaExtra(historico);
					}
				}
			}
		}

		/// <summary>
		/// Does no null check of its own. Its caller in this class filters out null records before
		/// calling it.
		/// </summary>
		private void AddHistoricoCalculoPagaExtra(DatosCalculoPagaExtra historico)
		{
			if (ImportesPagaExtra == null)
			{
				ImportesPagaExtra = new List<DatosCalculoPagaExtra>();
			}
			
			if (!ImportesPagaExtra.Contains(historico))
			{
				ImportesPagaExtra.Add(historico);
			}
		}

		/// <summary>
		/// Sets FichaActiva first, so it stays set even when a check below throws. FechaAlta and
		/// FechaBaja may also already be written if the contract or tarifa check fails. A ficha
		/// without DatosContrato returns early with only FichaActiva changed.
		/// </summary>
		internal DatosCalculoNomina WithFicha(Ficha ficha)
		{
			FichaActiva = ficha;
			
			if (ficha.DatosContrato == null)
			{
				return this;
			}
			
			// Checks run in this order: alta date, contract, tarifa. The first one missing throws
			// with its own translated label.
			if (!ficha.DatosContrato.FechaAlta.HasValue)
			{
				throw new System.InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoGenerarHistoricoXFichaNoFechaAlta"));
			}
			
			FechaAlta = ficha.DatosContrato.FechaAlta.Value;
			FechaBaja = ficha.DatosContrato.FechaBaja;
			
			if (ficha.DatosContrato.Contrato == null)
			{
				throw new System.InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoGuardarHistoricoXFichaSinContrato"));
			}
			
			// Stored as the contract's ToString text, not as a reference.
			Contrato = ficha.DatosContrato.Contrato.ToString();
			
			if (!ficha.DatosContrato.Tarifa.HasValue)
			{
				throw new System.InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoGuardarHistoricoXFichaSinGrupoTarifa"));
			}
			
			Tarifa = ficha.DatosContrato.Tarifa.Value;

			return this;
		}

		/// <summary>
		/// Sets only FechaCalculo and does not check the date.
		/// </summary>
		internal DatosCalculoNomina WithFechaCalculo(DateTime fecha)
		{
			FechaCalculo = fecha;
			return this;
		}

		/// <summary>
		/// Creates the list when it is null and ignores a concepto already contained. It does not
		/// depend on the With methods having run.
		/// </summary>
		internal void AddConcepto(ConceptoSalarialTrabajador concepto)
		{
			if (ConceptosSalariales == null)
			{
				ConceptosSalariales = new List<ConceptoSalarialTrabajador>();
			}
			
			if (!ConceptosSalariales.Contains(concepto))
			{
				ConceptosSalariales.Add(concepto);
			}
		}

		/// <summary>
		/// Same rule as AddConcepto, applied to Variaciones.
		/// </summary>
		internal void AddVariacion(VariacionBase variacion)
		{
			if (Variaciones == null)
			{
				Variaciones = new List<VariacionBase>();
			}
			
			if (!Variaciones.Contains(variacion))
			{
				Variaciones.Add(variacion);
			}
		}
	}
	
#pragma warning restore 1591 // https://docs.microsoft.com/es-es/dotnet/csharp/language-reference/compiler-messages/cs1591
}
