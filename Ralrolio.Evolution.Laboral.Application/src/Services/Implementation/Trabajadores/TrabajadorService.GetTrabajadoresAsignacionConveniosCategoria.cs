/*
 * Lists the workers of one company who have at least one record at a given work centre, for
 * assigning collective agreements and categories. A single projected query fetches each worker
 * with only their records at that centre and is materialised into memory. Each worker is then
 * mapped to a list DTO from their highest-numbered record there. Workers with no record at the
 * centre are left out.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    ///   Class TrabajadorService.
    /// </summary>
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {

        /// <summary>
        /// Returns an empty collection when no worker of the company has a record at the centre.
        /// </summary>
        public ObservableCollection<TrabajadorListDto> GetTrabajadoresAsignacionConveniosCategoria(int empresaLaboralId, int centroId)
        {
            List<TrabajadorListDto> asignacionConveniosCategorias = new List<TrabajadorListDto>();
            // The nested Where keeps only records whose identification data points at centroId.
            // The projection selects only the needed columns, and ToList runs the query once,
            // before the in-memory loop below.
            var query = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Id == empresaLaboralId)
                .Select(t => new
                {
                    t.Id,
                    t.CodigoTrabajador,
                    EmpresaLaboralId = t.EmpresaId,
                    t.Nombre,
                    t.Apellido,
                    t.SegundoApellido,
                    Nifcif = t.NifCif,
                    Fichas = t.Fichas
                    .Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centroId)
                    .Select(ficha => new
                    {
                        ficha.Id,
                        ficha.Numero,
                        IdCentro = centroId,
                        ConvenioTrabajador = ficha.DatosIdentificacion.ConvenioColectivo,
                        CategoriaTrabajador = ficha.DatosIdentificacion.CategoriaConvenio,
                        ficha.DatosContrato.FechaAlta,
                        ficha.DatosContrato.FechaBaja
                    })
                }).ToList();

            foreach (var item in query)
            {
                var trabajador = new TrabajadorListDto();
                //obtengo la ficha activa
                var ficha = item.Fichas.OrderBy(x => x.Numero).LastOrDefault();
                trabajador.Id = item.Id;
                trabajador.Nombre = item.Nombre;
                trabajador.Apellido = item.Apellido;
                trabajador.SegundoApellido = item.SegundoApellido;
                trabajador.NifCif = item.Nifcif;
                trabajador.CodigoTrabajador = item.CodigoTrabajador;
                trabajador.EmpresaLaboralId = item.EmpresaLaboralId;
                // A worker without a record at the centre is skipped, so that worker never reaches
                // the result.
                if (ficha != null)
                {
                    trabajador.IdFicha = ficha.Id;
                    trabajador.ConvenioTrabajadorList = ficha.ConvenioTrabajador.ProjectedAs<ConvenioListDto>();
                    trabajador.CategoriaTrabajadorList = ficha.CategoriaTrabajador.ProjectedAs<CategoriaListDto>();
                    trabajador.FechaAlta = ficha.FechaAlta;
                    trabajador.FechaBaja = ficha.FechaBaja;
                    // This is called only after FechaAlta and FechaBaja are assigned on the same
                    // DTO, and it checks against the current local time.
                    trabajador.EstaActivo = trabajador.ActivoEnDichaFecha(DateTime.Now);
                    // The warning is set for any end date, whether past or future. The date is
                    // formatted as day-month-year with a four-digit year.
                    if (trabajador.FechaBaja.HasValue) trabajador.Aviso = $"El trabajador posee una fecha de baja {trabajador.FechaBaja.Value.ToString("dd-MM-yyyy")}";
                    asignacionConveniosCategorias.Add(trabajador);
                }
            }
            return new ObservableCollection<TrabajadorListDto>(asignacionConveniosCategorias);
        }

    }
}
