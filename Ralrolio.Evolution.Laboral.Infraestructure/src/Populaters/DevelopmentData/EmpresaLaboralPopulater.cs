/*
 * Seeds development data for the labour module. When the container has the labour services
 * registered and the database holds an Empresa, it builds a labour company for the first Empresa
 * found. That company gets one agreement, a contribution account, a CNAE line, a bank account,
 * three departments and up to three work calendars. It then adds seven sample workers and
 * calculates sample payslips for them. Populate drives the flow and calls CrearTrabajadores, which
 * calls GenerarNominasDeEjemplo, so all of it runs in one pass. The regime found in Populate is
 * kept in a field and read when each worker's affiliation data is built, so worker creation must
 * follow Populate's lookup.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data.Initializers;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Unity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters.DevelopmentData
{
    /// <summary>
    /// Implements IPopulater and keeps one piece of state across its private steps, the chosen
    /// regime, which carries a value from Populate into the worker creation it triggers.
    /// </summary>
    public class EmpresaLaboralPopulater : IPopulater
    {
        /// <summary>
        /// Regime with value General and Social Security code "0111", looked up in Populate. It is
        /// null when no row matches, and that null then goes into every worker's affiliation data.
        /// </summary>
        private Regimen regimenElegido;

        /// <summary>
        /// Only the first Empresa by query order is considered. The method returns after the
        /// initial save without adding anything in three cases: the labour services are not
        /// registered, there is no Empresa, or that Empresa already has an EmpresaLaboral.
        /// </summary>
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            // Saves what earlier populaters left pending first. EF queries such as the Empresa
            // list below read the database, so entities only added to the context would not be
            // found.
            context.SaveChanges();

            IList<Empresa> empresaList = context.Set<Empresa>().ToList();

            // En la factoría BaseLaboralPopulater, se han registrado los servicios de negocio necesarios.
            // Se comprueba si está registrado el servicio de empresa laboral antes de resolver el resto de servicios de negocio, 
            // para no penalizar el rendimiento si el contexto no requiere registrar los servicios de negocio laborales.
            if (!ContainerBootstrapper.IsRegistered<IEmpresaLaboralService>()) return;

            // Resolved only after the guard. The agreement and salary-concept services are handed
            // to CreateConvenio.
            IConvenioService convenioService = ContainerBootstrapper.Resolve<IConvenioService>();
            IConceptosSalarialesService conceptosSalarialesService = ContainerBootstrapper.Resolve<IConceptosSalarialesService>();
            ICodigoCNAEService codigoCnaeService = ContainerBootstrapper.Resolve<ICodigoCNAEService>();

            // Only create Empresas Laboral from Empresas existents.
            Empresa empresaBase = empresaList.FirstOrDefault();
            if (empresaBase != null)
            {
                // Checks the database, not the context, for a labour company on this Empresa, so
                // data seeded in an earlier run is enough to skip all the creation below.
                if (!context.Set<EmpresaLaboral>().Any(x => x.Empresa.Id == empresaBase.Id))
                {
                    // Stored in the field rather than a local because CrearTrabajadores reads it
                    // again for each worker's affiliation.
                    regimenElegido = context.Set<Regimen>().Where(x => x.Value == RegimenEnum.General && x.CodigoSeguridadSocial == "0111").FirstOrDefault();
                    // Each master lookup uses FirstOrDefault, so a missing row is passed on as
                    // null rather than failing here. The calculation conditions come one per
                    // condition type in the database.
                    var newEmpresaLaboral = Domain.Factories.Empresas.EmpresaLaboralFactory.CreateEmpresa(empresaBase,
                        GetNewListCondicionCalculoEmpresas(context),
                        regimenElegido,
                        context.Set<PeriodoPresentacionIrpf>().Where(x => x.Value == EPeriodoPresentacionIrpf.DeclaracionTrimestral).FirstOrDefault(),
                        context.Set<FormatoPresentacionIrpf>().Where(x => x.Value == EFormatoPresentacionIrpf.Telematica).FirstOrDefault(),
                        context.Set<AgenciaTributariaPresentacionIrpf>().Where(x => x.Value == EAgenciaTributariaPresentacionIrpf.AEAT).FirstOrDefault(),
                        context.Set<Pais>().Where(x => x.Codigo == 724).FirstOrDefault(),
                        context.Set<ConceptosPagasGarantias>().Where(x => x.Codigo == 2).FirstOrDefault());

                    // Empties the main centre of any agreement the factory put there before the
                    // new one is added. The first agreement CrearFichaDeEjemplo later reads from
                    // this centre is then the one built here, and its extra pays are the ones
                    // copied to every record.
                    newEmpresaLaboral.MainCentro.Convenios.Clear();
                    ConvenioEmpresa empresaConvenio = this.CreateConvenio(convenioService, conceptosSalarialesService, newEmpresaLaboral, context);
                    newEmpresaLaboral.MainCentro.AddConvenio(empresaConvenio);

                    // A fresh list replaces whatever the factory set, leaving one general
                    // contribution account whose code is stored without hyphens.
                    newEmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion = new List<CuentaCotizacion>();
                    CuentaCotizacion cuentaCotizacion = new CuentaCotizacion();
                    cuentaCotizacion.Tipo = TipoCuentaCotizacionEnum.General;
                    cuentaCotizacion.Codigo = "01000000128"; // sin guiones
                    cuentaCotizacion.FechaDesde = new DateTime(2000, 01, 01);
                    newEmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion.Add(cuentaCotizacion);

                    // The newest CNAE code: its lines carry the current year's tariff (the 2026
                    // rates live under CNAE 2025 only, see EliminarPorcentajeCNAEUpdater).
                    var codigoCNAE = context.Set<CodigoCNAE>().OrderByDescending(x => x.Anyo).FirstOrDefault();
                    // The CNAE line is added only when that code has at least one line.
                    // Otherwise the centre keeps no CNAE.
                    if (codigoCNAE != null && codigoCNAE.LineasCodigoCnae != null && codigoCNAE.LineasCodigoCnae.Count > 0)
                    {
                        // Only the first line of that code is attached, whatever else the code
                        // holds.
                        newEmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.CodigosCnae.Add(codigoCNAE.LineasCodigoCnae.FirstOrDefault());
                    }

                    // The bank is looked up by Id 7, and null reaches the factory if it is absent.
                    // The account carries fixed sample BIC, IBAN and account numbers.
                    var cuentaCorriente = CuentaBancoFactory.CreateCuentaBanco(1, context.Set<Banco>().Where(b => b.Id == 7).FirstOrDefault(), "ALLFESMMXXX", "ES3100112038293000542154", "00112038293000542154", TipoCuentaBanco.CuentaCorriente);
                    newEmpresaLaboral.MainCentro.CuentasBanco.Add(cuentaCorriente);

                    // CrearTrabajadores searches for the codes VEN, COM and INF when assigning
                    // each worker's department. A renamed code here leaves that worker's
                    // association with a null department.
                    newEmpresaLaboral.MainCentro.Departamentos.Add(DepartamentoFactory.CreateDepartamento("VEN", "Ventas", empresaBase));
                    newEmpresaLaboral.MainCentro.Departamentos.Add(DepartamentoFactory.CreateDepartamento("COM", "Compras", empresaBase));
                    newEmpresaLaboral.MainCentro.Departamentos.Add(DepartamentoFactory.CreateDepartamento("INF", "Informática", empresaBase));

                    // Calendario laboral 
                    var datosCalendario = CentroFactory.CreateDatosCalendario();
                    // Calendars are looked up by year and code "M"; a year the seed holds no
                    // calendar for gets no line (the worker screen reads each line's calendar).
                    var calendario = context.Set<Calendario>().Where(cal => cal.Anyo == DateTime.Now.Year - 1 && cal.Codigo.Equals("M")).FirstOrDefault();
                    datosCalendario = datosCalendario.WithCalendario(calendario);
                    datosCalendario.Ejercicio = DateTime.Now.Year - 1;
                    // The line is built even when no calendar matches, but it is added to the
                    // centre only when one does.
                    if (calendario != null) newEmpresaLaboral.MainCentro.DatosCalendarios.Add(datosCalendario);

                    // A new line object is created for each year, so the line already added to the
                    // centre is not changed by the assignments that follow.
                    datosCalendario = CentroFactory.CreateDatosCalendario();
                    calendario = context.Set<Calendario>().Where(cal => cal.Anyo == DateTime.Now.Year && cal.Codigo.Equals("M")).FirstOrDefault();
                    datosCalendario = datosCalendario.WithCalendario(calendario);
                    datosCalendario.Ejercicio = DateTime.Now.Year;
                    if (calendario != null) newEmpresaLaboral.MainCentro.DatosCalendarios.Add(datosCalendario);

                    // 2021, the last year the automatic IRPF rules cover, whose calendar is seeded: a 2021
                    // payslip with the automatic rate finds its year's line (no screen adds a past year's).
                    datosCalendario = CentroFactory.CreateDatosCalendario();
                    calendario = context.Set<Calendario>().Where(cal => cal.Anyo == 2021 && cal.Codigo.Equals("M")).FirstOrDefault();
                    datosCalendario = datosCalendario.WithCalendario(calendario);
                    datosCalendario.Ejercicio = 2021;
                    if (calendario != null) newEmpresaLaboral.MainCentro.DatosCalendarios.Add(datosCalendario);

                    // Adds the whole company graph to the context. Nothing is written until the
                    // first SaveChanges in CrearTrabajadores, which stores the company together
                    // with the workers that point at it.
                    context.Set<EmpresaLaboral>().Add(newEmpresaLaboral);

                    // Passes the in-memory entity, not a reloaded one, so the workers can
                    // reference its centre and departments before any of it is saved.
                    CrearTrabajadores(context, newEmpresaLaboral);
                }
            }
        }

        /// <summary>
        /// Builds one calculation condition per TipoCondicionCalculoEmpresa row, in query order. An
        /// empty table yields an empty list, which is still passed to the company factory.
        /// </summary>
        private IList<CondicionCalculoEmpresa> GetNewListCondicionCalculoEmpresas(DbContext context)
        {
            IList<CondicionCalculoEmpresa> condicionCalculoEmpresas = new List<CondicionCalculoEmpresa>();
            List<TipoCondicionCalculoEmpresa> tipoCondicionCalculoEmpresaList = context.Set<TipoCondicionCalculoEmpresa>().ToList();
            foreach (TipoCondicionCalculoEmpresa tipoCondicionCalculo in tipoCondicionCalculoEmpresaList)
            {
                var condicionCalculoCentro = CentroFactory.CreateCondicionCalculoEmpresa();
                condicionCalculoCentro.AssignCondicionCalculo(tipoCondicionCalculo);
                condicionCalculoEmpresas.Add(condicionCalculoCentro);
            }

            return condicionCalculoEmpresas;
        }

        /// <summary>
        /// Creates seven workers on one pattern. Each has fixed personal data, a record from
        /// CrearFichaDeEjemplo with one transfer line, start and seniority dates, a tariff,
        /// affiliation data from the stored regime and a single department at full participation.
        /// It then saves, copies agreement extra pays onto each record, saves again and generates
        /// payslips.
        /// </summary>
        private void CrearTrabajadores(DbContext context, EmpresaLaboral empresaLaboral)
        {
            // Amount of the single bank transfer line every sample record receives.
            int importeTransferencia = 100;

            // Key "A" is looked up once here for all seven workers. CrearFichaDeEjemplo does its
            // own lookup for the records.
            var clavePercepcion = context.Set<ClavePercepcionIrpf>().Where(x => x.Codigo == "A").FirstOrDefault();

            // TRABAJADOR 001
            var trabajador = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajador.Empresa = empresaLaboral;
            // WorksAtEmpresa returns the worker used from here on, so its result is assigned back
            // rather than discarded.
            trabajador = trabajador.WorksAtEmpresa(1);
            trabajador.CodigoTrabajador = "001";
            trabajador.Nombre = "Jorge";
            trabajador.Apellido = "Díaz";
            trabajador.SegundoApellido = "Hernández";
            trabajador.NifCif = "9975412J";
            trabajador.NAF = "280511123609";
            trabajador.NombreTc2 = "DÍHEJ";
            // Every worker takes the first document type in the table, whichever row that is, and
            // Pais Id 61 as nationality, null if absent.
            trabajador.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajador.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajador.FechaNacimiento = new DateTime(1978, 12, 25);

            // The record already carries the main centre, its agreement, the lowest-Id contract
            // and the default salary and seniority data. The lines below override its start date
            // and tariff.
            Ficha fichaTrabajadorMariana = CrearFichaDeEjemplo(context, empresaLaboral);
            // se crean parámetros de pago
            DatosCCCPago datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES79.0049.0001.5321.1003.3332";
            datosCCCPago.CodigoSwift = "BSCHESMMXXX";
            datosCCCPago.Importe = importeTransferencia;
            // One transfer line per record, for importeTransferencia.
            fichaTrabajadorMariana.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            // Si el primer trabajador se crea la ficha con alguna antigüedad.
            fichaTrabajadorMariana.DatosContrato.FechaAlta = DateTime.Now.AddDays(-1037);
            // Seniority is dated from the start, so this worker starts 1037 days before the run,
            // about two years and ten months, the longest span together with worker 004.
            fichaTrabajadorMariana.DatosContrato.FechaAntiguedad = fichaTrabajadorMariana.DatosContrato.FechaAlta;
            // Overrides the tariff 1 that CrearFichaDeEjemplo set. Workers 001 and 003 keep 1, and
            // the other five use 2.
            fichaTrabajadorMariana.DatosContrato.Tarifa = 1;
            // The regime field was filled in Populate before this method was called. A null regime
            // flows into every affiliation built here.
            fichaTrabajadorMariana.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            DepartamentoAsociado departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            // Looks the department up by code among those Populate added to the main centre. A
            // participation of 100 places the whole worker in it.
            departamento.Departamento = trabajador.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("VEN")).FirstOrDefault();
            fichaTrabajadorMariana.Departamentos.Add(departamento);

            trabajador.Fichas.Add(fichaTrabajadorMariana);

            context.Set<Trabajador>().Add(trabajador);

            // TRABAJADOR 002
            var trabajadorJorge = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajadorJorge.Empresa = empresaLaboral;
            trabajadorJorge = trabajadorJorge.WorksAtEmpresa(1);
            trabajadorJorge.CodigoTrabajador = "002";
            trabajadorJorge.Nombre = "Mariana";
            trabajadorJorge.Apellido = "Castañeda";
            trabajadorJorge.SegundoApellido = "Dos Barrios";
            trabajadorJorge.NifCif = "3221456F";
            trabajadorJorge.NAF = "280065411235";
            trabajadorJorge.NombreTc2 = "CADOM";
            trabajadorJorge.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajadorJorge.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajadorJorge.FechaNacimiento = new DateTime(1980, 7, 15);

            Ficha fichaTrabajadorJorge = CrearFichaDeEjemplo(context, empresaLaboral);
            // se crean parámetros de pago
            datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES43.0182.2329.9800.1000.0883";
            datosCCCPago.CodigoSwift = "BBVAESMMXXX";
            datosCCCPago.Importe = importeTransferencia;
            fichaTrabajadorJorge.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            // Starts on the first day of the current month one year back. A run on any day of
            // March, for instance, gives the first of March of the previous year.
            fichaTrabajadorJorge.DatosContrato.FechaAlta = new DateTime(DateTime.Now.Year - 1, DateTime.Now.Month, 1);
            fichaTrabajadorJorge.DatosContrato.FechaAntiguedad = fichaTrabajadorJorge.DatosContrato.FechaAlta;
            fichaTrabajadorJorge.DatosContrato.Tarifa = 2;
            fichaTrabajadorJorge.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            departamento.Departamento = trabajadorJorge.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("VEN")).FirstOrDefault();
            fichaTrabajadorJorge.Departamentos.Add(departamento);

            trabajadorJorge.Fichas.Add(fichaTrabajadorJorge);

            context.Set<Trabajador>().Add(trabajadorJorge);

            // TRABAJADOR 003
            var trabajadorIsidro = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajadorIsidro.Empresa = empresaLaboral;
            trabajadorIsidro = trabajadorIsidro.WorksAtEmpresa(1);
            trabajadorIsidro.CodigoTrabajador = "003";
            trabajadorIsidro.Nombre = "Máximo";
            trabajadorIsidro.Apellido = "Décimo";
            trabajadorIsidro.SegundoApellido = "Meridio";
            trabajadorIsidro.NifCif = "63554454A";
            trabajadorIsidro.NAF = "280965478578";
            trabajadorIsidro.NombreTc2 = "DÉMEM";
            trabajadorIsidro.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajadorIsidro.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajadorIsidro.FechaNacimiento = new DateTime(1984, 1, 18);

            Ficha fichaTrabajadorIsidro = CrearFichaDeEjemplo(context, empresaLaboral);
            // se crean parámetros de pago
            datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES68.2038.0603.2160.0510.7867";
            datosCCCPago.CodigoSwift = "CAHMESMMXXX";
            datosCCCPago.Importe = importeTransferencia;
            fichaTrabajadorIsidro.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            // 937 days before the run, roughly two years and seven months.
            fichaTrabajadorIsidro.DatosContrato.FechaAlta = DateTime.Now.AddDays(-937);
            fichaTrabajadorIsidro.DatosContrato.FechaAntiguedad = fichaTrabajadorIsidro.DatosContrato.FechaAlta;
            fichaTrabajadorIsidro.DatosContrato.Tarifa = 1;
            fichaTrabajadorIsidro.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            departamento.Departamento = trabajadorIsidro.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("INF")).FirstOrDefault();
            fichaTrabajadorIsidro.Departamentos.Add(departamento);

            trabajadorIsidro.Fichas.Add(fichaTrabajadorIsidro);

            context.Set<Trabajador>().Add(trabajadorIsidro);

            // TRABAJADOR 004
            var trabajadorSelina = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajadorSelina.Empresa = empresaLaboral;
            trabajadorSelina = trabajadorSelina.WorksAtEmpresa(1);
            trabajadorSelina.CodigoTrabajador = "004";
            trabajadorSelina.Nombre = "Selina";
            trabajadorSelina.Apellido = "Kyle";
            trabajadorSelina.NifCif = "54123362S";
            trabajadorSelina.NAF = "280741125359";
            trabajadorSelina.NombreTc2 = "KY  S";
            trabajadorSelina.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajadorSelina.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajadorSelina.FechaNacimiento = new DateTime(1987, 3, 30);

            Ficha fichaTrabajadorSelina = CrearFichaDeEjemplo(context, empresaLaboral);

            datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES88.0075.0125.4406.0020.0041"; ;
            datosCCCPago.CodigoSwift = "POPUESMMXXX";
            datosCCCPago.Importe = importeTransferencia;
            fichaTrabajadorSelina.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            fichaTrabajadorSelina.DatosContrato.FechaAlta = DateTime.Now.AddDays(-1037);
            fichaTrabajadorSelina.DatosContrato.FechaAntiguedad = fichaTrabajadorSelina.DatosContrato.FechaAlta;
            fichaTrabajadorSelina.DatosContrato.Tarifa = 2;
            fichaTrabajadorSelina.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            departamento.Departamento = trabajadorSelina.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("COM")).FirstOrDefault();
            fichaTrabajadorSelina.Departamentos.Add(departamento);

            trabajadorSelina.Fichas.Add(fichaTrabajadorSelina);

            context.Set<Trabajador>().Add(trabajadorSelina);

            // TRABAJADOR 005
            var trabajadorPippiHippiHippiPippi = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajadorPippiHippiHippiPippi.Empresa = empresaLaboral;
            trabajadorPippiHippiHippiPippi = trabajadorPippiHippiHippiPippi.WorksAtEmpresa(1);
            trabajadorPippiHippiHippiPippi.CodigoTrabajador = "005";
            trabajadorPippiHippiHippiPippi.Nombre = "Iker";
            trabajadorPippiHippiHippiPippi.Apellido = "Arnau";
            trabajadorPippiHippiHippiPippi.SegundoApellido = "García";
            trabajadorPippiHippiHippiPippi.NifCif = "52114896R";
            trabajadorPippiHippiHippiPippi.NAF = "280006696125";
            trabajadorPippiHippiHippiPippi.NombreTc2 = "ARGAI";
            trabajadorPippiHippiHippiPippi.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajadorPippiHippiHippiPippi.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajadorPippiHippiHippiPippi.FechaNacimiento = new DateTime(1981, 4, 12);

            Ficha fichaTrabajadorPippiHippiHippiPippi = CrearFichaDeEjemplo(context, empresaLaboral);

            datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES98.3035.0058.3905.8070.4714";
            datosCCCPago.CodigoSwift = "CLPEES2MXXX";
            datosCCCPago.Importe = importeTransferencia;
            fichaTrabajadorPippiHippiHippiPippi.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            // 737 days before the run, just over two years.
            fichaTrabajadorPippiHippiHippiPippi.DatosContrato.FechaAlta = DateTime.Now.AddDays(-737);
            fichaTrabajadorPippiHippiHippiPippi.DatosContrato.FechaAntiguedad = fichaTrabajadorPippiHippiHippiPippi.DatosContrato.FechaAlta;
            // The end of the contract is set to the moment of seeding. Of the seven, this is the
            // only worker given a FechaBaja here.
            fichaTrabajadorPippiHippiHippiPippi.DatosContrato.FechaBaja = DateTime.Now;
            fichaTrabajadorPippiHippiHippiPippi.DatosContrato.Tarifa = 2;
            fichaTrabajadorPippiHippiHippiPippi.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            departamento.Departamento = trabajadorPippiHippiHippiPippi.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("COM")).FirstOrDefault();
            fichaTrabajadorPippiHippiHippiPippi.Departamentos.Add(departamento);

            trabajadorPippiHippiHippiPippi.Fichas.Add(fichaTrabajadorPippiHippiHippiPippi);

            context.Set<Trabajador>().Add(trabajadorPippiHippiHippiPippi);

            // TRABAJADOR 006
            var trabajadorWalleySterling = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajadorWalleySterling.Empresa = empresaLaboral;
            trabajadorWalleySterling = trabajadorWalleySterling.WorksAtEmpresa(1);
            trabajadorWalleySterling.CodigoTrabajador = "006";
            trabajadorWalleySterling.Nombre = "Ana";
            trabajadorWalleySterling.Apellido = "Orellana";
            trabajadorWalleySterling.SegundoApellido = "Panenka";
            trabajadorWalleySterling.NifCif = "45669632G";
            trabajadorWalleySterling.NAF = "280745123274";
            trabajadorWalleySterling.NombreTc2 = "ORPAA";
            trabajadorWalleySterling.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajadorWalleySterling.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajadorWalleySterling.FechaNacimiento = new DateTime(1987, 3, 30);

            Ficha fichaTrabajadorWalleySterling = CrearFichaDeEjemplo(context, empresaLaboral);

            datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES15.2038.4503.6160.0006.1861";
            datosCCCPago.CodigoSwift = "CAHMESMMXXX";
            datosCCCPago.Importe = importeTransferencia;
            fichaTrabajadorWalleySterling.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            // Starts at the moment of seeding, so this worker has no seniority and begins within
            // the current month.
            fichaTrabajadorWalleySterling.DatosContrato.FechaAlta = DateTime.Now;
            fichaTrabajadorWalleySterling.DatosContrato.FechaAntiguedad = fichaTrabajadorWalleySterling.DatosContrato.FechaAlta;
            fichaTrabajadorWalleySterling.DatosContrato.Tarifa = 2;
            fichaTrabajadorWalleySterling.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            departamento.Departamento = trabajadorWalleySterling.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("INF")).FirstOrDefault();
            fichaTrabajadorWalleySterling.Departamentos.Add(departamento);

            trabajadorWalleySterling.Fichas.Add(fichaTrabajadorWalleySterling);

            context.Set<Trabajador>().Add(trabajadorWalleySterling);

            // TRABAJADOR 007
            var trabajadorHansChristian = TrabajadorFactory.CreateTrabajador(1, new List<CondicionCalculoTrabajador>(), clavePercepcion, true);
            trabajadorHansChristian.Empresa = empresaLaboral;
            trabajadorHansChristian = trabajadorHansChristian.WorksAtEmpresa(1);
            trabajadorHansChristian.CodigoTrabajador = "007";
            trabajadorHansChristian.Nombre = "Hans Christian";
            trabajadorHansChristian.Apellido = "Andersen";
            trabajadorHansChristian.NifCif = "53447703G";
            trabajadorHansChristian.NAF = "280745123274";
            trabajadorHansChristian.NombreTc2 = "AN  H";
            trabajadorHansChristian.TipoDocumento = context.Set<TipoDocumentoNif>().FirstOrDefault();
            trabajadorHansChristian.Nacionalidad = context.Set<Pais>().Where(p => p.Id == 61).FirstOrDefault();
            trabajadorHansChristian.FechaNacimiento = new DateTime(1979, 12, 03);

            Ficha fichaTrabajadorHansChristian = CrearFichaDeEjemplo(context, empresaLaboral);

            datosCCCPago = TrabajadorFactory.CreateDatosCuentaPago();
            datosCCCPago.CodigoIban = "ES97.0049.1821.0724.1055.2888";
            datosCCCPago.CodigoSwift = "BSCHESMMXXX";
            datosCCCPago.Importe = importeTransferencia;
            fichaTrabajadorHansChristian.DatosParametros.FormasPago.DatosCCCPago.Add(datosCCCPago);

            // Six calendar months back. AddMonths clamps the day, so a run on the 31st lands on
            // the last day of a shorter target month.
            fichaTrabajadorHansChristian.DatosContrato.FechaAlta = DateTime.Now.AddMonths(-6);
            fichaTrabajadorHansChristian.DatosContrato.FechaAntiguedad = fichaTrabajadorHansChristian.DatosContrato.FechaAlta;
            fichaTrabajadorHansChristian.DatosContrato.Tarifa = 2;
            fichaTrabajadorHansChristian.DatosContrato.DatosContratoAfiliacion = TrabajadorFactory.CreateDatosAfiliacion(regimenElegido);
            departamento = DepartamentoFactory.CreateDepartamentoAsociado();
            departamento.Participacion = 100;
            departamento.Departamento = trabajadorHansChristian.Empresa.MainCentro.Departamentos.Where(d => d.Codigo.Equals("VEN")).FirstOrDefault();
            fichaTrabajadorHansChristian.Departamentos.Add(departamento);

            trabajadorHansChristian.Fichas.Add(fichaTrabajadorHansChristian);

            context.Set<Trabajador>().Add(trabajadorHansChristian);

            // guarda los trabajadores creados
            context.SaveChanges();

            // Each sample record takes its agreement's extra pays, as the worker screen copies them
            // on choosing the agreement (saved first: a new extra pay can't be assigned).
            foreach (var ficha in context.Set<Trabajador>().Local.Where(t => t.Empresa == empresaLaboral).SelectMany(t => t.Fichas))
            {
                // Local enumerates only entities tracked in memory, and the filter compares by
                // reference to this run's company, so only the workers just added are visited.
                // Each record copies every extra pay of the agreement set in CrearFichaDeEjemplo.
                foreach (var pagaDelConvenio in ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra)
                    ficha.AddPagaExtra(TrabajadorFactory.CreatePagaExtra(pagaDelConvenio));
            }
            // Saves the copied extra pays before the payslip calculation starts.
            context.SaveChanges();

            GenerarNominasDeEjemplo(context);
        }

        /// <summary>
        /// Calculates payslips for all twelve months of the previous year, then for each month of
        /// the current year up to and including the current one. Every call passes the same flags.
        /// </summary>
        private void GenerarNominasDeEjemplo(DbContext context)
        {
            // Only Id is set on each DTO, and the ids are the fixed values 1 to 7 rather than
            // values read from the saved workers.
            List<TrabajadorListadoDto> trabajadoresSeleccionados = new List<TrabajadorListadoDto>()
            {
                new TrabajadorListadoDto() { Id=1},
                new TrabajadorListadoDto() { Id=2},
                new TrabajadorListadoDto() { Id=3},
                new TrabajadorListadoDto() { Id=4},
                new TrabajadorListadoDto() { Id=5},
                new TrabajadorListadoDto() { Id=6},
                new TrabajadorListadoDto() { Id=7}
            };

            // Resolved from the container directly. Every CalcularNominas call below goes through
            // this one instance.
            INominasService nominasService = ContainerBootstrapper.Container.Resolve<INominasService>();

            int anyoActual = DateTime.Now.Year - 1;
            var mesActual = 1;

            // Bucle para crear nóminas de periodos enteros del año pasado
            for (; mesActual <= 12; mesActual++)
            {
                var fEnt = new DateTime(anyoActual, mesActual, 1);
                // The period ends at 23:59:59 on the month's last day, which DaysInMonth gives per
                // year. February ends on the 28th, or the 29th in a leap year.
                var fFin = new DateTime(anyoActual, mesActual, DateTime.DaysInMonth(anyoActual, mesActual), 23, 59, 59);

                nominasService.CalcularNominas(trabajadoresSeleccionados, fEnt, fFin, true, true, true, false, null, null, false, null, false);
            }

            // Bucle para crear nóminas en curso, hasta el mes actual, con datos de ficha
            anyoActual = DateTime.Now.Year ;

            // Runs from January through the current month inclusive. A run in May makes five calls
            // after the twelve for the previous year, seventeen in all.
            for (mesActual = 1; mesActual <= DateTime.Now.Month; mesActual++)
            {
                var fEnt = new DateTime(anyoActual, mesActual, 1);
                var fFin = new DateTime(anyoActual, mesActual, DateTime.DaysInMonth(anyoActual, mesActual), 23, 59, 59);
                nominasService.CalcularNominas(trabajadoresSeleccionados, fEnt, fFin, true, true, true, false, null, null, false, null, false);
            }

            // Flushes whatever this context still tracks after the calculations.
            context.SaveChanges();
        }

        /// <summary>
        /// Builds a record with defaults shared by every sample worker: key A, 18 percent
        /// withholding, the centre's first agreement and the lowest-Id contract. It also sets a
        /// 40-hour week over five 8-hour days, payment by transfer, one fixed salary concept with a
        /// random amount and one seniority line. Every caller overwrites the start date and tariff
        /// set here.
        /// </summary>
        private Ficha CrearFichaDeEjemplo(DbContext context, EmpresaLaboral empresaLaboral)
        {
            int numHorasEnDia = 8;
            int numHorasSemana = 40;
            int importeAntiguedad = 50;

            var clavePercepcion = context.Set<ClavePercepcionIrpf>().Where(x => x.Codigo == "A").FirstOrDefault();
            var centro = empresaLaboral.MainCentro;
            // Ordering by Id picks the same contract on every run instead of whatever order the
            // database returns.
            var contrato = context.Set<Contrato>().OrderBy(c => c.Id).FirstOrDefault();

            Ficha ficha = TrabajadorFactory.CreateFicha(1, clavePercepcion);

            ficha.DatosIrpf.PorcentajeAplicado = 18;

            ficha.DatosContrato.FechaAlta = DateTime.Now.AddDays(-337);

            // Without a main centre the record keeps no centre and no agreement.
            if (centro != null)
            {
                ficha.DatosIdentificacion.CentroTrabajo = centro;
                ficha.DatosIdentificacion.ConvenioColectivo = centro.Convenios.FirstOrDefault();
            }

            ficha.DatosContrato.Contrato = contrato;
            ficha.DatosContrato.Tarifa = 1;
            ficha.DatosContrato.HorasTrabajoDia = numHorasEnDia;
            ficha.DatosContrato.HorasTrabajoSemana = numHorasSemana;
            // Monday to Friday at 8 hours make 40, matching HorasTrabajoSemana, and the weekend
            // days stay at zero.
            ficha.DatosContrato.HorasDePresenciaLunes = 8;
            ficha.DatosContrato.HorasDePresenciaMartes = 8;
            ficha.DatosContrato.HorasDePresenciaMiercoles = 8;
            ficha.DatosContrato.HorasDePresenciaJueves = 8;
            ficha.DatosContrato.HorasDePresenciaViernes = 8;
            ficha.DatosContrato.HorasDePresenciaSabado = 0;
            ficha.DatosContrato.HorasDePresenciaDomingo = 0;
            ficha.DatosParametros.FormasPago.FormaDePago = MetodoPagoEnum.TRF;

            // Salary concept with code 2. If it is missing, null is passed to the factory.
            ConceptoSalarial conceptoSalarial2 = context.Set<ConceptoSalarial>().Where(con => con.Codigo == 2).FirstOrDefault();

            // Random.Next(90000, 200000) returns 90000 to 199999, so after dividing by 100 the
            // fixed amount lies between 900.00 and 1999.99 with two decimals. Each record gets its
            // own draw.
            ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(TrabajadorFactory.CreateConceptoSalarialTrabajador(
                conceptoSalarial2, ClaveCalculoConceptoSalarial.F, ((decimal)new Random().Next(90000, 200000)) / 100, 0, null
                ));

            // The monthly estimate times twelve, 966.67 × 12, gives 11600.04, the annual figure.
            // Both are fixed and do not follow the random amount above.
            ficha.DatosConceptosSalariales.SalarioBrutoAnualEstimado = 11600.04M;
            ficha.DatosConceptosSalariales.SalarioBrutoMensualEstimado = 966.67M;

            // One seniority line: a fixed 50 per period, counted in yearly periods, with
            // NumeroPeriodos set to 10.
            var antiguedad = CategoriaFactory.CreateLineaAntiguedadCategoria();
            antiguedad.Importe = importeAntiguedad;
            antiguedad.NumeroPeriodos = 10;
            antiguedad.TipoPeriodoAntiguedad = TipoPeriodoAntiguedad.Anual;
            antiguedad.ClaveCalculo = ClaveCalculoConceptoSalarial.F;
            ficha.DatosAntiguedad.Lineas.Add(antiguedad);

            return ficha;
        }

        /// <summary>
        /// Metodo para devolver un convenio concreto.
        /// </summary>
        private ConvenioEmpresa CreateConvenio<TContext>(IConvenioService convenioService, IConceptosSalarialesService conceptosSalarialesService,
            EmpresaLaboral empresa, TContext context) where TContext : DbContext
        {
            // The guarantee concept is the ConceptosPagasGarantias row with code 2, found through
            // its specification. It is the same code Populate passes to the company factory.
            var convenio = ConvenioFactory.CreateConvenio(context.Set<ConceptosPagasGarantias>().Where(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2).IsSatisfiedBy()).FirstOrDefault());
            convenio.Anyo = DateTime.Now.Year.ToString();
            convenio.FechaPublicacion = DateTime.Now;
            // Publication, application and entry into force all end up one day before the run. The
            // earlier publication assignment is replaced by this value.
            var previousDate = DateTime.Now.AddDays(-1);
            convenio.FechaAplicacion = previousDate;
            convenio.FechaPublicacion = previousDate;
            convenio.FechaEntradaVigor = previousDate;

            // Siempre se debe recuperar la lista de conceptos maestros de la BBDD (no acudir a fichero) y clonar para asignar a cada Convenio devuelto.
            convenioService.GetConceptosSalarialesMaestros();
            // Default salary concepts are looked up by company code, main centre code and
            // agreement code, and each one returned is added to the agreement. If the helper
            // returns none, the agreement gets none.
            foreach (var c in ConvenioHelper.GetConceptosSalarialesPorDefecto(ContainerBootstrapper.Resolve<IRepositoryFactory>(),
                    empresa.Empresa.Codigo, empresa.MainCentro.Codigo, convenio.Codigo))
            {
                convenio.AddConceptoSalarial(c);
            }

            return convenio;
        }
    }
}
