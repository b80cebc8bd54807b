using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using ClavePercepcionIrpf = Ralrolio.Evolution.Domain.Entities.Maestros.ClavePercepcionIrpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The master screens on BaseListMasterDetailViewModel (contracts, calendars,
    /// CNAE codes, certificates), followed through their service calls in their order.
    /// </summary>
    [Collection("Start")]
    public class ListMasterDetailScreensTests
    {
        [Fact]
        public void AContractTemplateIsMadeWithAClauseEditedRefusedAndDeleted()
        {
            StartFixture.SignIn();
            // A master clause for the template's clause grid.
            var clausulasService = ContainerBootstrapper.Resolve<IClausulaContratoService>();
            var maestra = clausulasService.NewDto();
            maestra.Numero = 951;
            maestra.Titulo = "Periodo de prueba";
            maestra.Descripcion = "Seis meses";
            clausulasService.SaveOrUpdate(maestra);

            // ListContrato.New opens EditContrato on NewDto; its lists come from the service.
            var contratos = ContainerBootstrapper.Resolve<IContratoService>();
            var contrato = contratos.NewDto();
            contrato.Codigo = 951;
            contrato.Descripcion = "Contrato de prueba";
            contrato.TipoId = contratos.GetTipos().First().Id;
            contrato.JornadaId = contratos.GetJornadas().First().Id;
            contrato.ModalidadId = contratos.GetModalidades().First().Id;
            contrato.CaracterId = contratos.GetCaracteres().First().Id;
            contrato.Clausulas.Add(new ClausulaAsignadaContratoDto { ClausulaAsignada = contratos.GetClausulas().Single(c => c.Numero == 951) });
            Assert.True(contrato.IsValid, contrato.Error);
            contrato = contratos.SaveOrUpdate(contrato);

            // Reopened from the list, edited and saved.
            contrato = contratos.GetById(contrato.Id);
            Assert.Equal(951, Assert.Single(contrato.Clausulas).ClausulaAsignada.Numero);
            Assert.Equal(contratos.GetTipos().First().Id, contrato.TipoId);
            contrato.Descripcion = "Contrato renombrado";
            contratos.SaveOrUpdate(contrato);
            Assert.Equal("Contrato renombrado", contratos.GetAll().Single(c => c.Codigo == 951).Descripcion);

            // Code 0 passes the DTO's range but the contract's rules refuse it.
            contrato = contratos.GetById(contrato.Id);
            contrato.Codigo = 0;
            Assert.Throws<ValidationException>(() => contratos.SaveOrUpdate(contrato));

            // Delete on the list: no centre uses it, so its clause links go with it.
            contratos.Delete(contrato.Id);
            Assert.DoesNotContain(contratos.GetAll(), c => c.Codigo == 951);
            Assert.DoesNotContain(clausulasService.GetAllClausulasAsignadasContratoes(), c => c.ClausulaAsignada?.Numero == 951);
        }

        [Fact]
        public void AHolidayCalendarIsMadeEditedRefusedWithAHolidayOfAnotherYearAndDeleted()
        {
            StartFixture.SignIn();
            // ListCalendario.New opens EditCalendario on NewDto (the latest year held); each new
            // holiday row comes from NewFestivoDto, its type chosen among GetTiposFestivo.
            var calendarios = ContainerBootstrapper.Resolve<ICalendarioService>();
            var calendario = calendarios.NewDto();
            calendario.Codigo = "ZZ";
            calendario.Descripcion = "Calendario de prueba";
            var tipo = calendarios.GetTiposFestivo().First();
            foreach (var dia in new[] { 1, 6 })
            {
                var festivo = calendarios.NewFestivoDto();
                festivo.Fecha = new DateTime(calendario.Anyo, 1, dia);
                festivo.TipoFestivoId = tipo.Id;
                calendario.Festivos.Add(festivo);
            }
            calendario = calendarios.SaveOrUpdate(calendario);

            // Reopened, renamed and saved.
            calendario = calendarios.GetById(calendario.Id);
            Assert.Equal(2, calendario.Festivos.Count);
            Assert.All(calendario.Festivos, f => Assert.Equal(tipo.Id, f.TipoFestivoId));
            calendario.Descripcion = "Calendario renombrado";
            calendarios.SaveOrUpdate(calendario);
            Assert.Equal("Calendario renombrado", calendarios.GetById(calendario.Id).Descripcion);

            // A holiday of another year is refused by the calendar's rules.
            calendario = calendarios.GetById(calendario.Id);
            var otroAnyo = calendarios.NewFestivoDto();
            otroAnyo.Fecha = new DateTime(calendario.Anyo + 1, 1, 1);
            otroAnyo.TipoFestivoId = tipo.Id;
            calendario.Festivos.Add(otroAnyo);
            Assert.Throws<ValidationException>(() => calendarios.SaveOrUpdate(calendario));

            // Print asks for the calendar's printed PDF: none ships for a calendar the user makes.
            Assert.Equal(string.Empty, calendarios.GetCalendarioPdf(calendario));

            calendarios.Delete(calendario.Id);
            Assert.Null(calendarios.GetById(calendario.Id));
        }

        [Fact]
        public void ACnaeTableIsMadeWithALineAndItsRatesEditedRefusedAndDeleted()
        {
            StartFixture.SignIn();
            // ListCodigoCNAE.New opens EditCodigoCNAE on NewDto (GetLineasCodigoCnae keeps a new
            // table's lines as they are); a line with its rates is added and the table saved.
            var codigos = ContainerBootstrapper.Resolve<ICodigoCNAEService>();
            var codigo = codigos.NewDto();
            codigos.GetLineasCodigoCnae(codigo);
            codigo.Anyo = 2001;
            codigo.Mes = 1;
            codigo.Nombre = "CNAE de prueba";
            codigo.LineasCodigoCnae.Add(new LineaCodigoCNAEDto
            {
                Codigo = "0111",
                Descripcion = "Cultivo de cereales",
                PorcentajesCNAE = new List<PorcentajeCNAEDto> { new PorcentajeCNAEDto { Anyo = 2001, PorcentajeIT = 1.5m, PorcentajeIMS = 1.1m } }
            });
            codigo = codigos.SaveOrUpdate(codigo);

            // Reopened from the list: the lines are read by GetLineasCodigoCnae; a rate edited.
            codigo = codigos.GetById(codigo.Id);
            var linea = Assert.Single(codigos.GetLineasCodigoCnae(codigo));
            Assert.Equal("0111", linea.Codigo);
            Assert.Equal(1.5m, Assert.Single(linea.PorcentajesCNAE).PorcentajeIT);
            linea.PorcentajesCNAE.Single().PorcentajeIT = 1.6m;
            codigos.SaveOrUpdate(codigo);
            codigo = codigos.GetById(codigo.Id);
            Assert.Equal(1.6m, codigos.GetLineasCodigoCnae(codigo).Single().PorcentajesCNAE.Single().PorcentajeIT);

            // A rate over 100 is refused by the line's rules.
            codigo.LineasCodigoCnae.Single().PorcentajesCNAE.Single().PorcentajeIMS = 101m;
            Assert.Throws<ValidationException>(() => codigos.SaveOrUpdate(codigo));

            codigos.Delete(codigo.Id);
            Assert.DoesNotContain(codigos.GetAll(), c => c.Id == codigo.Id);
        }

        [Fact]
        public void AHouseholdRateGroupsLimitsAreReadOnceEachThroughTheSeaRegimesService()
        {
            StartFixture.SignIn();
            // A household group with three pay bands, saved as EditGrupoTarifaRegimenEmpleadosHogar saves it.
            var hogar = ContainerBootstrapper.Resolve<IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>>();
            var grupo = hogar.NewDto();
            grupo.Anyo = 2001;
            grupo.RegimenId = hogar.GetRegimenes().Single(r => r.CodigoSeguridadSocial == "0138").Id;
            foreach (decimal desde in new[] { 0m, 300m, 600m })
                grupo.LimitesEmpleadosHogar.Add(new LimiteRegimenEmpleadosHogarDto { DesdeRetribucion = desde, HastaRetribucion = desde + 299.99m, CotizacionMensual = desde + 250m });
            grupo = hogar.SaveOrUpdate(grupo);
            try
            {
                // Three bands stored, three read: each once (not once per band, nine).
                var limites = ContainerBootstrapper.Resolve<IGruposTarifaService<GrupoTarifaRegimenMarDto>>().GetLimitesEmpleadosHogar(grupo.Id);
                Assert.Equal(new[] { 250m, 550m, 850m }, limites.Select(l => l.CotizacionMensual).OrderBy(c => c));
            }
            finally
            {
                hogar.Delete(grupo.Id);
            }
        }
    }
}
