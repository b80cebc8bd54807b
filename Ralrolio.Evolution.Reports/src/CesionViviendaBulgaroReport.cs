namespace Ralrolio.Evolution.Reports
{
    /// <summary>Housing assignment to each worker, Bulgarian text: one page per worker (TrabajadorListadoDto).</summary>
    public class CesionViviendaBulgaroReport : ReportBase
    {
        public CesionViviendaBulgaroReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad", "CifRepresentante");
        }
    }
}
