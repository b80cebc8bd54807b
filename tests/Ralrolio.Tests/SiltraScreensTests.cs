using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;
using Bancarios = Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios;
using Bases = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The SILTRA file screens written for the menu entries that opened nothing, followed through
    /// their service calls in their order, on a company the test makes and its payslips.
    /// </summary>
    [Collection("Start")]
    public class SiltraScreensTests
    {
        private static int claves = 3000;

        /// <summary>A sender as its edit screen makes it, with its SILTRA folder on this machine.</summary>
        internal static AutorizadoSistemaRedDto NuevoAutorizado()
        {
            StartFixture.SignIn();
            var autorizados = ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>();
            AutorizadoSistemaRedDto autorizado = autorizados.NewDto();
            autorizado.ClaveAutorizacion = (++claves).ToString();
            autorizado.NombreTitularAutorizacion = "Autorizado de pruebas";
            autorizado.DirectorioInstalacionSiltra = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "siltra_" + Guid.NewGuid().ToString("N"))).FullName;
            autorizado.TipoEnvioSiltra = autorizados.GetTiposEnvioSiltra().Single(t => t.Value == TipoEnvioAutorizadoSistemaSiltraEnum.Practicas);
            return autorizados.SaveOrUpdate(autorizado);
        }

        /// <summary>
        /// A company saved as its edit screen saves one, its centre sent by a new sender, with the
        /// newest CNAE line, a contribution account open since 2026, the 2026 calendar and an agreement, and a worker of it with a
        /// monthly salary base and its centre's agreement on its record, as the sample
        /// workers have theirs.
        /// </summary>
        internal static TrabajadorDto TrabajadorDeEmpresaNueva(string codigo, string nif, string naf, decimal salario, out AutorizadoSistemaRedDto autorizado)
        {
            autorizado = NuevoAutorizado();
            EmpresaLaboralDto creada = CompanyScreen.Create(codigo, "Talleres " + codigo, nif);
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Centro centro = repositoryFactory.GetById<Centro>(creada.MainCentro.Id);
            centro.ConfiguracionSeguridadSocial.CuentasCotizacion.Single().FechaDesde = new DateTime(2026, 1, 1);
            centro.ConfiguracionSeguridadSocial.AddCodigoCnae(repositoryFactory.GetAll<CodigoCNAE>().OrderByDescending(c => c.Anyo).First().LineasCodigoCnae.First());
            centro.ConfiguracionSeguridadSocial.AssignAutorizadoSistemaRed(repositoryFactory.GetById<AutorizadoSistemaRed>(autorizado.Id));
            // The 2026 working calendar (code M), as the sample centre has it.
            DatosCalendario calendario = CentroFactory.CreateDatosCalendario().WithCalendario(repositoryFactory.GetAll<Calendario>().First(c => c.Anyo == 2026 && c.Codigo == "M"));
            calendario.Ejercicio = 2026;
            centro.DatosCalendarios.Add(calendario);
            // Its agreement with the default salary concepts, as the start's seed gives the sample centre its own.
            ConvenioEmpresa convenio = ConvenioFactory.CreateConvenio(repositoryFactory.GetAll<ConceptosPagasGarantias>().First(c => c.Codigo == 2));
            convenio.Anyo = "2026";
            convenio.FechaAplicacion = convenio.FechaPublicacion = convenio.FechaEntradaVigor = new DateTime(2026, 1, 1);
            foreach (var concepto in ConvenioHelper.GetConceptosSalarialesPorDefecto(repositoryFactory, codigo, centro.Codigo, convenio.Codigo))
                convenio.AddConceptoSalarial(concepto);
            // And the general salary base (2), as the seed's updater gives every agreement its general concepts.
            ConceptoSalarial salarioBase = repositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo == 2 && c.EsMaestro).OrderBy(c => c.Id).First();
            convenio.AddConceptoSalarial(ConvenioFactory.CreateConceptoSalarialConvenio().CopyPropertyValuesFromDto(salarioBase, true));
            centro.AddConvenio(convenio);
            repositoryFactory.SaveOrUpdate(centro);
            EmpresaSelectableDto empresa = StartFixture.ChooseCompany(creada.Empresa.Id);

            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Nuria", "Prueba", nif.Substring(1, 8), new DateTime(2026, 1, 1));
            Trabajador entidad = repositoryFactory.GetById<Trabajador>(trabajador.Id);
            entidad.NAF = naf;
            Ficha ficha = entidad.UltimaFicha();
            ficha.DatosContrato.Tarifa = 1;
            ficha.DatosIdentificacion.ConvenioColectivo = ficha.DatosIdentificacion.CentroTrabajo.Convenios.First();
            ficha.DatosContrato.DatosContratoAfiliacion = ficha.DatosContrato.DatosContratoAfiliacion ?? TrabajadorFactory.CreateDatosAfiliacion();
            ficha.DatosContrato.DatosContratoAfiliacion.RegimenSS = repositoryFactory.GetAll<Regimen>().First(r => r.CodigoSeguridadSocial == "0111");
            ficha.DatosIrpf.PorcentajeAplicado = 18;
            ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(TrabajadorFactory.CreateConceptoSalarialTrabajador(
                repositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo == 2).OrderBy(c => c.Id).First(), ClaveCalculoConceptoSalarial.F, salario, 0, null));
            repositoryFactory.SaveOrUpdate(entidad);
            return ContainerBootstrapper.Resolve<ITrabajadorService>().GetById(trabajador.Id);
        }

        private static T Leer<T>(string path)
        {
            using (var reader = new StreamReader(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        [Fact]
        public void TheBasesFileScreenListsTheMonthsPendingWorkersAndWritesTheTickedOnesSegmentsAsSent()
        {
            var mayo = new DateTime(2026, 5, 1);
            // The period's end as the screen gives it (23:59:59); the payslip ends at the very end of its last day.
            var finMayo = new DateTime(2026, 5, 31, 23, 59, 59);
            // Under Mono, saving a new company here leaves appSettings without the SILTRA sub-folder the helper and
            // the file read (reloaded from the test host's own file): it is put back afterwards.
            string subcarpeta = ConfigurationManager.AppSettings["Siltra_Subcarpeta_Ficheros_Solicitud"];
            AutorizadoSistemaRedDto autorizado;
            TrabajadorDto nuria = TrabajadorDeEmpresaNueva("SB1", "B13579246", "281234567840", 1500m, out autorizado);
            Nomina nomina = WorkerPayrollTests.Calcular(nuria.Id, mayo);
            NameValueCollection settings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings["Siltra_Subcarpeta_Ficheros_Solicitud"] = subcarpeta;
            var service = ContainerBootstrapper.Resolve<IFicheroBasesService>();

            // As FicheroBasesViewModel: the sender's companies and workers with the period's segments, the workers' CCC.
            ObservableCollection<EmpresaBasesDto> empresas;
            ObservableCollection<TrabajadorBasesDto> trabajadores;
            Dictionary<EstadoTramo, int> contador;
            service.ObtenerEmpresasyTrabajadores(autorizado.Id, mayo, finMayo, TipoLiquidacionFiltroEnum.L00yL13, null, false, true, false, false, false,
                out empresas, out trabajadores, out contador);
            EmpresaBasesDto empresa = Assert.Single(empresas);
            TrabajadorBasesDto trabajador = Assert.Single(trabajadores);
            Assert.Equal(nuria.Id, trabajador.Id);
            Assert.Equal(EstadoTramo.Pendiente, trabajador.Estado);
            Assert.Equal(1, contador[EstadoTramo.Pendiente]);
            service.LoadCCCTrabajadores(trabajadores, mayo, finMayo);
            // Ticking the company ticks its workers and counts them.
            empresa.Seleccionado = trabajador.Seleccionado = true;
            Assert.Equal(1, service.GetContador(new List<int> { empresa.Id }, autorizado.Id, mayo, finMayo, TipoLiquidacionFiltroEnum.L00yL13, null)[EstadoTramo.Pendiente]);

            var helper = new FicheroSiltraHelper(service);
            string fichero = helper.GenerarFicheroBases(autorizado.Id, mayo, finMayo, TipoLiquidacionFiltroEnum.L00yL13, false, true, false, null,
                empresas, trabajadores, null, false);

            Assert.Equal(autorizado.DirectorioInstalacionSiltra, Path.GetDirectoryName(Path.GetDirectoryName(fichero)));
            // Named by the liquidation types and the month, then the external reference.
            Assert.Equal("BAS_L00_L13_052026_" + helper.ReferenciaExterna + ".xml", Path.GetFileName(fichero));
            var bases = Leer<Bases.Bases>(fichero);
            Assert.Equal(autorizado.ClaveAutorizacion.PadLeft(8, '0'), bases.Autorizado);
            Assert.Equal(helper.ReferenciaExterna, bases.ReferenciaExterna);
            // One settlement, for the company's account 28 123456784 of the general regime, with the worker's NAF.
            Bases.Liquidacion liquidacion = Assert.Single(bases.Liquidacion);
            Assert.Equal(new[] { "0111", "28", "123456784" }, new[] { liquidacion.Ccc.Regimen, liquidacion.Ccc.Provincia, liquidacion.Ccc.Numero });
            Assert.Contains("281234567840", File.ReadAllText(fichero));
            // Sent: listed again, the worker's segments are no longer pending.
            service.ObtenerEmpresasyTrabajadores(autorizado.Id, mayo, finMayo, TipoLiquidacionFiltroEnum.L00yL13, null, false, true, false, false, false,
                out empresas, out trabajadores, out contador);
            Assert.Equal(EstadoTramo.Enviado, Assert.Single(trabajadores).Estado);
            // A month without the worker's payslips writes no file: the screen then says no file was made.
            Assert.Null(new FicheroSiltraHelper(service).GenerarFicheroBases(autorizado.Id, mayo.AddMonths(-1), mayo.AddSeconds(-1), TipoLiquidacionFiltroEnum.L00yL13,
                false, true, false, null, empresas, trabajadores, null, false));
        }

        [Fact]
        public void TheBankDetailsScreenListsTheSendersCentresAndWritesTheChosenCompanysAccount()
        {
            AutorizadoSistemaRedDto autorizado = NuevoAutorizado();
            EmpresaLaboralDto creada = CompanyScreen.Create("SB3", "Talleres SB3", "B24680135");
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Centro centro = repositoryFactory.GetById<Centro>(creada.MainCentro.Id);
            centro.ConfiguracionSeguridadSocial.AssignAutorizadoSistemaRed(repositoryFactory.GetById<AutorizadoSistemaRed>(autorizado.Id));
            repositoryFactory.SaveOrUpdate(centro);
            var service = ContainerBootstrapper.Resolve<ISiltraService>();

            // As ComunicacionDatosBancariosViewModel: the sender chosen among the listed ones, its centres' companies listed.
            AutorizadoSistemaRedDto elegido = service.GetAutorizados().Single(a => a.Id == autorizado.Id);
            // A centre without a bank account is listed as incomplete: the screen then says so and writes nothing.
            EmpresaComunicacionDatosBancariosDto sinCuenta = Assert.Single(service.GetEmpresasComunicacionDatosBancarios(elegido));
            Assert.True(sinCuenta.Incomplete);
            Assert.True(Assert.Single(sinCuenta.Centros).Incomplete);

            centro = repositoryFactory.GetById<Centro>(creada.MainCentro.Id);
            centro.CuentasBanco.Add(CuentaBancoFactory.CreateCuentaBanco(1, null, "ALLFESMMXXX", "ES3100112038293000542154", "00112038293000542154", TipoCuentaBanco.CuentaCorriente));
            repositoryFactory.SaveOrUpdate(centro);
            // The screen opened again, once the account is given.
            service = ContainerBootstrapper.Resolve<ISiltraService>();
            EmpresaComunicacionDatosBancariosDto empresa = Assert.Single(service.GetEmpresasComunicacionDatosBancarios(elegido));
            Assert.False(empresa.Incomplete);
            string directorio = Directory.CreateDirectory(Path.Combine(elegido.DirectorioInstalacionSiltra, "Solicitud")).FullName;

            string fichero = service.GenerarFicheroComunicacionDatosBancarios(empresa.Centros, elegido, TipoComunicacionDatosBancariosEnum.TipoComunicacionDatosBancariosEnum_AltaModificacion, directorio);

            Assert.Equal(directorio, Path.GetDirectoryName(fichero));
            var comunicacion = Leer<Bancarios.ComunicacionDatosBancarios>(fichero);
            Assert.Equal(elegido.ClaveAutorizacion, comunicacion.Autorizado);
            Bancarios.AccionDatosBancarios accion = Assert.Single(comunicacion.AccionDatosBancarios);
            // The company's account 28 123456784 of the general regime, its IBAN, its name and its CIF (type 9, to 10 characters).
            Assert.Equal(new[] { "0111", "28", "123456784" }, new[] { accion.Ccc.Regimen, accion.Ccc.Provincia, accion.Ccc.Numero });
            Assert.Equal(Bancarios.TipoAccion.Item1, accion.TipoAccion);
            Assert.Equal("ES3100112038293000542154", accion.DatosBancarios.IBAN);
            Assert.Equal("Talleres SB3", accion.DatosBancarios.Titular.NombreTitular);
            Assert.Equal(new[] { "9", "0B24680135" }, new[] { accion.DatosBancarios.Titular.IpfTitular.TipoIpf, accion.DatosBancarios.Titular.IpfTitular.NumeroIpf });
        }

        [Fact]
        public void TheCRAFileScreenWritesTheMonthsSalaryConceptsOfTheTickedWorkersIntoTheSendersCRAFolder()
        {
            var junio = new DateTime(2026, 6, 1);
            AutorizadoSistemaRedDto autorizado;
            TrabajadorDto carmen = TrabajadorDeEmpresaNueva("SB2", "B97531864", "281234567840", 1500m, out autorizado);
            var autorizados = ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>();
            autorizado.DirectorioFicherosCra = Directory.CreateDirectory(Path.Combine(autorizado.DirectorioInstalacionSiltra, "CRA")).FullName;
            autorizados.SaveOrUpdate(autorizado);
            // The agreement's salary base (code 2) gets one of the seeded CRA concepts, as the agreement screen offers them.
            using (var context = new RalrolioUnitOfWork())
            {
                Trabajador trabajador = context.Set<Trabajador>().Find(carmen.Id);
                trabajador.UltimaFicha().DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.First(c => c.Codigo == 2).ConceptoCRA = context.Set<ConceptoCRA>().Single(c => c.Codigo == "0060");
                context.SaveChanges();
            }
            Nomina nomina = WorkerPayrollTests.Calcular(carmen.Id, junio);
            var service = ContainerBootstrapper.Resolve<IFicheroCRAService>();
            var listado = ContainerBootstrapper.Resolve<IListadoService>();

            // As FicheroCRAViewModel: the regimes and kinds of action to choose from, the sender among the listed ones,
            // the month's workers with payslips of the companies with payslips, the ticked ones sent to the calculation.
            Assert.Contains(service.GetRegimenes(), r => r.CodigoSeguridadSocial == "0111");
            // The seeded kinds of action, the first (Alta) chosen as the screen chooses it.
            IList<TipoActuacionDto> tipos = service.GetTiposActuacion();
            Assert.Equal(new[] { "A", "B" }, tipos.Select(t => t.Codigo).OrderBy(c => c));
            TipoActuacionDto tipo = tipos.OrderBy(t => t.Id).First();
            Assert.Equal("Alta", tipo.Descripcion);
            AutorizadoSistemaRedDto elegido = ContainerBootstrapper.Resolve<IFicheroSiltraService>().GetAutorizadosSistemaRed().Single(a => a.Id == autorizado.Id);
            List<CentroListadoDto> centros = listado.GetEmpresasCentrosConNominas(junio).SelectMany(e => e.Centros).ToList();
            TrabajadorListadoDto fila = Assert.Single(listado.GetTrabajadoresConNominas(centros, junio, junio.EndOfMonth()), t => t.Id == carmen.Id);

            ResultadoFicheroCRADto resultado = service.CalculateFicheroCRA(new List<TrabajadorListadoDto> { fila }, junio, tipo, "123", elegido);

            Assert.All(resultado.Lineas, l => Assert.False(l.EsError, l.ErrorInfo));
            Assert.Equal(elegido.DirectorioFicherosCra, Path.GetDirectoryName(resultado.Fichero.Ruta));
            string[] lineas = File.ReadAllLines(resultado.Fichero.Ruta);
            // Header: "ETI" + "CRA1" + "2" + "WS" + "12" + "3", the key to 8 digits.
            Assert.StartsWith("ETICRA12WS123" + elegido.ClaveAutorizacion.PadLeft(8, '0'), lineas.First());
            // The salary base's CRA concept, included (I), 1,500.00 in cents to 11 digits, the kind of action (A).
            Assert.Contains("CRE0060I00000150000A " + string.Empty.PadLeft(49), lineas);
            Assert.Contains(resultado.Lineas, l => l.Mes == 6 && l.Regimen == "0111" && l.ConceptoCRA.StartsWith("0060 ") && l.Importe == 1500m);

            // A month without the worker's receipts writes no file: the screen then says no file was made.
            ResultadoFicheroCRADto vacio = service.CalculateFicheroCRA(new List<TrabajadorListadoDto> { fila }, junio.AddMonths(-3), tipo, "123", elegido);
            Assert.Null(vacio.Fichero.Ruta);
            Assert.Empty(vacio.Lineas);
        }
    }
}
