/*
 * Two data shapes for tariff lines, each declared as mapped from a domain entity: one for discount
 * lines and one for price lines. Both carry an article, description, quantity, presentation,
 * price, optional start and end dates and a tier collection of their own type. The discount shape
 * adds five discount values. Every property simply wraps a field with no check or change
 * notification, so null, negative or out-of-order values are stored exactly as given.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using System;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// Discount line: the same fields as LineaTarifaPrecioDto plus Descuento1 to Descuento5, and
    /// its tiers use a separate item type, so the two classes are not interchangeable.
    /// </summary>
    [MapFrom(typeof(LineaTarifaDescuento))]
    public class LineaTarifaDescuentoDto : BaseDto
    {
        ArticuloDto articulo;

        string descripcion;

        int cantidad;

        string presentacion;

        double precio;

        /// <summary>
        /// FechaInicio and FechaFin are nullable, and null leaves that end of the range open.
        /// Nothing here checks that the start comes before the end.
        /// </summary>
        DateTime? fechaInicio;

        DateTime? fechaFin;

        ObservableCollection<EscaladoLineaTarifaDescuentoDto> escalado;

        /// <summary>
        /// Five separate discount slots. This class never combines them with each other or with
        /// Precio.
        /// </summary>
        double descuento1;

        double descuento2;

        double descuento3;

        double descuento4;

        double descuento5;

        public LineaTarifaDescuentoDto() : base() { }

        public ArticuloDto Articulo
        {
            get => articulo;
            set { articulo = value; }
        }

        public string Descripcion
        {
            get => descripcion;
            set { descripcion = value; }
        }

        public int Cantidad
        {
            get => cantidad;
            set { cantidad = value; }
        }

        public string Presentacion
        {
            get => presentacion;
            set { presentacion = value; }
        }

        public double Precio
        {
            get => precio;
            set { precio = value; }
        }

        public DateTime? FechaInicio
        {
            get => fechaInicio;
            set { fechaInicio = value; }
        }

        public DateTime? FechaFin
        {
            get => fechaFin;
            set { fechaFin = value; }
        }

        /// <summary>
        /// Explicit expansion keeps this collection out of a projection unless it is requested, so
        /// it can be null on a loaded instance. Check it before iterating.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<EscaladoLineaTarifaDescuentoDto> Escalado
        {
            get => escalado;
            set { escalado = value; }
        }

        public double Descuento1
        {
            get => descuento1;
            set { descuento1 = value; }
        }

        public double Descuento2
        {
            get => descuento2;
            set { descuento2 = value; }
        }

        public double Descuento3
        {
            get => descuento3;
            set { descuento3 = value; }
        }

        public double Descuento4
        {
            get => descuento4;
            set { descuento4 = value; }
        }

        public double Descuento5
        {
            get => descuento5;
            set { descuento5 = value; }
        }

        public override string ToString()
        {
            // string.Format turns a null Descripcion into an empty string, so this never returns
            // null.
            return string.Format("{0}", this.Descripcion);
        }
    }

    /// <summary>
    /// Price line: matches the discount line except that it has no discount fields and its tiers
    /// are EscaladoLineaTarifaPrecioDto.
    /// </summary>
    [MapFrom(typeof(LineaTarifaPrecio))]
    public class LineaTarifaPrecioDto : BaseDto
    {

        ArticuloDto articulo;

        string descripcion;

        int cantidad;

        string presentacion;

        double precio;

        DateTime? fechaInicio;

        DateTime? fechaFin;

        ObservableCollection<EscaladoLineaTarifaPrecioDto> escalado;

        public LineaTarifaPrecioDto() : base() { }

        public ArticuloDto Articulo
        {
            get => articulo;
            set { articulo = value; }
        }

        public string Descripcion
        {
            get => descripcion;
            set { descripcion = value; }
        }

        public int Cantidad
        {
            get => cantidad;
            set { cantidad = value; }
        }

        public string Presentacion
        {
            get => presentacion;
            set { presentacion = value; }
        }

        public double Precio
        {
            get => precio;
            set { precio = value; }
        }

        public DateTime? FechaInicio
        {
            get => fechaInicio;
            set { fechaInicio = value; }
        }

        public DateTime? FechaFin
        {
            get => fechaFin;
            set { fechaFin = value; }
        }

        /// <summary>
        /// Follows the same rule as the discount line's tiers, so it is null unless expanded.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<EscaladoLineaTarifaPrecioDto> Escalado
        {
            get => escalado;
            set { escalado = value; }
        }

        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }
    }
}
