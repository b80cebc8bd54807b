/*
 * Keeps a worker's salary concepts, extra payments and contract data in line with the collective
 * agreement and the category chosen for them, all on the shared SelectedFicha. Applying a category
 * overwrites the contract fields, replaces the whole salary concept list, and adds the category's
 * extra payments before the agreement's own, skipping any whose code is already present. A salary
 * reduction percentage drives each concept's ImporteReducido. A hand-typed reduced amount works
 * the other way and rebuilds Importe from it. Other change handlers toggle payment visibility or
 * warn when a concept is already summed into another concept or a seniority line.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Application.Dto.Base;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using FichaDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FichaDto;
using Ralrolio.Core.Presentation.Messages;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>,
        IEditTrabajadorViewModel, IEditPermissionRestriction, IHandle<DuplicateDtoMessage>,
        IHandle<Ralrolio.Core.Presentation.Messages.ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>,
        IHandle<SelectedEmpresaChanged>
        , IHandle<DeudaFinalizadaMessage>, IHandle<Liquidacion>, IHandle<UpdateDtoMessage>
    {
        /// Conceptos que no existen en el maestro
        private void SetConceptoSalarialMaestroToConceptosSalariales()
        {
                // Any exception inside this block, including a missing ConvenioColectivo on the
                // ficha, ends in the catch below; steps that already ran stay applied.
                try
                {
                    //Recuperamos todos los conceptos salariales del convenio de este trabajador
                    ConvenioEmpresaDto convenioEmpresaDto = new ConvenioEmpresaDto() {Id = SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id};
                    // The agreement's concepts are the reference set, matched by Codigo. Removal
                    // works on a ToList snapshot so the collection is not changed while it is
                    // enumerated. After removal, every main concept has a match, so the First
                    // lookup cannot fail for them. Associated concepts are not filtered, so First
                    // throws there when a code is absent from the agreement.
                    IList<ConceptoSalarialConvenioDto> conceptosConvenio = TrabajadorService.GetConceptosSalarialesDeConvenio(convenioEmpresaDto);

                    //Comparamos si alguno de los conceptos del trabajador no existe en convenio 
                    SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                        .Where(x => conceptosConvenio.Any(y => y.Codigo == x.ConceptoSalarialMaestro.Codigo) == false)
                        .ToList().ForEach(x => SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Remove(x));

                    //Trato de usar valores del propiod Convenio, de forma que en la Tabla de ConceptosSalarialesTrabajador quede actulizado al maestro mas reciente
                    SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.ToList().ForEach(x => x.ConceptoSalarialMaestro = conceptosConvenio.First(y => x.ConceptoSalarialMaestro.Codigo == y.Codigo));

                    //Ahora comprobammos los conceptos asociados

                    //Para igualar la referencia al maestro de sus asociados a la recién creada al refrescar
                    SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptosAsociados != null).SelectMany(x => x.ConceptosAsociados)
                        .ToList().ForEach(x => x.ConceptoSalarialMaestro = conceptosConvenio.First(y => x.ConceptoSalarialMaestro.Codigo == y.Codigo));

                }
                catch
                {
                    // The error is only shown to the user. Nothing is rethrown, and the ficha
                    // keeps whatever removals and reassignments happened before the failure.
                    DisplayMessagesHelper.ShowMessageBoxError("Error",
                        "Hay un concepto que no existe en el convenio o no está asignado con el concepto maestro del convenio. Esto ocasionará un mal funcionamiento en los cálculos de la aplicación");
                }
        }

        /// <summary>
        /// Copia las pagas extra que dependen del convenio
        /// </summary>
        /// <param name="datosIdentificacion">Datos de identificacion del empleado</param>
        /// <param name="categoria">Categoria que se va a aplicar</param>
        private void CopiarPagasExtraDeLaCategoriaDelConvenio(DatosIdentificacionDto datosIdentificacion, CategoriaDto categoria)
        {
            // Each category extra payment is turned into a worker extra payment by the service; a
            // null result is skipped without notice.
            foreach (PagaExtraCategoriaDto pagaExtraCategoria in categoria.PagasExtra)
            {
                //Añadimos las pagas extra de la categoria
                PagaExtraTrabajadorDto pagaExtraTrabajadorNuevo = TrabajadorService.NewPagaExtraTrabajador(SelectedFicha, pagaExtraCategoria.PagaExtra);

                if (pagaExtraTrabajadorNuevo is null == false)
                {
                    // The calculation key and both amounts come from the category, overriding
                    // whatever the service put on the new payment.
                    pagaExtraTrabajadorNuevo.ClaveCalculo = pagaExtraCategoria.ClaveCalculo;
                    pagaExtraTrabajadorNuevo.ImporteFijo = pagaExtraCategoria.Importe;
                    pagaExtraTrabajadorNuevo.ImporteFijoProrrata = pagaExtraCategoria.ImporteProrrata;
                    // PagaExtraCentro carries the Codigo that CopiarPagasExtraDelConvenio compares
                    // against. The whole current SelectedFicha.PagasExtra is passed as the
                    // exclusion list, so agreement payments matching any payment already on the
                    // ficha are skipped, not just those from the category.
                    pagaExtraTrabajadorNuevo.PagaExtraCentro = pagaExtraCategoria.PagaExtra;
                    SelectedFicha.PagasExtra.Add(pagaExtraTrabajadorNuevo);
                }
            }
            // Añadimos las pagas extra por convenio que no hayan salido de la categoria
            CopiarPagasExtraDelConvenio(datosIdentificacion, SelectedFicha.PagasExtra);
        }

        /// <summary>
        /// Copia los datos del contrato de una categoria determinada
        /// </summary>
        /// <param name="categoria">Categoria que se va a aplicar</param>
        private void CopiarDatosContratoDeLaCategoriaDelConvenio(CategoriaDto categoria)
        {
            // Vacation and contract fields below are overwritten from the category even when the
            // ficha already had values.
            SelectedFicha.ClaveCalculoVacaciones = categoria.ClaveCalculoVacaciones;
            SelectedFicha.ImporteFijoVacaciones = categoria.ImporteFijoVacaciones;

            SelectedFicha.DatosContrato.DiasVacacionesAnuales = categoria.DiasVacaciones;
            // A category without a trial period stores 0. DiasVacaciones, by contrast, is copied
            // exactly as the category holds it.
            SelectedFicha.DatosContrato.DiasPeriodoPrueba = categoria.DiasPeriodoPrueba ?? 0;
 
            // The contract is only replaced when the category names one and the service resolves
            // it; otherwise the previous contract stays.
            if (categoria.Contrato is null == false)
            {
                ContratoConTiposDto contrato = TrabajadorService.GetContratoConTipo(categoria.Contrato);
                if (contrato is null == false)
                {
                    SelectedFicha.DatosContrato.Contrato = contrato;
                }
            }

            // A category with no GrupoTarifa leaves the current tariff untouched.
            if (categoria.GrupoTarifa.HasValue)
            {
                SelectedFicha.DatosContrato.Tarifa = categoria.GrupoTarifa;
            }

            // This runs after the category step, so for household employees the tariff is always
            // 0, even when the category set a group.
            if (HasRegimenEmpleadosHogar)
            {
                SelectedFicha.DatosContrato.Tarifa = 0;
            }
        }

        /// <summary>
        /// Copia los datos de conceptos salariales de una categoria determinada
        /// </summary>
        /// <param name="categoria">Categoria que se va a aplicar</param>
        private void CopiarDatosConceptosSalarialesDeLaCategoriaDelConvenio(CategoriaDto categoria)
        {
            //Añadimos los valores precalculados de la categoria
            SelectedFicha.DatosConceptosSalariales.ValorDiaAbsentismo = categoria.ValorDiaAbsentismo;
            // These per-day and per-hour values overwrite the ficha's unconditionally, before the
            // concept list is touched.
            SelectedFicha.DatosConceptosSalariales.ValorDiaHuelga = categoria.ValorDiaHuelga;
            SelectedFicha.DatosConceptosSalariales.ValorDiaSancion = categoria.ValorDiaSancion;
            SelectedFicha.DatosConceptosSalariales.ValorHoraNocturna = categoria.ValorHoraNocturna;
            SelectedFicha.DatosConceptosSalariales.ValorHoraFestiva = categoria.ValorHoraFestiva;
            SelectedFicha.DatosConceptosSalariales.ValorHoraFestivaNocturna = categoria.ValorHoraFestivaNocturna;
            SelectedFicha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = categoria.ValorHoraExtraEstructuralTipo1;
            SelectedFicha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = categoria.ValorHoraExtraEstructuralTipo2;
            SelectedFicha.DatosConceptosSalariales.HoraExtraNormalTipo1 = categoria.ValorHoraExtraNormalTipo1;
            SelectedFicha.DatosConceptosSalariales.HoraExtraNormalTipo2 = categoria.ValorHoraExtraNormalTipo2;
            
            
            // With a null list nothing is copied. Otherwise the existing concepts are cleared, so
            // the category replaces them rather than merging with them.
            if (SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null)
            {
                //eliminamos los conceptos existentes
                SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Clear();

                //añadimos los conceptos de la categoria
                foreach (ConceptoSalarialCategoriaDto conceptoCategoria in categoria.ConceptosSalariales)
                {
                    // A fresh concept is built for the company from the category's master concept;
                    // key, amount and formula are then taken from the category.
                    ConceptoSalarialTrabajadorDto conceptoSalarialTrabajador =
                        TrabajadorService.NewConceptoSalarialTrabajador(SelectedItem.EmpresaId, conceptoCategoria.ConceptoSalarial);
                    conceptoSalarialTrabajador.ClaveCalculo = conceptoCategoria.ClaveCalculo;
                    conceptoSalarialTrabajador.Importe = conceptoCategoria.Importe;
                    conceptoSalarialTrabajador.Formula = conceptoCategoria.Formula;

                    //Si el trabajador tenia un porcentaje reducido aplica la reduccion al importe del concepto
                    if (SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios != null)
                    {
                        // Only a positive percentage reduces the amount. For example, 80 on an
                        // Importe of 1500 gives an ImporteReducido of 1200.
                        if (SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios > decimal.Zero)
                        {
                            ActualizarImporteReducidoDelConcepto(SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value, conceptoSalarialTrabajador);
                        }
                    }

                    // Associated concepts are created from their master concept alone. Unlike the
                    // parent, no key, amount or formula is copied onto them.
                    if (conceptoCategoria.ConceptosAsociados != null)
                    {
                        IList<ConceptoSalarialTrabajadorDto> conceptosAsociados = new List<ConceptoSalarialTrabajadorDto>();
                        foreach (ConceptoSalarialCategoriaDto conceptoAsociadoDeCategoria in conceptoCategoria.ConceptosAsociados)
                        {
                            ConceptoSalarialTrabajadorDto conceptoAsociadoTrabajador =
                                TrabajadorService.NewConceptoSalarialTrabajador(SelectedItem.EmpresaId, conceptoAsociadoDeCategoria.ConceptoSalarial);

                            conceptosAsociados.Add(conceptoAsociadoTrabajador);
                        }

                        // They are wrapped in an ObservableCollection so the view can observe the
                        // associated list.
                        conceptoSalarialTrabajador.ConceptosAsociados =
                            new ObservableCollection<ConceptoSalarialTrabajadorDto>(conceptosAsociados);
                    }

                    // Each concept is added, initialised and the selectable list refreshed once
                    // per iteration, not once after the loop.
                    SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Add(conceptoSalarialTrabajador);
                    InitConceptoSalarial(conceptoSalarialTrabajador);
                    SelectableConceptosSalarialesChanged();
                }
            }
        }

        /// <summary>
        /// Actualiza las pagas extra del convenio del empleado
        /// </summary>
        /// <param name="datosIdentificacion">Datos de identificacion del empleado</param>
        /// <param name="pagasExtrasAExcluir">Pagas extra que no se deben introducir</param>
        private void CopiarPagasExtraDelConvenio(DatosIdentificacionDto datosIdentificacion, ObservableCollection<PagaExtraTrabajadorDto> pagasExtrasAExcluir = null)
        {
            // Without identification data or an agreement, nothing is added and no refresh is
            // raised.
            if(datosIdentificacion != null && datosIdentificacion.ConvenioColectivo != null)
            {
                //Obtenemos las pagas extra del convenio del centro
                IList<PagaExtraDto> pagasExtraConvenioCentro = TrabajadorService.GetPagasExtraConvenioCentro(datosIdentificacion.ConvenioColectivo.Id);
                // A null list from the service also skips the refresh at the end.
                if (pagasExtraConvenioCentro != null)
                {
                    foreach (PagaExtraDto pagaExtraConvenioCentro in pagasExtraConvenioCentro)
                    {
                        PagaExtraTrabajadorDto pagaTrabajador = TrabajadorService.NewPagaExtraTrabajador(SelectedFicha, pagaExtraConvenioCentro);
                        // The match uses PagaExtraCentro.Codigo. With exclusions holding code X,
                        // an agreement payment with code X is skipped. A null exclusion list adds
                        // every payment. Any is evaluated before Add, so growing the same
                        // collection during the loop is not a problem.
                        if (pagaTrabajador is null == false)
                        {
                            // Si no existe, excluimos pagas extra del convenio a copiar
                            if (pagasExtrasAExcluir == null || pagasExtrasAExcluir.Any(x => x.PagaExtraCentro.Codigo == pagaTrabajador.PagaExtraCentro.Codigo) == false)
                            {
                                SelectedFicha.PagasExtra.Add(pagaTrabajador);
                            }
                        }
                    }
                    // The refresh is raised once after the loop, even when every payment was
                    // excluded.
                    SelectableConceptosSalarialesChanged();
                }
            }
        }

        /// <summary>
        /// Evento que se activa cuando se añade un concepto salarial
        /// </summary>
        /// <param name="sender">Objeto que recibe el evento</param>
        /// <param name="notifyCollectionChangedEventArgs">Argumentos de evento</param>
        private void ConceptosSalarialesTrabajador_CollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Null event arguments are ignored, so no refresh happens.
            if (notifyCollectionChangedEventArgs is null)
            {
                return;
            }

            //Añadimos si existen nuevos elementos
            if (notifyCollectionChangedEventArgs.NewItems != null)
            {
                // Only added items are initialised. The foreach cast throws if an item is not a
                // ConceptoSalarialTrabajadorDto.
                foreach (ConceptoSalarialTrabajadorDto concepto in notifyCollectionChangedEventArgs.NewItems)
                {
                    InitConceptoSalarial(concepto);
                }
            }

            // The refresh runs for every change, including removals and resets.
            SelectableConceptosSalarialesChanged();
        }

        /// <summary>
        /// Evento que se lanza cuando se modifica el campo porcentaje reduccion de salarios
        /// </summary>
        /// <param name="changed">Objeto que recibe el evento</param>
        private void PorcentajeReduccionSalariosChanged(object changed)
        {
            // The work runs on the thread pool and is not awaited. The handler returns at once,
            // and exceptions from the task never reach this caller.
            Task.Run(() => RunPorcentajeReduccionSalariosChanged(changed));
        }

        private void RunPorcentajeReduccionSalariosChanged(object changed)
        {
            // Para aprovechar que entran una serie de eventos para los campos de esta pantalla
            Thread.Sleep(300);
            // The cast and every read come after the pause, so the percentage in effect 300 ms
            // later is used rather than the one at the event. The cast throws if the sender is
            // another type.
            DatosConceptosSalarialesTrabajadorDto datosConceptosSalarialesTrabajadorDto = ((DatosConceptosSalarialesTrabajadorDto) changed);
            if (datosConceptosSalarialesTrabajadorDto.ConceptosSalarialesTrabajador is null)
            {
                return;
            }

            foreach (ConceptoSalarialTrabajadorDto concepto in datosConceptosSalarialesTrabajadorDto.ConceptosSalarialesTrabajador)
            {
                // A null percentage is passed as 0, which clears ImporteReducido on every concept.
                ActualizarImporteReducidoDelConcepto(datosConceptosSalarialesTrabajadorDto.PorcentajeReduccionSalarios ?? 0, concepto);
            }
        }

        /// <summary>
        /// Static and pure apart from writing ImporteReducido. The percentage is on a 0–100 scale,
        /// so it is divided by 100 before multiplying by Importe.
        /// </summary>
        private static void ActualizarImporteReducidoDelConcepto(decimal porcentajeReduccion, ConceptoSalarialTrabajadorDto concepto)
        {
            if (concepto is null)
            {
                return;
            }

            // Zero or negative percentages mean no reduction, so the reduced amount is cleared,
            // not set to Importe.
            if (porcentajeReduccion <= 0)
            {
                concepto.ImporteReducido = null;
                return;
            }

            // The employer contribution keys listed fall through to break and leave
            // ImporteReducido as it was, neither recomputed nor cleared.
            switch (concepto.ClaveCalculo)
            {
                // Conceptos que no se reducen cuando se aplica el concepto de reducción de porcentaje de salarios
                case ClaveCalculoConceptoSalarial.SumaAportacionEmpresaProrrateo:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaDesempleo:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaAccidentesTrabajo:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaFogasa:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaProfesionalTrabajo:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaCoebertura:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaBonificableAvisoPrevio:
                case ClaveCalculoConceptoSalarial.AportacionEmpresaAvisoPrevio:
                    break;
                default:
                    // For example, 80 becomes 0.8, so an Importe of 1500 yields 1200.
                    decimal porcentajeReduccionAplicar = porcentajeReduccion / 100;

                    decimal importeReducido = concepto.Importe * porcentajeReduccionAplicar;

                    concepto.ImporteReducido = importeReducido;
                    break;
            }
        }

        /// <summary>
        /// Evento que se lanza cuando el troisqueo del campo ConceptosSalariales.ImporteReducido ha sido modificado.
        /// El usuario desea introducir a mano el importe reducido
        /// </summary>
        /// <param name="changed">Objeto que recibe el evento</param>
        private void ConceptosSalarialesImporteReducidoChanged(object changed)
        {
            // This reverses the reduction: Importe = ImporteReducido / (percentage / 100). An
            // ImporteReducido of 1200 at 80 gives back 1500. The cast runs before the guards, so a
            // sender of another type throws.
            ConceptoSalarialTrabajadorDto concepto = (ConceptoSalarialTrabajadorDto)changed;
            if (SelectedFicha is null || SelectedFicha != null && SelectedFicha.DatosConceptosSalariales is null)
            {
                return;
            }

            // The guard keeps the division from running on a missing or non-positive percentage,
            // which also prevents a division by zero, and on an empty reduced amount.
            bool noPuedeAplicarsePorcentajeReduccion =
                SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios is null ||
                SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios <= 0 ||
                concepto.ImporteReducido is null;

            if (noPuedeAplicarsePorcentajeReduccion)
            {
                return;
            }

            // Se actualiza el campo Importe 
            concepto.Importe = concepto.ImporteReducido.Value / (SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value / 100);
        }

        /// <summary>
        /// Evento cuando se cambia la forma de pago y el bruto neto.
        /// </summary>
        /// <param name="changed">Objeto que recibe el evento</param>
        private void FormaPagoChanged(object changed)
        {
            // Only RecibosPago hides the payment section; every other payment method shows it.
            DatosFormasPagoDto datosFormasPagoDto = (DatosFormasPagoDto)changed;
            switch (datosFormasPagoDto.FormaDePago)
            {
                case FormaPagoTrabajador.RecibosPago:
                    VisibilityFormaPago = Visibility.Collapsed;
                    break;
                default:
                    VisibilityFormaPago = Visibility.Visible;
                    break;
            }
        }

        private void BrutoNetoChanged(object changed)
        {
            // Two independent checks follow, and each shows the same validation message, so both
            // can fire for one change. Neither changes any data.
            ConceptoSalarialTrabajadorDto concepto = (ConceptoSalarialTrabajadorDto)changed;

            // The first check warns when a different concept whose key is one of the two summing
            // keys already lists this concept, by master Codigo, among its associated concepts.
            if (SelectedFicha.DatosConceptosSalariales != null &&
                selectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x =>
                    x.ConceptoSalarialMaestro != null &&
                    concepto.ConceptoSalarialMaestro != null &&
                    x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo &&
                    x.ClaveCalculo.HasValue &&
                    (x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.SumaAportacionEmpresaProrrateo ||
                     x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.SumaAportacionEmpresaPrimaPrejubilacion) &&
                    x.ConceptosAsociados != null && x.ConceptosAsociados.Any(y =>
                        y.ConceptoSalarialMaestro != null && concepto.ConceptoSalarialMaestro != null &&
                        y.ConceptoSalarialMaestro.Codigo == concepto.ConceptoSalarialMaestro.Codigo)).Any())
            {
                DisplayMessagesHelper.ShowMessageBoxValidation(Labels.CheckClaveConcepto_P_E);
            }


            // The second check looks for the concept's master Codigo in the included concepts of
            // seniority lines with either summing key.
            if (selectedFicha.DatosAntiguedad.Lineas != null && selectedFicha.DatosAntiguedad.Lineas.Where(x =>
                    x.ClaveCalculo.HasValue &&
                    (x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.SumaAportacionEmpresaProrrateo ||
                     x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.SumaAportacionEmpresaPrimaPrejubilacion) &&
                    x.ConceptosIncluidos != null && x.ConceptosIncluidos.Any(y =>
                        concepto.ConceptoSalarialMaestro != null &&
                        y.Codigo == concepto.ConceptoSalarialMaestro.Codigo)).Any())
            {
                DisplayMessagesHelper.ShowMessageBoxValidation(Labels.CheckClaveConcepto_P_E);
            }
        }
    }
}
