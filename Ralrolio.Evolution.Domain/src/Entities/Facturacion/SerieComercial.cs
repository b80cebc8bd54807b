/*
 * Holds a commercial series: a code and description, flags for sales and purchases, four integer
 * settings for each of those two sides, a tax, an accounting company and activity, and default and
 * active flags. Every member is a plain stored value with no logic between them, so setting Ventas
 * to false leaves the sales integer fields as they were. ToString joins the series code and
 * description for display.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion
{
    public class SerieComercial : Entity
    {
        private string serie;
        private string descripcion;
        private bool ventas;
        private bool compras;
        private int ventasUVCOferta;
        private int ventasUVCPedido;
        private int ventasUVCAlbaran;
        private int ventasUVCFactura;
        private int comprasUVCPropuesta;
        private int comprasUVCPedido;
        private int comprasUVCAlbaran;
        private int comprasUVCFactura;
        private Impuesto impuesto;
        private bool predeterminada;
        private bool activa;
        private Empresa empresaParaContabilizar;
        private Actividad actividadParaContabilizar;

        #region Constructors
        /// <summary>
        /// Only derived types and code in the same assembly can call this constructor, so other
        /// callers cannot create a series directly.
        /// </summary>
        protected internal SerieComercial()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public string Serie
        {
            get { return serie; }
            set { serie = value; }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        public bool Ventas
        {
            get { return ventas; }
            set { ventas = value; }
        }
        public bool Compras
        {
            get { return compras; }
            set { compras = value; }
        }
        /// <summary>
        /// The four Ventas*UVC and four Compras*UVC integers start at 0 and accept any int; nothing
        /// here ties them to the Ventas or Compras flags.
        /// </summary>
        public int VentasUVCOferta
        {
            get { return ventasUVCOferta; }
            set { ventasUVCOferta = value; }
        }
        public int VentasUVCPedido
        {
            get { return ventasUVCPedido; }
            set { ventasUVCPedido = value; }
        }
        public int VentasUVCAlbaran
        {
            get { return ventasUVCAlbaran; }
            set { ventasUVCAlbaran = value; }
        }
        public int VentasUVCFactura
        {
            get { return ventasUVCFactura; }
            set { ventasUVCFactura = value; }
        }
        public int ComprasUVCPropuesta
        {
            get { return comprasUVCPropuesta; }
            set { comprasUVCPropuesta = value; }
        }
        public int ComprasUVCPedido
        {
            get { return comprasUVCPedido; }
            set { comprasUVCPedido = value; }
        }
        public int ComprasUVCAlbaran
        {
            get { return comprasUVCAlbaran; }
            set { comprasUVCAlbaran = value; }
        }
        public int ComprasUVCFactura
        {
            get { return comprasUVCFactura; }
            set { comprasUVCFactura = value; }
        }
        public virtual Impuesto Impuesto
        {
            get { return impuesto; }
            set { impuesto = value; }
        }
        /// <summary>
        /// Predeterminada and Activa are independent flags that both start false; setting one never
        /// changes the other.
        /// </summary>
        public bool Predeterminada
        {
            get { return predeterminada; }
            set { predeterminada = value; }
        }
        public bool Activa
        {
            get { return activa; }
            set { activa = value; }
        }
        /// <summary>
        /// Virtual, unlike ActividadParaContabilizar, so a subclass can override this reference but
        /// not the activity one.
        /// </summary>
        public virtual Empresa EmpresaParaContabilizar
        {
            get { return empresaParaContabilizar; }
            set { empresaParaContabilizar = value; }
        }
        public Actividad ActividadParaContabilizar
        {
            get { return actividadParaContabilizar; }
            set { actividadParaContabilizar = value; }
        }
        #endregion Public Properties

        #region Public Methods

        
        /// <summary>
        /// Joins Serie and Descripcion with " - ": Serie "A" and Descripcion "Ventas" return "A -
        /// Ventas", and a null Descripcion becomes empty, giving "A - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Serie, this.Descripcion);
        }
        #endregion Public Methods
    }
}
