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
    /// Payroll calculator for wages owed during dismissal proceedings under the performing artists
    /// regime. It only accepts records flagged for those wages, and it takes reported bases as
    /// given whenever they exist.
    /// </summary>
    public class CalculoNominaRegimenArtistasSalarioTramitacion : CalculoNominaRegimenArtistas
    {
        #region Métodos protegidos:

        /// <summary>
        /// No extra-pay calculation is done for wages owed during dismissal proceedings.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra => false;

        #endregion Métodos protegidos:

        #region Metodos Públicos:

        /// <summary>
        /// The base constructor has already run when the flag check below throws.
        /// </summary>
        protected internal CalculoNominaRegimenArtistasSalarioTramitacion(CommonCotizacion porcentajeCotizacion,
            IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService,
            DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService,
                fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Reject records that are not for dismissal-proceedings wages, so this calculator
            // cannot be applied to ordinary payroll.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(
                    ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        #endregion Metodos Públicos:

        #region Propiedades Protegidas:

        /// <summary>
        /// A reported common-contingencies value takes precedence, and the variation is then
        /// unused. Without reported bases, the artists regime calculation is used.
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
        /// A reported professional-contingencies value takes precedence over the regime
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
        /// Reported bases replace the calculated gross amount and contribution bases, which are
        /// only clamped to the monthly minimum and maximum. The return skips the base calculation.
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
            // Without reported bases, the regular artists calculation applies.
            base.CalcularImportesBaseDeCotizacion();
        }
        #endregion
    }
}
