/*
 * Reloads banks through the base CSV updater and identifies each Banco by its Codigo;
 * UltimaActualizacion returns a fixed timestamp.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using System;
using System.Data.Entity;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    class BancoUpdater : CsvUpdater<Ralrolio.Evolution.Domain.Entities.Bancos.Banco>
    {
        public DateTime UltimaActualizacion => new System.DateTime(2023, 1, 4, 11, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        /// <summary>
        /// Gives the base CsvUpdater an expression that selects Codigo, the property it receives as
        /// the bank's identifier.
        /// </summary>
        protected override Expression<Func<Banco, object>> Identifier
        {
            get
            {
                return x => x.Codigo;
            }
        }
    }
}
