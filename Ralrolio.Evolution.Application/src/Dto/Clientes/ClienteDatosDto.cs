/*
 * Carries a client's commercial and billing settings between the application layer and the
 * ClienteDatos entity named in its MapFrom attribute. It extends TerceroDatosDto with plain
 * get/set properties, each backed by its own private field. No property checks or transforms its
 * value, so any validation or parsing of these values happens outside this class.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
	[MapFrom(typeof(ClienteDatos))]
    public class ClienteDatosDto : TerceroDatosDto
    {
		PeriodoFacturacionDto _periodoFacturacion;
		/// <summary>
		/// Held as text rather than a number, so converting or comparing it as an amount is up to
		/// the code that reads it.
		/// </summary>
		string _limiteRiesgo;
		bool _asegurado;
		string _aseguradora;
		bool _pagoAdelantado;
		string _pedirEntregaACuenta;
		string _codigoProveedor;
		bool _permiteAgruparAlbaranes;
		bool _permiteFacturacionParcial;
		bool _permiteAgruparCuotas;
		/// <summary>
		/// Both copy counts are strings, so an empty or non-numeric value is stored as given.
		/// </summary>
		string _copiasFactura;
		string _copiasAlbaran;
		string _campanya;
		DepartamentoDto _departamento;
		GrupoClienteDto _grupo;
		SubgrupoClienteDto _subgrupo;
		RutaClienteDto _ruta;
		bool _requiereAvisoExpedicion;
		string _emailAvisoExpedicion;
		string _rutaEdiFTP;
		bool _valorarAlbaranes;
		/// <summary>
		/// Nullable so that an unset payment day stays null rather than zero; the setters accept
		/// any int, with no day-of-month range applied here.
		/// </summary>
		int? _diaPago1;
		int? _diaPago2;
		int? _diaPago3;
		/// <summary>
		/// The two ends of the holiday period are separate nullables: either may be null alone, and
		/// nothing here keeps Desde before Hasta.
		/// </summary>
		DateTime? _periodoVacacionalDesde;
		DateTime? _periodoVacacionalHasta;


		/// <summary>
		/// Leaves every field at its default: null for references, strings and nullables, and false
		/// for each flag.
		/// </summary>
		public ClienteDatosDto()
		{

		}

		public PeriodoFacturacionDto PeriodoFacturacion { get => _periodoFacturacion; set => _periodoFacturacion = value; }
		public string LimiteRiesgo { get => _limiteRiesgo; set => _limiteRiesgo = value; }
		public bool Asegurado { get => _asegurado; set => _asegurado = value; }
		public string Aseguradora { get => _aseguradora; set => _aseguradora = value; }
		public bool PagoAdelantado { get => _pagoAdelantado; set => _pagoAdelantado = value; }
		public string PedirEntregaACuenta { get => _pedirEntregaACuenta; set => _pedirEntregaACuenta = value; }
		public string CodigoProveedor { get => _codigoProveedor; set => _codigoProveedor = value; }
		public bool PermiteAgruparAlbaranes { get => _permiteAgruparAlbaranes; set => _permiteAgruparAlbaranes = value; }
		public bool PermiteFacturacionParcial { get => _permiteFacturacionParcial; set => _permiteFacturacionParcial = value; }
		public bool PermiteAgruparCuotas { get => _permiteAgruparCuotas; set => _permiteAgruparCuotas = value; }
		public string CopiasFactura { get => _copiasFactura; set => _copiasFactura = value; }
		public string CopiasAlbaran { get => _copiasAlbaran; set => _copiasAlbaran = value; }
		public string Campanya { get => _campanya; set => _campanya = value; }
		public DepartamentoDto Departamento { get => _departamento; set => _departamento = value; }
		public GrupoClienteDto Grupo { get => _grupo; set => _grupo = value; }
		public SubgrupoClienteDto Subgrupo { get => _subgrupo; set => _subgrupo = value; }
		public RutaClienteDto Ruta { get => _ruta; set => _ruta = value; }
		public bool RequiereAvisoExpedicion { get => _requiereAvisoExpedicion; set => _requiereAvisoExpedicion = value; }
		public string EmailAvisoExpedicion { get => _emailAvisoExpedicion; set => _emailAvisoExpedicion = value; }
		public string RutaEdiFTP { get => _rutaEdiFTP; set => _rutaEdiFTP = value; }
		public bool ValorarAlbaranes { get => _valorarAlbaranes; set => _valorarAlbaranes = value; }
		public int? DiaPago1 { get => _diaPago1; set => _diaPago1 = value; }
		public int? DiaPago2 { get => _diaPago2; set => _diaPago2 = value; }
		public int? DiaPago3 { get => _diaPago3; set => _diaPago3 = value; }
		public DateTime? PeriodoVacacionalDesde { get => _periodoVacacionalDesde; set => _periodoVacacionalDesde = value; }
		public DateTime? PeriodoVacacionalHasta { get => _periodoVacacionalHasta; set => _periodoVacacionalHasta = value; }
	}
}
