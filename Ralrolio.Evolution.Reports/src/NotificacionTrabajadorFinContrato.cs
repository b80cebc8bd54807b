namespace Ralrolio.Evolution.Reports
{
    /// <summary>Letter to the worker (end of contract, dismissal): the company, the worker and the letter's texts as parameters.</summary>
    public class NotificacionTrabajadorFinContrato : ReportBase
    {
        public NotificacionTrabajadorFinContrato(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("firma", "EmpresaNombre", "EmpresaNifCif", "EmpresaDomicilio", "TrabajadorNombre", "TrabajadorNif",
                "TrabajadorDomicilio", "Parrafo1", "Fecha");
        }
    }
}
