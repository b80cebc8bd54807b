namespace Ralrolio.Evolution.Application.Resources.Dto.Facturacion
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The display names of the fields of TipoAsignacionDto (resource file TipoAsignacionDto.resx).
    /// </summary>
    public class TipoAsignacionDto
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(TipoAsignacionDto).FullName, typeof(TipoAsignacionDto).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string Codigo
        {
            get { return ResourceManager.GetString("Codigo", Culture); }
        }

        public static string Nombre
        {
            get { return ResourceManager.GetString("Nombre", Culture); }
        }
    }
}
