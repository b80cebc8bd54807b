/*
 * Holds the inputs for an IRPF withholding calculation as a data contract: yearly and monthly
 * gross pay, current and earlier pay, withholdings and contributions, a home-loan flag, irregular
 * reductions, a month number and twelve nullable per-month salaries. Callers set the properties
 * directly. The per-month salaries can also be built up through repeated calls to
 * SetRetribucionMensual, which adds to the stored value instead of replacing it.
 */
using Ralrolio.Core.Infraestructure.Utils;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
	/// <summary>
	/// Every property carries DataMember, so all of them take part in DataContract serialization.
	/// </summary>
	[DataContract]
	public class DatosParaCalculoIRPF
	{
		[DataMember]
		public decimal SueldoBruto
		{
			get;
			set;
		}

		[DataMember]
		public decimal SueldoBrutoAplicadoIRPF
		{
			get;
			set;
		}

		[DataMember]
		public decimal SueldoBrutoMensual
		{
			get;
			set;
		}

		[DataMember]
		public decimal Retribuciones
		{
			get;
			set;
		}

		[DataMember]
		public decimal RetribucionesAnteriores
		{
			get;
			set;
		}

		[DataMember]
		public decimal Retenciones
		{
			get;
			set;
		}

		[DataMember]
		public decimal RetencionesAnteriores
		{
			get;
			set;
		}

		[DataMember]
		public decimal Cotizaciones
		{
			get;
			set;
		}

		[DataMember]
		public decimal CotizacionesAnteriores
		{
			get;
			set;
		}

		[DataMember]
		public bool PrestamoViviendaHabitual
		{
			get;
			set;
		}

		[DataMember]
		public decimal ReduccionesIrregulares
		{
			get;
			set;
		}

		[DataMember]
		public int Mes
		{
			get;
			set;
		}

		/// <summary>
		/// The twelve monthly salaries are nullable, so a month never set stays null and can be
		/// told apart from one set to zero.
		/// </summary>
		[DataMember]
		public decimal? SalarioEnero
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioFebrero
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioMarzo
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioAbril
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioMayo
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioJunio
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioJulio
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioAgosto
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioSeptiembre
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioOctubre
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioNoviembre
		{
			get;
			set;
		}

		[DataMember]
		public decimal? SalarioDiciembre
		{
			get;
			set;
		}

		/// <summary>
		/// Maps mes to a salary slot, with 1 for SalarioEnero through 12 for SalarioDiciembre; it
		/// neither reads nor changes the Mes property.
		/// </summary>
		public void SetRetribucionMensual(int mes, decimal retribucion)
		{
			// With no default branch, a mes outside 1 to 12 returns without changing anything or
			// throwing.
			switch(mes)
			{
				case 1:
					// Adds retribucion to the Safe() value of the current slot rather than
					// overwriting it, so repeated calls for one month accumulate.
					SalarioEnero = SalarioEnero.Safe() + retribucion;
					return;
				case 2:
					SalarioFebrero = SalarioFebrero.Safe() + retribucion;
					return;
				case 3:
					SalarioMarzo = SalarioMarzo.Safe() + retribucion;
					return;
				case 4:
					SalarioAbril = SalarioAbril.Safe() + retribucion;
					return;
				case 5:
					SalarioMayo = SalarioMayo.Safe() + retribucion;
					return;
				case 6:
					SalarioJunio = SalarioJunio.Safe() + retribucion;
					return;
				case 7:
					SalarioJulio = SalarioJulio.Safe() + retribucion;
					return;
				case 8:
					SalarioAgosto = SalarioAgosto.Safe() + retribucion;
					return;
				case 9:
					SalarioSeptiembre = SalarioSeptiembre.Safe() + retribucion;
					return;
				case 10:
					SalarioOctubre = SalarioOctubre.Safe() + retribucion;
					return;
				case 11:
					SalarioNoviembre = SalarioNoviembre.Safe() + retribucion;
					return;
				case 12:
					SalarioDiciembre = SalarioDiciembre.Safe() + retribucion;
					return;
			}
		}
	}
}
