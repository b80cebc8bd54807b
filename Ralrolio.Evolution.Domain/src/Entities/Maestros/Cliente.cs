/*
 * Adds customer settings to Tercero: extra ClienteDatos, a customer type, the RecargoEquivalencia
 * and PrevaleceIVACliente flags, two warehouses, separate price and discount tariffs, a
 * representative and a language. Every property only reads or writes its backing field, so nothing
 * is derived or checked here. Validation comes from Tercero's overrides, which build a new result
 * without examining any property.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class Cliente : Tercero
    {
        #region Propiedades

        private ClienteDatos _datos;
        public virtual ClienteDatos Datos
        {
            get { return _datos; }
            set { _datos = value; }
        }

        private TipoCliente _tipoCliente;
        public virtual TipoCliente TipoCliente
        {
            get { return _tipoCliente; }
            set { _tipoCliente = value; }
        }

        private bool _recargoEquivalencia;
        public bool RecargoEquivalencia
        {
            get { return _recargoEquivalencia; }
            set { _recargoEquivalencia = value; }
        }

        private bool _prevaleceIVACliente;
        public bool PrevaleceIVACliente
        {
            get { return _prevaleceIVACliente; }
            set { _prevaleceIVACliente = value; }
        }

        /// <summary>
        /// Almacen and AlmacenDeposito are independent references; nothing here requires them to be
        /// set, to differ or to match.
        /// </summary>
        private Almacen _almacen;
        public virtual Almacen Almacen
        {
            get { return _almacen; }
            set { _almacen = value; }
        }

        private Almacen _almacenDeposito;
        public virtual Almacen AlmacenDeposito
        {
            get { return _almacenDeposito; }
            set { _almacenDeposito = value; }
        }

        /// <summary>
        /// Prices and discounts come from two separate Tarifa references, and either one may be
        /// left null.
        /// </summary>
        private Tarifa _tarifaPrecios;
        public virtual Tarifa TarifaPrecios
        {
            get { return _tarifaPrecios; }
            set { _tarifaPrecios = value; }
        }

        private Tarifa _tarifaDescuentos;
        public virtual Tarifa TarifaDescuentos
        {
            get { return _tarifaDescuentos; }
            set { _tarifaDescuentos = value; }
        }

        private RepresentanteComercial _representante;
        public virtual RepresentanteComercial Representante
        {
            get { return _representante; }
            set { _representante = value; }
        }

        private Idioma _idioma;
        public virtual Idioma Idioma
        {
            get { return _idioma; }
            set { _idioma = value; }
        }


        #endregion

        /// <summary>
        /// Protected internal, so instances come only from this assembly or from subclasses.
        /// Neither this constructor nor Tercero's assigns any reference or list.
        /// </summary>
        protected internal Cliente()
		{
		}
    }
}
