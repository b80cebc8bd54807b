/*
 * Builds the row skeleton for a salary-concepts summary listing and feeds arrears into it month by
 * month. One static helper appends named, otherwise empty rows to four collections of the listing
 * DTO. The other groups the arrears by month and, for each month, hands the listing, the full
 * arrears list and that month's group to the devengos/deducciones and bases calculations, in that
 * order. Both work only by mutating the listing passed in, so the caller owns that object and sees
 * every change.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Caliburn.Micro;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        //FUNCTIONS

        private static void CreacionBasesYOtrosCSTrabajador(ListadoCuadroConceptosSalarialesNominaDto listado)
        {
           
            #region Wizard

            // Each row is created with only NombreCS set, and this method assigns no amounts to
            // any of them. Nothing here checks whether rows with these names already exist, so
            // calling the method twice on the same listing adds a second set of rows with the same
            // names.
            ListadoCSCuadroDto baseSeguridadSocialNormalizadaListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE S.S. NORMALIZADA" };
            ListadoCSCuadroDto baseAccidentesTrabajoNormalizadaListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE A.T. NORMALIZADA" };
            ListadoCSCuadroDto baseSeguridadSocialNormalizadaVacacionesListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE S.S. NORMALIZADA VACACIONES" };
            ListadoCSCuadroDto baseAccidentesTrabajoNormalizadaVacacionesListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE A.T. NORMALIZADA VACACIONES" };
            ListadoCSCuadroDto baseHorasExtraListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE HORAS EXTRA" };
            ListadoCSCuadroDto baseHorasExtraExtrListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE HORAS EXTRA EXTR" };
            // The name literal includes three trailing spaces, so any lookup that compares
            // NombreCS exactly must include them too.
            ListadoCSCuadroDto prorrataPagasExtrasListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "PRORRATA PAGAS EXTRAS   " };
            ListadoCSCuadroDto baseIrpfNominaListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "BASE I.R.P.F NOMINA" };
            ListadoCSCuadroDto porcentajeIRPFListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "PORCENTAJE I.R.P.F" };
            ListadoCSCuadroDto segSocialEmpresaNominaCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Seg. Social Empresa Nómina" };
            ListadoCSCuadroDto segSocialEmpresaVacacionesCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Seg. Social Empresa Vacaciones" };
            ListadoCSCuadroDto segSocialEmpresaAtrasoCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Seg. Social Empresa Atrasos"};
            ListadoCSCuadroDto segSocialEmpresaLiquidacionCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Seg. Social Empresa Liquidacion" };
            ListadoCSCuadroDto costeFLCConstruccionCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Coste FLC Construcción" };
            ListadoCSCuadroDto bonificacionesReduccionesSegSocialCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Bonif. y Reducc. de la Seg. Social" };
            ListadoCSCuadroDto bonificacionGarantiaSocialCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Bonif. Garantía Juvenil" };
            ListadoCSCuadroDto reduccionSEACSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Reduccion SEA" };
            ListadoCSCuadroDto baseERECSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Base ERE" };
            ListadoCSCuadroDto exoneracionERECSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Exoneración ERE" };
            ListadoCSCuadroDto formacionPresencialCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Formación Presencial" };
            ListadoCSCuadroDto formacionDistanciaCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Formación a Distancia" };
            ListadoCSCuadroDto formacionTutoriaCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Formación Tutoría" };
            ListadoCSCuadroDto formacionContinuaCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Formación Continua" };
            ListadoCSCuadroDto costeTC1CSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Coste TC1" };
            ListadoCSCuadroDto recargoCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Recargo" };
            ListadoCSCuadroDto totalCosteEmpresaListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "TOTAL COSTE EMPRESA" };
            ListadoCSCuadroDto costeDiarioCSCListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Coste Diario" };
            ListadoCSCuadroDto costeHoraDevengadaListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "Coste Hora Devengada" };
            ListadoCSCuadroDto totalNetoListadoCSCDto = new ListadoCSCuadroDto { NombreCS = "TOTAL NETO" };

            // Twenty-five rows go to CSBases, in the order of these calls. After that, one row
            // goes to TotalCosteEmpresa, two to OtrosCS and one to TotalNeto. Reordering or
            // removing a call changes which rows each collection receives and in what order.
            listado.CSBases.Add(baseSeguridadSocialNormalizadaListadoCSCDto);
            listado.CSBases.Add(baseAccidentesTrabajoNormalizadaListadoCSCDto);
            listado.CSBases.Add(baseSeguridadSocialNormalizadaVacacionesListadoCSCDto);
            listado.CSBases.Add(baseAccidentesTrabajoNormalizadaVacacionesListadoCSCDto);
            listado.CSBases.Add(baseHorasExtraListadoCSCDto);
            listado.CSBases.Add(baseHorasExtraExtrListadoCSCDto);
            listado.CSBases.Add(prorrataPagasExtrasListadoCSCDto);
            listado.CSBases.Add(baseIrpfNominaListadoCSCDto);
            listado.CSBases.Add(porcentajeIRPFListadoCSCDto);
            listado.CSBases.Add(segSocialEmpresaNominaCSCListadoCSCDto);
            listado.CSBases.Add(segSocialEmpresaVacacionesCSCListadoCSCDto);
            listado.CSBases.Add(segSocialEmpresaAtrasoCSCListadoCSCDto);
            listado.CSBases.Add(segSocialEmpresaLiquidacionCSCListadoCSCDto);
            listado.CSBases.Add(costeFLCConstruccionCSCListadoCSCDto);
            listado.CSBases.Add(bonificacionesReduccionesSegSocialCSCListadoCSCDto);
            listado.CSBases.Add(bonificacionGarantiaSocialCSCListadoCSCDto);
            listado.CSBases.Add(reduccionSEACSCListadoCSCDto);
            listado.CSBases.Add(baseERECSCListadoCSCDto);
            listado.CSBases.Add(exoneracionERECSCListadoCSCDto);
            listado.CSBases.Add(formacionPresencialCSCListadoCSCDto);
            listado.CSBases.Add(formacionDistanciaCSCListadoCSCDto);
            listado.CSBases.Add(formacionTutoriaCSCListadoCSCDto);
            listado.CSBases.Add(formacionContinuaCSCListadoCSCDto);
            listado.CSBases.Add(costeTC1CSCListadoCSCDto);
            listado.CSBases.Add(recargoCSCListadoCSCDto);
            listado.TotalCosteEmpresa.Add(totalCosteEmpresaListadoCSCDto);
            listado.OtrosCS.Add(costeDiarioCSCListadoCSCDto);
            listado.OtrosCS.Add(costeHoraDevengadaListadoCSCDto);
            listado.TotalNeto.Add(totalNetoListadoCSCDto);
            #endregion
        }

        /// <summary>
        /// Splits the arrears by calendar month and runs the two per-month calculations for each
        /// group. The key is the month number alone, with no year. For example, an arrear from
        /// March of one year and another from March of the next both land under key 3 and are
        /// processed as one group.
        /// </summary>
        private void AddDevengosDeduccionesCuadroConceptosSalarialesAtrasos(ListadoCuadroConceptosSalarialesNominaDto listado, List<Atraso> atrasos, bool incluirAtrasoDevengado, IList<DatosAtraso> datosAtraso)
        {
           
            // When incluirAtrasoDevengado is true, grouping uses the creation date, and otherwise
            // the start date. So the same arrear can fall into different months depending on the
            // flag. An empty list gives an empty dictionary, the loop never runs and the listing
            // is left unchanged. A null list makes GroupBy throw before any work is done.
            var atrasosGroup = incluirAtrasoDevengado ? 
                atrasos.GroupBy(x => x.FechaCreacion.Month).ToDictionary(x => x.Key, x => x.ToList())
                :atrasos.GroupBy(x => x.FechaInicio.Month).ToDictionary(x => x.Key, x => x.ToList());
            foreach (var pair in atrasosGroup)
            {
                
                // Each call receives the whole atrasos list as well as the month pair, so the
                // callees can see arrears outside the current group. For each month, devengos and
                // deducciones are calculated before bases, and only the bases step receives
                // datosAtraso.
                CalcularDevengosYDeduccionesAtraso(listado, atrasos, pair);
                CalcularBasesAtraso(listado, atrasos, pair, datosAtraso);
            }
        }

  
    }
}
