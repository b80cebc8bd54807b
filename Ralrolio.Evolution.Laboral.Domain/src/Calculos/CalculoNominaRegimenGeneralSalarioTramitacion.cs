/*
 * Payroll calculation for a ficha flagged as salarios de tramitación, built on the general-regime
 * calculation with the extra-pay calculation turned off. When HasBasesInformadas is set, the daily
 * and period bases are taken from BasesInformadas instead of being computed; otherwise each step
 * falls back to CalculoNominaRegimenGeneral.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
  public class CalculoNominaRegimenGeneralSalarioTramitacion : CalculoNominaRegimenGeneral
  {
    protected override bool AplicarCalculoPagasExtra => false;

    protected internal CalculoNominaRegimenGeneralSalarioTramitacion(
      CotizacionRegimenGeneral porcentajeCotizacion, 
      IRepositoryFactory repositoryFactory, 
      IConceptosCalculadosService conceptosCalculadosService, 
      DateTime fechaInicio, 
      DateTime fechaFin, 
      Trabajador trabajador, 
      Contrato contrato, 
      Ficha ficha, 
      Centro centro)
      : base(porcentajeCotizacion, conceptosCalculadosService, repositoryFactory, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
    {
      // Construction fails with NoSePuedeCalcularNominaSalariosTramitacionException unless the
      // ficha has IsSalariosTramitacion, so no instance exists for other fichas; the base
      // constructor has already run by then.
      if (ficha.IsSalariosTramitacion)
        return;
      throw new NoSePuedeCalcularNominaSalariosTramitacionException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
    }

    internal override decimal BRDCC(VariacionPeriodoIT variacion) => !this.HasBasesInformadas ? base.BRDCC(variacion) : BasesInformadas.BRDCC;

    internal override decimal BRDCP(VariacionPeriodoIT variacion) => !this.HasBasesInformadas ? base.BRDCP(variacion) : BasesInformadas.BRDCP;

    protected override void CalcularImportesBaseDeCotizacion()
    {
      if (this.HasBasesInformadas)
      {
        // Reported amounts replace computed ones, and BCC is normalised against the CC monthly
        // limits. The unemployment, training and Fogasa bases take BCPTrabajador as it is.
        BC = BasesInformadas.ImporteBruto;
        BCC = BasesInformadas.BCC;
        BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);
        BCP = BasesInformadas.BCP;
        // The professional base is normalised with the professional minimum and the
        // professional maximum.
        BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);
        BaseDesempleoNormalizada = this.BCPTrabajador;
        BaseFormacionProfesionalNormalizada = this.BCPTrabajador;
        BaseFogasaNormalizada = this.BCPTrabajador;
      }
      else
        base.CalcularImportesBaseDeCotizacion();
    }
  }
}
