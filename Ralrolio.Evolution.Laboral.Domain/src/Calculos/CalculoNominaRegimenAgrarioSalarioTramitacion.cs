using System;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Payroll calculator for wages owed during dismissal proceedings under the farm workers
    /// regime. It keeps the agrarian contribution table it was built with and prefers reported
    /// bases whenever they exist.
    /// </summary>
    public class CalculoNominaRegimenAgrarioSalarioTramitacion : CalculoNominaRegimenAgrario
    {
        #region Métodos protegidos:

        /// <summary>
        /// No extra-pay calculation is done for wages owed during dismissal proceedings.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra => false;
        /// <summary>
        /// Holds the same table passed to the constructor. It is public and settable, so it can be
        /// replaced after construction.
        /// </summary>
        public CotizacionRegimenAgrario BasesCotizacion { get; set; }

        #endregion Métodos protegidos:
        #region Metodos Públicos:

        protected internal CalculoNominaRegimenAgrarioSalarioTramitacion(CotizacionRegimenAgrario porcentajeCotizacion,
            IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService,
                fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Reject records not flagged as dismissal-proceedings wages before storing anything.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(
                    ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
            // Assigned only after the flag check passes, so a rejected record never stores the
            // table.
            BasesCotizacion = porcentajeCotizacion;
        }

        #endregion Metodos Públicos:

        #region Propiedades Protegidas:

        /// <summary>
        /// A reported common-contingencies value takes precedence, and the variation is ignored.
        /// Otherwise the agrarian calculation applies.
        /// </summary>
        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            // En caso que no se calcule con bases informadas proseguimos con el cálculo, 
            // si no retornamos los valores de las bases informadas
            if (!HasBasesInformadas)
                return base.BRDCC(variacion);

            return BasesInformadas.BRDCC;
        }

        /// <summary>
        /// A reported professional-contingencies value takes precedence over the agrarian
        /// calculation.
        /// </summary>
        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            // En caso que no se calcule con bases informadas proseguimos con el cálculo, 
            // si no retornamos los valores de las bases informadas
            if (!HasBasesInformadas)
                return base.BRDCP(variacion);

            return BasesInformadas.BRDCP;
        }

        /// <summary>
        /// Reported bases replace the calculated gross amount and contribution bases and are only
        /// clamped to the monthly limits. The return prevents the base calculation from overwriting
        /// them.
        /// </summary>
        protected override void CalcularImportesBaseDeCotizacion()
        {
            // En caso que no se calcule con bases informadas proseguimos con el cálculo, 
            // si no retornamos los valores de las bases informadas
            if (HasBasesInformadas)
            {
                BC = BasesInformadas.ImporteBruto;
                BCC = BasesInformadas.BCC;
                BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);
                BCP = BasesInformadas.BCP;
                BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);

                // The unemployment, training and wage-guarantee bases all reuse the worker's
                // professional-contingencies base.
                BaseDesempleoNormalizada = BCPTrabajador;
                BaseFormacionProfesionalNormalizada = BCPTrabajador;
                BaseFogasaNormalizada = BCPTrabajador;

                return;
            }
            // Without reported bases, the regular agrarian calculation runs.
            base.CalcularImportesBaseDeCotizacion();
        }
        #endregion
    }
}
