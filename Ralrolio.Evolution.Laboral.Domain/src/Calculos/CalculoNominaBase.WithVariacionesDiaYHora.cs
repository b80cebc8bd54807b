/*
 * Attaches day and hour variations to a payroll calculation, with one setter for each kind of
 * variation. Each setter first checks that the variation belongs to this calculation and that its
 * Tipo is one the setter accepts, throwing if not. It then stores the variation in a property of
 * the calculation. Several setters also make sure a matching salary concept is present, so the
 * later computation has a line to fill. Most setters return the same instance so calls can be
 * chained. The pay-extra variations kept here are read back by HasDiasPagaExtra, and the worker's
 * salary concepts can be looked up by master concept or by code.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
	public abstract partial class CalculoNominaBase : ICalculoNomina
	{
		/// <summary>
		/// Stores the unpaid leave variation. The property holds a single variation, so a second
		/// call replaces the first. Ownership is checked before type, so a variation of the right
		/// type taken from another calculation fails with the ownership message.
		/// </summary>
		internal CalculoNominaBase WithDiasPermisoNoRetribuido(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo != TipoDiaYHoraEnum.DiasPermisoNoRetribuido)
			{
				throw new NoSePuedeGenerarNominaException(
					"VariacionNoTipoPermisoNoRetribuido".TranslateLabel());
			}

			VariacionPermisoNoRetribuido = variacion;

			return this;
		}

		internal CalculoNominaBase WithDiasPermisoRetribuido(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo != TipoDiaYHoraEnum.DiasPermisoRetribuido)
			{
				throw new NoSePuedeGenerarNominaException(
					"VariacionNoTipoPermisoRetribuido".TranslateLabel());
			}

			VariacionPermisoRetribuido = variacion;

			return this;
		}

		/// <summary>
		/// If no salary concept with master code 58 is among ConceptosSalariales yet, one is
		/// fetched by code and added before the variation is stored. The Any check keeps repeated
		/// calls from adding that concept twice.
		/// </summary>
		internal CalculoNominaBase WithVacacionesEnElPeriodo(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}
			if (variacion.Tipo != TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo)
			{
				throw new NoSePuedeGenerarNominaException(
					"ReemplazarDiasDevengadosVariacionTipoDiasDevengados".TranslateLabel());
			}
			if (ConceptosSalariales.Any(x => x.ConceptoSalarialMaestro.Codigo == 58) == false)
			{
				var concepto = ObtenerConceptoSalarialPorCodigo(58);
				AnyadirConceptoPorVariacion(concepto);
			}

			VariacionDiasVacaciones = variacion;

			return this;
		}

		internal CalculoNominaBase WithVacacionesNoDisfrutadasEnElPeriodo(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo !=
			    TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas)
			{
				throw new NoSePuedeGenerarNominaException(
					"NoAplicarVariacionXNoTipoDiasVacacionesNoDisfrutadas".TranslateLabel());
			}

			VariacionDiasVacacionesNoDisfrutadas = variacion;

			return this;
		}

		internal CalculoNominaBase WithDiasJornadasRealesPracticasEnElPeriodo(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo !=
			    TipoDiaYHoraEnum.DiasJornadasRealesPracticas)
			{
				throw new NoSePuedeGenerarNominaException(
					"NoAplicarVariacionXNoTipoDiasJornadasRealesPracticas".TranslateLabel());
			}

			// The variation is stored only when the calculation uses real-working-day
			// contributions or the worker is in unpaid practices. In any other case it is silently
			// dropped, and the method still returns this without error.
			if(EsCalculoCotizacionJornadasReales || AplicaTrabajadorPracticasNoRemuneradas())
				VariacionDiasJornadasRealesPracticas = variacion;

			return this;
		}

		internal CalculoNominaBase WithDiasInactividad(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo !=
			    TipoDiaYHoraEnum.DiasInactividad)
			{
				throw new NoSePuedeGenerarNominaException(
					"NoAplicarVariacionXNoTipoDiasInactividad".TranslateLabel());
			}

			VariacionDiasInactividad = variacion;
			// Besides keeping the variation, its TotalDias is copied into DiasInactividad so the
			// day count can be read directly. A later call overwrites both values.
			DiasInactividad = variacion.TotalDias;

			return this;
		}

		internal CalculoNominaBase WithHorasDevengadas(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo != TipoDiaYHoraEnum.HorasDevengadas)
			{
				throw new NoSePuedeGenerarNominaException(
					"ReemplazarHorasDevengadasVariacionTipoHorasDevengadas".TranslateLabel());
			}

			VariacionHorasDevengadas = variacion;

			return this;
		}

		internal CalculoNominaBase WithHorasCotizadas(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo != TipoDiaYHoraEnum.HorasCotizadas)
			{
				throw new NoSePuedeGenerarNominaException(
					"ReemplazarHorasDevengadasVariacionTipoHorasDevengadas".TranslateLabel());
			}

			VariacionHorasCotizadas = variacion;

			return this;
		}

		internal CalculoNominaBase WithHorasNocturnas(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo !=
			    TipoDiaYHoraEnum.HorasNocturnas)
			{
				// A wrong type here raises InvalidOperationException rather than
				// NoSePuedeGenerarNominaException, so a caller that catches only the payroll
				// exception will not catch it. The festive, complementary, training and
				// extra-hours setters do the same.
				throw new InvalidOperationException(
					"VariacioNoTipoHorasNocturnas".TranslateLabel());
			}

			// Concept 9 with calculation key H is looked up and added before the variation is
			// stored.
			BuscarYAnyadirConceptoSalarialPorVariacion(9, ClaveCalculoConceptoSalarial.H);
			VariacionHorasNocturnas = variacion;

			return this;
		}

		internal CalculoNominaBase WithHorasFestivas(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			// Two types are accepted, and each one chooses both the concept that is added and the
			// property that is set. HorasFestivasNocturnas adds the FestividadNocturna concept and
			// sets VariacionHorasFestivasNocturnas. HorasFestivas adds the Festividad concept and
			// sets VariacionHorasFestivas.
			if (variacion.Tipo != TipoDiaYHoraEnum.HorasFestivas &&
				variacion.Tipo != TipoDiaYHoraEnum.HorasFestivasNocturnas)
			{
				throw new InvalidOperationException(
					"VariacionNoTipoHorasFestivas".TranslateLabel());
			}

			if(variacion.Tipo == TipoDiaYHoraEnum.HorasFestivasNocturnas)
				BuscarYAnyadirConceptoSalarialPorVariacion(ConceptosNominaEnum.FestividadNocturna.GetIntValue(), ClaveCalculoConceptoSalarial.H);
			else if (variacion.Tipo == TipoDiaYHoraEnum.HorasFestivas)
				BuscarYAnyadirConceptoSalarialPorVariacion(ConceptosNominaEnum.Festividad.GetIntValue(), ClaveCalculoConceptoSalarial.H);

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasFestivas)
			{
				VariacionHorasFestivas = variacion;
			}
			else if (variacion.Tipo == TipoDiaYHoraEnum.HorasFestivasNocturnas)
			{
				VariacionHorasFestivasNocturnas = variacion;
			}

			return this;
		}

		internal CalculoNominaBase WithHorasComplementarias(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo != TipoDiaYHoraEnum.HorasComplementarias &&
				variacion.Tipo != TipoDiaYHoraEnum.HorasComplementariasFestivas &&
				variacion.Tipo != TipoDiaYHoraEnum.HorasComplementariasFestivasNocturnas)
			{
				throw new InvalidOperationException(
					"VariacionNoTipoHorasComplementarias".TranslateLabel());
			}

			// No salary concept is added here, unlike the festive-hours setter. Each of the three
			// accepted types goes to its own property, so calls of different types do not
			// overwrite one another.
			if (variacion.Tipo == TipoDiaYHoraEnum.HorasComplementarias)
			{
				VariacionHorasComplementarias = variacion;
			}
			else if (variacion.Tipo == TipoDiaYHoraEnum.HorasComplementariasFestivas)
			{
				VariacionHorasComplementariasFestivas = variacion;
			}
			else if (variacion.Tipo == TipoDiaYHoraEnum.HorasComplementariasFestivasNocturnas)
			{
				VariacionHorasComplementariasFestivasNocturnas = variacion;
			}

			return this;
		}

		internal CalculoNominaBase WithHorasFormacion(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			// There is no check of the type up front. Each accepted type is tested in turn and
			// returns early, and a variation matching none of the three reaches the throw at the
			// end.
			if (variacion.Tipo == TipoDiaYHoraEnum.HorasFormacionADistancia)
			{
				VariacionHorasFormacionADistancia = variacion;
				return this;
			}

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasFormacionPresencial)
			{
				VariacionHorasFormacionPresencial = variacion;
				return this;
			}

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasDeTutoria)
			{
				VariacionHorasDeTutoria = variacion;
				return this;
			}

			throw new InvalidOperationException(
				"VariacionNoTipoHorasFormacionTutoria".TranslateLabel());
		}

		/// <summary>
		/// Each extra-hours type is paired with its own concept code under key H: normal type 1
		/// uses 16, structural type 1 uses 18, normal type 2 uses 17 and structural type 2 uses 19.
		/// The concept is added before the variation is stored, and any other type falls through to
		/// the exception.
		/// </summary>
		internal CalculoNominaBase WithHorasExtra(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo1)
			{
				BuscarYAnyadirConceptoSalarialPorVariacion(16, ClaveCalculoConceptoSalarial.H);
				VariacionHorasExtraNormalesTipo1 = variacion;
				return this;
			}

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo1)
			{
				BuscarYAnyadirConceptoSalarialPorVariacion(18, ClaveCalculoConceptoSalarial.H);
				VariacionHorasExtraEstructuralesTipo1 = variacion;
				return this;
			}

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo2)
			{
				BuscarYAnyadirConceptoSalarialPorVariacion(17, ClaveCalculoConceptoSalarial.H);
				VariacionHorasExtraNormalesTipo2 = variacion;
				return this;
			}

			if (variacion.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo2)
			{
				BuscarYAnyadirConceptoSalarialPorVariacion(19, ClaveCalculoConceptoSalarial.H);
				VariacionHorasExtraEstructuralesTipo2 = variacion;
				return this;
			}

			throw new InvalidOperationException("VariacionNoHorasExtra".TranslateLabel());
		}

		/// <summary>
		/// Unlike the other setters, this one accumulates instead of replacing. The list is created
		/// on the first call and every call appends to it, so one variation per extra pay can
		/// coexist. It returns void, so it cannot be chained.
		/// </summary>
		internal void WithDiasPagaExtra(VariacionDiaYHora variacion)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo != TipoDiaYHoraEnum.DiasPagaExtra)
			{
				throw new NoSePuedeGenerarNominaException(
					"VariacionDebeTipoDiasPagaExtra".TranslateLabel());
			}

			if (VariacionesPagasExtra == null)
			{
				VariacionesPagasExtra = new List<VariacionDiaYHora>();
			}

			VariacionesPagasExtra.Add(variacion);
		}

		/// <summary>
		/// Returns false with numDias 0 when no pay-extra variations were added or none has a
		/// PagaExtra with the same Id as paga. Variations whose PagaExtra is null are skipped. If
		/// several match, the first one added wins: with two variations for the same paga of 10 and
		/// 5 days, numDias is 10.
		/// </summary>
		public bool HasDiasPagaExtra(PagaExtra paga, out decimal numDias)
		{
			numDias = 0;

			if (VariacionesPagasExtra == null)
				return false;

			if (!VariacionesPagasExtra.Any(x => x.PagaExtra != null && x.PagaExtra.Id == paga.Id))
				return false;

			// The Any check above guarantees a match, so variacion is not null when TotalDias is
			// read.
			var variacion = VariacionesPagasExtra.FirstOrDefault(x => x.PagaExtra != null && x.PagaExtra.Id == paga.Id);

			numDias = variacion.TotalDias;

			return true;
		}

		/// <summary>
		/// Matches with == against the master concept held by each worker concept. It yields the
		/// default (null) when nothing matches.
		/// </summary>
		public ConceptoSalarialTrabajador GetConceptoSalarialTrabajador(ConceptoSalarial conceptoSalarial)
		{
			return ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro == conceptoSalarial);
		}

		/// <summary>
		/// Matches on the master concept's Codigo against the enum's integer value, so the lookup
		/// does not depend on which master instance the worker concept holds. It yields the default
		/// when no code matches.
		/// </summary>
		public ConceptoSalarialTrabajador GetConceptoSalarialTrabajador(ConceptosNominaEnum conceptoSalarial)
		{
			return ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == conceptoSalarial.GetIntValue());
		}
		/// <summary>
		/// Stores the ERE variation together with four day counts supplied by the caller; none of
		/// them is derived from the variation itself. The accrued totals go to the Devengados
		/// properties, while the natural-day counts go to DiasEreTotal and DiasEreParcial. A later
		/// call overwrites all five values.
		/// </summary>
		internal void WithDiasExpedienteDeRegulacion(VariacionDiaYHora variacion, decimal diasEreTotalDevengados, decimal diasEreParcialDevengados, decimal diasEreTotalNaturales, decimal diasEreParcialNaturales)
		{
			if (!variacion.PerteneceAlCalculo(this))
			{
				throw new NoSePuedeGenerarNominaException(
					"NoUsarVariacionXNoPerteneceCalculoNomina".TranslateLabel());
			}

			if (variacion.Tipo !=
				TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
			{
				throw new NoSePuedeGenerarNominaException(
					"NoEstablecerDiasEREXVariacionTipoDiferente".TranslateLabel());
			}

			VariacionDiasExpedienteRegulacion = variacion;
			DiasEreTotalDevengados = diasEreTotalDevengados;
			DiasEreParcialDevengados = diasEreParcialDevengados;
			DiasEreTotal = diasEreTotalNaturales;
			DiasEreParcial = diasEreParcialNaturales;
		}


	}
}
