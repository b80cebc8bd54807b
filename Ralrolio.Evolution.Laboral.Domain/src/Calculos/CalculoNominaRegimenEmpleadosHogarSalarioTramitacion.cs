/*
 * Computes contribution bases for household-employee payrolls whose record is flagged
 * IsSalariosTramitacion, on top of the parent household-employee calculation. The constructor
 * rejects records without that flag, and extra-pay calculation is switched off. When externally
 * supplied bases exist (HasBasesInformadas), BRDCC, BRDCP and CalcularImportesBaseDeCotizacion
 * take their figures from BasesInformadas. Otherwise each of them hands the work to the parent
 * class unchanged.
 */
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
    /// Servicio de calculo de nominas para el regimen de empleados hogar
    /// </summary>
    public class CalculoNominaRegimenEmpleadosHogarSalarioTramitacion : CalculoNominaRegimenEmpleadosHogar
    {
        /// <summary>
        /// Fixed at false for every instance, so any parent logic gated on this property is
        /// skipped.
        /// </summary>
        protected override bool AplicarCalculoPagasExtra
        {
            get { return false; }
        }

        protected internal CalculoNominaRegimenEmpleadosHogarSalarioTramitacion(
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
            // The check runs only after the parent constructor has finished with the same
            // arguments. A record without the flag therefore fails here, with a translated label
            // as the message.
            if (!ficha.IsSalariosTramitacion)
                throw new NoSePuedeCalcularNominaSalariosTramitacionException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXFichaNoSalariosTramitacion"));
        }

        /// <summary>
        /// With informed bases, the variacion argument is ignored and the same stored value is
        /// returned for every IT variation.
        /// </summary>
        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {           
            if (!HasBasesInformadas)                                            // Calcularemos las bases automaticamente       
                return base.BRDCC(variacion);
            
            return BasesInformadas.BRDCC;                                       // Usaremos las bases de cotizacion informadas                    
        }

        /// <summary>
        /// Same pattern as BRDCC, reading the BRDCP figure instead.
        /// </summary>
        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            if (!HasBasesInformadas)                                            // Calcularemos las bases automaticamente       
                return base.BRDCP(variacion);
            
            return BasesInformadas.BRDCP;                                       // Usaremos las bases de cotizacion informadas                    
        }

        /// <summary>
        /// The informed branch fills BC, BCC and BCP directly and never runs the parent's automatic
        /// calculation.
        /// </summary>
        protected override void CalcularImportesBaseDeCotizacion()
        {
            if (HasBasesInformadas)                                             // Se ha asignado un calculo externo de bases y cuotas
            {
                BC = BasesInformadas.ImporteBruto;                              // Clausula excluyente. No se realiza el resto del calculo
                BCC = BasesInformadas.BCC;

                // CC is normalised against the monthly common-contingency limits.
                BCCNormalizada = Normalizar(BCC, MinimoMesCalculadoCC, MaximoMesCalculadoCC);

                BCP = BasesInformadas.BCP;

                // The limits here are the professional-contingency monthly minimum and maximum.
                BCPNormalizada = Normalizar(BCP, MinimoMesCalculadoCP, MaximoMesCalculadoCP);

                // Unemployment, training and FOGASA bases all get the same BCPTrabajador value,
                // not BCPNormalizada.
                BaseDesempleoNormalizada = BCPTrabajador;
                BaseFormacionProfesionalNormalizada = BCPTrabajador;
                BaseFogasaNormalizada = BCPTrabajador;
            }
            else
            {
                // Without informed bases, every base field is left to the parent's automatic
                // calculation.
                base.CalcularImportesBaseDeCotizacion();                        // Calcularemos las bases automaticamente     
            }
        }
    }
}
