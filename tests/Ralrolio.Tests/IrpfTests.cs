using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// IRPF: the returns calculated from a company's accumulated amounts and professionals' invoices,
    /// a worker's accumulated amounts, and the invoices by residence.
    /// </summary>
    [Collection("Start")]
    public class IrpfTests
    {
        private const int Ejercicio = 2026;
        private static Datos datos;

        public IrpfTests()
        {
            StartFixture.SignIn();
            if (datos == null) datos = new Datos();
            StartFixture.ChooseCompany(datos.EmpresaId);
        }

        [Fact]
        public void Forms111And190AreCalculatedFromTwoWorkersAndAResidentProfessional()
        {
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            Assert.IsType<DeclaracionService>(service);

            // 1T: two workers paid 2000 a month with 300 withheld, January to March; the resident's invoice
            Modelo111AEATDto primerTrimestre = service.GetModelo111Calculado<Modelo111AEATDto, Modelo111AEAT>(Datos.NifEmpresa, Ejercicio, typeof(PeriodoTrimestral))
                                                      .Single(m => m.Periodo.Codigo == "1T");
            Assert.Equal(2, primerTrimestre.C_01);
            Assert.Equal(12000m, primerTrimestre.C_02);
            Assert.Equal(1800m, primerTrimestre.C_03);
            Assert.Equal(1, primerTrimestre.C_07);
            Assert.Equal(1000m, primerTrimestre.C_08);
            Assert.Equal(150m, primerTrimestre.C_09);
            Assert.Equal(1950m, primerTrimestre.C_30);

            Modelo190AEATDto anual = service.GetModelo190Calculado<Modelo190AEATDto, Modelo190AEAT>(Datos.NifEmpresa, Ejercicio);
            Assert.Equal(Datos.NifEmpresa, anual.NifCif);
            Assert.Equal(new[] { "A", "A", "G" }, anual.Registros.Select(r => r.Clave).OrderBy(c => c));
            Assert.All(anual.Registros.Where(r => r.Clave == "A"), r => { Assert.Equal(6000m, r.Percepcion); Assert.Equal(900m, r.Retenciones); });
            RegistroModeloDto profesional = anual.Registros.Single(r => r.Clave == "G");
            Assert.Equal(Datos.NifResidente, profesional.NIF);
            Assert.Equal(13000m, anual.TotalPercepciones);
            Assert.Equal(1950m, anual.TotalRetenciones);
        }

        [Fact]
        public void TheNonResidentsInvoiceGoesToForm296AndNotTo190()
        {
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();

            Modelo296AEATDto noResidentes = service.GetModelo296Calculado<Modelo296AEATDto, Modelo296AEAT>(Datos.NifEmpresa, Ejercicio);
            RegistroModeloDto registro = Assert.Single(noResidentes.Registros);
            Assert.Equal(Datos.NifNoResidente, registro.NIF);
            Assert.Equal(2000m, registro.Percepcion);
            Assert.Equal(480m, registro.Retenciones);
            Assert.Equal(24m, registro.PorcentajeIRPF);

            Assert.DoesNotContain(service.GetModelo190Calculado<Modelo190AEATDto, Modelo190AEAT>(Datos.NifEmpresa, Ejercicio).Registros, r => r.NIF == Datos.NifNoResidente);
        }

        [Fact]
        public void TheAccumulatedIrpfOfAWorkerIsSavedAndReadBackForTheYear()
        {
            var service = ContainerBootstrapper.Resolve<IAcumuladoIRPFService>();

            // the worker's accumulated-IRPF screen: one entry a record (ficha), twelve months each
            var anyo = Assert.Single(service.GetDatosAcumuladoIRPF(datos.TrabajadorIds[0], Ejercicio - 1));
            Assert.Equal(12, anyo.Acumulados.Count);
            var abril = anyo.Acumulados.Single(a => a.Mes == 4);
            abril.EnableTrackChanges(); // as the screen's grid tracks its rows
            abril.Retribuciones = 2500m;
            abril.Retenciones = 400m;
            Assert.True(service.SaveDatosAcumuladoIRPF(anyo));

            var leido = Assert.Single(service.GetDatosAcumuladoIRPF(datos.TrabajadorIds[0], Ejercicio - 1));
            Assert.Equal(2500m, leido.Acumulados.Single(a => a.Mes == 4).Retribuciones);
            Assert.Equal(400m, leido.Acumulados.Single(a => a.Mes == 4).Retenciones);
            Assert.Equal(2500m, leido.Acumulados.Sum(a => a.Retribuciones ?? 0));
        }

        [Fact]
        public void TwoInvoicesAreListedByResidenceWithTheirWithholdingRate()
        {
            var service = ContainerBootstrapper.Resolve<IFacturaProfesionalService>();

            FacturaProfesionalDto residente = Assert.Single(service.GetFacturasProfesional(null, datos.EmpresaId, null, true));
            Assert.Equal(Datos.NifResidente, residente.Profesional.NifCif);
            Assert.Equal(15m, residente.PorcentajeRetencion);

            FacturaProfesionalDto noResidente = Assert.Single(service.GetFacturasProfesional(null, datos.EmpresaId, null, false));
            Assert.Equal(Datos.NifNoResidente, noResidente.Profesional.NifCif);
            Assert.Equal(24m, noResidente.PorcentajeRetencion);
        }

        [Fact]
        public void TheDetailOfEconomicActivitiesListsTheProfessionalsInvoicesOfThePeriod()
        {
            FacturaProfesionalDto factura = ContainerBootstrapper.Resolve<IFacturaProfesionalService>().GetFacturasProfesional(null, datos.EmpresaId, null, true).Single();
            var declaraciones = ContainerBootstrapper.Resolve<IDeclaracionService>();
            var profesionales = new List<TrabajadorListadoDto> { new TrabajadorListadoDto { Id = factura.Profesional.Id } };
            var empresas = new List<EmpresaLaboralListadoDto> { new EmpresaLaboralListadoDto { IdEmpresaOriginal = datos.EmpresaId } };
            var listados = ContainerBootstrapper.Resolve<IListadoService>();

            var primerTrimestre = Assert.Single(listados.GeDtoListadoDetalleActividadesEconomicas(profesionales, Ejercicio, declaraciones.GetTiposPeriodoTrimestrales().Single(p => p.Codigo == "1T"), empresas));
            Assert.Equal(factura.Id, Assert.Single(primerTrimestre.Facturas).Id);
            var segundoTrimestre = Assert.Single(listados.GeDtoListadoDetalleActividadesEconomicas(profesionales, Ejercicio, declaraciones.GetTiposPeriodoTrimestrales().Single(p => p.Codigo == "2T"), empresas));
            Assert.Empty(segundoTrimestre.Facturas);
        }

        [Fact]
        public void ThePeriodsOfTheReturnsAreSeededAsMonthsAndQuarters()
        {
            var periodos = ContainerBootstrapper.Resolve<IDeclaracionService>().GetAllTiposPeriodo();

            Assert.Equal(new[] { "1T", "2T", "3T", "4T", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" },
                         periodos.Select(p => p.Codigo));
        }

        /// <summary>
        /// The data the IRPF jobs read, made once a run: a company with two workers whose January to March accumulated amounts are saved through
        /// their screen's service, and a resident's and a non-resident's invoice saved through theirs.
        /// </summary>
        private class Datos
        {
            public const string NifEmpresa = "B10000009";
            public const string NifResidente = "12345678Z";
            public const string NifNoResidente = "X9999999Z";

            public int EmpresaId { get; }
            public List<int> TrabajadorIds { get; } = new List<int>();

            public Datos()
            {
                using (var context = new RalrolioUnitOfWork())
                {
                    Empresa empresa = EmpresaFactory.CreateEmpresa().WithName("Irpf").WithRazonSocial("Irpf").WithCodigo("IRPF").WithCifNif(NifEmpresa);
                    var empresaLaboral = EmpresaLaboralFactory.CreateEmpresa(empresa,
                        context.Set<TipoCondicionCalculoEmpresa>().ToList().Select(CentroFactory.CreateCondicionCalculoEmpresa).ToList(),
                        context.Set<Regimen>().FirstOrDefault(), null, null, null, null, null);
                    context.Set<EmpresaLaboral>().Add(empresaLaboral);
                    context.SaveChanges();
                    EmpresaId = empresa.Id;

                    var claveA = context.Set<ClavePercepcionIrpf>().First(c => c.Codigo == "A");
                    foreach (var nif in new[] { "11111111H", "22222222J" })
                    {
                        Trabajador trabajador = TrabajadorFactory.CreateTrabajador(empresaLaboral.Id);
                        trabajador.Empresa = empresaLaboral;
                        trabajador.NifCif = nif;
                        trabajador.Nombre = "Trabajador";
                        trabajador.Apellido = nif;
                        trabajador.CodigoTrabajador = nif.Substring(0, 3);
                        Ficha ficha = TrabajadorFactory.CreateFicha(trabajador, claveA);
                        ficha.DatosIdentificacion.CentroTrabajo = empresaLaboral.MainCentro;
                        ficha.DatosContrato.FechaAlta = new DateTime(Ejercicio - 1, 1, 1);
                        trabajador.Fichas.Add(ficha);
                        context.Set<Trabajador>().Add(trabajador);
                        context.SaveChanges();
                        TrabajadorIds.Add(trabajador.Id);
                    }
                }

                var acumulados = ContainerBootstrapper.Resolve<IAcumuladoIRPFService>();
                foreach (int id in TrabajadorIds)
                {
                    var anyo = acumulados.GetDatosAcumuladoIRPF(id, Ejercicio).Single();
                    foreach (var mes in anyo.Acumulados.Where(a => a.Mes <= 3))
                    {
                        mes.EnableTrackChanges(); // as the screen's grid tracks its rows
                        mes.IRPF = 15m;
                        mes.Retribuciones = 2000m;
                        mes.Retenciones = 300m;
                    }
                    acumulados.SaveDatosAcumuladoIRPF(anyo);
                }

                var facturas = ContainerBootstrapper.Resolve<IFacturaProfesionalService>();
                GuardarFactura(facturas, true, NifResidente, 1000m, 150m);
                GuardarFactura(facturas, false, NifNoResidente, 2000m, 480m);
            }

            private void GuardarFactura(IFacturaProfesionalService facturas, bool residente, string nif, decimal baseRetencion, decimal retencion)
            {
                // as the invoice lists' new row: the service's new invoice, resident as the list is
                FacturaProfesionalDto factura = facturas.NewDto();
                factura.Profesional.Residente = residente;
                factura.Profesional.NifCif = nif;
                factura.Profesional.Nombre = "Profesional " + nif;
                if (residente) factura.Profesional.DomicilioResidente = new DomicilioDto { CodigoPostal = "28001" };
                factura.Empresa = new EmpresaListDto { Id = EmpresaId };
                factura.ClavePercepcionIrpf = facturas.GetAllClaves().First(c => c.Codigo == "G");
                factura.SubClavePercepcionIrpf = facturas.GetAllSubclaves().First();
                factura.FechaFactura = factura.FechaLiquidacion = new DateTime(Ejercicio, 2, 15);
                factura.NumFacturaDocumento = nif;
                factura.BaseRetencion = baseRetencion;
                factura.ImporteRetencion = retencion;
                facturas.SaveOrUpdate(factura);
            }
        }
    }
}
