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
    /// Servicio de calculo de nominas para el regimen de empleados hogar a tiempo parcial
    /// </summary>
    public class CalculoNominaRegimenEmpleadosHogarTParcialSalarioTramitacion : CalculoNominaRegimenEmpleadosHogarTParcial
    {
        /// <summary>
        /// Extra payments are never computed for this part-time variant, because wages owed during
        /// a dismissal dispute exclude them.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra
        {
            get { return false; }
        }

        protected internal CalculoNominaRegimenEmpleadosHogarTParcialSalarioTramitacion(
            CommonCotizacion porcentajeCotizacion, 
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
            // A record not flagged as wages during a dismissal dispute is rejected here, so an
            // instance of this class always works on such a record.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        /// <summary>
        /// When bases are informed the supplied value replaces whatever the part-time base
        /// calculation would give.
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
        /// Informed bases short-circuit the part-time base calculation; only the fields set in this
        /// branch are filled.
        /// </summary>
        protected override void CalcularImportesBaseDeCotizacion()
        {
            if (HasBasesInformadas)                                             // Se ha asignado un calculo externo de bases y cuotas
            {
                BC = BasesInformadas.ImporteBruto;                              // Clausula excluyente. No se realiza el resto del calculo
                BCC = BasesInformadas.BCC;

                BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);

                BCP = BasesInformadas.BCP;

                // The minimum and the maximum both come from the professional-contingency
                // limits.
                BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);

                // These three bases mirror the worker's professional-contingency base rather than
                // the normalised figure.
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
