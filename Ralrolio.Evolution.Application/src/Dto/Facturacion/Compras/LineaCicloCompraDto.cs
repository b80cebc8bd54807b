/*
 * Carries one line of a purchase cycle, mapped from LineaCicloCompra. It holds the article,
 * quantity, price and five percentage discounts, plus tax, warehouse, representative, date and
 * audit data. The monetary amounts are not stored. Importe, ImporteSinDto and ImporteTrasDto1 to
 * ImporteTrasDto5 are recomputed on every read from Cantidad, Precio and the discounts, and
 * DescuentosAplicados is recomputed the same way. When any of those inputs is set, its setter
 * assigns Importe. That call only raises the Importe change notification, so a bound view rereads
 * the newly computed amount.
 */
namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Base

    using System.Collections.ObjectModel;
    using Core.Application.Dto.Base;
    using Core.Domain.Entities;
    using Core.Infraestructure.Validation.DataAnnotations;
    using Domain.Entities.Facturacion.Compras;
    using Evolution.Application.Dto.Facturacion.Articulos;
    using Evolution.Application.Dto.Maestros;
    using Evolution.Facturacion.Application.Dto.Articulos;
    using Dto = Evolution.Application.Dto;

    #endregion

    /// <summary>
    /// Dto que establece la línea del ciclo de compra
    /// </summary>
    [MapFrom(typeof(LineaCicloCompra))]
    public class LineaCicloCompraDto : BaseDto
    {
        #region Atributos
        /// <summary>
        /// The IsRequired attribute is placed on the backing field cantidad and names the Cantidad
        /// property, rather than sitting on the property itself.
        /// </summary>
        [IsRequired(nameof(Cantidad))]
        private double        cantidad;
        private double        cantidadPendienteFacturar;
        /// <summary>
        /// The CodigoArticulo getter never reads this field. A code assigned through the setter is
        /// kept here but is not returned.
        /// </summary>
        private string        codigoArticulo;
        private string        descripcionArticulo;
        private double        descuento1;
        private double        descuento2;
        private double        descuento3;
        private double        descuento4;
        private double        descuento5;
        /// <summary>
        /// The DescuentosAplicados getter computes its result from the discounts and never reads
        /// this field.
        /// </summary>
        private double        descuentosAplicados;
        /// <summary>
        /// This works as scratch space for the Importe getter, which overwrites it on every read. A
        /// value stored through the setter is therefore never returned.
        /// </summary>
        private double        importe;
        private double        importeSinDto;
        private double        importeTrasDto1;
        private double        importeTrasDto2;
        private double        importeTrasDto3;
        private double        importeTrasDto4;
        private double        importeTrasDto5;
        private double        precio;
        private bool          tieneRetenciones;

        #endregion Atributos

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public LineaCicloCompraDto()
        { }

        /// <summary>
        /// ArticuloDto
        /// </summary>
        public ArticuloDto Articulo { get; set; }


        /// <summary>
        /// CodigoArticulo
        /// </summary>
        public string CodigoArticulo
        {
            // The code comes from the linked Articulo, or is an empty string when Articulo is
            // null. It changes only when Articulo or its Codigo changes.
            get { return (Articulo == null) ? string.Empty : Articulo.Codigo; }
            set { codigoArticulo = value; NotifyOfPropertyChange(nameof(CodigoArticulo)); }
        }
        /// <summary>
        /// DescripcionArticulo
        /// </summary>
        public string DescripcionArticulo
        {
            get { return descripcionArticulo; }
            set { descripcionArticulo = value; NotifyOfPropertyChange(nameof(DescripcionArticulo)); }
        }
        /// <summary>
        /// Importe
        /// </summary>
        public double Importe
        {
            get
            {
                // The discounts compound, so each percentage applies to the amount already reduced
                // by the ones before it. Example: Cantidad 10 × Precio 20 = 200; Descuento1 10
                // gives 180; Descuento2 5 gives 171; the remaining zero discounts leave 171.
                importe = (Cantidad * Precio);
                // A discount of 100 brings the amount to 0 at that step and keeps it at 0
                // afterwards. A discount above 100 makes it negative, and a negative discount
                // raises the amount.
                importe -= (importe * Descuento1 / 100);
                importe -= (importe * Descuento2 / 100);
                importe -= (importe * Descuento3 / 100);
                importe -= (importe * Descuento4 / 100);
                importe -= (importe * Descuento5 / 100);

                return importe;
            }
            set
            {
                // The value is stored and the Importe notification is raised on every set,
                // including a set to the same value. The next read still recomputes the amount
                // from the inputs.
                importe = value;
                NotifyOfPropertyChange(nameof(Importe));
            }
        }
        public double ImporteSinDto
        {
            get
            {
                // This is the gross amount before any discount, recomputed on every read. With
                // Cantidad 10 and Precio 20 it is 200.
                importeSinDto = (Cantidad * Precio);

                return importeSinDto;
            }
            set
            {
                importeSinDto = value;
                NotifyOfPropertyChange(nameof(ImporteSinDto));
            }
        }

        public double ImporteTrasDto1
        {
            get
            {
                // This runs the same cascade as Importe but stops after the first discount. The
                // ImporteTrasDto2 to ImporteTrasDto5 getters each add one more step in the same
                // order, so ImporteTrasDto5 equals Importe.
                importeTrasDto1 = (Cantidad * Precio);
                importeTrasDto1 -= (importeTrasDto1 * Descuento1 / 100);

                return importeTrasDto1;
            }
            set
            {
                importeTrasDto1 = value;
                NotifyOfPropertyChange(nameof(ImporteTrasDto1));
            }
        }
        public double ImporteTrasDto2
        {
            get
            {
                // Continuing the example: 200 after 10% is 180, and after 5% it is 171.
                importeTrasDto2 = (Cantidad * Precio);
                importeTrasDto2 -= (importeTrasDto2 * Descuento1 / 100);
                importeTrasDto2 -= (importeTrasDto2 * Descuento2 / 100);

                return importeTrasDto2;
            }
            set
            {
                importeTrasDto2 = value;
                NotifyOfPropertyChange(nameof(ImporteTrasDto2));
            }
        }

        public double ImporteTrasDto3
        {
            get
            {
                importeTrasDto3 = (Cantidad * Precio);
                importeTrasDto3 -= (importeTrasDto3 * Descuento1 / 100);
                importeTrasDto3 -= (importeTrasDto3 * Descuento2 / 100);
                importeTrasDto3 -= (importeTrasDto3 * Descuento3 / 100);

                return importeTrasDto3;
            }
            set
            {
                importeTrasDto3 = value;
                NotifyOfPropertyChange(nameof(ImporteTrasDto3));
            }
        }

        public double ImporteTrasDto4
        {
            get
            {
                importeTrasDto4 = (Cantidad * Precio);
                importeTrasDto4 -= (importeTrasDto4 * Descuento1 / 100);
                importeTrasDto4 -= (importeTrasDto4 * Descuento2 / 100);
                importeTrasDto4 -= (importeTrasDto4 * Descuento3 / 100);
                importeTrasDto4 -= (importeTrasDto4 * Descuento4 / 100);

                return importeTrasDto4;
            }
            set
            {
                importeTrasDto4 = value;
                NotifyOfPropertyChange(nameof(ImporteTrasDto4));
            }
        }
        public double ImporteTrasDto5
        {
            get
            {
                importeTrasDto5 = (Cantidad * Precio);
                importeTrasDto5 -= (importeTrasDto5 * Descuento1 / 100);
                importeTrasDto5 -= (importeTrasDto5 * Descuento2 / 100);
                importeTrasDto5 -= (importeTrasDto5 * Descuento3 / 100);
                importeTrasDto5 -= (importeTrasDto5 * Descuento4 / 100);
                importeTrasDto5 -= (importeTrasDto5 * Descuento5 / 100);

                return importeTrasDto5;
            }
            set
            {
                importeTrasDto5 = value;
                NotifyOfPropertyChange(nameof(ImporteTrasDto5));
            }
        }

        /// <summary>
        /// Cantidad
        /// </summary>
        public double Cantidad
        {
            // Cantidad is one of the inputs read by every amount getter above.
            get { return cantidad; }
            set
            {
                cantidad = value;
                // Assigning Importe goes through its setter only to raise the Importe change
                // notification, because the stored 0 is discarded on the next read. No
                // notification is raised for Cantidad itself, ImporteSinDto, the ImporteTrasDto
                // amounts or DescuentosAplicados.
                Importe = 0;
            }
        }

        /// <summary>
        /// CantidadPendienteFacturar
        /// </summary>
        public double CantidadPendienteFacturar
        {
            get { return cantidadPendienteFacturar; }
            // This value takes no part in the amount calculations and raises no notification when
            // set.
            set { cantidadPendienteFacturar = value; }
        }

        /// <summary>
        /// Precio
        /// </summary>
        public double Precio
        {
            get { return precio; }
            set
            {
                precio = value;
                // As with Cantidad, only the Importe notification is raised, and the getters pick
                // up the new price.
                Importe = 0;
            }
        }
        /// <summary>
        /// Descuento1
        /// </summary>
        public double Descuento1
        {
            get { return descuento1; }
            set
            {
                descuento1 = value;
                // Changing this discount changes Importe, ImporteTrasDto1 to ImporteTrasDto5 and
                // DescuentosAplicados, but only the Importe notification is raised.
                Importe = 0;
            }
        }
        /// <summary>
        /// Descuento2
        /// </summary>
        public double Descuento2
        {
            get { return descuento2; }
            set
            {
                descuento2 = value;
                // This has the same effect as Descuento1, applied as the second step of the
                // cascade.
                Importe = 0;
            }
        }
        /// <summary>
        /// Descuento3
        /// </summary>
        public double Descuento3
        {
            get { return descuento3; }
            set
            {
                descuento3 = value;
                // This is the third step of the cascade. ImporteTrasDto1 and ImporteTrasDto2 are
                // unaffected.
                Importe = 0;
            }
        }
        /// <summary>
        /// Descuento4
        /// </summary>
        public double Descuento4
        {
            get { return descuento4; }
            set
            {
                descuento4 = value;
                // This is the fourth step of the cascade and affects ImporteTrasDto4,
                // ImporteTrasDto5 and Importe.
                Importe = 0;
            }
        }
        /// <summary>
        /// Descuento5
        /// </summary>
        public double Descuento5
        {
            get { return descuento5; }
            set
            {
                descuento5 = value;
                // This last step affects only ImporteTrasDto5, Importe and DescuentosAplicados.
                Importe = 0;
            }
        }

        /// <summary>
        /// DescuentosAplicados
        /// </summary>
        public double DescuentosAplicados
        {
            // This is the single equivalent percentage of the five compounded discounts, rounded
            // to two decimals. Example: discounts of 10 and 5 give 100 − 100 × 0.9 × 0.95 = 14.5.
            // With all discounts at zero the result is 0.
            get { return System.Math.Round(100 - (100 * (1 - Descuento1 / 100) * (1 - Descuento2 / 100) * (1 - Descuento3 / 100) * (1 - Descuento4 / 100) * (1 - Descuento5 / 100)), 2); }
            // The stored value is ignored by the getter above, so the notification leads readers
            // to fetch the recomputed percentage.
            set { descuentosAplicados = value; NotifyOfPropertyChange(nameof(DescuentosAplicados)); }
        }

        /// <summary>
        /// Garantia
        /// </summary>
        public int Garantia { get; set; }

        private double       iVAUsado;
        /// <summary>
        /// IVA
        /// </summary>
        public double IVAUsado
        {
            get { return iVAUsado; }
            set {
                // The value is stored and notified on every set, with no check for an unchanged
                // value.
                iVAUsado = value;
                NotifyOfPropertyChange(nameof(IVAUsado));
            }
        }

        /// <summary>
        /// IVA
        /// </summary>
        public Dto.Maestros.IVADto IVA { get; set; }

        /// <summary>
        /// IGIC
        /// </summary>
        public Dto.Maestros.IGICDto IGIC { get; set; }

        /// <summary>
        /// Recargo de equivalencia
        /// </summary>
        public double RecargoEquivalencia { get; set; }

        /// <summary>
        /// Almacén
        /// </summary>
        public AlmacenDto Almacen { get; set; }

        /// <summary>
        /// Notas asocidas a la línea de valoración
        /// </summary>
        public ObservableCollection<NotaDto> Notas { get; set; }

        /// <summary>
        /// FechaPedidoSolicitada
        /// </summary>
        [IsRequired(nameof(FechaPedidoSolicitada))]
        public System.DateTime? FechaPedidoSolicitada { get; set; }

        /// <summary>
        /// FechaPedidoConfirmada
        /// </summary>
        [IsRequired(nameof(FechaPedidoConfirmada))]
        public System.DateTime? FechaPedidoConfirmada { get; set; }

        /// <summary>
        /// FechaRecibidoSolicitada
        /// </summary>
        [IsRequired(nameof(FechaRecibidoSolicitada))]
        public System.DateTime? FechaRecibidoSolicitada { get; set; }

        /// <summary>
        /// FechaRecibidoConfirmada
        /// </summary>
        [IsRequired(nameof(FechaRecibidoConfirmada))]
        public System.DateTime? FechaRecibidoConfirmada { get; set; }

        /// <summary>
        /// Representante1
        /// </summary>
        public Dto.Clientes.RepresentanteComercialDto Representante1 { get; set; }

        /// <summary>
        /// Representante2
        /// </summary>
        public Dto.Clientes.RepresentanteComercialDto Representante2 { get; set; }

        /// <summary>
        /// Representante3
        /// </summary>
        public Dto.Clientes.RepresentanteComercialDto Representante3 { get; set; }

        /// <summary>
        /// TipoOperacionVentaIVA
        /// </summary>
        public Dto.Facturacion.Ventas.TipoOperacionVentaIVADto TipoOperacionVentaIVA { get; set; }

        /// <summary>
        /// TipoOperacionVentaIGIC
        /// </summary>
        public Dto.Facturacion.Ventas.TipoOperacionVentaIGICDto TipoOperacionVentaIGIC { get; set; }

        /// <summary>
        /// NumeroOrdenLinea
        /// </summary>
        public int NumeroOrdenLinea { get; set; }
        /// <summary>
        /// UnidadMedidaAlmacen
        /// </summary>
        public UnidadDeMedidaDto UnidadMedidaAlmacen { get; set; }

        /// <summary>
        /// FechaAlta
        /// </summary>
        public System.DateTime? FechaAlta { get; set; }
        /// <summary>
        /// FechaUltimaModificacion
        /// </summary>
        public System.DateTime? FechaUltimaModificacion { get; set; }

        /// <summary>
        /// UsuarioAlta
        /// </summary>
        public string UsuarioAlta { get; set; }
        /// <summary>
        /// UsuarioModificacion
        /// </summary>
        public string UsuarioModificacion { get; set; }

        public string PresentacionPedida { get; set; }

        public double FactorConversionUnidades { get; set; }
        /// <summary>
        /// NaturalezaTransaccionA
        /// </summary>
        public string NaturalezaTransaccionA { get; set; }

        /// <summary>
        /// NaturalezaTransaccionB
        /// </summary>
        public string NaturalezaTransaccionB { get; set; }
        
        /// <summary>
        /// RegimenEstadistico
        /// </summary>
        public string RegimenEstadistico { get; set; }

        /// <summary>
        /// ValorEstadistico
        /// </summary>
        public double ValorEstadistico { get; set; }

        /// <summary>
        /// TieneRetecniones
        /// </summary>
        public bool TieneRetenciones
        {
            get
            {
                return tieneRetenciones;
            }
            set
            {
                // Unlike the discount and price setters, this notifies only its own property.
                tieneRetenciones = value;
                NotifyOfPropertyChange(nameof(TieneRetenciones));
            }
        }

        /// <summary>
        /// Retenciones
        /// </summary>
        public double Retenciones { get; set; }

    }
}
