/*
 * Collects the payslips with a settlement receipt for a set of workers within the month of a given
 * period. It orders them by company, centre and a chosen secondary key, repeats them for the
 * requested number of copies, and maps them to DTOs. A second method reduces a period to its month
 * bounds and hands them to a date-range overload.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Data;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Laboral.Domain.Enums;

    /// <summary>
    /// The listado service.
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency
    {
        public IList<NominaDto> GetDatosReciboFiniquitos(IList<TrabajadorListadoDto> trabajadores, DateTime periodo, TipoSecuencia2Enum secuencia, TipoOrganizacionCopiasEnum organizacionCopias, int numeroCopias)
        {
            List<Nomina> resultado = new List<Nomina>();
            // Only payslips lying wholly between these two bounds are kept, so one that starts
            // before or ends after the month is excluded.
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = fechaInicio.EndOfMonth();
            foreach (var trabajador in trabajadores)
            {
                // Runs one query per worker. The null check on Trabajador comes before reading its
                // Id, and payslips without a ReciboFiniquito are dropped.
                var nominas = RepositoryFactory.GetAll<Nomina>().Where(x => x.Trabajador != null && x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && x.ReciboFiniquito != null).ToList();
                if ((nominas != null) && (nominas.Count > 0))
                    resultado.AddRange(nominas);
            }
            switch (secuencia)
            {
                // Any secuencia other than Apellidos or Departamento falls back to company,
                // centre and worker code.
                default:
                    resultado = resultado.OrderBy(x => x.Empresa.Codigo).ThenBy(x => x.CodigoCentro).ThenBy(x => x.Trabajador.CodigoTrabajador).ToList();
                    break;
                case TipoSecuencia2Enum.TipoSecuencia2Enum_Apellidos:
                    // Sorts by SegundoApellido, then Apellido, then Nombre. Each worker must be a
                    // Persona, or the cast throws InvalidCastException.
                    resultado = resultado.OrderBy(x => x.Empresa.Codigo).ThenBy(x => x.CodigoCentro).ThenBy(x => ((Persona)x.Trabajador).SegundoApellido).ThenBy(x => ((Persona)x.Trabajador).Apellido).ThenBy(x => ((Persona)x.Trabajador).Nombre).ToList();
                    break;
                case TipoSecuencia2Enum.TipoSecuencia2Enum_DepartamentoTrabajador:
                    // The department key is the code of the first department on the Ficha. An
                    // empty string is used when the list is null or empty, or when that first
                    // entry has no Departamento.
                    resultado = resultado.OrderBy(x => x.Empresa.Codigo).ThenBy(x => x.CodigoCentro).ThenBy(x => x.Ficha.Departamentos != null && x.Ficha.Departamentos.Count > 0 ? x.Ficha.Departamentos.FirstOrDefault().Departamento != null ? x.Ficha.Departamentos.FirstOrDefault().Departamento.Codigo : "" : "").ThenBy(x => x.Trabajador.CodigoTrabajador).ToList();
                    break;
            }
            // A copy count of one, zero or less leaves the ordered list unchanged.
            if (numeroCopias > 1)
            {
                if (organizacionCopias == TipoOrganizacionCopiasEnum.TipoOrganizacionCopiasEnum_CopiasIntercaladas)
                {
                    // The list is snapshotted before Clear, since clearing resultado would
                    // otherwise empty the source being repeated.
                    List<Nomina> nominas = resultado.ToList();
                    resultado.Clear();
                    // Interleaved copies repeat the whole sequence: for A, B and three copies the
                    // result is A, B, A, B, A, B.
                    for (int i = 1; i <= numeroCopias; i++)
                    {
                        resultado.AddRange(nominas);
                    }
                }
                else
                {
                    List<Nomina> nominas = resultado.ToList();
                    resultado.Clear();
                    // Otherwise each payslip is repeated in place: for A, B and two copies the
                    // result is A, A, B, B.
                    foreach (var nomina in nominas)
                    {
                        for (int i = 1; i <= numeroCopias; i++)
                        {
                            resultado.Add(nomina);
                        }
                    }
                }
            }
            // Repeated entries are the same Nomina object added several times, each projected
            // through TypeAdapter.
            return resultado.ProjectedAsCollection<Nomina, NominaDto>(TypeAdapter);
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConFiniquitos(DateTime periodo)
        {
            // Same month bounds as in GetDatosReciboFiniquitos, so both methods look at the same
            // range of dates.
            DateTime fechaInicio = periodo.StartOfMonth();
            DateTime fechaFin = fechaInicio.EndOfMonth();
            return GetEmpresasCentrosConFiniquitos(fechaInicio, fechaFin);
        }
    }
}
