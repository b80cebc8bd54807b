/*
 * Deletes every LineaCodigoCNAE row whose Codigo has exactly five characters and then saves.
 * Update binds CodigosCNAESet to the given context first, so the private deletion step must run
 * after that assignment.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class CodigosCNAEUpdater : IUpdater
    {
        #region Miembros DBSets
        private DbSet<LineaCodigoCNAE> CodigosCNAESet; 
        #endregion
        #region Miembros IUpdater
        public void Update<TContext>(TContext context)
            where TContext : DbContext
        {
            // The field is set on every call, so the deletion reads from the context passed in
            // this time.
            CodigosCNAESet = context.Set<LineaCodigoCNAE>();
            BorrarCNAEDe5Digitos_20161129(context);
            // The removals are only marked on the context until this call writes them.
            context.SaveChanges();
        }
        #endregion
        #region Metodos privados
        private void BorrarCNAEDe5Digitos_20161129(DbContext context)
        {
            // Only the Ids are loaded here, and each row is then fetched and removed in the loop;
            // for example, codes of four or six characters are kept.
            IList<int> listaCnaesA5 = CodigosCNAESet.Where(c => c.Codigo.Length == 5).Select(c => c.Id).ToList();
            if (listaCnaesA5 != null && listaCnaesA5.Count > 0)
            {
                foreach (int bonificacion in listaCnaesA5)
                {
                    LineaCodigoCNAE borrarCnae = context.Set<LineaCodigoCNAE>().Where(c=>c.Id==bonificacion).FirstOrDefault();
                    context.Set<LineaCodigoCNAE>().Remove(borrarCnae);
                }
            }
        }
        #endregion
    }
}
