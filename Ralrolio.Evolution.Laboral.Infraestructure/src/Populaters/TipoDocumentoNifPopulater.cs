/*
 * Seeds the five TipoDocumentoNif document types with an upsert keyed on Value, so running it
 * again updates the existing rows instead of adding copies.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System.Data.Entity;
using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    public class TipoDocumentoNifPopulater : IPopulater
    {
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            PublisherInicioViewMessage.Send("Rellenando tipos de Nif...");

            // AddOrUpdate looks each entity up by Value: a match has its values overwritten, no
            // match is inserted, and more than one stored row with the same Value makes it throw.
            context.Set<TipoDocumentoNif>().AddOrUpdate(x => x.Value,
                TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.NIF),
                TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.NIE),
                TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.TarjetaIndentidadDiplomatica),
                TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.Pasaporte),
                TipoDocumentoNifFactory.CreateTipoDocumentoNif(TipoDocumentoNifEnum.DocumentoIndefinido));
            context.SaveChanges();
        }
    }
}
