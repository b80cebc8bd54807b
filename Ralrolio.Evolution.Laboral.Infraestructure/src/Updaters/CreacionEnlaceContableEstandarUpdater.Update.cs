/*
 * Rebuilds the accounting links (ConceptoSalarialCuentaContable rows) of the first company's
 * salary concepts, working through the given DbContext's sets. CreacionEnlaceContableStandar first
 * reads a handful of existing links by concept code. It then deletes the company's other links and
 * creates missing links by copying account and cost centre from the links it read. Creation goes
 * through CrearConceptoCuentasContables and CreacionEnlace, which skip any concept that already
 * has a link, and removal goes through RemoverEnlaceConceptoSalarialCuentaContable. The reference
 * links are read before the deletion because the set of links to keep is built from them.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Data.Initializers;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Spatial;
using System.Data.Common;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public partial class CreacionEnlaceContableEstandarUpdater : IUpdater
    {
        /// <summary>
        /// Delegates to CreacionEnlaceContableStandar; TContext is only used as a DbContext.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            CreacionEnlaceContableStandar(context);
        }

        /// <summary>
        /// Uses only the first Empresa the set returns, with no ordering; if there is none, nothing
        /// changes.
        /// </summary>
        private void CreacionEnlaceContableStandar(DbContext context)
        {
            var empresa = context.Set<Empresa>().FirstOrDefault();
            if (empresa != null)
            {
                IList<ConceptoSalarial> maestros;
                // Only concepts marked EsVigente go into maestros, and later lookups by code
                // search this list, so an inactive concept counts as absent there.
                maestros = empresa.ConceptosSalariales.Where(x => x.EsVigente).ToList();
                if (maestros != null)
                {

                    // Each of these reads the first stored link of the active concept with the
                    // given code: concepto650 is read from code 664, concepto651 from 650,
                    // concepto652 from 651, and conceptoNetoADevengar653 from 662.
                    var concepto650 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 664).Id).FirstOrDefault();
                    var concepto651 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 650).Id).FirstOrDefault();
                    var concepto652 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 651).Id).FirstOrDefault();
                    var concepto653 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(m => m.Codigo == 653).Id).FirstOrDefault();
                    // concepto653 and conceptoNetoADevengarDto come from the same query on code
                    // 653.
                    var conceptoNetoADevengarDto = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(m => m.Codigo == 653).Id).FirstOrDefault();
                    var conceptoNetoADevengar653 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 662).Id).FirstOrDefault();

                    if (maestros != null)
                    {
                        // Unlike maestros, these search all of the company's concepts, active or
                        // not.
                        var idconcepto292 = empresa.ConceptosSalariales.Where(x => x.Codigo == 292).Select(x => x.Id).FirstOrDefault();
                        var idconcepto429 = empresa.ConceptosSalariales.Where(x => x.Codigo == 429).Select(x => x.Id).FirstOrDefault();
                        var idconcepto114 = empresa.ConceptosSalariales.Where(x => x.Codigo == 114).Select(x => x.Id).FirstOrDefault();
                        // Deletes every link of this company's concepts whose concept is not in the
                        // kept set. A kept concept with no link adds nothing to the kept set.
                        // The ids for 292, 429 and 114 are 0 when not found.
                        var idsEmpresa = empresa.ConceptosSalariales.Select(c => c.Id).ToList();
                        // Concept ids of the reference links that were found; null links are
                        // dropped. For example, if only concepto650 and concepto651 were found,
                        // just their two concept ids are kept.
                        var idsConservados = new[] { concepto650, concepto651, concepto652, concepto653, conceptoNetoADevengarDto, conceptoNetoADevengar653 }
                            .Where(e => e != null).Select(e => e.IdConceptoSalarial).ToList();
                        // Both local lists go into the query, where Contains on a list becomes an
                        // SQL IN test; the idsEmpresa test leaves links of other companies'
                        // concepts alone.
                        var enlaces = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial != idconcepto292 &&
                                                                                                x.IdConceptoSalarial != idconcepto429 && 
                                                                                                x.IdConceptoSalarial != idconcepto114 &&
                                                                                                !idsConservados.Contains(x.IdConceptoSalarial)
                                                                                                && idsEmpresa.Contains(x.IdConceptoSalarial)
                                                                            ).ToList();
                        // RemoveRange only marks the loaded links as Deleted in the change
                        // tracker; they stay in the database until the context is saved, which is
                        // why CreacionEnlace filters on entity state.
                        if (enlaces != null && enlaces.Any()) { context.Set<ConceptoSalarialCuentaContable>().RemoveRange(enlaces); }

                        // Everything in this block needs the three links read from codes 664, 650
                        // and 651.
                        if (concepto650 != null && concepto651 != null && concepto652 != null)
                        {
                            // Concepts 44 and 528 that passed validation and have nothing in their
                            // CuentasContables collection yet.
                            var paraCrear = maestros.Where(m => (m.Codigo == 44 || m.Codigo == 528) && !m.ErrorValidacion && !m.CuentasContables.Any()).ToList();
                            if (paraCrear != null && paraCrear.Any())
                            {
                                paraCrear.ForEach(mae =>
                                {
                                    // Percepción concepts are built from concepto650 and then
                                    // concepto651; any other type is built from concepto651 and
                                    // then concepto652.
                                    bool esPercepcion = mae.Tipo == ETipoConceptoSalarial.Percepcion;
                                    CrearConceptoCuentasContables(esPercepcion ? concepto650 : concepto651, mae);
                                    CrearConceptoCuentasContables(esPercepcion ? concepto651 : concepto652, mae);
                                });
                            }

                            // If concept 308 or 288 is not among the active concepts, null is
                            // passed.
                            GuardarConceptoSalarialCuentaContable(context, maestros.FirstOrDefault(c => c.Codigo == 308), concepto650, concepto651);
                            GuardarConceptoSalarialCuentaContable(context, maestros.FirstOrDefault(c => c.Codigo == 288), concepto650, concepto651);

                            // These ids come from every ConceptoSalarial in the store, not just
                            // this company's, and are 0 when the code is missing; RemoverEnlace
                            // only acts on an id that belongs to an active concept in maestros.
                            var idconcepto112 = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 112).Select(x => x.Id).FirstOrDefault();
                            var idconcepto113 = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 113).Select(x => x.Id).FirstOrDefault();
                            var idconcepto115 = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 115).Select(x => x.Id).FirstOrDefault();

                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idconcepto112);
                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idconcepto113);
                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idconcepto115);

                            // Reading Id here needs an active concept for each of 338, 41, 42 and
                            // 114; FirstOrDefault returns null otherwise, and the access throws
                            // NullReferenceException.
                            var idConcepto338 = maestros.FirstOrDefault(x => x.Codigo == 338).Id;
                            var idConcepto41 = maestros.FirstOrDefault(x => x.Codigo == 41).Id;
                            var idConcepto42 = maestros.FirstOrDefault(x => x.Codigo == 42).Id;
                            var idConcepto114 = maestros.FirstOrDefault(x => x.Codigo == 114).Id;

                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idConcepto338);
                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idConcepto41);
                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idConcepto42);
                            RemoverEnlaceConceptoSalarialCuentaContable(context, maestros, idConcepto114);

                            var concepto615 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 615).Id).FirstOrDefault();
                            var concepto616 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 616).Id).FirstOrDefault();
                        }
                    }

                    // Runs even if the earlier block was skipped; the link is built from the 653
                    // link, which may be missing (null) here.
                    var paraCrear653 = maestros.Where(m => m.Codigo == 653 && !m.ErrorValidacion && !m.CuentasContables.Any()).ToList();
                    // Active, valid 653 concepts without links get links built from the two links
                    // read from codes 653 and 662.
                    if (paraCrear653 != null && paraCrear653.Any())
                    {
                        paraCrear653.ForEach(mae =>
                        {
                            CrearConceptoCuentasContables(conceptoNetoADevengarDto, mae);
                            CrearConceptoCuentasContables(conceptoNetoADevengar653, mae);
                        });
                    }
                    // concepto655 is read from concept 292, whose links the deletion above leaves
                    // in place.
                    var concepto655 = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == 292).Id).FirstOrDefault();
                    // Concept 520 gets a link copied from concepto652 (read from code 651) only if
                    // it has no link that is not marked Deleted.
                    CreacionEnlace(context, maestros.FirstOrDefault(c => c.Codigo == 520), concepto652);
                    // Concept 292 is linked from its own stored link, so a new link is made only
                    // when that link is tracked as Deleted in this context.
                    CreacionEnlace(context, maestros.FirstOrDefault(c => c.Codigo == 292), concepto655);

                    // Passes all six reference links, any of which may be null at this point.
                    ArreglosCuentasContablesLaboral(context, maestros, concepto650, concepto651, concepto652, concepto653, conceptoNetoADevengarDto, conceptoNetoADevengar653);
                }
            }
        }


        /// <summary>
        /// The first two calls give concepts 650 and 653 the account and cost centre of the link
        /// read from code 653, with the concept of the link read from 662 as contrapartida; the
        /// rest work from concepts looked up by code.
        /// </summary>
        private void ArreglosCuentasContablesLaboral(DbContext context, IList<ConceptoSalarial> maestros,
            ConceptoSalarialCuentaContable concepto650, ConceptoSalarialCuentaContable concepto651, ConceptoSalarialCuentaContable concepto652, ConceptoSalarialCuentaContable concepto653,
            ConceptoSalarialCuentaContable conceptoNetoAdevengarDto, ConceptoSalarialCuentaContable conceptoNetoAdevengar653
        )
        {

            CrearConceptoCuentasContables(context, maestros, conceptoNetoAdevengarDto, 650, conceptoNetoAdevengar653);
            CrearConceptoCuentasContables(context, maestros, conceptoNetoAdevengarDto, 653, conceptoNetoAdevengar653);


            // Each call passes an active concept found by code (null if absent), code 650, and the
            // link read from code 650.
            CrearConceptoCuentasContables(context, maestros, maestros.FirstOrDefault(c => c.Codigo == 650), 650, concepto651);
            CrearConceptoCuentasContables(context, maestros, maestros.FirstOrDefault(c => c.Codigo == 651), 650, concepto651);
            CrearConceptoCuentasContables(context, maestros, maestros.FirstOrDefault(c => c.Codigo == 653), 650, concepto651);
            CrearConceptoCuentasContables(context, maestros, maestros.FirstOrDefault(c => c.Codigo == 662), 650, concepto651);
            CrearConceptoCuentasContables(context, maestros, maestros.FirstOrDefault(c => c.Codigo == 663), 650, concepto651);
            CrearConceptoCuentasContables(context, maestros, maestros.FirstOrDefault(c => c.Codigo == 520), 650, concepto651);
        }


        /// <summary>
        /// cod is compared with each concept's Id, not its Codigo; an id that is not in maestros
        /// removes nothing, and a match removes every stored link of that concept.
        /// </summary>
        private void RemoverEnlaceConceptoSalarialCuentaContable(DbContext context, IList<ConceptoSalarial> maestros, int cod )
        {

            var maestro = maestros.Where(x => x.Id == cod).FirstOrDefault();
            if (maestro != null) {
                var enlacesConceptoesEnlazados = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestro.Id).ToList();
                if (enlacesConceptoesEnlazados != null) { context.Set<ConceptoSalarialCuentaContable>().RemoveRange(enlacesConceptoesEnlazados); }
            }

        }

        /// <summary>
        /// Adds a link for the active concept with codigoSecundario only when that concept has no
        /// stored link and both principal and secundario are given: account and cost centre come
        /// from principal, and the contrapartida comes from secundario's concept. Example:
        /// principal with CuentaContable A and CentroCoste C, code 653, and secundario on concept
        /// 40 give a new link for the Id of concept 653 with A, C and contrapartida 40. The
        /// existence check queries the database, so a link added earlier in the same run and not
        /// yet saved is not seen.
        /// </summary>
        public void CrearConceptoCuentasContables(DbContext context, IList<ConceptoSalarial> maestros, ConceptoSalarialCuentaContable principal, int codigoSecundario, ConceptoSalarialCuentaContable secundario)
        {
            if (principal != null && maestros.FirstOrDefault(c => c.Codigo == codigoSecundario) != null)
            {
                var enlace = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == maestros.FirstOrDefault(c => c.Codigo == codigoSecundario).Id).FirstOrDefault();

                if (enlace == null)
                {
                    if (secundario != null)
                    {
                        var salarioBase = new ConceptoSalarialCuentaContable();
                        salarioBase.IdConceptoSalarial = maestros.FirstOrDefault(c => c.Codigo == codigoSecundario).Id;
                        salarioBase.IdConceptoSalarialContrapartida = secundario.IdConceptoSalarial;
                        salarioBase.CentroCoste = principal.CentroCoste;
                        salarioBase.CuentaContable = principal.CuentaContable;
                        context.Set<ConceptoSalarialCuentaContable>().AddOrUpdate(salarioBase);
                    }
                }
            }
        }

        /// <summary>
        /// Links conceptoSalarial to cuenta's account and cost centre, with cuenta's concept as
        /// contrapartida, unless the concept already has a link that is not marked Deleted.
        /// </summary>
        public void CreacionEnlace(DbContext context, ConceptoSalarial conceptoSalarial, ConceptoSalarialCuentaContable cuenta)
        {
            if (cuenta != null && conceptoSalarial != null)
            {
                // AsEnumerable moves the state test into memory. The rows come from the database,
                // but an entity that is already tracked resolves to its tracked instance, so a
                // link removed earlier in this run reports Deleted and is ignored. Without this
                // filter, removed but unsaved links would block creation.
                var enlace = context.Set<ConceptoSalarialCuentaContable>().Where(x => x.IdConceptoSalarial == conceptoSalarial.Id).AsEnumerable()
                    .FirstOrDefault(x => context.Entry(x).State != EntityState.Deleted);
                if (enlace == null)
                {
                    if (cuenta != null)
                    {
                        var salarioBase = new ConceptoSalarialCuentaContable();
                        salarioBase.IdConceptoSalarial = conceptoSalarial.Id;
                        salarioBase.IdConceptoSalarialContrapartida = cuenta.IdConceptoSalarial;
                        salarioBase.CentroCoste = cuenta.CentroCoste;
                        salarioBase.CuentaContable = cuenta.CuentaContable;
                        context.Set<ConceptoSalarialCuentaContable>().AddOrUpdate(salarioBase);
                    }
                }
            }
        }


    }
}
