/*
 * Ensures five document types exist in the TipoDocumentoNif set, each built by
 * TipoDocumentoNifFactory from an enum member. Each AddOrUpdate matches on Value. If a stored row
 * has the same Value, it is updated from the new object; otherwise the object is inserted. Nothing
 * is written until the single SaveChanges at the end, so a repeated run updates rows instead of
 * duplicating them.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Unity;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class TipoDocumentoNifUpdater : IUpdater
    {
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Every call passes a one-element array, so each enum member is looked up by its Value
            // on its own.
            context.Set<TipoDocumentoNif>()
                .AddOrUpdate(
                    x => x.Value,
                    new TipoDocumentoNif[]
                    {
                        TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.C_de_SS)
                    });
            context.Set<TipoDocumentoNif>()
                .AddOrUpdate(
                    x => x.Value,
                    new TipoDocumentoNif[]
                    {
                        TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.Entidad_Extranjera)
                    });
            context.Set<TipoDocumentoNif>()
                .AddOrUpdate(
                    x => x.Value,
                    new TipoDocumentoNif[]
                    {
                        TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.Pasaporte)
                    });
            context.Set<TipoDocumentoNif>()
                .AddOrUpdate(
                    x => x.Value,
                    new TipoDocumentoNif[]
                    {
                        TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.Documento_Extranjero_DNI_o_equivalente)
                    });
            context.Set<TipoDocumentoNif>()
                .AddOrUpdate(
                    x => x.Value,
                    new TipoDocumentoNif[]
                    {
                        TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.Otros)
                    });

            // Commits, in one save, the inserts and updates staged by the five calls above.
            context.SaveChanges();
        }
    }
}
