/*
 * Replaces the Ficha on each Atraso in a list with the entity that the repository factory loads
 * for that Ficha's id.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ficha = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        
        /// <summary>
        /// Changes the given list's items in place and returns nothing; an empty list changes
        /// nothing.
        /// </summary>
        private void AsegurarFichas(List<Atraso> atrasosAnterioresActuales)
        {
            foreach (var a in atrasosAnterioresActuales)
            {
                // Each item must already have a Ficha, because its Id is read before the reload.
                a.Ficha = RepositoryFactory.GetById<Ficha>(a.Ficha.Id);
            }
        }

    }
}
