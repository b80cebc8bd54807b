/*
 * Plain holder, not an entity, whose constructor stores its three arguments in order as CodBAS,
 * CodEmpresaHR and CodTrabajadorHR.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRBASRalrolio
    {
        public HRBASRalrolio(string cOD_BAS, string pRSOCI, string pRMATR)
        {
            CodBAS = cOD_BAS;
            CodEmpresaHR = pRSOCI;
            CodTrabajadorHR = pRMATR;
        }

        public string CodBAS { get; set; }
        public string CodEmpresaHR { get; set; }
        public string CodTrabajadorHR { get; set; }
    }
}
