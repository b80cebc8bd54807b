/*
 * Builds an IRPF accumulation listing DTO, either for a company or for a single worker. Both
 * public entry points turn the incoming DTOs into ids and load the matching AcumuladoIRPF entities
 * from the repository. They then call the shared CreateListadoAcumuladosIRPFTrabajadorNew with
 * header texts and a fixed set of flags. Each entry point calls LimmpiarLineasVacias on the result
 * before returning it. GetTiposAcumulados separately labels each month of a listing as manually
 * modified or calculated, from a list of accumulation DTOs.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        /// <summary>
        /// Company-level listing: the company name is the only header text, and the
        /// contribution-account code and worker name are passed as empty strings.
        /// </summary>
        public ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNewByEmpresa(int ejercicio, string nombreEmpresa, ObservableCollection<AcumuladoIRPFDto> acumulados, TipoPeriodoDto SelectedPeriodo)
        {
            // As on the per-worker path, the listing is built from the stored accumulations of
            // the ids passed; the long run of true flags is the same set that path passes.
            var idsAcumulados = acumulados.Select(x => x.Id).ToList();
            // Ids that have no stored entity are dropped, so an empty or unmatched collection
            // produces a listing built from no rows.
            var acumuladosEmpresa = RepositoryFactory.GetAll<AcumuladoIRPF>().Where((x) => idsAcumulados.Contains(x.Id)).ToList();
            ListadosAcumuladosIRPFTrabajadorDto elemento = CreateListadoAcumuladosIRPFTrabajadorNew(ejercicio, nombreEmpresa, string.Empty, string.Empty, acumuladosEmpresa, 0, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, SelectedPeriodo);
            // Runs after the listing is built, so trimming works on the finished lines.
            elemento.LimmpiarLineasVacias();
            return elemento;
        }

        /// <summary>
        /// For each month from 1 to 12, takes the first DTO whose Mes matches and sets that month's
        /// Tipo text. A month with no DTO keeps whatever value the listing already had, and extra
        /// DTOs for the same month are ignored. For example, one DTO with Mes 1 that has a
        /// modification and one with Mes 3 that has none give TipoEnero "Manual" and TipoMarzo
        /// "Calculado", and the other ten months stay unchanged.
        /// </summary>
        private void GetTiposAcumulados(ListadosAcumuladosIRPFTrabajadorDto elemento, IList<AcumuladoIRPFDto> actuales)
        {
            // This same lookup pattern repeats for each month below, with only the month number
            // and the target property changing. The label is "Manual" when TieneAlgunaModificacion
            // is true and "Calculado" otherwise.
            var enero = actuales.Where((x) => x.Mes == 1).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 1).FirstOrDefault() : null;
            if (enero != null)
                elemento.TipoEnero = (enero != null && enero.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var febrero = actuales.Where((x) => x.Mes == 2).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 2).FirstOrDefault() : null;
            if (febrero != null)
                elemento.TipoFebrero = (febrero != null && febrero.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var marzo = actuales.Where((x) => x.Mes == 3).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 3).FirstOrDefault() : null;
            if (marzo != null)
                elemento.TipoMarzo = (marzo != null && marzo.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var abril = actuales.Where((x) => x.Mes == 4).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 4).FirstOrDefault() : null;
            if (abril != null)
                elemento.TipoAbril = (abril != null && abril.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var mayo = actuales.Where((x) => x.Mes == 5).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 5).FirstOrDefault() : null;
            if (mayo != null)
                elemento.TipoMayo = (mayo != null && mayo.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var junio = actuales.Where((x) => x.Mes == 6).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 6).FirstOrDefault() : null;
            if (junio != null)
                elemento.TipoJunio = (junio != null && junio.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var julio = actuales.Where((x) => x.Mes == 7).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 7).FirstOrDefault() : null;
            if (julio != null)
                elemento.TipoJulio = (julio != null && julio.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var agosto = actuales.Where((x) => x.Mes == 8).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 8).FirstOrDefault() : null;
            if (agosto != null)
                elemento.TipoAgosto = (agosto != null && agosto.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var septiembre = actuales.Where((x) => x.Mes == 9).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 9).FirstOrDefault() : null;
            if (septiembre != null)
                elemento.TipoSeptiembre = (septiembre != null && septiembre.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var octubre = actuales.Where((x) => x.Mes == 10).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 10).FirstOrDefault() : null;
            if (octubre != null)
                elemento.TipoOctubre = (octubre != null && octubre.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var noviembre = actuales.Where((x) => x.Mes == 11).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 11).FirstOrDefault() : null;
            if (noviembre != null)
                elemento.TipoNoviembre = (noviembre != null && noviembre.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

            var diciembre = actuales.Where((x) => x.Mes == 12).FirstOrDefault() != null ? actuales.Where((x) => x.Mes == 12).FirstOrDefault() : null;
            if (diciembre != null)
                elemento.TipoDiciembre = (diciembre != null && diciembre.TieneAlgunaModificacion()) ? "Manual" : "Calculado";

        }

        /// <summary>
        /// Worker-level listing. The header texts depend on how much of the worker's company and
        /// record data is present; the worker's name with code is passed in every case.
        /// </summary>
        public ListadosAcumuladosIRPFTrabajadorDto CreateListadoAcumuladosIRPFTrabajadorNewByTrabajador(int ejercicio, TrabajadorDto SelectedItem, ObservableCollection<AcumuladoIRPFDto> acumulados, TipoPeriodoDto SelectedPeriodo)
        {
            var idsAcumulados = acumulados.Select(x => x.Id).ToList();
            // The entities are loaded by the ids of the passed DTOs, as on the company path, even
            // though the variable is named afiliaciones.
            var afiliaciones = RepositoryFactory.GetAll<AcumuladoIRPF>().Where((x) => idsAcumulados.Contains(x.Id)).ToList();

            ListadosAcumuladosIRPFTrabajadorDto elemento = null;

            // The code is read from a Ficha only when the worker has both a company and at least
            // one record. Without this check, FirstOrDefault could return null and the Id access
            // would fail.
            if (SelectedItem.Empresa != null && SelectedItem.Empresa.Empresa != null && SelectedItem.Fichas != null && SelectedItem.Fichas.Count > 0)
            {
                // Only the first record in Fichas is used, and it is reloaded as an entity so that
                // its identification data is available.
                var ficha = RepositoryFactory.GetById<Ficha>(SelectedItem.Fichas.FirstOrDefault().Id);
                // The CentroTrabajo value, converted to text, is what fills the
                // contribution-account code slot of the listing header.
                string CodigoCuentaCotizacion = ficha.DatosIdentificacion.CentroTrabajo.ToString();

                elemento = CreateListadoAcumuladosIRPFTrabajadorNew(ejercicio, SelectedItem.Empresa.Empresa.NombreEmpresa, CodigoCuentaCotizacion, SelectedItem.NombreTrabajadorWithCodigo, afiliaciones, 0, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, SelectedPeriodo);
            }
            else
            {
                // The worker has no records, so the code is empty. The company name is still used
                // if the company is known; otherwise it is empty as well.
                if (SelectedItem.Empresa != null && SelectedItem.Empresa.Empresa != null)
                    elemento = CreateListadoAcumuladosIRPFTrabajadorNew(ejercicio, SelectedItem.Empresa.Empresa.NombreEmpresa, string.Empty, SelectedItem.NombreTrabajadorWithCodigo, afiliaciones, 0, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, SelectedPeriodo);
                else
                    elemento = CreateListadoAcumuladosIRPFTrabajadorNew(ejercicio, string.Empty, string.Empty, SelectedItem.NombreTrabajadorWithCodigo, afiliaciones, 0, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, SelectedPeriodo);
            }

            // Every branch above assigns elemento, so the trimming step always runs on the listing
            // that was just built.
            elemento.LimmpiarLineasVacias();
            return elemento;
        }
    }
}
