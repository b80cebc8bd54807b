/*
 * Works out figures from a company's previous financial year and fetches a representative as a
 * DTO. The two private calculations each build the same window, from January 1 to the end of the
 * year before the given year. They then read the company's payrolls overlapping that window from
 * RepositoryFactory, and share no state beyond it.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using RepresentanteEntity = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Representante;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// Servicio de empresa laboral de la aplicación
    /// </summary>
    public partial class EmpresaLaboralService : ConcreteEmpresaService<Domain.Entities.Empresas.EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Looks up the representative by id and projects it to RepresentanteDto through
        /// TypeAdapter.
        /// </summary>
        public RepresentanteDto GetRepresentante(int idRepresentante)
        {
            RepresentanteEntity representante = RepositoryFactory.GetAll<RepresentanteEntity>().FirstOrDefault(r => r.Id == idRepresentante);
            return representante.ProjectedAs<RepresentanteDto>(TypeAdapter);
        }

        /// <summary>
        /// Returns the vocational training contribution for the year before anyo, or 0 when no
        /// general regime contribution rates are found.
        /// </summary>
        private decimal GetCuotaFormacionProfesionalAnyoAnterior(EmpresaLaboralDto empresa, int anyo)
        {
            decimal cuotaFormacionProfesional = 0;
            decimal basesCotizacionAports = 0;

            // Payrolls count when they overlap the window at all, not only when they fall entirely
            // inside it.
            DateTime fechaInicio = new DateTime(anyo - 1, 1, 1).StartOfMonth();
            DateTime fechaFin = fechaInicio.EndOfYear();

            IQueryable<Nomina> nominas = RepositoryFactory.GetAll<Nomina>()
                                                            .Where(n => n.EmpresaLaboral.Id == empresa.Id 
                                                                     && n.FechaInicio < fechaFin
                                                                     && n.FechaFin > fechaInicio);

            // Only concept code 605 counts, and among those only ConceptoAportacionEmpresa
            // instances add their Base to the total.
            var conceptos = nominas.SelectMany(c => c.Conceptos)
                                    .Where(x => x.Codigo == 605.ToString());
            if (conceptos != null)
            {
                foreach (Concepto concepto in conceptos)
                {
                    ConceptoAportacionEmpresa contrConceptoAportacionEmpresa = concepto as ConceptoAportacionEmpresa;
                    if (contrConceptoAportacionEmpresa != null)
                        basesCotizacionAports += contrConceptoAportacionEmpresa.Base;
                }
            }
            
            // The rates are looked up for the end of year anyo itself (window end plus one year),
            // with code "0111", and applied to the previous year's bases.
            var cotizacionRegimenGeneral = CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(RepositoryFactory, fechaFin.AddYears(1).EndOfYear(), "0111");

            if (cotizacionRegimenGeneral != null)
            {
                // FormacionProfesionalTotal is a percentage, e.g. bases of 10000 at 0.7 give 70.
                cuotaFormacionProfesional = (basesCotizacionAports * cotizacionRegimenGeneral.FormacionProfesionalTotal) / 100;
            }

            return cuotaFormacionProfesional;
        }

        /// <summary>
        /// Average headcount of the previous year, rounded up.
        /// </summary>
        private int GetPlantillaMediaEjercicioAnterior(EmpresaLaboralDto empresa, int anyo)
        {
            int plantillaMedia = 0;

            DateTime fechaInicio = new DateTime(anyo - 1, 1, 1).StartOfMonth();
            DateTime fechaFin = fechaInicio.EndOfYear();

            IQueryable<Nomina> nominas = RepositoryFactory.GetAll<Nomina>().Where(n => n.EmpresaLaboral.Id == empresa.Id 
                                                                            && n.FechaInicio < fechaFin
                                                                            && n.FechaFin > fechaInicio);
            var sueldosPorMes = nominas.GroupBy(x => x.FechaInicio.Month).ToList();

            int contratos  = 0;

            foreach (var sueldos in sueldosPorMes)
            {
                // A worker is counted once per month, identified by social security affiliation
                // number, even if they have several payrolls that month.
                contratos = contratos +  sueldos.ToList().Select(x => x.NumeroAfiliacionSeguridadSocialTrabajador).Distinct().Count();
            }
                                             
            // The total is always divided by 12, so months without payrolls count as zero; e.g. 61
            // worker-months gives 5.08, rounded up to 6.
            plantillaMedia = Convert.ToInt32(Math.Ceiling(contratos / 12M));

            return plantillaMedia;

        }

    }
}
