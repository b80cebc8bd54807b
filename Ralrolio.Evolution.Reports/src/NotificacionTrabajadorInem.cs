namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Letter putting the worker at the employment office's disposal at the end of the contract: the
    /// company, the worker and the letter's paragraphs as parameters.
    /// </summary>
    public class NotificacionTrabajadorInem : ReportBase
    {
        public NotificacionTrabajadorInem(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("firma", "EmpresaNombre", "EmpresaNifCif", "EmpresaDomicilio", "TrabajadorNombre", "TrabajadorNif",
                "TrabajadorDomicilio", "Parrafo1", "ParrafoInem", "Parrafo2Inem", "Parrafo3Inem");
        }
    }
}
