/*
 * Rebuilds a worker record's extra payments from the collective agreement of its work centre,
 * layering in values from a job category and from the payments the worker already had. The public
 * method first sets the vacation calculation key and fixed vacation amount from the category. It
 * then builds a new payment for each agreement payment and collects them in a temporary list. The
 * worker's payments are replaced only after every one has been built. The private helper simply
 * appends one new payment per agreement payment, loading those payments from the repository when
 * the agreement has none.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Factories;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using CategoriaConvenio = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Categoria;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService
    {
        /// <summary>
        /// Copia las pagas extras de una categoria al trabajador
        /// </summary>
        /// <param name="ficha"></param>
        /// <param name="categoria"></param>
        /// <param name="mantenerImportesMayorCuantia">Indica el modo de mantener los valores de líquido</param>
        /// <param name="mantenerDatosTrabajadoresNoInformadosCategoria">Indica si mantener los valores no informados en el trabajador, utilizando los de la categoria</param>
        /// <param name="actualizarDatosNoInformadosTrabajador">Indica si actualizar los valores en lo no informados, aunque tenemos trabajador + categoria.</param>
        public void CopiarPagasExtraCategoriaDelConvenio(Ficha ficha, CategoriaConvenio categoria, bool mantenerImportesMayorCuantia,
                                                         bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            // Collects the rebuilt payments so the worker's existing ones stay readable until the
            // loop ends.
            var pagasExtraTMP = new List<PagaExtraTrabajador>();
            // With a null category the vacation fields are left as they are, and no category
            // values reach the payments later.
            if (categoria != null)
            {
                if (mantenerImportesMayorCuantia)
                {
                    // Even in keep-the-larger mode the vacation calculation key is always taken
                    // from the category; only the amount is compared.
                    ficha.ClaveCalculoVacaciones = categoria.ClaveCalculoVacaciones;
                    // A missing worker amount counts as 0. Category 500 with worker null gives
                    // 500, category 300 with worker 400 keeps 400, and a null category amount
                    // keeps the worker's.
                    ficha.ImporteFijoVacaciones = categoria.ImporteFijoVacaciones.HasValue &&
                                                  categoria.ImporteFijoVacaciones.Value > ficha.ImporteFijoVacaciones.GetValueOrDefault()
                        ? categoria.ImporteFijoVacaciones
                        : ficha.ImporteFijoVacaciones;
                }
                else
                {
                    //Indicar los flag de los datos de la categoria
                    ficha.ClaveCalculoVacaciones = categoria.ClaveCalculoVacaciones;
                    // Here a null category amount overwrites whatever the worker had.
                    ficha.ImporteFijoVacaciones = categoria.ImporteFijoVacaciones;
                }
            }
            // The agreement is looked up among the work centre's agreements by matching its id to
            // the worker's agreement id. If none matches, the payments are not touched, though the
            // vacation fields may already have changed.
            var convenio = ficha.DatosIdentificacion.CentroTrabajo.Convenios.Where(x => (int)x.Id == ficha.DatosIdentificacion.ConvenioColectivo.Id).FirstOrDefault();
            if (convenio != null)
            {
                //Copiar datos del convenio
                foreach (var pagaExtraCentro in convenio.PagasExtra)
                {
                    //Buscar si existe la extra en el trabajador
                    var pagaExtraTrabajador = ficha.PagasExtra.Where(x => x.PagaExtraCentro.Id == pagaExtraCentro.Id).FirstOrDefault();
                    // Decides whether this rebuilt payment is kept in the final list.
                    bool ok = true;
                    //Buscar si existe en la categoria
                    PagaExtraCategoria pagaExtraCategoria =
                        categoria != null ? categoria.PagasExtra.Where(x => x.PagaExtra.Id == pagaExtraCentro.Id).FirstOrDefault() : null;
                    //Crear las pagasExtra del trabajador
                    var pagaTrabajador = TrabajadorFactory.CreatePagaExtra(ficha, pagaExtraCentro);
                    //Setear en el trabajador los datos de la categoria
                    if (pagaExtraCategoria != null)
                    {
                        // The category key is applied only when present, so a payment without one
                        // keeps whatever key the factory gave it.
                        if (pagaExtraCategoria.ClaveCalculo.HasValue)
                        {
                            pagaTrabajador.AssignClaveCalculo(pagaExtraCategoria.ClaveCalculo.Value);
                        }

                        // The comparison needs an existing worker payment. Without one, this falls
                        // to the else branch and takes the category amounts directly.
                        if (mantenerImportesMayorCuantia && pagaExtraTrabajador != null)
                        {
                            // Category 1200 against worker 1000 gives 1200, while a null category
                            // amount keeps the worker's 1000. The prorated amount below follows
                            // the same rule.
                            pagaTrabajador.ImporteFijo = pagaExtraCategoria.Importe.HasValue &&
                                                         pagaExtraCategoria.Importe.Value >
                                                         pagaExtraTrabajador.ImporteFijo.GetValueOrDefault()
                                                             ? pagaExtraCategoria.Importe
                                                             : pagaExtraTrabajador.ImporteFijo;
                            pagaTrabajador.ImporteFijoProrrata = pagaExtraCategoria.ImporteProrrata.HasValue &&
                                                                 pagaExtraCategoria.ImporteProrrata.Value > pagaExtraTrabajador.ImporteFijoProrrata.GetValueOrDefault()
                                                                ? pagaExtraCategoria.ImporteProrrata
                                                                : pagaExtraTrabajador.ImporteFijoProrrata;
                        }
                        else
                        {
                            // Category amounts are copied as they are, nulls included, so the next
                            // block can still fill them in.
                            pagaTrabajador.ImporteFijo = pagaExtraCategoria.Importe;
                            pagaTrabajador.ImporteFijoProrrata = pagaExtraCategoria.ImporteProrrata;
                        }
                    }

                    // Values already set from the category win; the worker's previous values only
                    // fill gaps.
                    if (mantenerDatosTrabajadoresNoInformadosCategoria)
                    {
                        if (pagaExtraTrabajador != null)
                        {
                            // The key and distribution are copied only when the old payment has
                            // them, because they are passed through methods that take a plain
                            // value.
                            if (!pagaTrabajador.ClaveCalculo.HasValue && pagaExtraTrabajador.ClaveCalculo.HasValue)
                                pagaTrabajador.AssignClaveCalculo(pagaExtraTrabajador.ClaveCalculo.Value);
                            // Copied even if the old amount is also null, which leaves it null.
                            if (!pagaTrabajador.ImporteFijo.HasValue)
                                pagaTrabajador.ImporteFijo = pagaExtraTrabajador.ImporteFijo;
                            if (!pagaTrabajador.ImporteFijoProrrata.HasValue)
                                pagaTrabajador.ImporteFijoProrrata = pagaExtraTrabajador.ImporteFijoProrrata;
                            if (!pagaTrabajador.DistribucionPagasExtra.HasValue && pagaExtraTrabajador.DistribucionPagasExtra.HasValue)
                                pagaTrabajador.WithDistribucionPaga(pagaExtraTrabajador.DistribucionPagasExtra.Value);
                        }
                    }

                    // With this flag, agreement payments the worker never had are added too.
                    if (actualizarDatosNoInformadosTrabajador)
                        ok = true;
                    else
                    {
                        // Otherwise only agreement payments the worker already had survive,
                        // matched by agreement payment id.
                        ok = ficha.PagasExtra.Any(x => x.PagaExtraCentro.Id == pagaExtraCentro.Id);
                    }

                    // Worker payments whose agreement payment no longer exists are never rebuilt
                    // here, so the clear below drops them.
                    if (ok)
                    {
                        //Una vez asignado los datos a la paga del trabajador con los importes y claves de la paga del convenio, ahora comprueba si el trabajador ya tenia
                        //informados los días de descuento por paga extra; y en ese caso, los añadimos.
                        if (pagaExtraTrabajador != null && pagaExtraTrabajador.DiasDescuentoPagaExtra != null && pagaExtraTrabajador.DiasDescuentoPagaExtra.Count > 0)
                        {
                            // The discount days are read from the old payment before the list is
                            // cleared further down.
                            foreach (DiasDescuentoPagaExtra item in pagaExtraTrabajador.DiasDescuentoPagaExtra)
                            {
                                // Clones are added, so the new payment does not hold the old
                                // payment's day objects.
                                pagaTrabajador.AddDiaDescuentoPagaExtra(item.Clone());
                            }
                        }
                        // Payments kept get the values gathered above for this agreement payment.
                        pagasExtraTMP.Add(pagaTrabajador);
                    }
                }
                // If nothing was collected, the worker's current payments stay untouched instead
                // of being emptied.
                if (pagasExtraTMP != null && pagasExtraTMP.Count > 0)
                {
                    // The clear happens only after the loop, because each iteration looks up the
                    // worker's old payment in this same collection.
                    ficha.PagasExtra.Clear();
                    //Añadir las pagasExtra a la ficha
                    foreach (var paga in pagasExtraTMP)
                        ficha.AddPagaExtra(paga);
                }
            }
        }

        /// <summary>
        /// Works from the worker's own collective agreement, not the work centre's copy, and does
        /// not merge with existing payments.
        /// </summary>
        private void CopiarPagasExtraDelConvenio(Ficha ficha, IList<PagaExtraTrabajador> list)
        {
            // If any link in this chain is null, the method does nothing.
            if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null && ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra != null)
            {
                // An empty payment collection on the agreement is treated as not loaded yet.
                if (ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra.Count() == 0)
                {
                    // All stored agreements with the same id are fetched and their payments
                    // flattened onto this agreement. If those are empty too, the loop adds
                    // nothing.
                    ficha.DatosIdentificacion.ConvenioColectivo.WithPagasExtras(RepositoryFactory.GetAll<Convenio>().Where(x => x.Id == ficha.DatosIdentificacion.ConvenioColectivo.Id).SelectMany(x => x.PagasExtra).ToList());
                }

                // Every paga of the agreement is added, appended to ficha.PagasExtra without
                // clearing it, so calling this twice duplicates them.
                foreach (var pagaDelConvenio in ficha.DatosIdentificacion.ConvenioColectivo.PagasExtra)
                {
                    // Uses the factory overload that takes only the agreement payment, unlike the
                    // one used in the public method, which also receives the worker record.
                    var paga = TrabajadorFactory.CreatePagaExtra(pagaDelConvenio);
                    // Added straight to the collection rather than through AddPagaExtra, which the
                    // public method uses.
                    ficha.PagasExtra.Add(paga);
                }
            }
        }
    }
}
