/*
 * Contract for dashboard statistics on one company: worker counts by age, by centre and by
 * department of the main centre, payroll spending by department, and counts and costs of
 * calculated payrolls for a fiscal year. Results come in two shapes: statistic DTO lists for a
 * given date, and DevExpress chart SeriesPoint lists. It also loads and saves per-user
 * configuration.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Security;
using DevExpress.Xpf.Charts;
using System;
using System.Collections.Generic;
using Estadistica = Ralrolio.Evolution.Application.Dto.Auxiliar.EstadisticaDto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces
{
    public interface ICuadroMandosService : ITransientDependency, IDbContextScoped
    {
        IList<Estadistica> GetNumTrabajadoresEdad(DateTime dateTime, EmpresaDto Empresa);

        IList<Estadistica> GetTrabajadoresCentros(DateTime periodo, EmpresaDto empresa);
        IList<Estadistica> GetTrabajadoresDepartamentoMainCentro(DateTime dateTime, EmpresaDto empresa);
        IList<Estadistica> GetGastoNominaPorDepartamentoMainCentro(DateTime periodo, EmpresaDto empresa);

        /// <summary>
        /// Configuration is loaded by user id and saved back as a whole DTO.
        /// </summary>
        RalrolioUserConfigurationDto GetRalrolioUserConfiguration(int idUser);

        void SaveRalrolioUserConfiguration(RalrolioUserConfigurationDto configuration);

        /// <summary>
        /// SeriesPoint counterparts take only the company, with no date.
        /// </summary>
        IList<SeriesPoint> GetNumeroTrabajadoresEdad(EmpresaDto empresa);

        IList<SeriesPoint> CuadroTrabajadoresCentros(EmpresaDto empresa);

        IList<SeriesPoint> CuadroTrabajadoresDepartamentoMainCentro(EmpresaDto empresa);

        /// <summary>
        /// Takes the fiscal year, the company and twelve strings, p1 to p12; the cost variant below
        /// has the same signature.
        /// </summary>
        IList<SeriesPoint> CuadroNumNominasCalculadas(int ejercicio, EmpresaDto empresaDto, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12);

        IList<SeriesPoint> CuadroGastosNominasCalculadas(int ejercicio, EmpresaDto empresaDto, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12);
    }
}
