using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// empresa and centro are accepted but not read in this method.
        /// </summary>
        private void ActualizarDatosConceptosSalarialesEmpresa(bool actualizarDatosConceptosSalarialesEmpresa, bool mantenerDatosNoInformadosConvenio, Convenio convenio, ConvenioEmpresa convenioEmpresa, EmpresaLaboralListadoDto empresa, CentroListadoDto centro)
        {
            #region CONCEPTOS SALARIALES

            if (actualizarDatosConceptosSalarialesEmpresa)
            {
                foreach (var conceptoSalarialConvenio in convenio.ConceptosSalariales)
                {
                    //Buscar o crear la entidad a añadir entre los conceptos salariales de la empresa
                    var conceptoSalarialEmpresa = convenioEmpresa.ConceptosSalariales.Where(csce => csce.Codigo == conceptoSalarialConvenio.Codigo).FirstOrDefault();
                    if (conceptoSalarialEmpresa == null)
                    {
                        conceptoSalarialEmpresa = ConvenioFactory.CreateConceptoSalarialConvenio();
                    }

                    //Actualizar todos los datos de los conceptos salariales
                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(conceptoSalarialEmpresa, conceptoSalarialConvenio);

                    // Codigo is set explicitly after the bulk copy. The match key is then
                    // guaranteed on new entities whatever the replicator copies.
                    conceptoSalarialEmpresa.Codigo = conceptoSalarialConvenio.Codigo;

                    //Actualizar el campo que identifica si el concepto salarial es de convenio o de la empresa.
                    conceptoSalarialEmpresa.EsMaestro = false;

                    // ConceptoCRA and OtrasRetribucionesClaveL are assigned directly so they are
                    // taken from the master even if the bulk copy leaves them out.
                    conceptoSalarialEmpresa.ConceptoCRA = conceptoSalarialConvenio.ConceptoCRA;
                    conceptoSalarialEmpresa.OtrasRetribucionesClaveL = conceptoSalarialConvenio.OtrasRetribucionesClaveL;

                    // Id 0 marks an entity from the factory that has not been stored yet. Only
                    // those are added to the collection; matched items are already in it and are
                    // updated in place.
                    if (conceptoSalarialEmpresa.Id == 0)
                    {
                        //Añadirlo a los conceptos salariales de la empresa
                        convenioEmpresa.ConceptosSalariales.Add(conceptoSalarialEmpresa);
                    }
                }

                #region ELIMINAR CONCEPTOS SALARIALES QUE NO HAN SIDO INFORMADOS EN EL CONVENIO

                // This runs after the add/update pass, so concepts just added from the master
                // always have a matching Codigo and are kept.
                if (!mantenerDatosNoInformadosConvenio)
                {
                    List<ConceptoSalarialConvenio> conceptosSalarialesConvenioEliminados = new List<ConceptoSalarialConvenio>();
                    // Removals are gathered in a separate list and applied after the loop.
                    // Removing while enumerating ConceptosSalariales would change the collection
                    // during the foreach.
                    foreach (var conceptoSalarialConvenioEmpresa in convenioEmpresa.ConceptosSalariales)
                    {
                        // Matching is by Codigo only. A concept the company added with a Codigo
                        // absent from the master is deleted here.
                        if (!convenio.ConceptosSalariales.Any(cs => cs.Codigo == conceptoSalarialConvenioEmpresa.Codigo))
                        {
                            conceptosSalarialesConvenioEliminados.Add(conceptoSalarialConvenioEmpresa);
                        }
                    }

                    if (conceptosSalarialesConvenioEliminados.Count > 0)
                    {
                        foreach (var conceptoSalarialConvenioEliminado in conceptosSalarialesConvenioEliminados)
                        {
                            convenioEmpresa.ConceptosSalariales.Remove(conceptoSalarialConvenioEliminado);
                        }
                    }
                }

                #endregion
            }

            #endregion
        }

        private static void ActualizarDatosGarantiasIT(bool actualizarDatosGarantiasIT, bool mantenerDatosNoInformadosConvenio, Convenio convenio, ConvenioEmpresa convenioEmpresa)
        {
            #region GARANTÍA DE INCAPACIDAD TEMPORAL (GarantiasIt)

            if (actualizarDatosGarantiasIT)
            {
                //Por cada una de las garantías IT del convenio de la empresa
                foreach (var garantiaConvenioEmpresa in convenioEmpresa.GarantiasIt)
                {
                    //Buscarla en las garantías del convenio maestro
                    var garantiaItConvenio = convenio.GarantiasIt.Where(item => item.TipoGarantiaSituacion == garantiaConvenioEmpresa.TipoGarantiaSituacion).FirstOrDefault();
                    if (garantiaItConvenio == null)
                    {
                        continue;
                    }

                    // The replacement line list is built first and assigned at the end. Company
                    // lines can be re-added from the old collection while it is still intact,
                    // before Lines is cleared.
                    var listaLineas = new List<LineaGarantiaIt>();

                    // Only guarantees the company copy already holds are refreshed, and each one
                    // is matched to the master by its situation (TipoGarantiaSituacion). A company
                    // guarantee whose situation no master guarantee has is kept as it is. The master's
                    // guarantees that the company lacks are never added here.
                    foreach (var lineaGarantiaItConvenio in garantiaItConvenio.Lineas)
                    {
                        var lineaGarantiaItEmpresa = (LineaGarantiaIt)null;
                        // Every master line becomes a new entity built from its TipoImporte.
                        // Existing company lines are therefore replaced rather than updated in
                        // place, even when the TipoImporte matches.
                        lineaGarantiaItEmpresa = CreateLineaGarantia(lineaGarantiaItConvenio, lineaGarantiaItEmpresa);

                        //Actualizar todos los datos de la línea de garantía
                        DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(lineaGarantiaItEmpresa, lineaGarantiaItConvenio);

                        listaLineas.Add(lineaGarantiaItEmpresa);
                    }

                    #region MANTENER LÍNEAS QUE NO HAN SIDO INFORMADAS EN EL CONVENIO

                    // Without the keep flag, company lines whose TipoImporte the master lacks are
                    // dropped when the list is reassigned.
                    if (mantenerDatosNoInformadosConvenio)
                    {
                        foreach (var lineaGarantiaItConvenioEmpresa in garantiaConvenioEmpresa.Lineas)
                        {
                            if (!garantiaItConvenio.Lineas.Any(linea => linea.TipoImporte == lineaGarantiaItConvenioEmpresa.TipoImporte))
                            {
                                // With the keep flag set, a company line survives only when its
                                // TipoImporte has no match among the master lines. For example,
                                // master types {A, B} and company types {B, C} give the lines A
                                // and B, taken fresh from the master, plus the old C.
                                listaLineas.Add(lineaGarantiaItConvenioEmpresa);
                            }
                        }
                    }

                    #endregion
                    //Eliminar todo lo referente a la entidad antigua
                    garantiaConvenioEmpresa.Lineas.Clear();

                    //Se vuelve a capturar todo
                    garantiaConvenioEmpresa.Lineas = new List<LineaGarantiaIt>(listaLineas);

                    //Actualizar los datos de la garantía
                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(garantiaConvenioEmpresa, garantiaItConvenio);
                }
            }

            #endregion
        }

        /// <summary>
        /// The second parameter is ignored and replaced by a new line built from the master line's
        /// TipoImporte.
        /// </summary>
        private static LineaGarantiaIt CreateLineaGarantia(LineaGarantiaIt lineaGarantiaItConvenio, LineaGarantiaIt lineaGarantiaItEmpresa)
        {
            lineaGarantiaItEmpresa = ConvenioFactory.CreateLineaGarantiaIt(lineaGarantiaItConvenio.TipoImporte);
            return lineaGarantiaItEmpresa;
        }


        private void ActualizarDatosPagasExtrasEmpresa(bool actualizarDatosPagasExtrasEmpresa, bool mantenerDatosNoInformadosConvenio, Convenio convenio, ConvenioEmpresa convenioEmpresa)
        {
            #region PAGAS EXTRAS (PagasExtra)

            if (actualizarDatosPagasExtrasEmpresa)
            {
                //Por cada una de las pagas extras del convenio 
                foreach (var pagaExtraConvenio in convenio.PagasExtra)
                {
                    //Buscar la paga extra en la lista de pagas de la empresa
                    var pagaExtraEmpresa = convenioEmpresa.PagasExtra.Where(pe => pe.Codigo == pagaExtraConvenio.Codigo).FirstOrDefault();
                    if (pagaExtraEmpresa == null)
                    {
                        pagaExtraEmpresa = ConvenioFactory.CreatePagaExtra();
                    }

                    //Actualizar todos los datos de la paga extra
                    DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(pagaExtraEmpresa, pagaExtraConvenio);
                    // The tariff collections are assigned by reference after the bulk copy. The
                    // company's extra payment then points at the same collections as the master's.
                    pagaExtraEmpresa.PagasTarifasDiarias = pagaExtraConvenio.PagasTarifasDiarias;
                    pagaExtraEmpresa.PagasTarifasMensuales = pagaExtraConvenio.PagasTarifasMensuales;

                    // Id 0 means the payment was just created by the factory and is not yet part
                    // of the company's list.
                    if (pagaExtraEmpresa.Id == 0)
                    {
                        convenioEmpresa.PagasExtra.Add(pagaExtraEmpresa);
                    }
                }

                #region ELIMINAR PAGAS EXTRAS QUE NO HAN SIDO INFORMADAS EN EL CONVENIO

                if (!mantenerDatosNoInformadosConvenio)
                {
                    var pagasExtraConvenioEliminadas = new List<PagaExtra>();
                    // Removal is by Codigo and is collected first, for the same reason as with pay
                    // concepts: the collection must not change while it is being enumerated.
                    foreach (var pagaExtraConvenioEmpresa in convenioEmpresa.PagasExtra)
                    {
                        if (!convenio.PagasExtra.Any(pe => pe.Codigo == pagaExtraConvenioEmpresa.Codigo))
                        {
                            pagasExtraConvenioEliminadas.Add(pagaExtraConvenioEmpresa);
                        }
                    }

                    if (pagasExtraConvenioEliminadas.Count > 0)
                    {
                        foreach (var pagaExtraConvenioEliminada in pagasExtraConvenioEliminadas)
                        {
                            convenioEmpresa.PagasExtra.Remove(pagaExtraConvenioEliminada);
                        }
                    }
                }

                #endregion
            }

            #endregion
        }

        private void ActualizarDatosCategoriasEmpresa(bool actualizarDatosCategoriasEmpresa, bool mantenerDatosNoInformadosConvenioEmpresa, bool mantenerImportesMayorCuantiaCategoriaEmpresa, bool mantenerDatosJornadaHabitualCategoriaEmpresa, Convenio convenio, ConvenioEmpresa convenioEmpresa)
        {
            #region CATEGORIAS PROFESIONALES (Categorias)

            if (actualizarDatosCategoriasEmpresa)
            {
                // A null master category list leaves the company categories untouched. Unlike the
                // other sections, categories missing from the master are never removed here.
                if (convenio.Categorias != null)
                {
                    foreach (var categoriaConvenio in convenio.Categorias)
                    {

                        // A category is identified by its year and the pair contract key plus
                        // GrupoTarifa (a category may have no contract: two without one match on
                        // the group). The same tariff group under another contract or of another
                        // year is a different category. If convenioEmpresa.Categorias is null,
                        // every category counts as new, and the Add below then has no list to add to.
                        Categoria categoriaEmpresa = convenioEmpresa.Categorias != null ? convenioEmpresa.Categorias.Where(ce => ce.Anyo == categoriaConvenio.Anyo && ce.Contrato?.Codigo == categoriaConvenio.Contrato?.Codigo && ce.GrupoTarifa == categoriaConvenio.GrupoTarifa).FirstOrDefault() : null;
                        if (categoriaEmpresa == null)
                        {
                            //Crear y añadir la categoria
                            categoriaEmpresa = CreateCategoriaEmpresa(convenioEmpresa, categoriaConvenio);
                            convenioEmpresa.Categorias.Add(categoriaEmpresa);
                        }
                        else
                        {
                            //ACTUALIZAR CAMPOS DE LA LISTA DE CONCEPTOS SALARIALES
                            ActualizarConceptosSalarialesCategoriaEmpresa(convenioEmpresa, categoriaConvenio, categoriaEmpresa, mantenerDatosNoInformadosConvenioEmpresa, mantenerImportesMayorCuantiaCategoriaEmpresa);

                            //ACTUALIZAR DATOS RELATIVOS A LOS CAMPOS DE ANTIGUEDAD
                            ActualizarDatosAntiguedadCategoriaEmpresa(convenioEmpresa.ConceptosSalariales, categoriaConvenio, categoriaEmpresa);

                            //ACTUALIZAR PAGAS EXTRAS DE LA CATEGORIA
                            ActualizarPagasExtrasCategoriaEmpresa(categoriaConvenio, categoriaEmpresa, convenioEmpresa, mantenerDatosNoInformadosConvenioEmpresa);

                            //ACTUALIZAR JORNADA HABITUAL DE EMPRESA
                            ActualizarDatosJornadaHabitualEmpresa(categoriaConvenio, categoriaEmpresa, mantenerDatosJornadaHabitualCategoriaEmpresa);

                            //ACTULIZAR CAMPOS VALOR HORA DE LA CATEGORIA
                            ActualizarCamposSimpleCategoriaEmpresa(categoriaConvenio, categoriaEmpresa);

                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Overwrites the scalar category fields with the master's values unconditionally. This
        /// includes GrupoTarifa and the contract, which together form the match key, so they stay
        /// equal to the pair just matched. It does nothing if either category is null.
        /// </summary>
        private void ActualizarCamposSimpleCategoriaEmpresa(Categoria categoriaConvenio, Categoria categoriaEmpresa)
        {
            if (categoriaConvenio != null && categoriaEmpresa != null)
            {
                categoriaEmpresa.ValorHoraExtraNormalTipo1 = categoriaConvenio.ValorHoraExtraNormalTipo1;
                categoriaEmpresa.ValorHoraExtraNormalTipo2 = categoriaConvenio.ValorHoraExtraNormalTipo2;
                categoriaEmpresa.ValorHoraExtraEstructuralTipo1 = categoriaConvenio.ValorHoraExtraEstructuralTipo1;
                categoriaEmpresa.ValorHoraExtraEstructuralTipo2 = categoriaConvenio.ValorHoraExtraEstructuralTipo2;
                categoriaEmpresa.ValorHoraNocturna = categoriaConvenio.ValorHoraNocturna;
                categoriaEmpresa.ValorDiaSancion = categoriaConvenio.ValorDiaSancion;
                categoriaEmpresa.ValorDiaAbsentismo = categoriaConvenio.ValorDiaAbsentismo;
                categoriaEmpresa.ValorDiaHuelga = categoriaConvenio.ValorDiaHuelga;
                categoriaEmpresa.Descripcion = categoriaConvenio.Descripcion;
                categoriaEmpresa.DescripcionAbreviada = categoriaConvenio.DescripcionAbreviada;
                categoriaEmpresa.Grupo = categoriaConvenio.Grupo;
                categoriaEmpresa.GrupoTarifa = categoriaConvenio.GrupoTarifa;
                categoriaEmpresa.WithContrato(categoriaConvenio.Contrato);
                categoriaEmpresa.PuestoTrabajo = categoriaConvenio.PuestoTrabajo;
                categoriaEmpresa.DiasPeriodoPrueba = categoriaConvenio.DiasPeriodoPrueba;
                categoriaEmpresa.DiasVacaciones = categoriaConvenio.DiasVacaciones;
                categoriaEmpresa.Anotaciones = categoriaConvenio.Anotaciones;
            }
        }
    }
}
