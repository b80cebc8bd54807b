/*
 * Specializes the generic CSV updater for Banco entities and supplies Codigo as its identifier
 * expression.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using System;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Infraestructure.Data.Updaters
{
    internal class BancoUpdater : CsvUpdater<Banco>
    {
        protected override Expression<Func<Banco, object>> Identifier => x => x.Codigo;
    }
}
