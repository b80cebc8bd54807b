/*
 * Calculates payroll contributions for a part-time artists regime where the worker's record is
 * flagged as salarios de tramitación, and refuses to build otherwise. Extra-pay calculation is
 * switched off for this case. When informed bases exist, the daily and monthly contribution bases
 * are read from BasesInformadas instead of being computed. Every override falls back to the parent
 * calculation when no informed bases are present.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
	public class CalculoNominaRegimenArtistasTParcialSalarioTramitacion : CalculoNominaRegimenArtistasTParcial
	{
		protected override bool AplicarCalculoPagasExtra
		{
			get { return false; }
		}

		#region Constructor

		protected internal CalculoNominaRegimenArtistasTParcialSalarioTramitacion(CommonCotizacion porcentajeCotizacion, Core.Domain.IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
			DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
			: base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
		{
			// The check runs after the base constructor, so the parent's setup has already run
			// before the exception is thrown.
			if (!ficha.IsSalariosTramitacion)
				throw new NoSePuedeCalcularNominaSalariosTramitacionException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
		}

		#endregion

		#region Metodos protegidos

		internal override decimal BRDCC(VariacionPeriodoIT variacion)
		{
			// Without informed bases, the parent's day-based calculation for the variation
			// applies.
			if (!HasBasesInformadas) return base.BRDCC(variacion);

			return BasesInformadas.BRDCC;
		}

		internal override decimal BRDCP(VariacionPeriodoIT variacion)
		{
			if (!HasBasesInformadas) return base.BRDCP(variacion);

			return BasesInformadas.BRDCP;
		}

		protected override void CalcularImportesBaseDeCotizacion()
		{
			if (HasBasesInformadas)
			{
				// The gross amount reported with the informed bases becomes the contribution base.
				this.BC = BasesInformadas.ImporteBruto;

				this.BCC = BasesInformadas.BCC;
				// The raw informed base is kept, and the normalized copy is bounded by the month's
				// calculated minimum and maximum.
				this.BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);

				this.BCP = BasesInformadas.BCP;
				this.BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);

				// Unemployment, training and FOGASA bases all take the same BCPTrabajador value.
				this.BaseDesempleoNormalizada = BCPTrabajador;
				this.BaseFormacionProfesionalNormalizada = BCPTrabajador;
				this.BaseFogasaNormalizada = BCPTrabajador;
			}
			else
				base.CalcularImportesBaseDeCotizacion();
		}

		#endregion
	}
}
