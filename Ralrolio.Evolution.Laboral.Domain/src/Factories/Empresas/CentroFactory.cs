/*
 * Builds work centres and the objects attached to them, with preset values. CreateMainCentro calls
 * CreateCentro and then sets the code and name. CreateCentro picks a Social Security configuration
 * by regime through CreateConfiguracionSeguridadSocial, assigns the regime to it, adds an IRPF
 * configuration from CreateConfiguracionIrpf and, when asked, adds a company agreement from
 * ConvenioFactory. The other methods return new entities, most of them bare and some with
 * collections or flags preset. The class keeps no state between calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Empresas
{
    public static class CentroFactory
    {
        /// <summary>
        /// Always builds the centre with an agreement (withConvenio is true), then sets the code to
        /// "0" and the name to "Centro Principal" after CreateCentro returns.
        /// </summary>
        public static Centro CreateMainCentro(IList<CondicionCalculoEmpresa> condicionesCalculo, Regimen general, Pais espanya, ConceptosPagasGarantias conceptoDos, PeriodoPresentacionIrpf trimestral, FormatoPresentacionIrpf telematica, AgenciaTributariaPresentacionIrpf agenciaTributariaPresentacionIrpf)
        {
            var result = CreateCentro(condicionesCalculo, true, general, espanya, conceptoDos, trimestral, telematica, agenciaTributariaPresentacionIrpf);
            result.Codigo = "0";
            result.Nombre = "Centro Principal";
            return result;
        }

        public static Centro CreateCentro(IList<CondicionCalculoEmpresa> condicionesCalculo, bool withConvenio, Regimen regimen, Pais espanya, ConceptosPagasGarantias conceptoDos, PeriodoPresentacionIrpf trimestral, FormatoPresentacionIrpf telematica, AgenciaTributariaPresentacionIrpf agenciaTributariaPresentacionIrpf)
        {
            // The configuration subtype is chosen from the regime first, so that the chain below
            // can attach it before the regime itself is assigned.
            var configuracionSeguridadSocial = CreateConfiguracionSeguridadSocial(regimen, espanya);

            var result = new Centro()
                .WithCondicionesCalculo(condicionesCalculo)
                .WithConfiguracionSeguridadSocial(configuracionSeguridadSocial);

            // Assigns the regime on the configuration attached just above, so the subtype and its
            // regime come from the same value; with a null regime the general configuration is
            // built and still receives the null.
            result.ConfiguracionSeguridadSocial.AssignRegimen(regimen);

            result.AssignConfiguracionIrpf(CreateConfiguracionIrpf(trimestral, telematica, agenciaTributariaPresentacionIrpf));

            // Without this branch the centre has no agreement; result is replaced with the value
            // AddConvenio returns, so that returned object is the one handed back.
            if (withConvenio)
            {
                result = result.AddConvenio(ConvenioFactory.CreateConvenio(conceptoDos));
            }
            // Every centre from this method gets the standard payslip type, whatever the regime.
            result.TipoReciboNomina = TipoReciboNominaEnum.ReciboEstandar;
            return result;
        }

        public static Representante CreateRepresentante()
        {
            // Stamps the representative's start with the current UTC time; to set a different date
            // or null, call the overload instead.
            return CreateRepresentante(DateTime.UtcNow);
        }

        public static PlanPensionEmpresa CreatePlanPensionEmpresa()
        {
            return new PlanPensionEmpresa();
        }

        public static PlanPensionTrabajador CreatePlanPensionTrabajador()
        {
            return new PlanPensionTrabajador();
        }

        public static ConceptoSalarialPlanPension CreateConceptoPlanPension()
        {
            return new ConceptoSalarialPlanPension();
        }

        /// <summary>
        /// Accepts null and stores it as the start date unchanged.
        /// </summary>
        public static Representante CreateRepresentante(DateTime? desde)
        {
            return new Representante { Desde = desde };
        }

        /// <summary>
        /// Delegates to the shared CuentaBancoFactory, so bank accounts for centres are built in
        /// the same way as elsewhere.
        /// </summary>
        public static CuentaBanco CreateCuentaBanco()
        {
            return CuentaBancoFactory.CreateCuentaBanco();
        }

        public static DatosCalendario CreateDatosCalendario()
        {
            // Preset calendar: HorasTrabajo 8, DiasTrabajo 5, DiasVacaciones 30 and a fixed
            // Coeficiente of 1.3636. The vacation deadline uses the year of the local clock, so a
            // call made on any day of a year yields 31 December of that year.
            var result = new DatosCalendario
                             {
                                 HorasTrabajo = 8
                                 ,
                                 DiasTrabajo = 5
                                 ,
                                 DiasVacaciones = 30
                                 ,
                                 Coeficiente = 1.3636m,
                                 FechaTopeDisfruteVacaciones = new DateTime(DateTime.Now.Year, 12, 31)
                             };
            return result;
        }

        // Crédito de formación continua
        public static CreditoFormacionContinua CreateCreditoFormacionContinua()
        {
            return new CreditoFormacionContinua();
        }

        public static Variacion CreateVariacion()
        {
            return new Variacion();
        }

        /// <summary>
        /// Returns a condition with no condition type linked; the overload below links one.
        /// </summary>
        public static CondicionCalculoEmpresa CreateCondicionCalculoEmpresa()
        {
            return new CondicionCalculoEmpresa();
        }

        public static CuentaCotizacion CreateCuentaCotizacion()
        {
            return new CuentaCotizacion();
        }

        /// <summary>
        /// Chooses the configuration subtype from the regime. General and EmpleadosHogar share the
        /// general subtype, Artistas and Taurinos share one, and Agrario and Mar each get their
        /// own. A null regime, or any value not listed in the switch, falls through to the general
        /// configuration.
        /// </summary>
        private static ConfiguracionSeguridadSocial CreateConfiguracionSeguridadSocial(Regimen regimen, Pais espanya)
        {

            if (regimen != null)
            {
                // Control de inicializacion de los objetos
                switch (regimen.Value)
                {
                    case RegimenEnum.General:
                    case RegimenEnum.EmpleadosHogar:
                        return CreateConfiguracionSeguridadSocialGeneral(espanya);
                    case RegimenEnum.Agrario:
                        return CreateConfiguracionSeguridadSocialAgrario(espanya);
                    case RegimenEnum.Artistas:
                    case RegimenEnum.Taurinos:
                        return CreateConfiguracionSeguridadSocialArtistasTaurinos(espanya);
                    case RegimenEnum.Mar:
                        return CreateConfiguracionSeguridadSocialMar(espanya);
                }
            }
            return CreateConfiguracionSeguridadSocialGeneral(espanya);
        }

        #region Configuración de la seguridad social
        public static ConfiguracionSeguridadSocialGeneral CreateConfiguracionSeguridadSocialGeneral(Pais espanya)
        {
            var result = new ConfiguracionSeguridadSocialGeneral();
            result.AssignPais(espanya);

            // Los valores por defecto a TRUE son para mantener los valores del ss de la BBDD NUEVOS ACTIVIDAD
            result.IncluirPlanRed = true;
            result.ImprimirTc2Tc1 = true;
            result.AfiliacionTrabajadores = true;
            result.DocumentosInss = true;
            
            return result;
        }

        public static ConfiguracionSeguridadSocialAgrario CreateConfiguracionSeguridadSocialAgrario(Pais espanya)
        {
            var result = new ConfiguracionSeguridadSocialAgrario();
            // A fresh domicile for the agricultural holding is attached before the country, so
            // every agrarian configuration built here has one.
            result.AssignDomicilioExplotacionAgraria(Evolution.Domain.Factories.Empresas.DomicilioFactory.CreateDomicilio());
            result.AssignPais(espanya);
            return result;
        }

        public static ConfiguracionSeguridadSocialTaurinosArtistas CreateConfiguracionSeguridadSocialArtistasTaurinos(Pais espanya)
        {
            var result = new ConfiguracionSeguridadSocialTaurinosArtistas();
            result.AssignPais(espanya);
            return result;
        }

        public static ConfiguracionSeguridadSocialMar CreateConfiguracionSeguridadSocialMar(Pais espanya)
        {
            var result = new ConfiguracionSeguridadSocialMar();
            result.AssignPais(espanya);
            return result;
        }

        public static TipoEmpresario CreateTipoEmpresario()
        {
            return new TipoEmpresario();
        }

        public static FormaPago CreateFormaPago()
        {
            return new FormaPago();
        }

        public static TipoCondicionCalculoEmpresa CreateCondicionCalculo()
        {
            return new TipoCondicionCalculoEmpresa();
        }

        /// <summary>
        /// Unlike the parameterless overload, this links the given condition type through
        /// AssignCondicionCalculo before returning.
        /// </summary>
        public static CondicionCalculoEmpresa CreateCondicionCalculoEmpresa(TipoCondicionCalculoEmpresa tipoCondicion)
        {
            var result = new CondicionCalculoEmpresa();
            result.AssignCondicionCalculo(tipoCondicion);
            return result;
        }
        #endregion

        #region Configuracion Irpf
        public static ConfiguracionIrpf CreateConfiguracionIrpf(PeriodoPresentacionIrpf trimestral, FormatoPresentacionIrpf telematica, AgenciaTributariaPresentacionIrpf agenciaTributariaPresentacionIrpf)
        {
            // Attaches the three IRPF values through the fluent chain: period first, then format,
            // then tax agency.
            var res = new ConfiguracionIrpf()
            .AssignPeriodoPresentacionIrpf(trimestral)
            .AssignFormatoPresentacionIrpf(telematica)
            .AssignAgenciaTributariaPresentacion(agenciaTributariaPresentacionIrpf)
            ;
            // Automatic calculation is switched on for every configuration built here.
            res.CalculoAutomatico = true;

            return res;
        }
        #endregion

        public static Contrato CreateContrato()
        {
            // The clauses start as an empty ObservableCollection, so items added later raise
            // collection-change notifications.
            return new Contrato()
            {
                 Clausulas = new ObservableCollection<ClausulaAsignadaContrato>()
            };
        }

        public static ContratoCentro CreateContratoCentro()
        {
            // Centre contracts follow the same pattern: ClausulasAsociadas starts empty and
            // observable.
            return new ContratoCentro()
            {
                ClausulasAsociadas = new ObservableCollection<ClausulaContratoCentro>()
            };
        }

        public static IncidenciaImportacionIT CreateIncidenciaImportacionIT()
        {
            return new IncidenciaImportacionIT();
        }

        public static IncidenciaImportacionDiaYHora CreateIncidenciaImportacionDiaYHora()
        {
            return new IncidenciaImportacionDiaYHora();
        }
    }
}
