/*
 * Lists companies and workers for an authorised network-system entity over a date range, and
 * builds the bases file from the payroll records of the chosen liquidation type. Listing hands off
 * to a with-tramos or without-tramos helper, then sorts both lists and counts workers by state.
 * Generation drops excluded companies and workers, queries the matching records and moves those
 * needing a draft request into a separate output. It then gathers the remaining tramos, builds and
 * serialises the file, and only on success marks tramos sent and writes history. Every data access
 * goes through the inherited repositoryFactory.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
        public FicheroBasesService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
            : base(repositoryFactory, typeAdapter) { }

        #region Public methods

        /// <summary>
        /// Loads the entity by id and projects it to its DTO, so callers never hold the domain
        /// entity.
        /// </summary>
        public AutorizadoSistemaRedDto GetAutorizadoSistemaRed(int autorizadoSistemaRedId)
        {
            return repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId).ProjectedAs<AutorizadoSistemaRedDto>();
        }

        /// <summary>
        /// Fills three out values in a fixed order: the two lists from a helper, then sorting and
        /// state defaulting, then the per-state counter built from the final worker list.
        /// </summary>
        public void ObtenerEmpresasyTrabajadores(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, bool empresasSinTramos, bool tramosPendientes, bool tramosEnviados, bool tramosAceptados, bool tramosRechazados, out ObservableCollection<EmpresaBasesDto> empresas, out ObservableCollection<TrabajadorBasesDto> trabajadores, out Dictionary<EstadoTramo, int> contador)
        {
            // The flag decides which helper fills both out collections; one of the two always
            // runs, so both out parameters are assigned before use.
            if (empresasSinTramos)
            {
                ObtenerEmpresasyTrabajadoresSinTramos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out empresas, out trabajadores);
            }
            else
            {
                ObtenerEmpresasyTrabajadoresConTramos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out empresas, out trabajadores);
            }

            // The null checks let an unset result through untouched; a non-null one is replaced by
            // a new sorted collection rather than sorted in place.
            if (empresas != null)
            {
                empresas = new ObservableCollection<EmpresaBasesDto>(empresas.OrderBy(e => e.CodigoEmpresaSorted));
            }

            if (trabajadores != null)
            {
                // Sorting by the company's sort key first keeps each worker under its company in
                // the same order as the companies list, with code and then name breaking ties.
                trabajadores = new ObservableCollection<TrabajadorBasesDto>(trabajadores.OrderBy(t => t.CodigoEmpresaSorted).ThenBy(t => t.CodigoTrabajador).ThenBy(t => t.NombreTrabajador));

                // Workers with no state are set to Pendiente, so the counter below counts them as
                // pending instead of leaving them out.
                foreach (TrabajadorBasesDto trabajador in trabajadores.Where(t => !t.Estado.HasValue))
                {
                    trabajador.Estado = EstadoTramo.Pendiente;
                }
            }

            contador = ObtenerContador(trabajadores);
        }

        /// <summary>
        /// Returns the generated content, or null when GenerarXML returns null, and always assigns
        /// empresasBorrador from whichever branch runs.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, bool indicadorRectificacion, bool solicitudRecepcionRNT, IList<EmpresaBasesDto> empresas, IList<TrabajadorBasesDto> trabajadores, out IList<EmpresaSolicitudBorradorDto> empresasBorrador)
        {
            var autorizadoSistemaRed = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);

            TipoLiquidacionEnum tipoLiquidacion1;
            TipoLiquidacionEnum? tipoLiquidacion2;
            // Maps the filter to one or two liquidation types that every query below filters on.
            GetTiposLiquidacionBases(liquidacion, out tipoLiquidacion1, out tipoLiquidacion2);

            // A contribution account ending in nine zeros, e.g. "281234560000000000", is left out
            // of the file; the warning fires only if such a company is selected, but its text
            // names every company with that suffix.
            if (empresas.Where(e => e.CodigoCuentaCotizacion.EndsWith("000000000") && e.Seleccionado).Count() > 0)
            {
                string message = ResourceProviderFactory.TranslateLabel("EmpresasNoIncluidasEnFicheroBases");
                string empresasNoIncluidas = string.Empty;
                foreach (var empresa in empresas.Where(e => e.CodigoCuentaCotizacion.EndsWith("000000000")))
                    empresasNoIncluidas += string.Format("{0}{1}", string.IsNullOrEmpty(empresasNoIncluidas) ? string.Empty : ", ", empresa.NombreEmpresa);
                message = String.Format(message, empresasNoIncluidas);
                DisplayMessagesHelper.ShowMessageBox(string.Empty, message);
            }

            // Workers are joined with a comma and a line break so each appears on its own line in
            // the message box.
            if (trabajadores.Where(t => t.NafCorto && t.Seleccionado).Count() > 0)
            {
                string message = ResourceProviderFactory.TranslateLabel("TrabajadoresNoIncluidosPorNafIncorrecto");
                string trabajadoresNoId = string.Empty;
                foreach (var trabajador in trabajadores.Where(t => t.NafCorto))
                    trabajadoresNoId += string.Format("{0}{1}", string.IsNullOrEmpty(trabajadoresNoId) ? string.Empty : ", \r\n", trabajador.ToString());
                message = String.Format(message, trabajadoresNoId);
                DisplayMessagesHelper.ShowMessageBox(string.Empty, message);
            }

            IEnumerable<int> empresaIds = GetEmpresasSeleccionadasId(empresas.Where(e => !e.CodigoCuentaCotizacion.EndsWith("000000000")).ToList());
            // Workers flagged NafIncompleto are removed before their ids are collected.
            IEnumerable<int> trabajadorIds = GetTrabajadoresSeleccionadosId(trabajadores.Where(t => !t.NafIncompleto).ToList());

            IList<Nomina> nominas = null;
            IList<Liquidacion> liquidaciones = null;
            IList<Atraso> atrasos = null;
            IEnumerable<Tramo> tramosIncompletos = null;
            // Starts empty rather than null so the factory always receives a list, even when no
            // records match.
            List<Tramo> tramosCompletos = new List<Tramo>();

            // Each branch follows the same steps: query records, split off those needing a draft
            // request by Id, take tramos from the rest, drop code "61", and build empresasBorrador
            // from the split-off records.
            if (liquidacion == TipoLiquidacionFiltroEnum.L90)
            {
                liquidaciones = repositoryFactory.GetAllMatching<Liquidacion>(NominaSpecification.GetLiquidacionesByEmpresasByTrabajadores(autorizadoSistemaRedId, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, empresaIds, trabajadorIds)).ToList();

                var liquidacionesSolicitudBorrador = GetSueldosSolicitudBorrador(liquidaciones);
                // Removal matches on Id, so only the exact records returned by the draft-request
                // check are excluded.
                liquidaciones = liquidaciones.Where(l => !liquidacionesSolicitudBorrador.Any(sb => sb.Id == l.Id)).ToList();
                tramosIncompletos = GetTramos(liquidaciones);
                tramosCompletos.AddRange(tramosIncompletos);
                tramosCompletos = tramosCompletos.Where(t => t.CodigoTipoLiquidacion != "61").ToList();
                empresasBorrador = ObtenerEmpresasBorrador(liquidacionesSolicitudBorrador);
            }
            else if (liquidacion == TipoLiquidacionFiltroEnum.L03)
            {
                atrasos = repositoryFactory.GetAllMatching<Atraso>(NominaSpecification.GetAtrasosByEmpresasByTrabajadores(autorizadoSistemaRedId, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, empresaIds, trabajadorIds)).ToList();

                var atrasosSolicitudBorrador = GetSueldosSolicitudBorrador(atrasos);
                atrasos = atrasos.Where(a => !atrasosSolicitudBorrador.Any(sb => sb.Id == a.Id)).ToList();
                tramosIncompletos = GetTramos(atrasos);
                tramosCompletos.AddRange(tramosIncompletos);
                tramosCompletos = tramosCompletos.Where(t => t.CodigoTipoLiquidacion != "61").ToList();
                empresasBorrador = ObtenerEmpresasBorrador(atrasosSolicitudBorrador);
            }
            else
            {
                // L02 uses its own specification; every other filter value reaching this branch
                // uses the general payroll query.
                if (liquidacion == TipoLiquidacionFiltroEnum.L02)
                    nominas = repositoryFactory.GetAllMatching<Nomina>(NominaSpecification.GetSalariosTramitacionByEmpresasByTrabajadores(autorizadoSistemaRedId, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, empresaIds, trabajadorIds)).ToList();
                else
                    nominas = repositoryFactory.GetAllMatching<Nomina>(NominaSpecification.GetNominasByEmpresasByTrabajadores(autorizadoSistemaRedId, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, empresaIds, trabajadorIds)).ToList();

                var nominasSolicitudBorrador = GetSueldosSolicitudBorrador(nominas);
                nominas = nominas.Where(n => !nominasSolicitudBorrador.Any(sb => sb.Id == n.Id)).ToList();
                tramosIncompletos = GetTramos(nominas);
                tramosCompletos.AddRange(tramosIncompletos);

                // Only the payroll branch adds settlement tramos, and only from payrolls left
                // after the draft-request split.
                tramosCompletos.AddRange(nominas.Where(x => x.HasFiniquito).SelectMany(n => n.ReciboFiniquito.Tramos));

                // Filtering after the settlement tramos are added also removes any settlement
                // tramo with code "61".
                tramosCompletos = tramosCompletos.Where(t => t.CodigoTipoLiquidacion != "61").ToList();
                empresasBorrador = ObtenerEmpresasBorrador(nominasSolicitudBorrador);
            }

            // This override runs after the queries on purpose: the lookups still use the pair from
            // GetTiposLiquidacionBases, while the file is built with L13 alone.
            if (liquidacion==TipoLiquidacionFiltroEnum.L13) 
            {
                tipoLiquidacion1 = TipoLiquidacionEnum.L13;
                tipoLiquidacion2 = null;
            }

            // The factory receives the possibly overridden type pair and the filtered tramos,
            // which may be empty.
            var ficheroBases = FicheroBasesFactory.CreateFicheroBases(autorizadoSistemaRed, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, indicadorRectificacion, solicitudRecepcionRNT, tramosCompletos);

            ficheroBases.ReferenciaExterna = referenciaExterna;
            var fichero = ficheroBases.GenerarXML();
            // Segments are marked as sent and history is written only when GenerarXML returns the content,
            // so a failed save leaves them pending for the next run.
            if (fichero != null)
            {
                // Runs before the history step, so the history is written after the tramos carry
                // their sent state.
                MarcarTramosComoEnviados(tramosCompletos);
                // History receives the full worker list passed in, not only the ids used in the
                // queries.
                GenerarHistoricoFichero(ficheroBases, trabajadores);
            }

            // Callers must handle a null return, which also means no tramo was marked and no
            // history was written.
            return fichero;
        }

        #endregion
    }
}
