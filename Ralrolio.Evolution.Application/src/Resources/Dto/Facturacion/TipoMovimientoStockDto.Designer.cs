namespace Ralrolio.Evolution.Application.Resources.Dto.Facturacion
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The display names of the fields of TipoMovimientoStockDto (resource file TipoMovimientoStockDto.resx).
    /// </summary>
    public class TipoMovimientoStockDto
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(TipoMovimientoStockDto).FullName, typeof(TipoMovimientoStockDto).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string Codigo
        {
            get { return ResourceManager.GetString("Codigo", Culture); }
        }

        public static string Descripcion
        {
            get { return ResourceManager.GetString("Descripcion", Culture); }
        }
    }
}
