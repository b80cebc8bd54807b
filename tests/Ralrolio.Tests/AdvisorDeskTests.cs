using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The advisor-desk screens, against the portal's stand-in (stubs/Servidores), with the advisory's
    /// tax id in the common preferences as the preferences screen saves it (put back afterwards).
    /// The services end some jobs with a notification, which is WPF's (PresentationFramework, which
    /// Mono lacks): there the job is done and the notification's load failure is what is left.
    /// </summary>
    [Collection("Start")]
    public class AdvisorDeskTests : IDisposable
    {
        private const string Asesoria = "B99000001";
        private readonly string nifAnterior;

        public AdvisorDeskTests()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            var preferencias = ContainerBootstrapper.Resolve<IPreferenciaService>();
            var comun = preferencias.GetPreferenciasComun();
            nifAnterior = comun.NifAsesoria;
            comun.NifAsesoria = Asesoria;
            preferencias.SaveOrUpdate(comun);
        }

        public void Dispose()
        {
            var preferencias = ContainerBootstrapper.Resolve<IPreferenciaService>();
            var comun = preferencias.GetPreferenciasComun();
            comun.NifAsesoria = nifAnterior;
            preferencias.SaveOrUpdate(comun);
        }

        /// <summary>The job run to its closing notification, which fails to load WPF's PresentationFramework under Mono.</summary>
        private static void Notificado(Action job)
        {
            Exception e = Record.Exception(job);
            Assert.True(e is FileNotFoundException && e.Message.Contains("PresentationFramework"), e?.ToString());
        }

        /// <summary>AsesorDeskRelacionEmpresas: the ticked companies activated (or deactivated) for payroll, the list read again.</summary>
        private static EmpresaLaboralAsesorDeskListDto AltaBaja(int empresaLaboralId, bool activo)
        {
            var asesorDesk = ContainerBootstrapper.Resolve<IAsesorDeskService>();
            EmpresaLaboralAsesorDeskListDto fila = Assert.Single(asesorDesk.GetEmpresasLaboralAsesorDesk(), e => e.Id == empresaLaboralId);
            fila.IsSelected = true;
            Notificado(() => asesorDesk.AltaBajaEmpresas(new List<EmpresaLaboralAsesorDeskListDto> { fila }, activo));
            return Assert.Single(ContainerBootstrapper.Resolve<IAsesorDeskService>().GetEmpresasLaboralAsesorDesk(), e => e.Id == empresaLaboralId);
        }

        /// <summary>
        /// The companies screen activates the sample company for payroll (the company, its centres and
        /// agreements, its workers go to the portal), then the payslips screen sends a month's payslips
        /// of its centre: the centre's payslips as one PDF and one zip to the company, each ticked
        /// worker's to the worker, as UpDocumentoLaboralNominasToEmpresaAndTrabajador sends them (its
        /// steps are followed, since the company upload ends in a notification); then deactivated.
        /// </summary>
        [Fact]
        public void ACompanyIsRegisteredInTheAdvisorDeskAndItsPayslipsUploaded()
        {
            var noviembre = new DateTime(2026, 11, 1);
            Nomina nomina = Assert.Single(PayrollListingsTests.Calcular(noviembre, "Jorge"));
            int empresaLaboralId = nomina.EmpresaLaboral.Id;
            var asesorDesk = ContainerBootstrapper.Resolve<IAsesorDeskService>();
            string cif = nomina.Empresa.NifCif;
            Assert.False(asesorDesk.IsActivaEmpresaAsesorDesk(cif));

            EmpresaLaboralAsesorDeskListDto activa = AltaBaja(empresaLaboralId, true);
            Assert.Equal(cif, activa.NIFCIF);
            Assert.True(activa.Laboral);
            Assert.True(asesorDesk.IsActivaEmpresaAsesorDesk(cif));

            // EnvioNominasAsesorDesk: the companies and centres with payslips in the month, the centre's workers with payslips.
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto empresa = Assert.Single(listado.GetEmpresasCentrosConNominas(noviembre), e => e.Id == empresaLaboralId);
            CentroListadoDto centro = empresa.Centros.Single(c => c.CodigoCentro == nomina.CodigoCentro);
            TrabajadorListadoDto jorge = Assert.Single(listado.GetTrabajadoresConNominas(new List<CentroListadoDto> { centro }, noviembre, noviembre.EndOfMonth()),
                t => t.Id == nomina.Trabajador.Id);
            string ruta = Path.GetTempPath();
            IList<string> ficheros = ContainerBootstrapper.Resolve<INominasService>().CrearFicherosSueldos(noviembre, empresa.IdEmpresaOriginal, centro.Id, ruta);
            string nombre = $"2026_11_{cif}_{empresa.CodigoEmpresa}_{centro.CodigoCentro}_Nominas";
            Assert.True(asesorDesk.UpDocumentosLaboralNominas(cif, empresa.CodigoEmpresa, centro.CodigoCentro, "Nóminas", noviembre, nombre, ruta, ficheros,
                listado.GetLiquidoTotalSueldos(empresa.IdEmpresaOriginal, noviembre, centro.Id), listado.GetCosteSegurosSociales(empresa.IdEmpresaOriginal, noviembre, centro.Id), true));
            Assert.True(asesorDesk.UpDocumentoLaboralTrabajador(noviembre, cif, empresa.CodigoEmpresa, centro.CodigoCentro, jorge, ficheros, TipoDocumentoAsesorDeskEnum.Nominas));

            string subidos = Path.Combine(Servidores.Program.Carpeta("asesordesk"), Asesoria, cif, "2026", noviembre.MonthName());
            Assert.True(new FileInfo(Path.Combine(subidos, nombre + ".pdf")).Length > 0);
            Assert.True(new FileInfo(Path.Combine(subidos, nombre + ".zip")).Length > 0);
            string recibo = $"2026_11_{cif}_{empresa.CodigoEmpresa}_{centro.CodigoCentro}_{jorge.CodigoTrabajador}_{nomina.Ficha.Numero}_Nomina.pdf";
            Assert.Equal(File.ReadAllBytes(Path.Combine(ruta, recibo)), File.ReadAllBytes(Path.Combine(subidos, recibo)));

            Assert.False(AltaBaja(empresaLaboralId, false).Laboral);
            Assert.False(asesorDesk.IsActivaEmpresaAsesorDesk(cif));
        }

        /// <summary>
        /// ImportacionConceptosVariablesAsesorDesk: with a concept of the sample agreement variable and
        /// given to the advisor desk, and the company active there, the client has entered 120 for Jorge
        /// on the portal (the stand-in's variables.csv); the month's workers of the centre and agreement
        /// come with that concept and value under the portal's download; the user saves: Jorge's record
        /// holds the month's variation of 120, and the download is marked as taken.
        /// </summary>
        [Fact]
        public void TheMonthsVariableConceptsOfTheAdvisorDeskAreSavedAsTheRecordsVariations()
        {
            var enero = new DateTime(2027, 1, 1);
            var repositorio = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador trabajador = repositorio.GetAll<Trabajador>().First(t => t.Nombre == "Jorge");
            StartFixture.ChooseCompany(trabajador.Empresa.Empresa.Id);
            var identificacion = trabajador.UltimaFicha().DatosIdentificacion;
            var concepto = identificacion.ConvenioColectivo.ConceptosSalariales.First(c => c.ImporteUnidad != ImporteUnidadEnum.Porcentaje);
            concepto.Variable = true;
            concepto.AsesorDESK = true;
            repositorio.SaveOrUpdate(identificacion.ConvenioColectivo);
            int fichaId = trabajador.UltimaFicha().Id, centroId = identificacion.CentroTrabajo.Id, convenioId = identificacion.ConvenioColectivo.Id;
            string codigo = concepto.Codigo.ToString();
            Assert.True(AltaBaja(trabajador.Empresa.Id, true).Laboral);
            string valores = Path.Combine(Servidores.Program.Carpeta("asesordesk"), "variables.csv");
            File.WriteAllText(valores, $"{Asesoria};{trabajador.Empresa.Empresa.NifCif};2027;01;{trabajador.Id};{codigo};120\n");

            // The screen: the active companies, the chosen one's centres, the centre's agreements, the month's workers.
            var asesorDesk = ContainerBootstrapper.Resolve<IAsesorDeskService>();
            EmpresaLaboralAsesorDeskListDto empresa = Assert.Single(asesorDesk.GetEmpresasLaboralAsesorDesk().Where(e => e.Laboral), e => e.Id == trabajador.Empresa.Id);
            var centro = ContainerBootstrapper.Resolve<IEmpresaLaboralService>().GetCentros(empresa.Id).Single(c => c.Id == centroId);
            var convenio = ContainerBootstrapper.Resolve<IConvenioService>().GetConveniosByCentroId(centro.Id).Single(c => c.Id == convenioId);
            var filas = asesorDesk.GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(empresa, centro, convenio, enero);
            TrabajadorVariacionConceptoSalarialAsesorDeskDto jorge = Assert.Single(filas, f => f.FichaId == fichaId);
            Assert.False(string.IsNullOrEmpty(jorge.IdDescarga));
            VariacionConceptoSalarialAsesorDeskDto variacion = Assert.Single(jorge.Variaciones, v => v.Concepto.Codigo.ToString() == codigo);
            Assert.Equal(120m, variacion.Valor);

            jorge.IsSelected = true;
            Notificado(() => asesorDesk.SaveVariacionesConceptosSalariales(new List<TrabajadorVariacionConceptoSalarialAsesorDeskDto> { jorge }, enero));
            File.Delete(valores);

            using (var context = new RalrolioUnitOfWork())
            {
                VariacionConceptoSalarialTrabajador guardada = Assert.Single(context.Set<Ficha>().Where(f => f.Id == fichaId).SelectMany(f => f.Variaciones)
                    .OfType<VariacionConceptoSalarialTrabajador>().Where(v => v.Anyo == 2027 && v.Mes == 1).Include(v => v.Concepto).ToList());
                Assert.Equal(codigo, guardada.Concepto.Codigo.ToString());
                Assert.Equal(120m, guardada.Importe);
            }
            Assert.All(asesorDesk.GetTrabajadoresWithConceptosSalarialesVariablesAsesorDesk(empresa, centro, convenio, enero), f => Assert.Null(f.IdDescarga));
        }

        /// <summary>
        /// MonitorDirectoryManager: the agency's program writes a company's return file (its 111 of the first quarter of 2026,
        /// named by tax id, period and year) into the folder watched; the company, active on the portal, has its returns
        /// uploaded automatically (its advisor-desk settings), so its saved return is printed beside the file and that
        /// printed PDF goes up to the company's quarter.
        /// </summary>
        [Fact]
        public void AReturnFileWrittenForTheAgencyPutsTheCompanysPrintedReturnOnThePortal()
        {
            const string cif = "B99002016";
            WorkerTests.CompanyWithOneCentre("AD1", cif);
            int empresaLaboralId;
            using (var context = new RalrolioUnitOfWork())
            {
                EmpresaLaboral empresaLaboral = context.Set<EmpresaLaboral>().Include(e => e.Empresa).Single(e => e.Empresa.NifCif == cif);
                empresaLaboralId = empresaLaboral.Id;
                empresaLaboral.Empresa.ParametrizacionAsesorDesk = ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(false);
                empresaLaboral.Empresa.ParametrizacionAsesorDesk.UpModelosAutomatico = true;
                context.Set<Declaracion>().Add(new Modelo111AEAT
                {
                    NifCif = cif, Ejercicio = 2026, Periodo = context.Set<TipoPeriodo>().First(p => p.Codigo == "1T"),
                    C_01 = 1m, C_02 = 6000m, C_03 = 900m, C_28 = 900m, C_30 = 900m
                });
                context.SaveChanges();
            }
            Assert.True(AltaBaja(empresaLaboralId, true).Laboral);

            string subidos = Path.Combine(Servidores.Program.Carpeta("asesordesk"), Asesoria, cif, "2026", "1º Trimestre");
            if (Directory.Exists(subidos))
                Directory.Delete(subidos, true);
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "modelosaeat")).FullName;
            string fichero = Path.Combine(carpeta, cif + "_1T_2026.111");
            File.WriteAllText(fichero, "<T1110" + cif + "20261T>");
            ContainerBootstrapper.Resolve<IDeclaracionService>().UpDocumentoLaboralDeclaracionAsesorDesk(fichero);

            Assert.Equal(new[] { cif + "_1T_2026.111.pdf" }, Directory.GetFiles(subidos).Select(Path.GetFileName));
            Assert.Equal(File.ReadAllBytes(fichero + ".pdf"), File.ReadAllBytes(Path.Combine(subidos, cif + "_1T_2026.111.pdf")));
        }
    }
}
