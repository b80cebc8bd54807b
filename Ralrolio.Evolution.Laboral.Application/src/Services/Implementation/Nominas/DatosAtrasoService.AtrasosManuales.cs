using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService, ITransientDependency
    {
        #region Miembros de IDatosAtrasoService

        public void EliminarAtraso(int datosAtrasoId, int atrasoId)
        {
            DatosAtraso datosAtraso = RepositoryFactory.GetById<DatosAtraso>(datosAtrasoId);
            Atraso popAtraso = RepositoryFactory.GetById<Atraso>(atrasoId);

            IList<Atraso> lstNominaAEliminar = new List<Atraso>();
            lstNominaAEliminar.Add(popAtraso);
            // The accumulated income tax is adjusted before anything is deleted, while the arrears
            // entry and its data can still be read. The flag true marks this adjustment as a
            // removal.
            ActualizarAcumuladoIRPF(datosAtraso, lstNominaAEliminar, true);

            if (popAtraso.Tramos != null)
            {
                // ToList takes a copy, so deleting pay sections does not change the collection
                // being looped over.
                foreach (Tramo tramo in popAtraso.Tramos.ToList())
                {
                    RepositoryFactory.Delete<Tramo>(tramo.Id);
                }
            }
            if (popAtraso.Bonificaciones != null)
            {
                foreach (BonificacionNomina bonificacion in popAtraso.Bonificaciones.ToList())
                {
                    RepositoryFactory.Delete<BonificacionNomina>(bonificacion.Id);
                }
            }
            if (popAtraso.DatosCalculoNomina != null)
            {
                DatosCalculoNomina datosCalculoNomina = popAtraso.DatosCalculoNomina;
                if (datosCalculoNomina.ConceptosSalariales != null)
                {
                    datosCalculoNomina.ConceptosSalariales.Clear();
                }

                // The salary concepts are cleared and saved on the arrears entry first. Only then
                // is the calculation data marked as deleted, so it is no longer referenced.
                RepositoryFactory.SaveOrUpdate<Atraso>(popAtraso);

                RepositoryFactory.MarkAsDeleted(datosCalculoNomina);
            }

            CalculoNominasService.EliminarConceptos(popAtraso);

            // Por último eliminamos la nómina
            RepositoryFactory.Delete<Atraso>(popAtraso.Id);
        }

        public IList<AtrasoDto> GetAtrasosManuales(DatosAtrasoDto datosAtraso)
        {
            // Primero recuperamos las nominas del año que pasa a cálculo, que deben de estar historificadas
            IList<AtrasoDto> ItemsLista = new List<AtrasoDto>();

            // Covers the whole year given by Ejercicio, from 1 January to 31 December.
            DateTime fInicio = new DateTime(datosAtraso.Ejercicio, 1, 1).StartOfYear();
            DateTime fFin = fInicio.EndOfYear();

            // SM0020024: Si estoy dentro del mismo é año que el periodo de devengo traigo hasta el mes anterior 
            if (datosAtraso.Ejercicio == datosAtraso.PeriodoDevengo.Year)
                fFin = datosAtraso.PeriodoDevengo.AddMonths(-1).EndOfMonth();

            if (datosAtraso.Trabajador != null)
            {
                Trabajador popTrabajador = RepositoryFactory.GetById<Trabajador>(datosAtraso.Trabajador.Id);
                // SM0020024: Ordenar por número de ficha en lugar de por fecha de alta de ficha de trabajador, con el objetivo de poder recuperar el número de ficha últimaysindatos de autónomo
                IList<Ficha> fichasEnMismoMesPP = popTrabajador.GetFichasEnMismoMes(datosAtraso.PeriodoDevengo.StartOfMonth(), datosAtraso.PeriodoDevengo.EndOfMonth()).OrderBy(x => x.Numero).ToList();
                Ficha fichaTrabajador = null;
                // When several record cards fall in the accrual month, the one with the highest
                // Numero is chosen.
                if (fichasEnMismoMesPP != null && fichasEnMismoMesPP.Count > 0)
                {
                    // Si hay fichas el mismo mes que el periodo de proceso ponemos la última
                    fichaTrabajador = fichasEnMismoMesPP.Last();
                    if (fichaTrabajador != null)
                        datosAtraso.Ficha = fichaTrabajador.ProjectedAs<FichaListDto>();
                }
                else
                {
                    // Se recupera la última ficha de trabajador, que será por donde se hayan kilometrado, tengan dietas, ect... siempre que sea un trabajador por cuenta ajena (ya que no tendrá fichas)
                    fichaTrabajador = popTrabajador.Fichas.OrderBy(x => x.Numero).LastOrDefault();
                    if (fichaTrabajador != null)
                        datosAtraso.Ficha = fichaTrabajador.ProjectedAs<FichaListDto>();
                }
            }
            else
                datosAtraso.Ficha = null;

            // Without a worker there are no payslips to read, so the empty list is returned.
            if (datosAtraso.Trabajador == null)
                return ItemsLista;

            IList<Nomina> nominasEntityDelPeriodo = NominasService.ObtenerNominasEntityDelPeriodo(fInicio, fFin, datosAtraso.Trabajador.Id).OrderBy(x => x.FechaInicio).ToList();

            if (nominasEntityDelPeriodo != null && nominasEntityDelPeriodo.Count > 0)
            {
                // Payslips are added in order of FechaInicio, so the items come out in date order.
                foreach (Nomina nomina in nominasEntityDelPeriodo)
                {
                    AtrasoDto itemTemporal = new AtrasoDto();
                    itemTemporal.FechaInicio = nomina.FechaInicio;
                    itemTemporal.FechaFin = nomina.FechaFin;
                    itemTemporal.FichaListDto = nomina.Ficha.ProjectedAs<FichaListDto>();
                    itemTemporal.TrabajadorListDto = nomina.Trabajador.ProjectedAs<Dto.Trabajadores.TrabajadorListDto>();

                    // Each item gets a new, unsaved Atraso. RellenarDatosCalculo then fills it
                    // from the payslip.
                    itemTemporal.Calculo = new Atraso();

                    RellenarDatosCalculo(datosAtraso, itemTemporal, nomina);

                    ItemsLista.Add(itemTemporal);
                }
            }

            return ItemsLista;
        }

        /// <summary>
        /// Calcula la línea de atraso manual sobre la nómina del trabajador de sus mismas fechas, teniendo en cuenta
        /// lo ya cotizado por la nómina, los bonus y los atrasos de otras entradas del ejercicio para esas fechas.
        /// </summary>
        public AtrasoDto CalcularAtrasoManual(DatosAtrasoDto datosAtraso, AtrasoDto atraso)
        {
            Nomina nomina = NominasService.ObtenerNominasEntityDelPeriodo(atraso.FechaInicio, atraso.FechaFin, datosAtraso.Trabajador.Id)
                                          .FirstOrDefault(x => x.FechaInicio == atraso.FechaInicio && x.FechaFin == atraso.FechaFin);
            if (nomina == null) return atraso;

            IList<Atraso> atrasosAnteriores = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id && x.Ejercicio == datosAtraso.Ejercicio && x.Id != datosAtraso.Id)
                                                               .SelectMany(x => x.Atrasos)
                                                               .Where(x => x.FechaInicio == nomina.FechaInicio && x.FechaFin == nomina.FechaFin).ToList();
            IList<Atraso> atrasosBonus = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id && x.PeriodoDevengo.Year == datosAtraso.Ejercicio)
                                                          .SelectMany(x => x.Atrasos)
                                                          .Where(x => x.FechaInicio == nomina.FechaInicio && x.FechaFin == nomina.FechaFin).ToList();
            IList<Nomina> nominas = new List<Nomina> { nomina };

            // Earlier arrears and bonuses count by what they stored as contributing, not by their lines.
            IList<Atraso> atrasosCotizados = atrasosBonus.Concat(atrasosAnteriores).ToList();
            decimal brutoCC = GetImporteBrutoContingenciasComunes(nominas) + GetImporteCotizadoContingenciasComunes(atrasosCotizados);
            decimal brutoCP = GetImporteBrutoContingenciasProfesionales(nominas) + GetImporteCotizadoContingenciasProfesionales(atrasosCotizados);

            CrearCalculoAtrasoManual(brutoCC, brutoCP, datosAtraso, atraso, nomina, atrasosBonus.SelectMany(x => x.Tramos).ToList(), new List<Tramo>(), atrasosAnteriores.SelectMany(x => x.Tramos).ToList());
            return atraso;
        }

        public Int32 GetNextRevision(DatosAtrasoDto datosAtraso)
        {
            // Revision numbers are counted per worker and per year. Revisions for other years or
            // other workers are ignored.
            IList<Int32> lista = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Ejercicio == datosAtraso.Ejercicio &&
                x.Trabajador.Id == datosAtraso.Trabajador.Id).Select(x => x.Revision).ToList();

            // With no earlier revision the result is 1. Otherwise it is the highest existing
            // revision plus one, so revisions 1, 2 and 4 give 5.
            return (lista.Count == 0) ? 1 : lista.OrderByDescending(r => r).FirstOrDefault() + 1;
        }

        #endregion
    }
}
