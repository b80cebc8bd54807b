/*
 * Copies master salary items and extra payments into agreements, and links each extra payment's
 * tariff tables to stored records. AddConceptoSalarial reloads a salary item by Id and copies it
 * into a new agreement item. If the item's Codigo is new to the target agreement, it applies the
 * external code and description, sets allowance flags and a ConceptoCRA from keywords in the
 * description, and adds it. AddPagasExtras clones or tops up the target agreement's extra payments
 * from a master. CreateTablaPagasGarantias swaps each payment's daily and monthly tariff tables
 * for stored tables with the same Codigo, or saves a copy when none is stored. All repository
 * reads and writes go through RepositoryFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services;
using Ralrolio.Evolution.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// Changes convenioMaestro.ConceptosSalariales in place. A null codigoWebExterno, or a null
        /// or empty descripcionExterna, leaves the value copied from the stored item.
        /// </summary>
        private void AddConceptoSalarial(Convenio convenioMaestro, ConceptoSalarial c, int? codigoWebExterno = null, string descripcionExterna = null) 
        {
            // Reloads the item from the repository, so the copy is built from stored values and
            // not from whatever the caller passed in; the copy is a new item, without the master's Id.
            c = this.RepositoryFactory.GetById<ConceptoSalarial>(c.Id); 
            ConceptoSalarialConvenio concepto = ConceptoSalarialFactory.CreateConceptoSalarialConvenio();
            DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(concepto, c, isNew: true);

            // These are set after the generic copy, so both values always come from the reloaded
            // item, whatever the replicator does with them.
            concepto.ConceptoCRA = c.ConceptoCRA;
            concepto.OtrasRetribucionesClaveL = c.OtrasRetribucionesClaveL;
            // Marks the copy as an agreement-level item rather than a master one.
            concepto.EsMaestro = false;

            // If the master agreement already holds an item with this Codigo,
            // only the Id is set and nothing is added. The new object then goes nowhere, so
            // external code, description and allowance tags apply only to items not yet in the
            // master.
            ConceptoSalarialConvenio conceptoMaestro = convenioMaestro.ConceptosSalariales.Any(m => m.Codigo == c.Codigo) ? convenioMaestro.ConceptosSalariales.First(m => m.Codigo == c.Codigo) : null;
            if (conceptoMaestro != null)
            {
                // The copy gets the stored item's Id, but it is never added, so the agreement's
                // existing item is left as it is.
                concepto.SetId(c.Id);
            }
            else
            {
                if (codigoWebExterno != null)
                {
                    concepto.CodigoWebExterno = codigoWebExterno;
                }

                // The external text replaces both the full and the reduced description.
                if (!string.IsNullOrEmpty(descripcionExterna))
                {
                    concepto.Descripcion = descripcionExterna;
                        concepto.DescripcionReducida = descripcionExterna;
                }

                // Keyword tests run on the upper-cased description, so case does not matter. For
                // example, "Dieta con pernocta EXT" becomes "DIETA CON PERNOCTA EXT". It contains
                // PERNOCTA but not SIN PERNOCTA, and it contains EXT, so it gets
                // DietaPernoctacionExtranjero and code "0044".
                if (concepto.Descripcion.ToUpper().Contains("DIETA"))
                {
                    // The query is not run here. Each Where/FirstOrDefault below runs its own
                    // query, and a code that is not stored leaves ConceptoCRA null.
                    IQueryable<ConceptoCRA> codigosCra = RepositoryFactory.GetAll<ConceptoCRA>();

                    // The SIN PERNOCTA exclusion keeps this branch and the next one apart. EXT is
                    // matched anywhere in the text, not only as a word.
                    if (concepto.Descripcion.ToUpper().Contains("PERNOCTA") && !concepto.Descripcion.ToUpper().Contains("SIN PERNOCTA"))
                    {
                        if (!concepto.Descripcion.ToUpper().Contains("EXT"))
                        {
                            concepto.DietaPernoctacionEspaña = true;
                            concepto.ConceptoCRA = codigosCra.Where(x => x.Codigo == "0043").FirstOrDefault();
                        }
                        else
                        {
                            concepto.DietaPernoctacionExtranjero = true;
                            concepto.ConceptoCRA = codigosCra.Where(x => x.Codigo == "0044").FirstOrDefault();
                        }
                    }
                    if (concepto.Descripcion.ToUpper().Contains("SIN PERNOCTA"))
                    {
                        if (!concepto.Descripcion.ToUpper().Contains("EXT"))
                        {
                            concepto.DietaSinPernoctacionEspaña = true;
                            concepto.ConceptoCRA = codigosCra.Where(x => x.Codigo == "0045").FirstOrDefault();
                        }
                        else
                        {
                            concepto.DietaSinPernoctacionExtranjero = true;
                            concepto.ConceptoCRA = codigosCra.Where(x => x.Codigo == "0046").FirstOrDefault();
                        }
                    }
                    // This check runs last, so a KM or KILOMETRAJE description overrides any
                    // ConceptoCRA set above. Any flag already set stays set.
                    if (concepto.Descripcion.ToUpper().Contains("KM") || concepto.Descripcion.ToUpper().Contains("KILOMETRAJE"))
                    {
                        concepto.ConceptoCRA = codigosCra.Where(x => x.Codigo == "0050").FirstOrDefault();
                    }

                    // Every DIETA item is marked as not taxed for IRPF, whichever branch matched.
                    concepto.TributaIRPF = false;
                }

                convenioMaestro.ConceptosSalariales.Add(concepto);
            }
        }

        /// <summary>
        /// Clones the master's extra payments only when a master is given and there is no existing
        /// agreement (an existing one keeps its payments, which its categories and the workers'
        /// records name). With the flag also set, it then adds any master payment whose Codigo the
        /// new agreement still lacks.
        /// </summary>
        private void AddPagasExtras(Convenio convenioNuevo, Convenio convenioExistente, Convenio convenioMaestro = null, bool actualizarDatosConvenioMaestroNoInformadosConvenioCentro = false)
        {
            // The first pass runs only when there is a master and no existing agreement.
            if (convenioMaestro != null && convenioExistente == null)
            {
                ConveniosCloner.ClonePagasExtras(convenioMaestro, convenioNuevo);
            }
            // This pass can run after the clone above. Payments whose Codigo the new agreement
            // already holds are skipped, so no Codigo is added twice.
            if (convenioMaestro != null && actualizarDatosConvenioMaestroNoInformadosConvenioCentro)
            {
                foreach (var paga in convenioMaestro.PagasExtra.ToList())
                {

                    // Matching is by Codigo only. Payments with the same Codigo but different
                    // values are not updated.
                    if (convenioNuevo.PagasExtra.ToList().Any(c => c.Codigo == paga.Codigo) == false)
                    {
                        PagaExtra pExtra = ConvenioFactory.CreatePagaExtra();
                        pExtra = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PagaExtra, PagaExtra>(pExtra, paga);
                        // The tariff tables are assigned directly after the copy, so the new
                        // payment refers to the same table objects as the master's payment.
                        pExtra.PagasTarifasMensuales = paga.PagasTarifasMensuales;
                        pExtra.PagasTarifasDiarias = paga.PagasTarifasDiarias;
                        convenioNuevo.AddPagaExtra(pExtra);
                    }
                }
            }
        }
        /// <summary>
        /// A null list does nothing. Each payment's daily table and monthly table are handled the
        /// same way, one after the other.
        /// </summary>
        private void CreateTablaPagasGarantias(IList<PagaExtra> pagasExtra)
        {
            if (pagasExtra != null)
            {
                foreach (var pagaExtra in pagasExtra)
                {

                    // Looks up a stored table by the payment's own table Codigo and takes the
                    // first match. This runs one query per payment for each table kind.
                    ConceptosPagasGarantias pagaEncontradaDiarias = RepositoryFactory.GetAll<ConceptosPagasGarantias>().Where(x => x.Codigo == pagaExtra.PagasTarifasDiarias.Codigo).FirstOrDefault();
                    if (pagaEncontradaDiarias == null)
                    {
                        pagaEncontradaDiarias = ConceptosPagasGarantiasFactory.CreateConceptosPagasGarantias();
                        pagaEncontradaDiarias = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptosPagasGarantias, ConceptosPagasGarantias>(pagaEncontradaDiarias, pagaExtra.PagasTarifasDiarias);
                        // The table's Conceptos are cloned one by one through
                        // CloneConceptoPagasGarantias and attached with AddConcepto, so the new
                        // table holds its own concept items.
                        DtoEntityPropertyReplicator.CloneList<ConceptoPagasGarantias, ConceptosPagasGarantias>(
                        pagaExtra.PagasTarifasDiarias.Conceptos,
                          ConvenioFactory.CreateConceptoPagasGarantias,
                          pagaEncontradaDiarias.AddConcepto, true,
                          (dtoB, entityB) => CloneConceptoPagasGarantias(dtoB, entityB));
                        // The payment is pointed at the new table before it is saved, so the saved
                        // table is the one the payment now refers to.
                        pagaExtra.PagasTarifasDiarias = pagaEncontradaDiarias;
                        RepositoryFactory.SaveOrUpdate(pagaExtra.PagasTarifasDiarias);

                    }
                    else
                    { 
                            // An existing stored table replaces the payment's table, and its
                            // values are not changed.
                            pagaExtra.PagasTarifasDiarias=pagaEncontradaDiarias;
                    }

                    // Same lookup-or-create steps as for the daily table, applied to the monthly
                    // table.
                    ConceptosPagasGarantias pagaEncontradaMensuales = RepositoryFactory.GetAll<ConceptosPagasGarantias>().Where(x => x.Codigo == pagaExtra.PagasTarifasMensuales.Codigo).FirstOrDefault();
                    if (pagaEncontradaMensuales == null)
                    {
                        pagaEncontradaMensuales = ConceptosPagasGarantiasFactory.CreateConceptosPagasGarantias();
                        pagaEncontradaMensuales = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptosPagasGarantias, ConceptosPagasGarantias>(pagaEncontradaMensuales, pagaExtra.PagasTarifasMensuales);
                        DtoEntityPropertyReplicator.CloneList<ConceptoPagasGarantias, ConceptosPagasGarantias>(
                        pagaExtra.PagasTarifasMensuales.Conceptos,
                          ConvenioFactory.CreateConceptoPagasGarantias,
                          pagaEncontradaMensuales.AddConcepto, true,
                          (dtoB, entityB) => CloneConceptoPagasGarantias(dtoB, entityB));
                        pagaExtra.PagasTarifasMensuales = pagaEncontradaMensuales;
                        RepositoryFactory.SaveOrUpdate(pagaExtra.PagasTarifasMensuales);

                    }
                    else
                    {

                            pagaExtra.PagasTarifasMensuales=pagaEncontradaMensuales;
                        
                    }

                }
            }
        }
    }
}
