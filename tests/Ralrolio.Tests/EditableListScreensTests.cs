using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Notificacion;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Domain.Entities.Notificaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The master screens on BaseEditableListViewModel with their own steps (contract clauses, extra-pay
    /// groups, wage items, notifications) followed through their service calls, in their order.
    /// </summary>
    [Collection("Start")]
    public class EditableListScreensTests
    {
        [Fact]
        public void AnExtraPayGroupKeepsTheItemsAddedToItEachOnAMasterWageItem()
        {
            StartFixture.SignIn();
            var grupos = ContainerBootstrapper.Resolve<IConceptosPagasGarantiasService>();
            // The items are chosen among the master wage items, each row carrying its code.
            var salarioBase = grupos.GetConceptosSalariales().Single(c => c.Codigo == 2);
            var grupo = grupos.NewDto();
            grupo.Codigo = 91;
            // NewConcepto on the selected group, the item's flags ticked in the lower grid.
            var concepto = grupos.NewConcepto();
            concepto.ConceptoSalarial = salarioBase;
            concepto.PagasExtra = true;
            concepto.DiasPaga = 30;
            concepto.Parent = grupo;
            grupo.Conceptos.Add(concepto);
            grupos.SaveOrUpdate(grupo);

            var leido = Assert.Single(grupos.GetAll().Single(g => g.Codigo == 91).Conceptos);
            Assert.Equal(2, leido.ConceptoSalarial.Codigo);
            Assert.True(leido.PagasExtra);
            Assert.Equal(30m, leido.DiasPaga);
        }

        [Fact]
        public void TheWageItemsScreenListsTheMastersAndNotTheAgreementsCopies()
        {
            StartFixture.SignIn();
            var conceptos = ContainerBootstrapper.Resolve<IConceptosSalarialesService>();
            // An agreement's copy of the salary base, as the agreement screen saves it.
            var r = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            r.SaveOrUpdate(conceptos.CloneConceptoConvenioEntity(conceptos.GetConceptosSalarialesMaestro().Single(c => c.Codigo == 2).Id));

            var maestros = conceptos.GetConceptosSalarialesMaestro();
            Assert.Single(maestros, c => c.Codigo == 2);
            Assert.All(maestros, c => Assert.True(c.EsMaestro));
            Assert.True(conceptos.GetAll().Count(c => c.Codigo == 2) > 1);
        }

        [Fact]
        public void AProvinceIsMadeAndRenamedOnItsScreens()
        {
            StartFixture.SignIn();
            // ListProvincia.New opens the edit screen on NewDto; its Save sends the DTO, reopened and renamed.
            var provincias = ContainerBootstrapper.Resolve<IProvinciaService>();
            var provincia = provincias.NewDto();
            provincia.Codigo = "99";
            provincia.Nombre = "Provincia de prueba";
            provincia = provincias.SaveOrUpdate(provincia);
            provincia = provincias.GetById(provincia.Id);
            provincia.Nombre = "Provincia renombrada";
            provincias.SaveOrUpdate(provincia);
            Assert.Equal("Provincia renombrada", provincias.GetAll().Single(p => p.Codigo == "99").Nombre);
        }

        [Fact]
        public void AProfessionalIsRefusedWithoutItsTaxNumberThenSavedAndDeleted()
        {
            StartFixture.SignIn();

            // The professional's edit screen refuses a DTO without its tax number, with the DTO's message.
            var profesionales = ContainerBootstrapper.Resolve<IProfesionalService>();
            var profesional = profesionales.NewDto();
            profesional.Nombre = "Ana";
            Assert.False(profesional.IsValid);
            Assert.False(string.IsNullOrEmpty(profesional.Error));
            profesional.NifCif = "12345678Z";
            // A new professional is resident: with the screen's resident postcode box empty the service refuses it; typed in, saved.
            Assert.True(profesional.Residente);
            Assert.Throws<ValidationException>(() => profesionales.SaveOrUpdate(profesional));
            profesional.DomicilioResidente.CodigoPostal = "28001";
            Assert.True(profesional.IsValid, profesional.Error);
            profesional = profesionales.SaveOrUpdate(profesional);
            Assert.Contains(profesionales.GetAll(), p => p.NifCif == "12345678Z" && p.Nombre == "Ana");
            // Opened again from the list, with its address.
            Assert.Equal("28001", profesionales.GetById(profesional.Id).DomicilioResidente.CodigoPostal);
            // With no invoices, Delete removes it (IrpfTests leaves another professional with this tax number).
            profesionales.Delete(profesional.Id);
            Assert.DoesNotContain(profesionales.GetAll(), p => p.Id == profesional.Id);
        }

        [Fact]
        public void AResidentMadeOnTheInvoicesListWithoutAnAddressIsSavedOnItsScreenWithThePostcodeTyped()
        {
            // A resident professional made on the residents' invoices list of a company of its own is stored without an address.
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("PR2", "B53053062");
            IrpfTests.Datos.GuardarFactura(empresa.Id, true, "53053056Z", 1000m, 150m);
            var profesionales = ContainerBootstrapper.Resolve<IProfesionalService>();
            ProfesionalDto fila = profesionales.GetAll().Single(p => p.NifCif == "53053056Z");
            Assert.Null(fila.DomicilioResidente);
            // Opened on the professional's screen, 25001 typed in its resident postcode box, saved and opened again.
            ProfesionalDto profesional = profesionales.GetById(fila.Id);
            profesional.DomicilioResidente.CodigoPostal = "25001";
            profesionales.SaveOrUpdate(profesional);
            Assert.Equal("25001", profesionales.GetById(fila.Id).DomicilioResidente.CodigoPostal);
        }

        [Fact]
        public void AFileImportedOnTheResidentsInvoicesListStoresTheInvoicesOfAKnownAndANewProfessional()
        {
            // A company of its own with a resident professional already on its invoices list (1,000.00, 150.00 withheld).
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("FI9", "B69069060");
            IrpfTests.Datos.GuardarFactura(empresa.Id, true, "69069001R", 1000m, 150m);
            // The text file the user picks: an invoice of the known professional, one of a company the program lacks, one of a
            // new professional.
            var facturas = ContainerBootstrapper.Resolve<IFacturaProfesionalService>();
            Assert.True(Importar(facturas, "B69069060;TALLERES FI9;69069001R;PROFESIONAL CONOCIDO;15/04/2026;FI-1;;;G;01;1800,00;270,00;0;;0;0;25;LAB;",
                "B69069061;OTRA;69069003A;SIN EMPRESA;20/05/2026;FI-3;;;G;01;500,00;75,00;0;;0;0;08;LAB;",
                "B69069060;TALLERES FI9;69069002W;MONTSERRAT FARRE;20/05/2026;FI-2;;;G;01;650,00;45,50;0;;0;0;08;LAB;"));

            // 45.50 / 650.00 = 7 %, 270.00 / 1,800.00 = 15 %; no accrual year, as on a new invoice.
            Assert.Equal(new[] { "FI-2 69069002W 650.00 45.50 7.00 ", "FI-1 69069001R 1800.00 270.00 15.00 " }, facturas.GetFacturasProfesional(null, empresa.Id, null, true)
                .Where(f => f.NumFacturaDocumento.StartsWith("FI-")).Select(f => $"{f.NumFacturaDocumento} {f.Profesional.NifCif} {f.BaseRetencion:0.00} {f.ImporteRetencion:0.00} {f.PorcentajeRetencion:0.00} {f.EjercicioDevengo}"));
            // The known professional is not made again; the line of no known company stores neither its invoice nor its professional.
            Assert.Single(ContainerBootstrapper.Resolve<IProfesionalService>().GetAll(), p => p.NifCif == "69069001R");
            Assert.Null(facturas.GetProfesionalByNif("69069003A", true));
        }

        [Fact]
        public void AResidentSavedOnHisScreenKeepsHisPostcodeAfterAnImportAndTakesTheLinesProvince()
        {
            // A resident saved on his own screen (EditProfesional) with postcode 25007: his address has no province (no box there).
            WorkerTests.CompanyWithOneCentre("FI7", "B76076066");
            var profesionales = ContainerBootstrapper.Resolve<IProfesionalService>();
            ProfesionalDto profesional = profesionales.NewDto();
            profesional.NifCif = "76076001M";
            profesional.Nombre = "Jordi Puig";
            profesional.DomicilioResidente.CodigoPostal = "25007";
            profesional = profesionales.SaveOrUpdate(profesional);
            // A line of his in a file, province 25.
            Assert.True(Importar(ContainerBootstrapper.Resolve<IFacturaProfesionalService>(), "B76076066;TALLERES FI7;76076001M;JORDI PUIG;10/03/2026;FI7-1;;;G;01;1200,00;180,00;0;;0;0;25;LAB;"));
            // Reopened on his screen: his postcode kept and the line's province (the import gave him a new address with only the province).
            var domicilio = ContainerBootstrapper.Resolve<IProfesionalService>().GetById(profesional.Id).DomicilioResidente;
            Assert.Equal("25007 25", $"{domicilio.CodigoPostal} {domicilio.Provincia?.Codigo}");
        }

        [Fact]
        public void AStoredInvoiceWithAnAccrualYearRepeatedInAFileIsUpdated()
        {
            // An invoice entered on the residents' list and corrected there: invoice 22/12/2025, settled 14/01/2026, accrual year 2025.
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("FI8", "B76076074");
            IrpfTests.Datos.GuardarFactura(empresa.Id, true, "76076002Y", 1000m, 150m);
            var facturas = ContainerBootstrapper.Resolve<IFacturaProfesionalService>();
            FacturaProfesionalDto factura = facturas.GetFacturasProfesional(null, empresa.Id, null, true).Single();
            factura.FechaFactura = new DateTime(2025, 12, 22);
            factura.FechaLiquidacion = new DateTime(2026, 1, 14);
            factura.EjercicioDevengo = 2025;
            facturas.SaveOrUpdate(factura);
            // Repeated in a file (same date and number) with 1,400.00 / 210.00: settled on the invoice date, 22/12/2025, so the
            // accrual year 2025 is no longer earlier and is cleared (the line was refused, 2025 not < 2025).
            Assert.True(Importar(facturas, "B76076074;TALLERES FI8;76076002Y;PROFESIONAL;22/12/2025;76076002Y;;;G;01;1400,00;210,00;0;;0;0;25;LAB;"));
            factura = facturas.GetFacturasProfesional(null, empresa.Id, null, true).Single();
            Assert.Equal("2025-12-22 1400.00 210.00 ", $"{factura.FechaLiquidacion:yyyy-MM-dd} {factura.BaseRetencion:0.00} {factura.ImporteRetencion:0.00} {factura.EjercicioDevengo}");
        }

        /// <summary>
        /// ImportDataOption on a text file the user picks, written on a Spanish machine: its lines read and imported by the list's service.
        /// </summary>
        private static bool Importar(IFacturaProfesionalService facturas, params string[] lineas)
        {
            string fichero = Path.GetTempFileName();
            File.WriteAllLines(fichero, lineas);
            CultureInfo cultura = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                return facturas.ImportarFacturas(File.ReadAllLines(fichero).ToList(), false);
            }
            finally { CultureInfo.CurrentCulture = cultura; }
        }
    }

    public partial class AgreementTests
    {
        [Fact]
        public void TheNotificationsScreenTellsTheUserOnceOfAnExpiredAgreementUntilItIsRead()
        {
            var usuario = StartFixture.SignIn();
            var datos = EmpresaConConvenioYDosTrabajadores("N9");
            var r = Repositorio;
            var convenio = r.GetById<ConvenioEmpresa>(datos.Convenio.Id);
            convenio.FechaCaducidad = DateTime.Today.AddDays(-1);
            r.SaveOrUpdate(convenio);

            // The screen opens: the agreements' notifications are brought up to date, then the user's are listed.
            var notificaciones = ContainerBootstrapper.Resolve<INotificacionService>();
            var antes = notificaciones.HasNotificacionesConvenio(usuario);
            var nota = Assert.Single(notificaciones.GetAll(), n => n.RalrolioUser?.Id == usuario.Id && n.Descripcion.Contains(datos.Convenio.Descripcion) && n.Descripcion.Contains("caducado"));
            Assert.Equal(TipoNotificacionEnum.Convenio, nota.TipoNotificacion);
            Assert.False(nota.Leido);

            // Opened again, the same agreement is not told twice; marked read and saved, it leaves the count.
            Assert.Equal(antes, notificaciones.HasNotificacionesConvenio(usuario));
            nota.Leido = true;
            notificaciones.SaveOrUpdate(nota);
            Assert.Equal(antes - 1, notificaciones.HasNotificacionesConvenio(usuario));
            notificaciones.Delete(nota.Id);
            Assert.DoesNotContain(notificaciones.GetAll(), n => n.Id == nota.Id);
        }
    }
}
