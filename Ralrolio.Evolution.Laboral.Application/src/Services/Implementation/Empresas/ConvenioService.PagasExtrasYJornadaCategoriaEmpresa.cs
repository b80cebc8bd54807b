using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        private void ActualizarPagasExtrasCategoriaEmpresa(Categoria categoriaConvenio, Categoria categoriaEmpresa, ConvenioEmpresa convenioEmpresa, bool mantenerDatosNoInformadosConvenioEmpresa)
        {
            // If the agreement category has no pay list, the vacation settings are not copied
            // either, and no company pay is removed.
            if (categoriaConvenio.PagasExtra != null)
            {
                categoriaEmpresa.ClaveCalculoVacaciones = categoriaConvenio.ClaveCalculoVacaciones;
                categoriaEmpresa.ImporteFijoVacaciones = categoriaConvenio.ImporteFijoVacaciones;

                // A pay the company agreement lacks (its pays not updated) gets no category pay.
                foreach (PagaExtraCategoria paga in categoriaConvenio.PagasExtra.Where(p => PagaExtraDelCentro(convenioEmpresa, p.PagaExtra) != null))
                {
                    if (paga.PagaExtra != null)
                    {
                        //Buscamos paga extra en datos categoria empresa
                        PagaExtraCategoria pagaCategoriaEmpresa = categoriaEmpresa.PagasExtra?.Where(p => p.PagaExtra?.Codigo == paga.PagaExtra.Codigo).FirstOrDefault();
                        // The company agreement's own PagaExtra of the same code (its copies of the
                        // master's pays), so the category pay points to that instance rather than to the agreement's.
                        PagaExtra pagaExtraEmpresa = PagaExtraDelCentro(convenioEmpresa, paga.PagaExtra);

                        // An existing pay is updated in place, so its id, and any records that
                        // point to it, stay as they are.
                        if (pagaCategoriaEmpresa != null)
                        {
                            pagaCategoriaEmpresa.Importe = paga.Importe;
                            pagaCategoriaEmpresa.ImporteProrrata = paga.ImporteProrrata;
                            pagaCategoriaEmpresa.WithPagaExtra(pagaExtraEmpresa);
                            pagaCategoriaEmpresa.ClaveCalculo = paga.ClaveCalculo;
                        }
                        else
                        {
                            //Nueva paga
                            pagaCategoriaEmpresa = CategoriaFactory.CreatePagaExtraCategoria();

                            pagaCategoriaEmpresa.Importe = paga.Importe;
                            pagaCategoriaEmpresa.ImporteProrrata = paga.ImporteProrrata;
                            pagaCategoriaEmpresa.WithPagaExtra(pagaExtraEmpresa);
                            pagaCategoriaEmpresa.ClaveCalculo = paga.ClaveCalculo;

                            categoriaEmpresa.AddPagaExtra(pagaCategoriaEmpresa);
                        }
                    }
                }



                // When company-only data is not to be kept, any pay this category has that the
                // agreement category lacks is removed. Worker and severance records that point to
                // the same extra pay are removed with it.
                if (!mantenerDatosNoInformadosConvenioEmpresa)
                {
                    //Limpiamos todo lo que no venga en el convenio
                    IList<int?> listaPagasEliminar = new List<int?>();

                    foreach (PagaExtraCategoria paga in categoriaEmpresa.PagasExtra)
                    {
                        if (paga.PagaExtra != null)
                        {
                            // Pays are matched on the code of their PagaExtra. A company category
                            // pay whose PagaExtra is null never reaches this check, so it is never
                            // removed here.
                            bool existe = categoriaConvenio.PagasExtra.Any(p => p.PagaExtra?.Codigo == paga.PagaExtra.Codigo);

                            if (!existe)
                                listaPagasEliminar.Add(paga.Id);
                        }
                    }
                    // The ids to remove are gathered in a first pass and deleted in this second
                    // pass, so the loop over the category's pays is not running while records are
                    // being deleted.
                    foreach (int id in listaPagasEliminar)
                    {
                        PagaExtraCategoria pagaEliminar = categoriaEmpresa.PagasExtra.Where(p => p.Id == id).FirstOrDefault();

                        #region Elimino en cascada Pagas Extras

                        // Trabajador, he de eliminar todos los datos de los trabajadores de la empresa que hagan referencia a la paga extra que se va a eliminar del convenio
                        IList<int> listaPagasExtraEliminarTrabajador = RepositoryFactory.GetAll<PagaExtraTrabajador>().Where(p => p.PagaExtraCentro.Id == pagaEliminar.PagaExtra.Id).Select(x => x.Id).ToList<int>();
                        // Worker records are matched through PagaExtraCentro against the id of the
                        // pay being removed. They are deleted before the category pay itself.
                        foreach (int pagaEliminarId in listaPagasExtraEliminarTrabajador)
                        {
                            RepositoryFactory.Delete<PagaExtraTrabajador>(pagaEliminarId);
                        }

                        //Finiquito
                        IList<int> listaPagasExtraEliminarFiniquito = RepositoryFactory.GetAll<PagaExtraFiniquito>().Where(x => x.PagaExtra != null && x.PagaExtra.Id == pagaEliminar.PagaExtra.Id).Select(x => x.Id).ToList<int>();
                        foreach (int pagaEliminarId in listaPagasExtraEliminarFiniquito)
                        {
                            RepositoryFactory.Delete<PagaExtraFiniquito>(pagaEliminarId);
                        }

                        #endregion Elimino en cascada Pagas Extras

                        //Ahora borro la paga extra de la categoría
                        if (pagaEliminar.PagaExtra != null)
                            RepositoryFactory.Delete<PagaExtraCategoria>(pagaEliminar.Id);
                    }
                }
            }
        }

        private void ActualizarDatosJornadaHabitualEmpresa(Categoria categoriaConvenio, Categoria categoriaEmpresa, bool mantenerDatosJornadaHabitualCategoriaEmpresa)
        {
            // When this flag is true, the company category keeps its own working hours and days.
            if (!mantenerDatosJornadaHabitualCategoriaEmpresa)
            {
                // If either category is null, nothing is copied.
                if (categoriaConvenio != null && categoriaEmpresa != null)
                {
                    categoriaEmpresa.HorasTrabajo = categoriaConvenio.HorasTrabajo;
                    categoriaEmpresa.DiasTrabajo = categoriaConvenio.DiasTrabajo;
                }
            }
        }

        private Categoria CreateCategoriaEmpresa(ConvenioEmpresa convenioEmpresa, Categoria categoriaConvenio)
        {
            Categoria categoriaEmpresa = CategoriaFactory.CreateCategoria();
            // After the general property copy, code, year and contract are set explicitly. These
            // values override whatever the copy produced.
            DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(categoriaEmpresa, categoriaConvenio, true);

            categoriaEmpresa.Codigo = categoriaConvenio.Codigo;
            categoriaEmpresa.Anyo = categoriaConvenio.Anyo;
            categoriaEmpresa.WithContrato(categoriaConvenio.Contrato);

            #region CopyConceptosSalariales

            if (categoriaConvenio.ConceptosSalariales != null)
            {
                foreach (ConceptoSalarialCategoria concepto in categoriaConvenio.ConceptosSalariales)
                {
                    ConceptoSalarialCategoria conceptoCategoriaEmpresa = CategoriaFactory.CreateConceptoSalarialCategoria();
                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(conceptoCategoriaEmpresa, concepto, true);

                    // The line names the company agreement's own concept of that code, not the
                    // master's that the property copy took.
                    if (concepto.ConceptoSalarial != null)
                        conceptoCategoriaEmpresa.ConceptoSalarial = ConceptoSalarialDelCentro(convenioEmpresa, concepto.ConceptoSalarial);

                    categoriaEmpresa.AddConceptoSalarial(conceptoCategoriaEmpresa);
                }
            }

            #endregion CopyConceptosSalariales

            #region Copy Antigüedad

            if (categoriaConvenio.DatosAntiguedad != null && categoriaConvenio.DatosAntiguedad.Lineas != null)
            {
                foreach (var linea in categoriaConvenio.DatosAntiguedad.Lineas)
                {
                    LineaAntiguedadCategoria lineaAntiguedad = CategoriaFactory.CreateLineaAntiguedadCategoria();
                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(lineaAntiguedad, linea, true);

                    if (linea.ConceptosIncluidos != null)
                    {
                        foreach (var conceptoIncluido in linea.ConceptosIncluidos)
                        {
                            // Included concepts are matched by their code against the company
                            // agreement's concepts. Any concept that is not found is left out of
                            // the new seniority line.
                            ConceptoSalarialConvenio concepto = convenioEmpresa.ConceptosSalariales.Where(c => c.Codigo == conceptoIncluido.Codigo).FirstOrDefault();

                            if (concepto != null)
                                lineaAntiguedad.AddConceptoIncluido(concepto);

                        }
                    }


                    categoriaEmpresa.DatosAntiguedad.AddLineaAntiguedad(lineaAntiguedad);
                }
            }

            #endregion Copy Antigüedad

            #region CopyPagas

            if (categoriaConvenio.PagasExtra != null)
            {
                // As on the update path, none for a pay the company agreement lacks.
                foreach (PagaExtraCategoria paga in categoriaConvenio.PagasExtra.Where(p => PagaExtraDelCentro(convenioEmpresa, p.PagaExtra) != null))
                {
                    PagaExtraCategoria pagaCategoriaEmpresa = CategoriaFactory.CreatePagaExtraCategoria();
                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(pagaCategoriaEmpresa, paga, true);

                    // As on the update path, the company agreement's own PagaExtra of that code.
                    pagaCategoriaEmpresa.WithPagaExtra(PagaExtraDelCentro(convenioEmpresa, paga.PagaExtra));
                    pagaCategoriaEmpresa.ClaveCalculo = paga.ClaveCalculo;

                    categoriaEmpresa.AddPagaExtra(pagaCategoriaEmpresa);
                }
            }

            #endregion CopyPagas


            return categoriaEmpresa;
        }

        /// <summary>The centre agreement's own pay of the agreement pay's code; null when it has none.</summary>
        private static PagaExtra PagaExtraDelCentro(ConvenioEmpresa convenioEmpresa, PagaExtra paga)
        {
            return paga == null ? null : convenioEmpresa.PagasExtra.FirstOrDefault(p => p.Codigo == paga.Codigo);
        }
    }
}
