using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.BoundedContext.Initializers;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Presentation.Helpers;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class EditChecksAndSeedTests
    {
        [Fact]
        public void TheEditScreensRefuseACompanyWithNoNifAndANewWorkerWithTheDtosMessages()
        {
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            // As CompanyScreen.Create fills the form, the NIF left empty.
            EmpresaLaboralDto dto = service.NewDto();
            dto.SelectedCentro = service.NewMainCentro(dto);
            dto.Empresa.Codigo = "00031";
            dto.Empresa.NombreEmpresa = dto.Empresa.RazonSocial = dto.SelectedCentro.Nombre = "SIN NIF";
            dto.SelectedCentro.Codigo = "1";

            // BaseEditViewModel.Save: CheckBeforeSave reads SelectedItem.IsValid, shows SelectedItem.Error
            // (the NIF's IsRequired rule) and never calls SaveOrUpdate.
            Assert.False(dto.IsValid);
            Assert.Equal("IsRequired", dto.Error);
            dto.Empresa.NifCif = "B12345690";
            Assert.True(dto.IsValid, dto.Error);

            // Saved once; the same code and NIF again is refused by the duplicate check, with the signature's values.
            service.SaveOrUpdate(dto);
            EmpresaLaboralDto otra = service.NewDto();
            otra.SelectedCentro = service.NewMainCentro(otra);
            otra.Empresa.Codigo = "00031";
            otra.Empresa.NifCif = "B12345690";
            otra.Empresa.NombreEmpresa = otra.Empresa.RazonSocial = otra.SelectedCentro.Nombre = "OTRA";
            otra.SelectedCentro.Codigo = "1";
            DuplicateException duplicado = Assert.Throws<DuplicateException>(() => service.SaveOrUpdate(otra));
            Assert.Equal("Codigo", duplicado.DomainSignaturePropertiesJoined);
            Assert.Equal("00031", duplicado.DomainSignatureValuesPropertiesJoined);
            Assert.Single(service.GetAll(), e => e.Codigo == "00031");

            // The worker screen saves the worker through the same base: a new one without name or birth date is refused.
            EmpresaSelectableDto empresa = StartFixture.ChooseCompany(service.GetByListDto(service.GetAll().First()).Empresa.Id);
            TrabajadorDto trabajador = ContainerBootstrapper.Resolve<ITrabajadorService>().NewTrabajadorDto(empresa);
            Assert.False(trabajador.IsValid);
            Dictionary<string, List<string>> errores = trabajador.GetValidate();
            Assert.Equal("IsRequired", Assert.Single(errores["Nombre"]));
            Assert.Equal("IsRequired", Assert.Single(errores["FechaNacimiento"]));
        }

        [Fact]
        public void TheSeedRunAgainAtTheNextStartKeepsTheCnae2025Rates()
        {
            using (var context = new RalrolioUnitOfWork())
            {
                Assert.Contains(context.Set<HistoricoUpdater>().ToList(), h => h.Updater == "Laboral_EliminarPorcentajeCNAEUpdater");
                Assert.Equal(7, Porcentajes2025(context));
            }
        }

        [Fact]
        public void TheSeedLinksTheWorkersWebPlatformsConditionToTheCompanysOne()
        {
            // worker condition 44 "no se informará en plataformas web" takes the centre's condition 38
            // "no se informarán en plataformas web"; the centre's 44 is the agrarian real days
            using (var context = new RalrolioUnitOfWork())
                Assert.Equal(38, context.Set<TipoCondicionCalculoTrabajador>().Single(t => t.Codigo == "44").CodigoCondicionCalculoCentro);
        }

        private static int Porcentajes2025(DbContext context)
        {
            return context.Set<PorcentajeCNAE>().Count(p => p.LineaCodigoCnae.CodigoCnae.Anyo == 2025 && p.Anyo == 2026);
        }

        [Fact]
        public void ACnae2025AssignmentIsStoredShownInTheListAndChanged()
        {
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            EmpresaLaboralDto empresa = CompanyScreen.Create("00032", "EMPRESA CNAE", "B12345708", service: service);
            int[] guardados = ConfiguracionesYCuentas();

            Asignar(service, empresa.Id, "6920");
            EmpresaLaboralListDto fila = service.GetEmpresaLaboralListCnae2025(0).Single(e => e.Id == empresa.Id);
            Assert.Equal("6920", fila.CodigoCnae2025.Codigo);

            Asignar(service, empresa.Id, "6210");
            fila = service.GetEmpresaLaboralListCnae2025(0).Single(e => e.Id == empresa.Id);
            Assert.Equal("6210", fila.CodigoCnae2025.Codigo);
            CentroDto centro = service.GetCentro(fila.CentroId, empresa.Id);
            Assert.Equal("6210", Assert.Single(centro.ConfiguracionSeguridadSocial.CodigosCnae).LineaCodigoCnae.Codigo);
            // Each assignment replaces the centre's configuration: the old ones and their accounts are gone.
            Assert.Equal(guardados, ConfiguracionesYCuentas());
        }

        /// <summary>
        /// The Social Security configurations and contribution accounts stored.
        /// </summary>
        private static int[] ConfiguracionesYCuentas()
        {
            var datos = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            return new[] { datos.GetAll<ConfiguracionSeguridadSocial>().Count(), datos.GetAll<CuentaCotizacion>().Count() };
        }

        [Fact]
        public void ARefusedSaveLeavesNothingThatTheScreensNextSaveStores()
        {
            StartFixture.SignIn();
            // ListContrato: two templates; the second reopened and renumbered to the first's code is refused,
            // then the first is deleted from the same list.
            var contratos = ContainerBootstrapper.Resolve<IContratoService>();
            ContratoDto primero = contratos.SaveOrUpdate(Contrato(contratos, 961));
            ContratoDto segundo = contratos.GetById(contratos.SaveOrUpdate(Contrato(contratos, 962)).Id);
            segundo.Codigo = 961;
            Assert.Throws<DuplicateException>(() => contratos.SaveOrUpdate(segundo));
            contratos.Delete(primero.Id);
            Assert.Equal(962, ContainerBootstrapper.Resolve<IContratoService>().GetById(segundo.Id).Codigo);

            // The company screen: a new company of a code in use is refused, then another is saved. Its
            // centre (stored before the check, for its agreements) and that centre's configuration and
            // account are not kept: one centre, configuration and account more, those of the second.
            var empresas = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            CompanyScreen.Create("00033", "EMPRESA PRIMERA", "B12345724", service: empresas);
            int centros = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Centro>().Count();
            int[] guardados = ConfiguracionesYCuentas();
            Assert.Throws<DuplicateException>(() => CompanyScreen.Create("00033", "EMPRESA REPETIDA", "B12345732", service: empresas));
            CompanyScreen.Create("00034", "EMPRESA SEGUNDA", "B12345732", service: empresas);
            Assert.Equal(centros + 1, ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Centro>().Count());
            Assert.Equal(guardados.Select(n => n + 1), ConfiguracionesYCuentas());
            Assert.DoesNotContain(empresas.GetAll(), e => e.RazonSocial == "EMPRESA REPETIDA");
        }

        /// <summary>
        /// A contract template as EditContrato fills a new one: code, description and the first of each list.
        /// </summary>
        private static ContratoDto Contrato(IContratoService contratos, int codigo)
        {
            ContratoDto contrato = contratos.NewDto();
            contrato.Codigo = codigo;
            contrato.Descripcion = "Contrato " + codigo;
            contrato.TipoId = contratos.GetTipos().First().Id;
            contrato.JornadaId = contratos.GetJornadas().First().Id;
            contrato.ModalidadId = contratos.GetModalidades().First().Id;
            contrato.CaracterId = contratos.GetCaracteres().First().Id;
            return contrato;
        }

        /// <summary>
        /// AsignacionCNAE2025ViewModel: the line chosen in the centre's row (LoadCodigosCnae2025), then ClickAsignar's calls.
        /// </summary>
        private static void Asignar(IEmpresaLaboralService service, int empresaId, string codigo)
        {
            EmpresaLaboralListDto fila = service.GetEmpresaLaboralListCnae2025(0).Single(e => e.Id == empresaId);
            fila.CodigoCnae2025 = service.GetAllLineasCodigoCnae2025().Single(l => l.Codigo == codigo);
            CodigoCNAEListDto codigoCnae2025 = ContainerBootstrapper.Resolve<ICodigoCNAEService>().GetAllCodigosWithLineas(new List<CodigoCNAEListDto>()).Where(c => c.Anyo == 2025).FirstOrDefault();
            EmpresaLaboralDto empresaDto = service.GetById(fila.Id);
            CentroDto centroDto = service.GetCentro(fila.CentroId, fila.Id);
            ConfiguracionSeguridadSocialCnaeDto codigo2025 = centroDto.ConfiguracionSeguridadSocial.CodigosCnae.Where(c => c.CodigoCnae.Anyo == 2025).FirstOrDefault();
            LineaCodigoCNAEDto linea = codigoCnae2025.LineasCodigoCnae.Where(l => l.Codigo == fila.CodigoCnae2025.Codigo).Select(l => new LineaCodigoCNAEDto { Id = l.Id, Codigo = l.Codigo, Descripcion = l.Descripcion }).FirstOrDefault();
            if (codigo2025 != null) codigo2025.LineaCodigoCnae = linea;
            else centroDto.ConfiguracionSeguridadSocial.CodigosCnae.Add(new ConfiguracionSeguridadSocialCnaeDto { CodigoCnae = codigoCnae2025, LineaCodigoCnae = linea });
            empresaDto.SetselectedCentro(centroDto);
            Assert.NotNull(service.SaveOrUpdate(empresaDto));
        }

        [Fact]
        public void AnAddressInAnotherProvinceIsGivenItsProvinceAndItsRegionsCalendar()
        {
            StartFixture.SignIn();
            var domicilio = new DomicilioDto { CodigoPostal = "08001" };
            ContainerBootstrapper.Resolve<ILocationAssignator>().AssignProvincia(domicilio);

            Assert.Equal("08", domicilio.Provincia.Codigo);
            Assert.Equal("Barcelona", domicilio.Provincia.Nombre);
            // EditEmpresaLaboralViewModel: the social address's calendar is the year's one of the province's region.
            Assert.Contains(ContainerBootstrapper.Resolve<ICalendarioService>().GetAll(), c => c.Anyo == DateTime.Now.Year && c.Codigo == domicilio.Provincia.CodigoComunidad);
        }
    }
}
