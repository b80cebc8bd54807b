namespace Ralrolio.Evolution.Reports
{
    /// <summary>Occupational-risk prevention information handed to each worker: one page per worker (TrabajadorListadoDto).</summary>
    public class PRLReport : ReportBase
    {
        public PRLReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
