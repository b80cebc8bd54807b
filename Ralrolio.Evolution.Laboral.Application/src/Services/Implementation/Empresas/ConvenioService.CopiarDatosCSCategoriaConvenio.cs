/*
 * Rebuilds a worker record's salary concepts and its eight rate fields (absence, strike and
 * sanction day values, night hour, and four overtime hour values) from a category, with three
 * flags deciding how much of the worker's own data survives. The one method first collects a fresh
 * list of worker concepts from the category's concepts, optionally keeping larger worker amounts
 * and worker concepts the category lacks. It then updates the rate fields in one or two passes
 * chosen by the flags, and only at the very end swaps the worker's concept collection for the
 * list. Every read of the worker's current concepts happens before that final clear, so the order
 * of these steps must be kept.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using AutoMapper;
using CategoriaConvenio = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria;
using Convenio = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.ConvenioMaestro;
using ConvenioDto = Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios.ConvenioMaestroDto;
using ConvenioListDto = Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios.ConvenioListDto;
using IConvenioService = Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas.IConvenioService;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService
        : BaseService<Convenio, ConvenioDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// The flags combine as the code applies them. mantenerImportesMayorCuantia keeps the
        /// larger of the worker and category values, both for concept amounts and for rates.
        /// actualizarDatosNoInformadosTrabajador adds every category concept and fills rates the
        /// worker has empty; when false, only concepts the worker already has are refreshed.
        /// mantenerDatosTrabajadoresNoInformadosCategoria keeps worker concepts the category lacks
        /// and overwrites only the rates the category informs. When both of the last two are false,
        /// all eight rates are overwritten.
        /// </summary>
        public void CopiarDatosCSCategoriaConvenio(Ficha ficha, CategoriaConvenio categoria, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            IList<ConceptoSalarialTrabajador> listConceptoSalarialTrabajador = new List<ConceptoSalarialTrabajador>();

            // If the category has no concepts, nothing is added here. Unless worker concepts are
            // kept below, the worker then ends with an empty concept collection.
            foreach (ConceptoSalarialCategoria conceptoSalarialcategoria in categoria.ConceptosSalariales)
            {
                bool asignar = true;
                // Each category concept yields a new worker concept, taken from the factory and
                // given the category concept's ConceptoSalarial through SetDietas.
                ConceptoSalarialTrabajador conceptosalarialtrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador().SetDietas(conceptoSalarialcategoria.ConceptoSalarial);
                // CreateConceptoSalarialTrabajador receives the category concept, the new concept
                // and the worker's PorcentajeReduccionSalarios. Its return value replaces the
                // local reference, so every later step works on whatever it returns.
                conceptosalarialtrabajador = CreateConceptoSalarialTrabajador(conceptoSalarialcategoria, conceptosalarialtrabajador, ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios);
                // When the flag is false, a category concept is kept only if the worker already
                // has one with the same ConceptoSalarial id. For example, a category with A and B
                // and a worker with B and C give only the new B here. When the flag is true,
                // asignar stays true and every category concept is kept.
                if (!actualizarDatosNoInformadosTrabajador)
                {
                    asignar = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Any(x => x.IdConceptoSalarial == conceptoSalarialcategoria.ConceptoSalarial.Id);
                }

                if (asignar)
                {
                    // Here the worker's own amount may win over the amount the new concept was
                    // built with.
                    if (mantenerImportesMayorCuantia)
                    {
                        // FirstOrDefault takes the first worker concept with a matching id if
                        // there are several. It returns null when there is none, and then the new
                        // concept keeps its amount unchanged.
                        ConceptoSalarialTrabajador conceptoSalarialTrabajador = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(c => c.IdConceptoSalarial == conceptoSalarialcategoria.ConceptoSalarial.Id).FirstOrDefault();
                        if (conceptoSalarialTrabajador != null)
                        {
                            // The worker's ImporteInformado is compared with the category
                            // concept's Importe, not with the new concept's current amount. For
                            // example, worker 1200 and category 1000 give the new concept 1200. A
                            // worker amount of 900, or an equal one, leaves whatever
                            // CreateConceptoSalarialTrabajador set.
                            if (conceptoSalarialTrabajador.ImporteInformado > conceptoSalarialcategoria.Importe)
                                conceptosalarialtrabajador.ImporteInformado = conceptoSalarialTrabajador.ImporteInformado;
                        }
                    }
                    // Category-derived concepts enter the list first, in the category's order.
                    listConceptoSalarialTrabajador.Add(conceptosalarialtrabajador);
                }
            }
            // This appends the worker's concepts that have no counterpart in the category.
            // Concepts the category does have are never carried over from the worker here, so the
            // category-derived version (if kept above) replaces them.
            if (mantenerDatosTrabajadoresNoInformadosCategoria)
            {
                foreach (ConceptoSalarialTrabajador conceptoSalarial in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                {
                    if (!categoria.ConceptosSalariales.Any(x => x.ConceptoSalarial.Id == conceptoSalarial.IdConceptoSalarial))
                        listConceptoSalarialTrabajador.Add(conceptoSalarial);
                }
            }

            // This pass touches only rate fields the worker has null or zero. Fields the worker
            // has informed are left untouched.
            if (actualizarDatosNoInformadosTrabajador)
            {
                // On a field that is empty, the stored value is whichever of the category's and
                // the worker's Safe() values is larger.
                if (mantenerImportesMayorCuantia)
                {
                    // Each of the eight fields below follows the same test: null or zero on the
                    // worker side allows the write. The category-side property names carry a Valor
                    // prefix for the overtime fields, which the worker side lacks.
                    if (!ficha.DatosConceptosSalariales.ValorDiaAbsentismo.HasValue || ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Value == 0)
                        ficha.DatosConceptosSalariales.ValorDiaAbsentismo = (categoria.ValorDiaAbsentismo.Safe() > ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Safe() ? categoria.ValorDiaAbsentismo.Safe() : ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Safe());
                    if (!ficha.DatosConceptosSalariales.ValorDiaHuelga.HasValue || ficha.DatosConceptosSalariales.ValorDiaHuelga.Value == 0)
                        ficha.DatosConceptosSalariales.ValorDiaHuelga = (categoria.ValorDiaHuelga.Safe() > ficha.DatosConceptosSalariales.ValorDiaHuelga.Safe() ? categoria.ValorDiaHuelga.Safe() : ficha.DatosConceptosSalariales.ValorDiaHuelga.Safe());
                    if (!ficha.DatosConceptosSalariales.ValorDiaSancion.HasValue || ficha.DatosConceptosSalariales.ValorDiaSancion.Value == 0)
                        ficha.DatosConceptosSalariales.ValorDiaSancion = (categoria.ValorDiaSancion.Safe() > ficha.DatosConceptosSalariales.ValorDiaSancion.Safe() ? categoria.ValorDiaSancion.Safe() : ficha.DatosConceptosSalariales.ValorDiaSancion.Safe());
                    if (!ficha.DatosConceptosSalariales.ValorHoraNocturna.HasValue || ficha.DatosConceptosSalariales.ValorHoraNocturna.Value == 0)
                        ficha.DatosConceptosSalariales.ValorHoraNocturna = (categoria.ValorHoraNocturna.Safe() > ficha.DatosConceptosSalariales.ValorHoraNocturna.Safe() ? categoria.ValorHoraNocturna.Safe() : ficha.DatosConceptosSalariales.ValorHoraNocturna.Safe());
                    if (!ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.HasValue || ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = (categoria.ValorHoraExtraEstructuralTipo1.Safe() > ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Safe() ? categoria.ValorHoraExtraEstructuralTipo1.Safe() : ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Safe());
                    if (!ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.HasValue || ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = (categoria.ValorHoraExtraEstructuralTipo2.Safe() > ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Safe() ? categoria.ValorHoraExtraEstructuralTipo2.Safe() : ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Safe());
                    if (!ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.HasValue || ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo1 = (categoria.ValorHoraExtraNormalTipo1.Safe() > ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Safe() ? categoria.ValorHoraExtraNormalTipo1.Safe() : ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Safe());
                    if (!ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.HasValue || ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo2 = (categoria.ValorHoraExtraNormalTipo2.Safe() > ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Safe() ? categoria.ValorHoraExtraNormalTipo2.Safe() : ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Safe());
                }
                else
                {
                    // Without mayor cuantia, the category value is copied as is. A null or zero
                    // category value therefore leaves the worker field empty.
                    if (!ficha.DatosConceptosSalariales.ValorDiaAbsentismo.HasValue || ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Value == 0)
                        ficha.DatosConceptosSalariales.ValorDiaAbsentismo = categoria.ValorDiaAbsentismo;
                    if (!ficha.DatosConceptosSalariales.ValorDiaHuelga.HasValue || ficha.DatosConceptosSalariales.ValorDiaHuelga.Value == 0)
                        ficha.DatosConceptosSalariales.ValorDiaHuelga = categoria.ValorDiaHuelga;
                    if (!ficha.DatosConceptosSalariales.ValorDiaSancion.HasValue || ficha.DatosConceptosSalariales.ValorDiaSancion.Value == 0)
                        ficha.DatosConceptosSalariales.ValorDiaSancion = categoria.ValorDiaSancion;
                    if (!ficha.DatosConceptosSalariales.ValorHoraNocturna.HasValue || ficha.DatosConceptosSalariales.ValorHoraNocturna.Value == 0)
                        ficha.DatosConceptosSalariales.ValorHoraNocturna = categoria.ValorHoraNocturna;
                    if (!ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.HasValue || ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = categoria.ValorHoraExtraEstructuralTipo1;
                    if (!ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.HasValue || ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = categoria.ValorHoraExtraEstructuralTipo2;
                    if (!ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.HasValue || ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo1 = categoria.ValorHoraExtraNormalTipo1;
                    if (!ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.HasValue || ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Value == 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo2 = categoria.ValorHoraExtraNormalTipo2;
                }

            }

            // When both this flag and actualizarDatosNoInformadosTrabajador are set, this pass
            // runs after the fill pass and can overwrite what it just wrote. Only rates the
            // category informs (non-null, non-zero) are written; the rest keep the worker's value.
            // For example, with both flags and no mayor cuantia, worker 20 and category 30 give
            // 30, while worker 20 and category 0 stay 20.
            if (mantenerDatosTrabajadoresNoInformadosCategoria)
            {
                // A rate the category informs becomes the larger of the category's and the
                // worker's value.
                if (mantenerImportesMayorCuantia)
                {
                    if (categoria.ValorDiaAbsentismo.HasValue && categoria.ValorDiaAbsentismo.Value != 0)
                        ficha.DatosConceptosSalariales.ValorDiaAbsentismo = (categoria.ValorDiaAbsentismo.Safe() > ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Safe() ? categoria.ValorDiaAbsentismo.Safe() : ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Safe());
                    if (categoria.ValorDiaHuelga.HasValue && categoria.ValorDiaHuelga.Value != 0)
                        ficha.DatosConceptosSalariales.ValorDiaHuelga = (categoria.ValorDiaHuelga.Safe() > ficha.DatosConceptosSalariales.ValorDiaHuelga.Safe() ? categoria.ValorDiaHuelga.Safe() : ficha.DatosConceptosSalariales.ValorDiaHuelga.Safe());
                    if (categoria.ValorDiaSancion.HasValue && categoria.ValorDiaSancion.Value != 0)
                        ficha.DatosConceptosSalariales.ValorDiaSancion = (categoria.ValorDiaSancion.Safe() > ficha.DatosConceptosSalariales.ValorDiaSancion.Safe() ? categoria.ValorDiaSancion.Safe() : ficha.DatosConceptosSalariales.ValorDiaSancion.Safe());
                    if (categoria.ValorHoraNocturna.HasValue && categoria.ValorHoraNocturna.Value != 0)
                        ficha.DatosConceptosSalariales.ValorHoraNocturna = (categoria.ValorHoraNocturna.Safe() > ficha.DatosConceptosSalariales.ValorHoraNocturna.Safe() ? categoria.ValorHoraNocturna.Safe() : ficha.DatosConceptosSalariales.ValorHoraNocturna.Safe());
                    if (categoria.ValorHoraExtraEstructuralTipo1.HasValue && categoria.ValorHoraExtraEstructuralTipo1.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = (categoria.ValorHoraExtraEstructuralTipo1.Safe() > ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Safe() ? categoria.ValorHoraExtraEstructuralTipo1.Safe() : ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Safe());
                    if (categoria.ValorHoraExtraEstructuralTipo2.HasValue && categoria.ValorHoraExtraEstructuralTipo2.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = (categoria.ValorHoraExtraEstructuralTipo2.Safe() > ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Safe() ? categoria.ValorHoraExtraEstructuralTipo2.Safe() : ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Safe());
                    if (categoria.ValorHoraExtraNormalTipo1.HasValue && categoria.ValorHoraExtraNormalTipo1.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo1 = (categoria.ValorHoraExtraNormalTipo1.Safe() > ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Safe() ? categoria.ValorHoraExtraNormalTipo1.Safe() : ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Safe());
                    if (categoria.ValorHoraExtraNormalTipo2.HasValue && categoria.ValorHoraExtraNormalTipo2.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo2 = (categoria.ValorHoraExtraNormalTipo2.Safe() > ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Safe() ? categoria.ValorHoraExtraNormalTipo2.Safe() : ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Safe());
                }
                else
                {
                    // Without mayor cuantia, an informed category rate replaces the worker's value
                    // even when the worker's value is larger.
                    if (categoria.ValorDiaAbsentismo.HasValue && categoria.ValorDiaAbsentismo.Value != 0)
                        ficha.DatosConceptosSalariales.ValorDiaAbsentismo = categoria.ValorDiaAbsentismo;
                    if (categoria.ValorDiaHuelga.HasValue && categoria.ValorDiaHuelga.Value != 0)
                        ficha.DatosConceptosSalariales.ValorDiaHuelga = categoria.ValorDiaHuelga;
                    if (categoria.ValorDiaSancion.HasValue && categoria.ValorDiaSancion.Value != 0)
                        ficha.DatosConceptosSalariales.ValorDiaSancion = categoria.ValorDiaSancion;
                    if (categoria.ValorHoraNocturna.HasValue && categoria.ValorHoraNocturna.Value != 0)
                        ficha.DatosConceptosSalariales.ValorHoraNocturna = categoria.ValorHoraNocturna;
                    if (categoria.ValorHoraExtraEstructuralTipo1.HasValue && categoria.ValorHoraExtraEstructuralTipo1.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = categoria.ValorHoraExtraEstructuralTipo1;
                    if (categoria.ValorHoraExtraEstructuralTipo2.HasValue && categoria.ValorHoraExtraEstructuralTipo2.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = categoria.ValorHoraExtraEstructuralTipo2;
                    if (categoria.ValorHoraExtraNormalTipo1.HasValue && categoria.ValorHoraExtraNormalTipo1.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo1 = categoria.ValorHoraExtraNormalTipo1;
                    if (categoria.ValorHoraExtraNormalTipo2.HasValue && categoria.ValorHoraExtraNormalTipo2.Value != 0)
                        ficha.DatosConceptosSalariales.HoraExtraNormalTipo2 = categoria.ValorHoraExtraNormalTipo2;
                }
            }


            // When neither of the two preceding passes ran, all eight rates are replaced, with no
            // check on the worker's or the category's current values.
            if (!actualizarDatosNoInformadosTrabajador && !mantenerDatosTrabajadoresNoInformadosCategoria)
            {
                if (mantenerImportesMayorCuantia)
                {
                    // Each field gets the larger Safe() value. For example, category 25 and worker
                    // 40 give 40, and category 50 and worker 40 give 50.
                    ficha.DatosConceptosSalariales.ValorDiaAbsentismo = (categoria.ValorDiaAbsentismo.Safe() > ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Safe() ? categoria.ValorDiaAbsentismo.Safe() : ficha.DatosConceptosSalariales.ValorDiaAbsentismo.Safe());
                    ficha.DatosConceptosSalariales.ValorDiaHuelga = (categoria.ValorDiaHuelga.Safe() > ficha.DatosConceptosSalariales.ValorDiaHuelga.Safe() ? categoria.ValorDiaHuelga.Safe() : ficha.DatosConceptosSalariales.ValorDiaHuelga.Safe());
                    ficha.DatosConceptosSalariales.ValorDiaSancion = (categoria.ValorDiaSancion.Safe() > ficha.DatosConceptosSalariales.ValorDiaSancion.Safe() ? categoria.ValorDiaSancion.Safe() : ficha.DatosConceptosSalariales.ValorDiaSancion.Safe());
                    ficha.DatosConceptosSalariales.ValorHoraNocturna = (categoria.ValorHoraNocturna.Safe() > ficha.DatosConceptosSalariales.ValorHoraNocturna.Safe() ? categoria.ValorHoraNocturna.Safe() : ficha.DatosConceptosSalariales.ValorHoraNocturna.Safe());
                    ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = (categoria.ValorHoraExtraEstructuralTipo1.Safe() > ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Safe() ? categoria.ValorHoraExtraEstructuralTipo1.Safe() : ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1.Safe());
                    ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = (categoria.ValorHoraExtraEstructuralTipo2.Safe() > ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Safe() ? categoria.ValorHoraExtraEstructuralTipo2.Safe() : ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2.Safe());
                    ficha.DatosConceptosSalariales.HoraExtraNormalTipo1 = (categoria.ValorHoraExtraNormalTipo1.Safe() > ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Safe() ? categoria.ValorHoraExtraNormalTipo1.Safe() : ficha.DatosConceptosSalariales.HoraExtraNormalTipo1.Safe());
                    ficha.DatosConceptosSalariales.HoraExtraNormalTipo2 = (categoria.ValorHoraExtraNormalTipo2.Safe() > ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Safe() ? categoria.ValorHoraExtraNormalTipo2.Safe() : ficha.DatosConceptosSalariales.HoraExtraNormalTipo2.Safe());
                }
                else
                {
                    // Category values are copied unconditionally, so a null or zero in the
                    // category also wipes an informed worker value.
                    ficha.DatosConceptosSalariales.ValorDiaAbsentismo = categoria.ValorDiaAbsentismo;
                    ficha.DatosConceptosSalariales.ValorDiaHuelga = categoria.ValorDiaHuelga;
                    ficha.DatosConceptosSalariales.ValorDiaSancion = categoria.ValorDiaSancion;
                    ficha.DatosConceptosSalariales.ValorHoraNocturna = categoria.ValorHoraNocturna;
                    ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo1 = categoria.ValorHoraExtraEstructuralTipo1;
                    ficha.DatosConceptosSalariales.HoraExtraEstructuralTipo2 = categoria.ValorHoraExtraEstructuralTipo2;
                    ficha.DatosConceptosSalariales.HoraExtraNormalTipo1 = categoria.ValorHoraExtraNormalTipo1;
                    ficha.DatosConceptosSalariales.HoraExtraNormalTipo2 = categoria.ValorHoraExtraNormalTipo2;
                }
            }
            ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Clear();
            // Concepts go back through AddConceptoSalarialTrabajador one at a time, in list order:
            // category-derived concepts first, then any kept worker concepts.
            foreach (ConceptoSalarialTrabajador conceptoSalarialTrabajador in listConceptoSalarialTrabajador)
                ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(conceptoSalarialTrabajador);
        }
    }
}
