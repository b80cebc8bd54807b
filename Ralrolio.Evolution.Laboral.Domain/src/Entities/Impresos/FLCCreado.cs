/*
 * Flat record of a generated FLC form. It holds company and centre ids, identifying data, the CCC
 * and headcount, the ATyEP base, rate and quota, the liquidation period, the payment form and the
 * amount to pay.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Impresos
{
	public class FLCCreado : Entity
	{
		/// <summary>
		/// Ids are plain integers rather than entity references, so the record has no navigation to
		/// the company or centre.
		/// </summary>
		public int IdEmpresa { get; set; }
		public int IdEmpresaLaboral { get; set; }
		public int IdCentro { get; set; }

		public string EmpresaNombre { get; set; }
		public string CodigoCNAE { get; set; }
		public string EntidadATyEP { get; set; }
		public string EmpresaNif { get; set; }
		public string Domicilio { get; set; }
		public string CodigoPostal { get; set; }
		public string Localidad { get; set; }
		
		public string CCC { get; set; }
		public int NumeroTrabajadores { get; set; }
		
		public decimal BaseATyEP { get; set; }
		public decimal TipoATyEP { get; set; }
		public decimal Cuota { get; set; }
		
		public DateTime PeriodoLiquidacionDesde { get; set; }
		public DateTime PeriodoLiquidacionHasta { get; set; }
		
		public FormaPagoFLCEnum FormaPago { get; set; }
		/// <summary>
		/// These two values stay null unless assigned, so readers must check HasValue before using
		/// them.
		/// </summary>
		public decimal? TipoFueraDePlazo { get; set; }
		public decimal? RecargoDeMora { get; set; }
		
		public decimal ImporteAIngresar { get; set; }

		public FLCCreado()
		{
		}
	}
}
