using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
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

            Asignar(service, empresa.Id, "6920");
            EmpresaLaboralListDto fila = service.GetEmpresaLaboralListCnae2025(0).Single(e => e.Id == empresa.Id);
            Assert.Equal("6920", fila.CodigoCnae2025.Codigo);

            Asignar(service, empresa.Id, "6210");
            fila = service.GetEmpresaLaboralListCnae2025(0).Single(e => e.Id == empresa.Id);
            Assert.Equal("6210", fila.CodigoCnae2025.Codigo);
            CentroDto centro = service.GetCentro(fila.CentroId, empresa.Id);
            Assert.Equal("6210", Assert.Single(centro.ConfiguracionSeguridadSocial.CodigosCnae).LineaCodigoCnae.Codigo);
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
