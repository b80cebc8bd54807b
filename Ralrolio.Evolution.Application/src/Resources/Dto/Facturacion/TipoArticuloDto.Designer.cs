namespace Ralrolio.Evolution.Application.Resources.Dto.Facturacion
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The display names of the fields of TipoArticuloDto (resource file TipoArticuloDto.resx).
    /// </summary>
    public class TipoArticuloDto
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(TipoArticuloDto).FullName, typeof(TipoArticuloDto).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string Codigo
        {
            get { return ResourceManager.GetString("Codigo", Culture); }
        }

        public static string Descripcion
        {
            get { return ResourceManager.GetString("Descripcion", Culture); }
        }

        public static string PermiteStockNegativo
        {
            get { return ResourceManager.GetString("PermiteStockNegativo", Culture); }
        }

        public static string RealizarMovimiento
        {
            get { return ResourceManager.GetString("RealizarMovimiento", Culture); }
        }
    }
}
