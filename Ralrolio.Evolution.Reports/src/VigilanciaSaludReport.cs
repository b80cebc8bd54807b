namespace Ralrolio.Evolution.Reports
{
    /// <summary>Health-surveillance offer to each worker: one page per worker (TrabajadorListadoDto).</summary>
    public class VigilanciaSaludReport : ReportBase
    {
        public VigilanciaSaludReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
