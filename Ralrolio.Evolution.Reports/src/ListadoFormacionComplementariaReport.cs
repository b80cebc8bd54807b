namespace Ralrolio.Evolution.Reports
{
    /// <summary>Complementary training of the workers: one row per worker and course (FormacionComplementariaTrabajadorDto).</summary>
    public class ListadoFormacionComplementariaReport : ReportBase
    {
        public ListadoFormacionComplementariaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Trabajador.CodigoTrabajador", "Trabajador.NombreCompleto", "FormacionComplementaria.Codigo", "FormacionComplementaria.Descripcion", "Fecha", "FechaAlta");
        }
    }
}
