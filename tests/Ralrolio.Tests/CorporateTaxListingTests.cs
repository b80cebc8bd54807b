using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The workers in the corporate tax return (ListadoDeTrabajadoresEnImpuestoDeSociedadesViewModel), followed through its
    /// service calls on Iker's May payslip as the payroll listings' tests calculate it.
    /// </summary>
    [Collection("Start")]
    public class CorporateTaxListingTests
    {
        private static readonly DateTime Mayo = new DateTime(2026, 5, 1);

        [Fact]
        public void TheTickedWorkerOfTheMonthsPayslipsIsListedWithHisCompanysTotals()
        {
            Nomina nomina = Assert.Single(PayrollListingsTests.Calcular(Mayo, "Iker"));
            var listado = ContainerBootstrapper.Resolve<IListadoService>();

            // the ticked company and, of its workers of the month, Iker ticked
            EmpresaLaboralListadoDto empresa = listado.GetEmpresasCentros().Single(e => e.Id == nomina.EmpresaLaboral.Id);
            List<TrabajadorListadoDto> trabajadores = listado.GetTrabajadores(empresa.Centros.ToList(), Mayo, Mayo.EndOfMonth()).Where(t => t.Id == nomina.Trabajador.Id).ToList();
            TrabajadorListadoDto iker = Assert.Single(trabajadores);
            iker.IsSelected = true;

            // no grouping: the company's listing of the payslips wholly in May, Iker's record its one line
            DatosTrabajadorImpuestoSociedadesDto datos = listado.GetNominasByEmpresaIDAndPeriodos(empresa.Id, Mayo, Mayo.EndOfMonth(), trabajadores,
                TipoListadoDeSociedadesEnum.ListadoSociedades, empresa.NombreEmpresa, empresa.NifCif, null);
            Assert.Equal(empresa.NifCif, datos.CifEmpresa);
            Assert.Equal(nomina.Trabajador.CodigoTrabajador, Assert.Single(datos.Datos).CodigoTrabajador);
            Assert.Equal(6, datos.Fijos.Count);
            // a period the payslip does not lie wholly in lists no one
            Assert.Empty(listado.GetNominasByEmpresaIDAndPeriodos(empresa.Id, Mayo.AddDays(1), Mayo.EndOfMonth(), trabajadores,
                TipoListadoDeSociedadesEnum.ListadoSociedades, empresa.NombreEmpresa, empresa.NifCif, null).Datos);

            // grouped by centre: one block, Iker's centre, of the same line
            DatosTrabajadorImpuestoSociedadesDto bloque = Assert.Single(listado.GetDatosListadoSociedadesAgrupado(empresa.Id, Mayo, Mayo.EndOfMonth(), trabajadores,
                TipoListadoDeSociedadesEnum.ListadoSociedades, empresa.NombreEmpresa, empresa.NifCif, TipoAgrupacionSociedades.TipoListadoDeSociedadesEnum_Centro));
            Assert.Equal(nomina.Ficha.DatosIdentificacion.CentroTrabajo.ToString(), bloque.ValorAgrupacion);
            Assert.Equal(nomina.Trabajador.CodigoTrabajador, Assert.Single(bloque.Datos).CodigoTrabajador);

            // the ticked companies' joint totals: totals only
            DatosTrabajadorImpuestoSociedadesDto total = listado.GetNominasByEmpresaIDAndPeriodos(empresa.Id, Mayo, Mayo.EndOfMonth(), trabajadores,
                TipoListadoDeSociedadesEnum.ListadoSociedades, string.Empty, string.Empty, new List<int> { empresa.Id });
            Assert.True(total.IsTotalAgrupacion);
            Assert.Empty(total.Datos);
            Assert.Equal(6, total.Fijos.Count);
        }

        [Fact]
        public void TheTickedCompaniesJointTotalsCarryTheNameGivenAndThePriorYearOfEachOfThem()
        {
            // A second company, with no payslips, ticked first; then Iker's, whose May 2026 payslip is the
            // prior year of May 2027.
            WorkerTests.CompanyWithOneCentre("IS2", "B63636386");
            int otra = ContainerBootstrapper.Resolve<IEmpresaLaboralService>().GetAll().Single(e => e.Codigo == "IS2").Id;
            Nomina nomina = Assert.Single(PayrollListingsTests.Calcular(Mayo, "Iker"));
            List<TrabajadorListadoDto> trabajadores = PayrollListingsTests.TrabajadoresDe(nomina, Mayo);
            Assert.Single(trabajadores).IsSelected = true;

            DatosTrabajadorImpuestoSociedadesDto total = ContainerBootstrapper.Resolve<IListadoService>().GetNominasByEmpresaIDAndPeriodos(otra, Mayo.AddYears(1),
                Mayo.AddYears(1).EndOfMonth(), trabajadores, TipoListadoDeSociedadesEnum.ImpuestoSociedadesYCuentas, "GRUPO IS", "B63636386", new List<int> { otra, nomina.EmpresaLaboral.Id });

            // Iker, permanent and full time, 30 days contributed in May 2026 of a 360-day year: 30 / 360 = 0.0833.
            Assert.Equal("GRUPO IS B63636386 0.0833", total.NombreEmpresa + " " + total.CifEmpresa + " "
                + Math.Round(total.CifraMediaPersonalFijoEjercicioAnterior, 4).ToString(CultureInfo.InvariantCulture));
        }

        [Fact]
        public void AnAdultOnAPermanentContractIsListedOfAgeAndFijo()
        {
            // Iker, born 12/04/1981, on contract 100 (indefinido, full time): his May line is not a minor's ("N") and is "Fijo".
            Nomina nomina = Assert.Single(PayrollListingsTests.Calcular(Mayo, "Iker"));
            Assert.Equal(TipoContratoEnum.Indefinido, nomina.Ficha.DatosContrato.Contrato.Tipo.Value);
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto empresa = listado.GetEmpresasCentros().Single(e => e.Id == nomina.EmpresaLaboral.Id);
            List<TrabajadorListadoDto> trabajadores = PayrollListingsTests.TrabajadoresDe(nomina, Mayo);
            Assert.Single(trabajadores).IsSelected = true;

            DatosTrabajadorSociedadDto linea = Assert.Single(listado.GetNominasByEmpresaIDAndPeriodos(empresa.Id, Mayo, Mayo.EndOfMonth(), trabajadores,
                TipoListadoDeSociedadesEnum.ListadoSociedades, empresa.NombreEmpresa, empresa.NifCif, null).Datos);
            Assert.Equal(new[] { "N", "Fijo" }, new[] { linea.EsMenorEdad, linea.TipoContrato });
        }
    }
}
