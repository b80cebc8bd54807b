/*
 * Carries the input of a process-lock request: a list of centres, a PeriodoDesde to PeriodoHasta
 * range, and whether payroll calculation is locked. Each setter raises change notification only
 * when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
	public class MandatoDeBloqueoDeProcesosDto : BaseDto
    {
		#region Campos

		private IList<CentroListadoDto> centros;
		private DateTime periodoDesde;
		private DateTime periodoHasta;
		private bool bloqueoCalculoNominas;

		#endregion


		#region Construcción

        public MandatoDeBloqueoDeProcesosDto() : base()
		{
		}

		#endregion

		#region Propiedades


		public IList<CentroListadoDto> Centros
		{
			get { return centros; }
			set
			{
				// Reference comparison: assigning the same list instance raises nothing, even if
				// its contents have changed.
				if (value == centros)
					return;

				centros = value;
				NotifyOfPropertyChange(() => Centros);
			}
		}
		public DateTime PeriodoDesde
		{
			get { return periodoDesde; }
			set
			{
				// DateTime equality compares ticks only, so values that differ only in Kind count
				// as equal and raise no notification.
				if (value == periodoDesde)
					return;

				periodoDesde = value;
				NotifyOfPropertyChange(() => PeriodoDesde);
			}
		}
		public DateTime PeriodoHasta
		{
			get { return periodoHasta; }
			set
			{
				if (value == periodoHasta)
					return;

				periodoHasta = value;
				NotifyOfPropertyChange(() => PeriodoHasta);
			}
		}
		public bool BloqueoCalculoNominas
		{
			get { return bloqueoCalculoNominas; }
			set
			{
				if (value == bloqueoCalculoNominas)
					return;

				bloqueoCalculoNominas = value;
				NotifyOfPropertyChange(() => BloqueoCalculoNominas);
			}
		}
        #endregion
    }
}
