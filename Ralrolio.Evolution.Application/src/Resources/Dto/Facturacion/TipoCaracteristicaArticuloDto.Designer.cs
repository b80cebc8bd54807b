namespace Ralrolio.Evolution.Application.Resources.Dto.Facturacion
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The display names of the fields of TipoCaracteristicaArticuloDto (resource file TipoCaracteristicaArticuloDto.resx).
    /// </summary>
    public class TipoCaracteristicaArticuloDto
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(TipoCaracteristicaArticuloDto).FullName, typeof(TipoCaracteristicaArticuloDto).Assembly);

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
