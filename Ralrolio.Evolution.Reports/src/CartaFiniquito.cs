namespace Ralrolio.Evolution.Reports
{
    /// <summary>Settlement letter: the letter's texts as parameters, one row per settled concept (ConceptoSalarialNominaDto).</summary>
    public class CartaFiniquito : ReportBase
    {
        public CartaFiniquito(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("Titulo", "EmpresaNombre", "EmpresaNifCif", "EmpresaDomicilio", "NombreCompleto", "NIF", "Domicilio",
                "Parrafo1", "Fecha", "firma");
            AddDetail("Descripcion", "Cantidad", "Importe", "Devengo", "Deduccion");
        }
    }
}
