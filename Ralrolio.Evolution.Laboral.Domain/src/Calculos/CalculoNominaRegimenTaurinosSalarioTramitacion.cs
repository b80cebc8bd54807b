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
    /// Payroll calculator for wages owed during dismissal proceedings under the bullfighters
    /// regime. It can only be built from a record marked as such, and it uses reported bases
    /// whenever they exist.
    /// </summary>
    public class CalculoNominaRegimenTaurinosSalarioTramitacion : CalculoNominaRegimenTaurinos
    {
        #region Métodos protegidos:

        /// <summary>
        /// Wages owed during dismissal proceedings are calculated without extra-pay apportionment,
        /// so the base class skips that step for this calculator.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra => false;

        #endregion Métodos protegidos:

        #region Metodos Públicos:


        /// <summary>
        /// The base constructor runs before the check below, so an invalid record is rejected only
        /// after the base has finished its own setup.
        /// </summary>
        protected internal CalculoNominaRegimenTaurinosSalarioTramitacion(CommonCotizacion porcentajeCotizacion,
            IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService,
                fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Refuse any record not flagged as dismissal-proceedings wages, so this calculator
            // never runs for an ordinary payroll.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(
                    ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        #endregion Metodos Públicos:

        #region Propiedades Protegidas:

        /// <summary>
        /// When bases are reported, the common-contingencies amount comes straight from them and
        /// the variation is ignored. Otherwise the regime's own calculation applies.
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
        /// Same rule as above for the professional-contingencies amount: a reported value wins over
        /// the calculated one.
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
        /// With reported bases, the gross amount and both contribution bases are taken as given and
        /// only clamped to the monthly limits. The base calculation is then skipped entirely by the
        /// early return.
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

                // The unemployment, training and wage-guarantee bases are all set to the worker's
                // professional-contingencies base instead of being normalised separately.
                BaseDesempleoNormalizada = BCPTrabajador;
                BaseFormacionProfesionalNormalizada = BCPTrabajador;
                BaseFogasaNormalizada = BCPTrabajador;

                return;
            }
            // Without reported bases, the standard calculation for the regime runs unchanged.
            base.CalcularImportesBaseDeCotizacion();
        }
        #endregion
    }
}
