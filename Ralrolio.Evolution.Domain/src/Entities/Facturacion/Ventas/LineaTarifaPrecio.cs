/*
 * Holds one price line of a tariff: article, description, quantity, presentation, price, an
 * optional date window and a list of escalation entries. It has the same shape as
 * LineaTarifaDescuento without the five discount fields, and every member only stores what it is
 * given.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class LineaTarifaPrecio : Entity
    {
        private Articulo articulo;
        private string descripcion;
        private int cantidad;
        private string presentacion;
        private double precio;
        /// <summary>
        /// Null leaves that end of the window unset; nothing here compares FechaInicio with
        /// FechaFin.
        /// </summary>
        private DateTime? fechaInicio;
        private DateTime? fechaFin;
        /// <summary>
        /// Null until assigned, since the constructor sets nothing; code that adds escalation
        /// entries must first assign a list.
        /// </summary>
        private IList<EscaladoLineaTarifaPrecio> escalado;


        #region Constructors
        protected internal LineaTarifaPrecio()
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
        public virtual IList<EscaladoLineaTarifaPrecio> Escalado
        {
            get { return escalado; }
            set { escalado = value; }
        }
        #endregion Public Properties
    }
}
