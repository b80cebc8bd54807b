using System;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Servicio de calculo de nominas para el regimen del mar a tiempo parcial
    /// </summary>
    public class CalculoNominaRegimenMarTParcialSalarioTramitacion : CalculoNominaRegimenMarTParcial
    {
        /// <summary>
        /// Wages owed during a dismissal dispute under this scheme carry no extra payments, so the
        /// calculation is always turned off.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra
        {
            get { return false; }
        }

        protected internal CalculoNominaRegimenMarTParcialSalarioTramitacion(
            CotizacionRegimenMar porcentajeCotizacion, 
            IRepositoryFactory repositoryFactory, 
            IConceptosCalculadosService conceptosCalculadosService, 
            DateTime fechaInicio, 
            DateTime fechaFin, 
            Trabajador trabajador, 
            Contrato contrato, 
            Ficha ficha, 
            Centro centro) 
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Any record that is not one for wages during a dismissal dispute is refused when the
            // object is built.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        /// <summary>
        /// The supplied base is returned as given whenever bases are informed, bypassing the
        /// scheme's own calculation.
        /// </summary>
        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            if (!HasBasesInformadas)                                            // Calcularemos las bases automaticamente       
                return base.BRDCC(variacion);

            return BasesInformadas.BRDCC;                                       // Usaremos las bases de cotizacion informadas                    
        }

        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            if (!HasBasesInformadas)                                            // Calcularemos las bases automaticamente       
                return base.BRDCP(variacion);

            return BasesInformadas.BRDCP;                                       // Usaremos las bases de cotizacion informadas                    
        }

        /// <summary>
        /// With informed bases the scheme's automatic calculation is skipped and only these fields
        /// are set.
        /// </summary>
        protected override void CalcularImportesBaseDeCotizacion()
        {
            if (HasBasesInformadas)                                             // Se ha asignado un calculo externo de bases y cuotas
            {
                BC = BasesInformadas.ImporteBruto;                              // Clausula excluyente. No se realiza el resto del calculo
                BCC = BasesInformadas.BCC;

                BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);

                BCP = BasesInformadas.BCP;

                // The lower limit is the professional-contingency monthly minimum, while the upper limit
                // is the professional-contingency maximum.
                BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);

                // These bases follow the worker's professional-contingency base rather than its
                // normalised value.
                BaseDesempleoNormalizada = BCPTrabajador;
                BaseFormacionProfesionalNormalizada = BCPTrabajador;
                BaseFogasaNormalizada = BCPTrabajador;
            }
            else
            {
                base.CalcularImportesBaseDeCotizacion();
            }
        }
    }
}
