/*
 * Maps the Almacen entity to a warehouse DTO with its code, name, address, owning company,
 * behaviour flags and two collections. Scalar values are plain fields; the location and article
 * collections are marked ExplicitExpansion, unlike the other members. Nothing creates the
 * collections, so they stay null until assigned.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
	[MapFrom(typeof(Almacen))]
	public class AlmacenDto : BaseDto
	{
		private string _codigo;
		private string _nombre;
		private DomicilioDto _domicilio;
		private EmpresaDto _empresa;
		/// <summary>
		/// Phrased negatively, so the default false leaves the warehouse included in the needs
		/// calculation.
		/// </summary>
		private bool _noUsarEnCalculoDeNecesidades;
		private bool _permiteRechazos;
		private bool _permiteUbicaciones;
		private bool _esAlmacenDeDeposito;
		/// <summary>
		/// Also negative: false by default, meaning the warehouse is not marked as non-exterior.
		/// </summary>
		private bool _noEsAlmacenDeExteriores;
		private bool _disponibleParaConsumo;
		/// <summary>
		/// ObservableCollection raises change notifications when items are added or removed, which
		/// a plain list would not.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<UbicacionDto> _ubicaciones;
		private System.Collections.ObjectModel.ObservableCollection<PaqueteArticuloDto> _articulos;

		public AlmacenDto() { }

		public string Codigo
		{
			get { return _codigo; }
			set { _codigo = value; }
		}

		public string Nombre
		{
			get { return _nombre; }
			set { _nombre = value; }
		}

		public DomicilioDto Domicilio
		{
			get { return _domicilio; }
			set { _domicilio = value; }
		}

		public EmpresaDto Empresa
		{
			get { return _empresa; }
			set { _empresa = value; }
		}

		public bool NoUsarEnCalculoDeNecesidades
		{
			get { return _noUsarEnCalculoDeNecesidades; }
			set { _noUsarEnCalculoDeNecesidades = value; }
		}

		public bool PermiteRechazos
		{
			get { return _permiteRechazos; }
			set { _permiteRechazos = value; }
		}

		public bool PermiteUbicaciones
		{
			get { return _permiteUbicaciones; }
			set { _permiteUbicaciones = value; }
		}

		public bool EsAlmacenDeDeposito
		{
			get { return _esAlmacenDeDeposito; }
			set { _esAlmacenDeDeposito = value; }
		}

		public bool NoEsAlmacenDeExteriores
		{
			get { return _noEsAlmacenDeExteriores; }
			set { _noEsAlmacenDeExteriores = value; }
		}

		public bool DisponibleParaConsumo
		{
			get { return _disponibleParaConsumo; }
			set { _disponibleParaConsumo = value; }
		}

		/// <summary>
		/// Marked ExplicitExpansion, as is Articulos, unlike the scalar properties of this DTO.
		/// </summary>
		[ExplicitExpansion]
		public System.Collections.ObjectModel.ObservableCollection<UbicacionDto> Ubicaciones
		{
			get { return _ubicaciones; }
			set { _ubicaciones = value; }
		}

		[ExplicitExpansion]
		public System.Collections.ObjectModel.ObservableCollection<PaqueteArticuloDto> Articulos
		{
			get { return _articulos; }
			set { _articulos = value; }
		}

		/// <summary>
		/// No culture is given; with string arguments the result is culture-independent. A null
		/// name, for instance, leaves a trailing " - ".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} - {1}", Codigo, Nombre);
		}

	}
}
