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
    /// Servicio de calculo de nominas para un trabajador a tiempo parcial o fijo discontinuo en el regimen general con salarios pendiente de tramitación
    /// </summary>
    public class CalculoNominaRegimenGeneralTParcialSalarioTramitacion : CalculoNominaRegimenGeneralTParcial
    {
        #region Constructors

        /// <summary>
        /// Construction fails unless the record is marked as wages during a dismissal dispute, so
        /// no payroll runs for any other record.
        /// </summary>
        protected internal CalculoNominaRegimenGeneralTParcialSalarioTramitacion(CotizacionRegimenGeneral porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro) 
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        /// <summary>
        /// This variant never computes extra payments, whatever the base general-scheme part-time
        /// calculator would do.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra
        {
            get { return false; }
        }

        #endregion

        // ----------------------------------------------------------------------------
        #region Methods

        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            // Informed bases win over the automatic calculation; without them the base class
            // result is used.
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
        /// The informed branch replaces the general-scheme part-time calculation outright, so any
        /// field set only by that calculation stays untouched.
        /// </summary>
        protected override void CalcularImportesBaseDeCotizacion()
        {
            if (HasBasesInformadas)                                             // Se ha asignado un calculo externo de bases y cuotas
            {
                BC = BasesInformadas.ImporteBruto;                              // Clausula excluyente. No se realiza el resto del calculo
                BCC = BasesInformadas.BCC;

                BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);

                BCP = BasesInformadas.BCP;

                // The normalisation takes the professional-contingency minimum together with the
                // professional-contingency maximum.
                BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);

                // Unemployment, training and wage-guarantee bases copy the worker's
                // professional-contingency base, not the normalised one.
                BaseDesempleoNormalizada = BCPTrabajador;
                BaseFormacionProfesionalNormalizada = BCPTrabajador;
                BaseFogasaNormalizada = BCPTrabajador;
            }
            else
            {
                base.CalcularImportesBaseDeCotizacion();
            }
        }

        #endregion
    }
}
