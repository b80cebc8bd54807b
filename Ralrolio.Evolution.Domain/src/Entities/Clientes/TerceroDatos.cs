/*
 * Collects the commercial and logistic terms of a third party: code, credit limit, surcharges,
 * discounts, rappel, schedule, notes, classification links, carrier, currency, payment method and
 * document type. It is a base class, extended by ProveedorDatos, derived from Entity and with no
 * validation of its own. Each property only reads or writes its backing field, so values are
 * stored exactly as set and none is derived from another.
 */
using System;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
 
namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class TerceroDatos : Entity
    {
        #region Members

        private string _codigo;
        /// <summary>
        /// Credit limit and both surcharges are held as strings, not numbers, so nothing here
        /// parses them; a caller doing arithmetic must convert them and handle text that is empty
        /// or not numeric.
        /// </summary>
        private string _limiteCredito;
        private string _recargoFinanciacion;
        private string _recargoPortes;
        /// <summary>
        /// The discounts and rappel are independent doubles; this class neither caps nor combines
        /// them, so any chaining, such as applying 5 then 10 percent, happens outside it.
        /// </summary>
        private double _descuentoProntoPago;
        private double _descuentoComercial1;
        private double _descuentoComercial2;
        private double _descuentoComercial3;
        private double _rappel;
        /// <summary>
        /// Null until assigned; nothing here sets it.
        /// </summary>
        private DateTime? _fechaAlta;
        private string _horario;
        /// <summary>
        /// The classification references for activity, zone, chain and free classifier are virtual
        /// and may each be null independently of the others.
        /// </summary>
        private ActividadCliente _actividad;
        private ZonaCliente _zona;
        private CadenaCliente _cadena;
        private AgenciaTransporte _agenciaTransporte;
        private string _avisos;
        private ClasificadorLibreCliente _clasificadorLibre;
        /// <summary>
        /// Distance is a double and TransitTime an Int32; no unit or range is enforced here, and
        /// both are 0 on a new instance.
        /// </summary>
        private double _distancia;
        private Int32 _transitTime;
        /// <summary>
        /// Both flags are false on a new instance, since C# zero-initialises boolean fields.
        /// </summary>
        private Boolean _valorarPedidos;
        private Boolean _permiteEntregasParciales;

        /// <summary>
        /// Currency, payment method and document-type references, each virtual and null until set.
        /// </summary>
        private Moneda _moneda;
        private FormaPagoTercero _formaPago;
        private TipoDocumento _tipoEfecto;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so ProveedorDatos and other code in this assembly can construct it,
        /// while outside code that is not a derived type cannot.
        /// </summary>
        protected internal TerceroDatos() { }
        #endregion

        #region Properties
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public string LimiteCredito
        {
            get { return _limiteCredito; }
            set { _limiteCredito = value; }
        }

        public string RecargoFinanciacion
        {
            get { return _recargoFinanciacion; }
            set { _recargoFinanciacion = value; }
        }

        public string RecargoPortes
        {
            get { return _recargoPortes; }
            set { _recargoPortes = value; }
        }

        public double DescuentoProntoPago
        {
            get { return _descuentoProntoPago; }
            set { _descuentoProntoPago = value; }
        }

        public double DescuentoComercial1
        {
            get { return _descuentoComercial1; }
            set { _descuentoComercial1 = value; }
        }

        public double DescuentoComercial2
        {
            get { return _descuentoComercial2; }
            set { _descuentoComercial2 = value; }
        }

        public double DescuentoComercial3
        {
            get { return _descuentoComercial3; }
            set { _descuentoComercial3 = value; }
        }

        public double Rappel
        {
            get { return _rappel; }
            set { _rappel = value; }
        }

        public DateTime? FechaAlta
        {
            get { return _fechaAlta; }
            set { _fechaAlta = value; }
        }

        public string Horario
        {
            get { return _horario; }
            set { _horario = value; }
        }

        public virtual ActividadCliente Actividad
        {
            get { return _actividad; }
            set { _actividad = value; }
        }

        public virtual ZonaCliente Zona
        {
            get { return _zona; }
            set { _zona = value; }
        }

        public virtual CadenaCliente Cadena
        {
            get { return _cadena; }
            set { _cadena = value; }
        }

        public virtual AgenciaTransporte AgenciaTransporte
        {
            get { return _agenciaTransporte; }
            set { _agenciaTransporte = value; }
        }

        public string Avisos
        {
            get { return _avisos; }
            set { _avisos = value; }
        }

        public virtual ClasificadorLibreCliente ClasificadorLibre
        {
            get { return _clasificadorLibre; }
            set { _clasificadorLibre = value; }
        }

        public double Distancia
        {
            get { return _distancia; }
            set { _distancia = value; }
        }

        public Int32 TransitTime
        {
            get { return _transitTime; }
            set { _transitTime = value; }
        }

        public Boolean ValorarPedidos
        {
            get { return _valorarPedidos; }
            set { _valorarPedidos = value; }
        }

        public Boolean PermiteEntregasParciales
        {
            get { return _permiteEntregasParciales; }
            set { _permiteEntregasParciales = value; }
        }

        public virtual Moneda Moneda
        {
            get { return _moneda; }
            set { _moneda = value; }
        }

        public virtual FormaPagoTercero FormaPago
        {
            get { return _formaPago; }
            set { _formaPago = value; }
        }

        public virtual TipoDocumento TipoEfecto
        {
            get { return _tipoEfecto; }
            set { _tipoEfecto = value; }
        }
        #endregion          
    }
}
