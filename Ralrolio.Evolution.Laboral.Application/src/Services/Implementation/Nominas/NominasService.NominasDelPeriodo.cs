/*
 * Payslip queries over a date period: company- or centre-filtered lookups for listing and
 * deletion, per-worker and per-ficha overloads that load the entity before chaining to further
 * overloads, a calculation summary built from one payslip, and a helper that gathers a worker's
 * ids across a fiscal group. Every period filter selects payslips whose own dates overlap the
 * requested range, not only those lying inside it. Listing and deletion share the same private
 * lookup, so changing its filters changes both what is shown and what is removed.
 */
using Ralrolio.Core.Application;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Domain;
using System;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Nomina, NominaDto>, INominasService
    {
        public IList<NominaListDto> GetNominas(int? idEmpresa, int? idCentro, DateTime periodoDesde, DateTime periodoHasta)
        {
            // Maps the entities from the shared lookup to list DTOs through the TypeAdapter; an
            // unknown company id throws before any mapping.
            return ObtenerNominas(idEmpresa, idCentro, periodoDesde, periodoHasta).ProjectedAsCollection<Nomina, NominaListDto>(TypeAdapter);
        }

        public void EliminarNominas(int? idEmpresa,int? idCentro,DateTime periodoDesde, DateTime periodoHasta)
        {
            // Deletes exactly the set GetNominas would list for the same arguments, since both go
            // through ObtenerNominas.
            IList<Nomina> nominas = ObtenerNominas(idEmpresa, idCentro, periodoDesde, periodoHasta);

            if(nominas != null)
            { 
                foreach (var no in nominas)
                {
                    // Payslips are handed to CalculoNominaService one at a time; an exception from
                    // one stops the loop before the remaining payslips are reached.
                    CalculoNominaService.EliminarNomina(no, true);
                }
            }
        }

        /// <summary>
        /// The payslips overlapping the period, of the company (and of the centre, when it names
        /// one) or of every company when none is given.
        /// </summary>
        private IList<Nomina> ObtenerNominas(int? idEmpresa, int? idCentro, DateTime periodoDesde, DateTime periodoHasta)
        {
            IList<Nomina> nominas;

            if (idEmpresa !=null)
            {
                // Payslips are later compared against the Id of the Empresa linked to this
                // EmpresaLaboral, not against idEmpresa itself; when no EmpresaLaboral has that
                // id, FirstOrDefault yields the default 0.
                var idEmpresaLaboral = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Id == idEmpresa.Value).Select(e => e.Empresa.Id).FirstOrDefault();

                // Zero (no match) or a negative id ends the call with an exception instead of an
                // empty list.
                if (!(idEmpresaLaboral > 0))
                {
                    throw new Exception("Empresa no válida");
                }

                string centro = null;

                if (idCentro != null)
                {
                    // Only the centre's name is kept, because payslips hold the centre as text; an
                    // unknown idCentro leaves centro null.
                    centro = RepositoryFactory.GetAll<Centro>().Where(c => c.Id == idCentro.Value).Select(c => c.Nombre).FirstOrDefault();
                }

                // A null or empty name, including an idCentro that matched no row, falls back to
                // every payslip of the company.
                if (!string.IsNullOrEmpty(centro))
                {
                    // IndexOf >= 0 is a substring test, so a centre named Norte also matches a
                    // payslip whose Centro reads Norte 2. The date pair tests overlap: for a
                    // period from day 1 to day 31, a payslip from day 15 of the previous month to
                    // day 15 passes, since its start precedes day 31 and its end follows day 1.
                    nominas = RepositoryFactory.GetAll<Nomina>().Where(n => n.Empresa.Id == idEmpresaLaboral && n.Centro.IndexOf(centro) >= 0 && n.FechaInicio <= periodoHasta && n.FechaFin >= periodoDesde).ToList();
                }
                else
                {
                    nominas = RepositoryFactory.GetAll<Nomina>().Where(n => n.Empresa.Id == idEmpresaLaboral && n.FechaInicio <= periodoHasta && n.FechaFin >= periodoDesde).ToList();
                }

                
            }
            else
            {
                // Without a company the centre argument is ignored and every payslip overlapping
                // the period is taken.
                nominas = RepositoryFactory.GetAll<Nomina>().Where(n => n.FechaInicio <= periodoHasta && n.FechaFin >= periodoDesde).ToList();
            }

            return nominas;
        }

        /// <summary>
        /// Returns domain entities rather than DTOs; the work is done by the ObtenerNominas
        /// overload keyed by worker id.
        /// </summary>
        public IEnumerable<Nomina> ObtenerNominasEntityDelPeriodo(DateTime fechaInicio, DateTime fechaFin, int trabajadorId)
        {
            return ObtenerNominas(fechaInicio, fechaFin, trabajadorId);
        }

        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(DateTime fechaInicio, DateTime fechaFin, int trabajadorId)
        {
            // The worker is loaded first so an unknown id fails with InvalidOperationException;
            // the entity then goes to the overload that takes a Trabajador.
            var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorId);
            if (trabajador == null)
            {
                throw new InvalidOperationException("No existe el trabajdor");
            }

            return ObtenerNominasDelPeriodo(trabajador, fechaInicio, fechaFin);
        }

        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(TrabajadorDto trabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            // Only the DTO's Id is used; the worker is reloaded by the id-based overload, so other
            // values on the DTO have no effect.
            return ObtenerNominasDelPeriodo(fechaInicio, fechaFin, trabajador.Id);
        }


        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(FichaDto ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            // Goes through the id overload, which reloads the Ficha and checks that it exists.
            return ObtenerNominasDelPeriodo(ficha.Id, fechaInicio, fechaFin);            
        }


        public IEnumerable<NominaDto> ObtenerNominasDelPeriodo(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {              
            var ficha = RepositoryFactory.GetById<Ficha>(fichaId);
            if (ficha == null)
            {
                throw new InvalidOperationException("No existe el trabajdor");
            }

            return ObtenerNominasDelPeriodo(ficha, fechaInicio, fechaFin);
        }

        public DatosCalculoNominaDto ObtenerResumenNomina(BaseDto dto)
        {
            var repository = RepositoryFactory;
            var id = dto.Id;
            // These includes make GetById load the calculation data, bands and bonuses with the
            // payslip, since the lines below read all three.
            var includes = new List<Expression<Func<Nomina, object>>>();
            includes.Add(x => x.DatosCalculoNomina);
            includes.Add(x => x.Tramos);
            includes.Add(x => x.Bonificaciones);
            var nomina = repository.GetById<Nomina>(id, includes.ToArray());
            var resumen = nomina.DatosCalculoNomina.ProjectedAs<DatosCalculoNominaDto>();
            resumen.Tramos = nomina.Tramos.ProjectedAsCollection<Domain.Entities.Tramos.Tramo, TramoDto>();
            resumen.Bonificaciones = nomina.Bonificaciones.ProjectedAsCollection<Domain.Entities.Nominas.BonificacionNomina, BonificacionNominaDto>();
            // Null, not empty, when the payslip has no settlement receipt or the receipt has no
            // bonus collection, so consumers must check for null.
            resumen.BonificacionesL13 = (nomina.ReciboFiniquito != null && nomina.ReciboFiniquito.Bonificaciones!=null)? nomina.ReciboFiniquito.Bonificaciones.ProjectedAsCollection<Domain.Entities.Nominas.BonificacionNomina, BonificacionNominaDto>():null;
            // Debt discounts applied in this payslip are exposed as Deudas.
            resumen.Deudas = nomina.Descuentos.ProjectedAsCollection<Domain.Entities.Trabajadores.Deudas.DescuentoDeuda, DescuentoDeudaDto>();
            return resumen;
        }

        public IList<NominaDto> ObtenerNominasDelPeriodoDelTrabajador(int idTrabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            return ObtenerNominasDelPeriodo(fechaInicio, fechaFin, idTrabajador).ToList();
        }

        public IList<NominaDto> ObtenerNominasDelPeriodo(DateTime periodo, int empresaId, int centroId, IList<int> trabajadoresIds)
        {
            // ToList runs the query before projection, so the mapping works in memory over the
            // loaded entities.
            return ObtenerNominas(periodo, empresaId, centroId, trabajadoresIds).ToList().ProjectedAsCollection<Nomina, NominaDto>(this.TypeAdapter);
        }

        public IList<NominaDto> ObtenerNominasDelPeriodo(DateTime periodo, int empresaId)
        {
            return ObtenerNominas(periodo, empresaId).ToList().ProjectedAsCollection<Nomina, NominaDto>(this.TypeAdapter);
        }

        public bool TieneMasDeUnaFichaActivaMismoMes(int idTrabajador, DateTime inicio, DateTime fin)
        {
            // The rule is evaluated by the Trabajador entity for the given range.
            return RepositoryFactory.GetById<Trabajador>(idTrabajador).TieneMasDeUnaFichaActivaMismoMes(inicio, fin);
        }

        public Ralrolio.Evolution.Application.Dto.Configuracion.PreferenciaDto GetPreferenciaEmpresa(int idEmpresa)
        {
            return PreferenciaService.GetPreferenciasDeEmpresa(idEmpresa);
        }

        public DatosReciboPagaExtraDto GetDatosReciboPagaExtra(int id)
        {
            return GetReciboPagaExtra(id).ProjectedAs<DatosReciboPagaExtraDto>(TypeAdapter);
        }

        /// <summary>
        /// Adds to idsTrabajadores the workers with this NIF in the company or in the companies of
        /// its fiscal group (same CodigoGrupoFiscal).
        /// </summary>
        public void GetTrabajadoresGrupoFiscal(string nifTrabajador, int empresaLaboralId, IList<int> idsTrabajadores)
        {
            // empresaLaboralId must name an existing company, since CodigoGrupoFiscal is read from
            // the result directly.
            var codigoGrupoFiscal = RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboralId).CodigoGrupoFiscal;
            // The group branch is skipped for a null or empty code; otherwise every company with
            // an empty code would count as one group. A company without a group contributes only
            // its own workers.
            var ids = RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.NifCif == nifTrabajador && (t.Empresa.Id == empresaLaboralId
                            || (codigoGrupoFiscal != null && codigoGrupoFiscal != "" && t.Empresa.CodigoGrupoFiscal == codigoGrupoFiscal)))
                .Select(t => t.Id).ToList();
            // Ids already present are skipped, so repeated calls accumulate a list without
            // duplicates; the caller's list is changed in place.
            foreach (var id in ids.Where(id => !idsTrabajadores.Contains(id)))
                idsTrabajadores.Add(id);
        }
    }
}
