/*
 * Defines a contract for a bulk transfer of companies, workers and agreements supplied as
 * DataTables, plus a per-worker notice text.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using System.Data;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso
{
    public interface IImportEmpresaLaboralService : ITransientDependency
    {
        /// <summary>
        /// The tables are passed by ref, so implementations may replace the caller's DataTable
        /// references.
        /// </summary>
        void EjecutarTraspaso(ref DataTable empresas, ref DataTable trabajadores, ref DataTable convenios);
        void TraspasarTrabajadores(ref DataTable trabajadores);

        string GetAviso(TrabajadorListadoDto t);
    }
}
