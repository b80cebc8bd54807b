namespace Ralrolio.Evolution.Application.Resources.Dto.Facturacion
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The display names of the fields of CicloCompraDto (resource file CicloCompraDto.resx).
    /// </summary>
    public class CicloCompraDto
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(CicloCompraDto).FullName, typeof(CicloCompraDto).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string AgenciaTransporte
        {
            get { return ResourceManager.GetString("AgenciaTransporte", Culture); }
        }

        public static string AlmacenDestino
        {
            get { return ResourceManager.GetString("AlmacenDestino", Culture); }
        }

        public static string Codigo
        {
            get { return ResourceManager.GetString("Codigo", Culture); }
        }

        public static string Contravalor
        {
            get { return ResourceManager.GetString("Contravalor", Culture); }
        }

        public static string DestinoMercancia
        {
            get { return ResourceManager.GetString("DestinoMercancia", Culture); }
        }

        public static string DiaPago1
        {
            get { return ResourceManager.GetString("DiaPago1", Culture); }
        }

        public static string DiaPago2
        {
            get { return ResourceManager.GetString("DiaPago2", Culture); }
        }

        public static string DiaPago3
        {
            get { return ResourceManager.GetString("DiaPago3", Culture); }
        }

        public static string DomicilioOrigen
        {
            get { return ResourceManager.GetString("DomicilioOrigen", Culture); }
        }

        public static string Embalaje
        {
            get { return ResourceManager.GetString("Embalaje", Culture); }
        }

        public static string FechaRecepcionConfirmada
        {
            get { return ResourceManager.GetString("FechaRecepcionConfirmada", Culture); }
        }

        public static string FechaRecepcionPrevista
        {
            get { return ResourceManager.GetString("FechaRecepcionPrevista", Culture); }
        }

        public static string FechaRecepcionReal
        {
            get { return ResourceManager.GetString("FechaRecepcionReal", Culture); }
        }

        public static string FormaPago
        {
            get { return ResourceManager.GetString("FormaPago", Culture); }
        }

        public static string Idioma
        {
            get { return ResourceManager.GetString("Idioma", Culture); }
        }

        public static string Moneda
        {
            get { return ResourceManager.GetString("Moneda", Culture); }
        }

        public static string Notas
        {
            get { return ResourceManager.GetString("Notas", Culture); }
        }

        public static string Observaciones_1
        {
            get { return ResourceManager.GetString("Observaciones_1", Culture); }
        }

        public static string Observaciones_2
        {
            get { return ResourceManager.GetString("Observaciones_2", Culture); }
        }

        public static string OrigenMercancia
        {
            get { return ResourceManager.GetString("OrigenMercancia", Culture); }
        }

        public static string Pie
        {
            get { return ResourceManager.GetString("Pie", Culture); }
        }

        public static string PorcDescArticulo
        {
            get { return ResourceManager.GetString("PorcDescArticulo", Culture); }
        }

        public static string PorcDescCial1
        {
            get { return ResourceManager.GetString("PorcDescCial1", Culture); }
        }

        public static string PorcDescCial2
        {
            get { return ResourceManager.GetString("PorcDescCial2", Culture); }
        }

        public static string PorcDescCial3
        {
            get { return ResourceManager.GetString("PorcDescCial3", Culture); }
        }

        public static string PorcDescCial4
        {
            get { return ResourceManager.GetString("PorcDescCial4", Culture); }
        }

        public static string PorcDescCial5
        {
            get { return ResourceManager.GetString("PorcDescCial5", Culture); }
        }

        public static string PorcDescPPago
        {
            get { return ResourceManager.GetString("PorcDescPPago", Culture); }
        }

        public static string PorcFinanciacion
        {
            get { return ResourceManager.GetString("PorcFinanciacion", Culture); }
        }

        public static string PorcIVA
        {
            get { return ResourceManager.GetString("PorcIVA", Culture); }
        }

        public static string PorcPortes
        {
            get { return ResourceManager.GetString("PorcPortes", Culture); }
        }

        public static string PorcRappel
        {
            get { return ResourceManager.GetString("PorcRappel", Culture); }
        }

        public static string PorcRecargo
        {
            get { return ResourceManager.GetString("PorcRecargo", Culture); }
        }

        public static string Porte
        {
            get { return ResourceManager.GetString("Porte", Culture); }
        }

        public static string Proveedor
        {
            get { return ResourceManager.GetString("Proveedor", Culture); }
        }

        public static string Referencia
        {
            get { return ResourceManager.GetString("Referencia", Culture); }
        }

        public static string SerieComercial
        {
            get { return ResourceManager.GetString("SerieComercial", Culture); }
        }

        public static string TipoEfecto
        {
            get { return ResourceManager.GetString("TipoEfecto", Culture); }
        }

        public static string TipoProveedor
        {
            get { return ResourceManager.GetString("TipoProveedor", Culture); }
        }

        public static string ViaEnvio
        {
            get { return ResourceManager.GetString("ViaEnvio", Culture); }
        }
    }
}
