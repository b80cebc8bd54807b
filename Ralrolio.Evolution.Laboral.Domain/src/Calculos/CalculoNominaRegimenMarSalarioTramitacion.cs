using System;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Payroll calculator for wages owed during dismissal proceedings under the sea workers regime.
    /// It uses the sea-regime contribution table and takes reported bases as given whenever they
    /// exist.
    /// </summary>
    public class CalculoNominaRegimenMarSalarioTramitacion : CalculoNominaRegimenMar
    {
        #region Métodos protegidos:

        /// <summary>
        /// Wages owed during dismissal proceedings get no extra-pay calculation.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra => false;

        #endregion Métodos protegidos:

        #region Metodos Públicos:

        /// <summary>
        /// The base constructor runs first, so the check below rejects an invalid record only after
        /// base setup is done.
        /// </summary>
        protected internal CalculoNominaRegimenMarSalarioTramitacion(CotizacionRegimenMar porcentajeCotizacion,
            IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService,
                fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Only records flagged as dismissal-proceedings wages are accepted here.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(
                    ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        #endregion Metodos Públicos:

        #region Propiedades Protegidas:

        /// <summary>
        /// A reported common-contingencies value wins, and the variation is ignored. Otherwise the
        /// sea regime calculation applies.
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
        /// A reported professional-contingencies value wins over the calculated one.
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
        /// Reported bases are used as given and clamped to the monthly limits. The early return
        /// keeps the base calculation from overwriting them.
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

                // The unemployment, training and wage-guarantee bases all take the worker's
                // professional-contingencies base.
                BaseDesempleoNormalizada = BCPTrabajador;
                BaseFormacionProfesionalNormalizada = BCPTrabajador;
                BaseFogasaNormalizada = BCPTrabajador;

                return;
            }
            // Without reported bases, the regular sea regime calculation runs.
            base.CalcularImportesBaseDeCotizacion();
        }
        #endregion
    }
}
