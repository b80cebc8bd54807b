namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    using System.Collections.Generic;
    using Ralrolio.Core.Domain;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    public class CalculoImportesCostesNominaHelper
    {
        public decimal GetDeduccionesSS<T>(Sueldo s) { return 0; }
        public decimal GetSegSocialEmpresa<T>(Sueldo s, IRepositoryFactory r) { return 0; }
        public decimal GetDeduccionesIRPFTotal(Sueldo s) { return 0; }
        public decimal GetDeduccionesIRPF(Sueldo s) { return 0; }
        public decimal GetDeduccionesIRPFEspecie(Sueldo s) { return 0; }
        public decimal GetDeduccionesOtros(Sueldo s) { return 0; }
        public decimal GetDeduccionesPagosDelegados(Sueldo s) { return 0; }
        public decimal GetBCC(Sueldo s) { return 0; }
        public decimal GetBCP(Sueldo s) { return 0; }
        public decimal GetProrrataPagasExtras(Sueldo s) { return 0; }
        public decimal GetBaseIRPF(Sueldo s) { return 0; }
        public decimal GetBaseIRPFEspecie(Sueldo s) { return 0; }
        public decimal GetPorcentajeIRPF(Sueldo s) { return 0; }
        public decimal GetCosteFLCConstruccion(Sueldo s) { return 0; }
        public decimal GetIndemnizacionIT(Sueldo s) { return 0; }
        public decimal GetTotalBonificaciones(Sueldo s) { return 0; }
        public decimal GetTotalFormacion(Sueldo s, IRepositoryFactory r) { return 0; }
        public decimal GetCosteTC1(Sueldo s, IRepositoryFactory r) { return 0; }
        public decimal GetRecargo(Sueldo s, IRepositoryFactory r) { return 0; }
        public decimal GetTotalCosteEmpresa(Sueldo s, IRepositoryFactory r) { return 0; }
        public decimal GetCosteDiario(Sueldo s) { return 0; }
        public decimal GetCosteHoraDevengada(Sueldo s) { return 0; }
        public decimal GetBonifReduccSegSocial(Sueldo s) { return 0; }
        public decimal GetBonifGarantiaJuvenil(Sueldo s) { return 0; }
        public decimal GetReduccionSEA(Sueldo s) { return 0; }
        public decimal GetReduccionPractica(Sueldo s) { return 0; }
        public decimal GetReduccionPlanPension(Sueldo s) { return 0; }
        public decimal GetFormacionContinua(Sueldo s, IRepositoryFactory r) { return 0; }
        public decimal GetFormacionADistancia(Sueldo s) { return 0; }
        public decimal GetFormacionTutoria(Sueldo s) { return 0; }
        public decimal GetProrrataPagaExtra(Sueldo s, string c) { return 0; }
    }
}
