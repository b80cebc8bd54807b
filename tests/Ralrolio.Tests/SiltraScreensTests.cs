using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The SILTRA file screens written for the menu entries that opened nothing, followed through
    /// their service calls in their order.
    /// </summary>
    [Collection("Start")]
    public class SiltraScreensTests
    {
        private static int claves = 3000;

        /// <summary>A sender with its SILTRA folder and one sub-folder for the screen's files.</summary>
        private static AutorizadoSistemaRedDto Autorizado(Action<AutorizadoSistemaRedDto, string> carpeta)
        {
            var service = ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>();
            AutorizadoSistemaRedDto autorizado = service.NewDto();
            autorizado.ClaveAutorizacion = (++claves).ToString();
            autorizado.NombreTitularAutorizacion = "Autorizado de pruebas";
            autorizado.DirectorioInstalacionSiltra = Path.Combine(Path.GetTempPath(), "siltra_" + Guid.NewGuid().ToString("N"));
            carpeta(autorizado, Directory.CreateDirectory(Path.Combine(autorizado.DirectorioInstalacionSiltra, "FICHEROS")).FullName);
            autorizado.TipoEnvioSiltra = service.GetTiposEnvioSiltra().Single(t => t.Value == TipoEnvioAutorizadoSistemaSiltraEnum.Practicas);
            return service.SaveOrUpdate(autorizado);
        }

        [Fact]
        public void TheCRAFileScreenWritesTheMonthsSalaryConceptsOfTheTickedWorkersIntoTheSendersCRAFolder()
        {
            var octubre = new DateTime(2026, 10, 1);
            TrabajadorDto carmen = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Carmen", "45678912S", octubre, 1500m);
            // Her social-security number, as the worker screen records it.
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador entidad = repositoryFactory.GetById<Trabajador>(carmen.Id);
            entidad.NAF = "281234567840";
            repositoryFactory.SaveOrUpdate(entidad);
            Nomina nomina = WorkerPayrollTests.Calcular(carmen.Id, octubre);
            int autorizadoId = Autorizado((a, carpeta) => a.DirectorioFicherosCra = carpeta).Id;
            // The kinds of action are an empty master in the seed: the test adds the one it uses.
            using (var context = new RalrolioUnitOfWork())
            {
                TipoActuacion tipoActuacion = context.Set<TipoActuacion>().Create();
                tipoActuacion.Codigo = "T9";
                tipoActuacion.Descripcion = "Actuacion de pruebas";
                context.Set<TipoActuacion>().Add(tipoActuacion);
                context.SaveChanges();
            }
            // The CRA concepts are an empty master too: the salary base (code 2) of her agreement gets one for this test.
            int conceptoId;
            using (var context = new RalrolioUnitOfWork())
            {
                Trabajador trabajador = context.Set<Trabajador>().Find(carmen.Id);
                var concepto = trabajador.UltimaFicha().DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.First(c => c.Codigo == 2);
                concepto.ConceptoCRA = new ConceptoCRA("0001", "Salario de pruebas") { InclusionBBCC = true };
                context.SaveChanges();
                conceptoId = concepto.Id;
            }
            try
            {
                StartFixture.SignIn();
                var service = ContainerBootstrapper.Resolve<IFicheroCRAService>();
                var listado = ContainerBootstrapper.Resolve<IListadoService>();

                // As FicheroCRAViewModel: the regimes and kinds of action to choose from, the sender among the listed ones,
                // the month's workers with payslips of the companies with payslips, the ticked ones sent to the calculation.
                Assert.Contains(service.GetRegimenes(), r => r.CodigoSeguridadSocial == "0111");
                TipoActuacionDto tipo = service.GetTiposActuacion().Single(t => t.Codigo == "T9");
                AutorizadoSistemaRedDto autorizado = ContainerBootstrapper.Resolve<IFicheroSiltraService>().GetAutorizadosSistemaRed().Single(a => a.Id == autorizadoId);
                List<CentroListadoDto> centros = listado.GetEmpresasCentrosConNominas(octubre).SelectMany(e => e.Centros).ToList();
                TrabajadorListadoDto fila = Assert.Single(listado.GetTrabajadoresConNominas(centros, octubre, octubre.EndOfMonth()), t => t.Id == carmen.Id);

                ResultadoFicheroCRADto resultado = service.CalculateFicheroCRA(new List<TrabajadorListadoDto> { fila }, octubre, tipo, "123", autorizado);

                Assert.True(resultado.Fichero.Ruta != null, string.Join(" | ", resultado.Lineas.Select(l => l.ErrorInfo + " " + l.ConceptoCRA + " " + l.Importe)));
                Assert.Equal(autorizado.DirectorioFicherosCra, Path.GetDirectoryName(resultado.Fichero.Ruta));
                string texto = File.ReadAllText(resultado.Fichero.Ruta);
                // Header: "ETI" + "CRA1" + "2" + "WS" + "12" + "3", the key to 8 digits.
                Assert.StartsWith("ETICRA12WS123" + autorizado.ClaveAutorizacion.PadLeft(8, '0'), texto);
                Assert.Contains("TRB", texto);
                Assert.Contains("CRE", texto);
                Assert.Contains("T9", texto);
                Assert.All(resultado.Lineas, l => Assert.False(l.EsError, l.ErrorInfo));
                Assert.Contains(resultado.Lineas, l => l.Trabajador == nomina.Trabajador.NombreCompleto && l.Mes == 10 && l.Regimen == "0111" && l.Importe == 1500m);

                // A month without the worker's receipts writes no file: the screen then says no file was made.
                ResultadoFicheroCRADto vacio = service.CalculateFicheroCRA(new List<TrabajadorListadoDto> { fila }, octubre.AddMonths(-3), tipo, "123", autorizado);
                Assert.Null(vacio.Fichero.Ruta);
                Assert.Empty(vacio.Lineas);
            }
            finally
            {
                using (var context = new RalrolioUnitOfWork())
                {
                    var concepto = context.Set<ConceptoSalarialConvenio>().Find(conceptoId);
                    if (concepto.ConceptoCRA != null)
                        concepto.ConceptoCRA = null;
                    context.SaveChanges();
                }
            }
        }
    }
}
