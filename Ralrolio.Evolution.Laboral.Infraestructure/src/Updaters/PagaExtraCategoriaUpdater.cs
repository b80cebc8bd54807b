/*
 * Repoints each category's extra-pay link (PagaExtraCategoria) to the PagaExtra of the category's
 * own ConvenioEmpresa that has the same Codigo. It loads every ConvenioEmpresa and walks convenio
 * → Categorias → PagasExtra. A link is replaced only when the convenio has a same-code entry with
 * a different Id. A single SaveChanges at the end commits all the changes.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Data.Entity;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Actualizador de las PagaExtra de las categorias de los convenios
    /// </summary>
    public class PagaExtraCategoriaUpdater : IUpdater
    {
        #region Propiedades

        /// <summary>
        /// fecha en la que se ha actualizado por ultima vez los datos
        /// </summary>
        public DateTime UltimaActualizacion
        {
            // The getter builds the same fixed timestamp on every read; it never depends on the
            // data.
            get { return new DateTime(2019, 07, 08, 11, 00, 00); }
        }
        #endregion

        #region Implementacion Interfaces

        /// <summary>
        /// Metodo que realiza las acctualizaciones de la base de datos
        /// </summary>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Update only delegates, passing the generic context through unchanged.
            ActualizarPagaExtraCategoriaUpdater(context);
        }

        #endregion

        #region Metodos privados
        /// <summary>
        /// Actualización PagaExtra Categoria
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        private static void ActualizarPagaExtraCategoriaUpdater<TContext>(TContext context)
            where TContext : DbContext
        {
            // Loads every ConvenioEmpresa into memory with no filter, so the cost grows with the
            // whole table.
            IList<ConvenioEmpresa> convenios = context.Set<ConvenioEmpresa>().ToList();
            if (convenios != null && convenios.Count > 0)
            {
                foreach (ConvenioEmpresa convenio in convenios)
                {
                    if (convenio != null && convenio.Categorias != null && convenio.Categorias.Count > 0)
                    {
                        foreach (Categoria categoria in convenio.Categorias)
                        {
                            if (categoria != null && categoria.PagasExtra != null && categoria.PagasExtra.Count > 0)
                            {
                                foreach (PagaExtraCategoria pagaExtraCategoria in categoria.PagasExtra)
                                {
                                    if (pagaExtraCategoria.PagaExtra != null)
                                    {
                                        // Matches by Codigo within the same convenio only; if
                                        // several entries share the code, FirstOrDefault takes the
                                        // first one in the collection's order.
                                        PagaExtra pagaExtraConvenio =
                                            convenio.PagasExtra.Where(x => x.Codigo == pagaExtraCategoria.PagaExtra.Codigo)
                                                .FirstOrDefault();
                                        // Skips links that already point at that entity (same Id)
                                        // and links with no same-code match in the convenio, so
                                        // re-running leaves corrected links alone.
                                        if (pagaExtraConvenio != null && pagaExtraConvenio.Id != pagaExtraCategoria.PagaExtra.Id)
                                        {
                                            pagaExtraCategoria.WithPagaExtra(pagaExtraConvenio, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only when at least one convenio was loaded; one save commits every
                // repointed link.
                context.SaveChanges();
            }
        }
        #endregion
    }
}
