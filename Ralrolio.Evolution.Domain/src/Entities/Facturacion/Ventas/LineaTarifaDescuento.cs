/*
 * Holds one discount line of a tariff: the article, a description, a quantity, presentation text,
 * a price, an optional validity window, a list of escalation entries and five separate discount
 * values. The class only stores these values. It applies no discount and computes no net price
 * from Precio and the Descuento fields.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class LineaTarifaDescuento : Entity
    {
        private Articulo articulo;
        private string descripcion;
        private int cantidad;
        private string presentacion;
        private double precio;
        /// <summary>
        /// Both dates are nullable, and null leaves that end of the window unset; the two are
        /// stored independently and nothing here compares them.
        /// </summary>
        private DateTime? fechaInicio;
        private DateTime? fechaFin;
        /// <summary>
        /// Starts as null because the constructor assigns nothing, so a list must be assigned
        /// before any entries are added.
        /// </summary>
        private IList<EscaladoLineaTarifaDescuento> escalado;
        /// <summary>
        /// The five discounts are separate fields that default to 0; nothing here combines them or
        /// limits their range.
        /// </summary>
        private double descuento1;
        private double descuento2;
        private double descuento3;
        private double descuento4;
        private double descuento5;

        #region Constructors
        protected internal LineaTarifaDescuento()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public virtual Articulo Articulo
        {
            get { return articulo; }
            set { articulo = value; }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        public int Cantidad
        {
            get { return cantidad; }
            set { cantidad = value; }
        }
        public string Presentacion
        {
            get { return presentacion; }
            set { presentacion = value; }
        }
        public double Precio
        {
            get { return precio; }
            set { precio = value; }
        }
        public DateTime? FechaInicio
        {
            get { return fechaInicio; }
            set { fechaInicio = value; }
        }
        public DateTime? FechaFin
        {
            get { return fechaFin; }
            set { fechaFin = value; }
        }
        public virtual IList<EscaladoLineaTarifaDescuento> Escalado
        {
            get { return escalado; }
            set { escalado = value; }
        }
        public double Descuento1
        {
            get { return descuento1; }
            set { descuento1 = value; }
        }
        public double Descuento2
        {
            get { return descuento2; }
            set { descuento2 = value; }
        }
        public double Descuento3
        {
            get { return descuento3; }
            set { descuento3 = value; }
        }
        public double Descuento4
        {
            get { return descuento4; }
            set { descuento4 = value; }
        }
        public double Descuento5
        {
            get { return descuento5; }
            set { descuento5 = value; }
        }
        #endregion Public Properties

        #region Public Methods
        #endregion Public Methods
    }
}
