/*
 * Builds the yearly IRPF accumulated-withholding summary for one labour company, optionally
 * limited to one work centre, as twelve monthly totals for a view. It first picks the worker
 * records (fichas) whose contract overlaps the requested month window. It then loads that year's
 * stored accumulated records for those fichas. Next it scans every month for payrolls with no
 * matching record and, if the user confirms each prompt, generates and saves the missing records.
 * Finally it sums the loaded and generated records per month into DTOs and wraps them in an
 * observable collection. The call prompts the user and writes to the repository, so it is not a
 * read-only query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        #region IAcumuladoIRPFService implemantation

        /// <summary>
        /// mesIni and mesFin only narrow the date window used to pick fichas; both month loops
        /// below still run over all twelve months of ejercicio. Passing 0 as idCentro means every
        /// work centre of the company.
        /// </summary>
        public DatosAcumuladoIRPFDto GetDatosAcumuladoIRPFFromEmpresaLaboral(int idEmpresaLaboral, int idCentro, int ejercicio, int mesIni = 1, int mesFin = 12, bool tenerEnCuentaSoloDeclarados = false)
        {
            // Filled in two stages: the per-person statistics first, then the Acumulados
            // collection at the end.
            DatosAcumuladoIRPFDto result = new DatosAcumuladoIRPFDto();
            // Holds the stored records for the selected fichas and year. Generated records are
            // appended to it so that they count in the monthly sums.
            List<AcumuladoIRPF> acumulados;
            List<AcumuladoIRPFDto> acumuladosDto;
            // Created once and reused for every confirmed payroll in the generation loop.
            CalculoAcumuladoIRPF calculoAcumulado;

            // new DateTime throws ArgumentOutOfRangeException if mesIni or mesFin is outside
            // 1..12. With mesIni = 3, the window starts from the first day of month 3 of
            // ejercicio.
            DateTime fInicio = new DateTime(ejercicio, mesIni, 1).StartOfMonth();
            // Built from the first day of mesFin. EndOfMonth then moves it to that month's end, so
            // a ficha that starts late in the last month still counts.
            DateTime fFin = new DateTime(ejercicio, mesFin, 1).EndOfMonth();


            // Ids of every ficha that overlaps the window. A worker with several overlapping
            // fichas contributes several ids.
            List<int> idsFichas;
            // Both branches apply the same overlap test: FechaAlta on or before fFin, and
            // FechaBaja either empty or on or after fInicio. For example, a ficha that started
            // before the window and ended inside it is kept, while one that ended before fInicio
            // is dropped.
            if (idCentro != 0)
            {
                // The outer Where keeps workers with at least one matching ficha in the given
                // centre. SelectMany repeats the same filter so that only those fichas' ids are
                // taken, not every ficha of the worker.
                idsFichas = RepositoryFactory.GetAll<Trabajador>()
                    .Where(t => t.Empresa.Id == idEmpresaLaboral
                        && t.Fichas.Where(f => f.DatosIdentificacion.CentroTrabajo.Id == idCentro
                            && f.DatosContrato.FechaAlta <= fFin
                            && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fInicio)).Count() > 0)
                    .SelectMany(t => t.Fichas.Where(f => f.DatosIdentificacion.CentroTrabajo.Id == idCentro
                            && f.DatosContrato.FechaAlta <= fFin
                            && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fInicio))
                        .Select(f => f.Id))
                    .ToList();
            }
            else
            {
                // Same query as the centre branch but without the CentroTrabajo condition, so
                // fichas from every centre of the company are included.
                idsFichas = RepositoryFactory.GetAll<Trabajador>()
                    .Where(t => t.Empresa.Id == idEmpresaLaboral
                        && t.Fichas.Where(f => f.DatosContrato.FechaAlta <= fFin
                            && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fInicio)).Count() > 0)
                    .SelectMany(t => t.Fichas.Where(f => f.DatosContrato.FechaAlta <= fFin
                            && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fInicio))
                        .Select(f => f.Id))
                    .ToList();
            }

            // Cargamos los acumulados del ejercicio
            acumulados = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(a => idsFichas.Contains(a.IdFicha) && a.Anyo == ejercicio && a.IdOriginal.HasValue).ToList();


            #region Calculamos algunos datos para las estadisticas
            // These counts are taken from acumulados as loaded. Records generated in the loop
            // below are added afterwards and are not reflected in these statistics.
            result.NumPersonasConRetribucionesOrdinarias = GetNumPersonasConRetribucionesOrdinarias(acumulados);
            result.NumPersonasConPagasExtra = GetNumPersonasConPagasExtra(acumulados);
            result.NumPersonasConOtrasRetribuciones = GetNumPersonasConOtrasRetribuciones(acumulados);
            result.NumPersonasConILT = GetNumPersonasConILT(acumulados);
            result.NumPersonasConIndemnizacion = GetNumPersonasConIndemnizacion(acumulados);
            result.NumPersonasConAtrasosActual = GetNumPersonasConAtrasosActual(acumulados);
            result.NumPersonasConAtrasosAnterior_1 = GetNumPersonasConAtrasosAnterior_1(acumulados);
            result.NumPersonasConAtrasosAnterior_2 = GetNumPersonasConAtrasosAnterior_2(acumulados);
            result.NumPersonasConAtrasosAnterior_3 = GetNumPersonasConAtrasosAnterior_3(acumulados);
            result.NumPersonasConAtrasosAnterior_4 = GetNumPersonasConAtrasosAnterior_4(acumulados);
            #endregion

            // Comprobamos que están todos los acumulados generados. Si no se lanza la generación de los que faltan
            if (acumulados == null)
                acumulados = new List<AcumuladoIRPF>();

            // Receives exactly one DTO per month, twelve in all, from the second loop.
            acumuladosDto = new List<AcumuladoIRPFDto>();

            // The first constructor argument is passed as null; only the repository factory is
            // supplied.
            calculoAcumulado = new CalculoAcumuladoIRPF(null, RepositoryFactory);

            // Para cada mes cargamos las nominas de ese mes y las que NO tengan ya acumulado en el acumulado del mismo mes
            for (int i = 1; i <= 12; i++)
            {
                // Despite the name, this collects ficha ids, not payroll ids. A ficha with any
                // record for month i is treated as already calculated, whether that record was
                // loaded from the repository or generated earlier in this call.
                List<int> nominasYaCalculadas = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio && idsFichas.Contains(a.IdFicha)).Select(a => a.IdFicha).ToList();
                // The payroll's month and year come from FechaInicio. A payroll is pending when
                // its ficha is in idsFichas and has no record in acumulados for month i.
                var nominasSinCalcular = RepositoryFactory.GetAll<Nomina>().Where(n => n.FechaInicio.Month == i && n.FechaInicio.Year == ejercicio && idsFichas.Contains(n.Ficha.Id) && !nominasYaCalculadas.Contains(n.Ficha.Id)).ToList();

                // Si hay nominas generadas sin acumulado generado, preguntamos por cada una si quiere generarlo.
                if (nominasSinCalcular != null && nominasSinCalcular.Count > 0)
                {
                    // Each pending payroll is handled on its own. The user can accept some prompts
                    // and decline others, and a declined payroll stays without a record.
                    foreach (var nominaSinCalcular in nominasSinCalcular)
                    {
                        // The prompt names the worker through Trabajador.ToString() and shows the
                        // payroll start date in short date format.
                        var txtPreguntaConfirmacion = String.Format("El trabajador {0} tiene nómina para el periodo {1} pero no existe acumulado IRPF, ¿desea generarlo?",
                            nominaSinCalcular.Trabajador.ToString(), nominaSinCalcular.FechaInicio.ToShortDateString());

                        // A modal confirmation. Nothing is generated or saved unless it returns
                        // true.
                        if (DisplayMessagesHelper.ShowMessageConfirmation(txtPreguntaConfirmacion))
                        {
                            try
                            {
                                // Two records are computed from the same payroll. The first is
                                // saved as is and becomes part of this call's totals.
                                AcumuladoIRPF acumuladoRectificado = calculoAcumulado.CalculateAcumuladoIRPF(nominaSinCalcular);
                                RepositoryFactory.SaveOrUpdate(acumuladoRectificado);
                                // Adding the record to the in-memory list makes its amounts appear
                                // in the monthly DTOs without reloading from the repository.
                                acumulados.Add(acumuladoRectificado);
                                // Creamos la rectificacion de ese acumulado generado
                                int lastIdAcumulado = RepositoryFactory.GetAll<AcumuladoIRPF>().Select(a => a.Id).Max();
                                // A second calculation from the same payroll. It is linked to the
                                // first record through IdOriginal below, and it is saved but not
                                // added to acumulados.
                                AcumuladoIRPF acumuladoRectificacion = calculoAcumulado.CalculateAcumuladoIRPF(nominaSinCalcular);
                                // lastIdAcumulado is the highest Id across all AcumuladoIRPF rows
                                // just after the first save. It is used as the parent id for this
                                // second record.
                                acumuladoRectificacion.IdOriginal = lastIdAcumulado;
                                RepositoryFactory.SaveOrUpdate(acumuladoRectificacion);
                            }
                            catch (Exception ex)
                            {
                                // The error is shown and the loop goes on to the next payroll. If
                                // the failure happens after the first save, that record stays
                                // stored and stays in acumulados.
                                DisplayMessagesHelper.ShowMessageBoxError(ex);
                            }
                        }
                    }
                }
            }

            // Builds the view rows. A month with no records still gets a DTO, with every sum equal
            // to 0.
            for (int i = 1; i <= 12; i++)
            {
                #region Se crea el dto para pasar a la vista
                // Each amount is the sum of that field over all records of month i, summed across
                // every selected ficha. Id takes the Id of the first such record, or 0 when the
                // month has none. Editable is always true.
                var acumuladoDTO = new AcumuladoIRPFDto
                {
                    Anyo = ejercicio,
                    Id = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).FirstOrDefault() != null ? acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).FirstOrDefault().Id : 0,
                    Editable = true,
                    Mes = i,
                    MesString = i.GetMonthName(),
                    Retribuciones = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.Retribuciones),
                    Retenciones = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.Retenciones),
                    ValoracionEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ValoracionEnEspecie),
                    IngresoACuentaEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.IngresoACuentaEnEspecie),
                    IngresoRepercutidoEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.IngresoRepercutidoEnEspecie),


                    PagasExtraPercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.PagasExtraPercepcionesDinerarias),
                    PagasExtraRetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.PagasExtraRetencionesDinerarias),

                    ILTPercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ILTPercepcionesDinerarias),
                    ILTRetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ILTRetencionesDinerarias),
                    ILTValoracionPercepcionesEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ILTValoracionPercepcionesEnEspecie),
                    ILTIngresosACuenta = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ILTIngresosACuenta),
                    ILTIngresosACuentaRepercutidos = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ILTIngresosACuentaRepercutidos),

                    AtrasosActualPercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosActualPercepcionesDinerarias),
                    AtrasosActualRetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosActualRetencionesDinerarias),

                    AtrasosAnterior_1PercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_1PercepcionesDinerarias),
                    AtrasosAnterior_1RetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_1RetencionesDinerarias),
                    AtrasosAnterior_1DescuentoSegSocial = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_1DescuentoSegSocial),

                    AtrasosAnterior_2PercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_2PercepcionesDinerarias),
                    AtrasosAnterior_2RetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_2RetencionesDinerarias),
                    AtrasosAnterior_2DescuentoSegSocial = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_2DescuentoSegSocial),

                    AtrasosAnterior_3PercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_3PercepcionesDinerarias),
                    AtrasosAnterior_3RetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_3RetencionesDinerarias),
                    AtrasosAnterior_3DescuentoSegSocial = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_3DescuentoSegSocial),

                    AtrasosAnterior_4PercepcionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_4PercepcionesDinerarias),
                    AtrasosAnterior_4RetencionesDinerarias = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_4RetencionesDinerarias),
                    AtrasosAnterior_4DescuentoSegSocial = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AtrasosAnterior_4DescuentoSegSocial),

                    DescuentosSeguridadSocial = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.DescuentosSeguridadSocial),
                    DietasGastosViajes = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.DietasGastosViajes),
                    IndemnizacionDespido = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.IndemnizacionDespido),
                    AportacionEmpresaRD4392007 = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AportacionEmpresaRD4392007),
                    OtrasRetribucionesImporte = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.OtrasRetribucionesImporte),
                    EnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.EnEspecie),

                    AportacionEmpresaPlanesPensiones = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AportacionEmpresaPlanesPensiones),
                    AportaconEmpresaMutuaPreSoc = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.AportaconEmpresaMutuaPreSoc),
                    DerechosPasivosMutualidad = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.DerechosPasivosMutualidad),

                    DescuentosPrestamos = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.DescuentosPrestamos),
                    DescuentosEmbargos = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.DescuentosEmbargos),

                    CDImagen = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.CDImagen),
                    RetenDImagen = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.RetenDImagen),
                    CDImagenEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.CDImagenEnEspecie),
                    ImgresoACuentaEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.ImgresoACuentaEnEspecie),
                    IngresoRepercutidoCDImagenEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.IngresoRepercutidoCDImagenEnEspecie),

                    Premios = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.Premios),
                    RetenPremios = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.RetenPremios),
                    PremiosEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.PremiosEnEspecie),
                    PremiosImgresoACuentaEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.PremiosImgresoACuentaEnEspecie),
                    PremiosIngresoRepercutidoEnEspecie = acumulados.Where(a => a.Mes == i && a.Anyo == ejercicio).Sum(a => a.PremiosIngresoRepercutidoEnEspecie)
                };

                // Added in loop order, so the list is already ordered by Mes from 1 to 12 before
                // the sort below.
                acumuladosDto.Add(acumuladoDTO);
                #endregion

            }

            // Se ordenan ascendentemente todos los meses
            acumuladosDto = acumuladosDto.OrderBy(a => a.Mes).ToList();

            // The ObservableCollection is built from a copy of the sorted list.
            result.Acumulados = new ObservableCollection<AcumuladoIRPFDto>(acumuladosDto);

            // The result combines the statistics computed before any generation with monthly
            // totals that include the records generated after confirmation.
            return result;
        }

        #endregion
    }
}
